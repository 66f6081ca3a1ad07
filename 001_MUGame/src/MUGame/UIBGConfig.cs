using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// Per-panel background settings read by GameUICompoentExpand: blur the game scene, blur the
    /// UI behind, and the image shown while the UI blur is prepared.
    /// </summary>
    public class UIBGConfig : MonoBehaviour
    {
        public bool m_GameBlur;
        public bool m_UIBlur;
        public Image blurWaitImage;
    }
}
