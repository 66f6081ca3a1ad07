using MUEngine;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Keeps the scene's animals watching the camera's look-at target: when that target changes,
    /// every AnimalBehaviour reads it again.
    /// </summary>
    public static class AnimalsMod
    {
        private static Entity mLastTarget;

        public static void SetTarget()
        {
            Entity target;
            try
            {
                target = MURoot.MUCamera.LookAtTarget;
            }
            catch
            {
                target = null;
            }
            if (target == mLastTarget)
            {
                return;
            }
            mLastTarget = target;
            AnimalBehaviour[] animals = Object.FindObjectsOfType<AnimalBehaviour>();
            for (int i = 0; i < animals.Length; ++i)
            {
                animals[i].SetTarget();
            }
        }
    }
}
