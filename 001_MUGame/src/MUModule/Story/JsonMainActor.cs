/*
 * Story scene-actor data whose created component type is StoryMainActor.
 */
using System;
using MUEngine;
using StoryLogic;
using TerrainX;
namespace MUModule.Story
{

   
    class JsonMainActor : JsonSceneActor
    {
        public JsonMainActor() : base()
        {

        }

        protected override Type ComponentType
        {
            get
            {
                return typeof(StoryMainActor);
            }
        }
    }

}
