// Stand-in for Unity Standard Assets' image effect UnityStandardAssets.ImageEffects.DepthOfField, in the project's
// modified form (FocalTransform, IsNearBlur, IsAutoComputeTarget, IsUiDOF, ReLoadUI): fields only, nothing is drawn. Own code.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class DepthOfField : MonoBehaviour
    {
        public enum BlurSampleCount
        {
            Low = 0,
            High = 2
        }

        public float focalLength = 10.0f;
        public float focalSize = 0.05f;
        public float aperture = 0.5f;
        public float maxBlurSize = 2.0f;
        public Transform focalTransform;
        public bool nearBlur;
        public BlurSampleCount blurSampleCount = BlurSampleCount.High;
        public Shader dofHdrShader;
        public Shader dx11BokehShader;

        public Transform FocalTransform
        {
            get { return focalTransform; }
            set { focalTransform = value; }
        }

        public bool IsNearBlur { get; set; }

        public bool IsAutoComputeTarget { get; set; }

        public bool IsUiDOF { get; set; }

        /// <summary>Re-reads the UI layer to keep in focus; nothing is drawn here.</summary>
        public void ReLoadUI()
        {
        }
    }
}
