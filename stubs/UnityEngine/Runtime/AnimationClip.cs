// Stand-in for Unity's UnityEngine.AnimationClip and AnimationEvent (host engine API): plain state, nothing is simulated. Own code.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time { get; set; }

        public string functionName { get; set; } = string.Empty;

        public string stringParameter { get; set; } = string.Empty;

        public float floatParameter { get; set; }

        public int intParameter { get; set; }

        public Object objectReferenceParameter { get; set; }

        public bool isFiredByLegacy { get; internal set; }

        public bool isFiredByAnimator { get; internal set; }
    }

    /// <summary>
    /// A clip holds no curves. Its length is settable here (Unity computes it from the curves), so the host or a
    /// test can give a placeholder clip a length; a clip loaded from a bundle has length 0.
    /// </summary>
    public class AnimationClip : Object
    {
        private List<AnimationEvent> m_Events = new List<AnimationEvent>();

        public AnimationClip()
        {
        }

        public float length { get; set; }

        public float frameRate { get; set; } = 60f;

        public WrapMode wrapMode { get; set; }

        public bool legacy { get; set; }

        public bool empty
        {
            get { return length <= 0f; }
        }

        public bool humanMotion
        {
            get { return false; }
        }

        /// <summary>True for clips whose wrap mode loops (Loop or PingPong).</summary>
        public bool isLooping
        {
            get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; }
        }

        public Bounds localBounds { get; set; }

        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
            set { m_Events = value == null ? new List<AnimationEvent>() : new List<AnimationEvent>(value); }
        }

        public void AddEvent(AnimationEvent evt)
        {
            if (evt != null)
            {
                m_Events = new List<AnimationEvent>(m_Events);
                m_Events.Add(evt);
                m_Events.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        /// <summary>Posing the object at a time: no curves are held, so nothing changes.</summary>
        public void SampleAnimation(GameObject go, float time)
        {
        }

        public void EnsureQuaternionContinuity()
        {
        }

        public void ClearCurves()
        {
        }
    }
}
