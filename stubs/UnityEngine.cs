// Stand-in for the Unity engine (UnityEngine): not the engine, only the members that the game's
// scripts call, plus the Engine class, with which the host (example/) and the tests play the
// engine's part. Objects, frames, coroutines, scene loads and PlayerPrefs live in memory; sounds,
// animations and opened addresses are written to standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }
    internal bool destroyed;

    static bool Gone(Object o) => ReferenceEquals(o, null) || o.destroyed;
    public static bool operator ==(Object a, Object b) => (Gone(a) && Gone(b)) || ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !Gone(o);
    public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;
    public override int GetHashCode() => base.GetHashCode();
    internal Object Copy() => (Object)MemberwiseClone();

    /// <summary>
    /// Only a GameObject can be cloned here; Unity's Instantiate also accepts a component and
    /// clones its object.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object => (T)(Object)Engine.Clone((GameObject)(Object)original, null);
    public static void Destroy(Object obj) => Engine.Destroy(obj);
    public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).transform.root.gameObject.keep = true;
    public static Object FindObjectOfType(Type type) => Engine.Live(type).FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live(typeof(T)).Cast<T>().ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    internal bool self = true, keep, asset;
    public Transform transform { get; }

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeSelf => self;
    public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        self = value;
        // Activation here only wakes scripts with Awake; Unity also calls OnEnable and OnDisable.
        if (!was && activeInHierarchy) Engine.Awaken(this);
        if (was && !activeInHierarchy) Engine.StopDeadCoroutines();
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (GetComponent(need.type) == null) AddComponent(need.type);
        var c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        // As the serializer leaves a scene's components: public lists and arrays empty, not null.
        foreach (FieldInfo f in type.GetFields())
            if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
        components.Add(c);
        if (c is MonoBehaviour b && !Engine.loading && activeInHierarchy) Engine.Call(b.Awoken(), "Awake");
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    public void SendMessage(string methodName, object value = null)
    {
        bool received = false;
        foreach (var b in components.OfType<MonoBehaviour>().ToArray()) received |= Engine.Call(b, methodName, value);
        if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
}

// Position and parent only: no rotation, so forward is the world's.
public class Transform : Component
{
    Transform parentTransform;
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 position;
    public Vector3 forward => Vector3.forward;
    public Transform root => parent == null ? this : parent.root;

    public Transform parent
    {
        get => parentTransform;
        // position is a plain field, so moving a parent leaves its children where they are, unlike
        // Unity.
        set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
    }

    public void Translate(Vector3 translation) => position = position + translation;
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
    internal MonoBehaviour Awoken() { awoken = true; return this; }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var c = new Coroutine { routine = routine, owner = this };
        Engine.coroutines.Add(c);
        Engine.Step(c);
        return c;
    }

    public void StopCoroutine(IEnumerator routine) => Engine.coroutines.RemoveAll(c => c.routine == routine && (c.done = true));
    public static void print(object message) => Debug.Log(message);
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Coroutine
{
    internal IEnumerator routine;
    internal MonoBehaviour owner;
    internal Coroutine waitFor;
    internal float resumeAt;
    internal bool done;
}

// The host's side: scene loads, frames, held keys. Not part of Unity.
public static class Engine
{
    public const float FrameTime = 1f / 60;
    public static Action<int> BuildScene;
    public static string[] SceneNames;
    internal static int loadedLevel, pendingLevel = -1;
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
    internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
    internal static readonly List<Action> later = new List<Action>();
    internal static bool loading;

    // Every object but those kept goes, the host builds scene N, all its scripts get
    // Awake, then Start before their first Update.
    public static void LoadScene(int index)
    {
        foreach (var go in objects.Where(o => !o.transform.root.gameObject.keep).ToArray()) Destroy(go);
        loadedLevel = index;
        loading = true;
        BuildScene(index);
        loading = false;
        foreach (var go in objects.ToArray()) if (go.transform.parent == null) Awaken(go);
    }

    // Takes a built object out of the scene, to serve as a prefab for Instantiate.
    public static GameObject Prefab(GameObject go)
    {
        go.asset = true;
        foreach (var o in Tree(go)) objects.Remove(o);
        return go;
    }

    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) Frame();
    }

    public static void Frame()
    {
        Time.deltaTime = FrameTime * Time.timeScale;
        Time.time += Time.deltaTime;
        Time.unscaledTime += FrameTime;
        var actions = later.ToArray();
        later.Clear();
        foreach (var a in actions) a();
        // Each frame runs only Start, Update and coroutine steps; Unity's FixedUpdate and
        // LateUpdate are never called.
        foreach (var b in Scripts()) if (!b.started && b.awoken && Runs(b)) { b.started = true; Call(b, "Start"); }
        foreach (var b in Scripts()) if (b.started && Runs(b)) Call(b, "Update");
        foreach (var c in coroutines.ToArray()) Step(c);
        held.Clear();
        if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadScene(level); }
    }

    // Holds key K down for the next frame.
    public static void Hold(KeyCode key) => held.Add(key);

    // Runs an action at the start of the next frame, as a plug-in's callback comes.
    public static void Later(Action action) => later.Add(action);

    // A new run: no objects, no PlayerPrefs, time at zero.
    public static void Reset()
    {
        foreach (var go in objects.ToArray()) Destroy(go);
        later.Clear();
        PlayerPrefs.values.Clear();
        Time.time = Time.unscaledTime = 0;
        Time.timeScale = 1;
        pendingLevel = -1;
    }

    public static IEnumerable<GameObject> Objects => objects.ToArray();

    static MonoBehaviour[] Scripts() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
    static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
    internal static IEnumerable<Object> Live(Type type) => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.Prepend<Object>(o)).Where(type.IsInstanceOfType);
    static IEnumerable<GameObject> Tree(GameObject go) => go.transform.children.SelectMany(t => Tree(t.gameObject)).Prepend(go);

    internal static void Awaken(GameObject go)
    {
        if (loading || go.asset) return;
        foreach (var o in Tree(go).Where(o => o.activeInHierarchy).ToArray())
            foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
                Call(b.Awoken(), "Awake");
    }

    internal static void Destroy(Object obj)
    {
        if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
        var go = (GameObject)obj;
        foreach (var o in Tree(go).ToArray())
        {
            o.destroyed = true;
            o.components.ForEach(x => x.destroyed = true);
            foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Call(b, "OnDestroy");
            objects.Remove(o);
        }
        go.transform.parent = null;
        StopDeadCoroutines();
    }

    internal static void StopDeadCoroutines() => coroutines.RemoveAll(c => c.done = c.done || !c.owner.gameObject.activeInHierarchy);

    // Copies an object with its components and children, and wakes the copy.
    internal static GameObject Clone(GameObject original, Transform parent)
    {
        var copy = new GameObject(original.name + (parent == null ? "(Clone)" : "")) { self = original.self };
        copy.transform.position = original.transform.position;
        copy.transform.parent = parent;
        foreach (var c in original.components.Where(c => !(c is Transform)))
        {
            // A copied component keeps its field values as they were, so a reference to an object
            // inside the original still points at the original. Unity's Instantiate points such
            // references at the copies.
            var cc = (Component)c.Copy();
            cc.gameObject = copy;
            if (cc is MonoBehaviour b) b.awoken = b.started = false;
            copy.components.Add(cc);
        }
        foreach (var child in original.transform.children.ToArray()) Clone(child.gameObject, copy.transform);
        if (parent == null) Awaken(copy);
        return copy;
    }

    internal static void Step(Coroutine c)
    {
        if (c.done || (c.waitFor != null && !c.waitFor.done) || Time.time < c.resumeAt) return;
        bool more = false;
        try { more = c.routine.MoveNext(); }
        catch (Exception e) { Debug.LogException(e); }
        if (!more) { c.done = true; coroutines.Remove(c); return; }
        c.waitFor = c.routine.Current as Coroutine;
        c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
    }

    // Calls a script's method by name, private and inherited ones too; an exception
    // is logged and ends that call only.
    internal static bool Call(MonoBehaviour b, string name, object value = null)
    {
        MethodInfo m = null;
        for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            m = t.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        if (m == null) return false;
        var p = m.GetParameters();
        try
        {
            object arg = p.Length == 0 || p[0].ParameterType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture);
            if (m.Invoke(b, p.Length == 0 ? null : new[] { arg }) is IEnumerator routine) b.StartCoroutine(routine);
        }
        catch (Exception e) { Debug.LogException(e.InnerException ?? e); }
        return true;
    }
}

public static class Time
{
    public static float time, unscaledTime, deltaTime, timeScale = 1;
}

public static class Application
{
    public static int loadedLevel => Engine.loadedLevel;
    public static void LoadLevel(int index) => Engine.pendingLevel = index;
    /// <summary>
    /// An unknown name gives index -1, which cancels any pending load and logs nothing; Unity logs
    /// an error for a scene missing from the build.
    /// </summary>
    public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Engine.SceneNames, name));
    public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
}

public static class PlayerPrefs
{
    internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>();
    public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    public static void SetInt(string key, int value) => values[key] = value;
    public static void SetString(string key, string value) => values[key] = value;
    public static bool HasKey(string key) => values.ContainsKey(key);
    public static IEnumerable<KeyValuePair<string, object>> All => values.ToArray();
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.WriteLine(message);
    public static void LogException(Exception e) => Console.WriteLine("Exception: " + e.Message);
}

/// <summary>
/// Only three keys exist here, unlike Unity's full KeyCode list.
/// </summary>
public enum KeyCode { L, M, P }

public static class Input
{
    public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
}

public static class Random
{
    static System.Random random = new System.Random();
    public static void InitState(int seed) => random = new System.Random(seed);
    public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    /// <summary>
    /// The result stays below max here; Unity's float Range can return max itself.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Mathf
{
    public static int Abs(int value) => Math.Abs(value);
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3();
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
}

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public bool mute;
    public void PlayOneShot(AudioClip clip) => Console.WriteLine("Sound " + clip.name + (mute ? " (muted)" : ""));
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Sound " + clip.name);
}

public class AnimationClip : Object { }

public class Animation : Behaviour
{
    public void CrossFade(string animation) => Console.WriteLine("Animation " + animation);
}

public class Collider : Component { }
public class CapsuleCollider : Collider { }

public class Collision
{
    public GameObject gameObject;
}

public struct RaycastHit
{
    public Vector3 point;
    public Collider collider;
}

public class RequireComponent : Attribute
{
    public readonly Type type;
    public RequireComponent(Type type) { this.type = type; }
}

public class HideInInspector : Attribute { }

// Fetches its http, https or file address when made, so it is done at once.
public class WWW
{
    static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
    public string text = "", error;
    public bool isDone = true;

    public WWW(string url)
    {
        try
        {
            var uri = new Uri(url);
            // The constructor blocks until the fetch ends, or fails after the client's ten-second
            // timeout; Unity's WWW downloads in the background.
            text = uri.IsFile ? File.ReadAllText(uri.LocalPath) : http.GetStringAsync(uri).GetAwaiter().GetResult();
        }
        catch (Exception e) { error = e.Message; }
    }
}
