/*
 * Drives one story from load to end. Load fetches the JSON asset, Build turns each stored item
 * into a runtime actor or event by reflection, and Preload waits on events due near the start.
 * Play then hands over to Update, which moves the clock forward. Every way out (the length
 * reached, Stop, or a load failure) sets Finished, destroys the actors and tells both the proxy
 * and the Finished listeners. State checks keep late callbacks from acting after that.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using MUEngine;

namespace MUModule.Story
{
    /// <summary>
    /// One play of a story: loads its JSON, builds its events, preloads what they ask for, then
    /// plays them frame by frame until the story's length, a skip or an abort.
    /// </summary>
    public class MUStory
    {
        /// <summary>
        /// Looked up once; UnserializeJson is generic, so Unserialize builds a concrete method for
        /// each item's type at run time.
        /// </summary>
        private static readonly MethodInfo s_unserializeJson = typeof(IStoryClientProxy).GetMethod("UnserializeJson");

        public enum EState
        {
            None,
            Loading,
            Playing,
            Finished,
        }

        private IStoryClientProxy _proxy;
        private List<IStorySubManager> _subManagers;
        private List<FEvent> _events = new List<FEvent>();
        private List<StoryActor> _actors = new List<StoryActor>();
        /// <summary>
        /// Outstanding preload callbacks plus one held by Preload itself; play starts when the
        /// count reaches zero.
        /// </summary>
        private int _waitingPreloads;
        /// <summary>
        /// Seconds since play started, passed to every event each update.
        /// </summary>
        private float _time;

        public MUStory(StoryConfig config, EStoryMode mode, IStoryClientProxy proxy, List<IStorySubManager> subManagers)
        {
            Config = config;
            Mode = mode;
            _proxy = proxy;
            _subManagers = subManagers;
            State = EState.None;
        }

        public StoryConfig Config { get; private set; }

        public EStoryMode Mode { get; private set; }

        public EState State { get; private set; }

        public int Length { get; private set; }

        public float FrameRate { get; private set; }

        /// <summary>
        /// Length is in frames, so e.g. 300 frames at 30 fps gives 10 seconds.
        /// </summary>
        public float LengthTime { get { return Length / FrameRate; } }

        public List<FEvent> Events { get { return _events; } }

        /// <summary>
        /// The story's hero; null when it has none.
        /// </summary>
        public StoryHero GetHero()
        {
            // If a story holds several heroes, the first in actor order is returned.
            for (int i = 0; i < _actors.Count; ++i)
            {
                var hero = _actors[i] as StoryHero;
                if (hero != null)
                {
                    return hero;
                }
            }
            return null;
        }

        /// <summary>
        /// The actor an event names by its OwnerID; null when it is not in the story.
        /// </summary>
        public StoryActor GetActor(int id)
        {
            for (int i = 0; i < _actors.Count; ++i)
            {
                if (_actors[i].ID == id)
                {
                    return _actors[i];
                }
            }
            return null;
        }

        public event Action<MUStory> Finished;

        /// <summary>
        /// A paused story keeps its time, e.g. while a dialog waits for the player.
        /// </summary>
        internal bool IsPaused { get; set; }

        /// <summary>
        /// Moves the story's time forward to the given time; events passed over trigger and finish
        /// on the next update.
        /// </summary>
        internal void JumpTo(float time)
        {
            // An earlier time is ignored, so the clock never runs backward.
            if (time > _time)
            {
                _time = time;
            }
        }

        /// <summary>
        /// Starts loading the story's JSON asset; playing starts once it and the first preloads
        /// are in.
        /// </summary>
        public void Load()
        {
            State = EState.Loading;
            MURoot.ResMgr.GetAsset(Config.StoryAssetName, OnStoryAssetLoaded);
        }

        private void OnStoryAssetLoaded(string name, UnityEngine.Object obj)
        {
            // A Stop during loading has already set Finished, and the late asset is then ignored.
            if (State != EState.Loading)
            {
                return;
            }
            var textAsset = obj as TextAsset;
            if (textAsset == null)
            {
                Fail("story asset not found: " + name);
                return;
            }
            string text = textAsset.text;
            MURoot.ResMgr.ReleaseAsset(name, obj);

            // A parse error, an unknown type or a failing actor load all end in Fail, and no
            // preload starts.
            try
            {
                Build(_proxy.UnserializeJson<JsonStory>(text));
                LoadActors();
            }
            catch (Exception e)
            {
                Fail("story " + Config.StoryName + " is broken: " + e.Message);
                return;
            }
            Preload();
        }

        private void Build(JsonStory jsonStory)
        {
            Length = jsonStory.Length;
            // A missing or non-positive frame rate falls back to 30, keeping LengthTime and
            // frame-based timing finite.
            FrameRate = jsonStory.FrameRate > 0 ? jsonStory.FrameRate : 30;
            for (int i = 0; i < jsonStory.Components.Count; ++i)
            {
                var jsonComponent = (JsonStoryComponent)Unserialize(jsonStory.Components[i]);
                // Checked twice: the stored item can disable itself (e.g. an actor used only at
                // high quality, when quality is low), and the built actor can decline after Init.
                if (!jsonComponent.IsEnable)
                {
                    continue;
                }
                var actor = (StoryActor)Activator.CreateInstance(jsonComponent.GetComponentType());
                actor.Init(this, jsonComponent);
                if (actor.IsEnable)
                {
                    _actors.Add(actor);
                }
            }
            for (int i = 0; i < jsonStory.Events.Count; ++i)
            {
                var jsonEvent = (JsonEvent)Unserialize(jsonStory.Events[i]);
                jsonEvent.PreloadResource();
                var fEvent = (FEvent)Activator.CreateInstance(jsonEvent.GetFEventType());
                fEvent.Init(this, jsonEvent);
                _events.Add(fEvent);
            }
        }

        private object Unserialize(JsonStory.Item item)
        {
            Type type = _proxy.GetTypeByName(item.TypeName);
            if (type == null)
            {
                throw new Exception("unknown type " + item.TypeName);
            }
            try
            {
                // Invoke wraps any exception from UnserializeJson in a TargetInvocationException;
                // the inner one is rethrown so that Fail reports the real message.
                return s_unserializeJson.MakeGenericMethod(type).Invoke(_proxy, new object[] { item.Json });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>
        /// The actors take their entities while the story loads.
        /// </summary>
        private void LoadActors()
        {
            for (int i = 0; i < _actors.Count; ++i)
            {
                _actors[i].Initialize();
                _actors[i].LoadResource();
            }
        }

        private void DestroyActors()
        {
            for (int i = 0; i < _actors.Count; ++i)
            {
                _actors[i].DestroyStoryComponent();
            }
        }

        /// <summary>
        /// Events due within their preload time of the start are preloaded before playing; the
        /// rest while the story plays.
        /// </summary>
        private void Preload()
        {
            // Starts at 1 so that preloads completing inside StartPreload cannot reach zero and
            // start play before the loop ends; the final OnPreloaded call removes that extra
            // count. With two early events the count is 3, and play starts on whichever of the
            // three calls comes last.
            _waitingPreloads = 1;
            for (int i = 0; i < _events.Count; ++i)
            {
                var preloadEvent = _events[i] as IPreloadEvent;
                // E.g. with the default PreloadTimespan of 2, an event starting at 1.5 s preloads
                // now, and one at 5 s preloads during play.
                if (preloadEvent != null && _events[i].StartTime <= preloadEvent.PreloadTimespan)
                {
                    ++_waitingPreloads;
                    // Marked here so that UpdateEvents does not start the same preload again.
                    preloadEvent.HasPreloadTriggered = true;
                    preloadEvent.StartPreload(OnPreloaded);
                }
            }
            OnPreloaded();
        }

        private void OnPreloaded()
        {
            --_waitingPreloads;
            // The State check keeps a callback that arrives after Stop or Fail from starting play.
            if (_waitingPreloads == 0 && State == EState.Loading)
            {
                Play();
            }
        }

        private void Play()
        {
            _proxy.FadeInStarted(this);
            _proxy.PrePlayStarted(this);
            for (int i = 0; i < _subManagers.Count; ++i)
            {
                _subManagers[i].PrePlayStory(this);
            }
            for (int i = 0; i < _actors.Count; ++i)
            {
                _actors[i].PrePlay();
            }
            // The clock starts only now, so loading time does not count toward the story's length.
            _time = 0;
            State = EState.Playing;
            _proxy.PlayStarted(this);
            // Run at once so that events due at time 0 are handled before the first Update.
            UpdateEvents();
        }

        /// <summary>
        /// Advances the story by the frame's time.
        /// </summary>
        public void Update()
        {
            if (State != EState.Playing || IsPaused)
            {
                return;
            }
            // Unity's deltaTime is scaled, so a changed time scale also speeds up or slows down
            // the story.
            _time += UnityEngine.Time.deltaTime;
            UpdateEvents();
        }

        private void UpdateEvents()
        {
            for (int i = 0; i < _events.Count; ++i)
            {
                var preloadEvent = _events[i] as IPreloadEvent;
                // A preload event starts loading once the clock is within PreloadTimespan of its
                // StartTime, and only once while the flag stays set.
                if (preloadEvent != null && !preloadEvent.HasPreloadTriggered
                    && _time >= _events[i].StartTime - preloadEvent.PreloadTimespan)
                {
                    preloadEvent.HasPreloadTriggered = true;
                    preloadEvent.StartPreload();
                }
                _events[i].UpdateEvent(_time);
            }
            // Reaching the length finishes every event, then ends with the camera control moved to
            // the final state.
            if (_time >= LengthTime)
            {
                for (int i = 0; i < _events.Count; ++i)
                {
                    _events[i].FinishEvent();
                }
                End(true);
            }
        }

        /// <summary>
        /// Ends the story at once: running events stop. With toFinalState the config moves the
        /// camera control to the story's final state, as a story played out does.
        /// </summary>
        public void Stop(bool toFinalState)
        {
            // A stop while loading destroys the actors built so far. No event is stopped, and
            // neither the sub-managers nor the actors' AfterPlay are called, since play never
            // began.
            if (State == EState.Loading)
            {
                State = EState.Finished;
                DestroyActors();
                _proxy.PlayFinished(Config);
                OnFinished();
                return;
            }
            // A second Stop, or one after the end, does nothing.
            if (State != EState.Playing)
            {
                return;
            }
            for (int i = 0; i < _events.Count; ++i)
            {
                // Stopped rather than finished, so each event can tell a cut-off from an end
                // played out.
                _events[i].StopEvent();
            }
            End(toFinalState);
        }

        private void End(bool toFinalState)
        {
            State = EState.Finished;
            // Actors get AfterPlay before they are destroyed, and sub-managers are told only after
            // the actors are gone.
            _proxy.PrePlayFinished(this);
            for (int i = 0; i < _actors.Count; ++i)
            {
                _actors[i].AfterPlay();
            }
            DestroyActors();
            for (int i = 0; i < _subManagers.Count; ++i)
            {
                _subManagers[i].AfterPlayStory(this);
            }
            // The camera's pose at the end is stored in the config whether or not control moves to
            // it.
            var camera = Camera.main;
            if (camera != null)
            {
                Config.SetCameraFinalState(camera.transform.position, camera.transform.eulerAngles);
            }
            if (toFinalState)
            {
                Config.SetCameraControlToFinalState();
            }
            // Here and in Fail the listeners hear first; a stop during loading tells the proxy
            // first.
            OnFinished();
            _proxy.PlayFinished(Config);
        }

        private void Fail(string message)
        {
            // Logged, not thrown: the story still ends as finished, so listeners waiting on
            // Finished hear of it.
            Debug.LogError(message);
            State = EState.Finished;
            DestroyActors();
            OnFinished();
            _proxy.PlayFinished(Config);
        }

        private void OnFinished()
        {
            if (Finished != null)
            {
                Finished(this);
            }
        }
    }
}
