/*
 * Shows a scene name as an image on its own canvas under the story UI root. Initialize builds both
 * objects and must run before Enable or ImageAlpha are used. SetImage loads a texture, shows it as
 * a sprite at native size, and holds it until ReleaseAsset or a different name lets it go.
 */
using UnityEngine;
using UnityEngine.UI;
using MUEngine;

namespace MUModule.Story
{
    /// <summary>
    /// The scene's name as an image in the middle of its own canvas.
    /// </summary>
    public class SceneNameWidget : IStoryUIWidget
    {
        private const string CANVAS_NAME = "SceneName";
        private const string IMAGE_NAME = "Image";

        private GameObject _canvasObj;
        private Image _image;
        private string _spriteAssetName;
        private Object _spriteAsset;

        public SceneNameWidget()
        {
        }

        public bool Enable
        {
            get { return _canvasObj.activeSelf; }
            set { _canvasObj.SetActive(value); }
        }

        public bool IsValid
        {
            // This is also false once the canvas object has been destroyed, because Unity's null
            // check covers that case; StoryUIManager then builds a new widget.
            get { return _canvasObj != null; }
        }

        public float ImageAlpha
        {
            get
            {
                return _image.color.a;
            }
            set
            {
                // Color is a struct, so it is copied, changed and assigned back.
                var color = _image.color;
                color.a = value;
                _image.color = color;
            }
        }

        public void Initialize()
        {
            _canvasObj = StoryUtilityExtension.CreateDefaultCanvas();
            _canvasObj.name = CANVAS_NAME;
            _canvasObj.transform.SetParent(StoryUIManager.UIRoot.transform);
            _canvasObj.GetComponent<Canvas>().worldCamera = StoryModule.ClientProxy.GetUICamera();

            var imageObj = new GameObject(IMAGE_NAME);
            imageObj.transform.SetParent(_canvasObj.transform);
            _image = imageObj.AddComponent<Image>();
            StoryUIWidget.SetLayerToUI(_canvasObj);
            Enable = false;
        }

        /// <summary>
        /// Shows the sprite of that asset; the one shown before is let go.
        /// </summary>
        public void SetImage(string spriteAssetName)
        {
            // Asking for the same name again keeps the current sprite, even one that is still
            // loading.
            if (spriteAssetName == _spriteAssetName)
            {
                return;
            }
            ReleaseAsset();
            _spriteAssetName = spriteAssetName;
            MURoot.ResMgr.GetAsset(spriteAssetName, (string name, Object obj) =>
            {
                // A load overtaken by another name, or one that finishes with no image, is given
                // back at once.
                if (_spriteAssetName != name || _image == null)
                {
                    MURoot.ResMgr.ReleaseAsset(name, obj);
                    return;
                }
                _spriteAsset = obj;
                Texture2D tex = obj as Texture2D;
                // The pivot at 0.5, 0.5 centers the sprite on the whole texture; an asset that is
                // not a Texture2D leaves no sprite.
                _image.sprite = tex == null ? null : Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                _image.SetNativeSize();
            });
        }

        public void ReleaseAsset()
        {
            if (_spriteAsset != null)
            {
                MURoot.ResMgr.ReleaseAsset(_spriteAssetName, _spriteAsset);
                _spriteAsset = null;
            }
            _spriteAssetName = null;
            if (_image != null)
            {
                _image.sprite = null;
            }
        }
    }
}
