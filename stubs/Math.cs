// Stand-in for Unity's value types and maths (UnityEngine); rotations are kept as Euler angles.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 zero => default;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => default;
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    // About 98% of the way within smoothTime, never past the target.
    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
        // The velocity argument is only written, never read, unlike Unity's SmoothDamp, which uses
        // it to carry momentum between calls; e.g. smoothTime 0.1 at 1/60 s gives share 1 -
        // e^-0.667 ≈ 0.49 of the gap each frame.
        float share = smoothTime > 0 ? 1 - MathF.Exp(-4 * Time.deltaTime / smoothTime) : 1;
        var next = current + (target - current) * share;
        currentVelocity = Time.deltaTime > 0 ? (next - current) * (1 / Time.deltaTime) : zero;
        return next;
    }

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion identity => default;
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }

    public static Color white => new Color(1, 1, 1);
    public static Color red => new Color(1, 0, 0);
}

public static class Mathf
{
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    public static int CeilToInt(float f) => (int)Math.Ceiling(f);
}

public static class Random
{
    static readonly System.Random _random = new System.Random();

    public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
}
