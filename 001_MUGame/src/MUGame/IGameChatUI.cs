using UnityEngine.Events;

namespace MUGame
{
    /// <summary>
    /// The Lua side of a chat entry: callbacks that bind a message index to it and release it.
    /// </summary>
    public class IGameChatUI
    {
        public UnityAction<int> _Bind;
        public UnityAction<int> _Unbind;
    }
}
