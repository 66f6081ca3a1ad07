using MUGame;

namespace GOGUI
{
    /// <summary>
    /// Images shown inside rich text: LoadImage switches them on or off and names the list whose
    /// items supply them.
    /// </summary>
    public static class ImageFont
    {
        public static bool IsLoadImage { get; private set; }

        public static GameCommonList ImageList { get; private set; }

        public static void LoadImage(bool flag, GameCommonList grid)
        {
            IsLoadImage = flag;
            ImageList = flag ? grid : null;
        }
    }
}
