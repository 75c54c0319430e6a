// Stand-in for the Unity engine's value types (Vector3, Vector2, Quaternion, Color, Mathf, Random),
// written from the game's calls. Only the members the game and the other stand-ins use.
using System;

namespace UnityEngine {

  /// <summary>A point or direction in 3D; fields are mutable, as in the engine.</summary>
  [Serializable]
  public struct Vector3 {
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
    public static Vector3 one { get { return new Vector3(1, 1, 1); } }
    public static Vector3 up { get { return new Vector3(0, 1, 0); } }
    public static Vector3 right { get { return new Vector3(1, 0, 0); } }
    public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
    public static Vector3 back { get { return new Vector3(0, 0, -1); } }

    public float sqrMagnitude { get { return x * x + y * y + z * z; } }
    public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
    public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

    public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    public static Vector3 operator *(float d, Vector3 a) { return a * d; }
    public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
    public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-9f; }
    public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
    public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
    public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2); }

    public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
    public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
    public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }

    public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
  }

  /// <summary>A 2D vector (sliced sprite dimensions).</summary>
  [Serializable]
  public struct Vector2 {
    public float x, y;
    public override string ToString() { return string.Format("({0:0.##}, {1:0.##})", x, y); }
  }

  /// <summary>A rotation.</summary>
  public struct Quaternion {
    public float x, y, z, w;

    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

    /// <summary>A rotation of angle degrees around axis.</summary>
    public static Quaternion AngleAxis(float angle, Vector3 axis) {
      Vector3 n = axis.normalized;
      float half = angle * Mathf.Deg2Rad * 0.5f;
      float s = (float)Math.Sin(half);
      return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
    }

    /// <summary>The engine's order: z around forward, then x around right, then y around up.</summary>
    public static Quaternion Euler(float x, float y, float z) {
      return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
      return new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      Quaternion p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
      return new Vector3(p.x, p.y, p.z);
    }

    public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
  }

  /// <summary>An RGBA colour, each channel 0..1.</summary>
  [Serializable]
  public struct Color {
    public float r, g, b, a;

    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1) { }

    public static Color white { get { return new Color(1, 1, 1, 1); } }
  }

  /// <summary>Float maths.</summary>
  public static class Mathf {
    public const float PI = (float)Math.PI;
    public const float Deg2Rad = PI / 180f;
    public const float Rad2Deg = 180f / PI;

    public static float Max(float a, float b) { return Math.Max(a, b); }
    public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
    public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }

    /// <summary>The shortest difference between two angles in degrees, -180..180.</summary>
    public static float DeltaAngle(float current, float target) {
      float delta = (target - current) % 360f;
      if (delta > 180f) delta -= 360f;
      if (delta < -180f) delta += 360f;
      return delta;
    }
  }

  /// <summary>The engine's random numbers.</summary>
  public static class Random {
    static readonly System.Random random = new System.Random();

    /// <summary>A float between min and max, both included.</summary>
    public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }

    /// <summary>An int from min (included) to max (excluded).</summary>
    public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
  }
}
