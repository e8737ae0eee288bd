// Stand-in for the Unity engine (UnityEngine): 2D physics types (bodies, colliders, effector,
// joints, raycasts) and the 3D Physics.Raycast. Written from the game's calls. The step itself is
// in EngineHooks.Physics.cs.
using System;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>
    /// Here a hit carries only point, distance and collider, whereas Unity's RaycastHit2D also
    /// reports normal, fraction, rigidbody and transform.
    /// </summary>
    public struct RaycastHit2D
    {
        public Vector2 point;
        public float distance;
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector2 gravity = new Vector2(0, -9.81f);
        internal static readonly bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            ignored[layer1, layer2] = ignore;
            ignored[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2)
        {
            return ignored[layer1, layer2];
        }

        // Colliders the ray starts inside are hit at distance 0, as with Unity's default
        // queriesStartInColliders; triggers are hit too (queriesHitTriggers).
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var best = new RaycastHit2D { distance = float.PositiveInfinity };
            Vector2 dir = direction.magnitude > 0 ? direction.normalized : Vector2.zero;
            foreach (var col in Object.FindObjectsOfType<Collider2D>())
            {
                if (!col.enabled || (layerMask & (1 << col.gameObject.layer)) == 0)
                {
                    continue;
                }
                float t = col.GetShape().RayDistance(origin, dir);
                if (t <= distance && t < best.distance)
                {
                    best = new RaycastHit2D { collider = col, distance = t, point = origin + dir * t };
                }
            }
            return best.collider != null ? best : default(RaycastHit2D);
        }
    }

    // A collider's world shape: an oriented box (centre, unit axes, half extents) or a circle.
    internal struct Shape2D
    {
        public bool circle;
        public Vector2 center, ax, ay, half;
        public float radius;

        public Vector2 ToLocal(Vector2 p)
        {
            Vector2 d = p - center;
            return new Vector2(Vector2.Dot(d, ax), Vector2.Dot(d, ay));
        }

        public bool Contains(Vector2 p)
        {
            if (circle)
            {
                return (p - center).sqrMagnitude <= radius * radius;
            }
            Vector2 l = ToLocal(p);
            return Mathf.Abs(l.x) <= half.x && Mathf.Abs(l.y) <= half.y;
        }

        public float RayDistance(Vector2 origin, Vector2 dir)
        {
            if (Contains(origin))
            {
                return 0;
            }
            if (dir == Vector2.zero)
            {
                return float.PositiveInfinity;
            }
            if (circle)
            {
                Vector2 m = origin - center;
                float b = Vector2.Dot(m, dir);
                float disc = b * b - (m.sqrMagnitude - radius * radius);
                return b > 0 || disc < 0 ? float.PositiveInfinity : -b - Mathf.Sqrt(disc);
            }
            Vector2 o = ToLocal(origin);
            Vector2 d = new Vector2(Vector2.Dot(dir, ax), Vector2.Dot(dir, ay));
            float tMin = 0, tMax = float.PositiveInfinity;
            if (!Slab(o.x, d.x, half.x, ref tMin, ref tMax) || !Slab(o.y, d.y, half.y, ref tMin, ref tMax))
            {
                return float.PositiveInfinity;
            }
            return tMin;
        }

        static bool Slab(float o, float d, float h, ref float tMin, ref float tMax)
        {
            if (Mathf.Abs(d) < 1e-8f)
            {
                return Mathf.Abs(o) <= h;
            }
            float t1 = (-h - o) / d, t2 = (h - o) / d;
            tMin = Mathf.Max(tMin, Mathf.Min(t1, t2));
            tMax = Mathf.Min(tMax, Mathf.Max(t1, t2));
            return tMin <= tMax;
        }

        public static bool Overlap(Shape2D a, Shape2D b)
        {
            float reach = a.radius + b.radius;
            if ((a.center - b.center).sqrMagnitude > reach * reach)
            {
                return false;
            }
            if (a.circle && b.circle)
            {
                return true;
            }
            if (a.circle || b.circle)
            {
                Shape2D box = a.circle ? b : a, c = a.circle ? a : b;
                Vector2 l = box.ToLocal(c.center);
                Vector2 nearest = new Vector2(Mathf.Clamp(l.x, -box.half.x, box.half.x), Mathf.Clamp(l.y, -box.half.y, box.half.y));
                return (l - nearest).sqrMagnitude <= c.radius * c.radius;
            }
            return !Separates(a, b, a.ax) && !Separates(a, b, a.ay) && !Separates(a, b, b.ax) && !Separates(a, b, b.ay);
        }

        static bool Separates(Shape2D a, Shape2D b, Vector2 axis)
        {
            float dist = Mathf.Abs(Vector2.Dot(b.center - a.center, axis));
            return dist > a.Extent(axis) + b.Extent(axis);
        }

        float Extent(Vector2 axis)
        {
            return half.x * Mathf.Abs(Vector2.Dot(ax, axis)) + half.y * Mathf.Abs(Vector2.Dot(ay, axis));
        }
    }

    public class Rigidbody2D : Component
    {
        [NonSerialized] public Vector2 velocity;
        [NonSerialized] public float angularVelocity;
        public bool isKinematic;
        public float gravityScale = 1;
        public float mass = 1;
        [NonSerialized] internal Vector2 force;

        /// <summary>
        /// The setter writes the transform at once and keeps its z, whereas in Unity setting
        /// Rigidbody2D.position moves the body and the transform follows only after the next
        /// physics step.
        /// </summary>
        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }

        // Kinematic bodies are not moved by forces.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force / mass;
            }
            else
            {
                this.force += force;
            }
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal abstract Shape2D GetShape();

        // Transform's axes in the xy-plane and the offset placed by position, rotation and scale.
        internal Shape2D BaseShape()
        {
            Vector3 r = transform.right, s = transform.lossyScale;
            var shape = new Shape2D { ax = new Vector2(r.x, r.y).normalized };
            shape.ay = new Vector2(-shape.ax.y, shape.ax.x);
            Vector2 p = transform.position;
            shape.center = p + shape.ax * (offset.x * s.x) + shape.ay * (offset.y * s.y);
            return shape;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal override Shape2D GetShape()
        {
            var shape = BaseShape();
            Vector3 s = transform.lossyScale;
            shape.half = new Vector2(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y)) * 0.5f;
            shape.radius = shape.half.magnitude;
            return shape;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Shape2D GetShape()
        {
            var shape = BaseShape();
            Vector3 s = transform.lossyScale;
            shape.circle = true;
            shape.radius = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            return shape;
        }
    }

    // Positive forceMagnitude pushes bodies away from the effector's collider centre.
    public class PointEffector2D : Behaviour
    {
        public float forceMagnitude;
        public int colliderMask = -1;
    }

    public class Joint2D : Behaviour
    {
        public float breakForce = float.PositiveInfinity;
    }

    public class HingeJoint2D : Joint2D
    {
    }

    public static class Physics
    {
        // No 3D colliders exist in this stand-in (the game has none), so no ray hits anything.
        public static bool Raycast(Ray ray, float maxDistance, int layerMask)
        {
            return false;
        }
    }
}
