/*
 * Maps a trigger name to clip names, and a story state name to one resource.
 */
using UnityEngine;

namespace MUEngine.Implement
{
    interface IActorAnimatorTriggerDataRuntime
    {
        string[] GetNeedLoadRes(string trigger_name);  //获取Trigger可用的动画Clip名(为情景动画准备的预载接口)
        string GetStoryNeedLoadRes(string state_name);
    }
}
