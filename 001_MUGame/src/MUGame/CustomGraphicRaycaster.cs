using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// The raycaster of panels that are switched on and off with MMUTool.SetViewRaycasterEnabled.
    /// </summary>
    public class CustomGraphicRaycaster : GraphicRaycaster
    {
    }
}
