/*
 * Makes an entity copy a target Transform's position and rotation each Update until MaxTime
 * seconds pass, then marks it LifeOver. Pause and Restart toggle Enable, and OnDestroy disables it
 * and drops the target.
 */
using UnityEngine;
using MUCore;
using MUEngine.Implement;

namespace MUEngine.Implement
{
    internal class MUEntityFollowTransform : MUEntityComponent
    {
        float curTime = 0;
        internal float MaxTime { get; set; }

        internal Transform Target { get; set; }

        internal void Pause()
        {
            Enable = false;
        }

        internal void Restart()
        {
            Enable = true;
        }

        public override void Update()
        {
            base.Update();

            curTime += Time.deltaTime;
            // With MaxTime left at 0, the first update with a nonzero deltaTime ends its life.
            if(curTime > MaxTime)
            {
                LifeOver = true;
                return;
            }

            // Unity's bool check on a Transform also treats a destroyed target as absent, so the
            // entity stays where it was.
            if (Target)
            {
                Entity.Position = Target.position;
                Entity.Rotation = Target.rotation;
                
            }
        }


        public override void OnDestroy()
        {
            base.OnDestroy();
            Enable = false;
            Target = null;
        }
    }


}
