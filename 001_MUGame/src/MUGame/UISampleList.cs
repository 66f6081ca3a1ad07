using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// A list over a ScrollRect whose items are the active children of its content, in sibling
    /// order. Item size and direction come from the UIListComponent on the object; without one
    /// the list is vertical and the size is the first item's.
    /// </summary>
    public class UISampleList : GameUIComponent
    {
        protected ScrollRect mScrollRect;
        protected RectTransform mContainerTrans;
        protected Vector2 mItemSize;
        protected bool mIsVertList = true;
        protected List<UISampleListItem> mSortedItemList = new List<UISampleListItem>();
        protected int mMaxItemCountInView;

        protected override void OnInit()
        {
            base.OnInit();
            mScrollRect = GetComponent<ScrollRect>();
            mContainerTrans = mScrollRect.content;
            UIListComponent config = GetComponent<UIListComponent>();
            if (config != null)
            {
                mIsVertList = config.IsVert;
                mItemSize = config.ItemSize;
            }
            mSortedItemList.Clear();
            for (int i = 0; i < mContainerTrans.childCount; i++)
            {
                GameObject child = mContainerTrans.GetChild(i).gameObject;
                if (!child.activeSelf)
                {
                    continue;
                }
                UISampleListItem item = Make<UISampleListItem>(child);
                item.templateName = child.name;
                item.sortOrder = mSortedItemList.Count;
                mSortedItemList.Add(item);
            }
            if (mItemSize == Vector2.zero && mSortedItemList.Count > 0)
            {
                mItemSize = new Vector2(mSortedItemList[0].Width, mSortedItemList[0].Height);
            }
            RectTransform viewport = mScrollRect.viewport != null ? mScrollRect.viewport : (RectTransform)mScrollRect.transform;
            float viewSize = mIsVertList ? viewport.rect.height : viewport.rect.width;
            float itemSize = mIsVertList ? mItemSize.y : mItemSize.x;
            mMaxItemCountInView = itemSize > 0 ? Mathf.FloorToInt(viewSize / itemSize) : 0;
        }

        /// <summary>
        /// Scrolls so that the item at index count is at the start of the view.
        /// </summary>
        public virtual void MovePanelByItemCount(int count)
        {
            mScrollRect.StopMovement();
            Vector2 pos = mContainerTrans.anchoredPosition;
            if (mIsVertList)
            {
                pos.y = mItemSize.y * count;
            }
            else
            {
                pos.x = -mItemSize.x * count;
            }
            mContainerTrans.anchoredPosition = pos;
        }
    }
}
