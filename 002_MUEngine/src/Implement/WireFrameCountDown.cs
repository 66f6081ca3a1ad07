using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Fades the face wireframe overlay: _IsLight goes from 1 to 0 over CountDownTime seconds, then
    /// the component removes itself.
    /// </summary>
    public class WireFrameCountDown : MonoBehaviour
    {
        public Material mat;
        public float CountDownTime = 2.0f;

        private float mLeftTime = -1.0f;

        void Update()
        {
            if (mLeftTime < 0.0f)
            {
                mLeftTime = CountDownTime;
            }

            mLeftTime -= Time.deltaTime;
            if (mat != null)
            {
                mat.SetFloat("_IsLight", Mathf.Clamp01(mLeftTime / CountDownTime));
            }

            if (mLeftTime <= 0.0f)
            {
                Destroy(this);
            }
        }
    }
}
