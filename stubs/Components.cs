// Stand-in for the Unity engine, not the engine: the components that src/ calls. Nothing is
// drawn or heard; Animator and AudioSource record and print what they are told.
using System.Collections.Generic;

namespace UnityEngine;

public class Transform : Component
{
    public Vector3 position;
    internal Transform parent;
    internal List<Transform> children = new List<Transform>();

    public void SetParent(Transform newParent)
    {
        parent?.children.Remove(this);
        parent = newParent;
        parent?.children.Add(this);
    }

    public void SetAsFirstSibling()
    {
        parent.children.Remove(this);
        parent.children.Insert(0, this);
    }

    public void SetAsLastSibling()
    {
        parent.children.Remove(this);
        parent.children.Add(this);
    }
}

public class RectTransform : Transform
{
    public Rect rect;
}

public class Canvas : Component
{
}

public class Camera : Component
{
    public float orthographicSize;

    public float aspect => (float)Screen.width / Screen.height;

    /// <summary>
    /// Gives the first live camera whatever its tag, or null if there is none; Unity's Camera.main
    /// gives the first enabled camera tagged MainCamera.
    /// </summary>
    public static Camera main => Engine.Live<Camera>().Find(camera => true);

    public Vector3 ScreenToWorldPoint(Vector3 point)
    {
        float height = 2 * orthographicSize;
        Vector3 at = transform.position;
        return new Vector3(at.x + (point.x / Screen.width - 0.5f) * height * aspect, at.y + (point.y / Screen.height - 0.5f) * height, at.z + point.z);
    }
}

public class SpriteRenderer : Component
{
    public Vector3 size;

    /// <summary>
    /// Built from size alone and centred at the origin; Unity's SpriteRenderer.bounds is the
    /// sprite's box in world space, around where it sits.
    /// </summary>
    public Bounds bounds => new Bounds { size = size };
}

public class Collider2D : Component
{
    public Vector3 size;

    internal bool Overlaps(Collider2D other)
    {
        Vector3 a = transform.position, b = other.transform.position;
        return System.Math.Abs(a.x - b.x) * 2 < size.x + other.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + other.size.y;
    }
}

public class Animator : Component
{
    public List<string> triggers = new List<string>();

    public void SetTrigger(string name)
    {
        triggers.Add(name);
        Debug.Log(gameObject.name + " animation: " + name);
    }
}

public class AudioSource : Component
{
    public int plays;

    public void Play()
    {
        plays++;
        Debug.Log("sound: " + gameObject.name);
    }
}
