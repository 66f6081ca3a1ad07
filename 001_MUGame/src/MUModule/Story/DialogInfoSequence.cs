using System.Collections.Generic;

namespace MUModule.Story
{
    /// <summary>
    /// A dialog handed to the game's own dialog view: its lines and how the player moves through
    /// them.
    /// </summary>
    public class DialogInfoSequence
    {
        public DialogInfoSequence()
        {
            DialogSequence = new List<DialogInfo>();
        }

        public List<DialogInfo> DialogSequence { get; set; }

        public bool IsClickable { get; set; }

        public bool EnableMoveIn { get; set; }
    }
}
