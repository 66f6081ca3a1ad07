/*
 * Keeps a scrolling list snapped so that one item is in focus. SetFocusItemIndex must be called to
 * attach the callbacks and the scroll listener. From then on, each scroll change turns the
 * container position into an item index, reports it offset by a base, and records that item's
 * center. A per-frame update passed to ScrollDragEventListener eases the container onto that
 * center once scrolling slows, and fires a near-stop event once per change. When drag focus is on,
 * starting a drag tweens the list one item forward or back instead.
 */
using UnityEngine;
using GOGUI;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace MUGame
{
    public class UISampleFocusList : UISampleList
    {
        private const string TEMPLATE = "Template";

        /// <summary>
        /// Receives the focused index plus mFocusItemBase, fired only when the index changes.
        /// </summary>
        Action<int> OnFocusedItemChanged;

        /// <summary>
        /// Last index reported; -1 forces the next scroll check to treat the index as new and
        /// report it.
        /// </summary>
        int mLastMovedItemCount = -1;

        int mTimerID = -1;
        int mFocusItemBase;

        Action OnListNearStopMove;

        bool mIsDraging;
        /// <summary>
        /// Cleared while a drag is in progress so the per-frame easing does not fight the finger,
        /// and set again when the drag ends.
        /// </summary>
        bool mNeedAutoCenter = true;

        float mFocusedItemCenterY;
        float mFocusedItemCenterX;
        /// <summary>
        /// When the list enters a new item's slot slower than this speed, its momentum is cut so
        /// the easing can take over.
        /// </summary>
        float mStopSpeed = 150f;

        /// <summary>
        /// Set on each index change and cleared by DoUpdate after one near-stop call.
        /// </summary>
        bool mNeedSendNearStopEvent;
        bool mUseDragFocus;

        protected override void OnInit()
        {
            base.OnInit();
            // ScrollRect scales its velocity by this rate per second, so a low value makes
            // momentum die out quickly.
            mScrollRect.decelerationRate = 0.02f;
            ScrollDragEventListener scrollListener = ScrollDragEventListener.Get(gameObject);
            scrollListener.mUpdateDelegate = DoUpdate;
            AddDragStartCallBack2(OnDragStart);
            AddDragEndCallBack2(OnDragEnd);
        }

        public bool UseDragFocus
        {
            get { return mUseDragFocus; }
            set { mUseDragFocus = value; }
        }

        void OnDragStart(GameObject go, Vector2 delta)
        {
            mNeedAutoCenter = false;
            if (!mUseDragFocus)
            {
                return;
            }
            // Example: item width 100, container x -260 gives posX 310, so the offset is 3.
            float posX = -mContainerTrans.anchoredPosition.x + mItemSize.x / 2;
            int itemCountOffset = mIsVertList
                ? Mathf.FloorToInt((mContainerTrans.anchoredPosition.y + mItemSize.y / 2) / mItemSize.y)
                : Mathf.FloorToInt(posX / mItemSize.x);
            if (itemCountOffset < 0)
            {
                itemCountOffset = 0;
            }
            if (!mIsVertList)
            {
                // A leftward drag moves to the next item, and a rightward drag moves to the
                // previous one.
                if (delta.x < 0)
                {
                    // Horizontal index is derived from x; the vertical branch below uses y.
                    DragMovePanelToItem(itemCountOffset + 1);
                }
                else
                {
                    DragMovePanelToItem(itemCountOffset - 1);
                }
            }
            else
            {
                if (delta.y < 0)
                {
                    DragMovePanelToItem(itemCountOffset + 1);
                }
                else
                {
                    DragMovePanelToItem(itemCountOffset - 1);
                }
            }
        }

        void OnDragEnd(GameObject go, Vector2 delta)
        {
            mNeedAutoCenter = true;
        }

        public void SetStopSpeed(float s)
        {
            mStopSpeed = s;
        }

        /// <summary>
        /// Tweens the container over 0.6 seconds so the item at itemIndex is at the start of the
        /// view. It does nothing when all items fit in view or the index is out of range. Example:
        /// 10 items with 4 in view allow indices 0 to 6.
        /// </summary>
        public virtual void DragMovePanelToItem(int itemIndex)
        {
            int totalCount = mSortedItemList.Count;
            if (totalCount <= mMaxItemCountInView)
            {
                return;
            }
            if (itemIndex < 0)
            {
                return;
            }
            if (itemIndex > totalCount - mMaxItemCountInView)
            {
                return;
            }
            // Stops ScrollRect momentum so it does not move the container while the tween runs.
            mScrollRect.StopMovement();

            if (mIsVertList)
            {
                Vector3 pos = mContainerTrans.localPosition;
                pos.y = mItemSize.y * itemIndex;
                TweenPosition tp = UITweener.Begin<TweenPosition>(mContainerTrans.gameObject, 0.6f);

                tp.from = mContainerTrans.localPosition;
                tp.to = pos;
                tp.SetOnFinishedOneShot(OnDragMoveTweenFinished);

            }
            else
            {
                Vector3 pos = mContainerTrans.localPosition;
                // Horizontal lists scroll by moving the container left, so x is negative: index 3
                // with width 100 gives -300.
                pos.x = -mItemSize.x * itemIndex;
                TweenPosition tp = UITweener.Begin<TweenPosition>(mContainerTrans.gameObject, 0.6f);

                tp.from = mContainerTrans.localPosition;
                tp.to = pos;
                tp.SetOnFinishedOneShot(OnDragMoveTweenFinished);
            }

        }

        private void OnDragMoveTweenFinished()
        {
            // Stops any movement left after the tween and reports the stop at once, because
            // DoUpdate only reports after a scroll index change.
            mScrollRect.StopMovement();
            if (OnListNearStopMove != null)
            {
                OnListNearStopMove();
            }
        }

        private void OnSrollRectValueChanged()
        {

            if (mIsVertList)
            {
                // Adding half an item makes the index switch at item midpoints. Example: height
                // 100 and y 160 give 210, so the index is 2 and the center target is 200.
                float posY = mContainerTrans.anchoredPosition.y + mItemSize.y / 2;
                int itemCountOffset = Mathf.FloorToInt(posY / mItemSize.y);
                if (itemCountOffset < 0)
                {
                    itemCountOffset = 0;
                }
                if (itemCountOffset != mLastMovedItemCount)
                {
                    if (mNeedAutoCenter)
                    {
                        if (Mathf.Abs(mScrollRect.velocity.y) < mStopSpeed)
                        {
                            mScrollRect.StopMovement();
                        }
                    }
                    DoOnFocusedItemChanged(itemCountOffset + mFocusItemBase);
                    mLastMovedItemCount = itemCountOffset;
                    mFocusedItemCenterY = mItemSize.y * itemCountOffset;
                    mNeedSendNearStopEvent = true;

                }
            }
            else
            {
                float posX = -mContainerTrans.anchoredPosition.x + mItemSize.x / 2;
                int itemCountOffset = Mathf.FloorToInt(posX / mItemSize.x);
                if (itemCountOffset < 0)
                {
                    itemCountOffset = 0;
                }
                if (itemCountOffset != mLastMovedItemCount)
                {
                    if (mNeedAutoCenter)
                    {
                        if (Mathf.Abs(mScrollRect.velocity.x) < mStopSpeed)
                        {
                            mScrollRect.StopMovement();
                        }
                    }
                    // Reports the index offset by the base passed to SetFocusItemIndex, so callers
                    // get their own numbering.
                    DoOnFocusedItemChanged(itemCountOffset + mFocusItemBase);
                    mLastMovedItemCount = itemCountOffset;
                    mFocusedItemCenterX = mItemSize.x * itemCountOffset;
                    mNeedSendNearStopEvent = true;

                }
            }

        }

        void DoOnFocusedItemChanged(int index)
        {
            if (OnFocusedItemChanged != null)
            {
                OnFocusedItemChanged(index);
            }
        }

        #region IGameComponent
        public override void Dispose()
        {
            base.Dispose();
            OnFocusedItemChanged = null;
            OnListNearStopMove = null;
        }
        #endregion IGameComponent

        #region IGameUIComponent
        public void SetFocusItemIndex(int index, Action<int> handler, Action handler2)
        {
            OnFocusedItemChanged = handler;
            OnListNearStopMove = handler2;
            mFocusItemBase = index;
            // Adds a new scroll listener on every call.
            mScrollRect.onValueChanged.AddListener(delegate (Vector2 a)
            {
                OnSrollRectValueChanged();
            });
        }
        #endregion IGameUIComponent

        public override void MovePanelByItemCount(int count)
        {
            base.MovePanelByItemCount(count);
            // Resetting the last index makes the next check report the focus after the jump, even
            // when the index did not change.
            mLastMovedItemCount = -1;
            OnSrollRectValueChanged();
        }

        public override void OnShow(object param)
        {
            base.OnShow(param);
            mLastMovedItemCount = -1;
            // Turns easing off while showing, so the list reports its focus but does not snap
            // until a drag ends.
            mNeedAutoCenter = false;
            OnSrollRectValueChanged();
        }

        private void DoUpdate(float dt)
        {
            if (mIsVertList)
            {
                if (mNeedAutoCenter)
                {
                    // Easing starts only once ScrollRect's own velocity has nearly died, at 30
                    // units per second or less.
                    if (Mathf.Abs(mScrollRect.velocity.y) <= 30)
                    {
                        if (mNeedSendNearStopEvent)
                        {
                            mNeedSendNearStopEvent = false;
                            if (OnListNearStopMove != null)
                            {
                                OnListNearStopMove();
                            }
                        }

                        Vector2 v = mContainerTrans.anchoredPosition;
                        // SmoothStep clamps 10 * dt to 0..1. At dt 0.016 that is 0.16, which
                        // smooths to about 0.069, so about 7% of the remaining gap closes each
                        // frame.
                        v.y = Mathf.SmoothStep(v.y, mFocusedItemCenterY, 10 * dt);

                        mContainerTrans.anchoredPosition = v;
                        // Within 0.01 units the item counts as centered and easing stops until the
                        // next drag end.
                        if (Mathf.Abs(v.y - mFocusedItemCenterY) < 0.01f)
                        {
                            mNeedAutoCenter = false;
                        }
                    }
                }
            }
            else
            {
                if (mNeedAutoCenter)
                {
                    if (Mathf.Abs(mScrollRect.velocity.x) <= 30)
                    {
                        if (mNeedSendNearStopEvent)
                        {
                            mNeedSendNearStopEvent = false;
                            if (OnListNearStopMove != null)
                            {
                                OnListNearStopMove();
                            }
                        }

                        Vector2 v = mContainerTrans.anchoredPosition;
                        // Works on the negated x so that it compares directly with
                        // mFocusedItemCenterX, which is stored as a positive offset.
                        float x = -v.x;
                        x = Mathf.SmoothStep(x, mFocusedItemCenterX, 10 * dt);
                        v.x = -x;
                        mContainerTrans.anchoredPosition = v;
                        if (Mathf.Abs(x - mFocusedItemCenterX) < 0.01f)
                        {
                            mNeedAutoCenter = false;
                        }
                    }
                }
            }
        }
    }
}
