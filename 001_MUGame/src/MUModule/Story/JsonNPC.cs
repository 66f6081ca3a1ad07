/*
 * Story scene-actor data carrying an NpcID; it creates StoryNPC components.
 */
using System;
using MUEngine;
using StoryLogic;
using TerrainX;
namespace MUModule.Story
{
    public class JsonNPC : JsonSceneActor
    {
        public JsonNPC() : base()
        {
        }

        public int NpcID
        {
            get; set;
        }

        protected override Type ComponentType
        {
            get
            {
                return typeof(StoryNPC);
            }
        }

    }
}
