/*
 * Caps on playing effects and a resolution downscaler. The two Can methods compare the scene's
 * playing effect count against MaxEffectNum, with the buff variant raising the cap by the current
 * quality state's numeric value. ResetScreenRatio records the native landscape size once, scales
 * it by the chosen tier's target DPI over the device DPI, and applies the result.
 */
using UnityEngine;

namespace MUEngine
{
    public class MUQualityConfig
    {
        public static int MaxEffectNum = 30;

        public static int MaxAudioNum = 20;

        public static bool CanAddEffect()
        {
            // The check uses <=, so at the cap one more is still allowed: with 30 playing, the
            // result is true.
            return MURoot.Scene.GetPlayingEffectNum() <= MaxEffectNum;
        }

        public static bool CanAddBuffEffect()
        {
            // The enum value is added to the cap; for example, a state value of 2 returns true up
            // to 32 playing effects.
            return MURoot.Scene.GetPlayingEffectNum() <= (MaxEffectNum + (int)MURoot.MUQualityMgr.CurQualityState);
        }

        // 进入到游戏前的动态设置分辨率
        private static int _screenH = 0;
        private static int _screenW = 0;

        public static int ScreenH
        {
            get { return _screenH; }
            internal set { _screenH = value; }
        }

        public static int ScreenW
        {
            get { return _screenW; }
            internal set { _screenW = value; }
        }

        public static void ResetScreenRatio(QualityType type)
        {
            // Zero means the size was not captured yet. The first call stores the native size with
            // width as the longer side, and later calls reuse it even after SetResolution has
            // changed Screen.width.
            if (ScreenW == 0)
            {
                ScreenW = Screen.width;
                ScreenH = Screen.height;

                if (ScreenH > ScreenW)
                {
                    ScreenW = Screen.height;
                    ScreenH = Screen.width;
                }
            }

            // These defaults stay in place when the type matches no case.
            int tWidth = MUQualityDefault.MidScreen[0];
            int tHeight = MUQualityDefault.MidScreen[1];

            float dpi = MUQualityDefault.MidDPI;

            switch (type)
            {
                case QualityType.Perfect:
                    tWidth = MUQualityDefault.HighScreen[0];
                    tHeight = MUQualityDefault.HighScreen[1];
                    dpi = MUQualityDefault.HightDPI;

                    break;

                case QualityType.High:
                    tWidth = MUQualityDefault.HighScreen[0];
                    tHeight = MUQualityDefault.HighScreen[1];
                    dpi = MUQualityDefault.HightDPI;

                    break;

                case QualityType.Mid:
                    tWidth = MUQualityDefault.MidScreen[0];
                    tHeight = MUQualityDefault.MidScreen[1];
                    dpi = MUQualityDefault.MidDPI;

                    break;

                case QualityType.Low:
                    tWidth = MUQualityDefault.LowScreen[0];
                    tHeight = MUQualityDefault.LowScreen[1];
                    dpi = MUQualityDefault.MidDPI;

                    break;
            }

            int saveW = (int)ScreenW;
            int saveH = (int)ScreenH;

            if (Screen.dpi > 0)
            {
                // For example, a screen 2436 wide at 458 dpi on the Mid tier (326) gives
                // 2436*326/458, truncated to 1733. Min keeps the result from exceeding the native
                // size on screens below the target DPI.
                saveW = (int)(ScreenW * dpi / Screen.dpi);
                saveH = (int)(ScreenH * dpi / Screen.dpi);

                saveW = System.Math.Min(saveW, ScreenW);
                saveH = System.Math.Min(saveH, ScreenH);
            }
            else
            {
                // A device reporting 0 DPI keeps its current resolution.
                return;
            }

            if (Screen.width != saveH || Screen.height != saveW)
            {
                // The Windows player gets windowed mode; every other platform gets fullscreen.
                if (Application.platform == RuntimePlatform.WindowsPlayer)
                {
                    Screen.SetResolution(saveW, saveH, false);
                }
                else
                {
                    Screen.SetResolution(saveW, saveH, true);
                }
            }
        }
    }
}
