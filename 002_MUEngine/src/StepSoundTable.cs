namespace MUEngine
{
    /// <summary>
    /// The footstep sound table Lua fills at start: one row per index, each with its flag and the
    /// sound names a hero and a mount step with.
    /// </summary>
    public class StepSoundTable
    {
        private static StepSoundTable mInstance;

        private int[] mFlags = new int[0];
        private string[] mHeroSoundNames = new string[0];
        private string[] mMountSoundNames = new string[0];

        public static StepSoundTable Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new StepSoundTable();
                }
                return mInstance;
            }
        }

        public void SetRowCnt(int rowCnt)
        {
            mFlags = new int[rowCnt];
            mHeroSoundNames = new string[rowCnt];
            mMountSoundNames = new string[rowCnt];
        }

        public void SetRowData(int idx, int flag, string heroSoundNames, string mountSoundNames)
        {
            mFlags[idx] = flag;
            mHeroSoundNames[idx] = heroSoundNames;
            mMountSoundNames[idx] = mountSoundNames;
        }
    }
}
