// Stand-in for the Unity engine, not Unity: only what the game scripts call. One scene, no physics or rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal static readonly List<GameObject> scene = new();
    internal bool destroyed;
    public string name;

    public static implicit operator bool(Object o) => o != null && !o.destroyed;

    /// <summary>
    /// Only component types are copied, each with default fields; Unity's Instantiate also clones
    /// field values and the whole hierarchy.
    /// </summary>
    public static GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        var go = new GameObject(prefab.name) { activeSelf = false };
        go.transform.position = position;
        foreach (var c in prefab.components) go.AddComponent(c.GetType());
        go.SetActive(true);
        return go;
    }

    /// <summary>
    /// The object reads as destroyed at once and no OnDestroy is called; Unity calls OnDestroy and
    /// defers destruction to the end of the frame.
    /// </summary>
    public static void Destroy(Object o)
    {
        o.destroyed = true;
        if (o is GameObject go && scene.Remove(go)) go.components.ForEach(c => c.destroyed = true);
    }

    public static T[] FindObjectsOfType<T>() => scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    public Transform transform = new();
    public string tag;
    public bool activeSelf { get; internal set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        scene.Add(this);
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        var c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        if (activeSelf) c.Wake();
        return c;
    }

    /// <summary>
    /// No OnEnable or OnDisable is called here, unlike Unity.
    /// </summary>
    public void SetActive(bool value)
    {
        activeSelf = value;
        if (value) components.ToList().ForEach(c => c.Wake());
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SendMessage(string methodName, object value) => components.ToList().ForEach(c => c.Call(methodName, value));
}

public class Transform { public Vector3 position; }

public class Component : Object
{
    private bool awoken;
    internal bool started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;
    public bool CompareTag(string value) => gameObject.tag == value;

    internal void Wake()
    {
        if (!awoken) Call("Awake");
        awoken = true;
    }

    internal void Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    /// <summary>
    /// Coroutines here keep running after their object is destroyed or deactivated; Unity stops
    /// them.
    /// </summary>
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.Resume(new Coroutine { routine = routine });
}

public class Coroutine
{
    internal IEnumerator routine;
    internal float resumeAt;
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

// Stand-in only: the host's frame loop
public static class Engine
{
    private static readonly List<Coroutine> coroutines = new();

    public static void RunFrame(float deltaTime = 0.1f)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var live = Object.FindObjectsOfType<Behaviour>().Where(b => b.enabled).ToList();
        foreach (var b in live.Where(b => !b.started))
        {
            b.started = true;
            b.Call("Start");
        }
        foreach (var b in live.Where(b => b)) b.Call("Update");
        foreach (var c in coroutines.Where(c => c.resumeAt <= Time.time).ToList())
        {
            coroutines.Remove(c);
            Resume(c);
        }
        Input.mouseButtonDown = false;
    }

    internal static Coroutine Resume(Coroutine c)
    {
        if (!c.routine.MoveNext()) return c;
        c.resumeAt = Time.time + ((c.routine.Current as WaitForSeconds)?.seconds ?? 0f);
        coroutines.Add(c);
        return c;
    }

    public static void Reset()
    {
        Object.scene.Clear();
        coroutines.Clear();
        Time.time = 0f;
        Input.axes = default;
    }
}

public static class Time
{
    public static float time, deltaTime;
}

public static class Input
{
    // Set by the host: the click lasts one frame, the axes until changed
    public static bool mouseButtonDown;
    public static Vector2 axes;
    public static Vector3 mousePosition;

    public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;
    public static float GetAxisRaw(string axis) => axis == "Horizontal" ? axes.x : axis == "Vertical" ? axes.y : 0f;
}

public class Camera
{
    public static readonly Camera main = new();
    /// <summary>
    /// Returns the point unchanged; Unity maps screen pixels into the world through the camera.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}

public static class Random
{
    private static readonly System.Random random = new();

    public static Vector2 insideUnitCircle
    {
        get
        {
            var (sin, cos) = MathF.SinCos(random.NextSingle() * 2f * MathF.PI);
            return new Vector2(cos, sin) * MathF.Sqrt(random.NextSingle());
        }
    }
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new();
}

public class Sprite : Object { }
public class AudioClip : Object { }
public class Collider2D : Behaviour { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color = new() { r = 1f, g = 1f, b = 1f, a = 1f };
}

public class Animator : Behaviour
{
    private readonly Dictionary<string, float> floats = new();
    private readonly HashSet<string> triggers = new();

    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.GetValueOrDefault(name);
    /// <summary>
    /// Triggers stay set forever and GetBool reports them; Unity's animator clears a trigger once a
    /// transition consumes it.
    /// </summary>
    public void SetTrigger(string name) => triggers.Add(name);
    public bool GetBool(string name) => triggers.Contains(name);
}

public struct Color
{
    public float r, g, b, a;
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 0f ? this * (1f / magnitude) : default;
    public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0f);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Vector2Int { public int x, y; }
public struct Quaternion { public static Quaternion identity; }
public struct LayerMask { }

public class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class SerializeField : Attribute { }
/// <summary>
/// The listed types are ignored here; Unity adds them when the component is added.
/// </summary>
public class RequireComponent : Attribute { public RequireComponent(params Type[] types) { } }
