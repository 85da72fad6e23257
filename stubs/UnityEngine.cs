// Stand-in for the Unity engine, which is not rebuilt here: only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

// Equals stays by reference:
#pragma warning disable CS0660, CS0661

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public virtual string name { get; set; }

    // Destroyed, or on a destroyed GameObject: null and false:
    public static implicit operator bool(Object o) => o is not null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);

    public static bool operator ==(Object a, Object b) => a is null || b is null ? !a && !b : ReferenceEquals(a, b);

    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// This takes effect at once, whereas Unity's Destroy waits until the end of the current frame.
    /// </summary>
    public static void Destroy(Object o)
    {
        o.destroyed = true;
        GameObject.all.Remove(o as GameObject);
    }

    // A copy, with copies of its components:
    public static GameObject Instantiate(GameObject original)
    {
        GameObject g = new GameObject(original.name + "(Clone)") { tag = original.tag };
        g.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        g.components.ForEach(c => c.gameObject = g);
        g.SetActive(original.activeInHierarchy);
        return g;
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();

    public string tag = "Untagged";

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        all.Add(this);
    }

    public Transform transform => GetComponent<Transform>();

    public bool activeInHierarchy { get; private set; } = true;

    public void SetActive(bool value) => activeInHierarchy = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);

    public bool CompareTag(string tag) => this.tag == tag;

    public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);

    // To the enabled MonoBehaviours, public or private:
    public void SendMessage(string method, object value = null)
    {
        // A method no behaviour has is skipped silently here, and an inactive GameObject still
        // gets the message; Unity by default logs an error for a missing receiver and sends
        // nothing to inactive objects.
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().Where(b => b.enabled).ToArray())
        {
            b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(b, value == null ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public override string name => gameObject.name;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour { }

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 localPosition;
    public Vector3 localEulerAngles;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent;

    /// <summary>
    /// Only the y angle counts here, where Unity turns forward by the full rotation.
    /// </summary>
    public Vector3 forward => new Vector3(MathF.Sin(rotation.eulerAngles.y * MathF.PI / 180), 0, MathF.Cos(rotation.eulerAngles.y * MathF.PI / 180));

    public void SetParent(Transform p) => parent = p;
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion
{
    public Vector3 eulerAngles;

    /// <summary>
    /// Angles are kept as given, so -90 stays -90; Unity reads eulerAngles back in the 0 to 360
    /// range.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class ConstantForce : Behaviour { }

public class Collider : Component { }

public class Collision
{
    public GameObject gameObject;
}

public class Renderer : Component
{
    public Material material;
}

public class Material : Object { }

public class AudioSource : Behaviour
{
    public bool isPlaying;

    public void Play() => isPlaying = true;
}

public class Camera : Behaviour
{
    public static Camera main => GameObject.all.Find(g => g.CompareTag("MainCamera")).GetComponent<Camera>();
}

public static class Time
{
    public static float deltaTime;
}

public static class Input
{
    public static bool mouseButton0Down;

    public static bool GetMouseButtonDown(int button) => button == 0 && mouseButton0Down;
}

public class HideInInspector : Attribute { }
