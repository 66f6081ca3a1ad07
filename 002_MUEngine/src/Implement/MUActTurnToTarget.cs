/*
 * Act that turns its entity to face the first target, or TargetPos when there is no target, in the
 * horizontal plane only. Actors with RotateSmooth rotate over the act's duration, and other
 * entities have their Orientation set at once. With Continuous set, Update repeats the turn every
 * frame.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace MUEngine.Implement
{
    [Obfuscation(Exclude = true), ActTypeName(ActType.TurnToTarget), DisplayName("转向目标")]
    class MUActTurnToTarget : MUActComponent
    {
        [DisplayName("持续保持转向")]
        public bool Continuous { get; set; }
        public MUActTurnToTarget():base()
        {

        }
        protected MUActTurnToTarget(MUActTurnToTarget src) : base(src)
        {
            Continuous = src.Continuous;
        }

        public override MUActComponent CreateCopy()
        {
            return new MUActTurnToTarget(this);
        }
        internal override void OnTrigger()
        {
            base.OnTrigger();
            Vector3 dir;
            // A TargetPos of exactly zero counts as unset, so with no target and no position
            // nothing turns.
            if (EntityAct.TargetList.Count != 0 && EntityAct.TargetList[0] != null)
            {
                var t = EntityAct.TargetList[0];
                dir = t.Position - Entity.Position;
            }
            else if (EntityAct.TargetPos != Vector3.zero)
            {
                dir = EntityAct.TargetPos - Entity.Position;
            }
            else
            {
                return;
            }
            // Flattening y keeps the entity from pitching. Directions shorter than 0.01 after that
            // are skipped, so LookRotation and normalization never get a near-zero vector.
            dir.y = 0;

            if (dir.magnitude <= 0.01f)
                return;

            var actor = Entity as MUActorEntity;
            if (actor != null&&actor.RotateSmooth)
            {
                actor.StartSmoothRotation(Quaternion.LookRotation(dir.normalized), EndTime - TriggerTime);
            }
            else
            {
                Entity.Orientation = dir.normalized;
            }
        }

        public override void Update()
        {
            if (Continuous)
            {
                // Each repeat also runs base.OnTrigger again, and a smooth rotation restarts with
                // the full act duration.
                OnTrigger();
            }
        }

        internal override void GetResAsset(HashSet<string> setRes)
        {
        }

        internal override void PreLoad()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }
    }
}
