namespace MUEngine.Implement
{
    /// <summary>
    /// A fixed number of slots that callers read and write directly through Data; a null slot is
    /// empty.
    /// </summary>
    public class GOEClsFixedArray<T> where T : class
    {
        private T[] mData;

        public GOEClsFixedArray(int capacity)
        {
            mData = new T[capacity];
        }

        public T[] Data
        {
            get { return mData; }
        }

        /// <summary>
        /// Counted from the slots each time, since callers fill Data directly.
        /// </summary>
        public int DataCnt
        {
            get
            {
                int cnt = 0;
                for (int i = 0; i < mData.Length; ++i)
                {
                    if (mData[i] != null)
                    {
                        ++cnt;
                    }
                }
                return cnt;
            }
        }

        public void RemoveAt(int idx)
        {
            mData[idx] = null;
        }

        public bool IsIdxValid(int idx)
        {
            return mData[idx] != null;
        }
    }
}
