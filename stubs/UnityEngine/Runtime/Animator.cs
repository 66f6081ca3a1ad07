// Stand-in for Unity's UnityEngine.Animator and its value types (host engine API): plain state, nothing is simulated. Own code.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Bool parameter type is absent from this stub.
    /// </summary>
    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Trigger = 9
    }

    /// <summary>
    /// CullCompletely, which Unity defines, is absent from this stub.
    /// </summary>
    public enum AnimatorCullingMode
    {
        AlwaysAnimate = 0,
        CullUpdateTransforms = 1
    }

    /// <summary>
    /// UnscaledTime, which Unity defines, is absent from this stub.
    /// </summary>
    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1
    }

    public class AnimatorControllerParameter
    {
        private string m_Name = string.Empty;

        public string name
        {
            get { return m_Name; }
            set
            {
                m_Name = value ?? string.Empty;
                nameHash = Animator.StringToHash(m_Name);
            }
        }

        public int nameHash { get; private set; }

        public AnimatorControllerParameterType type { get; set; } = AnimatorControllerParameterType.Float;

        internal float defaultFloat { get; set; }

        internal int defaultInt { get; set; }

        internal bool defaultBool { get; set; }

        internal AnimatorControllerParameter Copy()
        {
            return (AnimatorControllerParameter)MemberwiseClone();
        }

        public override bool Equals(object o)
        {
            AnimatorControllerParameter other = o as AnimatorControllerParameter;
            return other != null && m_Name == other.m_Name && type == other.type && defaultFloat == other.defaultFloat && defaultInt == other.defaultInt && defaultBool == other.defaultBool;
        }

        public override int GetHashCode()
        {
            return m_Name.GetHashCode();
        }
    }

    public struct AnimatorStateInfo
    {
        private int m_FullPath;
        private int m_Name;
        private float m_NormalizedTime;
        private float m_Length;
        private float m_Speed;
        private int m_Tag;
        private bool m_Loop;

        internal AnimatorStateInfo(int fullPath, int shortName, float normalizedTime, float length, float speed, int tag, bool loop)
        {
            m_FullPath = fullPath;
            m_Name = shortName;
            m_NormalizedTime = normalizedTime;
            m_Length = length;
            m_Speed = speed;
            m_Tag = tag;
            m_Loop = loop;
        }

        public int fullPathHash
        {
            get { return m_FullPath; }
        }

        public int shortNameHash
        {
            get { return m_Name; }
        }

        public float normalizedTime
        {
            get { return m_NormalizedTime; }
        }

        /// <summary>True when the name (short or "Layer.State") is this state's.</summary>
        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == m_FullPath || hash == m_Name;
        }
    }

    public struct AnimatorClipInfo
    {
        private AnimationClip m_Clip;
        private float m_Weight;

        public AnimationClip clip
        {
            get { return m_Clip; }
        }

        public float weight
        {
            get { return m_Weight; }
        }
    }

    /// <summary>
    /// Stores parameters and the state played on each layer. Play/CrossFade switch the layer's state at
    /// once (there are no transitions); Update(dt) advances the state's normalized time over its clip's length.
    /// </summary>
    public class Animator : Behaviour
    {
        private sealed class LayerState
        {
            public string Name;
            internal int ShortHash;
            internal int FullHash;
            internal float NormalizedTime;
            public float Weight;
            internal RuntimeAnimatorController.StateDef Def;
        }

        private static readonly Dictionary<int, string> s_HashNames = new Dictionary<int, string>();
        private static readonly uint[] s_Crc = MakeCrcTable();

        private RuntimeAnimatorController m_Controller;
        private Dictionary<int, object> m_Values = new Dictionary<int, object>();
        private List<LayerState> m_Layers = new List<LayerState>();

        public float speed { get; set; } = 1f;

        public AnimatorCullingMode cullingMode { get; set; }

        public AnimatorUpdateMode updateMode { get; set; }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                if (ReferenceEquals(m_Controller, value))
                {
                    return;
                }
                m_Controller = value;
                Rebind();
            }
        }

        private RuntimeAnimatorController Def
        {
            get { return m_Controller == null ? null : m_Controller.Definition; }
        }

        public int layerCount
        {
            get
            {
                RuntimeAnimatorController def = Def;
                return def == null ? 0 : def.Layers.Count;
            }
        }

        public AnimatorControllerParameter[] parameters
        {
            get
            {
                RuntimeAnimatorController def = Def;
                if (def == null)
                {
                    return new AnimatorControllerParameter[0];
                }
                return def.Parameters.ConvertAll(p => p.Copy()).ToArray();
            }
        }

        /// <summary>The CRC-32 of the UTF-8 name, as an int. The same name always gives the same hash.</summary>
        public static int StringToHash(string name)
        {
            if (name == null)
            {
                name = string.Empty;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name))
            {
                crc = s_Crc[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            int hash = (int)(crc ^ 0xFFFFFFFFu);
            lock (s_HashNames)
            {
                if (!s_HashNames.ContainsKey(hash))
                {
                    s_HashNames[hash] = name;
                }
            }
            return hash;
        }

        private static uint[] MakeCrcTable()
        {
            uint[] table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint c = i;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[i] = c;
            }
            return table;
        }

        private static string NameOfHash(int hash)
        {
            lock (s_HashNames)
            {
                string name;
                return s_HashNames.TryGetValue(hash, out name) ? name : null;
            }
        }

        // ---- parameters ----

        private object Value(int id)
        {
            object v;
            if (m_Values.TryGetValue(id, out v))
            {
                return v;
            }
            RuntimeAnimatorController def = Def;
            if (def != null)
            {
                foreach (AnimatorControllerParameter p in def.Parameters)
                {
                    if (p.nameHash == id)
                    {
                        switch (p.type)
                        {
                            case AnimatorControllerParameterType.Float:
                                return p.defaultFloat;
                            case AnimatorControllerParameterType.Int:
                                return p.defaultInt;
                            default:
                                return p.defaultBool;
                        }
                    }
                }
            }
            return null;
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(StringToHash(name), value);
        }

        /// <summary>
        /// An id the controller does not declare is stored anyway. Unity instead logs that the
        /// parameter does not exist and ignores the call. SetInteger and SetBool behave the same
        /// way here.
        /// </summary>
        public void SetFloat(int id, float value)
        {
            m_Values[id] = value;
        }

        public void SetInteger(string name, int value)
        {
            SetInteger(StringToHash(name), value);
        }

        public void SetInteger(int id, int value)
        {
            m_Values[id] = value;
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void SetBool(int id, bool value)
        {
            m_Values[id] = value;
        }

        public bool GetBool(string name)
        {
            return GetBool(StringToHash(name));
        }

        public bool GetBool(int id)
        {
            object v = Value(id);
            return v is bool && (bool)v;
        }

        /// <summary>
        /// No transition ever consumes the trigger here, as one would in Unity, so it stays true
        /// until Rebind clears the values.
        /// </summary>
        public void SetTrigger(int id)
        {
            m_Values[id] = true;
        }

        // ---- layers ----

        private LayerState Layer(int layer)
        {
            int count = layerCount;
            if (layer < 0 || layer >= count)
            {
                return null;
            }
            while (m_Layers.Count < count)
            {
                LayerState ls = new LayerState();
                ls.Weight = m_Layers.Count == 0 ? 1f : 0f;
                SetDefaultState(m_Layers.Count, ls);
                m_Layers.Add(ls);
            }
            return m_Layers[layer];
        }

        private void SetDefaultState(int layer, LayerState ls)
        {
            RuntimeAnimatorController def = Def;
            RuntimeAnimatorController.StateDef s = def == null ? null : def.DefaultState(layer);
            ls.Def = s;
            ls.Name = s == null ? null : s.Name;
            ls.ShortHash = s == null ? 0 : s.ShortHash;
            ls.FullHash = s == null ? 0 : s.FullHash;
            ls.NormalizedTime = 0f;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            LayerState ls = Layer(layerIndex);
            if (ls != null)
            {
                ls.Weight = weight;
            }
        }

        // ---- states ----

        public void Play(string stateName)
        {
            Play(stateName, -1, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer)
        {
            Play(stateName, layer, float.NegativeInfinity);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            Enter(stateName, StringToHash(stateName), layer, normalizedTime, false);
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            Enter(null, stateNameHash, layer, normalizedTime, false);
        }

        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity)
        {
            Enter(stateName, StringToHash(stateName), layer, fixedTime, true);
        }

        /// <summary>
        /// normalizedTransitionDuration is ignored. The layer switches state at once, whereas Unity
        /// blends over the transition.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity)
        {
            Enter(stateName, StringToHash(stateName), layer, normalizedTimeOffset, false);
        }

        /// <summary>
        /// fixedTransitionDuration is ignored as well. There is no blend, only an immediate switch.
        /// </summary>
        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f)
        {
            Enter(stateName, StringToHash(stateName), layer, fixedTimeOffset, true);
        }

        private void Enter(string name, int hash, int layer, float time, bool fixedTime)
        {
            RuntimeAnimatorController def = Def;
            if (def == null)
            {
                return;
            }
            if (layer < 0)
            {
                layer = Math.Max(0, def.FindLayerOfState(hash));
            }
            LayerState ls = Layer(layer);
            if (ls == null)
            {
                Debug.LogWarning("Animator.Play: layer " + layer + " does not exist.");
                return;
            }
            if (name == null)
            {
                name = NameOfHash(hash);
            }
            // A hash that names no state in the controller still becomes the layer's state here,
            // keeping the given name or the bare hash. Unity instead warns that the state could
            // not be found and leaves the layer where it was.
            RuntimeAnimatorController.StateDef s = def.FindState(layer, hash);
            string layerName = def.Layers[layer];
            ls.Def = s;
            if (s != null)
            {
                ls.Name = s.Name;
                ls.ShortHash = s.ShortHash;
                ls.FullHash = s.FullHash;
            }
            else if (name != null)
            {
                string shortName = name;
                if (name.StartsWith(layerName + ".", StringComparison.Ordinal))
                {
                    shortName = name.Substring(layerName.Length + 1);
                }
                ls.Name = shortName;
                ls.ShortHash = StringToHash(shortName);
                ls.FullHash = StringToHash(layerName + "." + shortName);
            }
            else
            {
                ls.Name = null;
                ls.ShortHash = hash;
                ls.FullHash = hash;
            }
            if (float.IsNegativeInfinity(time) || float.IsNaN(time))
            {
                time = 0f;
            }
            if (fixedTime)
            {
                float length = StateLength(ls);
                time = length > 0f ? time / length : 0f;
            }
            ls.NormalizedTime = time;
        }

        private AnimationClip StateClip(LayerState ls)
        {
            AnimationClip clip = null;
            if (ls.Def != null)
            {
                clip = ls.Def.Clip;
            }
            else if (ls.Name != null)
            {
                RuntimeAnimatorController def = Def;
                clip = def == null ? null : def.FindClip(ls.Name);
            }
            return clip == null || m_Controller == null ? clip : m_Controller.ResolveClip(clip);
        }

        private float StateLength(LayerState ls)
        {
            AnimationClip clip = StateClip(ls);
            return clip == null ? 0f : clip.length;
        }

        /// <summary>Advances each layer's normalized time by deltaTime * speed over the state's clip length (when known).</summary>
        public void Update(float deltaTime)
        {
            // Only normalized time moves here. No pose is evaluated and no transition fires,
            // unlike Unity's Animator.Update.
            int count = layerCount;
            for (int i = 0; i < count; i++)
            {
                LayerState ls = Layer(i);
                float length = StateLength(ls);
                if (length > 0f)
                {
                    float stateSpeed = ls.Def == null ? 1f : ls.Def.Speed;
                    ls.NormalizedTime += deltaTime * speed * stateSpeed / length;
                }
            }
        }

        internal void Rebind()
        {
            m_Values.Clear();
            m_Layers.Clear();
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            LayerState ls = Layer(layerIndex);
            if (ls == null)
            {
                return default(AnimatorStateInfo);
            }
            AnimationClip clip = StateClip(ls);
            float stateSpeed = ls.Def == null ? 1f : ls.Def.Speed;
            int tag = StringToHash(ls.Def == null || ls.Def.Tag == null ? string.Empty : ls.Def.Tag);
            return new AnimatorStateInfo(ls.FullHash, ls.ShortHash, ls.NormalizedTime, clip == null ? 0f : clip.length, stateSpeed, tag, clip != null && clip.isLooping);
        }

        internal override void ResetClonedState()
        {
            m_Values = new Dictionary<int, object>(m_Values);
            List<LayerState> layers = new List<LayerState>();
            foreach (LayerState ls in m_Layers)
            {
                LayerState copy = new LayerState();
                copy.Name = ls.Name;
                copy.ShortHash = ls.ShortHash;
                copy.FullHash = ls.FullHash;
                copy.NormalizedTime = ls.NormalizedTime;
                copy.Weight = ls.Weight;
                copy.Def = ls.Def;
                layers.Add(copy);
            }
            m_Layers = layers;
        }
    }
}
