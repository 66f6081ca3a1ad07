/*
 * On trigger, builds a canvas under the story UI root with a RawImage stretched over it, then
 * loads the texture asynchronously. Close runs on finish and on stop; it releases the texture and
 * destroys the canvas. The load callback compares the canvas it was started for with the current
 * one. A texture that arrives after Close, or after a newer trigger, is released instead of shown.
 */
using UnityEngine;
using UnityEngine.UI;
using MUEngine;

namespace MUModule.Story
{
    /// <summary>
    /// Lays the filter image over the whole screen while it lasts.
    /// </summary>
    public class FStyleFilterEvent : FEvent
    {
        private const string CANVAS_NAME = "StyleFilter";

        [SerializeField]
        private string _filterImageName = string.Empty;
        public string FilterImageName
        {
            get { return _filterImageName; }
            set { _filterImageName = value; }
        }

        private GameObject _canvasObj;
        private Object _texture;

        public override string Text
        {
            get { return FilterImageName; }
        }

        protected override void OnTrigger(float timeSinceTrigger)
        {
            // No name means no canvas is made, so Close later finds nothing to release.
            if (string.IsNullOrEmpty(FilterImageName))
            {
                return;
            }
            _canvasObj = StoryUtilityExtension.CreateDefaultCanvas();
            _canvasObj.name = CANVAS_NAME;
            _canvasObj.transform.SetParent(StoryUIManager.UIRoot.transform);
            _canvasObj.GetComponent<Canvas>().worldCamera = StoryModule.ClientProxy.GetUICamera();
            var imageObj = new GameObject(FilterImageName);
            imageObj.transform.SetParent(_canvasObj.transform);
            var image = imageObj.AddComponent<RawImage>();
            // Anchors at 0 and 1 with a zero size delta make the image cover the canvas exactly.
            image.rectTransform.anchorMin = Vector2.zero;
            image.rectTransform.anchorMax = Vector2.one;
            image.rectTransform.sizeDelta = Vector2.zero;
            StoryUIWidget.SetLayerToUI(_canvasObj);

            // Captured so that the callback can tell whether this canvas is still the live one
            // when the asset arrives.
            var canvasObj = _canvasObj;
            MURoot.ResMgr.GetAsset(FilterImageName, (string name, Object obj) =>
            {
                // Close sets _canvasObj to null and a new trigger replaces it; either way the
                // loaded asset belongs to no live canvas and is handed back.
                if (canvasObj != _canvasObj || _canvasObj == null)
                {
                    MURoot.ResMgr.ReleaseAsset(name, obj);
                    return;
                }
                _texture = obj;
                image.texture = obj as Texture;
            });
        }

        protected override void OnFinish()
        {
            Close();
        }

        protected override void OnStop()
        {
            Close();
        }

        private void Close()
        {
            // Released under the current FilterImageName, so the name must stay the same while the
            // texture is held.
            if (_texture != null)
            {
                MURoot.ResMgr.ReleaseAsset(FilterImageName, _texture);
                _texture = null;
            }
            if (_canvasObj != null)
            {
                Object.Destroy(_canvasObj);
                _canvasObj = null;
            }
        }

        #region FEvent Json
        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonStyleFilterEvent);
        }

        protected override void OnSetValueToJsonEvnet(JsonEvent target)
        {
            base.OnSetValueToJsonEvnet(target);
            (target as JsonStyleFilterEvent).FilterImageName = FilterImageName;
        }

        protected override void OnGetValueFromJsonEvent(JsonEvent source)
        {
            base.OnGetValueFromJsonEvent(source);
            FilterImageName = (source as JsonStyleFilterEvent).FilterImageName;
        }
        #endregion
    }
}
