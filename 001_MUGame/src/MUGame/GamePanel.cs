/*
 * A top-level window wrapper that exposes its RectTransform and its Canvas. The Canvas is looked
 * up on first read and cached.
 */
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// A top-level window: a UI component with its own Canvas.
    /// </summary>
    public class GamePanel : GameUIComponent, MUEngine.IGamePanel
    {
        private Canvas mCanvas;

        public RectTransform Transform
        {
            get { return Widget; }
        }

        public Canvas Canvas
        {
            get
            {
                if (mCanvas == null && gameObject != null)
                {
                    mCanvas = gameObject.GetComponent<Canvas>();
                }
                return mCanvas;
            }
        }

        protected override void OnInit()
        {
            base.OnInit();
            // Clearing the cache on each init makes the next Canvas read look the component up
            // again.
            mCanvas = null;
        }
    }
}
