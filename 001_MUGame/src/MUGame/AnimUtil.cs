/*
 * Adds a UITweener extension that restarts a tween from its beginning and plays it forward, either
 * immediately or after a delay scheduled through TimerMod; a null tween is ignored.
 */
namespace MUGame
{
	using UnityEngine;
    using GOGUI;

    internal static class AnimUtil
    {
        public static void ResetAndPlayForward(this UITweener tween, float delay = 0.0f)
        {
            if (tween != null)
            {
                // A zero or negative delay plays at once; any positive delay defers the reset and
                // play to a single timeout callback.
                if (delay <= 0.0f)
                {
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
                else
                {
                    TimerMod.SetTimeout(()=>
                    {
                        tween.ResetToBeginning();
                        tween.PlayForward();
                    }, delay, false, false);
                }
            }
        }
    }
}
