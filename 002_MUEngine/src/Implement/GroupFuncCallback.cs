/*
 * Hands out a fresh one-shot action on each AddFunc and runs the final callback when the last
 * outstanding action has been called.
 */
using System;
using System.Collections.Generic;

namespace MUEngine.Implement
{
    /// <summary>
    /// Hands out one-shot callbacks and calls the final callback once all of them have run.
    /// </summary>
    internal class GroupFuncCallback
    {
        private Action mFuncCallback;
        private int mIDSeed = 0;

        private List<int> mFuncIDList = new List<int>();

        public GroupFuncCallback(Action callback)
        {
            mFuncCallback = callback;
        }

        public Action AddFunc()
        {
            // Ids start at 1 and are unique within one instance.
            int new_id = ++mIDSeed;
            mFuncIDList.Add(new_id);
            Action ret_func = () =>
                {
                    // A repeated call finds its id already gone and does nothing, so each action
                    // counts only once.
                    if (!mFuncIDList.Remove(new_id))
                    {
                        return;
                    }

                    if (mFuncIDList.Count == 0 && mFuncCallback != null)
                    {
                        mFuncCallback();
                    }
                };

            return ret_func;
        }
    }
}
