// Stand-in for Unity's rendering enums in UnityEngine and UnityEngine.Rendering (host engine API): plain values, nothing is drawn. Own code.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Skybox is 0 and SolidColor is 1 in this stub, unlike Unity, where they are 1 and 2.
    /// </summary>
    public enum CameraClearFlags
    {
        Skybox,
        SolidColor
    }

    [Flags]
    public enum DepthTextureMode
    {
        None = 0,
        Depth = 1,
        DepthNormals = 2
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
        Default = 0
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

    public enum BlendWeights
    {
        TwoBones = 2,
        FourBones = 4
    }

    public enum ScreenOrientation
    {
        LandscapeLeft = 3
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
}
