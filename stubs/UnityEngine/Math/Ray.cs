// Stand-in for Unity's UnityEngine.Ray and UnityEngine.RaycastHit (host engine API): real maths, own code.
using System;
using System.Globalization;

namespace UnityEngine
{
    // Half line from origin along a unit direction.
    public struct Ray : IFormattable
    {
        private Vector3 m_Origin;
        private Vector3 m_Direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector3 origin
        {
            get { return m_Origin; }
            set { m_Origin = value; }
        }

        public Vector3 direction
        {
            get { return m_Direction; }
            set { m_Direction = value.normalized; }
        }

        public Vector3 GetPoint(float distance)
        {
            return m_Origin + m_Direction * distance;
        }

        public override string ToString()
        {
            return ToString("F1", CultureInfo.InvariantCulture);
        }

        public string ToString(string format)
        {
            return ToString(format, CultureInfo.InvariantCulture);
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return "Origin: " + m_Origin.ToString(format, formatProvider) + ", Dir: " + m_Direction.ToString(format, formatProvider);
        }
    }

    // Result of a physics raycast. Every property is settable so that the physics stand-in can fill it in.
    public struct RaycastHit
    {
        private Vector3 m_Point;
        private Vector3 m_Normal;
        private float m_Distance;
        private Vector2 m_UV;
        private Vector3 m_Barycentric;
        private int m_TriangleIndex;
        private Collider m_Collider;
        private Transform m_Transform;
        private Rigidbody m_Rigidbody;

        public Vector3 point
        {
            get { return m_Point; }
            set { m_Point = value; }
        }

        public Vector3 normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        public float distance
        {
            get { return m_Distance; }
            set { m_Distance = value; }
        }

        public Vector2 textureCoord
        {
            get { return m_UV; }
            set { m_UV = value; }
        }

        public Vector3 barycentricCoordinate
        {
            get { return m_Barycentric; }
            set { m_Barycentric = value; }
        }

        public int triangleIndex
        {
            get { return m_TriangleIndex; }
            set { m_TriangleIndex = value; }
        }

        public Collider collider
        {
            get { return m_Collider; }
            set { m_Collider = value; }
        }

        // The hit transform: as set, else the collider's transform.
        public Transform transform
        {
            get
            {
                if (!ReferenceEquals(m_Transform, null))
                {
                    return m_Transform;
                }
                if (m_Collider != null)
                {
                    return m_Collider.transform;
                }
                return null;
            }
            set { m_Transform = value; }
        }

        public Rigidbody rigidbody
        {
            get { return m_Rigidbody; }
            set { m_Rigidbody = value; }
        }
    }
}
