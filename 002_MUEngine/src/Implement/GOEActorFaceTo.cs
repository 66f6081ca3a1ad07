/*
 * Entity component that turns a named head bone to look at a target transform on each LateUpdate.
 * The bone is found by a depth-first name search from the entity's root. The search is retried on
 * every LateUpdate while the bone is missing, and the entity is known only after OnLoadGameObject.
 * A turn that would swing the head too far from its local front is undone, leaving the pose it had
 * before the turn.
 */
using UnityEngine;
using MUEngine;

namespace MUEngine.Implement
{
    class GOEActorFaceTo : MUEntityComponent
    {
        MUEngine.MUActorEntity mEntity ;
        Transform mHeadTrans;
        Transform mFaceTarget;

        /// <summary>
        /// Kept so the bone search can be repeated while the transform isn't found yet.
        /// </summary>
        string mHeadBoneName = "";
		
		public GOEActorFaceTo()
		{}

		public override void OnDestroy()
        {
            base.OnDestroy();
            mEntity = null;
            mHeadTrans = null;
            mFaceTarget = null;
            mHeadBoneName = "";
        }

        internal override void OnLoadGameObject()
        {
            base.OnLoadGameObject();
            mEntity = Entity as MUEngine.MUActorEntity;
        }

        public void SetupFaceTarget( string headbone_name , Transform target )
        {
            mHeadBoneName = headbone_name;
            // Returns null before OnLoadGameObject or when no bone has this name; LateUpdate then
            // keeps retrying.
            mHeadTrans = FindBone(headbone_name);
            mFaceTarget = target;
        }

        public void ClearFaceTarget()
        {
            mHeadTrans = null;
            mFaceTarget = null;
            mHeadBoneName = "";
        }

        public override void LateUpdate()
        {
            base.LateUpdate();
            if ( mHeadTrans == null && mHeadBoneName != "" )
            {
                mHeadTrans = FindBone(mHeadBoneName);
            }
            if (mFaceTarget == null || mHeadTrans == null )
            {
                return;
            }
            // Saved so that an out-of-range turn can be undone.
            Quaternion last = mHeadTrans.localRotation;
            mHeadTrans.forward = (mFaceTarget.position - mHeadTrans.position).normalized;
            Quaternion other = Quaternion.AngleAxis(90, new Vector3(1, 0, 0));
            Quaternion yRo = Quaternion.AngleAxis(-90, new Vector3(0,1,0));
            mHeadTrans.localRotation = mHeadTrans.localRotation * other * yRo;
            Vector3 front = new Vector3(0, 0, 1);
            Vector3 forward = mHeadTrans.localRotation * front;
            // Both vectors are unit length, so a dot below 0.5 means the new local front is more
            // than 60 degrees from (0,0,1). E.g. a head pointing straight sideways gives 0 and is
            // reverted.
            float dot = Vector3.Dot(forward, front);
            if (dot < 0.5)
            {
                mHeadTrans.localRotation = last;
            }
        }

        Transform FindBone( string bone_name )
        {
            // Null until OnLoadGameObject has cast the owner.
            if (mEntity == null)
            {
                return null;
            }
            Transform root_transform = mEntity.GameObject.transform;
            Transform bone = FindBone_Recursive(root_transform, bone_name);
            return bone;
        }

        /// <summary>
        /// Pre-order search that includes parent_bone itself. The first exact-name match wins, so a
        /// duplicate name deeper or later in the tree is never returned.
        /// </summary>
        Transform FindBone_Recursive(Transform parent_bone, string bone_name)
        {
            if (parent_bone.name == bone_name)
            {
                return parent_bone;
            }
            int child_cnt = parent_bone.childCount;
            for (int i = 0; i < child_cnt; ++i)
            {
                Transform target_bone = parent_bone.GetChild(i);
                Transform ret = FindBone_Recursive(target_bone, bone_name);
                if (ret != null)
                {
                    return ret;
                }
            }
            return null;
        }
        
    }
}
