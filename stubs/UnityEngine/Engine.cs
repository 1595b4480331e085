// Stand-in for the Unity engine (not Unity's code), as far as the game calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Objects live in static lists: every root in the scene and every MonoBehaviour is registered
/// there. Prefabs are text lines read from files beside the program, and PlayerLoop.RunFrame plays
/// one frame each time it is called.
/// </summary>
public class Object
{
    public string name;
    static readonly Dictionary<string, Type> types = new();

    /// <summary>Builds a fresh tree from a prefab, then calls Awake on its components.</summary>
    public static GameObject Instantiate(GameObject original)
    {
        // Component fields start at their defaults, unlike Unity, which copies a prefab's saved
        // values.
        var root = new GameObject(original.name);
        var made = new List<Component>();
        for (int i = 0; i < original.prefab.Length; i++)
        {
            string[] words = original.prefab[i].Split(' ', StringSplitOptions.RemoveEmptyEntries);
            GameObject go = root;
            if (i > 0)
            {
                int slash = words[0].LastIndexOf('/');
                go = new GameObject(words[0].Substring(slash + 1));
                go.transform.SetParent(slash < 0 ? root.transform : root.transform.Find(words[0].Substring(0, slash)));
                words = words[1..];
            }
            foreach (string word in words)
                made.Add(go.AddComponent(types.TryGetValue(word, out Type type) ? type : types[word] = AppDomain.CurrentDomain.GetAssemblies()
                    .SelectMany(a => a.GetTypes()).First(t => t.Name == word && t.IsSubclassOf(typeof(Component))), false));
        }
        made.ForEach(c => c.Call("Awake"));
        return root;
    }

    public static void DestroyImmediate(Object obj)
    {
        // Only a GameObject can be destroyed here; passing a component throws
        // InvalidCastException, while Unity removes the component.
        var go = (GameObject)obj;
        (go.transform.parent?.children ?? PlayerLoop.roots).Remove(go.transform);
        go.dead = true;
    }
}

public class GameObject : Object
{
    /// <summary>The lines of a prefab from Resources.Load, which is not in the scene.</summary>
    internal string[] prefab;
    internal bool dead;
    readonly List<Component> components = new();
    bool active = true;

    public GameObject(string name) : this(name, true) { }

    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        // Every object gets a RectTransform here, where Unity's new GameObject gets a plain
        // Transform.
        transform = AddComponent<RectTransform>();
        if (inScene) PlayerLoop.roots.Add(transform);
    }

    internal bool destroyed => dead || transform.parent is not null && transform.parent.gameObject.destroyed;
    public Transform transform { get; }
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// Only the flag changes: no OnEnable or OnDisable runs, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => active = value;
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T), true);
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    internal Component AddComponent(Type type, bool awake)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        if (component is MonoBehaviour behaviour) PlayerLoop.behaviours.Add(behaviour);
        if (awake) component.Call("Awake");
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    /// <summary>Calls Awake or Update where the script has one, private ones included.</summary>
    internal void Call(string message) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal readonly List<IEnumerator> coroutines = new();

    public void StartCoroutine(IEnumerator routine)
    {
        // The first step runs at once, as in Unity. After that, each yield waits exactly one frame
        // in RunFrame, whatever it yields, where Unity honours WaitForSeconds and the like.
        if (routine.MoveNext()) coroutines.Add(routine);
    }

    public void StopCoroutine(IEnumerator routine) => coroutines.Remove(routine);
}

public class Transform : Component
{
    internal readonly List<Transform> children = new();
    public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;

    public Transform parent { get; private set; }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    /// <summary>Local values stay as they are either way: this stand-in has no world space.</summary>
    public void SetParent(Transform newParent, bool worldPositionStays = true)
    {
        (parent is null ? PlayerLoop.roots : parent.children).Remove(this);
        parent = newParent;
        (parent is null ? PlayerLoop.roots : parent.children).Add(this);
    }

    public Transform Find(string path)
    {
        Transform found = this;
        foreach (string part in path.Split('/'))
            if ((found = found.children.Find(c => c.gameObject.name == part)) is null) return null;
        return found;
    }
}

public class RectTransform : Transform
{
    public Vector2 anchoredPosition;
}

public static class PlayerLoop
{
    internal static readonly List<Transform> roots = new();
    internal static readonly List<MonoBehaviour> behaviours = new();

    /// <summary>One frame: Update of every active, enabled behaviour, then one step of each coroutine.</summary>
    public static void RunFrame()
    {
        behaviours.RemoveAll(b => b.gameObject.destroyed);
        foreach (MonoBehaviour b in behaviours.ToArray())
            if (!b.gameObject.destroyed && b.enabled && b.gameObject.activeInHierarchy) b.Call("Update");
        foreach (MonoBehaviour b in behaviours.ToArray())
            foreach (IEnumerator routine in b.coroutines.ToArray())
                if (!b.gameObject.destroyed && !routine.MoveNext()) b.coroutines.Remove(routine);
    }
}

public static class Resources
{
    /// <summary>A .prefab file gives a prefab, a .csv file a TextAsset, other types a blank placeholder.</summary>
    public static T Load<T>(string path) where T : Object
    {
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
        // A missing .prefab or .csv file throws here, and any other type gives a new blank object
        // even when there is no file; Unity returns null for a missing asset.
        Object asset = typeof(T) == typeof(GameObject) ? new GameObject(null, false) { prefab = File.ReadAllLines(file + ".prefab") }
            : typeof(T) == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file + ".csv") }
            : (Object)Activator.CreateInstance(typeof(T));
        asset.name = Path.GetFileName(path);
        return (T)asset;
    }
}

public class TextAsset : Object
{
    public string text { get; internal set; }
}

public class Sprite : Object { }

public class AudioClip : Object { }

public class Material : Object
{
    readonly Dictionary<string, float> floats = new();
    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.GetValueOrDefault(name);
}

/// <summary>A sound device: there is none here, so it plays nothing.</summary>
public class AudioSource : Behaviour
{
    public void PlayOneShot(AudioClip clip) { }
}

public class WaitForEndOfFrame { }

public static class Time
{
    /// <summary>
    /// Fixed at 1/60 second, where Unity measures each frame.
    /// </summary>
    public static float deltaTime => 1f / 60;
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
}

public static class Random
{
    static readonly System.Random random = new();
    public static float Range(float min, float max) => min + (max - min) * (float)random.NextDouble();
    public static int Range(int min, int max) => random.Next(min, max);
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 zero => new(0, 0);
    public static Vector3 one => new(1, 1, 1);
    public static Vector3 up => new(0, 1);
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}
