// Stand-in for Unity's UnityEngine.Renderer family, MeshFilter, LOD/LODGroup, Projector and StaticBatchingUtility (host engine API): plain state, nothing is drawn. Own code.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        // Materials this renderer copied for itself through material/materials (as Unity's instanced materials).
        private List<Material> m_Instances = new List<Material>();

        public bool enabled { get; set; } = true;

        /// <summary>
        /// Unlike Unity, where this is true only while some camera renders the renderer, this stub
        /// answers true whenever the renderer is enabled and its object is active in the hierarchy,
        /// with no camera or culling check.
        /// </summary>
        public bool isVisible
        {
            get { return enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        /// <summary>What the player loop last told this renderer's scripts (OnBecameVisible/OnBecameInvisible).</summary>
        internal bool m_ReportedVisible;

        public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

        public bool receiveShadows { get; set; } = true;

        public int sortingOrder { get; set; }

        public int lightmapIndex { get; set; } = -1;

        public Vector4 lightmapScaleOffset { get; set; } = new Vector4(1f, 1f, 0f, 0f);

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0)
                {
                    m_Materials = new Material[] { value };
                }
                else
                {
                    Material[] copy = (Material[])m_Materials.Clone();
                    copy[0] = value;
                    m_Materials = copy;
                }
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        // The first read gives this renderer its own copies of all its shared materials.
        public Material[] materials
        {
            get
            {
                Material[] copy = (Material[])m_Materials.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    if (copy[i] != null)
                    {
                        copy[i] = Instanced(copy[i]);
                    }
                }
                m_Materials = copy;
                return (Material[])copy.Clone();
            }
        }

        // The first read gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0 || m_Materials[0] == null)
                {
                    return null;
                }
                Material[] copy = (Material[])m_Materials.Clone();
                copy[0] = Instanced(copy[0]);
                m_Materials = copy;
                return m_Materials[0];
            }
            set
            {
                sharedMaterial = value;
                if (value != null && !m_Instances.Contains(value))
                {
                    m_Instances.Add(value);
                }
            }
        }

        private Material Instanced(Material shared)
        {
            if (m_Instances.Contains(shared))
            {
                return shared;
            }
            Material copy = new Material(shared);
            copy.name = shared.name + " (Instance)";
            m_Instances.Add(copy);
            return copy;
        }

        // World-space box of the mesh bounds; a unit box at the position when there is no mesh.
        public Bounds bounds
        {
            get
            {
                Transform t = transform;
                Bounds local;
                if (!TryGetLocalBounds(out local))
                {
                    return new Bounds(t == null ? Vector3.zero : t.position, Vector3.one);
                }
                return t == null ? local : TransformBounds(local, t.localToWorldMatrix);
            }
        }

        internal virtual bool TryGetLocalBounds(out Bounds local)
        {
            MeshFilter filter = gameObject == null ? null : gameObject.GetComponent<MeshFilter>();
            Mesh mesh = filter == null ? null : filter.sharedMesh;
            if (mesh == null)
            {
                local = new Bounds();
                return false;
            }
            local = mesh.bounds;
            return true;
        }

        internal static Bounds TransformBounds(Bounds local, Matrix4x4 m)
        {
            Vector3 c = local.center;
            Vector3 e = local.extents;
            Bounds result = new Bounds(m.MultiplyPoint(c), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z);
                result.Encapsulate(m.MultiplyPoint(c + corner));
            }
            return result;
        }

        internal override void ResetClonedState()
        {
            m_Materials = (Material[])m_Materials.Clone();
            m_Instances = new List<Material>();
            m_ReportedVisible = false;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        private Transform[] m_Bones = new Transform[0];
        private bool m_HasLocalBounds;
        private Bounds m_LocalBounds;

        public Mesh sharedMesh { get; set; }

        public Transform rootBone { get; set; }

        public Transform[] bones
        {
            get { return (Transform[])m_Bones.Clone(); }
            set { m_Bones = value == null ? new Transform[0] : (Transform[])value.Clone(); }
        }

        public Bounds localBounds
        {
            get
            {
                if (m_HasLocalBounds)
                {
                    return m_LocalBounds;
                }
                return sharedMesh != null ? sharedMesh.bounds : new Bounds();
            }
            set
            {
                m_LocalBounds = value;
                m_HasLocalBounds = true;
            }
        }

        internal override bool TryGetLocalBounds(out Bounds local)
        {
            local = localBounds;
            return m_HasLocalBounds || sharedMesh != null;
        }

        // Nothing is skinned: the snapshot is the shared mesh as it stands.
        public void BakeMesh(Mesh mesh)
        {
            if (mesh == null)
            {
                return;
            }
            mesh.Clear();
            Mesh src = sharedMesh;
            if (src == null)
            {
                return;
            }
            mesh.vertices = src.vertices;
            mesh.normals = src.normals;
            mesh.tangents = src.tangents;
            mesh.uv = src.uv;
            mesh.uv2 = src.uv2;
            mesh.colors = src.colors;
            mesh.subMeshCount = src.subMeshCount;
            for (int i = 0; i < src.subMeshCount; i++)
            {
                mesh.SetTriangles(src.GetTriangles(i), i);
            }
            mesh.bounds = src.bounds;
        }

        internal override void ResetClonedState()
        {
            base.ResetClonedState();
            m_Bones = (Transform[])m_Bones.Clone();
        }
    }

    public class MeshFilter : Component
    {
        private Mesh m_Mesh;
        private bool m_OwnsMesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set
            {
                m_Mesh = value;
                m_OwnsMesh = false;
            }
        }

        // The first read gives this filter its own copy of the shared mesh (a new empty mesh when there is none).
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                    m_OwnsMesh = true;
                }
                else if (!m_OwnsMesh)
                {
                    Mesh copy = (Mesh)Object.Instantiate(m_Mesh);
                    copy.name = m_Mesh.name + " Instance";
                    m_Mesh = copy;
                    m_OwnsMesh = true;
                }
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
                m_OwnsMesh = value != null;
            }
        }

        internal override void ResetClonedState()
        {
            m_OwnsMesh = false;
        }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[0];

        internal bool useWorldSpace { get; set; } = true;

        public void SetVertexCount(int count)
        {
            Vector3[] resized = new Vector3[Math.Max(0, count)];
            Array.Copy(m_Positions, resized, Math.Min(resized.Length, m_Positions.Length));
            m_Positions = resized;
        }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length)
            {
                Debug.LogError("The line has no point " + index + ".");
                return;
            }
            Vector3[] copy = (Vector3[])m_Positions.Clone();
            copy[index] = position;
            m_Positions = copy;
        }

        // Nothing is drawn: colours and widths are not kept.
        public void SetColors(Color start, Color end)
        {
        }

        public void SetWidth(float start, float end)
        {
        }

        internal override bool TryGetLocalBounds(out Bounds local)
        {
            local = new Bounds();
            if (m_Positions.Length == 0)
            {
                return false;
            }
            Bounds b = new Bounds(m_Positions[0], Vector3.zero);
            foreach (Vector3 p in m_Positions)
            {
                b.Encapsulate(p);
            }
            if (useWorldSpace && transform != null)
            {
                b = TransformBounds(b, transform.worldToLocalMatrix);
            }
            local = b;
            return true;
        }
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;
    }

    public class LODGroup : Component
    {
        private LOD[] m_Lods = new LOD[0];
        private int m_ForcedLod = -1;

        public bool enabled { get; set; } = true;

        public float size { get; set; } = 1f;

        public int lodCount
        {
            get { return m_Lods.Length; }
        }

        public LOD[] GetLODs()
        {
            LOD[] copy = new LOD[m_Lods.Length];
            for (int i = 0; i < copy.Length; i++)
            {
                copy[i] = m_Lods[i];
                copy[i].renderers = m_Lods[i].renderers == null ? new Renderer[0] : (Renderer[])m_Lods[i].renderers.Clone();
            }
            return copy;
        }

        public void SetLODs(LOD[] lods)
        {
            if (lods == null)
            {
                m_Lods = new LOD[0];
                return;
            }
            LOD[] copy = new LOD[lods.Length];
            for (int i = 0; i < copy.Length; i++)
            {
                copy[i] = lods[i];
                copy[i].renderers = lods[i].renderers == null ? new Renderer[0] : (Renderer[])lods[i].renderers.Clone();
            }
            m_Lods = copy;
        }

        // A negative index lets the group choose again.
        public void ForceLOD(int index)
        {
            // The forced index is only stored; no renderer in any LOD is switched on or off,
            // whereas Unity shows the forced level.
            m_ForcedLod = index;
        }

        // Size and reference point from the world bounds of every renderer in the group, in local space.
        public void RecalculateBounds()
        {
            bool any = false;
            Bounds world = new Bounds();
            foreach (LOD lod in m_Lods)
            {
                if (lod.renderers == null)
                {
                    continue;
                }
                foreach (Renderer r in lod.renderers)
                {
                    if (r == null)
                    {
                        continue;
                    }
                    if (!any)
                    {
                        world = r.bounds;
                        any = true;
                    }
                    else
                    {
                        world.Encapsulate(r.bounds);
                    }
                }
            }
            if (!any)
            {
                return;
            }
            Transform t = transform;
            Vector3 s = world.size;
            Vector3 scale = t == null ? Vector3.one : t.lossyScale;
            float largestScale = Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            float largest = Math.Max(s.x, Math.Max(s.y, s.z));
            size = largestScale > 0f ? largest / largestScale : largest;
        }

        internal override void ResetClonedState()
        {
            m_Lods = GetLODs();
        }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }

        public float orthographicSize { get; set; } = 10f;
    }

    // Nothing is drawn, so there is nothing to batch.
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot)
        {
        }
    }
}
