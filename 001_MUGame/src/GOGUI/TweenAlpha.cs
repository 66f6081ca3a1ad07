/*
 * UITweener calls OnUpdate with a progress factor. OnUpdate lerps from from to to and writes the
 * result through value. The getter and setter look up components on each access and prefer a
 * CanvasGroup to a Graphic. With neither, reading gives 1 and writing changes nothing but still
 * raises AlphaChange. Begin starts from the current alpha, so a fade can begin part way without a
 * jump.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GOGUI
{
    /// <summary>
    /// Fades the object's CanvasGroup, or else its Graphic's colour alpha; AlphaChange is raised
    /// after every change.
    /// </summary>
    public class TweenAlpha : UITweener
    {
        public float from = 1f;
        public float to = 1f;

        public event Action<GameObject> AlphaChange;

        public float value
        {
            get
            {
                CanvasGroup group = GetComponent<CanvasGroup>();
                // A CanvasGroup wins when both are present, so the Graphic's own colour alpha is
                // then left alone.
                if (group != null)
                {
                    return group.alpha;
                }
                Graphic graphic = GetComponent<Graphic>();
                if (graphic != null)
                {
                    return graphic.color.a;
                }
                return 1f;
            }
            set
            {
                CanvasGroup group = GetComponent<CanvasGroup>();
                if (group != null)
                {
                    group.alpha = value;
                }
                else
                {
                    Graphic graphic = GetComponent<Graphic>();
                    if (graphic != null)
                    {
                        Color c = graphic.color;
                        c.a = value;
                        graphic.color = c;
                    }
                }
                // Raised after every write, including one that found nothing to fade.
                if (AlphaChange != null)
                {
                    AlphaChange(gameObject);
                }
            }
        }

        protected override void OnUpdate(float factor)
        {
            // Mathf.Lerp clamps the factor to 0 to 1, so an overshooting easing factor cannot push
            // the alpha past the ends. From 1 to 0, a factor of 0.25 gives 0.75.
            value = Mathf.Lerp(from, to, factor);
        }

        /// <summary>Fades from the current alpha to alpha over duration seconds.</summary>
        public static TweenAlpha Begin(GameObject go, float duration, float alpha)
        {
            TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
            comp.from = comp.value;
            comp.to = alpha;
            // With no duration, the end state is applied at once and the component is disabled so
            // it does not update again.
            if (duration <= 0f)
            {
                comp.Sample(1f);
                comp.enabled = false;
            }
            return comp;
        }
    }
}
