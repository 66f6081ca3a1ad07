/*
 * Text widget variant that draws on the canvas named CenterText with the Title.TTF font asset.
 */
using UnityEngine;

namespace MUModule.Story
{
    public class CenterTextWidget : BaseTextWidget
    {
        private const string FONT_ASSET_NAME = "Title.TTF";

        protected override string CanvasName
        {
            get { return "CenterText"; }
        }

        protected override string FontName
        {
            get { return FONT_ASSET_NAME; }
        }
    }
}
