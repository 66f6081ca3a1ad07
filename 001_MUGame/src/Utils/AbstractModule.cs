namespace Utils
{
    /// <summary>
    /// A game module driven by ModuleMgr: started when added, updated every frame while enabled,
    /// disposed with the manager.
    /// </summary>
    public abstract class AbstractModule
    {
        private bool mEnable = false;

        public virtual bool Enable
        {
            get
            {
                return mEnable;
            }

            protected set
            {
                mEnable = value;
            }
        }

        /// <summary>
        /// Runs once, when the module is added; it switches the module on (a module's own Enable
        /// rule still applies).
        /// </summary>
        public virtual void Start()
        {
            Enable = true;
        }

        public virtual void Update()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
