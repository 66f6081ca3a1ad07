namespace MUGame
{
    /// <summary>
    /// A check box (a Toggle); base of GameToggleButton.
    /// </summary>
    public class GameCheckBox : GameUIComponent
    {
    }
}
