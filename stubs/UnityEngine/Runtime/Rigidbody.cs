// Stand-in for Unity's UnityEngine.Rigidbody (host engine API): plain state, nothing is simulated. Own code.
using System;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public enum CollisionDetectionMode
    {
        Discrete = 0
    }

    public enum ForceMode
    {
        Force = 0,
        Acceleration = 5,
        Impulse = 1
    }

    /// <summary>
    /// A body that is never stepped. Forces change the stored velocity at once (a Force or Acceleration as over
    /// one fixed step, an Impulse or VelocityChange in full), respecting mass, constraints and isKinematic;
    /// nothing moves the transform except MovePosition/MoveRotation and the position/rotation setters.
    /// </summary>
    public class Rigidbody : Component
    {
        private float m_Mass = 1f;
        private Vector3 m_Velocity;
        private Vector3 m_AngularVelocity;
        private bool m_Sleeping;
        private Vector3 m_CenterOfMass;

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = Math.Max(1e-7f, value); }
        }

        public float drag { get; set; }

        public Vector3 velocity
        {
            get { return m_Velocity; }
            set
            {
                m_Velocity = value;
                m_Sleeping = false;
            }
        }

        public bool isKinematic { get; set; }

        public bool useGravity { get; set; } = true;

        public bool detectCollisions { get; set; } = true;

        public RigidbodyConstraints constraints { get; set; }

        public bool freezeRotation
        {
            get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
            set
            {
                constraints = value ? constraints | RigidbodyConstraints.FreezeRotation : constraints & ~RigidbodyConstraints.FreezeRotation;
            }
        }

        public CollisionDetectionMode collisionDetectionMode { get; set; }

        /// <summary>
        /// With no way to set m_CenterOfMass here it stays zero, so this gives the transform's
        /// position; Unity derives the center of mass from the attached colliders unless one is
        /// set.
        /// </summary>
        public Vector3 worldCenterOfMass
        {
            get { return transform.TransformPoint(m_CenterOfMass); }
        }

        public void Sleep()
        {
            m_Sleeping = true;
            m_Velocity = Vector3.zero;
            m_AngularVelocity = Vector3.zero;
        }

        public void WakeUp()
        {
            m_Sleeping = false;
        }

        private Vector3 Change(Vector3 amount, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force:
                    return amount * (Time.fixedDeltaTime / m_Mass);
                case ForceMode.Acceleration:
                    return amount * Time.fixedDeltaTime;
                case ForceMode.Impulse:
                    return amount / m_Mass;
                default:
                    return amount;
            }
        }

        private static Vector3 Mask(Vector3 v, RigidbodyConstraints c, int shift)
        {
            if (((int)c & (2 << shift)) != 0)
            {
                v.x = 0f;
            }
            if (((int)c & (4 << shift)) != 0)
            {
                v.y = 0f;
            }
            if (((int)c & (8 << shift)) != 0)
            {
                v.z = 0f;
            }
            return v;
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic)
            {
                return;
            }
            m_Velocity += Mask(Change(force, mode), constraints, 0);
            m_Sleeping = false;
        }

        /// <summary>
        /// Unity applies this force at the collider point nearest the explosion, which can add
        /// spin; here the push runs from the world center of mass and changes only the linear
        /// velocity.
        /// </summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
        {
            Vector3 center = worldCenterOfMass;
            float distance = Vector3.Distance(center, explosionPosition);
            if (explosionRadius > 0f && distance > explosionRadius)
            {
                return;
            }
            Vector3 from = explosionPosition - new Vector3(0f, upwardsModifier, 0f);
            Vector3 dir = center - from;
            if (dir.sqrMagnitude < 1e-12f)
            {
                dir = Vector3.up;
            }
            float scale = explosionRadius > 0f ? 1f - distance / explosionRadius : 1f;
            AddForce(dir.normalized * (explosionForce * scale), mode);
        }
    }
}
