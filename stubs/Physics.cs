// Stand-in for the engine's 2D physics: bodies, box colliders, joints, contacts and raycasts on
// axis-aligned boxes, with no gravity and no rotation. Not the engine; shared/ENGINE.md says what it does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezePosition = 3
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float drag;
        public float angularDrag;
        public float angularVelocity;
        public float gravityScale = 1;
        public bool isKinematic;
        public bool freezeRotation;
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;
        internal Vector2? target;

        public Vector2 position
        {
            get { return transform.position; }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (isKinematic)
            {
                return;
            }
            if (mode == ForceMode2D.Impulse)
            {
                velocity = velocity + force / mass;
            }
            else
            {
                this.force = this.force + force;
            }
        }

        // Moves the body to this point in the next physics step.
        public void MovePosition(Vector2 position)
        {
            target = position;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal virtual Vector2 Size
        {
            get { return Vector2.zero; }
        }

        internal Vector2 Min
        {
            get { return (Vector2)transform.position + offset - Size / 2; }
        }

        internal Vector2 Max
        {
            get { return (Vector2)transform.position + offset + Size / 2; }
        }

        // The body on this object or on its nearest parent that has one.
        internal Rigidbody2D Body()
        {
            for (Transform t = transform; !(t is null); t = t.parent)
            {
                Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                if (!(body is null))
                {
                    return body;
                }
            }
            return null;
        }

        public Vector2 ClosestPoint(Vector2 position)
        {
            Vector2 min = Min, max = Max;
            return new Vector2(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y));
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Size
        {
            get { return size; }
        }
    }

    public class Collision2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;
        public GameObject gameObject;
        public Transform transform;
    }

    public class Joint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
    }

    // Its body and connectedBody move as one.
    public class FixedJoint2D : Joint2D
    {
    }

    // Keeps body position + anchor at connected body position + connectedAnchor.
    public class HingeJoint2D : Joint2D
    {
        public Vector2 anchor;
        public Vector2 connectedAnchor;
        /// <summary>
        /// This flag is never read here, so connectedAnchor is used exactly as set. In Unity, while
        /// the flag is true, the connected anchor is worked out automatically.
        /// </summary>
        public bool autoConfigureConnectedAnchor = true;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        // Pairs of colliders that overlapped at the last step, and whether the pair was a trigger pair.
        internal static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            RaycastHit2D nearest = new RaycastHit2D();
            nearest.distance = distance;
            foreach (BoxCollider2D box in Engine.Live<BoxCollider2D>())
            {
                if (!box.enabled || (layerMask & (1 << box.gameObject.layer)) == 0)
                {
                    continue;
                }
                // Slab test: the part of the ray inside the box on each axis.
                float enter = 0, leave = distance;
                Vector2 min = box.Min, max = box.Max;
                if (!Slab(origin.x, d.x, min.x, max.x, ref enter, ref leave) || !Slab(origin.y, d.y, min.y, max.y, ref enter, ref leave))
                {
                    continue;
                }
                if (nearest.collider is null || enter < nearest.distance)
                {
                    nearest.collider = box;
                    nearest.distance = enter;
                }
            }
            return nearest;
        }

        static bool Slab(float origin, float d, float min, float max, ref float enter, ref float leave)
        {
            if (Math.Abs(d) < 1e-6f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / d, t2 = (max - origin) / d;
            enter = Math.Max(enter, Math.Min(t1, t2));
            leave = Math.Min(leave, Math.Max(t1, t2));
            return enter <= leave;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 aMin = a.Min, aMax = a.Max, bMin = b.Min, bMax = b.Max;
            return aMin.x < bMax.x && bMin.x < aMax.x && aMin.y < bMax.y && bMin.y < aMax.y;
        }

        static bool Dynamic(Rigidbody2D body)
        {
            return !(body is null) && !body.isKinematic;
        }

        // One physics step: forces, moves, joints, then contacts and their messages.
        internal static void Step(float dt)
        {
            Dictionary<Rigidbody2D, Vector2> before = new Dictionary<Rigidbody2D, Vector2>();
            HashSet<Rigidbody2D> movedByVelocity = new HashSet<Rigidbody2D>();
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
            {
                before[body] = body.position;
                if (!body.isKinematic)
                {
                    body.velocity = (body.velocity + body.force / body.mass * dt) / (1 + body.drag * dt);
                    if ((body.constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
                    {
                        body.velocity.x = 0;
                    }
                    if ((body.constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
                    {
                        body.velocity.y = 0;
                    }
                }
                body.force = Vector2.zero;
                if (body.target.HasValue)
                {
                    body.transform.position = body.target.Value;
                    body.target = null;
                }
                else if (!body.isKinematic && body.velocity.magnitude > 0)
                {
                    body.transform.position = body.position + body.velocity * dt;
                    movedByVelocity.Add(body);
                }
            }

            HashSet<(Rigidbody2D, Rigidbody2D)> joined = new HashSet<(Rigidbody2D, Rigidbody2D)>();
            foreach (Joint2D joint in Engine.Live<Joint2D>())
            {
                Rigidbody2D body = joint.GetComponent<Rigidbody2D>();
                Rigidbody2D other = joint.connectedBody;
                // A joint with no connectedBody does nothing here. Unity ties such a joint's body
                // to a fixed point in the world.
                if (!joint.enabled || body is null || other == null || !before.ContainsKey(other))
                {
                    continue;
                }
                joined.Add((body, other));
                joined.Add((other, body));
                movedByVelocity.Remove(body);
                if (joint is HingeJoint2D hinge)
                {
                    body.transform.position = other.position + hinge.connectedAnchor - hinge.anchor;
                }
                else
                {
                    Vector2 moves = body.position - before[body] + other.position - before[other];
                    body.transform.position = before[body] + moves;
                    other.transform.position = before[other] + moves;
                }
            }

            List<BoxCollider2D> boxes = Engine.Live<BoxCollider2D>().FindAll(box => box.enabled);
            List<Rigidbody2D> bodies = boxes.ConvertAll(box => box.Body());
            Dictionary<(Collider2D, Collider2D), bool> now = new Dictionary<(Collider2D, Collider2D), bool>();
            HashSet<(Collider2D, Collider2D)> started = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Rigidbody2D a = bodies[i], b = bodies[j];
                    if ((a is null && b is null) || ReferenceEquals(a, b) || joined.Contains((a, b)) || !Overlap(boxes[i], boxes[j]))
                    {
                        continue;
                    }
                    bool trigger = boxes[i].isTrigger || boxes[j].isTrigger;
                    (Collider2D, Collider2D) pair = (boxes[i], boxes[j]);
                    now[pair] = trigger;
                    if (contacts.ContainsKey(pair))
                    {
                        continue;
                    }
                    // Solid pairs where neither body is dynamic get no message.
                    if (trigger || Dynamic(a) || Dynamic(b))
                    {
                        started.Add(pair);
                    }
                    // A dynamic body that moved into a solid kinematic or static box goes back and stops.
                    if (!trigger && Dynamic(a) != Dynamic(b))
                    {
                        Rigidbody2D mover = Dynamic(a) ? a : b;
                        if (movedByVelocity.Remove(mover))
                        {
                            mover.transform.position = before[mover];
                            mover.velocity = Vector2.zero;
                        }
                    }
                }
            }

            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in now)
            {
                (Collider2D a, Collider2D b) = pair.Key;
                bool isNew = started.Contains(pair.Key);
                if (pair.Value)
                {
                    Engine.Send(a.gameObject, isNew ? "OnTriggerEnter2D" : "OnTriggerStay2D", b);
                    Engine.Send(b.gameObject, isNew ? "OnTriggerEnter2D" : "OnTriggerStay2D", a);
                }
                else if (isNew)
                {
                    // Solid pairs only ever get OnCollisionEnter2D here. Unity also sends
                    // OnCollisionStay2D and OnCollisionExit2D.
                    Engine.Send(a.gameObject, "OnCollisionEnter2D", Hit(b));
                    Engine.Send(b.gameObject, "OnCollisionEnter2D", Hit(a));
                }
            }
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in contacts)
            {
                if (pair.Value && !now.ContainsKey(pair.Key))
                {
                    Engine.Send(pair.Key.Item1.gameObject, "OnTriggerExit2D", pair.Key.Item2);
                    Engine.Send(pair.Key.Item2.gameObject, "OnTriggerExit2D", pair.Key.Item1);
                }
            }
            // A pair that a step back parted is not kept, so the next move into it counts as new.
            contacts = new Dictionary<(Collider2D, Collider2D), bool>();
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> pair in now)
            {
                if (Overlap(pair.Key.Item1, pair.Key.Item2))
                {
                    contacts[pair.Key] = pair.Value;
                }
            }
        }

        static Collision2D Hit(Collider2D other)
        {
            Collision2D hit = new Collision2D();
            hit.collider = other;
            hit.rigidbody = other.Body();
            hit.gameObject = other.gameObject;
            hit.transform = other.transform;
            return hit;
        }
    }
}
