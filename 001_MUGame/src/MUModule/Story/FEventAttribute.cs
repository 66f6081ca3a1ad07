using System;

namespace MUModule.Story
{
    /// <summary>
    /// Places an event type in the story editor's menu: the owner it goes on, its menu path and
    /// its order in the menu.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class FEventAttribute : Attribute
    {
        public Type OwnerType { get; private set; }
        public string MenuPath { get; private set; }
        public int Order { get; private set; }

        public FEventAttribute(Type ownerType, string menuPath, int order)
        {
            OwnerType = ownerType;
            MenuPath = menuPath;
            Order = order;
        }
    }
}
