using UnityEngine;

namespace MUModule.Story
{
    /// <summary>
    /// The day/night light colours at one keyframe, as LightFaceEffect holds them.
    /// </summary>
    public class FDayAndNightParam
    {
        public Color Diffuse;
        public Color Specular;
        public Color SkyColor;
        public Color SunColor;
        public Color FogColor;

        public FDayAndNightParam()
        {
            Diffuse = Specular = SkyColor = SunColor = FogColor = Color.white;
        }
    }
}
