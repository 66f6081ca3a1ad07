/*
 * CreateDatRuntime copies these serialized lists into a GOEActorAnimatorTriggerDataRuntime,
 * building a new one on each call; later lookups read that runtime object.
 */
using System;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// The trigger-data prefab: for every Animator trigger the clips it needs, and for every story
    /// state its clip.
    /// </summary>
    public class GOEActorAnimatorTriggerData : MonoBehaviour
    {
        [Serializable]
        public class TriggerClips
        {
            public string TriggerName = "";
            public string[] ClipNames = new string[0];
        }

        [Serializable]
        public class StateClip
        {
            public string StateName = "";
            public string ClipName = "";
        }

        public TriggerClips[] Triggers = new TriggerClips[0];
        public StateClip[] States = new StateClip[0];

        public GOEActorAnimatorTriggerDataRuntime CreateDatRuntime()
        {
            GOEActorAnimatorTriggerDataRuntime dat = new GOEActorAnimatorTriggerDataRuntime();
            foreach (TriggerClips trigger in Triggers)
            {
                // AddTrigger stores entries by name through the dictionary indexer, so a later
                // entry with the same TriggerName replaces an earlier one. The same holds for
                // StateName below.
                dat.AddTrigger(trigger.TriggerName, trigger.ClipNames);
            }
            foreach (StateClip state in States)
            {
                dat.AddState(state.StateName, state.ClipName);
            }
            return dat;
        }
    }
}
