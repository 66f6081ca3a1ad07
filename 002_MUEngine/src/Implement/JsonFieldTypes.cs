namespace MUEngine.Implement
{
    /// <summary>
    /// How the act editor fills a track property.
    /// </summary>
    public enum JsonFieldTypes
    {
        /// <summary>
        /// A name picked from the actor's actions (an animation trigger).
        /// </summary>
        ClassAction,
        /// <summary>
        /// A list of nested objects.
        /// </summary>
        ClassActionList,
        /// <summary>
        /// A text picked from the class's static arrayType table.
        /// </summary>
        TextEnumeration,
    }
}
