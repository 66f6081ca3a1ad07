/*
 * A UI component that also exposes its RectTransform and a Canvas.
 */
using UnityEngine;

namespace MUEngine
{
    public interface IGamePanel : IGameUIComponent
    {
        RectTransform Transform { get; }
        Canvas Canvas { get; }
    }
}
