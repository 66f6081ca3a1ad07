/*
 * Three force application heights, from top to bottom, valued 0 to 2.
 */
using UnityEngine;

namespace MUEngine.Editor.MUEngine.util
{
    public enum ePhysicsForceHeight
    {
        PHYSICS_FORCE_HEIGHT_TOP,
        PHYSICS_FORCE_HEIGHT_MIDDLE,
        PHYSICS_FORCE_HEIGHT_BOTTOM,
    }
}
