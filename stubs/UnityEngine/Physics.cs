// Stand-in for the Unity engine: a plain physics. Bodies fall and move by their velocity; every
// collider is taken as the world axis-aligned box around it; solid contacts push the moving body
// out, triggers raise enter and exit messages; rays hit the nearest solid box. A body frozen in z
// neither moves nor is pushed along z; colliders on two layers set to ignore each other never meet.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode
    {
        Force,
        Acceleration,
        Impulse,
        VelocityChange
    }

    public enum RigidbodyConstraints
    {
        FreezePositionZ = 8
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        internal bool frozenZ { get { return (constraints & RigidbodyConstraints.FreezePositionZ) != 0; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic)
            {
                return;
            }
            switch (mode)
            {
                // The velocity changes at once, scaled by Time.deltaTime. Unity gathers forces and
                // applies them at the next physics step, over the fixed timestep.
                case ForceMode.Force: velocity += force * Time.deltaTime / mass; break;
                case ForceMode.Acceleration: velocity += force * Time.deltaTime; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        public void MoveRotation(Quaternion rot)
        {
            transform.rotation = rot;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force)
        {
            // There is no force mode here, and the velocity changes at once. Unity's 2D AddForce
            // takes a ForceMode2D and applies the force at the next physics step.
            velocity += force * (Time.deltaTime / mass);
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;

        /// <summary>The Rigidbody on this object or on the nearest parent.</summary>
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody body = t.gameObject.rigidbody;
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal virtual void Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }

        // The box around the given local points.
        protected void Around(Vector3[] points, float grow, out Vector3 min, out Vector3 max)
        {
            min = max = transform.TransformPoint(points[0]);
            foreach (Vector3 p in points)
            {
                Vector3 w = transform.TransformPoint(p);
                min = new Vector3(Math.Min(min.x, w.x), Math.Min(min.y, w.y), Math.Min(min.z, w.z));
                max = new Vector3(Math.Max(max.x, w.x), Math.Max(max.y, w.y), Math.Max(max.z, w.z));
            }
            min -= Vector3.one * grow;
            max += Vector3.one * grow;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 h = size / 2;
            Vector3[] corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
            {
                corners[i] = center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
            }
            Around(corners, 0, out min, out max);
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Around(new Vector3[] { center }, radius, out min, out max);
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 half = Vector3.up * Math.Max(height / 2 - radius, 0);
            Around(new Vector3[] { center - half, center + half }, radius, out min, out max);
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static readonly HashSet<(Collider, Collider)> _contacts = new HashSet<(Collider, Collider)>();
        // For each layer, the bits of the layers its colliders do not meet.
        static readonly int[] _ignoredLayers = new int[32];

        /// <summary>Colliders on these two layers no longer meet: no contact, no push, no message.</summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
            // A pair can only be turned off here. Unity's IgnoreLayerCollision takes a third
            // argument that lets the layers meet again.
            _ignoredLayers[layer1] |= 1 << layer2;
            _ignoredLayers[layer2] |= 1 << layer1;
        }

        internal static void Clear()
        {
            _contacts.Clear();
        }

        /// <summary>The nearest solid collider on a layer of the mask that the ray enters, leaving out those that hold the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = ~(1 << 2))
        {
            hitInfo = new RaycastHit();
            hitInfo.distance = float.MaxValue;
            Vector3 dir = direction.normalized;
            foreach (Collider c in Engine.Live<Collider>())
            {
                // Triggers are skipped here. Unity's Raycast hits triggers by default, unless
                // Physics.queriesHitTriggers is false or a QueryTriggerInteraction says otherwise.
                if (c.isTrigger || (layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                Vector3 min, max;
                c.Bounds(out min, out max);
                float enter = Enter(origin, dir, min, max);
                if (enter > 0 && enter <= maxDistance && enter < hitInfo.distance)
                {
                    hitInfo.distance = enter;
                    hitInfo.point = origin + dir * enter;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }

        // Where the ray enters the box; 0 when it starts inside or misses.
        static float Enter(Vector3 o, Vector3 d, Vector3 min, Vector3 max)
        {
            float near = float.MinValue, far = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f)
                {
                    if (os[i] < mins[i] || os[i] > maxs[i])
                    {
                        return 0;
                    }
                    continue;
                }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far && near > 0 ? near : 0;
        }

        /// <summary>One physics step: move the bodies, then resolve contacts and send their messages.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                if (!body.isKinematic)
                {
                    if (body.useGravity)
                    {
                        body.velocity += gravity * dt;
                    }
                    if (body.frozenZ)
                    {
                        body.velocity.z = 0;
                    }
                    body.transform.position += body.velocity * dt;
                }
            }
            foreach (Rigidbody2D body in Engine.Live<Rigidbody2D>())
            {
                // 2D bodies fall by the 3D Physics.gravity here. Unity drives them with the
                // separate Physics2D.gravity.
                body.velocity += new Vector2(gravity.x, gravity.y) * (body.gravityScale * dt);
                body.transform.position += new Vector3(body.velocity.x, body.velocity.y, 0) * dt;
            }

            Collider[] colliders = Engine.Live<Collider>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Contact(colliders[i], colliders[j]);
                }
            }
            _contacts.RemoveWhere(p => !p.Item1.gameObject.live || !p.Item2.gameObject.live);
        }

        static void Contact(Collider a, Collider b)
        {
            if (!a.gameObject.live || !b.gameObject.live || (_ignoredLayers[a.gameObject.layer] & (1 << b.gameObject.layer)) != 0)
            {
                return;
            }
            Rigidbody ba = a.attachedRigidbody, bb = b.attachedRigidbody;
            if ((ba == null && bb == null) || ReferenceEquals(ba, bb))
            {
                return;
            }
            Vector3 amin, amax, bmin, bmax;
            a.Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            bool overlap = amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
            (Collider, Collider) pair = (a, b);
            bool trigger = a.isTrigger || b.isTrigger;
            if (overlap)
            {
                bool fresh = _contacts.Add(pair);
                if (!trigger)
                {
                    // When both bodies can move, only a's is pushed, and by the full depth.
                    // Unity's solver shares the response between the two bodies by their masses.
                    if (ba != null && !ba.isKinematic)
                    {
                        PushOut(ba, amin, amax, bmin, bmax);
                    }
                    else if (bb != null && !bb.isKinematic)
                    {
                        PushOut(bb, bmin, bmax, amin, amax);
                    }
                }
                if (fresh)
                {
                    // A kinematic body meeting a static or kinematic collider still gets
                    // OnCollisionEnter here. Unity sends collision messages only when one of the
                    // two bodies is non-kinematic.
                    Send(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
                }
            }
            else if (_contacts.Remove(pair) && trigger)
            {
                // Only triggers get an exit message here. Unity also sends OnCollisionExit, and
                // the Stay messages each step while contacts last, and this stub sends none of
                // these.
                Send(a, b, "OnTriggerExit");
            }
        }

        static void Send(Collider a, Collider b, string message)
        {
            bool trigger = message != "OnCollisionEnter";
            Engine.SendMessage(a.gameObject, message, trigger ? (object)b : new Collision { gameObject = b.gameObject, collider = b });
            Engine.SendMessage(b.gameObject, message, trigger ? (object)a : new Collision { gameObject = a.gameObject, collider = a });
        }

        // Moves the body out along the shallowest axis; it loses its velocity into the contact.
        static void PushOut(Rigidbody body, Vector3 min, Vector3 max, Vector3 omin, Vector3 omax)
        {
            float[] depth = { Math.Min(max.x, omax.x) - Math.Max(min.x, omin.x), Math.Min(max.y, omax.y) - Math.Max(min.y, omin.y), body.frozenZ ? float.MaxValue : Math.Min(max.z, omax.z) - Math.Max(min.z, omin.z) };
            int axis = depth[0] <= depth[1] && depth[0] <= depth[2] ? 0 : depth[1] <= depth[2] ? 1 : 2;
            Vector3 normal = axis == 0 ? Vector3.right : axis == 1 ? Vector3.up : Vector3.forward;
            if (Vector3.Dot((min + max) - (omin + omax), normal) < 0)
            {
                normal = -normal;
            }
            body.transform.position += normal * depth[axis];
            float into = Vector3.Dot(body.velocity, normal);
            if (into < 0)
            {
                body.velocity -= normal * into;
            }
        }
    }
}
