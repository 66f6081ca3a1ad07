using System.Collections.Generic;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// UI lookups on GameObjects: child paths by id, and the GameUIComponent bound to an object.
    /// </summary>
    public static class GameObjectExtension
    {
        /// <summary>
        /// Each GameUIComponent.Init records its object here, so an object maps back to the
        /// wrapper most recently bound to it.
        /// </summary>
        private static Dictionary<GameObject, GameUIComponent> sComponents = new Dictionary<GameObject, GameUIComponent>();

        private static int sPruneAt = 256;

        /// <summary>
        /// Entries of destroyed objects are dropped whenever the map has doubled since the last
        /// sweep.
        /// </summary>
        internal static void Bind(GameObject go, GameUIComponent com)
        {
            if (go == null)
            {
                return;
            }
            sComponents[go] = com;
            if (sComponents.Count >= sPruneAt)
            {
                List<GameObject> dead = new List<GameObject>();
                foreach (GameObject key in sComponents.Keys)
                {
                    if (key == null)
                    {
                        dead.Add(key);
                    }
                }
                foreach (GameObject key in dead)
                {
                    sComponents.Remove(key);
                }
                sPruneAt = sComponents.Count * 2 + 256;
            }
        }

        /// <summary>
        /// Finds a descendant by a path whose steps are separated by ':' or '/'; an empty id is the
        /// object itself. Null when a step is missing.
        /// </summary>
        public static GameObject GetNGUIComponentByID(this GameObject root, string id)
        {
            if (root == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(id))
            {
                return root;
            }
            Transform t = root.transform.Find(id.Replace(':', '/'));
            return t != null ? t.gameObject : null;
        }

        public static GameUIComponent ToGameUIComponent(this GameObject go)
        {
            GameUIComponent com;
            if (go != null && sComponents.TryGetValue(go, out com))
            {
                return com;
            }
            return null;
        }

        public static T ToGameUIComponent<T>(this GameObject go) where T : GameUIComponent
        {
            return ToGameUIComponent(go) as T;
        }
    }
}
