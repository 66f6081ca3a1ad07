// Stand-in for the CameraFilterPack full-screen filter components (global namespace) that EffectCameraMod adds to
// its effect camera: their parameter fields only, nothing is drawn. Own code.
using UnityEngine;

public class CameraFilterPack_Blur_Radial_Fast : MonoBehaviour
{
    public float Intensity = 0.125f;
}

public class CameraFilterPack_HardLight : MonoBehaviour
{
    public float BlendFX = 1f;
}

public class CameraFilterPack_Vision_Blood : MonoBehaviour
{
    public float HoleSize = 0.6f;
    public float HoleSmooth = 0.3f;
}

public class CameraFilterPack_Color_RGB : MonoBehaviour
{
    public float value;
}
