/*
 * Two dictionaries, filled by CreateDatRuntime through the internal Add methods and then read by
 * name. An unknown name gives an empty array or an empty string rather than null.
 */
using System.Collections.Generic;

namespace MUEngine.Implement
{
    /// <summary>
    /// Lookup built from GOEActorAnimatorTriggerData: trigger name to clip names, story state to
    /// clip name.
    /// </summary>
    public class GOEActorAnimatorTriggerDataRuntime : IActorAnimatorTriggerDataRuntime
    {
        private Dictionary<string, string[]> mTriggerClips = new Dictionary<string, string[]>();
        private Dictionary<string, string> mStateClips = new Dictionary<string, string>();

        /// <summary>
        /// A single shared empty array, returned for every unknown trigger and also stored in place
        /// of a null clip list.
        /// </summary>
        private static readonly string[] sEmpty = new string[0];

        internal void AddTrigger(string trigger_name, string[] clips)
        {
            mTriggerClips[trigger_name] = clips ?? sEmpty;
        }

        internal void AddState(string state_name, string clip)
        {
            mStateClips[state_name] = clip ?? "";
        }

        public string[] GetNeedLoadRes(string trigger_name)
        {
            string[] clips;
            if (mTriggerClips.TryGetValue(trigger_name, out clips))
            {
                // The stored array itself is returned, so changing its entries changes the lookup.
                return clips;
            }
            return sEmpty;
        }

        public string GetStoryNeedLoadRes(string state_name)
        {
            string clip;
            if (mStateClips.TryGetValue(state_name, out clip))
            {
                return clip;
            }
            return "";
        }
    }
}
