/*
 * Declares what MUStory and the story events take from the host. This covers quality and layer
 * settings, update hooks, configs, the UI camera, the hero, and JSON reading with type lookup. It
 * also holds the notices sent as a story loads, plays and ends.
 */
using System.Collections.Generic;
using UnityEngine;
using MUEngine;

namespace MUModule.Story
{
    /// <summary>
    /// The story player's only way into the game: host services and the lifecycle notices.
    /// </summary>
    public interface IStoryClientProxy
    {
        bool IsHighQuality { get; }

        int MaskUILayer { get; }

        void RegisterUpdateAction(System.Action updateAction);

        void AddNextFrameExecuteAction(System.Action nfAction);

        StoryConfig CreateDefaultConfig();

        StoryConfig GetStoryConfig(string name);

        Camera GetUICamera();

        MUActorEntity GetHero();

        string GetDefaultFontName();

        /// <summary>
        /// MUStory calls this through reflection with a type from GetTypeByName, so each stored
        /// item's type name must resolve there.
        /// </summary>
        T UnserializeJson<T>(string jsonString);

        System.Type GetTypeByName(string typeName);

        List<string> GetPreloadResourceList();

        void LoadStarted(int storyID);

        void FadeInStarted(MUStory story);

        void PrePlayStarted(MUStory story);

        void PlayStarted(MUStory story);

        void PrePlayFinished(MUStory story);

        void PlayFinished(StoryConfig config);
    }
}
