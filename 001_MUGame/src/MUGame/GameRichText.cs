/*
 * Exposes the AdvancedText component on the same object to game code and Lua: hyperlink click and
 * copy callbacks, image font loading, and property keys for enabling it, setting a texture id and
 * auto adapt. OnInit must run before any instance member, because it fetches the component.
 */
using UnityEngine;
using UnityEngine.Events;
using xc;
using LuaInterface;


namespace MUGame
{
    public class GameRichText : GameTextComponent
    {

        private GOGUI.AdvancedText adt;

        protected override void OnInit()
        {
            base.OnInit();
            adt = GetComponent<GOGUI.AdvancedText>();

        }

        public void AddClickHyperLink(UnityAction<string> call)
        {

            // Replaces any earlier click handler rather than adding to it.
            adt.OnClick = call;

        }

        /// <summary>
        /// Sets a static field, so one callback is shared by every AdvancedText, not just this one.
        /// </summary>
        public static void SetCopyCallBack(UnityAction<string> call)
        {
            GOGUI.AdvancedText.OnCopy = call;
        }

        public static void SetCheckTime(float checktime)
        {
            GOGUI.AdvancedText.checktime = checktime;
        }

        public bool IsClickHyperLinkContent()
        {

            return adt.IsClickHyperLinkContent();
        }

        public static void LoadImage(bool flag, GameCommonList grid)
        {
            GOGUI.ImageFont.LoadImage(flag, grid);
        }

        protected override bool SetPropertyImpl(UIProperty key, object val)
        {
            var a = base.SetPropertyImpl(key, val);
            if (a)
                return true;
            a = true;
            // Values are unboxed by direct cast, so a value of the wrong type throws
            // InvalidCastException.
            if (key==UIProperty.AdvanceTextEnable)
            {

                adt.enabled = (bool)val;

            }
            else if (key==UIProperty.SetTextureId)
            {
                adt.SetId = (int)val;

            }
            else if (key==UIProperty.SetAutoAdapt)
            {
                adt.auto = (bool)val;

            }
            else
            {
                a = false;
            }
            return a;
        }

    }
}
