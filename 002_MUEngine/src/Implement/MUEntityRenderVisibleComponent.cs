/*
 * Turns visibility bits into the entity's render visibility and animator state, with an optional
 * named lock that overrides the bits. Callers change one bit or the whole mask. The result is
 * pushed through ApplyRenderVisible only when it changes, and the animator is updated every time.
 * Every change, lock and unlock is repeated on attached entities through MUEntityAttachComponent.
 * Bits listed in the animator or ACT masks are left out when those enable checks are worked out.
 * Renderer switching uses a weak-reference cache filled on first use.
 */
using MUEngine.Critters;
using System;
using UnityEngine;

namespace MUEngine.Implement
{
    internal class MUEntityRenderVisibleComponent : MUEntityComponent
    {
        private int mRenderVisibleMask = 0;
        private int mEnableMaskForAnimator = 0;
        private int mInternalEnableMaskForAnimator = 0;
        private int mEnableMaskForACT = 0;

        /// <summary>
        /// Filled once, on the first call that finds a GameObject, and never rebuilt, so renderers
        /// added later are not covered.
        /// </summary>
        private System.WeakReference[] mRendersWeakRefList;

        public bool ResultRenderVisible
        {
            get
            {
                return BitBool.IsTrue(mRenderVisibleMask);
            }
        }

        public bool CustomVisible
        {
            get
            {
                return BitBool.IsTrue(mRenderVisibleMask, 0);
            }
            set
            {
                SetRenderVisibleWithFlag(0, value);
            }
        }

        public bool LogicVisible
        {
            get
            {
                return BitBool.IsTrue(mRenderVisibleMask, 1);
            }
            set
            {
                SetRenderVisibleWithFlag(1, value);
            }
        }

        /// <summary>
        /// An empty string means no lock is held.
        /// </summary>
        private string mRenderVisibleLock = "";
        private bool mLockVisible = true;

        public MUEntityRenderVisibleComponent()
        {
            // 在【mInternalEnableMaskForAnimator】中预埋了flag(2)的标记
            // 这样做为了使用 BitSetLogic.SetBit(mRenderVisibleMask, flag); (等价于 mRenderVisibleMask |= flag)
            // 来代替 BitBool.SetBool(mRenderVisibleMask, flag, value);
            // 因为前者比后者快了35%
            // [mInternalEnableMaskForAnimator 摆脱不了不通过外部Flag的情况下，控制动画的使用]
            mInternalEnableMaskForAnimator = BitSetLogic.SetBit(mInternalEnableMaskForAnimator, 2);
        }

        internal override void OnLoadGameObject()
        {
            base.OnLoadGameObject();
            ApplyRenderVisible();
        }

        public void LockRenderVisible(string lock_name, bool val)
        {
            // Only the first lock name takes effect. Another name while locked changes nothing
            // here but is still passed to attachments.
            if (mRenderVisibleLock != "")
            {
                if (mRenderVisibleLock == lock_name)
                {
                    mLockVisible = val;
                    ApplyRenderVisible();
                    //设置动画机的使用与渲染的可见与否无关
                    Entity.SetAnimatorEnable(val);
                }
            }
            else
            {
                mRenderVisibleLock = lock_name;
                mLockVisible = val;
                ApplyRenderVisible();
                Entity.SetAnimatorEnable(val);
            }

            WalkAttaches((Entity ent) =>
            {
                ent.LockRenderVisible(lock_name, val);
            });
        }

        public void UnlockRenderVisible(string lock_name)
        {
            // The wrong name leaves the lock in place and changes nothing here. With no lock held,
            // visibility and the animator are simply applied again from the mask.
            if (mRenderVisibleLock != "")
            {
                if (mRenderVisibleLock == lock_name)
                {
                    mRenderVisibleLock = "";
                    ApplyRenderVisible();
                    ApplyAnimatorEnable();
                }
            }
            else
            {
                //解锁失败，没有对应上锁的目标
                ApplyRenderVisible();
                ApplyAnimatorEnable();
            }

            WalkAttaches((Entity ent) =>
            {
                ent.UnlockRenderVisible(lock_name);
            });
        }

        // 设置标记位对应获得的可见值，获得最后的可见结果【ResultRenderVisible】
        // 按照第一位是自定义可见；第二位是逻辑设定的
        // ResultRenderVisible = CustomVisible && LogicVisible;
        public void SetRenderVisibleWithFlag(int flag, bool value)
        {
            // 如果之前是可见，则可能更新成不可见
            // 如果之前是不可见，则可能更新成可见
            // 所以遵循这样的规则：
            // 1.如果之前渲染是可见的，那么在更新flag值后，如果得到结果仍未可见，那么不调用更新可见的函数,否则需要更新可见性的结果
            // 2.如果之前的渲染结果是不可见的，那么在更新flag值后，如果得到的结果仍为不可见，那么不调用更新可见的函数，否则需要更新可见性的结果
            // 原理是如果结果不变，不调用不必要的函数，减少方法调用开销
            bool result_visible = ResultRenderVisible;

            // 设置指定标记位【BitBool.SetBool】，然后进行相应的逻辑
            mRenderVisibleMask = BitBool.SetBool(mRenderVisibleMask, flag, value);

            // While locked, ApplyRenderVisible still applies the lock value, so a change here
            // shows only after unlocking.
            bool new_result_visible = ResultRenderVisible;
            if (result_visible != new_result_visible)
            {
                // 根据mask的可见值，设置Game节点的实际可见性
                ApplyRenderVisible();
            }

            //---------------根据实际的可见值，设置动画机是否可使用
            ApplyAnimatorEnable();


            // Attachments get the same single bit, not this entity's whole mask.
            WalkAttaches((Entity ent) =>
            {
                ent.SetRenderVisibleWithFlag(flag, value);
            });
        }

        //给server entity组用的接口
        internal void SetRenderVisibleWithWholeFlag(int whole_flag)
        {
            // 如果之前是可见，则可能更新成不可见
            // 如果之前是不可见，则可能更新成可见
            // 所以遵循这样的规则：
            // 1.如果之前渲染是可见的，那么在更新flag值后，如果得到结果仍未可见，那么不调用更新可见的函数,否则需要更新可见性的结果
            // 2.如果之前的渲染结果是不可见的，那么在更新flag值后，如果得到的结果仍为不可见，那么不调用更新可见的函数，否则需要更新可见性的结果
            // 原理是如果结果不变，不调用不必要的函数，减少方法调用开销
            bool result_visible = ResultRenderVisible;

            // This replaces every bit, including the custom and logic flags.
            mRenderVisibleMask = whole_flag;

            bool new_result_visible = ResultRenderVisible;
            if (result_visible != new_result_visible)
            {
                // 根据mask的可见值，设置Game节点的实际可见性
                ApplyRenderVisible();
            }

            //---------------根据实际的可见值，设置动画机是否可使用
            ApplyAnimatorEnable();

            WalkAttaches((Entity ent) =>
            {
                ent.SetRenderVisibleWithWholeFlag(whole_flag);
            });
        }

        private void WalkAttaches(Action<Entity> callback)
        {
            if (callback == null)
            {
                return;
            }

            MUEntityAttachComponent ac = this.Entity.GetComponent<MUEntityAttachComponent>();
            if (ac != null)
            {
                ac.WalkAttaches(callback);
            }
        }

        public void SetEnableFlagForAnimator(int flag)
        {
            // Bits are only added; nothing here clears them.
            mEnableMaskForAnimator = BitSetLogic.SetBit(mEnableMaskForAnimator, flag);
        }

        public void ApplyRenderVisible()
        {
            // 设置与锁定逻辑相关
            if (mRenderVisibleLock != "")
            {
                // 设置为上锁的参数
                Entity.SetRenderVisibleImpl(mLockVisible);
            }
            else
            {
                // 获得最终的可见结果
                bool bResultRenderVisible = BitBool.IsTrue(mRenderVisibleMask);

                Entity.SetRenderVisibleImpl(bResultRenderVisible);
            }
        }

        private void ApplyAnimatorEnable()
        {
            //---------------更新动画机使用的灵活性
            // 更新实现原理：根据实际控制变量&~(内部和外部的控制变量)
            // 按照预设，当实际变量不可见设为0；需要参与动画的标记位mask是1
            // 当实际的可见结果原来是0100，规定预设的内部和外部mask为1111（所以最后个设置为1代表动画不使用，0代表动画使用）
            // 最后(~(mask))的结果是0000，表达的意义是可以使用动画
            bool bResultAnimatorEnable = BitBool.IsTrue(mRenderVisibleMask & ~(mInternalEnableMaskForAnimator | mEnableMaskForAnimator));
            Entity.SetAnimatorEnable(bResultAnimatorEnable);
        }

        public int GetRenderVisibleMask()
        {
            return mRenderVisibleMask;
        }

        public void SetEnableFlagForACT(int flag)
        {
            mEnableMaskForACT = BitSetLogic.SetBit(mEnableMaskForACT, flag);
        }

        public bool IsACTEnable()
        {
            // Same rule as the animator check, using the ACT mask.
            return BitBool.IsTrue(mRenderVisibleMask & ~mEnableMaskForACT);
        }

        public void OnUpdateRenderVisibleImpl(bool visible)
        {
            if (mRendersWeakRefList == null && Entity.GameObject != null)
            {
                var rends = Entity.GameObject.GetComponentsInChildren<Renderer>();
                // The cache is built only when a GameObject exists, so an early call with none
                // does nothing and the build is tried again later.
                if (rends == null)
                {
                    return;
                }

                mRendersWeakRefList = new System.WeakReference[rends.Length];
                for (int i = 0; i < rends.Length; ++i)
                {
                    mRendersWeakRefList[i] = new System.WeakReference(rends[i]);
                }
            }

            if (mRendersWeakRefList == null)
            {
                return;
            }

            foreach (var weakRend in mRendersWeakRefList)
            {
                if (weakRend.IsAlive)
                {
                    var rend = weakRend.Target as Renderer;
                    // The comparison is typed as Renderer, so Unity's null check also skips
                    // renderers that have been destroyed.
                    if (rend != null)
                        rend.enabled = visible;
                }
            }
        }
    }
}
