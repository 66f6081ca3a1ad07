using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// A shown list item: a RectTransform placed by a Layout at its ItemData.
    /// </summary>
    public class ItemUI : ICommonListItemUI
    {
        public RectTransform rectTransform;

        public void SetAnchoredPosition(Vector2 pos)
        {
            if (rectTransform != null)
            {
                rectTransform.anchoredPosition = pos;
            }
        }
    }
}
