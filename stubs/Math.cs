// Stand-in for the Unity engine, not the engine: the value types and math that src/ calls.
namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y) : this(x, y, 0)
    {
    }

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Vector2
{
    public float x, y;

    public static implicit operator Vector2(Vector3 v) => new Vector2 { x = v.x, y = v.y };
}

public static class Mathf
{
    public static float Ceil(float f) => System.MathF.Ceiling(f);
    public static float Exp(float power) => System.MathF.Exp(power);
    public static float Pow(float f, float p) => System.MathF.Pow(f, p);
}

/// <summary>
/// Carries only a size; Unity's Bounds also has a center, which this stub lacks.
/// </summary>
public struct Bounds
{
    public Vector3 size;

    public Vector3 extents => new Vector3(size.x / 2, size.y / 2, size.z / 2);
}

public struct Rect
{
    public float width, height;
}

public static class Screen
{
    public static int width, height;
}
