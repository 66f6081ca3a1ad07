using GOGUI;
using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// An image whose fill amount can be tweened over the player loop.
    /// </summary>
    public class GameImageTween : GameImage
    {
        public const float DEFAULT_DURATION = 0.5f;

        public void TweenFillAmmount(float from, float to)
        {
            TweenFillAmmount(from, to, DEFAULT_DURATION);
        }

        /// <summary>
        /// Fills linearly from from to to over duration seconds; 0 or less sets to at once.
        /// </summary>
        public void TweenFillAmmount(float from, float to, float duration)
        {
            if (mImage == null)
            {
                return;
            }
            TweenFillAmount tween = gameObject.GetComponent<TweenFillAmount>();
            if (tween == null)
            {
                tween = gameObject.AddComponent<TweenFillAmount>();
            }
            tween.from = from;
            tween.to = to;
            tween.animationCurve = null;
            tween.duration = duration;
            tween.delay = 0f;
            tween.ResetToBeginning();
            if (duration <= 0f)
            {
                tween.Sample(1f);
                tween.enabled = false;
            }
            else
            {
                tween.PlayForward();
            }
        }
    }
}
