/*
 * Engine entry point and service locator. Start attaches one MURoot to a persistent GameObject,
 * keeps it in a static field, starts MUCore, and creates the scene, audio, clip-loader and quality
 * managers. The static properties then reach these through that field or forward to MUCore's
 * statics. Unity's Update and LateUpdate on this component drive all managers in a fixed order
 * each frame, and OnDestroy tears them down and clears the static. Start must run before any
 * property that reads _mSystem.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace MUEngine
{
    [Obfuscation(Exclude = true)]
    public class MURoot : MonoBehaviour
    {
        private MUGameScene _mScene;
        private IGameMod _gameMgr;

        private MUEngine.Implement.AudioClipLoaderMgr _audioClipLoaderMgr;
        private MUAudioMgr _audioMgr;
        private MUEngine.Implement.MUQualityMgr _qualityMgr;
        private GameObject _context;

        private MUEngine.Implement.MUCore _mMuCore;

        /// <summary>
        /// JSON setup runs first. DontDestroyOnLoad keeps the context, and with it this component,
        /// alive across scene loads. A second call replaces _mSystem with a new component.
        /// </summary>
        public static void Start(GameObject context, Action onReady = null, bool bEditor = false)
        {
            MUEngine.Implement.JsonUtil.InitJson();
            DontDestroyOnLoad(context);
            _mSystem = context.AddComponent<MURoot>();
            var muCore = MUEngine.Implement.MUCore.Start(onReady, bEditor);
            _mSystem._mMuCore = muCore;
            _mSystem._context = context;
            _mSystem.Init();
        }

        /// <summary>
        /// The audio manager creates its 3D listener object here, before the first Update.
        /// </summary>
        private void Init()
        {
            _mScene = new MUGameScene();
            _audioMgr = new MUAudioMgr();
            _audioMgr.CreateListenerObj3d();
            _audioClipLoaderMgr = new MUEngine.Implement.AudioClipLoaderMgr();
            _qualityMgr = new MUEngine.Implement.MUQualityMgr();
        }

        public static void StartDownloadRes()
        {
            _mSystem._mMuCore.StartDownloadRes();
        }

        internal static GameObject Context
        {
            get { return _mSystem._context; }
        }

        public static IGameMod GameMod
        {
            get { return _mSystem._gameMgr; }
            set { _mSystem._gameMgr = value; }
        }

        /// <summary>
        /// Counts frames since start; it is incremented once at the top of each Update.
        /// </summary>
        public static long FrameNum
        {
            get;
            set;
        }

        public static MUEngine.Implement.MUQualityMgr MUQualityMgr
        {
            get { return _mSystem._qualityMgr; }
        }

        public static MUAudioMgr MUAudioMgr
        {
            get { return _mSystem._audioMgr; }
        }

        public static MUGameScene Scene
        {
            get { return _mSystem._mScene; }
        }

        public static MUCamera MUCamera
        {
            get { return _mSystem._mScene.Camera; }
        }

        public static MUEngine.Implement.AudioClipLoaderMgr MUAudioClipLoaderMgr
        {
            get { return _mSystem._audioClipLoaderMgr; }
        }

        /// <summary>
        /// These forward to MUCore statics and don't read _mSystem.
        /// </summary>
        public static IProjectResource ResMgr { get { return MUEngine.Implement.MUCore.ResMgr; } }

        public static IRealtime RealTime { get { return MUEngine.Implement.MUCore.RealTime; } }

        public static ITaskMgr TaskMgr { get { return MUEngine.Implement.MUCore.TaskMgr; } }
        public static IDetourMgr DetourMgr { get { return MUEngine.Implement.MUCore.DetourMgr; } }

        public static bool IsEditor
        {
            get
            {
                return MUEngine.Implement.MUCore.IsEditor;
            }
        }

        public static bool IsLowMemoryMod { get { return MUEngine.Implement.MUCore.IsLowMemoryMod; } set { MUEngine.Implement.MUCore.IsLowMemoryMod = value; } }
        public static bool IsUseCameraX_HuiHe { set; get; }
        public static bool IndiEff
        {
            set { indiEff = value; }
            get
            {
                return indiEff;
            }
        }

        public static IMULog GetLogger(string logname)
        {
            return MUEngine.Implement.MUCore.GetLogger(logname);
        }

        /// <summary>
        /// The core updates first, then audio, scene, clip loader and quality, with the
        /// auto-destroy manager singleton last.
        /// </summary>
        private void Update()
        {
            FrameNum++;
            _mMuCore.Update();
            _audioMgr.Update();
            _mScene.Update();
            _audioClipLoaderMgr.Update();
            _qualityMgr.Update();
            MUEngine.Implement.MUActAFAutoDestroyMgr.Instance().Update();
        }

        private void LateUpdate()
        {
            _mMuCore.LateUpdate();
            _mScene.LateUpdate();
        }

        /// <summary>
        /// Clears the static so the accessors no longer reach the destroyed component.
        /// </summary>
        private void OnDestroy()
        {
            _mSystem.Destroy();
            _mSystem = null;
        }

        internal static void OnEffectiveLevelLoaded()
        {
            _mSystem._mMuCore.OnLevelWasLoaded();
        }

        internal static void OnLeaveScene()
        {
            _mSystem._mMuCore.OnLeaveSecene();
        }

        /// <summary>
        /// The core shuts down before the scene is deinitialised and dropped.
        /// </summary>
        private void Destroy()
        {
            _mMuCore.OnDestory();
            _mScene.DeInit();
            _mScene = null;
            MUEngine.Implement.MUActAFAutoDestroyMgr.Instance().OnDestroy();
        }

        private static MURoot _mSystem = null;
        protected IDetourMgr mDetour;

        /// <summary>
        /// The effect flag defaults to on until IndiEff is set.
        /// </summary>
        private static bool indiEff = true;
    }
}
