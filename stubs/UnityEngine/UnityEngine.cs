// Stands in for the Unity engine: its player loop, scene objects, components and values.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

    /// <summary>
    /// Only a GameObject can be destroyed here: passing a component throws InvalidCastException,
    /// unlike Unity, which removes just that component.
    /// </summary>
    public static void Destroy(Object obj, float seconds = 0) => Engine.timers.Add((Engine.time + seconds, ((GameObject)obj).Remove));

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy is shallow. Component fields that point at the original's objects still point
        // there, and a behaviour that has already started stays marked started, so its copy never
        // gets Start. Unity, by contrast, redirects such references to the copy and calls Start on
        // clones.
        GameObject copy = (GameObject)original.MemberwiseClone();
        copy.components = original.components.Select(component => (Component)component.MemberwiseClone()).ToList();
        copy.components.ForEach(component => component.gameObject = copy);
        copy.transform.SetPositionAndRotation(position, rotation);
        Engine.objects.Add(copy);
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "";
    public bool activeSelf = true;
    internal List<Component> components = new();

    public GameObject() => AddComponent<Transform>();

    public Transform transform => GetComponent<Transform>();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
    public void SetActive(bool value) => activeSelf = value;

    internal void Remove()
    {
        Engine.objects.Remove(this);
        destroyed = true;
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
    internal bool started;

    public void Invoke(string methodName, float time) => Engine.timers.Add((Engine.time + time, () => SendMessage(methodName)));

    /// <summary>
    /// Only non-public methods are found, so a public Start or Update is never called, unlike
    /// Unity, which calls them either way.
    /// </summary>
    internal void SendMessage(string method, params object[] args) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;

    public void Translate(Vector3 translation, Space relativeTo) => position += translation;
    public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;

    public void LookAt(Vector3 worldPosition) => rotation = Quaternion.Euler(0, 0, (float)Math.Atan2(worldPosition.y - position.y, worldPosition.x - position.x) * 57.3f);

    public void SetPositionAndRotation(Vector3 position, Quaternion rotation) => (this.position, this.rotation) = (position, rotation);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

public class Collider2D : Component
{
    public float radius = 0.5f;
}

public class Renderer : Component
{
    public Material material = new();
}

public class Material
{
    Dictionary<string, Vector2> offsets = new();
    public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
}

public class Animator : Component
{
    public Dictionary<string, float> floats = new();
    public void SetFloat(string name, float value) => floats[name] = value;
}

public class AudioSource : Component
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public static class Engine
{
    public static List<GameObject> objects = new();
    public static Action<int> buildScene;
    public static int scene;
    public static float time => frames * Time.deltaTime;
    public static bool quit;
    static int frames;
    internal static List<(float time, Action action)> timers = new();
    static HashSet<(Collider2D, Collider2D)> contacts = new();

    public static void Load(int index)
    {
        objects.ToList().ForEach(obj => obj.Remove());
        timers.Clear();
        buildScene(scene = index);
    }

    public static void Run(float seconds)
    {
        for (int frame = (int)Math.Round(seconds / Time.deltaTime); frame > 0; frame--)
        {
            Frame();
        }
    }

    static List<T> Active<T>() => objects.Where(obj => obj.activeSelf).SelectMany(obj => obj.components.OfType<T>()).ToList();

    static void Frame()
    {
        foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(behaviour => !behaviour.started))
        {
            behaviour.started = true;
            behaviour.SendMessage("Start");
        }
        Active<MonoBehaviour>().ForEach(behaviour => behaviour.SendMessage("FixedUpdate"));
        Active<Rigidbody2D>().ForEach(body => body.transform.position += body.velocity * Time.deltaTime);
        List<Collider2D> colliders = Active<Collider2D>();
        var touching = colliders.SelectMany(a => colliders
            .Where(b => b != a && (a.transform.position + b.transform.position * -1).magnitude < a.radius + b.radius).Select(b => (a, b))).ToHashSet();
        foreach (var (a, b) in touching.Except(contacts))
        {
            a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => behaviour.SendMessage("OnTriggerEnter2D", b));
        }
        contacts = touching;
        Active<MonoBehaviour>().ForEach(behaviour => behaviour.SendMessage("Update"));
        foreach (var timer in timers.Where(timer => timer.time <= time + 0.001f).ToList())
        {
            timers.Remove(timer);
            timer.action();
        }
        frames++;
    }
}

public static class Time
{
    /// <summary>
    /// One fixed step serves Update and FixedUpdate in every frame, unlike Unity, where deltaTime
    /// varies from frame to frame.
    /// </summary>
    public static float deltaTime = 0.02f;
}

public static class Random
{
    public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
}

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public float magnitude => ((Vector3)this).magnitude;
    public Vector2 normalized => ((Vector3)this).normalized;
    public static Vector2 operator *(Vector2 vector, float value) => new(vector.x * value, vector.y * value);
    public static implicit operator Vector3(Vector2 vector) => new(vector.x, vector.y, 0);
    public static implicit operator Vector2(Vector3 vector) => new(vector.x, vector.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    /// <summary>
    /// A zero vector gives NaN components here, unlike Unity, which returns the zero vector.
    /// </summary>
    public Vector3 normalized => this * (1 / magnitude);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 vector, float value) => new(vector.x * value, vector.y * value, vector.z * value);
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion identity => new();
    public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(x, y, z) };
}

public struct Color
{
    public float a;

    public Color(float r, float g, float b, float a) => this.a = a;
}

public class SerializeField : Attribute
{
}

public enum Space
{
    World
}
