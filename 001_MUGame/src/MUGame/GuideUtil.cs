/*
 * Resolves UI transforms under the UI root from a colon-separated path of named and child-index
 * steps, and temporarily blocks raycast hits on active UI graphics. InvalidRaycastTarget records
 * the graphics it switched off under a counter token, and ValidateCollider with that token
 * switches exactly those back on and drops the record. The root is cached in a static field that
 * both paths share.
 */
using System.Collections.Generic;
using GOGUI;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

namespace MUGame
{
    internal class GuideUtil
    {
        /// <summary>
        /// Filled lazily by GetUITransformByID and refreshed by every InvalidRaycastTarget call.
        /// </summary>
        private static GameObject uiRoot;

        static private Dictionary<int, List<Graphic>> invalidDic = new Dictionary<int, List<Graphic>>();
        /// <summary>
        /// Incremented before use, so tokens start at 1 and 0 is never issued.
        /// </summary>
        static private int callTimes = 0;

        //id格式
        //  parent 和 child
        //  parent用:连接 child用#开始 child节点的类型 下标 / 例如找到第一个父节点第一个div的第二个view。index 0为第一个
        // √  National:Root:Parent:Stage:#0:#0/#1:#1  √
        // √  parent:CUIForm(Clone):Parent:#d1:#1:#1/#1/#0/#3:#1      √ 
        // √   parent:CUIForm(Clone):Parent:#d1:#1:#0/#3:#1      √ 
        //一定用parent开始 找到全局唯一节点

        //   parent:CUIForm(Clone):Parent:#d1:#1:#1/#1/#0/#3:#1
        //   版本差距过大，旧的程序 c:0 v:1和新的 c:0 v:-1
        //   旧的小号宠物在左，新的小号宠物在右，所以用#1
        public static Transform GetUITransformByID(string id)
        {
            if (uiRoot == null)
            {
                uiRoot = GameUIComponent.UIRoot.gameObject;
            }
            // Plain segments are joined with '/' for Transform.Find, and each '#' segment steps
            // down by child index. For example, "parent:CUIForm(Clone):Parent:#d1:#1" finds
            // "parent/CUIForm(Clone)/Parent", then its child 1, then that child's child 1.
            var strs = id.Split(':');
            int count = strs.Length;
            string type = string.Empty;
            Transform parent = uiRoot.transform;
            int lastChangedPos = 0;
            // Runs to i == count so that a trailing run of plain names, which is otherwise looked
            // up only when a '#' segment is met, is still looked up.
            for (int i = 0; i < count+1; i++)
            {
                if (i == count || strs[i].StartsWith("#"))
                {
                    if (i > lastChangedPos)
                    {
                        parent = parent.Find(string.Join("/", strs, lastChangedPos, i - lastChangedPos));
                    }

                    if (parent == null)
                    {
                        return null;
                    }
                    if (i < count)
                    {
                        type = strs[i];
                        parent = getChildByFunc(parent, type);
                    }

                    if (parent == null)
                    {
                        return null;
                    }
                    lastChangedPos = i + 1;
                }
            }
            return parent;
        }

        /// <summary>
        /// Leading '#' and 'd' characters are trimmed, so "#d1" and "#1" both mean index 1; a step
        /// that is not numeric makes int.Parse throw.
        /// </summary>
        private static Transform getChildByFunc(Transform tran, string func)
        {
            foreach (var step in func.Split('/'))//#0 #1 #d0
            {
                int index = int.Parse(step.TrimStart('#', 'd'));
                tran = getChildByIndex(tran, index);
                if (tran == null)
                {
                    return null;
                }
            }
            return tran;
        }

        /// <summary>
        /// Each of the first two children named "Template" or starting with "pool_" shifts the
        /// index by one. With children Template, A, B, index 1 gives B. An index out of range gives
        /// null.
        /// </summary>
        private static Transform getChildByIndex(Transform tran, int index)
        {
            //过滤掉的值
            int shortValue = 0;
            for (int i = 0; i < 2 && i < tran.childCount; i++)
            {
                if (tran.GetChild(i).gameObject.name == "Template" ||
                    tran.GetChild(i).gameObject.name.StartsWith("pool_"))
                {
                    shortValue++;
                }
            }
            if (tran.childCount <= index + shortValue)
            {
                return null;
            }
            return tran.GetChild(index + shortValue);
        }

        //这里留一个参数 给GM指引用
        public static int InvalidRaycastTarget(GameObject gameObject, List<GameObject> unRaycast = null)
        {
            callTimes++;
            uiRoot = GameUIComponent.UIRoot.gameObject;

            // Passing false skips inactive objects and leaves their graphics untouched.
            Graphic[] graphics = uiRoot.GetComponentsInChildren<Graphic>(false);
            List<Graphic> res = new List<Graphic>();
            foreach (var graphic in graphics)
            {
                if (gameObject != null && graphic.gameObject == gameObject)
                {
                    continue;
                }
                if (unRaycast != null && unRaycast.Count > 0)
                {
                    bool shouldBreak = false;
                    for (int i = 0; i < unRaycast.Count; i++)
                    {
                        if (unRaycast[i] == graphic.gameObject)
                        {
                            shouldBreak = true;
                            break;
                        }
                    }
                    if (shouldBreak)
                    {
                        continue;
                    }
                }
                // Only graphics that currently accept raycasts are switched off and recorded, so a
                // restore never enables ones that were already off.
                if (graphic.raycastTarget)
                {
                    graphic.raycastTarget = false;
                    res.Add(graphic);
                }
            }
            invalidDic.Add(callTimes, res);
            return callTimes;
        }

        public static void ValidateCollider(int id)
        {
            if (id < 1)
            {
                return;
            }
            if(!invalidDic.ContainsKey(id))
            {
                return;
            }
            List<Graphic> res = invalidDic[id];
            if (res == null)
            {
                return;
            }
            if (res != null)
            {
                foreach (var graphic in res)
                {
                    // A graphic destroyed since it was recorded compares equal to null and is
                    // skipped.
                    if (graphic == null)
                    {
                        continue;
                    }
                    graphic.raycastTarget = true;
                }
            }
            // Dropping the entry means a repeated restore with the same token does nothing.
            invalidDic.Remove(id);
        }
    }
}
