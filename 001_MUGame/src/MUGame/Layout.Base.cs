using System.Collections.Generic;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Base of LayoutX and LayoutY: places the ItemData of a virtualised list inside the content
    /// RectTransform mCurtrans that scrolls in mViewport, both given by Init. mAnchoredPosition is
    /// the content position; mLast is the position CheckDeltaChange compares with.
    /// </summary>
    public abstract class Layout
    {
        protected RectTransform mCurtrans;
        protected RectTransform mViewport;
        protected Vector2 mAnchoredPosition;
        protected float mLast;

        /// <summary>The list gives the layout its content and the viewport it scrolls in.</summary>
        public void Init(RectTransform content, RectTransform viewport)
        {
            mCurtrans = content;
            mViewport = viewport;
        }

        /// <summary>
        /// Lays the items out forward or, with isReverse, from the far end; totalsize is the
        /// content length along the scroll axis.
        /// </summary>
        public virtual void CalculateAndAdjust(List<ItemData> list, int count, float borderSize, float borderSizeY, bool isReverse, out float totalsize)
        {
            if (isReverse)
            {
                CalculateItemReverse(list, count, borderSize, borderSizeY, out totalsize);
            }
            else
            {
                CalculateItem(list, count, borderSize, borderSizeY, out totalsize);
            }
        }

        protected abstract void CalculateItem(List<ItemData> list, int count, float borderSize, float borderSizeY, out float totalsize);

        protected abstract void CalculateItemReverse(List<ItemData> list, int count, float borderSize, float borderSizeY, out float totalsize);

        public abstract float GetMaxViewport(bool isReverse);

        public abstract float GetMinViewport(bool isReverse);

        public abstract float GetViewport();

        public abstract bool CheckDeltaChange(out bool isScrollEnd);

        public abstract void SetAnchoredPosition(ItemUI cur);
    }
}
