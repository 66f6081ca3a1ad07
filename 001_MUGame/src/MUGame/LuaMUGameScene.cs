/*
 * Scene class holding only a constructor and an empty enter hook.
 */
using UnityEngine;
using MUEngine;

namespace MUGame
{
    // 游戏场景对应接口
    public class LuaMUGameScene 
    {
        public LuaMUGameScene() { }
        private void OnEnterScene()
        {
        }
    }
}
