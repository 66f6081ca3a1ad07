using UnityEngine.Events;

namespace MUGame
{
    /// <summary>
    /// The Lua side of a list item: the item's name and type id, its layout data, and the Lua
    /// callbacks that bind data to it and release it.
    /// </summary>
    public class ICommonListItemUI
    {
        public UnityAction<int, int> _Bind;
        public UnityAction<int, int> _Unbind;
        public UnityAction<ItemData> _BindAll;
        public string name;
        public int typeid;
        public ItemData cid;
    }
}
