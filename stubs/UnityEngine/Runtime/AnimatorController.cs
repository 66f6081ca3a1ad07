// Stand-in for Unity's UnityEngine.RuntimeAnimatorController and AnimatorOverrideController (host engine API): plain state, nothing is simulated. Own code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A controller asset. Unity builds its layers, states and parameters in the editor; the stand-in
    /// starts with one layer ("Base Layer") and lets the host or a test describe the rest with
    /// AddLayer/AddState/AddParameter/AddClip. A controller loaded from a bundle is a blank placeholder.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        internal sealed class StateDef
        {
            public int Layer;
            public string Name;
            internal int ShortHash;
            internal int FullHash;
            internal AnimationClip Clip;
            internal string Tag;
            public float Speed = 1f;
        }

        private List<AnimationClip> m_Clips = new List<AnimationClip>();
        private List<AnimatorControllerParameter> m_Parameters = new List<AnimatorControllerParameter>();
        private List<string> m_Layers = new List<string> { "Base Layer" };
        private List<StateDef> m_States = new List<StateDef>();
        private int m_OwnerId;

        public RuntimeAnimatorController()
        {
            m_OwnerId = GetInstanceID();
        }

        /// <summary>Every clip the controller uses (for an override controller, with its overrides applied).</summary>
        public virtual AnimationClip[] animationClips
        {
            get { return m_Clips.ToArray(); }
        }

        // Instantiate makes a shallow copy; the copy takes its own lists on its first change.
        private void Own()
        {
            if (m_OwnerId == GetInstanceID())
            {
                return;
            }
            m_Clips = new List<AnimationClip>(m_Clips);
            m_Parameters = new List<AnimatorControllerParameter>(m_Parameters);
            m_Layers = new List<string>(m_Layers);
            m_States = new List<StateDef>(m_States);
            m_OwnerId = GetInstanceID();
        }

        /// <summary>Stand-in set-up: declares a parameter.</summary>
        public void AddParameter(AnimatorControllerParameter parameter)
        {
            RuntimeAnimatorController def = Definition;
            if (def == null || parameter == null)
            {
                return;
            }
            def.Own();
            def.m_Parameters.Add(parameter);
        }

        /// <summary>Stand-in set-up: declares a parameter of the given name and type with default values.</summary>
        public void AddParameter(string name, AnimatorControllerParameterType type)
        {
            AddParameter(new AnimatorControllerParameter { name = name, type = type });
        }

        /// <summary>Stand-in set-up: adds a state to a layer. The first state of a layer is its default state.</summary>
        public void AddState(string name, AnimationClip clip, int layer = 0, string tag = null, float speed = 1f)
        {
            RuntimeAnimatorController def = Definition;
            if (def == null || layer < 0 || layer >= def.m_Layers.Count)
            {
                return;
            }
            def.Own();
            StateDef s = new StateDef();
            s.Layer = layer;
            s.Name = name;
            s.ShortHash = Animator.StringToHash(name);
            s.FullHash = Animator.StringToHash(def.m_Layers[layer] + "." + name);
            s.Clip = clip;
            s.Tag = tag;
            s.Speed = speed;
            def.m_States.Add(s);
            if (clip != null && !def.m_Clips.Contains(clip))
            {
                def.m_Clips.Add(clip);
            }
        }

        /// <summary>The controller that holds the layers, states and parameters (the base one for an override controller).</summary>
        internal virtual RuntimeAnimatorController Definition
        {
            get { return this; }
        }

        /// <summary>The clip played in place of the given one (an override controller's override, else the clip).</summary>
        internal virtual AnimationClip ResolveClip(AnimationClip original)
        {
            return original;
        }

        internal List<AnimationClip> BaseClips
        {
            get { return m_Clips; }
        }

        internal List<AnimatorControllerParameter> Parameters
        {
            get { return m_Parameters; }
        }

        internal List<string> Layers
        {
            get { return m_Layers; }
        }

        internal StateDef FindState(int layer, int hash)
        {
            foreach (StateDef s in m_States)
            {
                if (s.Layer == layer && (s.ShortHash == hash || s.FullHash == hash))
                {
                    return s;
                }
            }
            return null;
        }

        internal StateDef DefaultState(int layer)
        {
            foreach (StateDef s in m_States)
            {
                if (s.Layer == layer)
                {
                    return s;
                }
            }
            return null;
        }

        internal int FindLayerOfState(int hash)
        {
            foreach (StateDef s in m_States)
            {
                if (s.ShortHash == hash || s.FullHash == hash)
                {
                    return s.Layer;
                }
            }
            return -1;
        }

        internal AnimationClip FindClip(string clipName)
        {
            foreach (AnimationClip c in m_Clips)
            {
                if (c != null && c.name == clipName)
                {
                    return c;
                }
            }
            return null;
        }
    }

    /// <summary>A controller that plays another controller's states with some clips replaced.</summary>
    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private RuntimeAnimatorController m_Controller;
        private Dictionary<string, AnimationClip> m_Overrides = new Dictionary<string, AnimationClip>();
        private int m_OverridesOwnerId;

        public AnimatorOverrideController()
        {
            m_OverridesOwnerId = GetInstanceID();
        }

        public AnimatorOverrideController(RuntimeAnimatorController controller) : this()
        {
            m_Controller = controller;
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        /// <summary>The override for the original clip of this name, or the original clip when there is none.</summary>
        public AnimationClip this[string name]
        {
            get
            {
                AnimationClip clip;
                if (name != null && m_Overrides.TryGetValue(name, out clip) && clip != null)
                {
                    return clip;
                }
                RuntimeAnimatorController def = Definition;
                return def == null || name == null ? null : def.FindClip(name);
            }
            set
            {
                if (name == null)
                {
                    return;
                }
                OwnOverrides();
                if (value == null)
                {
                    m_Overrides.Remove(name);
                }
                else
                {
                    m_Overrides[name] = value;
                }
            }
        }

        public override AnimationClip[] animationClips
        {
            get
            {
                RuntimeAnimatorController def = Definition;
                if (def == null)
                {
                    return new AnimationClip[0];
                }
                List<AnimationClip> result = new List<AnimationClip>();
                foreach (AnimationClip c in def.BaseClips)
                {
                    result.Add(ResolveClip(c));
                }
                return result.ToArray();
            }
        }

        /// <summary>Fills the list with (original clip, override or null) for each original clip.</summary>
        public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            if (overrides == null)
            {
                throw new ArgumentNullException("overrides");
            }
            overrides.Clear();
            RuntimeAnimatorController def = Definition;
            if (def == null)
            {
                return;
            }
            foreach (AnimationClip c in def.BaseClips)
            {
                AnimationClip o = null;
                if (c != null)
                {
                    m_Overrides.TryGetValue(c.name, out o);
                }
                overrides.Add(new KeyValuePair<AnimationClip, AnimationClip>(c, o));
            }
        }

        /// <summary>Sets the override of each original clip in the list (a null value clears it).</summary>
        public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            if (overrides == null)
            {
                throw new ArgumentNullException("overrides");
            }
            foreach (KeyValuePair<AnimationClip, AnimationClip> pair in overrides)
            {
                if (pair.Key != null)
                {
                    this[pair.Key.name] = pair.Value;
                }
            }
        }

        // Instantiate makes a shallow copy; the copy takes its own table on its first change.
        private void OwnOverrides()
        {
            if (m_OverridesOwnerId != GetInstanceID())
            {
                m_Overrides = new Dictionary<string, AnimationClip>(m_Overrides);
                m_OverridesOwnerId = GetInstanceID();
            }
        }

        internal override RuntimeAnimatorController Definition
        {
            get { return m_Controller == null ? null : m_Controller.Definition; }
        }

        internal override AnimationClip ResolveClip(AnimationClip original)
        {
            if (original == null)
            {
                return null;
            }
            AnimationClip o;
            if (m_Overrides.TryGetValue(original.name, out o) && o != null)
            {
                return o;
            }
            return m_Controller == null ? original : m_Controller.ResolveClip(original);
        }
    }
}
