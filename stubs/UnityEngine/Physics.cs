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

            var colliders = Host.SceneComponents<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders.Where(c => c.attachedRigidbody != null))
                foreach (var b in colliders)
                {
                    if (a == b || !(a.isTrigger || b.isTrigger)) continue;
                    if (b.attachedRigidbody == a.attachedRigidbody) continue;
                    var pair = a.instanceId < b.instanceId ? (a, b) : (b, a);
                    if (now.Contains(pair) || !Overlap(a, b)) continue;
                    now.Add(pair);
                }
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
                Send(pair, m => m.OnTriggerEnter);
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1 != null && p.Item2 != null).ToList())
                Send(pair, m => m.OnTriggerExit);
            touching = now;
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

        static bool Overlap(Collider a, Collider b)
        {
            if (a.IsBox && b.IsBox)
            {
                a.WorldBox(out var amin, out var amax);
                b.WorldBox(out var bmin, out var bmax);
                return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y && amin.z <= bmax.z && amax.z >= bmin.z;
            }
            if (a.IsBox || b.IsBox)
            {
                Collider box = a.IsBox ? a : b, sphere = a.IsBox ? b : a;
                box.WorldBox(out var min, out var max);
                Vector3 c = sphere.WorldCenter;
                Vector3 closest = new Vector3(Mathf.Clamp(c.x, min.x, max.x), Mathf.Clamp(c.y, min.y, max.y), Mathf.Clamp(c.z, min.z, max.z));
                return (c - closest).magnitude <= sphere.WorldRadius;
            }
            return (a.WorldCenter - b.WorldCenter).magnitude <= a.WorldRadius + b.WorldRadius;
        }
    }
}
