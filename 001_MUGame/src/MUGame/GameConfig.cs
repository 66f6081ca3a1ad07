using System.Collections.Generic;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Start-up settings of the game: debug switch, the device quality found by the preload test
    /// and the one chosen in the settings, and the key=value lines of config.txt.
    /// </summary>
    public static class GameConfig
    {
        private static float mLastTick = 0f;
        private static Dictionary<string, string> mConfig = new Dictionary<string, string>();

        public static bool IsDebug { get; set; }

        /// <summary>
        /// The device's quality as measured at start; the preload's quality check refines it.
        /// </summary>
        public static QualityType TestDeviceInfo { get; set; } = QualityType.High;

        /// <summary>
        /// The quality the player picked in the system settings.
        /// </summary>
        public static QualityType DeviceType { get; set; } = QualityType.High;

        /// <summary>
        /// Logs a start-up milestone with the real time since start and since the last milestone.
        /// </summary>
        public static void TickTime(string tag)
        {
            float now = Time.realtimeSinceStartup;
            Debug.Log(string.Format("TickTime:{0} {1:F3}s (+{2:F3}s)", tag, now, now - mLastTick));
            mLastTick = now;
        }

        /// <summary>
        /// Reads config.txt: one key=value per line; blank lines and lines starting with # are
        /// skipped.
        /// </summary>
        public static void ParseConfig(string config)
        {
            foreach (string raw in config.Split('\n'))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || eq <= 0)
                {
                    continue;
                }
                mConfig[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
    }
}
