// Stand-in for LightProjector of the "Fast Shadow Receiver" package (FastShadowReceiver namespace): the projection settings are stored, nothing is projected. Own code.
using UnityEngine;

namespace FastShadowReceiver
{
    public class LightProjector : MonoBehaviour
    {
        public Transform m_target;
        public Bounds m_targetBounds;
        public float m_nearClipPlane;
        public float m_farClipPlane;
    }
}
