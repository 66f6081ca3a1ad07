/*
 * Controls what a UITexture component shows, and every member does nothing for other components.
 * TextureName builds TextureFile from a prefix chosen by NoCache plus a resource path, so set
 * NoCache first; SetNative shows a given texture directly.
 */
using UnityEngine;
namespace MUGame
{
    public class GameTexture : GameUIComponent
    {
        public bool NoCache
        {
            // The material converts to bool through Unity's object check, so a missing or
            // destroyed material reads as false.
            get { return mComponent is UITexture && (mComponent as UITexture).mShader; }
            set
            {
                if (value != NoCache && mComponent is UITexture)
                {
                    (mComponent as UITexture).mShader = value ? new Material(Shader.Find("UI/Default")) : null;
                }
                mTextureName = TextureName;
            }
        }
        public string TextureName
        {
            get { return System.IO.Path.GetFileNameWithoutExtension(TextureFile); }
            set
            {
                if (mComponent is UITexture)
                {
                    var shader = NoCache ? UITexture.NOCACHE_SHADER : UITexture.CACHE_SHADER;
                    mTextureName = value;
                    TextureFile = shader + GameClientNew.GetResPath(value);
                }
            }
        }
        public void SetNative(Texture texture)
        {
            if (mComponent is UITexture)
            {
                // Cleared because the shown texture no longer comes from a named resource.
                mTextureName = "";
                UIExtension.UpdateNativeTexture(Component as UITexture, texture);
            }
        }
    }
}
