using System;
using System.Collections.Generic;

namespace MUEngine.Implement
{
    /// <summary>
    /// The engine core: starts the services (resources, real time, tasks, navmesh, logs) that
    /// MURoot hands out, and ticks them each frame. onReady fires on the first frame the core runs.
    /// </summary>
    public class MUCore
    {
        private static ProjectResource s_resMgr;
        private static Realtime s_realTime;
        private static TaskMgr s_taskMgr;
        private static DetourMgr s_detourMgr;
        private static bool s_isEditor;
        private static bool s_isLowMemoryMod;
        private static readonly Dictionary<string, IMULog> s_loggers = new Dictionary<string, IMULog>();

        private Action mOnReady;
        private bool mDownloading = false;

        public static MUCore Start(Action onReady, bool bEditor)
        {
            s_isEditor = bEditor;
            s_resMgr = new ProjectResource();
            s_realTime = new Realtime();
            s_taskMgr = new TaskMgr();
            s_detourMgr = new DetourMgr();
            MUCore core = new MUCore();
            core.mOnReady = onReady;
            return core;
        }

        public static IProjectResource ResMgr
        {
            get { return s_resMgr; }
        }

        public static IRealtime RealTime
        {
            get { return s_realTime; }
        }

        public static ITaskMgr TaskMgr
        {
            get { return s_taskMgr; }
        }

        public static IDetourMgr DetourMgr
        {
            get { return s_detourMgr; }
        }

        public static bool IsEditor
        {
            get { return s_isEditor; }
        }

        public static bool IsLowMemoryMod
        {
            get { return s_isLowMemoryMod; }
            set { s_isLowMemoryMod = value; }
        }

        public static IMULog GetLogger(string name)
        {
            IMULog log;
            if (!s_loggers.TryGetValue(name, out log))
            {
                log = new MULog(name);
                s_loggers.Add(name, log);
            }
            return log;
        }

        /// <summary>
        /// The game data is read in place from the streaming-assets folder, so there is nothing
        /// to fetch: the download reports itself complete on the next frame.
        /// </summary>
        public void StartDownloadRes()
        {
            mDownloading = true;
        }

        public void Update()
        {
            s_realTime.Update();
            if (mOnReady != null)
            {
                Action onReady = mOnReady;
                mOnReady = null;
                onReady();
            }
            if (mDownloading)
            {
                mDownloading = false;
                s_resMgr.ReportDone(0);
            }
            s_resMgr.Update();
        }

        public void LateUpdate()
        {
            s_taskMgr.Update();
        }

        public void OnLevelWasLoaded()
        {
            if (s_isLowMemoryMod)
            {
                s_resMgr.ForceGCCache();
            }
        }

        public void OnLeaveSecene()
        {
            s_resMgr.ClearSceneCache();
        }

        public void OnDestory()
        {
            s_resMgr.Clear();
            s_detourMgr.UnLoadNavMesh();
        }
    }
}
