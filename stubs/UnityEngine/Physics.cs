// Stand-in for the Unity engine: rigidbodies moved on fixed steps, and sphere and box colliders
// tested for overlap on each step, with trigger messages to both sides.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
    }

    public enum CollisionDetectionMode
    {
        Discrete = 0,
        Continuous = 1,
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        /// <summary>
        /// Stored only, and nothing in this stub reads it, while in Unity it changes how contacts
        /// are detected for the body.
        /// </summary>
        public CollisionDetectionMode collisionDetectionMode { get; set; }
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>The body's mass is 1.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += mode == ForceMode.Impulse ? force : force * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component
    {
        /// <summary>Set by the host's scene builders.</summary>
        public bool isTrigger { get; set; }

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var body = t.go.GetComponent<Rigidbody>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal virtual Vector3 WorldCenter { get { return transform.position; } }
        internal virtual float WorldRadius { get { return 0; } }
        internal virtual bool IsBox { get { return false; } }
        internal virtual void WorldBox(out Vector3 min, out Vector3 max) { min = max = transform.position; }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        /// <summary>Host member: the centre in local coordinates.</summary>
        public Vector3 center { get; set; }

        internal override Vector3 WorldCenter { get { return transform.localToWorldMatrix.MultiplyPoint3x4(center); } }

        internal override float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    /// <summary>Host member: the track's trigger volumes are boxes.</summary>
    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
        public Vector3 center { get; set; }

        internal override bool IsBox { get { return true; } }

        /// <summary>The box's world bounds, exact for boxes turned by right angles.</summary>
        internal override void WorldBox(out Vector3 min, out Vector3 max)
        {
            Matrix4x4 m = transform.localToWorldMatrix;
            min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = center + new Vector3((i & 1) == 0 ? -size.x / 2 : size.x / 2,
                    (i & 2) == 0 ? -size.y / 2 : size.y / 2, (i & 4) == 0 ? -size.z / 2 : size.z / 2);
                Vector3 w = m.MultiplyPoint3x4(corner);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
        }
    }

    internal static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { touching.Clear(); }

        internal static void Step(float dt)
        {
            foreach (var body in Host.SceneComponents<Rigidbody>().ToList())
            {
                if (body.isKinematic) continue;
                if (body.useGravity) body.velocity += gravity * dt;
                body.position += body.velocity * dt;
            }

            var shapes = Host.SceneComponents<Collider>().Select(c => new Shape(c)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in shapes.Where(x => x.body != null))
                foreach (var b in shapes)
                {
                    // Only pairs where at least one side is a trigger are kept. Solid colliders
                    // here never stop or push bodies apart and send no collision messages, unlike
                    // Unity.
                    if (a == b || !(a.collider.isTrigger || b.collider.isTrigger) || b.body == a.body) continue;
                    var pair = a.collider.instanceId < b.collider.instanceId ? (a.collider, b.collider) : (b.collider, a.collider);
                    if (!now.Contains(pair) && a.Overlaps(b)) now.Add(pair);
                }
            // Only enter and exit messages are sent. Unity also sends OnTriggerStay on each step
            // while a pair keeps touching.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
                Send(pair, m => m.OnTriggerEnter);
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 != null && p.Item2 != null).ToList())
                Send(pair, m => m.OnTriggerExit);
            touching = now;
        }

        /// <summary>A collider's world shape, worked out once a step.</summary>
        sealed class Shape
        {
            public readonly Collider collider;
            public readonly Rigidbody body;
            readonly bool box;
            readonly Vector3 min, max, center;
            readonly float radius;

            public Shape(Collider c)
            {
                collider = c;
                body = c.attachedRigidbody;
                box = c.IsBox;
                if (box) c.WorldBox(out min, out max);
                else
                {
                    center = c.WorldCenter;
                    radius = c.WorldRadius;
                    var r = new Vector3(radius, radius, radius);
                    min = center - r;
                    max = center + r;
                }
            }

            public bool Overlaps(Shape o)
            {
                // Boxes turned by other than right angles are tested by their larger world-axis
                // bounds, so this can report overlaps that Unity's test of the turned box would
                // not.
                if (min.x > o.max.x || max.x < o.min.x || min.y > o.max.y || max.y < o.min.y || min.z > o.max.z || max.z < o.min.z) return false;
                if (box && o.box) return true;
                if (box || o.box)
                {
                    Shape b = box ? this : o, sphere = box ? o : this;
                    Vector3 c = sphere.center;
                    Vector3 closest = new Vector3(Mathf.Clamp(c.x, b.min.x, b.max.x), Mathf.Clamp(c.y, b.min.y, b.max.y), Mathf.Clamp(c.z, b.min.z, b.max.z));
                    return (c - closest).magnitude <= sphere.radius;
                }
                return (center - o.center).magnitude <= radius + o.radius;
            }
        }

        static void Send((Collider, Collider) pair, Func<Host.Messages, System.Reflection.MethodInfo> message)
        {
            SendTo(pair.Item1, pair.Item2, message);
            SendTo(pair.Item2, pair.Item1, message);
        }

        static void SendTo(Collider self, Collider other, Func<Host.Messages, System.Reflection.MethodInfo> message)
        {
            if (self == null || other == null) return;
            Host.SendToObject(self.go, message, other);
            var body = self.attachedRigidbody;
            if (body != null && body.go != self.go && self != null && other != null) Host.SendToObject(body.go, message, other);
        }
    }
}
