// Stand-in for Unity's UnityEngine.Screen, Resolution, SystemInfo, QualitySettings and RenderSettings (host engine API): plain state, nothing is drawn. Own code.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public static class Screen
    {
        private static int s_Width = 1280;
        private static int s_Height = 720;
        private static bool s_FullScreen = true;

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
            // Fixed at 96 in this stub, while Unity reports the display's DPI, or 0 when it cannot
            // be determined.
            get { return 96f; }
        }

        public static float brightness { get; set; } = 1f;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            SetResolution(width, height, fullscreen, 0);
        }

        /// <summary>
        /// preferredRefreshRate is ignored here, while Unity uses it as the requested refresh rate.
        /// </summary>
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
            // Always 0 here, while Unity reports the graphics memory in megabytes.
            get { return 0; }
        }

        public static int processorFrequency
        {
            // Always 0 here, while Unity reports the processor frequency in MHz.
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
    }

    public static class QualitySettings
    {
        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;

        public static float shadowDistance { get; set; } = 40f;

        public static ShadowProjection shadowProjection { get; set; } = ShadowProjection.StableFit;

        public static int shadowCascades { get; set; } = 2;

        public static float lodBias { get; set; } = 1f;

        public static int antiAliasing { get; set; }

        public static int masterTextureLimit { get; set; }

        public static BlendWeights blendWeights { get; set; } = BlendWeights.TwoBones;
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }

        public static float reflectionIntensity { get; set; } = 1f;
    }
}
