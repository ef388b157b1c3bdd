// Stand-in for the Unity engine's 2D physics, not the engine: bodies keep the velocity that forces
// give them, but nothing moves, falls or collides by itself. The queries test the active, enabled
// BoxCollider2D on masked layers as axis-aligned boxes; contacts are delivered by the host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public enum ForceMode2D { Force, Impulse }

  public class Rigidbody2D : Component
  {
    public Vector2 velocity { get; set; }
    public float gravityScale { get; set; } = 1;
    public bool simulated { get; set; } = true;
    public bool freezeRotation { get; set; }
    public float drag { get; set; }
    public float mass { get; set; } = 1;

    public Vector2 position { get => transform.position; set => transform.position = value; }

    /// <summary>
    /// The velocity changes at once here, while Unity applies an added force during the next
    /// physics step.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
      velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1);
  }

  public class Collider2D : Behaviour
  {
    public bool isTrigger { get; set; }
    public Vector2 offset { get; set; }

    public Rigidbody2D attachedRigidbody
    {
      get
      {
        for (Transform t = transform; t != null; t = t.parent)
          if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body) return body;
        return null;
      }
    }
  }

  public class BoxCollider2D : Collider2D
  {
    public Vector2 size { get; set; } = new Vector2(1, 1);
  }

  public class CircleCollider2D : Collider2D
  {
    public float radius { get; set; } = 0.5f;
  }

  public class EdgeCollider2D : Collider2D
  {
    public Vector2[] points { get; set; } = new Vector2[0];
  }

  public class HingeJoint2D : Behaviour
  {
    public float breakForce { get; set; } = Mathf.Infinity;
  }

  public struct ContactPoint2D
  {
    public Vector2 normal { get; internal set; }
    public Vector2 relativeVelocity { get; internal set; }
  }

  public class Collision2D
  {
    /// <summary>Host side: a contact with another object, as the physics would report it.</summary>
    public Collision2D(GameObject other, Vector2 relativeVelocity, Vector2 normal)
    {
      gameObject = other;
      this.relativeVelocity = relativeVelocity;
      contacts = new[] { new ContactPoint2D { normal = normal, relativeVelocity = relativeVelocity } };
    }

    public GameObject gameObject { get; }
    public Transform transform => gameObject.transform;
    public Vector2 relativeVelocity { get; }
    public ContactPoint2D[] contacts { get; }
  }

  /// <summary>
  /// A hit here carries only its point and distance, while Unity's hit also names the collider, the
  /// normal and the fraction.
  /// </summary>
  public struct RaycastHit2D
  {
    public Vector2 point { get; internal set; }
    internal float distance;
  }

  public static class Physics2D
  {
    static IEnumerable<(BoxCollider2D box, Vector2 min, Vector2 max)> boxes(int layerMask) =>
      Loop.objects.ToList().Where(o => !o.destroyed && o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
        .SelectMany(o => o.components.OfType<BoxCollider2D>())
        .Where(b => b.enabled)
        .Select(b =>
        {
          Vector2 centre = (Vector2)b.transform.position + b.offset;
          return (b, centre - b.size / 2, centre + b.size / 2);
        });

    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
    {
      foreach (var (box, min, max) in boxes(layerMask))
      {
        var nearest = new Vector2(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y));
        if (Vector2.Distance(point, nearest) <= radius) return box;
      }
      return null;
    }

    public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
    {
      Vector2 dir = direction.normalized;
      var hits = new List<RaycastHit2D>();
      foreach (var (box, min, max) in boxes(layerMask))
      {
        float near = 0, far = distance;
        bool miss = false;
        foreach (var (o, d, lo, hi) in new[] { (origin.x, dir.x, min.x, max.x), (origin.y, dir.y, min.y, max.y) })
        {
          if (MathF.Abs(d) < 1e-6f) { miss |= o < lo || o > hi; continue; }
          float t1 = (lo - o) / d, t2 = (hi - o) / d;
          near = MathF.Max(near, MathF.Min(t1, t2));
          far = MathF.Min(far, MathF.Max(t1, t2));
        }
        if (!miss && near <= far) hits.Add(new RaycastHit2D { point = origin + dir * near, distance = near });
      }
      return hits.OrderBy(h => h.distance).ToArray();
    }

    public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask) =>
      RaycastAll(start, end - start, Vector2.Distance(start, end), layerMask);
  }
}
