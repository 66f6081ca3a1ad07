using MUEngine;
using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// A RawImage that shows a texture loaded by file. A file starting with NOCACHE_SHADER is
    /// loaded without keeping it in the resource cache, one starting with CACHE_SHADER is kept;
    /// mShader is the material used to draw it. The prefixes are folders, so GameTexture.TextureName
    /// strips them with the folder.
    /// </summary>
    public class UITexture : RawImage
    {
        public const string NOCACHE_SHADER = "nocache/";
        public const string CACHE_SHADER = "cache/";

        public Material mShader;

        private string mFile;

        public void LoadTexture(string file)
        {
            mFile = file;
            string name = file;
            ECacheType cache = ECacheType.CACHE_TYPE_LONG;
            if (name.StartsWith(NOCACHE_SHADER))
            {
                name = name.Substring(NOCACHE_SHADER.Length);
                cache = ECacheType.Tmp;
            }
            else if (name.StartsWith(CACHE_SHADER))
            {
                name = name.Substring(CACHE_SHADER.Length);
            }
            MURoot.ResMgr.GetAsset(name, (assetName, obj) =>
            {
                // A late load of a file that was replaced meanwhile is dropped.
                if (mFile == file && this != null)
                {
                    texture = obj as Texture;
                }
            }, LoadPriority.EMiddle, cache);
        }
    }
}
