using UnityEngine;
using TerrainX;

/// <summary>
/// The god-ray pass on the main camera. LightFaceEffect switches it on for High and Wonderful and
/// sets the tier; the weather machine switches it off while it runs. The pass hands the frame on
/// and publishes its strength for the sky shaders (full at High, none below).
/// </summary>
public class GRLightCamera : MonoBehaviour
{
    public static TerrainXQualityLevel Quality = TerrainXQualityLevel.Low;

    public float mIntensity = 1.0f;

    void OnEnable()
    {
        Shader.SetGlobalFloat("_GodRayIntensity", Quality >= TerrainXQualityLevel.High ? mIntensity : 0f);
    }

    void OnDisable()
    {
        Shader.SetGlobalFloat("_GodRayIntensity", 0f);
    }

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination);
    }
}
