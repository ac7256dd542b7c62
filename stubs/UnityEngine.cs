// Stand-in for the Unity engine: what the scripts call, and Engine.Frame, one step of its loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }

public class RequireComponent(Type type) : Attribute { public Type type = type; }

public class Object
{
    public string name;

    /// <summary>
    /// Returns matches in creation order, skipping only objects whose own flag is off; Unity
    /// promises no order.
    /// </summary>
    public static T[] FindObjectsOfType<T>() where T : Object =>
        GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();

    /// <summary>
    /// Removes the object at once; Unity destroys it only after the current Update loop.
    /// </summary>
    public static void Destroy(GameObject gameObject)
    {
        gameObject.SetActive(false);
        Engine.Send(gameObject, "OnDestroy");
        GameObject.all.Remove(gameObject);
    }

    public static GameObject Instantiate(GameObject original)
    {
        var copy = new GameObject(original.name + "(Clone)");
        foreach (var c in original.components.Skip(1)) copy.Attach((Component)c.MemberwiseClone());
        return copy;
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    public bool activeSelf = true;

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
        AddComponent<Transform>();
    }

    public Transform transform => GetComponent<Transform>();
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

    private Component Add(Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (!components.Any(r.type.IsInstanceOfType)) Add(r.type);
        return Attach((Component)Activator.CreateInstance(type));
    }

    internal Component Attach(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        Engine.Send(c, "Awake");
        if (activeSelf) Engine.Send(c, "OnEnable");
        return c;
    }

    public void SetActive(bool value)
    {
        if (value == activeSelf) return;
        activeSelf = value;
        Engine.Send(this, value ? "OnEnable" : "OnDisable");
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    public static void print(object message) => Debug.Log(message);
}

public class Transform : Component
{
    public Vector3 localScale = new(1f, 1f, 1f);

    /// <summary>
    /// Moves the object to the end of the global list; Unity reorders it only among its siblings.
    /// </summary>
    public void SetAsLastSibling()
    {
        GameObject.all.Remove(gameObject);
        GameObject.all.Add(gameObject);
    }
}

public class Canvas : Component { public int sortingOrder; }

public enum HumanBodyBones { Head }

public class Animator : Component
{
    public Transform head;
    public Transform GetBoneTransform(HumanBodyBones bone) => head;
}

public record struct Vector3(float x, float y, float z)
{
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) =>
        new(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
}

public class WaitForSeconds(float seconds) { public float seconds = seconds; }

public static class Time { public static float deltaTime; }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class PlayerPrefs
{
    private static Dictionary<string, string> Load() => File.Exists("PlayerPrefs.txt")
        ? File.ReadAllLines("PlayerPrefs.txt").Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
        : new();

    public static string GetString(string key) => Load().GetValueOrDefault(key, "");
    public static int GetInt(string key) => int.TryParse(GetString(key), out var value) ? value : 0;
    public static void SetInt(string key, int value) => SetString(key, value.ToString());

    /// <summary>
    /// Rewrites the file on every set; Unity holds prefs in memory until Save or quit.
    /// </summary>
    public static void SetString(string key, string value)
    {
        var data = Load();
        data[key] = value;
        File.WriteAllLines("PlayerPrefs.txt", data.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Engine
{
    private static double _time;
    private static HashSet<MonoBehaviour> _started = new();
    private static List<(MonoBehaviour owner, IEnumerator routine, double at)> _routines = new();

    internal static void Send(GameObject g, string message)
    {
        foreach (var c in g.components.ToArray()) Send(c, message);
    }

    internal static void Send(Component c, string message) =>
        c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);

    internal static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            _routines.Add((owner, routine, _time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        _time += deltaTime;
        var behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var b in behaviours) if (_started.Add(b)) Send(b, "Start");
        foreach (var b in behaviours) Send(b, "Update");
        var due = _routines;
        _routines = new();
        foreach (var r in due)
            if (r.owner.gameObject.activeSelf)
                if (_time >= r.at) Step(r.owner, r.routine); else _routines.Add(r);
    }
}
