namespace MUGame
{
    /// <summary>
    /// A UI object carrying a particle or animated effect, shown and hidden as a whole.
    /// </summary>
    public class GameUIEffect : GameUIComponent
    {
    }
}
