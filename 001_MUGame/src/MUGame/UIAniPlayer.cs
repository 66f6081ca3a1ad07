using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Marks a window that has open/close animations; Lua drives it through UIAniPlayerLuaWrapper.
    /// </summary>
    public class UIAniPlayer : MonoBehaviour
    {
    }
}
