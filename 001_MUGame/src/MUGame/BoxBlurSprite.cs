using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// Blurs what is behind a panel while it is shown; waitImage is shown until the blurred
    /// picture is ready. Nothing is drawn in this build, so the picture is ready at once.
    /// </summary>
    public class BoxBlurSprite : MonoBehaviour
    {
        public Image waitImage;

        public bool IsDrawing { get; private set; }

        public void OnEnableDraw()
        {
            IsDrawing = true;
            if (waitImage != null)
            {
                waitImage.enabled = false;
            }
        }
    }
}
