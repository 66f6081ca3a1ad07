using UnityEngine;
using UnityEngine.UI;

namespace GOGUI
{
    /// <summary>
    /// Tweens the fill amount of the Image on its object.
    /// </summary>
    public class TweenFillAmount : UITweener
    {
        public float from;
        public float to = 1f;

        protected override void OnUpdate(float factor)
        {
            Image image = GetComponent<Image>();
            if (image != null)
            {
                image.fillAmount = Mathf.Lerp(from, to, factor);
            }
        }
    }
}
