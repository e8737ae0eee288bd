// Stand-in for the Unity engine (UnityEngine): the 2D physics step (integration in sub-steps,
// trigger overlap detection with OnTriggerEnter2D, point effectors). Written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static partial class EngineHooks
    {
        const float MaxMovePerSubStep = 0.1f;
        const int MaxSubSteps = 100;
        static HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

        static partial void PhysicsReset()
        {
            Array.Clear(Physics2D.ignored);
            overlapping.Clear();
        }

        /// <summary>
        /// Bodies move only by gravity, force and their own velocity; colliders that are not
        /// triggers pass through each other, whereas Unity stops them on contact.
        /// </summary>
        static partial void PhysicsStep(float dt)
        {
            var bodies = Object.FindObjectsOfType<Rigidbody2D>();
            float fastest = 0;
            foreach (var body in bodies)
            {
                if (!body.isKinematic)
                {
                    body.velocity += (Physics2D.gravity * body.gravityScale + body.force / body.mass) * dt;
                }
                body.force = Vector2.zero;
                fastest = Mathf.Max(fastest, body.velocity.magnitude * dt);
            }
            int subSteps = Math.Clamp((int)Math.Ceiling(fastest / MaxMovePerSubStep), 1, MaxSubSteps);
            float h = dt / subSteps;
            for (int i = 0; i < subSteps; i++)
            {
                foreach (var body in bodies)
                {
                    if (body == null || !body.gameObject.activeInHierarchy)
                    {
                        continue;
                    }
                    var t = body.transform;
                    t.position += (Vector3)(body.velocity * h);
                    if (body.angularVelocity != 0)
                    {
                        t.rotation = Quaternion.Euler(0, 0, body.angularVelocity * h) * t.rotation;
                    }
                }
                DetectTriggers();
            }
            ApplyPointEffectors(dt);
        }

        static bool Live(Collider2D col)
        {
            return col != null && col.enabled && col.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Only OnTriggerEnter2D is ever sent; Unity also sends OnTriggerStay2D while a pair keeps
        /// overlapping and OnTriggerExit2D when it separates, and neither reaches behaviours in
        /// this stub.
        /// </summary>
        static void DetectTriggers()
        {
            var colliders = new List<(Collider2D col, Shape2D shape, Rigidbody2D body, int layer)>();
            foreach (var col in Object.FindObjectsOfType<Collider2D>())
            {
                if (col.enabled)
                {
                    colliders.Add((col, col.GetShape(), col.attachedRigidbody, col.gameObject.layer));
                }
            }
            var now = new HashSet<(Collider2D, Collider2D)>();
            var begun = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                var a = colliders[i];
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var b = colliders[j];
                    if ((!a.col.isTrigger && !b.col.isTrigger) || (a.body == null && b.body == null) || a.body == b.body
                        || Physics2D.ignored[a.layer, b.layer] || !Shape2D.Overlap(a.shape, b.shape))
                    {
                        continue;
                    }
                    var pair = a.col.GetInstanceID() < b.col.GetInstanceID() ? (a.col, b.col) : (b.col, a.col);
                    now.Add(pair);
                    if (!overlapping.Contains(pair))
                    {
                        begun.Add(pair);
                    }
                }
            }
            overlapping = now;
            foreach (var (a, b) in begun)
            {
                if (Live(a) && Live(b))
                {
                    a.gameObject.SendMessageToBehaviours("OnTriggerEnter2D", b);
                }
                if (Live(a) && Live(b))
                {
                    b.gameObject.SendMessageToBehaviours("OnTriggerEnter2D", a);
                }
            }
        }

        // Each effector pushes every dynamic body whose collider (on a layer in colliderMask)
        // overlaps one of the effector object's colliders, once per body, as a force for the step.
        static void ApplyPointEffectors(float dt)
        {
            foreach (var effector in Object.FindObjectsOfType<PointEffector2D>())
            {
                if (!effector.enabled)
                {
                    continue;
                }
                var pushed = new HashSet<Rigidbody2D>();
                // Every enabled collider on the effector's object serves as its area, with no
                // check of the usedByEffector flag that Unity requires before a collider drives an
                // effector.
                foreach (var own in effector.GetComponents<Collider2D>())
                {
                    if (!own.enabled)
                    {
                        continue;
                    }
                    var shape = own.GetShape();
                    foreach (var col in Object.FindObjectsOfType<Collider2D>())
                    {
                        var body = col.attachedRigidbody;
                        if (!col.enabled || body == null || body.isKinematic || body == own.attachedRigidbody
                            || (effector.colliderMask & (1 << col.gameObject.layer)) == 0
                            || pushed.Contains(body) || !Shape2D.Overlap(shape, col.GetShape()))
                        {
                            continue;
                        }
                        pushed.Add(body);
                        Vector2 away = (body.position - shape.center).normalized;
                        body.velocity += away * (effector.forceMagnitude / body.mass * dt);
                    }
                }
            }
        }
    }
}
