namespace MUModule.Story
{
    /// <summary>
    /// How a character of a dialog is shown: its name and its portrait image.
    /// </summary>
    public class PortraitInfo
    {
        public PortraitInfo()
        {
            CharacterName = string.Empty;
            ImageAssetName = string.Empty;
        }

        public string CharacterName { get; set; }

        public string ImageAssetName { get; set; }
    }
}
