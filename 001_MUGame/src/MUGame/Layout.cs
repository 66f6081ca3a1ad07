/*
 * Computes each item's place in a scrolling list and the content size, in two directions. LayoutX
 * groups count items per column stacked downward, with columns running left to right. LayoutY
 * groups count items per row running right, with rows stacked downward. CalculateItem writes x, y
 * and the scroll-axis range min and max into each ItemData and resizes the content along that
 * axis. CalculateItemReverse runs that pass for the total, then rewrites scroll-axis positions
 * from the far end. The viewport getters give the visible range in the same coordinates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUGame
{
    public class LayoutX : Layout
    {
        public LayoutX()
            : base()
        {
        }

        override public void CalculateAndAdjust(List<ItemData> list, int count, float borderSize, float borderSizeY, bool isReverse, out float totalsize)
        {
            base.CalculateAndAdjust(list, count, borderSize, borderSizeY, isReverse, out totalsize);
        }

        /// <summary>
        /// Each column starts at the previous column's right edge plus borderSize, and within a
        /// column items stack down from y 0, each below the previous by its height plus
        /// borderSizeY. Example: count 2, borderSize 5 and widths 20, 10, 15, 15. The first column
        /// sits at x 0 with max 25, the second at x 25 with max 45, and dropping the trailing
        /// border gives a total of 40.
        /// </summary>
        override protected void CalculateItem(List<ItemData> list, int count, float borderSize, float borderSizeY,  out float totalsize)
        {
            if (list.Count == 0)
            {
                totalsize = 0;
                return;
            }

            float max = 0;
            float totalVal = 0;
            float maxSize = 0;

            for (int i= 0; i < list.Count; i++)
            {
                int NowX = i / count + 1;
                // NowY is the 1-based place in the column, i % count + 1, so with count 2 items 0
                // and 2 each start a column at y 0.
                int NowY = 0;
                if (i < count)
                {
                    NowY = i + 1;
                }
                else
                {
                    NowY = i % count + 1;
                }

                ItemData data = list[i];

                data.min = totalVal;
                data.x = totalVal;
                if (NowY == 1)
                {
                    data.y = 0;
                }
                else
                {
                    data.y = list[i - 1].y + list[i - 1].height + borderSizeY;
                }

                // maxSize is the widest item so far in this column, so max can grow within a
                // column and earlier items keep the smaller value.
                maxSize = data.width > maxSize ? data.width : maxSize;
                max = totalVal + maxSize + borderSize;

                // Closing a column: the next one starts at this column's right edge, border
                // included.
                if ((i + 1) % count == 0)
                {
                    maxSize = 0;
                    totalVal = max;
                }

                data.max = max;
            }

            max = max - borderSize;

            // The content width becomes the total without the trailing border.
            mCurtrans.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Horizontal, max);
            totalsize = max;
        }

        /// <summary>
        /// Runs the forward pass first to size the content and get the total, then overwrites the
        /// positions. The first column starts at the total minus its widest item, and each later
        /// column moves toward zero by borderSize plus its own widest item.
        /// With the example above: 40 - 20 = 20, then 20 - 5 - 15 = 0.
        /// </summary>
        override protected void CalculateItemReverse(List<ItemData> list, int count, float borderSize, float borderSizeY, out float totalsize)
        {
            if (list.Count == 0)
            {
                totalsize = 0;
                return;
            }

            float max = 0;

            // The forward pass also sets y and the content width; the loop below keeps the same y
            // values and only rewrites x, min and max.
            CalculateItem(list, count, borderSize, borderSizeY, out totalsize);
            max = totalsize;

            float totalVal = max - SpanMaxWidth(list, 0, count);
            float maxSize = 0;

            for (int i = 0; i < list.Count; i++)
            {
                int NowX = i / count + 1;
                int NowY = 0;
                if (i < count)
                {
                    NowY = i + 1;
                }
                else
                {
                    NowY = i % count + 1;
                }

                ItemData data = list[i];

                data.min = totalVal;
                data.x = totalVal;
                if (NowY == 1)
                {
                    data.y = 0;
                }
                else
                {
                    data.y = list[i - 1].y + list[i - 1].height + borderSizeY;
                }

                maxSize = data.width > maxSize ? data.width : maxSize;
                // Here max is the column start plus the widest item so far, with no border added.
                data.max = totalVal + maxSize;

                if ((i + 1) % count == 0)
                {
                    totalVal = totalVal - borderSize - SpanMaxWidth(list, i + 1, count);
                    maxSize = 0;
                }
            }
        }

        /// <summary>
        /// Visible x range in item coordinates. Content moved left has negative anchored x, so an
        /// anchored x of -100 with a 300-wide viewport gives 100 to 400. In reverse mode the
        /// content width is added: width 1000 gives 1100 to 1400.
        /// </summary>
        override public float GetMaxViewport(bool isReverse)
        {
            float vp = 0;

            if (isReverse)
            {
                vp = mCurtrans.rect.width - mAnchoredPosition.x + mViewport.rect.width;
            }
            else
            {
                vp = -mAnchoredPosition.x + mViewport.rect.width;
            }

            return vp;
        }

        /// <summary>
        /// Lower end of the range whose upper end GetMaxViewport gives one viewport width further.
        /// </summary>
        override public float GetMinViewport(bool isReverse)
        {
            float vp = 0;

            if (isReverse)
            {
                vp = mCurtrans.rect.width - mAnchoredPosition.x;
            }
            else
            {
                vp = -mAnchoredPosition.x;
            }

            return vp;
        }

        override public float GetViewport()
        {
            return mViewport.rect.width;
        }

        /// <summary>
        /// Widest of up to count items from start, stopping at the list end; it is 0 when start is
        /// past the end.
        /// </summary>
        private static float SpanMaxWidth(List<ItemData> list, int start, int count)
        {
            float m = 0;
            for (int j = start; j < start + count && j < list.Count; j++)
            {
                m = list[j].width > m ? list[j].width : m;
            }
            return m;
        }

        /// <summary>
        /// delta is the move since the previous call, since mLast is updated every time. A move
        /// above 5 counts as a change and a move below 2 as the scroll ending, so a move of 3
        /// reports neither.
        /// </summary>
        override public bool CheckDeltaChange(out bool isScrollEnd)
        {
            float delta = Math.Abs(mAnchoredPosition.x - mLast);
            bool IsChange = delta > 5;

            mLast = mAnchoredPosition.x;
            isScrollEnd = delta < 2;

            return IsChange;
        }

        override public void SetAnchoredPosition(ItemUI cur)
        {
            // Layout y grows downward, so it is negated for the anchored position.
            cur.SetAnchoredPosition(new Vector2(cur.cid.x, -cur.cid.y));
        }
    }

    /// <summary>
    /// The axes of LayoutX swapped: count items per row along x, and rows stacked along y.
    /// </summary>
    public class LayoutY : Layout
    {
        public LayoutY()
            : base()
        {
        }

        override public void CalculateAndAdjust(List<ItemData> list, int count, float borderSize, float borderSizeY, bool isReverse, out float totalsize)
        {
            base.CalculateAndAdjust(list, count, borderSize, borderSizeY, isReverse, out totalsize);
        }

        /// <summary>
        /// Same as the LayoutX reverse pass, but on y. The first row starts at the total minus its
        /// tallest item, and each later row moves by borderSizeY plus its own tallest item.
        /// </summary>
        override protected void CalculateItemReverse(List<ItemData> list, int count, float borderSize, float borderSizeY, out float totalsize)
        {
            if (list.Count == 0)
            {
                totalsize = 0;
                return;
            }

            float max = 0;

            CalculateItem(list, count, borderSize, borderSizeY, out totalsize);
            max = totalsize;

            float totalVal = max - SpanMaxHeight(list, 0, count);
            float maxSize = 0;

            for (int i = 0; i < list.Count; i++)
            {
                int NowX = i / count + 1;
                int NowY = 0;
                if (i < count)
                {
                    NowY = i + 1;
                }
                else
                {
                    NowY = i % count + 1;
                }

                ItemData data = list[i];

                data.min = totalVal;
                data.y = totalVal;
                if (NowY == 1)
                {
                    data.x = 0;
                }
                else
                {
                    data.x = list[i - 1].x + list[i - 1].width + borderSize;
                }

                maxSize = data.height > maxSize ? data.height : maxSize;
                data.max = totalVal + maxSize;

                if ((i + 1) % count == 0)
                {
                    totalVal = totalVal - borderSizeY - SpanMaxHeight(list, i + 1, count);
                    maxSize = 0;
                }
            }
        }

        /// <summary>
        /// Example: count 3, borderSizeY 4 and heights 10, 30, 20 then 25. Row one spans 0 to 30
        /// (max 34), and row two starts at 34 with max 63. Dropping the trailing border gives a
        /// total of 59.
        /// </summary>
        override protected void CalculateItem(List<ItemData> list, int count, float borderSize, float borderSizeY,  out float totalsize)
        {
            if (list.Count == 0)
            {
                totalsize = 0;
                return;
            }

            float max = 0;
            float totalVal = 0;
            float maxSize = 0;

            for (int i = 0; i < list.Count; i++)
            {
                int NowX = i / count + 1;
                int NowY = 0;
                if (i < count)
                {
                    NowY = i + 1;
                }
                else
                {
                    NowY = i % count + 1;
                }

                ItemData data = list[i];

                data.min = totalVal;
                data.y = totalVal;
                if (NowY == 1)
                {
                    data.x = 0;
                }
                else
                {
                    // Items in a row run right from x 0, each after the previous width plus
                    // borderSize.
                    data.x = list[i - 1].x + list[i - 1].width + borderSize;
                }

                maxSize = data.height > maxSize ? data.height : maxSize;
                max = totalVal + maxSize + borderSizeY;

                if ((i + 1) % count == 0)
                {
                    maxSize = 0;
                    totalVal = max;
                }

                data.max = max;
            }

            max = max - borderSizeY;

            // The content height becomes the total without the trailing border.
            mCurtrans.SetSizeWithCurrentAnchors(UnityEngine.RectTransform.Axis.Vertical, max);
            totalsize = max;
        }

        override public float GetMaxViewport(bool isReverse)
        {
            float vp = 0;

            if (isReverse)
            {
                // In reverse mode the range is read from the content's own anchored y plus its
                // height; otherwise it starts at the cached anchored y and runs one viewport
                // height further.
                vp = mCurtrans.anchoredPosition.y + mCurtrans.rect.height + mViewport.rect.height;
            }
            else
            {
                vp = mAnchoredPosition.y + mViewport.rect.height;
            }

            return vp;
        }

        override public float GetMinViewport(bool isReverse)
        {
            float vp = 0;

            if (isReverse)
            {
                vp = mCurtrans.anchoredPosition.y + mCurtrans.rect.height;
            }
            else
            {
                vp = mAnchoredPosition.y;
            }

            return vp;
        }

        override public float GetViewport()
        {
            return mViewport.rect.height;
        }

        private static float SpanMaxHeight(List<ItemData> list, int start, int count)
        {
            float m = 0;
            for (int j = start; j < start + count && j < list.Count; j++)
            {
                m = list[j].height > m ? list[j].height : m;
            }
            return m;
        }

        /// <summary>
        /// Same thresholds as LayoutX, applied to anchored y.
        /// </summary>
        override public bool CheckDeltaChange(out bool isScrollEnd)
        {
            float delta = Math.Abs(mAnchoredPosition.y - mLast);
            bool IsChange = delta > 5;

            mLast = mAnchoredPosition.y;

            isScrollEnd = delta < 2;

            return IsChange;
        }

        override public void SetAnchoredPosition(ItemUI cur)
        {
            cur.SetAnchoredPosition(new Vector2(cur.cid.x, -cur.cid.y));
        }
    }
}
