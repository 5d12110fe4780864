// Part of the stand-in for the Unity engine: colliders and ray casts against box colliders.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial struct Ray
    {
        private Vector3 mOrigin, mDirection;
        public Ray(Vector3 origin, Vector3 direction) { mOrigin = origin; mDirection = direction.normalized; }
        public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
        public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }
        public Vector3 GetPoint(float distance) { return mOrigin + mDirection * distance; }
    }

    public partial struct RaycastHit
    {
        public Vector3 point { get; set; }
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
        public Transform transform { get { return (object)collider != null ? collider.transform : null; } }
    }

    public partial struct Bounds
    {
        public Vector3 center, extents;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
        public Vector3 size { get { return extents * 2f; } set { extents = value * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }

        public void Encapsulate(Vector3 p)
        {
            Vector3 a = min, b = max;
            a = new Vector3(Mathf.Min(a.x, p.x), Mathf.Min(a.y, p.y), Mathf.Min(a.z, p.z));
            b = new Vector3(Mathf.Max(b.x, p.x), Mathf.Max(b.y, p.y), Mathf.Max(b.z, p.z));
            center = (a + b) * 0.5f;
            extents = (b - a) * 0.5f;
        }
    }

    public partial class Collider : Component
    {
        public bool enabled { get; set; } = true;

        // Distance along the ray to this collider's box in its own space, or -1 when it misses.
        internal virtual float Hit(Ray ray, float max) { return -1f; }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override float Hit(Ray ray, float max)
        {
            Transform t = transform;
            Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 lo = center - size * 0.5f, hi = center + size * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-9f) { if (o[i] < lo[i] || o[i] > hi[i]) return -1f; continue; }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                if (a > b) { float s = a; a = b; b = s; }
                near = Mathf.Max(near, a);
                far = Mathf.Min(far, b);
                if (near > far) return -1f;
            }
            if (far < 0f) return -1f;
            // A ray that starts inside the box gets distance 0 here, because near is clamped to 0,
            // whereas Unity does not report a collider that the ray starts inside.
            float dist = Vector3.Distance(ray.origin, t.TransformPoint(o + d * Mathf.Max(near, 0f)));
            return dist <= max ? dist : -1f;
        }
    }

    public static partial class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
            {
                Collider c = (Collider)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                // Any collider type that does not override Hit misses every ray in this stub,
                // whereas Unity tests each collider shape.
                float d = c.Hit(ray, maxDistance);
                // normal is never set here and stays zero, whereas Unity fills it with the surface
                // normal at the hit point.
                if (d >= 0f) hits.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) });
            }
            // Hits come back nearest first in this stub, whereas Unity does not sort the results
            // of RaycastAll.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return RaycastAll(ray, maxDistance, layerMask).Length > 0; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask); }
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), maxDistance, layerMask); }
    }
}
