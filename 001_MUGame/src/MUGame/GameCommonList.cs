namespace MUGame
{
    /// <summary>
    /// A UI list whose items rich text can show as images (see GameRichText.LoadImage).
    /// </summary>
    public class GameCommonList : GameUIComponent
    {
    }
}
