/*
 * Kinds of physics force, valued 0 to 4. NONE is 0, so an unset value means no force.
 */
using UnityEngine;

namespace MUEngine.Editor.MUEngine.util
{
    public enum ePhysicsForceType
    {
        PHYSICS_FORCE_TYPE_NONE,                // 无
        PHYSICS_FORCE_TYPE_TANGENT_LEFT,        // 切线向左
        PHYSICS_FORCE_TYPE_TANGENT_RIGHT,       // 切线向右
        PHYSICS_FORCE_TYPE_DIRECTION,           // 朝向方向     
        PHYSICS_FORCE_TYPE_EXPLOSION,           // 爆炸力
    }
}
