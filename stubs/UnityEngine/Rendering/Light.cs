// Stand-in for Unity's UnityEngine.Light (host engine API): plain state, nothing is lit. Own code.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Light()
        {
        }

        public LightType type { get; set; } = LightType.Point;

        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public float intensity { get; set; } = 1f;

        public float bounceIntensity { get; set; } = 1f;

        public float range { get; set; } = 10f;

        public float spotAngle { get; set; } = 30f;

        public LightShadows shadows { get; set; } = LightShadows.None;

        public float shadowStrength { get; set; } = 1f;

        public float shadowBias { get; set; } = 0.05f;

        public float shadowNormalBias { get; set; } = 0.4f;

        public float shadowNearPlane { get; set; } = 0.2f;

        public LightShadowResolution shadowResolution { get; set; } = LightShadowResolution.FromQualitySettings;

        public int cullingMask { get; set; } = -1;

        public Texture cookie { get; set; }

        public float cookieSize { get; set; } = 10f;
    }
}
