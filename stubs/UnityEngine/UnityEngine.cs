// Stand-in for the Unity engine, not the engine: the members the game's scripts call, and a frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Unlike Unity, which defers destruction to the end of the frame and also accepts components,
    /// this stub casts to GameObject (throwing for a component) and removes the object and its
    /// children at once.
    /// </summary>
    public static void Destroy(Object obj)
    {
        var g = (GameObject)obj;
        g.activeSelf = false;
        Engine.Objects.Remove(g);
        foreach (var t in g.transform.children)
            Destroy(t.gameObject);
    }

    public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, Quaternion.identity);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var map = new Dictionary<object, object>();
        var copy = Copy(original, map);
        foreach (var c in map.Values.OfType<Component>())
            foreach (var f in c.GetType().GetFields())
                if (f.GetValue(c) is object v && map.TryGetValue(v, out var n))
                    f.SetValue(c, n);
        copy.transform.position = position;
        // Unity gives the clone the original's active state; this stub always activates it.
        copy.SetActive(true);
        return copy;
    }

    static GameObject Copy(GameObject g, Dictionary<object, object> map)
    {
        var c = new GameObject(g.name) { tag = g.tag, activeSelf = g.activeSelf };
        map[g] = c;
        c.transform.local = g.transform.local;
        foreach (var k in g.components)
            c.components.Add((Component)(map[k] = k.MemberwiseClone()));
        foreach (var t in g.transform.children)
            Copy(t.gameObject, map).transform.SetParent(c.transform);
        return c;
    }
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.Objects.Add(this);
    }

    public bool activeInHierarchy => activeSelf && transform.parent?.gameObject.activeInHierarchy != false;

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.Objects.Find(g => g.name == name && g.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    internal Transform parent;
    internal List<Transform> children = new();
    internal Vector3 local;

    public Vector3 position
    {
        get => local + (parent?.position ?? Vector3.zero);
        set => local = value - (parent?.position ?? Vector3.zero);
    }

    public Transform GetChild(int index) => children[index];

    /// <summary>
    /// Unity also removes the transform from its old parent's children; this stub only adds it to
    /// the new parent.
    /// </summary>
    public void SetParent(Transform p)
    {
        parent = p;
        p?.children.Add(this);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public static void print(object message) => Console.WriteLine(message);
}

public class Animator : Behaviour { }

public class Collider2D : Behaviour
{
    public float radius = 0.5f;
}

public class Rigidbody2D : Component
{
    public Vector3 velocity;
    public float gravityScale = 1;
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public bool flipX;
}

public class Sprite : Object { }

public class Camera : Behaviour
{
    /// <summary>
    /// Assumes a fixed 800 by 600 screen at 60 pixels per unit instead of using the camera's
    /// projection as Unity does.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - 400) / 60, (p.y - 300) / 60, p.z);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 right => new(1, 0, 0);
    public static Vector3 zero => new();
    /// <summary>
    /// Unity returns the zero vector for a zero-length vector; here that divides by zero and gives
    /// NaN components.
    /// </summary>
    public Vector3 normalized => this * (1 / MathF.Sqrt(x * x + y * y + z * z));
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public static Quaternion identity => new();
}

public static class Time
{
    public static float deltaTime, time;
}

public static class Random
{
    static readonly System.Random random = new();
    public static float value => (float)random.NextDouble();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Mathf
{
    public static float Round(float f) => MathF.Round(f);
}

public static class Input
{
    public static bool leftButton;
    public static Vector3 mousePosition;
    public static bool GetMouseButton(int button) => button == 0 && leftButton;
}

public static class Application
{
    public static bool isPlaying = true;
    public static void Quit() => isPlaying = false;
}

public static class Engine
{
    public static List<GameObject> Objects = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static T[] Active<T>() => Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var scripts = Active<MonoBehaviour>();
        foreach (var m in scripts.Where(m => !m.started && Live(m)))
        {
            m.started = true;
            Send(m, "Start");
        }
        foreach (var m in scripts.Where(Live))
            Send(m, "Update");
        foreach (var b in Active<Rigidbody2D>())
        {
            b.velocity.y -= 9.81f * b.gravityScale * deltaTime;
            b.transform.position += b.velocity * deltaTime;
        }
        var colliders = Active<Collider2D>();
        var now = (from a in colliders from b in colliders let d = a.transform.position - b.transform.position
                   where a != b && d.x * d.x + d.y * d.y < MathF.Pow(a.radius + b.radius, 2) select (a, b)).ToHashSet();
        foreach (var (a, b) in now.Except(touching))
            foreach (var m in a.gameObject.components.OfType<MonoBehaviour>())
                if (a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                    Send(m, "OnTriggerEnter2D", b);
        touching = now;
    }

    static bool Live(MonoBehaviour m) => m.enabled && m.gameObject.activeInHierarchy;

    static void Send(MonoBehaviour m, string method, params object[] args) =>
        m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, args);
}
