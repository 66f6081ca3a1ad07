/*
 * Bridges one GameUIComponent's input callbacks to Lua. SetEventListener stores a Lua function per
 * event id, and the first time an id is seen it registers the matching private handler on the
 * component. Each handler calls CallLua with its own id; CallLua looks up the current function and
 * calls it with the component first, plus the delta for drags. Registrations are never removed, so
 * swapping or clearing Lua functions only changes the dictionary, and an event with no stored
 * function does nothing.
 */
using System.Collections.Generic;
using GOGUI;
using LuaInterface;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Routes the input events of one GameUIComponent to Lua functions, one per event id. A Lua
    /// handler is called with the component, and drag handlers also with the pointer movement.
    /// </summary>
    public class UILuaEventListener
    {
        /// <summary>
        /// These are the numbers Lua passes as event ids. An id outside 0 to 11 is stored and
        /// marked registered, but no callback is attached, so its function is never called.
        /// </summary>
        public const int EVENT_CLICK = 0;
        public const int EVENT_DOUBLE_CLICK = 1;
        public const int EVENT_PRESS_DOWN = 2;
        public const int EVENT_PRESS_UP = 3;
        public const int EVENT_ENTER = 4;
        public const int EVENT_EXIT = 5;
        public const int EVENT_LONG_PRESS = 6;
        public const int EVENT_SELECT = 7;
        public const int EVENT_DESELECT = 8;
        public const int EVENT_DRAG_START = 9;
        public const int EVENT_DRAG = 10;
        public const int EVENT_DRAG_END = 11;

        /// <summary>
        /// The current Lua function per event id; entries come and go without touching the
        /// component's registrations.
        /// </summary>
        private Dictionary<int, LuaFunction> mLuaEvents = new Dictionary<int, LuaFunction>();
        /// <summary>
        /// Ids already registered on TargetUI. This set is kept apart from mLuaEvents so that
        /// removing a function and setting it again does not add a second C# callback.
        /// </summary>
        private HashSet<int> mRegistered = new HashSet<int>();

        public GameUIComponent TargetUI { get; set; }

        public UILuaEventListener(GameUIComponent target)
        {
            TargetUI = target;
        }

        /// <summary>
        /// The C# side registers once per event id; a new function for the same id replaces the
        /// old one, and a null function removes it.
        /// </summary>
        public void SetEventListener(int eventId, LuaFunction func)
        {
            if (func == null)
            {
                // The C# callback stays registered, and the removed function is not disposed here.
                mLuaEvents.Remove(eventId);
                return;
            }
            mLuaEvents[eventId] = func;
            // Add returns false for an id registered earlier, so a replacing function only updates
            // the dictionary and returns.
            if (!mRegistered.Add(eventId))
            {
                return;
            }
            switch (eventId)
            {
                case EVENT_CLICK:
                    TargetUI.AddClickCallBack(OnClick);
                    break;
                case EVENT_DOUBLE_CLICK:
                    TargetUI.AddDoubleClickCallBack(OnDoubleClick);
                    break;
                case EVENT_PRESS_DOWN:
                    TargetUI.AddPressDownCallBack(OnPressDown);
                    break;
                case EVENT_PRESS_UP:
                    TargetUI.AddPressUpCallBack(OnPressUp);
                    break;
                case EVENT_ENTER:
                    TargetUI.AddEnterCallBack(OnEnter);
                    break;
                case EVENT_EXIT:
                    TargetUI.AddExitCallBack(OnExit);
                    break;
                case EVENT_LONG_PRESS:
                    TargetUI.AddLongPressCallBack(OnLongPress);
                    break;
                case EVENT_SELECT:
                    TargetUI.AddSelectCallBack(OnSelect);
                    break;
                case EVENT_DESELECT:
                    TargetUI.AddDeselectCallBack(OnDeselect);
                    break;
                case EVENT_DRAG_START:
                    TargetUI.AddDragStartCallBack(OnDragStart);
                    break;
                case EVENT_DRAG:
                    TargetUI.AddDragCallBack(OnDrag);
                    break;
                case EVENT_DRAG_END:
                    TargetUI.AddDragEndCallBack(OnDragEnd);
                    break;
            }
        }

        /// <summary>
        /// Drops the Lua functions; the C# registrations stay and call nothing until a function is
        /// set again.
        /// </summary>
        public void ClearLuaEvents()
        {
            foreach (LuaFunction func in mLuaEvents.Values)
            {
                // Each stored function is disposed and must not be used after this; mRegistered is
                // left as it was.
                func.Dispose();
            }
            mLuaEvents.Clear();
        }

        private void CallLua(int eventId, params object[] args)
        {
            LuaFunction func;
            // This check also covers ids whose function was removed or cleared; their callbacks
            // still fire but stop here.
            if (TargetUI == null || !mLuaEvents.TryGetValue(eventId, out func))
            {
                return;
            }
            // Arguments are pushed in order: the component first, then each extra. For example, a
            // drag calls Lua with (component, delta).
            func.BeginPCall();
            func.Push(TargetUI);
            foreach (object arg in args)
            {
                func.Push(arg);
            }
            func.PCall();
            func.EndPCall();
        }

        private void OnClick(GameObject go)
        {
            // The GameObject passed by the component is ignored; Lua always receives TargetUI
            // instead.
            CallLua(EVENT_CLICK);
        }

        private void OnDoubleClick(GameObject go)
        {
            CallLua(EVENT_DOUBLE_CLICK);
        }

        private void OnPressDown(GameObject go)
        {
            CallLua(EVENT_PRESS_DOWN);
        }

        private void OnPressUp(GameObject go)
        {
            CallLua(EVENT_PRESS_UP);
        }

        private void OnEnter(GameObject go)
        {
            CallLua(EVENT_ENTER);
        }

        private void OnExit(GameObject go)
        {
            CallLua(EVENT_EXIT);
        }

        private void OnLongPress(GameObject go)
        {
            CallLua(EVENT_LONG_PRESS);
        }

        private void OnSelect(GameObject go)
        {
            CallLua(EVENT_SELECT);
        }

        private void OnDeselect(GameObject go)
        {
            CallLua(EVENT_DESELECT);
        }

        private void OnDragStart(GameObject go, Vector2 delta)
        {
            // Drag handlers pass the pointer delta on as the second Lua argument.
            CallLua(EVENT_DRAG_START, delta);
        }

        private void OnDrag(GameObject go, Vector2 delta)
        {
            CallLua(EVENT_DRAG, delta);
        }

        private void OnDragEnd(GameObject go, Vector2 delta)
        {
            CallLua(EVENT_DRAG_END, delta);
        }
    }
}
