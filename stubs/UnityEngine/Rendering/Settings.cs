// Stand-in for Unity's UnityEngine.Screen, Resolution, SystemInfo, QualitySettings and RenderSettings (host engine API): plain state, nothing is drawn. Own code.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }

        public int height { get; set; }

        public int refreshRate { get; set; }

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    public static class Screen
    {
        private static int s_Width = 1280;
        private static int s_Height = 720;
        private static bool s_FullScreen = true;
        private static ScreenOrientation s_Orientation = ScreenOrientation.LandscapeLeft;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static float dpi
        {
            get { return 96f; }
        }

        public static float brightness { get; set; } = 1f;

        public static bool fullScreen
        {
            get { return s_FullScreen; }
            set { s_FullScreen = value; }
        }

        public static ScreenOrientation orientation
        {
            get { return s_Orientation; }
            set { s_Orientation = value; }
        }

        public static bool autorotateToPortrait { get; set; }

        public static bool autorotateToPortraitUpsideDown { get; set; }

        public static bool autorotateToLandscapeLeft { get; set; } = true;

        public static bool autorotateToLandscapeRight { get; set; } = true;

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        public static Resolution currentResolution
        {
            get { return new Resolution { width = s_Width, height = s_Height, refreshRate = 60 }; }
        }

        public static Resolution[] resolutions
        {
            get { return new Resolution[] { currentResolution }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            SetResolution(width, height, fullscreen, 0);
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            if (width > 0 && height > 0)
            {
                s_Width = width;
                s_Height = height;
            }
            s_FullScreen = fullscreen;
        }
    }

    public static class SystemInfo
    {
        private static string s_DeviceId;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_DeviceId == null)
                {
                    string seed = null;
                    try
                    {
                        if (File.Exists("/etc/machine-id"))
                        {
                            seed = File.ReadAllText("/etc/machine-id").Trim();
                        }
                    }
                    catch (IOException)
                    {
                        seed = null;
                    }
                    catch (UnauthorizedAccessException)
                    {
                        seed = null;
                    }
                    if (string.IsNullOrEmpty(seed))
                    {
                        seed = Environment.MachineName;
                    }
                    byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(seed));
                    s_DeviceId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return s_DeviceId;
            }
        }

        public static string deviceModel
        {
            get { return "PC"; }
        }

        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription; }
        }

        public static int systemMemorySize
        {
            get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024L * 1024L)); }
        }

        public static int graphicsMemorySize
        {
            get { return 0; }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        public static int processorFrequency
        {
            get { return 0; }
        }

        public static string processorType
        {
            get { return RuntimeInformation.ProcessArchitecture.ToString(); }
        }

        public static bool supportsImageEffects
        {
            get { return true; }
        }

        public static bool supportsRenderTextures
        {
            get { return true; }
        }

        public static bool supportsShadows
        {
            get { return true; }
        }

        public static string graphicsDeviceName
        {
            get { return "Null Device"; }
        }

        public static GraphicsDeviceType graphicsDeviceType
        {
            get { return GraphicsDeviceType.Null; }
        }

        public static string graphicsDeviceVersion
        {
            get { return "NULL 1.0"; }
        }

        public static int maxTextureSize
        {
            get { return 8192; }
        }

        public static bool npotSupport
        {
            get { return true; }
        }

        public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
        {
            return true;
        }

        public static bool SupportsTextureFormat(TextureFormat format)
        {
            return true;
        }
    }

    public static class QualitySettings
    {
        private static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        private static int s_Level = 3;

        public static string[] names
        {
            get { return (string[])s_Names.Clone(); }
        }

        public static int GetQualityLevel()
        {
            return s_Level;
        }

        public static void SetQualityLevel(int index)
        {
            SetQualityLevel(index, true);
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1);
        }

        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;

        public static float shadowDistance { get; set; } = 40f;

        public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;

        public static int shadowCascades { get; set; } = 2;

        public static float shadowCascade2Split { get; set; } = 1f / 3f;

        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;

        public static float lodBias { get; set; } = 1f;

        public static int maximumLODLevel { get; set; }

        public static int antiAliasing { get; set; }

        public static int masterTextureLimit { get; set; }

        public static BlendWeights blendWeights { get; set; } = BlendWeights.TwoBones;

        public static int pixelLightCount { get; set; } = 2;

        public static int vSyncCount { get; set; } = 1;

        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;

        public static bool softParticles { get; set; }

        public static bool realtimeReflectionProbes { get; set; } = true;

        public static bool billboardsFaceCameraPosition { get; set; } = true;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }

        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);

        public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;

        public static float fogDensity { get; set; } = 0.01f;

        public static float fogStartDistance { get; set; }

        public static float fogEndDistance { get; set; } = 300f;

        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);

        public static Color ambientSkyColor { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);

        public static Color ambientEquatorColor { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);

        public static Color ambientGroundColor { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);

        public static float ambientIntensity { get; set; } = 1f;

        public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;

        public static Material skybox { get; set; }

        public static float reflectionIntensity { get; set; } = 1f;

        public static Cubemap customReflection { get; set; }

        public static DefaultReflectionMode defaultReflectionMode { get; set; } = DefaultReflectionMode.Skybox;

        public static Light sun { get; set; }

        public static float haloStrength { get; set; } = 0.5f;

        public static float flareStrength { get; set; } = 1f;
    }
}
