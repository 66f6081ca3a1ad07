/*
 * Two helpers: one invokes an optional callback and does nothing on null; the other returns a
 * GameObject's component of type T, adding one only when none exists.
 */
using System;
using UnityEngine;

namespace MUEngine
{
    /// <summary>
    /// Small helpers for game code.
    /// </summary>
    public static class MUUtility
    {
        public static void SafeInvoke(Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        public static T GetOrAddComponent<T>(GameObject go) where T : Component
        {
            T comp = go.GetComponent<T>();
            if (comp == null)
            {
                comp = go.AddComponent<T>();
            }
            return comp;
        }
    }
}
