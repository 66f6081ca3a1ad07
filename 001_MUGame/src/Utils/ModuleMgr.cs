using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// Holds the game modules in the order they were added, starts each one as it comes in,
    /// updates the enabled ones every frame and tells every MUModule when the game state changes.
    /// </summary>
    public class ModuleMgr
    {
        private static ModuleMgr mInstance;

        private List<AbstractModule> mModules = new List<AbstractModule>();

        public static ModuleMgr Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new ModuleMgr();
                }
                return mInstance;
            }
        }

        public AbstractModule AddModule(AbstractModule module)
        {
            mModules.Add(module);
            module.Start();
            return module;
        }

        /// <summary>
        /// Queued by GameState.EnterState, so it runs on the frame after the change, with
        /// GameState.CurrentState already set.
        /// </summary>
        public void OnGameStateChanged()
        {
            AbstractModule[] modules = mModules.ToArray();
            for (int i = 0; i < modules.Length; ++i)
            {
                MUGame.MUModule module = modules[i] as MUGame.MUModule;
                if (module != null)
                {
                    module.NotifyStateChange();
                }
            }
        }

        /// <summary>
        /// Modules added during the pass are updated from the next frame on.
        /// </summary>
        public void Update()
        {
            AbstractModule[] modules = mModules.ToArray();
            for (int i = 0; i < modules.Length; ++i)
            {
                if (modules[i].Enable)
                {
                    modules[i].Update();
                }
            }
        }

        public void Dispose()
        {
            for (int i = 0; i < mModules.Count; ++i)
            {
                mModules[i].Dispose();
            }
            mModules.Clear();
        }
    }
}
