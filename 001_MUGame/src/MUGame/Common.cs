/*
 * Supports a scrolling list view with three parts: a bounded queue used as an object pool, a
 * per-update visibility diff for list items, and a layout base class whose static helpers read and
 * write the scroll container's RectTransform. On each update, UpdateListItemVisible asks the
 * layout which items are visible and compares them with the previous set. It then refreshes
 * pending items, hides and shows items, and swaps its two buffers. CalcNeedRefreshItems queues
 * refreshes that the next update will consume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;
using Battle;

namespace MUGame
{
    //Memory pool
    class ObjectCache<T>
    {
        /// <summary>
        /// IsFull tests Count &gt;= mMaxSize, so a max_size of zero or less makes every AddToPool
        /// call fail.
        /// </summary>
        private int mMaxSize = 0;
        private Queue<T> mCache = new Queue<T>();

        public ObjectCache(int max_size)
        {
            mMaxSize = max_size;
        }

        public bool IsEmpty { get { return mCache.Count == 0; } }
        public bool IsFull { get { return mCache.Count >= mMaxSize; } }

        /// <summary>
        /// When the pool is full it returns false and does not store obj, so the caller still owns
        /// the rejected object.
        /// </summary>
        public bool AddToPool(T obj)
        {
            if (IsFull)
            {
                return false;
            }
            mCache.Enqueue(obj);
            return true;
        }

        /// <summary>
        /// Hands out objects in first-in, first-out order; callers must check IsEmpty first,
        /// because Queue.Dequeue throws InvalidOperationException on an empty queue.
        /// </summary>
        public T GetFromPool()
        {
            return mCache.Dequeue();
        }
    }

    class ListLogicItem
    {
        public int ID;
        public string Tpl;

        public GameUIComponent mRawItem = null;
    }

    //控制列表单元的显示和隐藏
    class ListItemGraphicUpdateMgr
    {
        /// <summary>
        /// These three scratch lists are cleared and rebuilt on every UpdateListItemVisible call.
        /// </summary>
        private List<ListViewLogicItem> mToShow = new List<ListViewLogicItem>();
        private List<ListViewLogicItem> mToHide = new List<ListViewLogicItem>();
        private List<ListViewLogicItem> mToRefresh = new List<ListViewLogicItem>();

        /// <summary>
        /// These two lists act as double buffers: the layout fills mThisFrameShow, and it is
        /// swapped with mLastFrameShow at the end of each update, so no list is allocated per
        /// frame.
        /// </summary>
        private List<ListViewLogicItem> mThisFrameShow = new List<ListViewLogicItem>();
        private List<ListViewLogicItem> mLastFrameShow = new List<ListViewLogicItem>();
        /// <summary>
        /// Holds items waiting for ForceRefresh; CalcNeedRefreshItems fills it and the next
        /// UpdateListItemVisible empties it.
        /// </summary>
        private List<ListViewLogicItem> mNeedRefreshItems = new List<ListViewLogicItem>();

        /// <summary>
        /// Queues every item that was visible at the last update, except exclude_item. The IndexOf
        /// check stops duplicates but costs a linear scan for each item.
        /// </summary>
        public void CalcNeedRefreshItems(ListViewLogicItem exclude_item)
        {
            for (int i = 0; i < mLastFrameShow.Count; i++)
            {
                var item = mLastFrameShow[i];
                if (item != exclude_item && mNeedRefreshItems.IndexOf(item) < 0)
                {
                    mNeedRefreshItems.Add(item);
                }
            }
        }

        public void UpdateListItemVisible(IListViewLayout layout, List<ListViewLogicItem> itemlist)
        {
            mThisFrameShow.Clear();
            // The list is cleared first so it holds only what the layout reports for this update.
            layout.CalcShowItems(itemlist, ref mThisFrameShow);

            mToShow.Clear();
            mToHide.Clear();
            mToRefresh.Clear();

            //确定要显示的单元
            SysUtil.CollectionMinus(mThisFrameShow, mLastFrameShow, ref mToShow);

            //确定要隐藏的单元
            SysUtil.CollectionMinus(mLastFrameShow, mThisFrameShow, ref mToHide);

            //确定要刷新的单元
            SysUtil.CollectionMinus(mNeedRefreshItems, mToShow, ref mToRefresh);

            // Reused as output: it gets pending items minus newly shown ones (they become visible
            // anyway) minus hidden ones. It is cleared before the loop and again after it, so each
            // request is handled once.
            mNeedRefreshItems.Clear();
            SysUtil.CollectionMinus(mToRefresh, mToHide, ref mNeedRefreshItems);
            for (int i = 0; i < mNeedRefreshItems.Count; i++)
            { 
                var item = mNeedRefreshItems[i];
                // Released items are skipped even if queued.
                if (!item.IsReleased)
                {
                    item.ForceRefresh();
                }
            }
            mNeedRefreshItems.Clear();

            //隐藏单元
            for (int i = 0; i < mToHide.Count; i++)
            {
                var item = mToHide[i];
                item.SetVisible(false);
            }

            //显示单元
            for (int i = 0; i < mToShow.Count; i++)
            {
                var item = mToShow[i];
                item.SetVisible(true);
            }

            // Swapping the buffers makes this update's visible set the baseline for the next diff.
            var tmp = mLastFrameShow;
            mLastFrameShow = mThisFrameShow;
            mThisFrameShow = tmp;
        }
    }

    //创建列表项的布局
    abstract class IListViewLayout
    {
        public abstract bool IsVert { get; }
        public abstract void DoLayout(List<ListViewLogicItem> items);
        public abstract void DoLayoutAppend(List<ListViewLogicItem> items);
        public abstract void CalcShowItems(List<ListViewLogicItem> items, ref List<ListViewLogicItem> visible_items);
        //获取布局大小
        public abstract float GetDocSize();
        //获取布局坐标
        public abstract float GetDocPosition();
        //设置布局坐标
        public abstract void SetDocPosition(float pos);

        //返回值：content_size
        public static float GetDocSize(Transform container_trans, Transform vp_trans, bool is_vert)
        {
            var rt = container_trans.GetComponent<RectTransform>();
            var vp_rt = vp_trans.GetComponent<RectTransform>();
            var rect = rt.rect;
            var vp_rect = vp_rt.rect;
            if (is_vert)
            {
                // Gives the scrollable range, clamped at zero; for example, height 1000 with a 400
                // viewport gives 600, and height 300 gives 0.
                var content_size = rect.height - vp_rect.height;
                content_size = content_size > 0 ? content_size : 0; 
                return content_size;
            }
            else
            {
                var content_size = rect.width - vp_rect.width;
                content_size = content_size > 0 ? content_size : 0;
                return content_size;
            }
        }

        //返回值：content_point
        public static float GetDocPosition(Transform container_trans, bool is_vert)
        {
            var rt = container_trans.GetComponent<RectTransform>();
            Vector2 anchoredPos = rt.anchoredPosition;
            if(is_vert)
            {
                return anchoredPos.y;
            }
            else
            {
                // The x value is negated so that scrolling right gives a growing positive offset;
                // SetDocPosition applies the inverse, so reading back after setting pos returns
                // pos.
                return -anchoredPos.x;
            }
        }

        public static void SetDocPosition(Transform container_trans, float pos, bool is_vert)
        {
            var rt = container_trans.GetComponent<RectTransform>();
            var anchoredPos = rt.anchoredPosition;
            if(is_vert)
            {
                anchoredPos.y = pos;
            }
            else
            {
                anchoredPos.x = -pos;
            }

            rt.anchoredPosition = anchoredPos;
        }

        //返回值： viewport_point
        //减0.5是因为chain position是用左下角来计算的，viewport_point需要用中心点来计算
        public static void CalcViewPort(Transform container_trans, Transform vp_trans, bool is_vert, ref Vector2 vp)
        {
            var rt = container_trans.GetComponent<RectTransform>();

            var rect = container_trans.GetComponent<RectTransform>().rect;
            var vp_rect = vp_trans.GetComponent<RectTransform>().rect;
            var anchoredPos = rt.anchoredPosition;
            // The visible window is widened by half a viewport on each side.
            float a = 0.5f;
            if (is_vert)
            {
                float vph = vp_rect.size.y;
                float p = anchoredPos.y;
                // Trace: anchored y 200 and viewport 400 give p -200, e -600, then p 0 (capped at
                // 0) and e -800, so vp is (0, -800).
                p = -p;

                {
                    float e = p - vph;
                    p += vph * a;
                    p = p > 0 ? 0 : p;
                    e -= vph * a;
                    vp.x = p;
                    vp.y = e;
                }
            }
            else
            {
                float vpw = vp_rect.size.x;
                float p = anchoredPos.x;
                // Trace: anchored x -300 and viewport 400 give p 300, e 700, then p 100 (floored
                // at 0) and e 900, so vp is (100, 900).
                p = -p;

                {
                    float e = p + vpw;
                    p -= vpw * a;
                    p = p < 0 ? 0 : p;
                    e += vpw * a;
                    vp.x = p;
                    vp.y = e;
                }
            }
        }
    }
}
