/*
 * Holds the settings for one scene obstacle as separate public values and combines them into the
 * Unity Position, Rotation and Scale that ObstacleItem applies to its actor.
 */
using UnityEngine;

namespace MUGame
{
    public class ObstacleConfig
    {
        /// <summary>
        /// The defaults give unit scale on every axis and an empty resource name; every other value
        /// stays zero.
        /// </summary>
        public ObstacleConfig()
        {
            this.ResourceName = string.Empty;
            float one = 1;
            this.ScaleZ = one;
            this.ScaleY = one;
            this.ScaleX = one;
        }

        public int SN { get; set; }
        public int SceneSN { get; set; }

        /// <summary>
        /// Bitmask that ObstacleItem ANDs with the player's flags to decide whether the gate is
        /// open.
        /// </summary>
        public int Flag { get; set; }

        public bool HideWhenOpen { get; set; }

        public string ResourceName { get; set; }

        internal Vector3 Position
        {
            get
            {
                return new Vector3(PositionX, PositionY, PositionZ);
            }
        }

        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }

        internal Quaternion Rotation
        {
            get
            {
                // RotationX/Y/Z are Euler angles in degrees, as Quaternion.Euler takes them.
                return Quaternion.Euler(new Vector3(RotationX, RotationY, RotationZ));
            }
        }

        public float RotationX { get; set; }
        public float RotationY { get; set; }
        public float RotationZ { get; set; }

        internal Vector3 Scale
        {
            get
            {
                return new Vector3(ScaleX, ScaleY, ScaleZ);
            }
        }

        public float ScaleX { get; set; }
        public float ScaleY { get; set; }
        public float ScaleZ { get; set; }
        public static ObstacleConfig CreateDefault()
        {
            return new ObstacleConfig();
        }
    }
}
