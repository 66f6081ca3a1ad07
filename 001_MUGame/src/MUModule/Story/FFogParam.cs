using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// The scene fog at one keyframe, as LightFaceEffect holds it.
    /// </summary>
    public class FFogParam
    {
        public Color FogColor;
        public float FogIntensity;
        public float FogStart;
        public float FogEnd;
        public float FogYStart;
        public float FogFadeStart;
        public float FogFadeEnd;

        public FFogParam()
        {
            FogColor = Color.white;
        }
    }
}
