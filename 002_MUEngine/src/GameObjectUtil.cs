using UnityEngine;
using MUEngine.Implement;

namespace MUEngine
{
    /// <summary>
    /// GameObject and component helpers.
    /// </summary>
    public static class GameObjectUtil
    {
        public static T GetOrAddBaseComponent<T>(ComponentObject obj) where T : MUBaseComponent, new()
        {
            T comp = obj.GetComponent<T>();
            if (comp == null)
            {
                comp = obj.AddComponent<T>();
            }
            return comp;
        }

        /// <summary>The union of the bounds of every renderer under go (zero size at its position when it has none).</summary>
        public static Bounds GetGameObjectBounds(GameObject go)
        {
            Renderer[] renders = go.GetComponentsInChildren<Renderer>();
            Bounds bounds = new Bounds(go.transform.position, Vector3.zero);
            bool first = true;
            for (int i = 0; i < renders.Length; i++)
            {
                if (first)
                {
                    bounds = renders[i].bounds;
                    first = false;
                }
                else
                {
                    bounds.Encapsulate(renders[i].bounds);
                }
            }
            return bounds;
        }

        /// <summary>Sets the layer of go and, when recursive, of all its children.</summary>
        public static void SetLayer(GameObject go, int layer, bool recursive)
        {
            if (go == null)
            {
                return;
            }
            go.layer = layer;
            if (!recursive)
            {
                return;
            }
            Transform tm = go.transform;
            for (int i = 0; i < tm.childCount; i++)
            {
                SetLayer(tm.GetChild(i).gameObject, layer, true);
            }
        }
    }
}
