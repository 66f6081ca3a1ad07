namespace MUGame
{
    /// <summary>
    /// The handle Lua gets for a window's UIAniPlayer.
    /// </summary>
    public class UIAniPlayerLuaWrapper
    {
        private UIAniPlayer mPlayer;

        public UIAniPlayerLuaWrapper(UIAniPlayer player)
        {
            mPlayer = player;
        }
    }
}
