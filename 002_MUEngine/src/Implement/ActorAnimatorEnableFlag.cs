/*
 * Reasons for toggling an actor animator. CustomDisable is 3, which equals the other two flags
 * ORed together.
 */
using MUEngine;

namespace MUEngine.Implement
{
    public enum ActorAnimatorEnableFlag
    {
        RenderVisibleEnable = 1 << 0,
        AnimationClipController = 1 << 1,
        CustomDisable = 3,
    }
}
