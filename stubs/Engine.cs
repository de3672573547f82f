// Stand-in for the Unity engine, not the engine: objects, scripts, coroutines, input and the
// frame loop that the engine runs. Engine is not Unity's API: it is what the host drives.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public abstract class Object
{
    /// <summary>
    /// Handles only a GameObject: for any other Object the cast gives null and Copy throws
    /// NullReferenceException, while Unity's Instantiate also clones a component and returns the
    /// copy's matching component.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object
    {
        GameObject copy = (original as GameObject).Copy();
        copy.name += "(Clone)";
        return copy as T;
    }

    public static void Destroy(Object obj) => Engine.destroying.Add(obj);

    internal abstract void Remove();
}

public class GameObject : Object
{
    public string name;
    public Transform transform { get; private set; }
    internal bool active = true;
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        if (component is Transform t)
        {
            components.Remove(transform);
            transform = t;
        }
        components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        foreach (Component c in components)
            if (c is T found)
                return found;
        return default;
    }

    public T[] GetComponentsInChildren<T>()
    {
        List<T> found = new List<T>();
        Collect(found);
        return found.ToArray();
    }

    void Collect<T>(List<T> found)
    {
        foreach (Component c in components)
            if (c is T t)
                found.Add(t);
        foreach (Transform child in transform.children)
            if (child.gameObject.active)
                child.gameObject.Collect(found);
    }

    internal GameObject Copy()
    {
        GameObject copy = new GameObject(name);
        copy.active = active;
        copy.transform.position = transform.position;
        // Components are copied field by field, so a field that refers to an object inside the
        // copied hierarchy still points at the original; Unity's Instantiate remaps such
        // references to the clones.
        foreach (Component c in components)
            if (!(c is Transform))
                copy.components.Add(c.CopyTo(copy));
        foreach (Transform child in transform.children)
            child.gameObject.Copy().transform.SetParent(copy.transform);
        return copy;
    }

    internal override void Remove()
    {
        Engine.objects.Remove(this);
        transform.SetParent(null);
        foreach (Transform child in transform.children.ToArray())
            child.gameObject.Remove();
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject owner)
    {
        Component copy = (Component)MemberwiseClone();
        copy.gameObject = owner;
        return copy;
    }

    internal override void Remove() => gameObject.components.Remove(this);
}

public class MonoBehaviour : Component
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine coroutine = new Coroutine(routine);
        Engine.coroutines.Add(coroutine);
        return coroutine;
    }

    internal void Call(string method, params object[] args)
    {
        BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        GetType().GetMethod(method, flags)?.Invoke(this, args);
    }
}

public class Coroutine
{
    IEnumerator routine;
    int frame;
    float resumeAt;
    internal bool done;

    internal Coroutine(IEnumerator routine)
    {
        this.routine = routine;
        Resume();
    }

    internal void Step()
    {
        if (routine.Current is Coroutine other ? other.done
            : routine.Current is WaitForSeconds ? Engine.time >= resumeAt
            : frame < Engine.frame)
            Resume();
    }

    void Resume()
    {
        frame = Engine.frame;
        done = !routine.MoveNext();
        if (routine.Current is WaitForSeconds wait)
            resumeAt = Engine.time + wait.seconds;
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public enum KeyCode
{
    PageUp,
    PageDown
}

public static class Input
{
    static HashSet<KeyCode> keys = new HashSet<KeyCode>();
    static bool clicked;

    public static Vector3 mousePosition { get; private set; }

    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

    /// <summary>
    /// Only button 0 ever reports a click; other buttons always give false.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => clicked && button == 0;

    public static void Press(KeyCode key) => keys.Add(key);

    public static void Click(Vector3 position)
    {
        clicked = true;
        mousePosition = position;
    }

    internal static void Clear()
    {
        keys.Clear();
        clicked = false;
    }
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

public static class Engine
{
    public static int frame;
    public static float time => frame / 60f;
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Coroutine> coroutines = new List<Coroutine>();
    internal static List<Object> destroying = new List<Object>();
    static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

    public static void Reset()
    {
        frame = 0;
        objects.Clear();
        coroutines.Clear();
        destroying.Clear();
        started.Clear();
        touching.Clear();
        Input.Clear();
    }

    public static void Frame()
    {
        frame++;
        foreach (MonoBehaviour script in Live<MonoBehaviour>())
            if (started.Add(script))
                script.Call("Start");
        Touch();
        foreach (MonoBehaviour script in Live<MonoBehaviour>())
            if (started.Contains(script))
                script.Call("Update");
        foreach (Coroutine coroutine in coroutines.ToArray())
            coroutine.Step();
        coroutines.RemoveAll(c => c.done);
        foreach (MonoBehaviour script in Live<MonoBehaviour>())
            if (started.Contains(script))
                script.Call("LateUpdate");
        foreach (Object obj in destroying)
            obj.Remove();
        destroying.Clear();
        Input.Clear();
    }

    public static List<T> Live<T>()
    {
        List<T> found = new List<T>();
        foreach (GameObject obj in objects)
            if (obj.activeInHierarchy)
                foreach (Component c in obj.components)
                    if (c is T t)
                        found.Add(t);
        return found;
    }

    /// <summary>
    /// Any two overlapping live colliders fire OnTriggerEnter2D on both objects' scripts, once when
    /// the overlap begins; Unity also needs one of them to be a trigger and a Rigidbody2D involved.
    /// </summary>
    static void Touch()
    {
        List<Collider2D> colliders = Live<Collider2D>();
        HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
            for (int j = i + 1; j < colliders.Count; j++)
                if (colliders[i].Overlaps(colliders[j]))
                {
                    now.Add((colliders[i], colliders[j]));
                    if (!touching.Contains((colliders[i], colliders[j])))
                    {
                        Enter(colliders[i], colliders[j]);
                        Enter(colliders[j], colliders[i]);
                    }
                }
        touching = now;
    }

    static void Enter(Collider2D collider, Collider2D other)
    {
        foreach (Component c in collider.gameObject.components)
            if (c is MonoBehaviour script)
                script.Call("OnTriggerEnter2D", other);
    }
}
