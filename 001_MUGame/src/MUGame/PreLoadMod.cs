/*
 * Runs only while the game is in the PRELOAD state. On entering it, the code marks the core asset
 * bundles persistent, registers progress tracking, and then works through a queue of preload steps
 * (conf, shader, lua, font) one step at a time. loadingNum counts the callbacks still pending for
 * the current step. Every callback ends in loadNext, which only starts the next step once that
 * count drops to zero. When the queue is empty, FinishPreload hands control to the Lua client.
 * Loading the conf also times the disk read, and reCheckQuality combines that timing with hardware
 * checks to set GameConfig.TestDeviceInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using MUEngine;
using System;

namespace MUGame
{
    class PreLoadMod : MUModule
    {
        /// <summary>
        /// Number of callbacks still pending for the current step. It starts at 0, so the first
        /// loadNext call drops it to -1 and starts the first queued step at once.
        /// </summary>
        int loadingNum;
        private List<string> effectPrefabs = new List<string>();
        private Queue<System.Action> loadingQueue = new Queue<System.Action>();
        /// <summary>
        /// RealTime taken when preloadConf starts; reCheckQuality subtracts it to measure how long
        /// the conf took to load.
        /// </summary>
        private float IOTesttime = 0;

        /// <summary>
        /// The module is active only in PRELOAD, so OnStateChange starts preloading on that state
        /// alone.
        /// </summary>
        protected override bool EnableInCurrentState(States currentState)
        {
            return currentState == States.PRELOAD;
        }

        protected override void OnStateChange(States newState)
        {
            if (newState == States.PRELOAD)
            {
                UnityEngine.Debug.Log("Start Persistent");
                setPersistent();
                UnityEngine.Debug.Log("Start Preload");
                startPreload();
            }
        }
        private void setPersistent()
        {
            //引擎常驻
            MURoot.ResMgr.SetAssetBundlePersistent("act.bundle");//不能少
            UnityEngine.Debug.Log("Start act");
            MURoot.ResMgr.SetAssetBundlePersistent("lua.bundle");
            UnityEngine.Debug.Log("Start lua");
            MURoot.ResMgr.SetAssetBundlePersistent("shadervariants_shadervariants.bundle");
            UnityEngine.Debug.Log("Start shader");
            MURoot.ResMgr.SetAssetBundlePersistent("ui_font.bundle");
            UnityEngine.Debug.Log("Start font");
        }
        /// <summary>
        /// The four queued steps run in this order because each one sets loadingNum and loadNext
        /// only moves on at zero. Adding a step means enqueueing a method that sets the count and
        /// whose callbacks each call loadNext.
        /// </summary>
        private void startPreload()
        {
            MURoot.ResMgr.PreloadScene("Denglu2017520");
            GameConfig.TickTime(" 开始预加载 ");
            loadingQueue.Enqueue(preloadConf);
            loadingQueue.Enqueue(preloadShader);
            loadingQueue.Enqueue(preloadLua);
            loadingQueue.Enqueue(preloadFont);

            SetPreloadProgress();
            loadNext();
        }
        void SetPreloadProgress()
        {
            string[] bundles;
            string[] bytes = new string[] { "ConfData.bytes" };
            bundles = new string[] { "act.bundle", "uitex_dito.bundle", "ui_font.bundle", "lua.bundle" };

            LoadingScreen.SetLoadType(0, 0, 0);
            MURoot.ResMgr.SetProgress(bundles, bytes, 0);
        }
        /// <summary>
        /// Example: preloadConf sets 2; the conf callback brings it to 1 and returns; the
        /// act.bundle callback brings it to 0 and dequeues preloadShader.
        /// </summary>
        void loadNext()
        {
            loadingNum--;
            if (loadingNum > 0) return;
            if (loadingQueue.Count > 0)
            {
                System.Action loading = loadingQueue.Dequeue();
                loading();
            }
            else
            {
                FinishPreload();
            }
        }
        void loadConfig()
        {
            loadingNum = 1;
            MURoot.ResMgr.GetString("config.txt", onGetConfig);
        }
        void onGetConfig(string name, string config)
        {
            GameConfig.ParseConfig(config);
            loadNext();
        }
        void loadLocale()
        {
            loadingNum = 1;
            MURoot.ResMgr.GetString("language.txt", onLoadLocale);
        }
        void onGotAsset(string name, UnityEngine.Object obj)
        {
            loadNext();
        }
        void onLoadBound(string name, AssetBundle db)
        {

            loadNext();
        }
        void onLoadConf(string name, UnityEngine.Object db)
        {
            SQLiteLoad.OnLoadFile(name, db);
            reCheckQuality();
            loadNext();
        }
        //预加载的conf - 使用byte[]
        void onLoadConf(string name, byte[] db)
        {
            SQLiteLoad.OnLoadFile(name, db);
            reCheckQuality();
            loadNext();
        }

        void onLoadAsset(string name, UnityEngine.Object bd)
        {
            loadNext();
        }

        void onLoadFont(string name, UnityEngine.Object font)
        {
        }

        /// <summary>
        /// Adds to loadingNum rather than setting it, so each effect prefab must report back before
        /// loadNext advances; an empty list adds nothing.
        /// </summary>
        void PreloadEffect()
        {
            loadingNum += effectPrefabs.Count;
            foreach (string effect in effectPrefabs)
            {
                MURoot.ResMgr.GetAsset(effect, onLoadAsset, LoadPriority.MIN, ECacheType.CACHE_BOTH);
            }
        }
        void onLoadDirtWord(string name, string content)
        {
            Utils.DirtWordService.Initialize(content.Split('\n'));
        }

        void onLoadLocale(string name, string content)
        {
            MURoot.ResMgr.AddLanguageResource(content);
            loadNext();
        }
        //1.预加载conf
        void preloadConf()
        {
            // Two callbacks are expected: one from onLoadConf (through ResMgr or VersionHelper)
            // and one from onLoadBound for act.bundle.
            loadingNum = 2;

            IOTesttime = MURoot.RealTime.RealTime;
            if (string.IsNullOrEmpty(VersionHelper.Instance.ConfBundleName))
            {
                // With no versioned conf bundle name, the plain ConfData.bytes asset is loaded
                // instead; both paths end in an onLoadConf overload.
                MURoot.ResMgr.GetAsset("ConfData.bytes", onLoadConf, LoadPriority.MAX, ECacheType.CACHE_BOTH);
            }
            else
            {
                VersionHelper.Instance.GetConf(onLoadConf);
            }
            MURoot.ResMgr.PreloadBundle("act.bundle", onLoadBound, LoadPriority.MIN, false);
        }
        //2.预加载shader
        void preloadShader()
        {
            loadingNum = 1;
            MURoot.ResMgr.PreloadBundle("shadervariants_shadervariants.bundle", onLoadedShader, LoadPriority.MIN, false);
        }
        void onLoadedShader(string name, AssetBundle db)
        {
            UnityEngine.Debug.Log("onLoadedShader!");
            // A null bundle or a missing "shadervariants" asset skips the warm-up, but loadNext
            // still runs so the queue keeps going.
            ShaderVariantCollection svc = null;
            if (db != null)
            {
                svc = db.LoadAsset<ShaderVariantCollection>("shadervariants");
            }

            if (svc != null)
            {
                UnityEngine.Debug.Log("Shader Num : " + svc.shaderCount);
                UnityEngine.Debug.Log("Variant Num : " + svc.variantCount);
                svc.WarmUp();
                UnityEngine.Debug.Log("WarmupAllShaders finish!");
            }
            loadNext();
        }
        //预加载atlas
        void preloadAtlas()
        {
            loadingNum = 1;
            MURoot.ResMgr.PreloadBundle("uitex_dito.bundle", onLoadBound, LoadPriority.MIN, false);
        }
        //4.预加载字体
        void preloadFont()
        {
            loadingNum = 1;
            MURoot.ResMgr.PreloadBundle("ui_font.bundle", onGetFont, LoadPriority.MIN, false);
            
        }
        //3.预加载lua
        void preloadLua()
        {
            loadingNum = 1;
            UnityEngine.Debug.Log("Lua Finish");
            // Either source delivers the bundle to onGetLua, which is the one callback this step
            // waits for.
            if (string.IsNullOrEmpty(VersionHelper.Instance.LuaBundleName))
            {
                MURoot.ResMgr.PreloadBundle("lua.bundle", onGetLua, LoadPriority.MIN, false);
            }
            else
            {
                VersionHelper.Instance.GetLua(onGetLua);
            }

        }
        void preloadUI()
        {
            loadingNum = 1;
            MURoot.ResMgr.PreloadBundle("ui.bundle", onLoadBound, LoadPriority.MIN, false);
        }
        void onGetLua(string name, AssetBundle ab)
        {
            // The search key is the part of the bundle name before the first dot, so "lua.bundle"
            // is registered as "lua".
            LuaInterface.LuaFileUtils.Instance.AddSearchBundle(name.Split('.')[0], ab);
            MURoot.ResMgr.SetAssetBundlePersistent(name);
            loadNext(); //退出preloadLua
        }
        void onGetFont(string name,AssetBundle ab)
        {
            // loadNext runs right after this request, so the font step ends without waiting for
            // FZY3K.TTF; onLoadFont does nothing with it.
            MURoot.ResMgr.GetAsset("FZY3K.TTF", onLoadFont, LoadPriority.MAX, ECacheType.CACHE_BOTH);
            loadNext();
        }
        /// <summary>
        /// Runs once, after the last queued step's count reaches zero.
        /// </summary>
        void FinishPreload()
        {
            VersionHelper.Instance.Dispose();
            GameConfig.TickTime(" 预加载结束");
            LuaInterface.LuaFileUtils.Instance.beZip = true;
            GameConfig.IsDebug = false;
            LuaClient.Instance.bPreload = true;
            LuaClient.Instance.Init();
        }

        private void reCheckQuality()
        {
            // The time from the start of preloadConf until the conf arrived. For example, 1.0 s
            // falls in the second band and gives Normal.
            float testTime = MURoot.RealTime.RealTime - IOTesttime;
            QualityType IOTypeInfo;

            if (testTime < 0.8f)
            {
                IOTypeInfo = QualityType.High;
            }
            else if (testTime < 1.4f)
            {
                IOTypeInfo = QualityType.Normal;
            }
            else if (testTime < 1.7f)
            {
                IOTypeInfo = QualityType.Middle;
            }
            else
            {
                IOTypeInfo = QualityType.Low;
            }
            bool isMiniMidMachine = false;
            // Any one of these is enough: more than 3000 MB of RAM, more than 2100 MHz CPU, or
            // more than 1000 MB of graphics memory.
            if (SystemInfo.systemMemorySize > 3000 || SystemInfo.processorFrequency > 2100 ||  SystemInfo.graphicsMemorySize > 1000 )
            {
                isMiniMidMachine = true;
            }

            int cpuType = (int)GameConfig.TestDeviceInfo;
            int ioType = (int)IOTypeInfo;

            // The higher of the two ranks is lowered by at most two, but never below the lower
            // rank. Example: cpu 4 and io 1 give 4 - min(3,2) = 2; cpu 2 and io 3 give 3 - 1 = 2.
            int final = cpuType;
            if (cpuType > ioType)
            {
                final = cpuType - Math.Min(cpuType - ioType, 2); 
                UnityEngine.Debug.Log("band type down");
            }
            else
            {
                final =  ioType - Math.Min(ioType - cpuType, 2); 
                UnityEngine.Debug.Log("cpu type down");

            }
            final = Math.Max(0, final);
            // Devices matched as OPPO/vivo lose one rank but stay no lower than Middle. Otherwise,
            // a machine passing the hardware test is raised to at least Middle.
            if ( isOppoVivo() )
            {
                if (final > (int)QualityType.Middle)
                {
                    final = (int)Math.Max((int)QualityType.Middle, final - 1);
                    UnityEngine.Debug.Log("OV type down");
                }
            }
            else
            if (isMiniMidMachine)
            {
                final = (int)Math.Max((int)QualityType.Middle, final);
                UnityEngine.Debug.Log("MiniMid cpu type up");
            }

            GameConfig.TestDeviceInfo = (QualityType)final;
            
            UnityEngine.Debug.Log("Finish Init Conf Time :" + testTime);
        }
        static bool isOppoVivo()
        {
            // Contains is case-sensitive, so only the exact spellings "vivo" and "OPPO" in the
            // model name match.
            return (UnityEngine.SystemInfo.deviceModel.Contains("vivo") || UnityEngine.SystemInfo.deviceModel.Contains("OPPO"));
        }

    }
}
