/*
 * Drives an actor's Unity Animator. OnEntityLoadDone receives the Animator and actor together with
 * a completion callback. The other members set parameters and layer weights by name hash, play
 * story states by name at a normalized or fixed time, and switch the animator on or off per
 * ActorAnimatorEnableFlag reason.
 */
using System;

namespace MUEngine.Implement
{
    interface IGOEActorAnimPlayer
    {
        Action<string> OnAniEventFunc { get; set; }
        void OnEntityLoadDone(UnityEngine.Animator ani, MUActorEntity actor, Action callback);
        void OnDestroy();

        void SetAnimatorInt(int name_hash, int val);
        void SetAnimatorFloat(int name_hash, float val);
        void SetAnimatorBool(int name_hash, bool val);
        void SetLayerWeight(int layer, float weight);

        /// <summary>
        /// Preloads report through callbacks: the trigger version passes a bool with a clip array,
        /// and the story version passes a single clip.
        /// </summary>
        void PreloadAnim(int trigger_hash, Action<bool, UnityEngine.AnimationClip[]> callback);
        void PreloadStoryAnim(string state_name, Action<UnityEngine.AnimationClip> callback);

        void PlayAnimByAnimator(int name_hash);
        void CancelAction(float duration);

        void StoryPlay(string state_name , float normalized_time);
        void StoryPlayInFixedTime(string state_name , float fixed_time);
        void StoryCrossFadeInFixedTime(string state_name , float transition_duration , float fixed_time);

        void OnSetAnimatorEnable(bool show);
        void SetAnimatorEnabled(bool enable, ActorAnimatorEnableFlag reason);
    }
}
