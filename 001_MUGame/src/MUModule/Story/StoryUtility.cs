using System.Globalization;
using UnityEngine;
using MUEngine;

namespace MUModule.Story
{
    public static class StoryUtility
    {
        private const char COLOR_SEPARATOR = ',';

        /// <summary>
        /// "r,g,b,a", each channel a number from 0 to 1.
        /// </summary>
        public static string ColorToString(Color color)
        {
            return string.Join(COLOR_SEPARATOR.ToString(),
                color.r.ToString(CultureInfo.InvariantCulture),
                color.g.ToString(CultureInfo.InvariantCulture),
                color.b.ToString(CultureInfo.InvariantCulture),
                color.a.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Reads what ColorToString wrote; a missing alpha is 1.
        /// </summary>
        public static Color StringToColor(string colorString)
        {
            string[] channels = colorString.Split(COLOR_SEPARATOR);
            float r = float.Parse(channels[0], CultureInfo.InvariantCulture);
            float g = float.Parse(channels[1], CultureInfo.InvariantCulture);
            float b = float.Parse(channels[2], CultureInfo.InvariantCulture);
            float a = channels.Length > 3 ? float.Parse(channels[3], CultureInfo.InvariantCulture) : 1f;
            return new Color(r, g, b, a);
        }

        /// <summary>
        /// The light effect of the scene's camera, which holds the fog and day/night values;
        /// null when there is no scene or camera.
        /// </summary>
        public static LightFaceEffect GetLightFaceEffect()
        {
            var scene = MURoot.Scene;
            return scene != null ? scene.LightFaceEffect : null;
        }

        /// <summary>
        /// Loads the asset and lets it go, so it waits in the resource cache for the story.
        /// </summary>
        public static void PreloadResource(string assetName)
        {
            MURoot.ResMgr.GetAsset(assetName, (string name, Object obj) =>
            {
                MURoot.ResMgr.ReleaseAsset(name, obj);
            });
        }
    }
}
