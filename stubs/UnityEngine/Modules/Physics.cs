// Stand-in for UnityEngine (physics: bodies move by their velocity and slow by their drag; no gravity, collisions or contacts; queries find nothing): written from the callers in src/.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Rigidbody keeps a velocity that AddForce changes, scaled by mass and the fixed step as the
    /// ForceMode asks, and that Step turns into movement of its transform. Colliders give world
    /// bounds by pushing their local box through the transform's matrix, and
    /// CharacterController.Move shifts its transform directly.
    /// </summary>
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
    public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
    public enum PhysicMaterialCombine { Average = 0, Minimum = 2, Multiply = 1, Maximum = 3 }
    public enum CollisionFlags { None = 0, Below = 4 }

    public class PhysicMaterial : Object
    {
        public float dynamicFriction = 0.6f, staticFriction = 0.6f, bounciness;
        public PhysicMaterialCombine frictionCombine, bounceCombine;
        public PhysicMaterial() { }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public bool isKinematic;
        public RigidbodyInterpolation interpolation;

        // a force changes the velocity it would give in one fixed step
        public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            float m = mass > 0f ? mass : 1f;
            switch (mode)
            {
                case ForceMode.Force: velocity += force / m * Time.fixedDeltaTime; break;
                case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
                case ForceMode.Impulse: velocity += force / m; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        // the physics step: a body moves by its velocity and slows by its drag, nothing else
        internal void Step(float dt)
        {
            if (isKinematic || m_Destroyed) return;
            transform.position += velocity * dt;
            velocity *= Mathf.Max(0f, 1f - drag * dt);
        }
    }

    public class Collider : Component
    {
        bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger;
        public PhysicMaterial material { get; set; }

        protected virtual Vector3 LocalCenter => Vector3.zero;
        protected virtual Vector3 LocalSize => Vector3.one;

        // world axis-aligned box of the local box under the transform
        public Bounds bounds
        {
            get
            {
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 c = m.MultiplyPoint3x4(LocalCenter), e = LocalSize * 0.5f;
                Vector3 ext = new Vector3(
                    Math.Abs(m.m00) * e.x + Math.Abs(m.m01) * e.y + Math.Abs(m.m02) * e.z,
                    Math.Abs(m.m10) * e.x + Math.Abs(m.m11) * e.y + Math.Abs(m.m12) * e.z,
                    Math.Abs(m.m20) * e.x + Math.Abs(m.m21) * e.y + Math.Abs(m.m22) * e.z);
                return new Bounds(c, ext * 2f);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        protected override Vector3 LocalCenter => center;
        protected override Vector3 LocalSize => size;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        protected override Vector3 LocalCenter => center;
        protected override Vector3 LocalSize => Vector3.one * radius * 2f;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public int direction = 1;   // 0 x, 1 y, 2 z
        protected override Vector3 LocalCenter => center;
        protected override Vector3 LocalSize
        {
            get
            {
                var s = Vector3.one * radius * 2f;
                float h = Math.Max(height, radius * 2f);
                if (direction == 0) s.x = h; else if (direction == 2) s.z = h; else s.y = h;
                return s;
            }
        }
    }

    public class MeshCollider : Collider
    {
        public bool convex;
        public Mesh sharedMesh;
        protected override Vector3 LocalCenter => sharedMesh != null ? sharedMesh.bounds.center : Vector3.zero;
        protected override Vector3 LocalSize => sharedMesh != null ? sharedMesh.bounds.size : Vector3.zero;
    }

    // Move moves the transform by the motion given; nothing blocks it
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public float minMoveDistance = 0.001f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        protected override Vector3 LocalCenter => center;
        protected override Vector3 LocalSize => new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f);

        public CollisionFlags Move(Vector3 motion)
        {
            if (motion.sqrMagnitude >= minMoveDistance * minMoveDistance) transform.position += motion;
            float dt = Time.deltaTime;
            velocity = dt > 0f ? motion / dt : Vector3.zero;
            // Grounded follows only the sign of the vertical motion, so any move that is not
            // upward counts as landing, whereas Unity sets isGrounded only when the move touched
            // something below.
            isGrounded = motion.y <= 0f;
            collisionFlags = isGrounded ? CollisionFlags.Below : CollisionFlags.None;
            return collisionFlags;
        }
    }

    public struct RaycastHit
    {
        internal Vector3 m_Point;
        internal Collider m_Collider;
        public Vector3 point { get => m_Point; set => m_Point = value; }
        public Transform transform => m_Collider != null ? m_Collider.transform : null;
    }

    // no physics world: rays and overlaps find nothing
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        public static bool queriesHitBackfaces;
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) => false;
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default; return false; }
        public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) => new Collider[0];
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) => new Collider[0];
    }
}
