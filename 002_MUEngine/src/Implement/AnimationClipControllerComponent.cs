/*
 * Drives an actor's pose straight from one AnimationClip instead of its Animator. StartControl
 * loads the clip through the actor's preload, turns the Animator off under this component's flag
 * and resets the time. While the component is enabled and not paused, Update samples the clip
 * every frame; Sample jumps to a normalized point and pauses, and StopControl hands control back
 * to the Animator. The clip is held only through a WeakReference, so each sampling path first
 * checks that it is still alive.
 */
using UnityEngine;

using System;

namespace MUEngine.Implement
{
    class AnimationClipControllerComponent : MUEntityComponent
    {
        /// <summary>
        /// -1 until a clip has loaded; GetClipPlayPercent treats any value at or below zero as no
        /// progress.
        /// </summary>
        float mLength = -1f;
        int mIDSeed = 0;

        string mTriggerName = string.Empty;
        public string ClipName { get { return mTriggerName; } }
        public bool Paused { get { return mPaused; } }
        public override void Start()
        {
            base.Start();
            // Starts disabled, so Update does nothing until StartControl or Continue enables it.
            Enable = false;
        }
        float mCurTime = 0f;
        bool mPaused = false;

        WeakReference mClipRef = null;

        public override void Update()
        {
            base.Update();
            if (mClipRef == null || !mClipRef.IsAlive)
                return;
            if (mPaused)
                return;

            AnimationClip clip = mClipRef.Target as AnimationClip;
            mCurTime += Time.deltaTime;
            // Once time passes the clip length it wraps to zero, but this frame still shows the
            // final pose. For example, with length 2 and time 2.01 it samples at 2, and the next
            // frame samples at that frame's deltaTime.
            if (mCurTime > mLength)
            {
                mCurTime = 0f;
                clip.SampleAnimation(Entity.GameObject, mLength);
            }
            else
            {
                clip.SampleAnimation(Entity.GameObject, mCurTime);
            }
        }

        public void StartControl(string name, bool autoUpdate)
        {
            mTriggerName = name;
            // The setup runs inside the preload callback, which may fire later, and it reads
            // mClipRef as set by GetClip.
            GetClip(name, (ani) =>
            {
                if (mClipRef == null || !mClipRef.IsAlive)
                    return;

                AnimationClip aniclip = mClipRef.Target as AnimationClip;
                mLength = aniclip.length;

                MUActorEntity entity = Entity as MUActorEntity;
                entity.SetAnimatorEnable(false, ActorAnimatorEnableFlag.AnimationClipController);
                // With autoUpdate false the clip is bound, but the pose only changes through
                // Sample.
                if (autoUpdate)
                {
                    Enable = true;
                }
                else
                {
                    Enable = false;
                }
                mPaused = false;
                mCurTime = 0f;
            });
        }

        public void Pause()
        {
            mPaused = true;
        }
        public void Continue()
        {
            mPaused = false;
            MUActorEntity entity = Entity as MUActorEntity;
            entity.SetAnimatorEnable(false, ActorAnimatorEnableFlag.AnimationClipController);
            Enable = true;
        }
        public void StopControl()
        {
            MUActorEntity entity = Entity as MUActorEntity;
            entity.SetAnimatorEnable(true, ActorAnimatorEnableFlag.AnimationClipController);
            Enable = false;
            mCurTime = 0f;
        }

        public void Sample(float time)
        {
            if (mClipRef == null || !mClipRef.IsAlive)
                return;

            MUActorEntity entity = Entity as MUActorEntity;
            entity.SetAnimatorEnable(false, ActorAnimatorEnableFlag.AnimationClipController);

            // Clamps to 0..1 and then scales by the clip length, so 0.5 on a 3 s clip samples at
            // 1.5 s. It ends paused, so Update keeps that pose.
            time = time < 0f ? 0f : time;
            time = time > 1f ? 1f : time;

            time *= mLength;
            mCurTime = time;
            AnimationClip clip = mClipRef.Target as AnimationClip;
            clip.SampleAnimation(Entity.GameObject, mCurTime);
            mPaused = true;
        }

        public float GetClipPlayPercent()
        {
            if (mLength <= 0)
                return 0f;
            return mCurTime / mLength;
        }

        private void GetClip(string trigger_name, Action<WeakReference> callback)
        {
            var actor = Entity as MUActorEntity;
            if (actor == null)
                return;

            // Looks the clip up by the Animator hash of the trigger name and keeps only the first
            // clip returned. An empty list or a null first clip clears mClipRef before the
            // callback runs.
            actor.PreloadAnim(Animator.StringToHash(trigger_name), (succ, ani_lst) =>
            {
                if (ani_lst.Length == 0)
                {
                    mClipRef = null;
                    callback(mClipRef);
                    return;
                }
                AnimationClip clip = ani_lst[0];
                if (clip != null)
                    mClipRef = new WeakReference(clip);
                else
                    mClipRef = null;

                callback(mClipRef);
                });
        }

        int NextID()
        {
            return ++mIDSeed;
        }

        public int GetNowID()
        {
            return mIDSeed;
        }
    }
}
