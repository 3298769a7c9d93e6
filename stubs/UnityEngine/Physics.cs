// Stand-in for Unity's physics module (Collider and its kinds, Rigidbody, RaycastHit, Collision, Physics):
// colliders are their world-space bounding boxes; raycasts return the nearest one; a rigidbody moves
// its object by its velocity each frame and forces change that velocity. No gravity, no collisions.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        // World axis-aligned box around the collider.
        internal virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        // World AABB of a local box (center, size) under this object's position, rotation and lossy scale.
        internal Bounds WorldBox(Vector3 localCenter, Vector3 localSize)
        {
            Transform t = transform;
            Vector3 scale = t.lossyScale;
            Quaternion rot = t.rotation;
            Vector3 c = t.position + Quaternion.Rotate(rot, Vector3.Scale(localCenter, scale));
            Vector3 h = Vector3.Scale(localSize, scale) * 0.5f;
            Vector3 ax = Quaternion.Rotate(rot, new Vector3(h.x, 0f, 0f));
            Vector3 ay = Quaternion.Rotate(rot, new Vector3(0f, h.y, 0f));
            Vector3 az = Quaternion.Rotate(rot, new Vector3(0f, 0f, h.z));
            Vector3 e = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return new Bounds(c, e * 2f);
        }

        // World AABB of a capsule along local axis `direction` (0 X, 1 Y, 2 Z), as Unity shapes it.
        internal Bounds WorldCapsule(Vector3 localCenter, float radius, float height, int direction)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            float sx = Math.Abs(s.x), sy = Math.Abs(s.y), sz = Math.Abs(s.z);
            float axisScale = direction == 0 ? sx : direction == 2 ? sz : sy;
            float sideScale = direction == 0 ? Math.Max(sy, sz) : direction == 2 ? Math.Max(sx, sy) : Math.Max(sx, sz);
            float r = radius * sideScale;
            float halfSegment = Math.Max(0f, height * 0.5f * axisScale - r);
            Vector3 axis = direction == 0 ? Vector3.right : direction == 2 ? Vector3.forward : Vector3.up;
            Vector3 a = Quaternion.Rotate(t.rotation, axis) * halfSegment;
            Vector3 c = t.position + Quaternion.Rotate(t.rotation, Vector3.Scale(localCenter, s));
            Vector3 e = new Vector3(Math.Abs(a.x) + r, Math.Abs(a.y) + r, Math.Abs(a.z) + r);
            return new Bounds(c, e * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        internal Vector3 center = Vector3.zero;
        internal Vector3 size = Vector3.one;

        internal override Bounds bounds { get { return WorldBox(center, size); } }
    }

    public class SphereCollider : Collider
    {
        internal Vector3 center = Vector3.zero;
        internal float radius = 0.5f;

        internal override Bounds bounds
        {
            get
            {
                Transform t = transform;
                Vector3 s = t.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
                Vector3 c = t.position + Quaternion.Rotate(t.rotation, Vector3.Scale(center, s));
                return new Bounds(c, new Vector3(r, r, r) * 2f);
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        internal Vector3 center = Vector3.zero;
        internal float radius = 0.5f;
        internal float height = 2f;
        internal int direction = 1;

        internal override Bounds bounds { get { return WorldCapsule(center, radius, height, direction); } }
    }

    public class CharacterController : Collider
    {
        internal Vector3 center = Vector3.zero;
        internal float radius = 0.5f;
        internal float height = 2f;

        internal override Bounds bounds { get { return WorldCapsule(center, radius, height, 1); } }
    }

    public class Rigidbody : Component
    {
        private Vector3 m_Velocity;
        internal float mass = 1f;

        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
        public bool isKinematic { get; set; }
        // Kept only: this stand-in applies no gravity (there is no ground to land on).
        public bool useGravity { get; set; } = true;

        // Unity's default force mode: dv = F * dt / mass, with dt the frame's (fixed) step.
        public void AddForce(Vector3 force)
        {
            if (isKinematic) return;
            m_Velocity = m_Velocity + force * (Time.deltaTime / mass);
        }

        // Linear part only: no rotation is simulated.
        public void AddForceAtPosition(Vector3 force, Vector3 position)
        {
            AddForce(force);
        }

        internal override void EngineStep(float dt)
        {
            if (isKinematic) return;
            if (m_Velocity.sqrMagnitude > 0f)
                transform.position = transform.position + m_Velocity * dt;
        }
    }

    public struct RaycastHit
    {
        internal Collider m_Collider;
        internal Vector3 m_Point;
        internal float m_Distance;

        public Collider collider { get { return m_Collider; } }
        public Vector3 point { get { return m_Point; } set { m_Point = value; } }
        public float distance { get { return m_Distance; } set { m_Distance = value; } }
        public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }

        // The collider's own Rigidbody, or the nearest one on a parent.
        public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.GetComponentInParent<Rigidbody>() : null; } }
    }

    public class Collision
    {
        internal Vector3 m_RelativeVelocity;

        internal Collision(Vector3 relativeVelocity) { m_RelativeVelocity = relativeVelocity; }

        public Vector3 relativeVelocity { get { return m_RelativeVelocity; } }
    }

    public static class Physics
    {
        // All layers but layer 2, "Ignore Raycast".
        internal const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            RaycastHit hit;
            return RaycastFiltered(origin, direction, maxDistance, layerMask, null, out hit);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return RaycastFiltered(origin, direction, Mathf.Infinity, DefaultRaycastLayers, null, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return RaycastFiltered(origin, direction, maxDistance, DefaultRaycastLayers, null, out hitInfo);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return RaycastFiltered(origin, direction, maxDistance, layerMask, null, out hitInfo);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            Vector3 d = end - start;
            return RaycastFiltered(start, d, d.magnitude, layerMask, null, out hitInfo);
        }

        // Nearest hit among enabled colliders of active in-scene objects whose layer is in the mask and
        // that `accept` (when given) accepts. Triggers are hit too. A collider the ray starts inside is
        // not hit. Ties go to the collider found first.
        internal static bool RaycastFiltered(Vector3 origin, Vector3 direction, float maxDistance, int layerMask,
            Predicate<Collider> accept, out RaycastHit hit)
        {
            hit = new RaycastHit();
            if (direction.sqrMagnitude < 1e-12f || !(maxDistance >= 0f)) return false;
            Ray ray = new Ray(origin, direction);
            Collider best = null;
            float bestDistance = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c == null || !c.enabled) continue;
                if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
                if (accept != null && !accept(c)) continue;
                float d;
                if (!c.bounds.IntersectRay(ray, out d)) continue;
                if (d > bestDistance || (best != null && d == bestDistance)) continue;
                best = c;
                bestDistance = d;
            }
            if (best == null) return false;
            hit.m_Collider = best;
            hit.m_Distance = bestDistance;
            hit.m_Point = ray.origin + ray.direction * bestDistance;
            return true;
        }
    }
}
