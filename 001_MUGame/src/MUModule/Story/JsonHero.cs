/*
 * Story scene-actor data whose created component type is StoryHero.
 */
using System;
using MUEngine;
using StoryLogic;
using TerrainX;
namespace MUModule.Story
{

    public class JsonHero : JsonSceneActor
    {
        public JsonHero() : base()
        {

        }

        protected override Type ComponentType
        {
            get
            {
                return typeof(StoryHero);
            }
        }
    }

}
