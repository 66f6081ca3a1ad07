/*
 * Module whose Enable can only become true when EnableInCurrentState approves
 * GameState.CurrentState; NotifyStateChange re-evaluates that gate by requesting true, then calls
 * the OnStateChange hook for subclasses.
 */
using UnityEngine;
using Utils;

namespace MUGame
{
    public class MUModule : AbstractModule
    {

        public override bool Enable
        {
            get
            {
                return base.Enable;
            }

            protected set
            {
                base.Enable = value && EnableInCurrentState(GameState.CurrentState);
            }
        }

        public void NotifyStateChange()
        {
            Enable = true;
            OnStateChange(GameState.CurrentState);
        }

        protected virtual void OnStateChange(States newState)
        {
        }

        protected virtual bool EnableInCurrentState(States currentState)
        {
            return true;
        }
    }
}
