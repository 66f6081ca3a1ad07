using System;

namespace MUEngine.Implement
{
    /// <summary>
    /// Marks how an act track property is written in act data.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class JsonFieldAttribute : Attribute
    {
        private JsonFieldTypes mFieldType;

        public JsonFieldAttribute(JsonFieldTypes type)
        {
            mFieldType = type;
        }
    }
}
