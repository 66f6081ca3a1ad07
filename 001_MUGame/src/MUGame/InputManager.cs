/*
 * Turns EasyTouch gestures into events of its own, runs the main joystick and forwards keyboard
 * state to LuaInputMod every frame. Inst only creates the persistent object. Initialize must run
 * before gestures, keys, PickableLayers or SetPickCamera work. The joystick follows one finger,
 * stored in mStickFinger: HandleOverUIElement captures it when it lands on the stick image,
 * HandleDrag moves the stick with it, and HandleUIElementTouchUp or any hide or disable call
 * releases it through EndStick.
 */
using System;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.UI;

namespace MUGame
{
    /// <summary>
    /// 输入管理：把 EasyTouch 的手势转成自己的事件，管理主摇杆（按在摇杆图上拖动），
    /// 并把键盘按键转给 LuaInputMod
    /// </summary>
    public class InputManager : MonoBehaviour
    {
        /// <summary>
        /// Size in canvas units. It limits how far the stick reads, and it sets the image to
        /// 200×200 with its center 200 units from the bottom-left corner.
        /// </summary>
        private const float STICK_RADIUS = 100f;
        private const string CANVAS_NAME = "JoystickCanvas";
        private const string MAIN_STICK_NAME = "MainJoystick";

        private static InputManager mInst;

        /// <summary>
        /// Creates the object but does not call Initialize.
        /// </summary>
        public static InputManager Inst
        {
            get
            {
                if (mInst == null)
                {
                    GameObject go = new GameObject("InputManager");
                    DontDestroyOnLoad(go);
                    mInst = go.AddComponent<InputManager>();
                }
                return mInst;
            }
        }

        /// <summary>
        /// Each event mirrors the EasyTouch event of the same name, except OnTouchDown, which comes
        /// from On_TouchStart.
        /// </summary>
        public event Action<Gesture> OnSimpleTap;
        public event Action<Gesture> OnDoubleTap;
        public event Action<Gesture> OnPinch;
        public event Action<Gesture> OnPinchIn;
        public event Action<Gesture> OnPinchOut;
        public event Action<Gesture> OnPinchEnd;
        public event Action<Gesture> OnDragStart;
        public event Action<Gesture> OnDragEnd;
        public event Action<Gesture> OnDrag;
        public event Action<Gesture> OnSwipe;
        public event Action<Gesture> OnSwipeStart;
        public event Action<Gesture> OnSwipeEnd;
        public event Action<Gesture> OnTouchUp;
        public event Action<Gesture> OnTouchDown;
        public event Action<Gesture> OnOverUIElement;
        public event Action<Gesture> OnUIElementTouchUp;

        /// <summary>
        /// 摇杆移动：角度（0 向上，顺时针）、归一化轴、像素偏移
        /// </summary>
        public event Action<float, Vector2, Vector2> OnStickMove;
        /// <summary>
        /// Raised by EndStick whenever a finger was captured, even if it never dragged. It can
        /// therefore arrive without a preceding OnStickMoveStart.
        /// </summary>
        public event Action OnStickMoveEnd;
        public event Action OnStickMoveStart;

        private EasyTouch mEasyTouch;
        private Canvas mJoystickCanvas;
        private Image mJoystickImage;

        /// <summary>
        /// Only blocks capturing a new finger. SetMainJoyStickEnable(false) releases the current
        /// one separately.
        /// </summary>
        private bool mStickEnabled = true;
        private bool mAutoHide;
        private bool mIsRiding;
        /// <summary>
        /// -1 means no finger holds the stick.
        /// </summary>
        private int mStickFinger = -1;
        private bool mStickMoving;
        /// <summary>
        /// Screen-pixel position of the stick image's center, taken at the moment the finger is
        /// captured.
        /// </summary>
        private Vector2 mStickCenter;
        private KeyCode[] mKeys;

        public Image JoystickImage
        {
            get { return mJoystickImage; }
        }

        public LayerMask PickableLayers
        {
            get { return mEasyTouch.pickableLayers; }
            set { mEasyTouch.pickableLayers = value; }
        }

        /// <summary>
        /// 摇杆和右摇杆共用的屏幕画布，第一次用到时创建
        /// </summary>
        internal Canvas JoystickCanvas
        {
            get
            {
                // Parenting it to this object means Destroy removes it too. An overlay canvas
                // keeps screen pixels and canvas positions in line, and the GraphicRaycaster lets
                // UI raycasts hit the stick image.
                if (mJoystickCanvas == null)
                {
                    GameObject go = new GameObject(CANVAS_NAME);
                    go.transform.SetParent(transform, false);
                    mJoystickCanvas = go.AddComponent<Canvas>();
                    mJoystickCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
                    go.AddComponent<GraphicRaycaster>();
                }
                return mJoystickCanvas;
            }
        }

        public void Initialize()
        {
            // Repeat calls do nothing, so the handlers are never subscribed twice.
            if (mEasyTouch != null)
            {
                return;
            }
            mEasyTouch = gameObject.AddComponent<EasyTouch>();
            // Uses whatever Camera.main is at this moment. SetPickCamera changes it later.
            mEasyTouch.pickCamera = Camera.main;
            mKeys = (KeyCode[])Enum.GetValues(typeof(KeyCode));

            // These are static events, so Destroy has to remove every handler. Otherwise the
            // handlers would keep firing into a destroyed component.
            EasyTouch.On_SimpleTap += HandleSimpleTap;
            EasyTouch.On_DoubleTap += HandleDoubleTap;
            EasyTouch.On_Pinch += HandlePinch;
            EasyTouch.On_PinchIn += HandlePinchIn;
            EasyTouch.On_PinchOut += HandlePinchOut;
            EasyTouch.On_PinchEnd += HandlePinchEnd;
            EasyTouch.On_DragStart += HandleDragStart;
            EasyTouch.On_Drag += HandleDrag;
            EasyTouch.On_DragEnd += HandleDragEnd;
            EasyTouch.On_SwipeStart += HandleSwipeStart;
            EasyTouch.On_Swipe += HandleSwipe;
            EasyTouch.On_SwipeEnd += HandleSwipeEnd;
            EasyTouch.On_TouchStart += HandleTouchStart;
            EasyTouch.On_TouchUp += HandleTouchUp;
            EasyTouch.On_OverUIElement += HandleOverUIElement;
            EasyTouch.On_UIElementTouchUp += HandleUIElementTouchUp;
        }

        /// <summary>
        /// 退订 EasyTouch 并销毁输入对象，之后 Inst 会重新创建
        /// </summary>
        public void Destroy()
        {
            EasyTouch.On_SimpleTap -= HandleSimpleTap;
            EasyTouch.On_DoubleTap -= HandleDoubleTap;
            EasyTouch.On_Pinch -= HandlePinch;
            EasyTouch.On_PinchIn -= HandlePinchIn;
            EasyTouch.On_PinchOut -= HandlePinchOut;
            EasyTouch.On_PinchEnd -= HandlePinchEnd;
            EasyTouch.On_DragStart -= HandleDragStart;
            EasyTouch.On_Drag -= HandleDrag;
            EasyTouch.On_DragEnd -= HandleDragEnd;
            EasyTouch.On_SwipeStart -= HandleSwipeStart;
            EasyTouch.On_Swipe -= HandleSwipe;
            EasyTouch.On_SwipeEnd -= HandleSwipeEnd;
            EasyTouch.On_TouchStart -= HandleTouchStart;
            EasyTouch.On_TouchUp -= HandleTouchUp;
            EasyTouch.On_OverUIElement -= HandleOverUIElement;
            EasyTouch.On_UIElementTouchUp -= HandleUIElementTouchUp;
            // mInst is cleared before the object is destroyed, so the next Inst call builds a
            // fresh manager. DestroyImmediate also removes the joystick canvas and image below it.
            mEasyTouch = null;
            if (mInst == this)
            {
                mInst = null;
            }
            DestroyImmediate(gameObject);
        }

        /// <summary>
        /// 在屏幕左下角创建主摇杆图
        /// </summary>
        public void CreateMainStick()
        {
            if (mJoystickImage != null)
            {
                return;
            }
            GameObject go = new GameObject(MAIN_STICK_NAME);
            go.transform.SetParent(JoystickCanvas.transform, false);
            mJoystickImage = go.AddComponent<Image>();
            RectTransform rt = go.GetComponent<RectTransform>();
            // Anchoring to the bottom-left corner and placing the center at (200,200) makes the
            // 200×200 image span 100 to 300 on both axes.
            rt.anchorMin = Vector2.zero;
            rt.anchorMax = Vector2.zero;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = new Vector2(STICK_RADIUS * 2, STICK_RADIUS * 2);
            rt.anchoredPosition = new Vector2(STICK_RADIUS * 2, STICK_RADIUS * 2);
        }

        public void JoyStickPlayToShow()
        {
            if (mJoystickImage != null)
            {
                mJoystickImage.color = new Color(1f, 1f, 1f, 1f);
            }
        }

        /// <summary>
        /// 松手后，自动隐藏时把摇杆淡出（透明但仍可点）
        /// </summary>
        public void JoyStickPlayToHide()
        {
            // Alpha 0 only hides the image visually; it still takes touches, so the stick keeps
            // working.
            if (mJoystickImage != null && mAutoHide)
            {
                mJoystickImage.color = new Color(1f, 1f, 1f, 0f);
            }
        }

        public void SetMainJoyStickVisible(bool visible)
        {
            if (mJoystickImage != null)
            {
                mJoystickImage.gameObject.SetActive(visible);
            }
            // Hiding releases a held stick, so listeners get OnStickMoveEnd.
            if (!visible)
            {
                EndStick();
            }
        }

        public void SetJoyStickVisible(bool visible)
        {
            JoystickCanvas.gameObject.SetActive(visible);
            if (!visible)
            {
                EndStick();
            }
        }

        public void SetAutoHideJoyStick(bool autoHide)
        {
            mAutoHide = autoHide;
            // While a finger holds the stick, turning auto-hide on does not fade it.
            if (autoHide && mStickFinger < 0)
            {
                JoyStickPlayToHide();
            }
            else if (!autoHide)
            {
                JoyStickPlayToShow();
            }
        }

        public void SetMainJoyStickEnable(bool enable)
        {
            mStickEnabled = enable;
            if (!enable)
            {
                EndStick();
            }
        }

        /// <summary>
        /// 骑乘时摇杆只有满速：推动的轴总是归一化到长度 1
        /// </summary>
        public void ChangeToRidingTouch(bool isHave, bool isRiding)
        {
            // Both flags must be true to turn riding mode on.
            mIsRiding = isHave && isRiding;
        }

        public void SetPickCamera(Camera cam)
        {
            mEasyTouch.pickCamera = cam;
        }

        private void Update()
        {
            if (mEasyTouch == null)
            {
                return;
            }
            // A key pressed this frame satisfies both GetKeyDown and GetKey, so Lua sees OnKeyDown
            // and then OnKeyPress in the same frame.
            for (int i = 0; i < mKeys.Length; i++)
            {
                KeyCode key = mKeys[i];
                if (key == KeyCode.None)
                {
                    continue;
                }
                if (Input.GetKeyDown(key))
                {
                    LuaInputMod.Instance().OnKeyDown((int)key);
                }
                if (Input.GetKey(key))
                {
                    LuaInputMod.Instance().OnKeyPress((int)key);
                }
                if (Input.GetKeyUp(key))
                {
                    LuaInputMod.Instance().OnKeyUp((int)key);
                }
            }
        }

        private void MoveStick(Vector2 position)
        {
            // Example: with the center at (200,200) and the finger at (350,200), the offset
            // (150,0) is clamped to (100,0), which gives axis (1,0). The finger at (200,250) gives
            // axis (0,0.5), or (0,1) when riding.
            Vector2 value = Vector2.ClampMagnitude(position - mStickCenter, STICK_RADIUS);
            Vector2 axis = value / STICK_RADIUS;
            if (mIsRiding && axis != Vector2.zero)
            {
                axis = axis.normalized;
            }
            // Passing x and y to Atan2 in swapped order makes 0 point up and the angle grow
            // clockwise. For example, axis (1,0) gives 90, and (-1,0) gives -90, which wraps to
            // 270.
            float degree = Mathf.Atan2(axis.x, axis.y) * Mathf.Rad2Deg;
            if (degree < 0)
            {
                degree += 360f;
            }
            // OnStickMoveStart fires once per capture, on the first move.
            if (!mStickMoving)
            {
                mStickMoving = true;
                Raise(OnStickMoveStart);
            }
            if (OnStickMove != null)
            {
                // value is the clamped pixel offset and is not changed by riding mode; only axis
                // is.
                OnStickMove(degree, axis, value);
            }
        }

        private void EndStick()
        {
            // Returning early makes repeated release calls safe and stops duplicate OnStickMoveEnd
            // events.
            if (mStickFinger < 0)
            {
                return;
            }
            mStickFinger = -1;
            mStickMoving = false;
            Raise(OnStickMoveEnd);
        }

        private bool IsStickFinger(Gesture gesture)
        {
            return mStickFinger >= 0 && gesture.fingerIndex == mStickFinger;
        }

        private void HandleOverUIElement(Gesture gesture)
        {
            // Captures only when the picked element is the stick image's own object, not a child
            // of it. The null camera is what an overlay canvas needs to convert its position to
            // screen space.
            if (mStickEnabled && mJoystickImage != null && gesture.pickedUIElement == mJoystickImage.gameObject)
            {
                mStickFinger = gesture.fingerIndex;
                mStickCenter = RectTransformUtility.WorldToScreenPoint(null, mJoystickImage.rectTransform.position);
            }
            Raise(OnOverUIElement, gesture);
        }

        private void HandleDrag(Gesture gesture)
        {
            // Drags from other fingers skip the stick. OnDrag is raised for every finger,
            // including the stick's.
            if (IsStickFinger(gesture))
            {
                MoveStick(gesture.position);
            }
            Raise(OnDrag, gesture);
        }

        private void HandleUIElementTouchUp(Gesture gesture)
        {
            if (IsStickFinger(gesture))
            {
                EndStick();
            }
            Raise(OnUIElementTouchUp, gesture);
        }

        private void HandleSimpleTap(Gesture gesture) { Raise(OnSimpleTap, gesture); }
        private void HandleDoubleTap(Gesture gesture) { Raise(OnDoubleTap, gesture); }
        private void HandlePinch(Gesture gesture) { Raise(OnPinch, gesture); }
        private void HandlePinchIn(Gesture gesture) { Raise(OnPinchIn, gesture); }
        private void HandlePinchOut(Gesture gesture) { Raise(OnPinchOut, gesture); }
        private void HandlePinchEnd(Gesture gesture) { Raise(OnPinchEnd, gesture); }
        private void HandleDragStart(Gesture gesture) { Raise(OnDragStart, gesture); }
        private void HandleDragEnd(Gesture gesture) { Raise(OnDragEnd, gesture); }
        private void HandleSwipeStart(Gesture gesture) { Raise(OnSwipeStart, gesture); }
        private void HandleSwipe(Gesture gesture) { Raise(OnSwipe, gesture); }
        private void HandleSwipeEnd(Gesture gesture) { Raise(OnSwipeEnd, gesture); }
        private void HandleTouchStart(Gesture gesture) { Raise(OnTouchDown, gesture); }
        private void HandleTouchUp(Gesture gesture) { Raise(OnTouchUp, gesture); }

        /// <summary>
        /// Both Raise overloads skip the call when nobody is subscribed.
        /// </summary>
        private static void Raise(Action<Gesture> handler, Gesture gesture)
        {
            if (handler != null)
            {
                handler(gesture);
            }
        }

        private static void Raise(Action handler)
        {
            if (handler != null)
            {
                handler();
            }
        }
    }
}
