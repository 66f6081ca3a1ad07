using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Drives the scene's WeatherDynamic each frame while its automatic update is on (WeatherDynamic
    /// is not updated by Unity itself).
    /// </summary>
    public class WeatherSysMod : MUModule
    {
        private static WeatherSysMod mInstance;

        public static WeatherSysMod Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new WeatherSysMod();
                }
                return mInstance;
            }
        }

        public override void Update()
        {
            if (!WeatherDynamic.IsAutoUpdate)
            {
                return;
            }
            WeatherDynamic weather = Object.FindObjectOfType<WeatherDynamic>();
            if (weather != null)
            {
                weather.OnUpdate();
            }
        }
    }
}
