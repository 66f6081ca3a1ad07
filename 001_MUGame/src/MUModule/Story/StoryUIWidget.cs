using UnityEngine;

namespace MUModule.Story
{
    public static class StoryUIWidget
    {
        public const string UI_LAYER_NAME = "UI";

        /// <summary>
        /// Puts the object and all its children on the UI layer, so the UI camera draws them.
        /// </summary>
        public static void SetLayerToUI(GameObject go)
        {
            int layer = LayerMask.NameToLayer(UI_LAYER_NAME);
            var transforms = go.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < transforms.Length; ++i)
            {
                transforms[i].gameObject.layer = layer;
            }
        }
    }
}
