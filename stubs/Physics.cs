// Stand-in for the Unity engine's physics (UnityEngine), kept plain: every collider is an
// axis-aligned box, a mover lands on boxes under it and is stopped by walls, triggers send
// enter and exit to both objects, and rays hit the nearest box.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        internal virtual Vector3 Center { get { return Vector3.zero; } }
        internal virtual Vector3 Size { get { return Vector3.zero; } }
        /// <summary>
        /// The box ignores the object's rotation and scale, whereas Unity's colliders turn and
        /// scale with the transform.
        /// </summary>
        internal Vector3 Min(Vector3 at) { return at + Center - Size / 2; }
        internal Vector3 Max(Vector3 at) { return at + Center + Size / 2; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        internal override Vector3 Center { get { return center; } }
        internal override Vector3 Size { get { return size; } }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public bool isGrounded;
        internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }

        /// <summary>
        /// Returns nothing here; Unity's Move returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            isGrounded = Physics.Move(this, motion);
        }
    }

    public enum ForceMode { VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;

        // The only mode the scripts use: the force is added to the velocity as it is.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        internal static Dictionary<Collider, HashSet<Collider>> inside = new Dictionary<Collider, HashSet<Collider>>();

        static List<Collider> All()
        {
            List<Collider> all = new List<Collider>();
            foreach (GameObject g in Engine.Live())
                foreach (Component c in g.components)
                    if (c is Collider) all.Add((Collider)c);
            return all;
        }

        static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
        {
            return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
        }

        // A wall or floor is a non-trigger box that is not itself a mover.
        static bool Solid(Collider c, Collider me)
        {
            return !c.isTrigger && c.gameObject != me.gameObject && c is BoxCollider && c.GetComponent<Rigidbody>() == null;
        }

        // Moves the collider's object; true when it landed on a box.
        internal static bool Move(Collider me, Vector3 motion)
        {
            Vector3 p0 = me.transform.position, p1 = p0 + motion;
            float foot = me.Min(p0).y;
            List<Collider> all = All();
            Vector3 flat = new Vector3(p1.x, p0.y, p1.z);
            foreach (Collider c in all)
                if (Solid(c, me) && c.Max(c.transform.position).y > foot + 0.3f
                    && Overlap(me.Min(flat), me.Max(flat), c.Min(c.transform.position), c.Max(c.transform.position)))
                {
                    p1.x = p0.x;
                    p1.z = p0.z;
                }
            Collider floor = null;
            float top = float.MinValue;
            foreach (Collider c in all)
            {
                Vector3 lo = c.Min(c.transform.position), hi = c.Max(c.transform.position), mlo = me.Min(p1), mhi = me.Max(p1);
                if (Solid(c, me) && mlo.x < hi.x && mhi.x > lo.x && mlo.z < hi.z && mhi.z > lo.z
                    && hi.y <= foot + 0.3f && mlo.y <= hi.y && hi.y > top)
                {
                    top = hi.y;
                    floor = c;
                }
            }
            if (floor != null) p1.y += top - me.Min(p1).y;
            me.transform.position = p1;
            // Only the mover gets this message; Unity sends collision messages to both objects and
            // reports CharacterController contacts through OnControllerColliderHit instead.
            if (floor != null) Engine.Call(me.gameObject, "OnCollisionStay", new Collision { collider = floor });
            Triggers(me, all);
            return floor != null;
        }

        static void Triggers(Collider me, List<Collider> all)
        {
            HashSet<Collider> was;
            if (!inside.TryGetValue(me, out was)) inside[me] = was = new HashSet<Collider>();
            HashSet<Collider> now = new HashSet<Collider>();
            foreach (Collider c in all)
                if (c.isTrigger && c.gameObject != me.gameObject
                    && Overlap(me.Min(me.transform.position), me.Max(me.transform.position), c.Min(c.transform.position), c.Max(c.transform.position)))
                    now.Add(c);
            inside[me] = now;
            foreach (Collider c in now)
                if (!was.Contains(c))
                {
                    Engine.Call(me.gameObject, "OnTriggerEnter", c);
                    Engine.Call(c.gameObject, "OnTriggerEnter", me);
                }
            foreach (Collider c in was)
                if (!now.Contains(c) && all.Contains(c))
                {
                    Engine.Call(me.gameObject, "OnTriggerExit", c);
                    Engine.Call(c.gameObject, "OnTriggerExit", me);
                }
        }

        // One fixed step: rigidbodies fall and move by their velocity.
        internal static void Step()
        {
            foreach (GameObject g in Engine.Live())
            {
                Rigidbody rb = g.GetComponent<Rigidbody>();
                if (rb == null) continue;
                if (rb.useGravity) rb.velocity.y -= 9.81f * Time.fixedDeltaTime;
                Collider col = g.GetComponent<Collider>();
                if (col == null) g.transform.position = g.transform.position + rb.velocity * Time.fixedDeltaTime;
                else if (Move(col, rb.velocity * Time.fixedDeltaTime) && rb.velocity.y < 0) rb.velocity.y = 0;
            }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // Every layer is searched here, while Unity's default mask leaves out the Ignore
            // Raycast layer.
            return Raycast(ray, out hitInfo, maxDistance, -1);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            bool hit = false;
            if (ray.direction.magnitude == 0) return false;
            foreach (Collider c in All())
            {
                // Triggers are always skipped here, while Unity's rays hit triggers by default.
                if (c.isTrigger || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
                Vector3 lo = c.Min(c.transform.position), hi = c.Max(c.transform.position), o = ray.origin, d = ray.direction;
                if (o.x > lo.x && o.x < hi.x && o.y > lo.y && o.y < hi.y && o.z > lo.z && o.z < hi.z) continue;
                float enter = 0, exit = float.MaxValue;
                float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z };
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(ds[i]) < 1e-7f)
                    {
                        if (os[i] < los[i] || os[i] > his[i]) exit = -1;
                        continue;
                    }
                    float t1 = (los[i] - os[i]) / ds[i], t2 = (his[i] - os[i]) / ds[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter <= best)
                {
                    best = enter;
                    hit = true;
                    hitInfo = new RaycastHit { point = o + d * enter, distance = enter, collider = c };
                }
            }
            return hit;
        }
    }
}
