/*
 * Story actor data that can be switched off in low-memory mode. It creates StoryActorWithLua
 * components.
 */
using System;
using MUEngine;
using StoryLogic;
using TerrainX;
namespace MUModule.Story
{
    public class JsonActorWithLua : JsonActor
    {
        public JsonActorWithLua() : base()
        {
        }

        public bool IsFigurant
        {
            get; set;
        }

        public override bool IsEnable
        {
            get
            {
                // In low-memory mode, extras and high-quality-only actors report disabled.
                // Everything else defers to the base rule.
                if (MURoot.IsLowMemoryMod)//兼容配置，如是配置是低端机用的内容可以在天真MOD模拟，过滤
                {
                    if (this.IsFigurant || this.OnlyUsedInHighQuality)
                    {
                        return false;
                    }
                }
                return base.IsEnable;
            }
        }

        protected override Type ComponentType
        {
            get
            {
                return typeof(StoryActorWithLua);
            }
        }

    }

}
