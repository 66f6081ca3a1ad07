using System;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Export data on an actor's Animator object: named extra values (such as "TriggerDataObj",
    /// the trigger-data prefab) and the receiver of the animation events of its clips.
    /// </summary>
    public class GOEActorEntityExportInfo : MonoBehaviour
    {
        public string[] ExternKeys = new string[0];
        public string[] ExternValues = new string[0];

        private Action<string> mOnEventCallback;

        public Action<string> OnEventCallback
        {
            set { mOnEventCallback = value; }
        }

        /// <summary>
        /// "" when the key is not there.
        /// </summary>
        public string GetExternInfo(string key)
        {
            for (int i = 0; i < ExternKeys.Length && i < ExternValues.Length; ++i)
            {
                if (ExternKeys[i] == key)
                {
                    return ExternValues[i] ?? "";
                }
            }
            return "";
        }

        /// <summary>
        /// Called by the clips' animation events with the event's name.
        /// </summary>
        public void OnAniEvent(string evt)
        {
            if (mOnEventCallback != null)
            {
                mOnEventCallback(evt);
            }
        }
    }
}
