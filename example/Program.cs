// Plays the engine's part for the eight scripts in one scene and prints what they did.
using static System.Console;
using UnityEngine;
using UnityEngine.UI;

// Each call builds a new GameObject, which the stub adds to Engine.objects, and puts one T on it,
// so every script below has its own object and transform.
T Make<T>() where T : Component, new() => new GameObject().AddComponent<T>();

void Run(int frames) {
    // Each frame advances game time by 0.05 s, so Run(40) covers 2 s.
    for (int i = 0; i < frames; i++) Engine.Frame(0.05f);
}

Convey belt = Make<Convey>();
belt.item = Make<Rigidbody>();
belt.length = 3;
belt.velocity = 2;
belt.separation = 1;
ShootStuff shooter = Make<ShootStuff>();
shooter.projectile = Make<Rigidbody>();
shooter.velocity = 10;
shooter.transform.position = new Vector3(0, 2, -10);
shooter.transform.Rotate(new Vector3(0, 90, 0));
BillboardSprite sprite = Make<BillboardSprite>();
sprite.MyCameraTransform = shooter.transform;
Rotatorheelflip spinner = Make<Rotatorheelflip>();
Renderer scroll = Make<ScrollText>().gameObject.AddComponent<Renderer>();
DialogueBox box = Make<DialogueBox>();
box.targetText = Make<Text>();
box.dialogueObject = new GameObject();
box.ContinueIcon = new GameObject();
box.StopIcon = new GameObject();
Speak npc = Make<Speak>();
npc.dialogueBox = box;
npc.messages = new[] { "Hello!", "Bye." };

// Horizontal stays held for the rest of the program, while its down state lasts only the first
// frame.
Input.Press("Horizontal");
Run(40);
Input.Press("Jump");
Run(1);
foreach (GameObject o in Engine.objects) {
    Rigidbody r = o.GetComponent<Rigidbody>();
    // Only parented objects print; Make leaves parent null, so these are Instantiate clones,
    // labelled item when parented to the belt and shot otherwise.
    if (o.transform.parent != null) WriteLine($"{(o.transform.parent == belt.transform ? "item" : "shot")} at {o.transform.position}, kinematic {r.isKinematic}, velocity {r.velocity}");
}
WriteLine($"spinner up {spinner.transform.TransformDirection(Vector3.up)}, sprite forward {sprite.transform.forward}, " +
    $"texture offset {scroll.material.mainTextureOffset}");

Collider victim = Make<Collider>();
Make<KillColliders>().gameObject.SendMessage("OnTriggerEnter", victim);
WriteLine($"killed: {!Engine.objects.Contains(victim.gameObject)}");

Collider player = Make<Collider>();
player.gameObject.tag = "Player";
npc.gameObject.SendMessage("OnTriggerStay", player);
// Release after every Run keeps Return held for exactly its one-frame step; the longer steps run
// with no key.
foreach (int frames in new[] { 3, 40, 1, 3, 40, 1 }) {
    if (frames == 1) Input.Press(KeyCode.Return);
    Run(frames);
    Input.Release(KeyCode.Return);
    WriteLine($"\"{box.targetText.text}\" continue {box.ContinueIcon.activeSelf}, stop {box.StopIcon.activeSelf}");
}
npc.gameObject.SendMessage("OnTriggerExit", player);
