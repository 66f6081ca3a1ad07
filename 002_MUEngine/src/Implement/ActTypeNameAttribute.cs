using System;

namespace MUEngine.Implement
{
    /// <summary>
    /// Names the act track kind a MUActComponent class plays; act definitions pick the class by it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ActTypeNameAttribute : Attribute
    {
        private ActType mActType;

        public ActTypeNameAttribute(ActType type)
        {
            mActType = type;
        }

        public ActType ActType
        {
            get { return mActType; }
        }
    }
}
