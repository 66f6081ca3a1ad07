/*
 * Sets its owner actor's animator integer "State" once, when the event triggers, and carries the
 * value through the story's JSON form.
 */
using MUEngine;

namespace MUModule.Story
{
    /// <summary>
    /// Puts its owner actor in a move state (an AnimatorStateType: stand, run, fly, die) through
    /// the actor's animator.
    /// </summary>
    public class FActorMoveStateEvent : FEvent
    {
        /// <summary>
        /// Hashed once for all instances, so each trigger skips the string lookup.
        /// </summary>
        private static readonly int STATE_HASH = UnityEngine.Animator.StringToHash("State");

        public int State { get; set; }

        /// <summary>
        /// Nothing resets the state at finish or stop, so the actor keeps it after the event; an
        /// actor that is missing or has no entity is skipped.
        /// </summary>
        protected override void OnTrigger(float timeSinceTrigger)
        {
            var actor = OwnerStory.GetActor(OwnerID);
            if (actor != null && actor.ActorEntity != null)
            {
                actor.ActorEntity.SetAnimatorInt(STATE_HASH, State);
            }
        }

        #region FEvent Json
        protected override System.Type OnGetJsonEventType()
        {
            return typeof(JsonActorMoveStateEvent);
        }

        protected override void OnSetValueToJsonEvnet(JsonEvent target)
        {
            base.OnSetValueToJsonEvnet(target);
            (target as JsonActorMoveStateEvent).State = State;
        }

        protected override void OnGetValueFromJsonEvent(JsonEvent source)
        {
            base.OnGetValueFromJsonEvent(source);
            State = (source as JsonActorMoveStateEvent).State;
        }
        #endregion
    }
}
