// Stand-in for Unity's UnityEngine.AnimationClip and AnimationEvent (host engine API): plain state, nothing is simulated. Own code.

namespace UnityEngine
{
    /// <summary>
    /// A clip holds no curves. Its length is settable here (Unity computes it from the curves), so the host or a
    /// test can give a placeholder clip a length; a clip loaded from a bundle has length 0.
    /// </summary>
    public class AnimationClip : Object
    {
        public AnimationClip()
        {
        }

        public float length { get; set; }

        public WrapMode wrapMode { get; set; }

        /// <summary>True for clips whose wrap mode loops (Loop or PingPong).</summary>
        public bool isLooping
        {
            get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; }
        }

        /// <summary>Posing the object at a time: no curves are held, so nothing changes.</summary>
        public void SampleAnimation(GameObject go, float time)
        {
        }
    }
}
