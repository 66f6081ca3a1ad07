using System.Collections.Generic;

namespace MUModule.Story
{
    /// <summary>
    /// The story player: one story at a time, loaded and played through the client proxy, which
    /// ticks it each frame.
    /// </summary>
    public static class StoryModule
    {
        private static List<IStorySubManager> _subManagers = new List<IStorySubManager>();
        private static MUStory _currentStory;

        public static IStoryClientProxy ClientProxy
        {
            get;
            private set;
        }

        public static bool IsLoading
        {
            get { return _currentStory != null && _currentStory.State == MUStory.EState.Loading; }
        }

        public static bool IsPlaying
        {
            get { return _currentStory != null && _currentStory.State == MUStory.EState.Playing; }
        }

        /// <summary>
        /// The SN of the story loading or playing; 0 when there is none.
        /// </summary>
        public static int PlayingStorySN
        {
            get { return _currentStory != null ? _currentStory.Config.StorySN : 0; }
        }

        /// <summary>
        /// A proxy is asked once to tick the player, however often it is handed in.
        /// </summary>
        public static void Initialize(IStoryClientProxy proxy)
        {
            if (ClientProxy == proxy)
            {
                return;
            }
            ClientProxy = proxy;
            proxy.RegisterUpdateAction(Update);
        }

        public static void RegisterSubManager(IStorySubManager subManager)
        {
            if (!_subManagers.Contains(subManager))
            {
                _subManagers.Add(subManager);
            }
        }

        /// <summary>
        /// A story still loading or playing is aborted first.
        /// </summary>
        public static void PlayStory(StoryConfig config)
        {
            AbortCurrentStory();

            var story = new MUStory(config, EStoryMode.SCENE, ClientProxy, _subManagers);
            story.Finished += OnStoryFinished;
            _currentStory = story;
            ClientProxy.LoadStarted(config.StorySN);
            story.Load();
        }

        /// <summary>
        /// Warms the story's JSON and the proxy's extra resources in the resource cache.
        /// </summary>
        public static void PreloadStoryResource(string storyName)
        {
            var config = ClientProxy.GetStoryConfig(storyName);
            if (config == null)
            {
                config = ClientProxy.CreateDefaultConfig();
                config.StoryName = storyName;
            }
            StoryUtility.PreloadResource(config.StoryAssetName);

            var resources = ClientProxy.GetPreloadResourceList();
            if (resources != null)
            {
                for (int i = 0; i < resources.Count; ++i)
                {
                    StoryUtility.PreloadResource(resources[i]);
                }
            }
        }

        public static void SkipCurrentStory()
        {
            if (_currentStory != null)
            {
                _currentStory.Stop(true);
            }
        }

        public static void AbortCurrentStory()
        {
            if (_currentStory != null)
            {
                _currentStory.Stop(false);
            }
        }

        private static void Update()
        {
            if (_currentStory != null)
            {
                _currentStory.Update();
            }
        }

        private static void OnStoryFinished(MUStory story)
        {
            if (_currentStory == story)
            {
                _currentStory = null;
            }
        }
    }
}
