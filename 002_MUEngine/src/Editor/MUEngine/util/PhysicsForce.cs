using UnityEngine;

namespace MUEngine.Editor.MUEngine.util
{
    /// <summary>
    /// The definition of a push on a ragdoll: its kind, strength, the y and angle adjustments, the
    /// band of the body it hits and the shares the other bands take.
    /// </summary>
    public class PhysicsForce
    {
        public ePhysicsForceType type = ePhysicsForceType.PHYSICS_FORCE_TYPE_NONE;
        public float force = 0f;
        public float force_adjust_y = 0f;
        public float force_adjust_angle = 0f;
        public ePhysicsForceHeight force_height = ePhysicsForceHeight.PHYSICS_FORCE_HEIGHT_MIDDLE;
        public float force_if_top = 0f;
        public float force_if_middle = 0f;
        public float force_if_bottom = 0f;
    }
}
