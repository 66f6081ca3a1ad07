/*
 * Shows a speaker's portrait in a RawImage and holds one loaded texture at a time: UpdatePreview
 * requests the asset through the resource manager when the speaker changes, and ClearCachedActor
 * releases the held texture and blanks the image.
 */
using UnityEngine;
using UnityEngine.UI;
using MUEngine;

namespace MUModule.Story
{
    /// <summary>
    /// Shows the speaker's portrait image in the dialog's RawImage; the image of the character
    /// last shown is kept until another speaks or the cache is cleared.
    /// </summary>
    public class PortraitViewer
    {
        private RawImage _image;
        /// <summary>
        /// -1 marks that no speaker is cached.
        /// </summary>
        private int _cachedCharacterSN = -1;
        private string _assetName;
        private Object _texture;

        public PortraitViewer(RawImage image)
        {
            _image = image;
        }

        public void UpdatePreview(int characterSN, PortraitInfo info)
        {
            // Only a cached speaker whose texture has already arrived returns early; in every
            // other case the old texture is released first.
            if (characterSN == _cachedCharacterSN && _texture != null)
            {
                return;
            }
            ClearCachedActor();
            _cachedCharacterSN = characterSN;
            if (info == null || string.IsNullOrEmpty(info.ImageAssetName))
            {
                _image.enabled = false;
                return;
            }
            string assetName = info.ImageAssetName;
            // The callback checks this field, so a texture that arrives after another request or a
            // clear is released instead of shown.
            _assetName = assetName;
            MURoot.ResMgr.GetAsset(assetName, (string name, Object obj) =>
            {
                if (_assetName != assetName)
                {
                    MURoot.ResMgr.ReleaseAsset(name, obj);
                    return;
                }
                _texture = obj;
                _image.texture = obj as Texture;
                _image.enabled = true;
            });
        }

        public void ClearCachedActor()
        {
            if (_texture != null)
            {
                MURoot.ResMgr.ReleaseAsset(_assetName, _texture);
                _texture = null;
            }
            _assetName = null;
            _cachedCharacterSN = -1;
            _image.texture = null;
        }
    }
}
