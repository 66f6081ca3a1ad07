/*
 * Abstract base for scene actors. It adds flags for whether state is applied when the story starts
 * and whether activation is restored when it ends.
 */
using MUEngine;
using StoryLogic;
using TerrainX;
namespace MUModule.Story
{
    public abstract class JsonSceneActor : JsonActorWithLua
    {
        protected JsonSceneActor() : base()
        {
        }

        /// <summary>
        /// 是否在剧情初始化时进行状态设置
        /// 进入剧情时进行一次状态赋值，但是有时候不一定需要进入时更新状态
        /// </summary>
        public bool InitAsSceneState
        {
            get; set;
        }

        /// <summary>
        /// 在剧情结束时是否重置激活状态。
        /// 增加这样一个功能是因为 剧情中会强制设置只显示剧情运行角色。离开剧情让这个状态还原
        /// </summary>
        public bool ResetWhenFinished
        {
            get; set;
        }

    }
}
