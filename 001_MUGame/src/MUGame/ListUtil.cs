/*
 * Adds an in-place ascending sort for lists, driven by a three-way compare function. It is a
 * recursive quicksort that partitions around the middle element into new lists and writes the
 * results back.
 */
using System;
using System.Collections.Generic;

namespace MUGame
{
    static class ListUtil
    {
        public static void Sort<T>(this List<T> list, Func<T,T,int> compare)
        {
            if (list.Count > 0)
            {
                int mid = list.Count / 2;
                List<T> smaller = new List<T>();
                List<T> bigger = new List<T>();
                T v = list[mid];
                for (int i = 0; i < list.Count; i++)
                {
                    if (i == mid)
                    {
                        continue;
                    }
                    // Elements that compare equal to the pivot go to smaller. For [3,1,2] the
                    // pivot is 1 and both other elements go to bigger, giving [1,2,3].
                    if (compare(list[i],v) > 0)
                    {
                        bigger.Add(list[i]);
                    }else
                    {
                        smaller.Add(list[i]);
                    }
                }
                Sort(smaller, compare);
                Sort(bigger, compare);

                for (int i = 0; i < smaller.Count; i++)
                {
                    list[i] = smaller[i];
                }
                list[smaller.Count] = v;
                for (int i = 0; i < bigger.Count; i++)
                {
                    list[smaller.Count + i + 1] = bigger[i];
                }
            }
        }
    }
}
