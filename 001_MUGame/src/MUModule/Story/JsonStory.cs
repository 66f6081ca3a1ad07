using System.Collections.Generic;

namespace MUModule.Story
{
    /// <summary>
    /// A story file: its length in frames, its frame rate, and its components (actors) and events,
    /// each stored as its type name and its own JSON so any JSON reader can build them.
    /// </summary>
    public class JsonStory
    {
        public class Item
        {
            public string TypeName { get; set; }
            public string Json { get; set; }
        }

        public JsonStory()
        {
            FrameRate = 30;
            Components = new List<Item>();
            Events = new List<Item>();
        }

        public int Length { get; set; }

        public int FrameRate { get; set; }

        public List<Item> Components { get; set; }

        public List<Item> Events { get; set; }
    }
}
