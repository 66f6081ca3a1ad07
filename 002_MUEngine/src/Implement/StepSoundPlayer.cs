namespace MUEngine.Implement
{
    /// <summary>
    /// Plays an actor's footstep sound (asset "step_&lt;actor type&gt;.ogg") at the actor when its
    /// walk animation raises "StepSound".
    /// </summary>
    public class StepSoundPlayer
    {
        private MUActorEntity mActor;
        private int mActorType;

        public void Init(MUActorEntity actor, int actor_type)
        {
            mActor = actor;
            mActorType = actor_type;
        }

        public void PlayStepSound()
        {
            if (mActor == null || mActor.GameObject == null)
            {
                return;
            }
            MURoot.MUAudioMgr.AddSound("step_" + mActorType + ".ogg", mActor.GameObject, false, false, AudioType.AUDIO_TYPE_EFFECT, false, false);
        }
    }
}
