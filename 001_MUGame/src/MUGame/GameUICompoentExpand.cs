/*
 * Extends a UI component so that showing or hiding it drives two kinds of background blur. Each
 * object chooses which ones through an optional UIBGConfig that OnInit reads once. Game blur is
 * counted across all instances through a static counter: the shared blend shader starts when the
 * first such panel appears and stops when the last one hides. UI blur has one owner at a time. The
 * first panel shown claims a static flag and records its own BoxBlurSprite as the displayed one,
 * and only that panel clears the flag. The base Visible is set after this bookkeeping.
 */
using UnityEngine;

namespace MUGame
{
    public class GameUICompoentExpand: GameUIComponent
    {
        #region Blur

        /// <summary>
        /// Number of currently visible game-blur panels across all instances; 0 means the blend
        /// shader is off.
        /// </summary>
        static int G_GameBlurCount = 0;
        bool m_GameBlur = false;

        /// <summary>
        /// Set while one instance's blur sprite is being shown; G_ShowBlurSprite records which
        /// instance owns it.
        /// </summary>
        static bool G_ISUIBlur = false;
        bool m_UIBlur = false;
        BoxBlurSprite boxBlurSprite;
        static BoxBlurSprite G_ShowBlurSprite = null;
        #endregion        

        bool m_BlackBg;

        protected override void OnInit()
        {
            base.OnInit();
            // With no config both blur flags stay false and the component behaves like its base.
            UIBGConfig config = gameObject.GetComponent<UIBGConfig>();
            if (config != null)
            {
                m_GameBlur = config.m_GameBlur;
                m_UIBlur = config.m_UIBlur;
            }
            if (m_UIBlur)
            {
                // The sprite is created only when UI blur is wanted, so boxBlurSprite is null
                // otherwise and is touched only under m_UIBlur.
                boxBlurSprite = gameObject.AddComponent<BoxBlurSprite>();
                if (config.blurWaitImage != null)
                {
                    boxBlurSprite.waitImage = config.blurWaitImage;
                }
            }
        }
        int alpha = 100;
        public override bool Visible
        {
            get { return base.Visible; }
            set
            {
                 // Counting only real changes keeps repeated sets of the same value from skewing
                 // the count. Example: showing two panels gives 2; hiding one leaves 1 with the
                 // shader on, and hiding the second reaches 0 and stops it.
                 if (m_GameBlur && value != base.Visible)
                 {
                     if (value)
                     {
                         if (G_GameBlurCount <= 0)
                         {
                             ShaderMod.Instance.StartBlendShader();
                         }
                         G_GameBlurCount++;
                     }
                     else
                     {
                         // This guard keeps the count from going below zero.
                         if (G_GameBlurCount > 0)
                         {
                             G_GameBlurCount--;
                             if (G_GameBlurCount == 0)
                             {
                                 ShaderMod.Instance.StopBlendShader();
                             }
                         }
                     }                    
                 }
                if (m_UIBlur)
                {
                    if (value)
                    {
                        // While another instance holds the blur, showing this one draws nothing
                        // new.
                        if (!G_ISUIBlur)
                        {
                            G_ISUIBlur = true;
                            
                            boxBlurSprite.OnEnableDraw();

                            G_ShowBlurSprite = boxBlurSprite;
                        }
                    }
                    else
                    {
                        // Only the owning instance releases the flag.
                        if (G_ISUIBlur && G_ShowBlurSprite == boxBlurSprite)
                        {
                            G_ISUIBlur = false;
                        }
                    }
                    
                }
                
                base.Visible = value;

            }
        }

    }
}
