/*
 * Keeps an invisible 200-unit square at the bottom-right of the joystick canvas and records the
 * finger over it. IsRunning is true from the moment EasyTouch reports a finger over the square
 * until that same finger lifts.
 */
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// 右摇杆：屏幕右下角的一块摇杆图，手指按住它时 IsRunning 为 true
    /// </summary>
    public class LuaMUJoystickRight
    {
        private const float STICK_SIZE = 200f;

        private static LuaMUJoystickRight instance;

        private Image mImage;
        /// <summary>
        /// Index of the finger holding the square, or -1 when no finger does.
        /// </summary>
        private int mFinger = -1;

        public static LuaMUJoystickRight GetInstance()
        {
            if (instance == null)
            {
                instance = new LuaMUJoystickRight();
            }
            return instance;
        }

        public bool IsRunning
        {
            get { return mFinger >= 0; }
        }

        /// <summary>
        /// 创建右摇杆图并监听按下和抬起；输入对象重建后会重新创建
        /// </summary>
        public void InitSelf()
        {
            // A live image means setup is already done; once the Unity object is destroyed, the
            // reference compares equal to null, and the square and its handlers are set up again.
            if (mImage != null)
            {
                return;
            }
            mFinger = -1;
            GameObject go = new GameObject("RightJoystick");
            go.transform.SetParent(InputManager.Inst.JoystickCanvas.transform, false);
            mImage = go.AddComponent<Image>();
            // An alpha of 0 draws nothing, yet the Image can still be picked as a UI element by
            // the touch events.
            mImage.color = new Color(1f, 1f, 1f, 0f);
            RectTransform rt = go.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(1f, 0f);
            rt.anchorMax = new Vector2(1f, 0f);
            rt.pivot = new Vector2(1f, 0f);
            rt.sizeDelta = new Vector2(STICK_SIZE, STICK_SIZE);
            rt.anchoredPosition = Vector2.zero;

            InputManager.Inst.OnOverUIElement += OnOverUIElement;
            InputManager.Inst.OnUIElementTouchUp += OnUIElementTouchUp;
        }

        private void OnOverUIElement(Gesture gesture)
        {
            if (mImage != null && gesture.pickedUIElement == mImage.gameObject)
            {
                mFinger = gesture.fingerIndex;
            }
        }

        private void OnUIElementTouchUp(Gesture gesture)
        {
            // Lifting any other finger leaves the state unchanged.
            if (gesture.fingerIndex == mFinger)
            {
                mFinger = -1;
            }
        }
    }
}
