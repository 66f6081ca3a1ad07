using System.Collections.Generic;

namespace MUEngine.Implement
{
    /// <summary>
    /// A pool of reusable objects; the constructor's count is made up front.
    /// </summary>
    internal class ObjectCache<T> where T : new()
    {
        private Stack<T> mPool = new Stack<T>();

        public ObjectCache(int prealloc)
        {
            for (int i = 0; i < prealloc; ++i)
            {
                mPool.Push(new T());
            }
        }

        public T NewObj()
        {
            if (mPool.Count > 0)
            {
                return mPool.Pop();
            }
            return new T();
        }

        public void Recycle(T obj)
        {
            mPool.Push(obj);
        }
    }
}
