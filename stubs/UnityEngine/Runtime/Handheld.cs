// Stand-in for Unity's UnityEngine.Handheld (host engine API): plain state, nothing is simulated. Own code.
namespace UnityEngine
{
    public enum FullScreenMovieControlMode
    {
        Hidden = 3
    }

    public class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            return false;
        }

        public static void Vibrate()
        {
        }
    }
}
