/*
 * Turns every behaviour listed in DynamicBones on or off together through SetBonesEnabled; the
 * array itself is set from outside and never changed here.
 */
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// Switches an actor's dynamic-bone behaviours (hair, cloth) on and off.
    /// </summary>
    public class DyHelper : MonoBehaviour
    {
        public Behaviour[] DynamicBones = new Behaviour[0];

        public void OpenDynamicBones()
        {
            SetBonesEnabled(true);
        }

        public void CloseDynamicBones()
        {
            SetBonesEnabled(false);
        }

        private void SetBonesEnabled(bool enabled)
        {
            foreach (Behaviour bone in DynamicBones)
            {
                // Null entries in the array are skipped.
                if (bone != null)
                {
                    bone.enabled = enabled;
                }
            }
        }
    }
}
