// Stand-in for the Unity engine: only the members that this project calls. No physics or rendering.
global using System.Numerics;
global using Mathf = System.Math;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Vector3Names {
    extension(Vector3 v) {
        public static Vector3 up => Vector3.UnitY;
        public static Vector3 forward => Vector3.UnitZ;
        public float magnitude => v.Length();
    }
}

public static class Engine {
    public static readonly List<GameObject> objects = new();

    public static void Reset() {
        objects.Clear();
        Time.time = 0;
        Input.held.Clear();
    }

    /// <summary>
    /// Only Start, Update and LateUpdate reach scripts, looked up by name; unlike Unity, Awake,
    /// OnEnable and FixedUpdate are never called.
    /// </summary>
    public static void Frame(float deltaTime) {
        Time.time += Time.deltaTime = deltaTime;
        foreach (MonoBehaviour s in Scripts().Where(s => !s.started)) {
            s.started = true;
            s.Call("Start");
        }
        foreach (MonoBehaviour s in Scripts()) s.Call("Update");
        foreach (MonoBehaviour s in Scripts()) s.ResumeCoroutines();
        foreach (MonoBehaviour s in Scripts()) s.Call("LateUpdate");
        Input.down.Clear();
    }

    /// <summary>
    /// A script runs whenever its own object is active; unlike Unity, a parent's active state is
    /// not checked and there is no enabled flag.
    /// </summary>
    static List<MonoBehaviour> Scripts() =>
        objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
}

public static class Time {
    public static float deltaTime, time;
}

public enum KeyCode { Return }

public static class Input {
    internal static readonly HashSet<object> held = new(), down = new();

    public static void Press(object name) {
        held.Add(name);
        down.Add(name);
    }

    public static void Release(object name) => held.Remove(name);
    public static bool GetButton(string name) => held.Contains(name);
    public static bool GetButtonDown(string name) => down.Contains(name);
    /// <summary>
    /// Gives 1 while the name is held and 0 otherwise, never -1 as Unity's negative axis keys do.
    /// </summary>
    public static float GetAxisRaw(string name) => held.Contains(name) ? 1 : 0;
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetMouseButton(int button) => held.Contains(button);
    public static bool GetMouseButtonDown(int button) => down.Contains(button);
}

public class Object {
    public static T Instantiate<T>(T original, Transform parent) where T : Component {
        // Only this object is cloned, with shallow copies of its components, so a copied script
        // keeps the original's started flag and coroutine table; Unity copies child objects too
        // and starts the clone's scripts anew.
        GameObject go = (GameObject)original.gameObject.MemberwiseClone();
        go.components = go.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        go.components.ForEach(c => c.gameObject = go);
        go.transform.parent = parent;
        Engine.objects.Add(go);
        return (T)go.components[original.gameObject.components.IndexOf(original)];
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Component {
        T clone = Instantiate(original, parent);
        (clone.transform.position, clone.transform.rotation) = (position, rotation);
        return clone;
    }

    /// <summary>
    /// Removal is immediate, while Unity destroys at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.Remove(obj);
}

public class GameObject : Object {
    public string tag;
    public bool activeSelf = true;
    internal List<Component> components = new();

    public GameObject() {
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new() {
        components.Add(new T { gameObject = this });
        return (T)components[^1];
    }

    public void SendMessage(string methodName, object value) {
        foreach (Component c in components) c.Call(methodName, value);
    }
}

public class Component : Object {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.tag == tag;

    internal void Call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Transform : Component {
    public Transform parent;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.Identity;

    public Vector3 position {
        get => parent == null ? localPosition : parent.position + parent.TransformDirection(localPosition);
        set => localPosition = parent == null ? value : Vector3.Transform(value - parent.position, Quaternion.Inverse(parent.rotation));
    }

    public Quaternion rotation {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward {
        get => TransformDirection(Vector3.forward);
        set => rotation = Look(value, Vector3.up);
    }

    public Vector3 TransformDirection(Vector3 direction) => Vector3.Transform(direction, rotation);
    public void LookAt(Transform target, Vector3 worldUp) => rotation = Look(target.position - position, worldUp);
    public void Translate(Vector3 translation) => position += TransformDirection(translation);

    public void Rotate(Vector3 eulers) {
        eulers *= MathF.PI / 180;
        localRotation *= Quaternion.CreateFromYawPitchRoll(eulers.Y, eulers.X, eulers.Z);
    }

    static Quaternion Look(Vector3 forward, Vector3 up) =>
        Quaternion.CreateFromRotationMatrix(Matrix4x4.CreateWorld(Vector3.Zero, -forward, up));
}

public class MonoBehaviour : Component {
    internal bool started;
    readonly Dictionary<IEnumerator, float> routines = new();

    public void StartCoroutine(IEnumerator routine) => Resume(routine);

    public void StopAllCoroutines() => routines.Clear();

    void Resume(IEnumerator routine) {
        if (!routine.MoveNext()) routines.Remove(routine);
        else routines[routine] = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : MathF.BitIncrement(Time.time);
    }

    internal void ResumeCoroutines() {
        foreach ((IEnumerator routine, float due) in routines.ToList()) {
            if (Time.time >= due) Resume(routine);
        }
    }
}

public class WaitForSeconds(float seconds) {
    internal float seconds = seconds;
}

public class Rigidbody : Component {
    public bool isKinematic;
    public Vector3 velocity;
}

public class Collider : Component { }

public class Material {
    public Vector2 mainTextureOffset;
}

public class Renderer : Component {
    public Material material = new();
}
