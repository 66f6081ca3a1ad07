namespace MUModule.Story
{
    /// <summary>
    /// A component of a story (an actor) as stored in JSON. ID is what events name as their owner.
    /// </summary>
    public abstract class JsonStoryComponent : JsonObject
    {
        protected JsonStoryComponent()
        {
        }

        public int ID
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The runtime component this data is played by.
        /// </summary>
        protected abstract System.Type ComponentType
        {
            get;
        }

        internal System.Type GetComponentType()
        {
            return ComponentType;
        }

        /// <summary>
        /// A disabled component is left out of the story.
        /// </summary>
        public virtual bool IsEnable
        {
            get { return true; }
        }
    }
}
