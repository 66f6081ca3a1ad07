/*
 * Closes a pop-up when the player presses outside it. In LateUpdate a mouse press or a newly begun
 * touch is raycast through the current EventSystem; if nothing is hit, or the topmost hit lies
 * outside both this object and extra, Close hides the object when closeSelf is set and runs
 * onAutoClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class AutoClosePanel : MonoBehaviour
{
    public Action onAutoClose;
    public GameObject extra;
    //自动关闭，如果是false就是自己处理
    public bool closeSelf = true;

    private void LateUpdate()
    {
        var clickDown = Input.GetMouseButtonDown(0);

        // Touches that did not begin this frame are skipped by the loop below, so a held finger
        // never closes the panel.
        var touchDown = Input.touchCount > 0;

        if (clickDown || touchDown)
        {
            var find = false;
            var pos = Vector2.zero;

            if (clickDown)
            {
                pos = Input.mousePosition;
                find = true;
            }
            else
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    var touch = Input.GetTouch(i);

                    if (touch.phase == TouchPhase.Began)
                    {
                        pos = touch.position;
                        find = true;
                        break;
                    }
                }
            }

            if (!find) return;

            var system = EventSystem.current;

            // Without an EventSystem nothing is closed.
            if (system != null)
            {
                var evt = new PointerEventData(system);
                evt.position = pos;

                var results = new List<RaycastResult>();

                system.RaycastAll(evt, results);

                if (results.Count > 0)
                {
                    // Only the topmost hit counts, so pressing anything drawn over the panel
                    // closes it.
                    var first = results[0];
                    var next = first.gameObject.transform;

                    if (!IsChild(this.gameObject, next) && !IsChild(extra, next))
                    {
                        Close();
                    }
                }
                else
                {
                    Close();
                }
            }
        }
    }

    //基本思想: 靠近UI跟节点
    private bool IsChild(GameObject root, Transform tf)
    {
        if (root == null)
        {
            return false;
        }
        // True when tf is root or any ancestor of tf is root; a null root never matches.
        var rTf = root.transform;
        if (tf == rTf)
        {
            return true;
        }

        var cur = tf;

        while (cur.parent != null)
        {
            cur = cur.parent;

            if (cur == rTf)
            {
                return true;
            }
        }
        return false;
    }

    private void Close()
    {
        // With closeSelf false, hiding is left to the onAutoClose handler.
        if (closeSelf)
        {
            this.gameObject.SetActive(false);
        }
        if (onAutoClose != null)
        {
            onAutoClose();
        }
    }
}
