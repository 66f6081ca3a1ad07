/*
 * Reads the device position from Unity's location service as comma-joined text once StartGPS has
 * got the service running.
 */
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// GPS 定位：StartGPS 开启定位服务，GetLocation 给出 "经度,纬度"，GetDetailLocation 再带上海拔和精度
    /// </summary>
    public class LocationParse
    {
        public void StartGPS()
        {
            // Starts only a stopped service, so repeat calls while it is initializing or running
            // change nothing.
            if (Input.location.status == LocationServiceStatus.Stopped)
            {
                Input.location.Start();
            }
        }

        public string GetLocation()
        {
            // Callers get an empty string until the service is running, for example while it
            // starts up or after it fails.
            if (Input.location.status != LocationServiceStatus.Running)
            {
                return string.Empty;
            }
            LocationInfo info = Input.location.lastData;
            return info.longitude + "," + info.latitude;
        }

        public string GetDetailLocation()
        {
            if (Input.location.status != LocationServiceStatus.Running)
            {
                return string.Empty;
            }
            LocationInfo info = Input.location.lastData;
            return info.longitude + "," + info.latitude + "," + info.altitude + "," + info.horizontalAccuracy;
        }
    }
}
