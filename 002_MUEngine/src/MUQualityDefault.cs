/*
 * Tuning constants for the quality system: frame-rate bounds, adjustment factors and intervals,
 * LOD and shader LOD levels, and per-tier target screens and DPI. It also holds per-level effect
 * and sound counts. The three jagged tables each have four rows of four values. The static arrays
 * and ints are writable, unlike the consts.
 */
namespace MUEngine
{
    public class MUQualityDefault
    {
        //画质比例
        public const float Quality_Defualt_Ratio = 1.2f;

        public const float UpdateInterval = 0.5f; //FPS间隔时间

        public const float FPSUpdateInterval = 5; //FPS间隔时间
        public const float SaveFPSUpdateInterval = 120f; //FPS间隔时间

        //使用的LODLEVEL        
        public static float[][] LODLevelDefault =
        {
            new float[] {0.9f, 1f, 1.25f, 1.25f}, new float[] { 0.9f, 1f, 1.25f, 1.25f }, new float[] { 1f, 1.25f, 1.25f, 1.5f },
            new float[] { 1.25f, 1.25f, 1.5f, 1.5f }
        };

        //跟画质控制的特效同屏中显示的个数
        public static int[][] EffectNumLevelDefault =
        {
            new int[] {1, 3, 7, 10}, new int[] {1, 3, 7, 10}, new int[] {5, 10, 15, 20}, new int[] {5, 10, 20, 25}
        };

        //跟画质控制的音效同屏中显示的个数
        public static int[][] SoundNumLevelDefault =
        {
            new int[] {2, 3, 4, 5}, new int[] { 2, 3, 4, 5 }, new int[] { 4, 5, 6, 7 }, new int[] { 5, 7, 8, 10 }
        };

        //开放评估的参数
        public const int HightDPI = 401;
        public const int MidDPI = 326;
        public const int LowDPI = 300;
        /// <summary>
        /// Sizes are width then height. ResetScreenRatio gives the Perfect and High tiers
        /// HighScreen and HightDPI, and gives the Mid and Low tiers MidDPI.
        /// </summary>
        public static int[] HighScreen = {1920, 1080};
        public static int[] MidScreen = {1334, 750};
        public static int[] LowScreen = {1280, 720};
        
        public const bool EnableDebuggingOutput = false;

        public const float Default_LodBias = 1.5f;

        //距离判断变量
        public const float DistInnerBound = 80;
        public const float DistOuterBound = 180;

        //fps下界
        public const float FpsLowerBound = 15.0f;

        //FPS档线
        public const float FpsStandard = 25.0f;

        //Fps上界
        public const float FpsUpperBound = 30.0f;

        //FPS调整系数
        public const float FpsMinifyFactor = -0.2f;
        public const float FpsMagnifyFactor = 0.2f;

        public const float StateInterval = 10.0f;
        public const float WarningTimeInterval = 10f; //警告窗口时间间隔

        /// <summary>
        /// Shader LOD levels run in descending order, from 300 down to 100.
        /// </summary>
        public static int ShaderLodMax = 300;
        public static int ShaderLodMid = 200;
        public static int ShaderLodLow = 150;
        public static int ShaderLodSave = 100;
    }
}
