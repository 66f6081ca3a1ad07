// Stand-in for Unity's UnityEngine.Collider family and PhysicMaterial (host engine API): plain state, nothing is simulated. Own code.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A shape that nothing collides with. Its bounds come from the shape's size around its center,
    /// placed by the transform (position and lossy scale); Raycast never hits.
    /// </summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        /// <summary>The shape's size and center in the object's own space.</summary>
        internal virtual Bounds LocalShape
        {
            get { return new Bounds(Vector3.zero, Vector3.zero); }
        }

        public Bounds bounds
        {
            get
            {
                if (transform == null)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                Bounds local = LocalShape;
                Vector3 s = transform.lossyScale;
                Vector3 size = new Vector3(Math.Abs(local.size.x * s.x), Math.Abs(local.size.y * s.y), Math.Abs(local.size.z * s.z));
                return new Bounds(transform.TransformPoint(local.center), size);
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds LocalShape
        {
            get { return new Bounds(center, size); }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        internal override Bounds LocalShape
        {
            get { return new Bounds(center, Vector3.one * (radius * 2f)); }
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }

        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        /// <summary>The axis of the height: 0 = X, 1 = Y, 2 = Z.</summary>
        public int direction { get; set; } = 1;

        internal override Bounds LocalShape
        {
            get
            {
                float d = radius * 2f;
                float h = Math.Max(height, d);
                Vector3 size = new Vector3(d, d, d);
                if (direction == 0)
                {
                    size.x = h;
                }
                else if (direction == 2)
                {
                    size.z = h;
                }
                else
                {
                    size.y = h;
                }
                return new Bounds(center, size);
            }
        }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }

        internal override Bounds LocalShape
        {
            get { return sharedMesh == null ? new Bounds(Vector3.zero, Vector3.zero) : sharedMesh.bounds; }
        }
    }
}
