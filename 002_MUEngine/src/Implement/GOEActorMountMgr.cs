/*
 * Tracks the actors riding this actor and, separately, the mount this actor is itself attached to.
 * Attaching parents a rider under one of this actor's bind points and notifies the rider. It also
 * copies the rider's current move path to this actor and takes the rider's motion ability flags as
 * this actor's move flags. OnLoadDone looks up every rider's bind point again by its stored name,
 * and RemovePlayer and Clear undo the parenting and the notification.
 */
using System.Collections.Generic;
using UnityEngine;
using MUEngine;
using MUEngineUI;
using MUEngine.Implement;

using EngineInternalClass;
using EngineInternalEnum;
using EngineInternalDefine;


namespace MUEngine.Implement
{
    class GOEActorMountMgr
    {
        /// <summary>
        /// The mount that owns this manager.
        /// </summary>
        MUEngine.MUActorEntity mSelfActor;

        public GOEActorMountMgr(MUEngine.MUActorEntity actor)
        {
            mSelfActor = actor;
        }

        List<MUEngine.MUActorEntity> mAttachActors = new List<MUActorEntity>();
        /// <summary>
        /// Set through OnAttachParentMount; the attach and remove methods here don't touch it.
        /// </summary>
        MUEngine.MUActorEntity mParentMount;
        public void OnLoadDone()
        {
            for (int i = 0; i < mAttachActors.Count; ++ i )
            {
                MUEngine.MUActorEntity attach_actor = mAttachActors[i];
                // Bind point transforms are looked up again here, so riders attached earlier get
                // the current ones once loading is done.
                Transform parent_trans = mSelfActor.GetBindPoint(attach_actor.AttacheBDName);
                attach_actor.Parent = parent_trans;
            }
        }

        public void AttachPlayer(MUEngine.MUActorEntity actor_entity, string bd_name )
        {
            // Attaching the same actor twice does nothing, even with a different bind name.
            if (IsActorExist(actor_entity))
            {
                return;
            }

            Transform trans = mSelfActor.GetBindPoint( bd_name);
            // The name is stored on the rider so that OnLoadDone can find its bind point again.
            actor_entity.AttacheBDName = bd_name;
            actor_entity.Parent = trans;
            mAttachActors.Add(actor_entity);
            actor_entity.OnAttachMount(mSelfActor);
            CopyActorPath(actor_entity);
            // The rider's motion ability flags become this mount's move flags.
            mSelfActor.SetMoveFlags(actor_entity.GetMotionAilityFlags());
        }

        void CopyActorPath(MUEngine.MUActorEntity actor_entity)
        {
            List<Vector3> actor_path = actor_entity.GetCurMovePath();
            if (actor_path != null)
            {
                // With a path, this mount moves along it with no callback; a null path leaves the
                // mount's movement untouched.
                mSelfActor.MoveTo(actor_path, null);
            }
        }

        public void RemovePlayer(MUEngine.MUActorEntity actor_entity )
        {
            // The rider is reset even if it was not in the list.
            mAttachActors.Remove(actor_entity);
            actor_entity.AttacheBDName = "";
            actor_entity.Parent = null;
            actor_entity.OnAttachMount(null);
        }

        public void Clear()
        {
            for ( int i = 0; i < mAttachActors.Count ; ++ i )
            {
                MUEngine.MUActorEntity attach_actor = mAttachActors[i];
                attach_actor.AttacheBDName = "";
                attach_actor.Parent = null;
                attach_actor.OnAttachMount(null);
            }
            // Only riders are detached; mParentMount is kept.
            mAttachActors.Clear();
        }

        bool IsActorExist(MUEngine.MUActorEntity entity)
        {
            for (int i = 0; i < mAttachActors.Count; ++i)
            {
                MUEngine.MUActorEntity attach_actor = mAttachActors[i];
                if (attach_actor == entity)
                {
                    return true;
                }
            }
            return false;
        }

        public void OnAttachParentMount(MUEngine.MUActorEntity parent_mount)
        {
            mParentMount = parent_mount;
        }
        public MUEngine.MUActorEntity GetParentMount()
        {
            return mParentMount;
        }
        /// <summary>
        /// The first attached rider that is still present, or null when there is none.
        /// </summary>
        public MUEngine.MUActorEntity GetMainActor()
        {
            if (mAttachActors.Count > 0 )
            {
                return mAttachActors[0];
            }
            return null;
        }

    }
}
