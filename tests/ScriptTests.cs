/*
 * xUnit tests that drive each scene script through the stub engine and check the transforms,
 * velocities, object counts, texture offset or dialogue text it leaves behind. Each test builds
 * objects with Make and steps time with Run at 0.25 s per frame. The stub's object list, clock and
 * input are static, and the constructor's Engine.Reset clears them; this works because xUnit makes
 * a new class instance for every test. Presses stay held until Release, while their down state
 * lasts one frame. Box wires a dialogue box to fresh text, panel and icon objects and runs one
 * frame before handing it over.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScriptTests {
    public ScriptTests() => Engine.Reset();

    static T Make<T>() where T : Component, new() => new GameObject().AddComponent<T>();

    static void Run(int frames) {
        for (int i = 0; i < frames; i++) Engine.Frame(0.25f);
    }

    static Rigidbody Last() => Engine.objects[^1].GetComponent<Rigidbody>();

    /// <summary>
    /// The 1e-4 tolerance absorbs float rounding from quaternion rotations.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 1e-4f);

    static DialogueBox Box() {
        DialogueBox box = Make<DialogueBox>();
        box.targetText = Make<Text>();
        box.dialogueObject = new GameObject();
        box.ContinueIcon = new GameObject();
        box.StopIcon = new GameObject();
        box.SecondsBetweenCharacters = 0.5f;
        Run(1);
        return box;
    }

    /// <summary>
    /// Reads as text, continue icon, stop icon and dialogue panel state, each flag printed as True
    /// or False.
    /// </summary>
    static string Shown(DialogueBox box) =>
        $"{box.targetText.text} {box.ContinueIcon.activeSelf} {box.StopIcon.activeSelf} {box.dialogueObject.activeSelf}";

    [Fact]
    public void BillboardSprite() {
        BillboardSprite sprite = Make<BillboardSprite>();
        Transform camera = sprite.MyCameraTransform = new GameObject().transform;
        camera.position = -Vector3.UnitZ;
        camera.Rotate(new Vector3(0, 90, 0));
        Run(1);
        // With alignNotLook on, the sprite matches the camera's forward: a 90° turn about Y takes
        // (0,0,1) to (1,0,0).
        Near(Vector3.UnitX, sprite.transform.forward);
        sprite.alignNotLook = false;
        Run(1);
        // Turned off, the sprite at the origin faces the camera at (0,0,-1), so its forward is
        // (0,0,-1).
        Near(-Vector3.UnitZ, sprite.transform.forward);
    }

    [Fact]
    public void Convey() {
        Convey belt = Make<Convey>();
        belt.item = Make<Rigidbody>();
        // Chained assignment sets both length and velocity to 1.5.
        belt.length = belt.velocity = 1.5f;
        belt.separation = 2;
        Run(2);
        Rigidbody first = Last();
        Input.Press("Vertical");
        Run(4);
        Near(new Vector3(0, 1.5f, 0), first.transform.localPosition);
        Input.Release("Vertical");
        Input.Press("Jump");
        Run(3);
        Assert.False(first.isKinematic);
        // Four objects are the belt, the item template and two more created during the run.
        Assert.Equal(4, Engine.objects.Count);
    }

    [Fact]
    public void DialogueBox() {
        DialogueBox box = Box();
        box.ShowMessage(new[] { "Hi", "Yo!" });
        Run(1);
        Assert.Equal("H False False True", Shown(box));
        Run(1);
        Assert.Equal("Hi True False True", Shown(box));
        Input.Press(KeyCode.Return);
        Run(4);
        Assert.Equal("Yo! False True True", Shown(box));
        Input.Press(KeyCode.Return);
        Run(1);
        Assert.Equal(" False False False", Shown(box));
        // No assertion follows, so this only requires that an empty message list does not throw.
        box.ShowMessage([]);
    }

    [Fact]
    public void KillColliders() {
        Collider other = Make<Collider>();
        Make<KillColliders>().gameObject.SendMessage("OnTriggerEnter", other);
        Assert.DoesNotContain(other.gameObject, Engine.objects);
    }

    [Fact]
    public void Rotatorheelflip() {
        Transform spinner = Make<Rotatorheelflip>().transform;
        Run(4);
        // Four 0.25 s frames are 1 s of game time.
        Near(-Vector3.UnitX, spinner.TransformDirection(Vector3.up));
    }

    [Fact]
    public void ScrollText() {
        ScrollText scroll = Make<ScrollText>();
        scroll.ScrollX = 2;
        Material material = scroll.gameObject.AddComponent<Renderer>().material;
        Run(6);
        // Six frames are 1.5 s, and the x offset 3 is ScrollX 2 times that.
        Assert.Equal(new Vector2(3, 0.75f), material.mainTextureOffset);
    }

    [Fact]
    public void ShootStuff() {
        ShootStuff shooter = Make<ShootStuff>();
        shooter.projectile = Make<Rigidbody>();
        shooter.velocity = 4;
        shooter.transform.position = Vector3.One;
        shooter.transform.Rotate(new Vector3(0, 90, 0));
        Input.Press("Jump");
        Run(3);
        // Jump stays held for three frames but is down only in the first; three objects means
        // shooter, template and one new object.
        Assert.Equal(3, Engine.objects.Count);
        Assert.Same(shooter.transform, Last().transform.parent);
        Near(Vector3.One, Last().transform.position);
        // The 90° turn about Y points forward along +X, so speed 4 gives (4,0,0).
        Near(new Vector3(4, 0, 0), Last().velocity);
    }

    [Fact]
    public void Speak() {
        Speak npc = Make<Speak>();
        DialogueBox box = npc.dialogueBox = Box();
        npc.messages = new[] { "Hi" };
        Collider player = Make<Collider>();
        npc.gameObject.SendMessage("OnTriggerStay", player);
        Run(2);
        // The untagged collider and two frames come first; after tagging, the assertion follows
        // the next message with no frame in between.
        player.gameObject.tag = "Player";
        npc.gameObject.SendMessage("OnTriggerStay", player);
        Assert.Equal("H False False True", Shown(box));
        npc.gameObject.SendMessage("OnTriggerExit", player);
        Run(2);
        Assert.Equal(" False False False", Shown(box));
    }
}
