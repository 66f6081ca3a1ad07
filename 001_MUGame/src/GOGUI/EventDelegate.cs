namespace GOGUI
{
    /// <summary>
    /// A callback a tweener runs when it finishes; oneShot ones are dropped after running once.
    /// </summary>
    public class EventDelegate
    {
        public delegate void Callback();

        private Callback mCallback;
        public bool oneShot;

        public EventDelegate(Callback call)
        {
            mCallback = call;
        }

        public void Execute()
        {
            if (mCallback != null)
            {
                mCallback();
            }
        }
    }
}
