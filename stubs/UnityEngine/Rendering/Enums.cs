// Stand-in for Unity's rendering enums in UnityEngine and UnityEngine.Rendering (host engine API): plain values, nothing is drawn. Own code.
using System;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Color = 2,
        SolidColor = 2
    }

    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2
    }

    public enum RenderingPath
    {
        UsePlayerSettings = -1
    }

    public enum LightType
    {
        Point = 2
    }

    public enum LightShadows
    {
        None = 0,
        Hard = 1,
        Soft = 2
    }

    public enum LightShadowResolution
    {
        FromQualitySettings = -1
    }

    public enum TextureFormat
    {
        RGBA32 = 4,
        ARGB32 = 5
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }

    public enum FilterMode
    {
        Bilinear = 1
    }

    public enum RenderTextureFormat
    {
        ARGB4444 = 5,
        Default = 7
    }

    public enum RenderTextureReadWrite
    {
        Default = 0,
        sRGB = 2
    }

    public enum FogMode
    {
        ExponentialSquared = 3
    }

    public enum ShadowResolution
    {
        Low = 0,
        Medium = 1,
        High = 2
    }

    public enum ShadowProjection
    {
        CloseFit = 0,
        StableFit = 1
    }

    public enum ShadowQuality
    {
        All = 2
    }

    public enum BlendWeights
    {
        TwoBones = 2,
        FourBones = 4
    }

    public enum AnisotropicFiltering
    {
        Enable = 1
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3
    }

    public enum LODFadeMode
    {
    }

    public enum ParticleSystemScalingMode
    {
        Local = 1
    }

    public enum ParticleSystemSimulationSpace
    {
        Local = 0
    }

    public enum ParticleSystemRenderMode
    {
        Billboard = 0
    }

    public enum SkinQuality
    {
        Auto = 0
    }

    public static class SleepTimeout
    {
        public const int SystemSetting = -2;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1
    }

    public enum RenderQueue
    {
        Geometry = 2000,
        Transparent = 3000
    }

    public enum AmbientMode
    {
        Skybox = 0
    }

    public enum DefaultReflectionMode
    {
        Skybox = 0
    }

    public enum GraphicsDeviceType
    {
        Null = 4
    }
}
