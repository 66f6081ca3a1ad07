namespace MUGame
{
    /// <summary>
    /// The network module: pumps LuaMsgHandler every frame, so connection events and received
    /// messages reach Lua here.
    /// </summary>
    public class NetMod : MUModule
    {
        private static NetMod mInstance;

        public static NetMod Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new NetMod();
                }
                return mInstance;
            }
        }

        public override void Update()
        {
            base.Update();
            LuaMsgHandler.GetInstance().Update();
        }
    }
}
