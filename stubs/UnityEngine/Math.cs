// Stand-in for the Unity engine, not the engine: the vector, colour and number helpers that
// the scripts in src/ call.
using System;

namespace UnityEngine
{
  public struct Vector2
  {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 zero => new Vector2(0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : zero;
    public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator *(float d, Vector2 a) => a * d;
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
  }

  public struct Vector3
  {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public Vector3(float x, float y) : this(x, y, 0) { }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);

    public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
    {
      float vx = currentVelocity.x, vy = currentVelocity.y, vz = currentVelocity.z;
      var result = new Vector3(Mathf.SmoothDamp(current.x, target.x, ref vx, smoothTime),
        Mathf.SmoothDamp(current.y, target.y, ref vy, smoothTime), Mathf.SmoothDamp(current.z, target.z, ref vz, smoothTime));
      currentVelocity = new Vector3(vx, vy, vz);
      return result;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
  }

  public struct Quaternion
  {
    /// <summary>
    /// Holds no components in this stub, so it describes no rotation, while Unity's identity is (0,
    /// 0, 0, 1).
    /// </summary>
    public static Quaternion identity => new Quaternion();
  }

  public struct Color
  {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public Color(float r, float g, float b) : this(r, g, b, 1) { }
    public static Color red => new Color(1, 0, 0);
  }

  public struct Color32
  {
    public byte r, g, b, a;
    public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
  }

  public static class Mathf
  {
    public const float Infinity = float.PositiveInfinity;
    public static float Pow(float f, float p) => MathF.Pow(f, p);
    public static float Abs(float f) => MathF.Abs(f);
    public static float Exp(float f) => MathF.Exp(f);
    public static float Log(float f) => MathF.Log(f);
    public static int FloorToInt(float f) => (int)MathF.Floor(f);
    public static float Min(float a, float b) => a < b ? a : b;
    public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;

    /// <summary>The critically damped spring: the value closes on the target in about smoothTime.</summary>
    public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
    {
      float dt = Time.deltaTime;
      float omega = 2f / MathF.Max(0.0001f, smoothTime);
      float x = omega * dt;
      float decay = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
      float change = current - target;
      float temp = (currentVelocity + omega * change) * dt;
      currentVelocity = (currentVelocity - omega * temp) * decay;
      // There is no maxSpeed limit and no overshoot check here, unlike Unity, which caps the
      // change at maxSpeed times smoothTime and, when a step would pass the target, returns the
      // target with a velocity to match.
      return target + (change + temp) * decay;
    }
  }

  public struct LayerMask
  {
    public int value;
    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
  }
}
