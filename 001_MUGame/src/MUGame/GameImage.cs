using MUEngine;
using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// Wraps an Image. Sprite is the name of the shown sprite; setting it loads the asset of that
    /// name through the resource manager (a texture is shown whole).
    /// </summary>
    public class GameImage : GameUIComponent
    {
        protected Image mImage;
        private string mSpriteName = string.Empty;

        protected override void OnInit()
        {
            base.OnInit();
            mImage = GetComponent<Image>();
        }

        public string Sprite
        {
            get { return mSpriteName; }
            set
            {
                mSpriteName = value;
                if (mImage == null)
                {
                    return;
                }
                if (string.IsNullOrEmpty(value))
                {
                    mImage.sprite = null;
                    return;
                }
                MURoot.ResMgr.GetAsset(value, OnSpriteLoaded);
            }
        }

        private void OnSpriteLoaded(string name, Object obj)
        {
            // A late callback for a name that was replaced meanwhile is dropped.
            if (name != mSpriteName || mImage == null)
            {
                return;
            }
            Texture2D tex = obj as Texture2D;
            if (tex != null)
            {
                mImage.sprite = UnityEngine.Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                mImage.sprite = obj as UnityEngine.Sprite;
            }
        }
    }
}
