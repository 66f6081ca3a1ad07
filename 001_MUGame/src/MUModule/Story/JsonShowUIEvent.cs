/*
 * Story event data naming a UI and its display parameter; it maps to FShowUIEvent.
 */
using System;

using MUEngine;
using TerrainX;
using StoryLogic;

namespace MUModule.Story
{
    class JsonShowUIEvent : JsonEvent
    {
        public JsonShowUIEvent() : base()
        {
            // Both strings start empty, not null.
            this.UIName = string.Empty;
            this.DisplayParam = string.Empty;
        }


        public string UIName
        {
            get; set;
        }

        public string DisplayParam
        {
            get; set;
        }

        public override Type GetFEventType()
        {
            return typeof(FShowUIEvent);
        }
    }
}
