/*
 * Story scene-actor data carrying a MonsterSN; it creates StoryMonster components.
 */
using System;
using MUEngine;
using StoryLogic;
using TerrainX;
namespace MUModule.Story
{
    class JsonMonster : JsonSceneActor
    {
        public JsonMonster() : base()
        {
        }


        public int MonsterSN
        {
            get; set;
        }

        protected override Type ComponentType
        {
            get
            {
                return typeof(StoryMonster);
            }
        }
    }

}
