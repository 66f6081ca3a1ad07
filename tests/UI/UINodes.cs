/*
 * Builds bare UI hierarchies for tests. Node makes a single RectTransform object, and NodeAt walks
 * a slash path, reusing or making each level in turn. LoadingPrefab uses both to lay out a
 * loading-screen tree, with a configured LoadingImages and one faded background per image path.
 */
using GOGUI;
using UnityEngine;
using UnityEngine.UI;

namespace Tests.UI
{
    /// <summary>
    /// UI objects as the game's prefabs lay them out.
    /// </summary>
    internal static class UINodes
    {
        /// <summary>
        /// Every node carries a RectTransform so UI components can be added to it; SetParent with
        /// worldPositionStays false keeps the default local layout, and a null parent leaves the
        /// object at the scene root.
        /// </summary>
        public static GameObject Node(string name, Transform parent)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            return go;
        }

        // The object at a '/'-separated path under root, made where missing, with a Text if asked.
        public static GameObject NodeAt(string path, GameObject root, bool text)
        {
            Transform parent = root.transform;
            GameObject go = null;
            foreach (string name in path.Split('/'))
            {
                // Find looks only among direct children of the current level, so calls that share
                // a prefix, such as the two under Image-TiShi, extend one branch instead of making
                // a second.
                Transform t = parent.Find(name);
                go = t != null ? t.gameObject : Node(name, parent);
                parent = go.transform;
            }
            if (text)
            {
                go.AddComponent<Text>();
            }
            return go;
        }

        // "UI-Loading(Clone)" as LoadingScreen finds it, with a background per image path.
        public static GameObject LoadingPrefab(params string[] images)
        {
            GameObject ui = Node("UI-Loading(Clone)", null);
            NodeAt("Image-JinduBack/Text-Loading", ui, true);
            NodeAt("Text-Tips1", ui, true);
            NodeAt("Text-Tips2", ui, true);
            NodeAt("UIEffectHua", ui, false);
            NodeAt("Image-TiShi/Text-MS", ui, true);
            NodeAt("Image-TiShi/Button-Que/Text", ui, true);
            LoadingImages setting = NodeAt("Image-Backimage", ui, false).AddComponent<LoadingImages>();
            setting.ImagesPath.AddRange(images);
            setting.showMinInterval = setting.showMaxInterval = 0.5f;
            setting.alphaInterval = 0.1f;
            // Backgrounds count from 1: two paths make Image-Back1 and Image-Back2, and a call
            // with no paths makes none.
            for (int i = 1; i <= images.Length; i++)
            {
                GameObject back = NodeAt("Image-Back" + i, ui, false);
                back.AddComponent<Image>();
                back.AddComponent<TweenAlpha>();
            }
            return ui;
        }
    }
}
