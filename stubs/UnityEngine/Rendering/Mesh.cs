// Stand-in for Unity's UnityEngine.Mesh and BoneWeight (host engine API): real vertex arrays, bounds and normals, nothing is drawn. Own code.
using System;

namespace UnityEngine
{
    public struct BoneWeight : IEquatable<BoneWeight>
    {
        /// <summary>
        /// The bone indices and weights here are internal properties, while Unity's BoneWeight
        /// exposes all eight as public read-write properties.
        /// </summary>
        internal int boneIndex0 { get; set; }

        internal int boneIndex1 { get; set; }

        internal int boneIndex2 { get; set; }

        internal int boneIndex3 { get; set; }

        internal float weight0 { get; set; }

        internal float weight1 { get; set; }

        internal float weight2 { get; set; }

        internal float weight3 { get; set; }

        public bool Equals(BoneWeight other)
        {
            return boneIndex0 == other.boneIndex0 && boneIndex1 == other.boneIndex1 && boneIndex2 == other.boneIndex2 && boneIndex3 == other.boneIndex3
                && weight0 == other.weight0 && weight1 == other.weight1 && weight2 == other.weight2 && weight3 == other.weight3;
        }

        public override bool Equals(object other)
        {
            return other is BoneWeight && Equals((BoneWeight)other);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(boneIndex0, boneIndex1, boneIndex2, boneIndex3, weight0, weight1, weight2, weight3);
        }
    }

    // Every array is copied on the way in and on the way out, and stored arrays are never changed in place,
    // so a mesh cloned member by member (Object.Instantiate) does not share edits with its source.
    public sealed class Mesh : Object
    {
        private Vector3[] m_Vertices = new Vector3[0];
        private Vector3[] m_Normals = new Vector3[0];
        private Vector4[] m_Tangents = new Vector4[0];
        private Vector2[] m_Uv = new Vector2[0];
        private Vector2[] m_Uv2 = new Vector2[0];
        private Color[] m_Colors = new Color[0];
        private BoneWeight[] m_BoneWeights = new BoneWeight[0];
        private int[][] m_SubMeshes = new int[][] { new int[0] };
        private Bounds m_Bounds;

        public Mesh()
        {
        }

        public Bounds bounds
        {
            get { return m_Bounds; }
            set { m_Bounds = value; }
        }

        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set
            {
                Vector3[] v = value == null ? new Vector3[0] : (Vector3[])value.Clone();
                if (v.Length != m_Vertices.Length)
                {
                    m_Normals = Fit(m_Normals, v.Length);
                    m_Tangents = Fit(m_Tangents, v.Length);
                    m_Uv = Fit(m_Uv, v.Length);
                    m_Uv2 = Fit(m_Uv2, v.Length);
                    m_Colors = Fit(m_Colors, v.Length);
                    m_BoneWeights = Fit(m_BoneWeights, v.Length);
                }
                m_Vertices = v;
            }
        }

        public Vector3[] normals
        {
            get { return (Vector3[])m_Normals.Clone(); }
            set { m_Normals = Channel(value, "normals"); }
        }

        public Vector4[] tangents
        {
            get { return (Vector4[])m_Tangents.Clone(); }
            set { m_Tangents = Channel(value, "tangents"); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])m_Uv.Clone(); }
            set { m_Uv = Channel(value, "uv"); }
        }

        public Vector2[] uv2
        {
            get { return (Vector2[])m_Uv2.Clone(); }
            set { m_Uv2 = Channel(value, "uv2"); }
        }

        public Color[] colors
        {
            get { return (Color[])m_Colors.Clone(); }
            set { m_Colors = Channel(value, "colors"); }
        }

        public int subMeshCount
        {
            get { return m_SubMeshes.Length; }
            set
            {
                if (value < 0)
                {
                    return;
                }
                int[][] subs = new int[value][];
                for (int i = 0; i < value; i++)
                {
                    subs[i] = i < m_SubMeshes.Length ? m_SubMeshes[i] : new int[0];
                }
                m_SubMeshes = subs;
            }
        }

        /// <summary>
        /// Internal in this stub, whereas Unity's GetTriangles and SetTriangles are public members
        /// of Mesh.
        /// </summary>
        internal int[] GetTriangles(int submesh)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Length)
            {
                Debug.LogError("GetTriangles: the mesh has no submesh " + submesh + ".");
                return new int[0];
            }
            return (int[])m_SubMeshes[submesh].Clone();
        }

        internal void SetTriangles(int[] triangles, int submesh)
        {
            SetTriangles(triangles, submesh, true);
        }

        internal void SetTriangles(int[] triangles, int submesh, bool calculateBounds)
        {
            if (submesh < 0 || submesh >= m_SubMeshes.Length)
            {
                Debug.LogError("SetTriangles: the mesh has no submesh " + submesh + ".");
                return;
            }
            int[] t = triangles == null ? new int[0] : (int[])triangles.Clone();
            if (!CheckIndices(t))
            {
                return;
            }
            int[][] subs = (int[][])m_SubMeshes.Clone();
            subs[submesh] = t;
            m_SubMeshes = subs;
            if (calculateBounds)
            {
                RecalculateBounds();
            }
        }

        public void Clear()
        {
            Clear(true);
        }

        /// <summary>
        /// keepVertexLayout is ignored here, so every channel is emptied either way; in Unity, true
        /// keeps the vertex attribute layout.
        /// </summary>
        public void Clear(bool keepVertexLayout)
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_Tangents = new Vector4[0];
            m_Uv = new Vector2[0];
            m_Uv2 = new Vector2[0];
            m_Colors = new Color[0];
            m_BoneWeights = new BoneWeight[0];
            m_SubMeshes = new int[][] { new int[0] };
            m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0)
            {
                m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = m_Vertices[0];
            Vector3 max = m_Vertices[0];
            for (int i = 1; i < m_Vertices.Length; i++)
            {
                min = Vector3.Min(min, m_Vertices[i]);
                max = Vector3.Max(max, m_Vertices[i]);
            }
            Bounds b = new Bounds();
            b.SetMinMax(min, max);
            m_Bounds = b;
        }

        private T[] Channel<T>(T[] value, string channel)
        {
            if (value == null || value.Length == 0)
            {
                return new T[0];
            }
            if (value.Length != m_Vertices.Length)
            {
                Debug.LogError("The mesh's " + channel + " need one entry for each of its " + m_Vertices.Length + " vertices.");
                return CurrentChannel<T>(channel);
            }
            return (T[])value.Clone();
        }

        private T[] CurrentChannel<T>(string channel)
        {
            object current;
            switch (channel)
            {
                case "normals":
                    current = m_Normals;
                    break;
                case "tangents":
                    current = m_Tangents;
                    break;
                case "uv":
                    current = m_Uv;
                    break;
                case "uv2":
                    current = m_Uv2;
                    break;
                case "boneWeights":
                    current = m_BoneWeights;
                    break;
                default:
                    current = m_Colors;
                    break;
            }
            return (T[])current;
        }

        private static T[] Fit<T>(T[] channel, int count)
        {
            if (channel.Length == 0)
            {
                return channel;
            }
            T[] result = new T[count];
            Array.Copy(channel, result, Math.Min(count, channel.Length));
            return result;
        }

        private bool CheckIndices(int[] indices)
        {
            foreach (int i in indices)
            {
                if (i < 0 || i >= m_Vertices.Length)
                {
                    Debug.LogError("SetTriangles: vertex " + i + " is not among the mesh's " + m_Vertices.Length + " vertices.");
                    return false;
                }
            }
            return true;
        }
    }
}
