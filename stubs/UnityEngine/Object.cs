// A stand-in for the Unity engine: objects, components and transforms.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    // At the end of the frame a GameObject goes, with its components and children.
    public static void Destroy(Object obj) => Engine.doomed.Add(obj);

    public static implicit operator bool(Object obj) => obj is not null && !obj.destroyed;
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    internal readonly List<Component> components = new();

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        if (component is MonoBehaviour behaviour) Engine.added.Add(behaviour);
        return component;
    }

    public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string other) => tag == other;
    public void SetActive(bool value) => activeSelf = value;
    internal bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    // Runs the named IEnumerator method up to its first yield; the engine resumes it when its wait is over.
    public void StartCoroutine(string methodName)
    {
        var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        Engine.Resume(new Engine.Routine(this, (IEnumerator)method.Invoke(this, null)));
    }

    internal void Send(string message, object argument = null) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(this, argument == null ? null : new[] { argument });
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 eulerAngles;
    public Transform parent { get; private set; }

    // The world position: the parent's position, turn and scale applied to localPosition. It is set on
    // objects without a parent; a child is placed by its localPosition.
    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.Turn(Scale(localPosition, parent.localScale));
        set => localPosition = value;
    }

    // The child keeps its localPosition, which from now on is relative to the parent.
    public void SetParent(Transform newParent) => parent = newParent;

    // Moves along the local axes as turned by eulerAngles.
    public void Translate(Vector3 translation) => position += Turn(translation);

    // Turns about the Y axis by eulerAngles.y, the only turn the game makes.
    Vector3 Turn(Vector3 v)
    {
        double angle = eulerAngles.y * Math.PI / 180, cos = Math.Cos(angle), sin = Math.Sin(angle);
        return new Vector3((float)(v.x * cos + v.z * sin), v.y, (float)(v.z * cos - v.x * sin));
    }

    static Vector3 Scale(Vector3 v, Vector3 s) => new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
}
