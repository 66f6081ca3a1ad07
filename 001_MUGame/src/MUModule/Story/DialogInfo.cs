using MUGame.Story;

namespace MUModule.Story
{
    /// <summary>
    /// One line of a dialog: who speaks (CharacterSN, or OverrideName shown instead of the
    /// character's name), the text ('|' starts a new line) and its voice asset.
    /// </summary>
    public class DialogInfo : JsonObject
    {
        public DialogInfo()
        {
            DialogText = string.Empty;
            Voice = string.Empty;
            OverrideName = string.Empty;
        }

        public int CharacterSN { get; set; }

        public string DialogText { get; set; }

        public string Voice { get; set; }

        public string OverrideName { get; set; }

        /// <summary>
        /// The speaker's portrait, asked of the game each time.
        /// </summary>
        public PortraitInfo Portrait
        {
            get { return StoryCS2Lua.GetPortraitInfo(CharacterSN); }
        }
    }
}
