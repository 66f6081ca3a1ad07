namespace MUGame
{
    /// <summary>
    /// 游戏状态. NONE is the state before the first EnterState, so entering PRELOAD is a change.
    /// </summary>
    public enum States
    {
        NONE = 0,
        PRELOAD,
        NORMAL,
    }
}
