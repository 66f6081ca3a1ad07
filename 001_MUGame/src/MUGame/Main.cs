using System;
using MUEngine;
using UnityEngine;
using Utils;

namespace MUGame
{
    /// <summary>
    /// The start component, the one GameObject of the first scene. On Awake it starts the engine,
    /// gives it the game module, creates the modules, shows the loading view joined to the
    /// resource progress and enters PRELOAD; every frame it updates the modules and the view's
    /// background timer and runs what was queued for the next frame, and after all updates lets
    /// GameMod do its late work.
    /// </summary>
    public class Main : MonoBehaviour
    {
        public static Main Instance { get; private set; }

        /// <summary>
        /// Frames per second, measured over about half a second of real time.
        /// </summary>
        public float FPS { get; private set; }

        private int mFrames = 0;
        private float mFpsTime = 0f;

        void Awake()
        {
            Instance = this;
            MURoot.Start(gameObject, null, Application.isEditor);
            Debug.Log("Main: engine started");
            MURoot.GameMod = GameMod.Instance;
            ModuleFactory.CreateModules();
            // The loading view is part of the first scene; LoadingScreen.reinit finds it by the same name.
            LoadingScreen.Create(GameObject.Find("UI-Loading(Clone)"));
            LoadingScreen.ShowLoading();
            LoadingScreen.InitProgress();
            GameState.EnterState(States.PRELOAD);
        }

        void Update()
        {
            ModuleMgr.Instance.Update();
            LoadingScreen.OnTimerUpdate();
            // Taken off first, so what these queue runs on the next frame.
            Action next = Events.Common.NextFrameExecute;
            Events.Common.NextFrameExecute = null;
            if (next != null)
            {
                next();
            }

            mFrames++;
            mFpsTime += Time.unscaledDeltaTime;
            if (mFpsTime >= 0.5f)
            {
                FPS = mFrames / mFpsTime;
                mFrames = 0;
                mFpsTime = 0f;
            }
        }

        void LateUpdate()
        {
            GameMod.Instance.LateUpdate();
        }

        void OnDestroy()
        {
            ModuleMgr.Instance.Dispose();
            if (Instance == this)
            {
                Instance = null;
            }
        }
    }
}
