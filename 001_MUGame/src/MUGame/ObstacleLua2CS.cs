/*
 * Static entry points that forward each call to the ObstacleManager singleton.
 */
using MUEngine;
using UnityEngine;

namespace MUGame
{
    public static class ObstacleLua2CS
    {
        public static void AddObstacle(ObstacleConfig config)
        {
            ObstacleManager.Instance.AddObstacle(config);
        }

        public static void RemoveObstacle(int obstacleID)
        {
            ObstacleManager.Instance.RemoveObstacle(obstacleID);
        }

        public static void RemoveAllObstacles()
        {
            ObstacleManager.Instance.RemoveAllObstacles();
        }

        public static void ChangePlayerFlag(MUActorEntity heroActor)
        {
            // The hero's motion ability flags become the player flag that every gate ANDs with its
            // own Flag.
            int newPlayerFlag = heroActor.GetMotionAilityFlags();
            ObstacleManager.Instance.ChangePlayerFlag(newPlayerFlag);
        }

    }
}
