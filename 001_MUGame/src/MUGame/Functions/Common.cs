using System;
using UnityEngine;

namespace MUGame.Functions
{
    /// <summary>
    /// 模块之间共享的查询入口
    /// </summary>
    public static class Common
    {
        /// <summary>
        /// 主摇杆当前的世界移动方向（摇杆空闲时为零），由 LuaInputMod 提供
        /// </summary>
        public static Func<Vector3> GetStickDirection;
    }
}
