/*
 * A list item component holding a template name and a sort order.
 */
using UnityEngine;

namespace MUGame
{
    public class UISampleListItem : GameUIComponent
    {
        public string templateName { get; set; }

        public int sortOrder { get; set; }
    }
}
