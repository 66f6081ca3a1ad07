/*
 * Wraps a list and walks it, calling a callback on each element. Overloads let the caller pass an
 * extra value or a filter that decides which elements get the callback. A null callback or filter
 * means nothing runs. The list is held by reference, so the caller's later changes show up in
 * later walks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MUEngine.Implement
{
    /// <summary>
    /// 这个类，讲一个array外带回调功能
    /// </summary>
    class GOEArrayCollection<T>
    {
        List<T> mArray;

        public GOEArrayCollection(List<T> arr)
        {
            // Keeps the caller's list itself; changing it during a walk makes the foreach throw.
            mArray = arr;
        }

        public void WalkEles(Action<T> callback)
        {
            if (callback == null)
            {
                return;
            }
            foreach (T t in mArray)
            {
                callback(t);
            }
        }

        public void WalkEles<T2>(Action<T,T2> callback, T2 val)
        {
            if (callback == null)
            {
                return;
            }
            foreach (T t in mArray)
            {
                callback(t, val);
            }
        }
        public void WalkEles<T2>(Action<T, T2> callback, Func<T,bool> filter_func, T2 val)
        {
            // A missing filter skips the whole walk rather than passing every element.
            if (callback == null || filter_func == null)
            {
                return;
            }
            foreach (T t in mArray)
            {
                bool pass = filter_func(t);
                if (pass)
                {
                    callback(t, val);
                }
            }
        }
    }
}
