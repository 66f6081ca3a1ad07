namespace MUGame
{
    /// <summary>
    /// A text label.
    /// </summary>
    public class GameLabel : GameTextComponent
    {
    }
}
