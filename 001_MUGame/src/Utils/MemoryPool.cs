using System.Collections.Generic;

namespace Utils
{
    /// <summary>
    /// Keeps up to capacity freed objects for reuse. Alloc gives a kept object, or the default
    /// when none is kept; Free returns false when the object cannot be kept (null or the pool is
    /// full), and then the caller disposes of it.
    /// </summary>
    public class MemoryPool<T> where T : class
    {
        private readonly int mCapacity;
        private readonly Stack<T> mFree = new Stack<T>();

        public MemoryPool(int capacity)
        {
            mCapacity = capacity;
        }

        public T Alloc()
        {
            if (mFree.Count == 0)
            {
                return null;
            }
            return mFree.Pop();
        }

        public bool Free(T obj)
        {
            if (obj == null || mFree.Count >= mCapacity)
            {
                return false;
            }
            mFree.Push(obj);
            return true;
        }

        public void Dispose()
        {
            mFree.Clear();
        }
    }
}
