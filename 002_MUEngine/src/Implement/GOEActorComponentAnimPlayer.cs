/*
 * Drives the Animator on one component GameObject: it fires triggers by name hash and cross-fades
 * the extra layers back to a state named "default". Requests are ignored when the object had no
 * Animator or controller at construction, or when it is currently inactive. A trigger is set only
 * when the controller declares a trigger parameter with that hash.
 */
using UnityEngine;
using EngineInternalClass;

namespace MUEngine.Implement
{
    class GOEActorComponentAnimPlayer
    {
        Animator mAni ;
        AnimatorControllerParameter[] mParams;
        GameObject mGo;
        /// <summary>
        /// Fixed at construction; adding an Animator or controller later doesn't make this player
        /// usable.
        /// </summary>
        bool mIsValid;

        public GameObject CompGo
        {
            get { return mGo; }
        }

        public GOEActorComponentAnimPlayer(GameObject comp_obj)
        {
            mAni = comp_obj.GetComponent<Animator>();
            if (mAni != null && mAni.runtimeAnimatorController != null )
            {
                // Parameters are read only while the object is active; otherwise HasTrigger reads
                // them later.
                if (comp_obj.activeSelf)
                {
                    mParams = mAni.parameters;
                }
                mIsValid = true;
            }
            else
            {
                mIsValid = false;
            }

            mGo = comp_obj;
        }

        public void PlayAnimByAnimator(int trigger_hash)
        {
            if ( !mIsValid )
            {
                return;
            }

            if (mGo.activeSelf == false)
            {
                return;
            }
            if ( !HasTrigger(trigger_hash))
            {
                return;
            }
            mAni.SetTrigger(trigger_hash);
        }

        public void CancelAction( float duration )
        {
            if (!mIsValid)
            {
                return;
            }
            if (mGo.activeSelf == false)
            {
                return;
            }
            // The loop starts at 1, so the base layer is left alone.
            for (int i = 1; i < mAni.layerCount; ++i)
            {
                mAni.CrossFade("default", duration, i);
            }
        }

        bool HasTrigger(int trigger_hash)
        {
            // A missing or empty parameter list is read again on each check while the object is
            // active.
            if (mParams == null || mParams.Length == 0 )
            {
                if (mGo.activeSelf)
                {
                    mParams = mAni.parameters;
                }
            }

            if (mParams == null)
            {
                return false;
            }

            foreach (AnimatorControllerParameter param in mParams)
            {
                // Only Trigger parameters count; a bool or float parameter with the same hash
                // doesn't.
                if (param.type == AnimatorControllerParameterType.Trigger && param.nameHash == trigger_hash)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
