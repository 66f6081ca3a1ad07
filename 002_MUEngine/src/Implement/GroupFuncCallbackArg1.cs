/*
 * Collects a group of handed-out callbacks and fires one completion callback once all of them have
 * run. Each AddFunc or AddVoidFunc call puts a fresh id in a shared pending list and returns a
 * closure that removes that id when invoked. Values passed to AddFunc closures accumulate in call
 * order and reach the completion callback as an array when the list empties.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MUEngine.Implement
{
    internal class GroupFuncCallbackArg1<T>
    {
        private System.Action<T[]> mFuncCallback;
        private int mIDSeed = 0;

        private List<int>    mFuncIDList = new List<int>();
        private List<T>     mArgs = new List<T>();

        public GroupFuncCallbackArg1(System.Action<T[]> callback)
        {
            mFuncCallback = callback;
        }
        public System.Action AddVoidFunc()
        {
            //Action add to list
            int new_id = NextID();
            mFuncIDList.Add(new_id);
            System.Action ret_func = () =>
                {
                    mFuncIDList.Remove( new_id );

                    if( mFuncIDList.Count == 0 )
                    {   OnFuncListExecuted();
                    }
                };

            return ret_func;
        }
        public System.Action<T> AddFunc()
        {
            //Action add to list
            int new_id = NextID();
            mFuncIDList.Add(new_id);
            System.Action<T> ret_func = ( T val ) =>
                {
                    // The value is stored before the id is removed, so the last pending call's
                    // value is included in the array.
                    mArgs.Add( val );
                    mFuncIDList.Remove( new_id );

                    if( mFuncIDList.Count == 0 )
                    {
                        OnFuncListExecuted();
                    }
                };

            return ret_func;
        }
        private void OnFuncListExecuted()
        {
            if( mFuncCallback != null)
            {
                T[] args = mArgs.ToArray();
                mFuncCallback( args );
            }
        }
        private int NextID()
        {
            // Pre-increment makes ids start at 1, and each one is distinct within this instance.
            return ++mIDSeed;
        }
    }
}
