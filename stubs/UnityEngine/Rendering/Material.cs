// Stand-in for Unity's UnityEngine.Material, MaterialPropertyBlock, Shader and ShaderVariantCollection (host engine API): properties are stored and read back, nothing is drawn. Own code.
using System.Collections.Generic;

namespace UnityEngine
{
    // The named values of a material, a property block or the global shader state, keyed by Shader.PropertyToID.
    internal sealed class ShaderProperties
    {
        internal readonly Dictionary<int, float> Floats = new Dictionary<int, float>();
        internal readonly Dictionary<int, Vector4> Vectors = new Dictionary<int, Vector4>();
        internal readonly Dictionary<int, Texture> Textures = new Dictionary<int, Texture>();
        internal readonly Dictionary<int, Matrix4x4> Matrices = new Dictionary<int, Matrix4x4>();
        internal readonly Dictionary<int, Vector4> TextureST = new Dictionary<int, Vector4>();
        internal readonly HashSet<string> Keywords = new HashSet<string>();

        internal ShaderProperties Clone()
        {
            ShaderProperties copy = new ShaderProperties();
            copy.CopyFrom(this);
            return copy;
        }

        internal void CopyFrom(ShaderProperties other)
        {
            foreach (KeyValuePair<int, float> kv in other.Floats)
            {
                Floats[kv.Key] = kv.Value;
            }
            foreach (KeyValuePair<int, Vector4> kv in other.Vectors)
            {
                Vectors[kv.Key] = kv.Value;
            }
            foreach (KeyValuePair<int, Texture> kv in other.Textures)
            {
                Textures[kv.Key] = kv.Value;
            }
            foreach (KeyValuePair<int, Matrix4x4> kv in other.Matrices)
            {
                Matrices[kv.Key] = kv.Value;
            }
            foreach (KeyValuePair<int, Vector4> kv in other.TextureST)
            {
                TextureST[kv.Key] = kv.Value;
            }
            Keywords.UnionWith(other.Keywords);
        }

        internal bool Has(int id)
        {
            return Floats.ContainsKey(id) || Vectors.ContainsKey(id) || Textures.ContainsKey(id) || Matrices.ContainsKey(id) || TextureST.ContainsKey(id);
        }

        internal float GetFloat(int id)
        {
            float v;
            return Floats.TryGetValue(id, out v) ? v : 0f;
        }

        internal Vector4 GetVector(int id, Vector4 fallback)
        {
            Vector4 v;
            return Vectors.TryGetValue(id, out v) ? v : fallback;
        }

        internal Texture GetTexture(int id)
        {
            Texture t;
            return Textures.TryGetValue(id, out t) ? t : null;
        }

        internal Vector4 GetTextureST(int id)
        {
            Vector4 st;
            return TextureST.TryGetValue(id, out st) ? st : new Vector4(1f, 1f, 0f, 0f);
        }
    }

    public class Shader : Object
    {
        private static readonly object s_Lock = new object();
        private static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        private static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();
        private static readonly ShaderProperties s_Globals = new ShaderProperties();

        internal Shader()
        {
        }

        public static int globalMaximumLOD { get; set; } = int.MaxValue;

        public int renderQueue
        {
            // Every shader reports Geometry (2000) in this stub, while Unity gives the queue set
            // in the shader's own code, such as 3000 for transparent shaders.
            get { return (int)Rendering.RenderQueue.Geometry; }
        }

        // Gives the same blank shader for a name each time (missing art is a blank placeholder).
        public static Shader Find(string name)
        {
            // Unity gives null for a name that matches no shader. This stub makes a shader for any
            // name that is not null, so a misspelt name still yields a shader.
            if (name == null)
            {
                return null;
            }
            lock (s_Lock)
            {
                Shader s;
                if (!s_Found.TryGetValue(name, out s) || s == null)
                {
                    s = new Shader();
                    s.name = name;
                    s_Found[name] = s;
                }
                return s;
            }
        }

        internal static int PropertyToID(string name)
        {
            if (name == null)
            {
                name = string.Empty;
            }
            lock (s_Lock)
            {
                int id;
                if (!s_Ids.TryGetValue(name, out id))
                {
                    id = s_Ids.Count + 1;
                    s_Ids[name] = id;
                }
                return id;
            }
        }

        public static void EnableKeyword(string keyword)
        {
            s_Globals.Keywords.Add(keyword);
        }

        public static void DisableKeyword(string keyword)
        {
            s_Globals.Keywords.Remove(keyword);
        }

        public static bool IsKeywordEnabled(string keyword)
        {
            return s_Globals.Keywords.Contains(keyword);
        }

        public static void SetGlobalFloat(string name, float value)
        {
            SetGlobalFloat(PropertyToID(name), value);
        }

        public static void SetGlobalFloat(int nameID, float value)
        {
            s_Globals.Floats[nameID] = value;
        }

        public static float GetGlobalFloat(string name)
        {
            return GetGlobalFloat(PropertyToID(name));
        }

        public static float GetGlobalFloat(int nameID)
        {
            return s_Globals.GetFloat(nameID);
        }

        public static void SetGlobalColor(string name, Color value)
        {
            SetGlobalColor(PropertyToID(name), value);
        }

        public static void SetGlobalColor(int nameID, Color value)
        {
            s_Globals.Vectors[nameID] = value;
        }

        public static Color GetGlobalColor(string name)
        {
            return GetGlobalColor(PropertyToID(name));
        }

        public static Color GetGlobalColor(int nameID)
        {
            return s_Globals.GetVector(nameID, Vector4.zero);
        }

        public static void SetGlobalVector(string name, Vector4 value)
        {
            SetGlobalVector(PropertyToID(name), value);
        }

        public static void SetGlobalVector(int nameID, Vector4 value)
        {
            s_Globals.Vectors[nameID] = value;
        }

        public static void SetGlobalTexture(string name, Texture value)
        {
            SetGlobalTexture(PropertyToID(name), value);
        }

        public static void SetGlobalTexture(int nameID, Texture value)
        {
            s_Globals.Textures[nameID] = value;
        }
    }

    public class ShaderVariantCollection : Object
    {
        private bool m_WarmedUp;

        /// <summary>
        /// This count, and variantCount, stay 0 in this stub, whereas Unity counts the shaders and
        /// variants held in the collection.
        /// </summary>
        public int shaderCount
        {
            get { return 0; }
        }

        public int variantCount
        {
            get { return 0; }
        }

        /// <summary>
        /// Only a flag is set here, while Unity compiles the variants in the collection.
        /// </summary>
        public void WarmUp()
        {
            m_WarmedUp = true;
        }
    }

    public class Material : Object
    {
        private static readonly int s_ColorId = Shader.PropertyToID("_Color");
        private static readonly int s_MainTexId = Shader.PropertyToID("_MainTex");

        private ShaderProperties m_Props = new ShaderProperties();
        // Object.Instantiate clones a material member by member, so the store is copied on the clone's first write.
        private Material m_PropsOwner;
        private Shader m_Shader;
        private int m_RenderQueue = -1;

        internal Material() : this(Shader.Find("Standard"))
        {
        }

        public Material(Shader shader)
        {
            m_Shader = shader;
            m_PropsOwner = this;
            name = string.Empty;
        }

        public Material(Material source)
        {
            m_PropsOwner = this;
            if (source != null)
            {
                m_Shader = source.m_Shader;
                m_Props.CopyFrom(source.m_Props);
                m_RenderQueue = source.m_RenderQueue;
                name = source.name;
            }
        }

        private ShaderProperties Writable
        {
            get
            {
                if (!ReferenceEquals(m_PropsOwner, this))
                {
                    m_Props = m_Props.Clone();
                    m_PropsOwner = this;
                }
                return m_Props;
            }
        }

        public Shader shader
        {
            get { return m_Shader; }
            set { m_Shader = value; }
        }

        public int renderQueue
        {
            get { return m_RenderQueue >= 0 ? m_RenderQueue : (m_Shader != null ? m_Shader.renderQueue : (int)Rendering.RenderQueue.Geometry); }
            set { m_RenderQueue = value; }
        }

        public Texture mainTexture
        {
            get { return GetTexture(s_MainTexId); }
            set { SetTexture(s_MainTexId, value); }
        }

        public bool HasProperty(string name)
        {
            return HasProperty(Shader.PropertyToID(name));
        }

        public bool HasProperty(int nameID)
        {
            // Unity answers from the shader's declared properties. This stub says true for _Color
            // and _MainTex on any material, and for any id that has been set, so setting a
            // property the shader lacks still makes this true.
            return nameID == s_ColorId || nameID == s_MainTexId || m_Props.Has(nameID);
        }

        public void EnableKeyword(string keyword)
        {
            Writable.Keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword)
        {
            Writable.Keywords.Remove(keyword);
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(Shader.PropertyToID(name), value);
        }

        public void SetFloat(int nameID, float value)
        {
            Writable.Floats[nameID] = value;
        }

        public float GetFloat(string name)
        {
            return GetFloat(Shader.PropertyToID(name));
        }

        public float GetFloat(int nameID)
        {
            return m_Props.GetFloat(nameID);
        }

        public void SetInt(string name, int value)
        {
            SetFloat(Shader.PropertyToID(name), value);
        }

        public void SetColor(string name, Color value)
        {
            SetColor(Shader.PropertyToID(name), value);
        }

        public void SetColor(int nameID, Color value)
        {
            Writable.Vectors[nameID] = value;
        }

        public Color GetColor(string name)
        {
            return GetColor(Shader.PropertyToID(name));
        }

        public Color GetColor(int nameID)
        {
            return m_Props.GetVector(nameID, nameID == s_ColorId ? new Vector4(1f, 1f, 1f, 1f) : Vector4.zero);
        }

        public void SetVector(string name, Vector4 value)
        {
            SetVector(Shader.PropertyToID(name), value);
        }

        public void SetVector(int nameID, Vector4 value)
        {
            Writable.Vectors[nameID] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            SetTexture(Shader.PropertyToID(name), value);
        }

        public void SetTexture(int nameID, Texture value)
        {
            Writable.Textures[nameID] = value;
        }

        public Texture GetTexture(string name)
        {
            return GetTexture(Shader.PropertyToID(name));
        }

        public Texture GetTexture(int nameID)
        {
            return m_Props.GetTexture(nameID);
        }

        public void SetMatrix(string name, Matrix4x4 value)
        {
            SetMatrix(Shader.PropertyToID(name), value);
        }

        public void SetMatrix(int nameID, Matrix4x4 value)
        {
            Writable.Matrices[nameID] = value;
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            SetTextureOffset(Shader.PropertyToID(name), value);
        }

        public void SetTextureOffset(int nameID, Vector2 value)
        {
            Vector4 st = m_Props.GetTextureST(nameID);
            Writable.TextureST[nameID] = new Vector4(st.x, st.y, value.x, value.y);
        }

        public Vector2 GetTextureOffset(string name)
        {
            return GetTextureOffset(Shader.PropertyToID(name));
        }

        public Vector2 GetTextureOffset(int nameID)
        {
            Vector4 st = m_Props.GetTextureST(nameID);
            return new Vector2(st.z, st.w);
        }
    }
}
