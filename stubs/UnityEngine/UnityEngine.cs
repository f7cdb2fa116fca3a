// A plain stand-in for the Unity engine: what src/ calls, what a host needs to build a scene, and
// a frame loop. No drawing, sound, gravity or collisions; every mass is 1.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum Space { Self }

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 zero => new Vector3();
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 back => new Vector3(0, 0, -1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => a * (1 / d);
}

public struct Quaternion
{
    public static Quaternion identity;
}

public static class Mathf
{
    public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 in this stub, so every frame is one fixed step; in Unity, deltaTime outside
    /// FixedUpdate is the measured frame time.
    /// </summary>
    public static float deltaTime => .02f;
    public static float time { get; internal set; }
}

public static class Input
{
    // The host sets the axes and adds the buttons that go down or up before a frame.
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> down = new(), up = new();
    /// <summary>
    /// An axis or button name that was never set gives 0 or false here; Unity throws for a name not
    /// set up in its input settings.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
    public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
}

public class Object
{
    /// <summary>
    /// The rotation argument is ignored and children are not copied, unlike Unity, which applies
    /// the rotation and clones the whole hierarchy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name);
        foreach (var component in original.components.Skip(1))
            copy.Add((Component)component.MemberwiseClone());
        copy.transform.position = position;
        return copy;
    }
    public static void Destroy(GameObject obj, float t) => obj.destroyTime = Time.time + t;
}

public class GameObject : Object
{
    internal List<Component> components = new();
    internal float destroyTime = float.PositiveInfinity;
    public string name, tag;
    public Transform transform;
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component, new() => Add(new T());
    internal T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
}

public class Transform : Component
{
    Transform parent;
    List<Transform> children = new();
    // Relative to the parent; angles in degrees.
    public Vector3 localPosition, eulerAngles;
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
    public Transform GetChild(int index) => children[index];
    public void SetParent(Transform p)
    {
        parent = p;
        p.children.Add(this);
    }
    public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo = Space.Self) => eulerAngles += new Vector3(xAngle, yAngle, zAngle);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    internal Vector2 force;
    public void AddForce(Vector2 f) => force = new Vector2(force.x + f.x, force.y + f.y);
}

// A box of that size around the object's position.
public class Collider2D : Behaviour
{
    public Vector2 size;
    public bool isTrigger;
}

public class SpriteRenderer : Behaviour
{
    public Sprite sprite;
}

// A blank placeholder: there is no art.
public class Sprite : Object
{
}

public class Camera : Behaviour
{
    public float orthographicSize;
    public static Camera main => Engine.objects.Find(o => o.tag == "MainCamera")?.GetComponent<Camera>();
}

public class AudioSource : Behaviour
{
    public bool played;
    public void Play() => played = true;
}

// The engine's part: the objects in the scene, and a frame of one fixed step.
public static class Engine
{
    public static List<GameObject> objects = new();
    static HashSet<MonoBehaviour> started = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Frame()
    {
        var scripts = All<MonoBehaviour>();
        Send(scripts.Where(s => started.Add(s)), "Start");
        Send(scripts, "FixedUpdate");
        foreach (var body in All<Rigidbody2D>())
        {
            body.velocity.x += body.force.x * Time.deltaTime;
            body.velocity.y += body.force.y * Time.deltaTime;
            body.force = new Vector2();
            body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * Time.deltaTime;
        }
        var colliders = All<Collider2D>();
        foreach (var a in colliders)
            foreach (var b in colliders.Where(c => c.isTrigger && c != a))
            {
                var d = a.transform.position - b.transform.position;
                var stay = Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2;
                if (stay)
                    touching.Add((a, b));
                else if (!touching.Remove((a, b)))
                    continue;
                Send(a.gameObject.components, stay ? "OnTriggerStay2D" : "OnTriggerExit2D", b);
            }
        Send(scripts, "Update");
        Time.time += Time.deltaTime;
        objects.RemoveAll(o => o.destroyTime <= Time.time);
        Input.down.Clear();
        Input.up.Clear();
    }

    static List<T> All<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToList();

    // The engine's messages are the scripts' own methods, found by name.
    static void Send(IEnumerable<Component> scripts, string message, params object[] args)
    {
        foreach (var s in scripts.OfType<MonoBehaviour>())
            s.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(s, args);
    }
}
