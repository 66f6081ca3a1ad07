/*
 * Holds the current game state globally. Setting it to a new value schedules ModuleMgr's change
 * handler for the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

using MUModule.Utils;
using UtilityTools;
using MUGame;

namespace MUGame
{
    /// <summary>
    /// 游戏状态
    /// </summary>
    public static class GameState
    {
        /// <summary>
        /// 当前所处的游戏状态
        /// </summary>
        public static States CurrentState
        {
            get; private set;
        }

        /// <summary>
        /// 切换游戏状态
        /// </summary>
        public static void EnterState(States state)
        {
            // Re-entering the current state does nothing, so no handler is scheduled.
            if (CurrentState == state)
                return;

            CurrentState = state;

            // The handler is subscribed to NextFrameExecute instead of being called here, so
            // modules react one frame after CurrentState changes.
            Events.Common.NextFrameExecute += Utils.ModuleMgr.Instance.OnGameStateChanged;
        }
    }
}
