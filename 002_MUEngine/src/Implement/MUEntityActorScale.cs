/*
 * Scales the entity uniformly from ActorStartScale to ActorEndScale over ActorScaleTimeProcessTime
 * seconds after StartScale is called, then removes itself from the entity by GUID. All three
 * properties must be set before StartScale.
 */
using UnityEngine;


namespace MUEngine.Implement
{
    internal class MUEntityActorScale : MUEntityComponent
    {
        //缩放大小
        public float ActorStartScale { get; set; }
        public float ActorEndScale { get; set; }
        public float ActorScaleTimeProcessTime { get; set; }
        private bool bScaling = false; //是否处于缩放状态
        private float fCurrentScaleTime = 0f;//缩放时 当前时间
        bool bEnlarge = false;//是否是放大

        //开始缩放
        internal void StartScale()
        {
            if (this.Entity == null)
                return;
            // A duration of zero applies the end scale at once and removes the component without
            // ever setting bScaling.
            if (ActorScaleTimeProcessTime == 0)
            {
                //瞬间完成缩放
                this.Entity.SetScale(ActorEndScale, ActorEndScale, ActorEndScale);
                this.Entity.DelComponetByID(this.GUID);
                return;
            }
            // Records the direction so the clamp and the completion test below work for growing
            // and for shrinking.
            bEnlarge = ActorEndScale > ActorStartScale ? true : false;
            this.Entity.SetScale(ActorStartScale, ActorStartScale, ActorStartScale);
            bScaling = true;
            fCurrentScaleTime = 0f;
        }

        public override void Update()
        {
            if (bScaling == false)
                return;
            if (this.Entity == null)
                return;
            fCurrentScaleTime += UnityEngine.Time.smoothDeltaTime;
            // Mathf.Lerp clamps t to 0..1, so once the elapsed time reaches the duration the value
            // equals ActorEndScale exactly and the completion check passes. Example: start 1, end
            // 2, duration 0.5 s; after 0.25 s t is 0.5 and the scale is 1.5.
            float fCurrentScale = Mathf.Lerp(ActorStartScale, ActorEndScale, fCurrentScaleTime / ActorScaleTimeProcessTime);
            if (bEnlarge)
            {
                if (fCurrentScale > ActorEndScale)
                    fCurrentScale = ActorEndScale;
                this.Entity.SetScale(fCurrentScale, fCurrentScale, fCurrentScale);
                if (fCurrentScale >= ActorEndScale)//缩放完成
                {
                    bScaling = false;
                    this.Entity.DelComponetByID(this.GUID);
                }
            }
            else
            {
                // Equal start and end values come here and finish on the first Update.
                if (fCurrentScale < ActorEndScale)
                    fCurrentScale = ActorEndScale;
                this.Entity.SetScale(fCurrentScale, fCurrentScale, fCurrentScale);
                if (fCurrentScale <= ActorEndScale)//缩小完成
                {
                    bScaling = false;
                    this.Entity.DelComponetByID(this.GUID);
                }
            }
        }
    }
}
