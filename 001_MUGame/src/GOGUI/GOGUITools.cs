using UnityEngine;

namespace GOGUI
{
    public static class GOGUITools
    {
        /// <summary>
        /// Clones prefab under parent, keeping the prefab's local position, rotation and scale and
        /// giving the clone the parent's layer.
        /// </summary>
        public static GameObject AddChild(GameObject parent, GameObject prefab)
        {
            GameObject go = Object.Instantiate(prefab);
            go.name = prefab.name;
            if (parent != null)
            {
                Transform t = go.transform;
                t.SetParent(parent.transform, false);
                t.localPosition = prefab.transform.localPosition;
                t.localRotation = prefab.transform.localRotation;
                t.localScale = prefab.transform.localScale;
                go.layer = parent.layer;
            }
            return go;
        }
    }
}
