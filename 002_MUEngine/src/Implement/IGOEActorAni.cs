/*
 * Internal animation contract: list the needed animations from trigger data, play on an Animator
 * with optional component players, and release.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    // Interface of actor visible component animator
    interface IGOEActorAni
    {   
        string[] GetNeedLoadAnimations(IActorAnimatorTriggerDataRuntime trigger_dat);

        void Play(Animator ani , List<GOEActorComponentAnimPlayer> component_plrs = null);
        void Release();
    }
}
