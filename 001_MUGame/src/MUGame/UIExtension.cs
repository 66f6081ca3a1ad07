using UnityEngine;

namespace MUGame
{
    public static class UIExtension
    {
        /// <summary>Shows texture on the UITexture at the texture's own size.</summary>
        public static void UpdateNativeTexture(UITexture uiTexture, Texture texture)
        {
            if (uiTexture == null)
            {
                return;
            }
            uiTexture.texture = texture;
            if (texture != null)
            {
                uiTexture.SetNativeSize();
            }
        }
    }
}
