namespace MUEngine.Implement
{
    /// <summary>
    /// Root of every engine component and of the component containers (ComponentObject).
    /// The GUID is unique and set at construction; Owner is set by the container that adds it.
    /// A disabled component is not ticked; LifeOver asks the container to remove and destroy it.
    /// </summary>
    public class MUBaseComponent
    {
        private static long s_nextGUID = 0;

        private readonly long mGUID;
        private ComponentObject mOwner;
        protected bool mEnable = true;
        private bool mLifeOver = false;

        public MUBaseComponent()
        {
            mGUID = ++s_nextGUID;
        }

        public long GUID
        {
            get { return mGUID; }
        }

        public ComponentObject Owner
        {
            get { return mOwner; }
            internal set { mOwner = value; }
        }

        public bool Enable
        {
            get { return mEnable; }
            set { mEnable = value; }
        }

        public bool LifeOver
        {
            get { return mLifeOver; }
            set { mLifeOver = value; }
        }

        public virtual void Start()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void LateUpdate()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }
}
