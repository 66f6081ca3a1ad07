// Stand-in for Unity's UnityEngine.Light (host engine API): plain state, nothing is lit. Own code.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public LightShadows shadows { get; set; } = LightShadows.None;

        public float shadowStrength { get; set; } = 1f;

        public float shadowBias { get; set; } = 0.05f;

        public float shadowNormalBias { get; set; } = 0.4f;

        public float shadowNearPlane { get; set; } = 0.2f;

        public LightShadowResolution shadowResolution { get; set; } = LightShadowResolution.FromQualitySettings;
    }
}
