/*
 * A UI piece with a settable GameObject, a RectTransform widget and a height.
 */
using UnityEngine;

namespace MUEngine
{
    public interface IGameUIComponent
    {
        GameObject gameObject { get; set; }
        RectTransform Widget { get; }
        float Height { get; set; }
    }
}
