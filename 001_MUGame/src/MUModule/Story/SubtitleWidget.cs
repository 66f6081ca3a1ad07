/*
 * A text widget that differs from its base only in its canvas name.
 */
namespace MUModule.Story
{
    public class SubtitleWidget : BaseTextWidget
    {
        protected override string CanvasName
        {
            get { return "Subtitle"; }
        }
    }
}
