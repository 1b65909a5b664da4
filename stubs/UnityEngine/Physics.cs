// Stand-in for Unity 5's physics (colliders, Rigidbody, Physics queries): real ray and overlap
// tests over simple shapes and velocity integration; no collision or trigger detection.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity, where the physics engine answers queries, each collider here tests its own
    /// shape. Physics.Raycast and OverlapSphere gather colliders through Colliders and call the
    /// virtual Intersect or Overlaps on each one, and SetHit fills in the hit. Rigidbody moves
    /// itself in its own FixedUpdate, and nothing reports a contact.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!enabled || !gameObject.activeInHierarchy) return false;
            return Intersect(ray.origin, ray.direction.normalized, maxDistance, ref hitInfo);
        }

        // Ray test against this shape (dir normalized). A ray starting inside the shape misses, as in Unity.
        internal virtual bool Intersect(Vector3 origin, Vector3 dir, float maxDistance, ref RaycastHit hit) { return false; }
        // Whether the shape touches the sphere (centre, radius).
        internal virtual bool Overlaps(Vector3 centre, float radius) { return false; }

        internal bool SetHit(ref RaycastHit hit, Vector3 origin, Vector3 dir, float t, Vector3 normal, float maxDistance)
        {
            if (t < 0f || t > maxDistance) return false;
            hit.point = origin + dir * t;
            hit.normal = normal;
            hit.distance = t;
            hit.collider = this;
            return true;
        }

        float WorldRadius(float radius)
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal bool RaySphere(Vector3 center, float radius, Vector3 origin, Vector3 dir, float maxDistance, ref RaycastHit hit)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius(radius);
            Vector3 oc = origin - c;
            float b = Vector3.Dot(oc, dir), k = Vector3.Dot(oc, oc) - r * r;
            if (k <= 0f) return false;
            float disc = b * b - k;
            if (disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            return SetHit(ref hit, origin, dir, t, (origin + dir * t - c) / r, maxDistance);
        }

        internal bool SphereTouches(Vector3 center, float radius, Vector3 centre, float r)
        {
            float reach = r + WorldRadius(radius);
            Vector3 d = centre - transform.TransformPoint(center);
            return Vector3.Dot(d, d) <= reach * reach;
        }
    }

    // Sphere and Capsule are both tested as a sphere of radius times the largest lossyScale
    // component around TransformPoint(center).
    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override bool Intersect(Vector3 o, Vector3 d, float max, ref RaycastHit hit) { return RaySphere(center, radius, o, d, max, ref hit); }
        internal override bool Overlaps(Vector3 c, float r) { return SphereTouches(center, radius, c, r); }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        internal override bool Intersect(Vector3 o, Vector3 d, float max, ref RaycastHit hit) { return RaySphere(center, radius, o, d, max, ref hit); }
        internal override bool Overlaps(Vector3 c, float r) { return SphereTouches(center, radius, c, r); }
    }

    // An axis-aligned box of size times lossyScale around TransformPoint(center); rotation is ignored.
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        void Extents(out float[] min, out float[] max)
        {
            Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
            float[] cc = { c.x, c.y, c.z };
            float[] h = { Math.Abs(size.x * s.x) / 2f, Math.Abs(size.y * s.y) / 2f, Math.Abs(size.z * s.z) / 2f };
            min = new float[3];
            max = new float[3];
            for (int i = 0; i < 3; i++) { min[i] = cc[i] - h[i]; max[i] = cc[i] + h[i]; }
        }

        internal override bool Intersect(Vector3 origin, Vector3 dir, float maxDistance, ref RaycastHit hit)
        {
            float[] min, max;
            Extents(out min, out max);
            float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z };
            float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
            int axis = -1;
            bool inside = true;
            for (int i = 0; i < 3; i++)
            {
                if (o[i] <= min[i] || o[i] >= max[i]) inside = false;
                if (d[i] == 0f)
                {
                    if (o[i] < min[i] || o[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tNear) { tNear = t1; axis = i; }
                if (t2 < tFar) tFar = t2;
                if (tNear > tFar) return false;
            }
            if (inside || axis < 0) return false;
            float[] n = new float[3];
            n[axis] = d[axis] > 0f ? -1f : 1f;
            return SetHit(ref hit, origin, dir, tNear, new Vector3(n[0], n[1], n[2]), maxDistance);
        }

        internal override bool Overlaps(Vector3 centre, float r)
        {
            float[] min, max;
            Extents(out min, out max);
            float[] p = { centre.x, centre.y, centre.z };
            float sq = 0f;
            for (int i = 0; i < 3; i++)
            {
                float e = p[i] < min[i] ? min[i] - p[i] : p[i] > max[i] ? p[i] - max[i] : 0f;
                sq += e * e;
            }
            return sq <= r * r;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        /// <summary>
        /// This is always the collider's own transform here. In Unity, a hit on a collider attached
        /// to a Rigidbody gives the Rigidbody's transform.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    // The argument of OnCollisionEnter; the host builds it from the other object's collider.
    public class Collision
    {
        public Collision(Collider collider) { this.collider = collider; }
        public Collider collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    // Velocity moves the object each fixed step; forces change velocity at the next step.
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        Vector3 force;

        public void AddForce(Vector3 f) { force += f; }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 d = transform.position - explosionPosition;
            float dist = d.magnitude;
            if (explosionRadius > 0f && dist > explosionRadius) return;
            float falloff = explosionRadius > 0f ? 1f - dist / explosionRadius : 1f;
            force += d.normalized * (explosionForce * falloff);
        }

        void FixedUpdate()
        {
            Vector3 f = force;
            force = Vector3.zero;
            if (isKinematic) return;
            float step = Time.fixedDeltaTime * Time.timeScale;
            Vector3 v = velocity + f * (step / mass);
            // Gravity here is a fixed -9.81 on y, unlike Unity, which applies Physics.gravity.
            if (useGravity) v += new Vector3(0f, -9.81f * step, 0f);
            velocity = v;
            transform.position += v * step;
        }
    }

    public static class Physics
    {
        const int DefaultRaycastLayers = ~(1 << 2); // every layer but Ignore Raycast

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo);
        }

        // Nearest hit over the enabled colliders of active objects (triggers included, as in Unity 5).
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            if (direction.magnitude == 0f) return false;
            Vector3 dir = direction.normalized;
            bool found = false;
            float best = float.PositiveInfinity;
            foreach (Collider c in Colliders(DefaultRaycastLayers))
            {
                RaycastHit h = new RaycastHit();
                if (c.Intersect(origin, dir, best, ref h) && (!found || h.distance < best))
                {
                    hitInfo = h;
                    best = h.distance;
                    found = true;
                }
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Colliders(-1))
                if (c.Overlaps(position, radius)) result.Add(c);
            return result.ToArray();
        }

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c && c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0) yield return c;
        }
    }
}
