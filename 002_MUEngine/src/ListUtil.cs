#if !UNITY_EDITOR
using System.Collections.Generic;

namespace MUEngine
{
    internal static class ListUtil
    {
        public static void Sort<T>(this List<T> list, System.Func<T, T, int> compare)
        {
            if (list.Count > 0)
            {
                int mid = list.Count / 2;
                List<T> leftList = new List<T>();
                List<T> rightList = new List<T>();
                List<T> midList = new List<T>();
                T cur = list[mid];
                for (int i = 0; i < list.Count; ++i)
                {
                    if (i == mid)
                        continue;

                    int c = compare(list[i], cur);
                    if (c > 0)
                        rightList.Add(list[i]);
                    else if (c < 0)
                        leftList.Add(list[i]);
                    else
                        midList.Add(list[i]);
                }
                Sort(leftList, compare);
                Sort(rightList, compare);
                leftList.AddRange(midList);

                for (int i = 0; i < leftList.Count; ++i)
                    list[i] = leftList[i];

                list[leftList.Count] = cur;

                for (int i = 0; i < rightList.Count; ++i)
                    list[leftList.Count + i + 1] = rightList[i];
            }
        }
    }
}
#endif
