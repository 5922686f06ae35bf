// Stand-in for the Unity engine, which no registry serves and which cannot run here. It holds only
// the members that the game calls, and a frame loop that runs Start, Update and coroutines on
// counted game time. There is no renderer, physics engine or audio device behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// The host's calls: Frame, or Run in frames of 0.02 s, lets game time pass; Clear destroys every
/// object before a scene is built again.
/// </summary>
public static class Engine
{
    internal static readonly List<Component> Objects = new();
    private static readonly List<(MonoBehaviour Owner, IEnumerator Routine, double Wake)> _coroutines = new();
    private static readonly HashSet<MonoBehaviour> _started = new();
    private static double _now;

    public static void Frame(float deltaTime)
    {
        _now += deltaTime;
        Time.time = (float)_now;
        List<MonoBehaviour> behaviours = Objects.OfType<MonoBehaviour>().Where(b => b.gameObject.activeSelf).ToList();
        behaviours.Where(_started.Add).ToList().ForEach(b => Call(b, "Start"));
        behaviours.ForEach(b => Call(b, "Update"));
        foreach (var coroutine in _coroutines.Where(c => c.Wake <= _now + 1e-4).ToList())
        {
            _coroutines.Remove(coroutine);
            Resume(coroutine.Owner, coroutine.Routine);
        }

        Input.Pressed = false;
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02); i++)
        {
            Frame(0.02f);
        }
    }

    public static void Clear() => Objects.ToList().ForEach(c => Object.Destroy(c.gameObject));

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (owner != null && routine.MoveNext())
        {
            _coroutines.Add((owner, routine, _now + ((WaitForSeconds)routine.Current).Seconds));
        }
    }

    private static void Call(MonoBehaviour behaviour, string method)
    {
        if (behaviour != null)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }
}

public class Object
{
    public string name;
    private bool _destroyed;

    /// <summary>
    /// As in Unity, a destroyed object compares equal to null.
    /// </summary>
    public static bool operator ==(Object a, Object b) => ReferenceEquals(a?._destroyed == false ? a : null, b?._destroyed == false ? b : null);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static T FindObjectOfType<T>() where T : Object => Engine.Objects.OfType<T>().FirstOrDefault();
    public static void DontDestroyOnLoad(Object target)
    {
    }

    public static void Destroy(Object target)
    {
        target._destroyed = true;
        foreach (Component component in Engine.Objects.Where(c => ReferenceEquals(c.gameObject, target)).ToList())
        {
            component._destroyed = true;
            Engine.Objects.Remove(component);
        }
    }
}

public class GameObject : Object
{
    public Transform transform = new();
    public bool activeSelf { get; private set; } = true;
    public GameObject(string name) => this.name = name;
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        Engine.Objects.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => Engine.Objects.Where(c => c.gameObject == gameObject).OfType<T>().FirstOrDefault();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public class Transform
{
    public Vector3 position;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public class WaitForSeconds
{
    internal readonly float Seconds;
    public WaitForSeconds(float seconds) => Seconds = seconds;
}

public static class Time
{
    public static float time;
}

public static class Random
{
    public static float Range(float min, float max) => min + (float)System.Random.Shared.NextDouble() * (max - min);
}

/// <summary>
/// Kept in a small file in the working folder, so values last from one run to the next.
/// </summary>
public static class PlayerPrefs
{
    public const string FilePath = "PlayerPrefs.txt";
    public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;
    public static void SetInt(string key, int value)
    {
        Dictionary<string, int> all = Read();
        all[key] = value;
        File.WriteAllLines(FilePath, all.Select(p => p.Key + "=" + p.Value));
    }

    private static Dictionary<string, int> Read() => !File.Exists(FilePath) ? new Dictionary<string, int>()
        : File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

/// <summary>
/// One mouse or finger. Press is the host's call: it presses at a point for the next frame only.
/// </summary>
public static class Input
{
    internal static bool Pressed;
    public static Vector3 mousePosition;
    public static void Press(Vector3 point) => (Pressed, mousePosition) = (true, point);
    public static bool GetMouseButtonDown(int button) => button == 0 && Pressed;
}

public class Camera : Component
{
    public static Camera main => FindObjectOfType<Camera>();
    // The screen is measured in world units.
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
}

public class Collider2D : Component
{
}

public class CircleCollider2D : Collider2D
{
    public float radius = 0.5f;
}

public static class Physics2D
{
    public static Collider2D OverlapPoint(Vector3 point) => Engine.Objects.OfType<CircleCollider2D>().FirstOrDefault(c => c.gameObject.activeSelf
        && Math.Pow(point.x - c.transform.position.x, 2) + Math.Pow(point.y - c.transform.position.y, 2) <= c.radius * c.radius);
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying { get; private set; }
    public void Play()
    {
        isPlaying = true;
        Console.WriteLine("(sound: " + clip.name + ")");
    }

    public void Stop() => isPlaying = false;
}

public class SerializeField : Attribute
{
}
