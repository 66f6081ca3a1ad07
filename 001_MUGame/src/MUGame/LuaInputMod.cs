/*
 * Bridges scene input to one Lua table: InitInput caches the table's handler functions by name,
 * subscribes private handlers to InputManager gesture and stick events, and hooks the camera-reset
 * and stick-direction callbacks, while Dispose removes those same subscriptions and destroys the
 * InputManager. Each forwarding handler follows one pattern: if its cached function exists, it
 * pushes the table as the first argument, then the event data, and makes a protected call. Stick
 * state set by the stick callbacks is read by the swipe and pinch handlers to keep camera gestures
 * from fighting the joystick, and by GetStickDirection. Key codes arrive through the public key
 * methods and touch pressure is polled in Update rather than delivered by events.
 */
using UnityEngine;
using MUEngine;
using Utils;
using LuaInterface;
using HedgehogTeam.EasyTouch;
using MUGame.Functions;

namespace MUGame
{
    /// <summary>
    /// 场景输入模块，把触摸、摇杆和按键输入转发给Lua
    /// </summary>
    public class LuaInputMod : MUModule
    {
        public LuaInputMod() : base() { }

        public const string CHARACTER_ID = "Character_ID";
        public const string HEADPOOL_ID = "HeadPool_ID";

        /// <summary>
        /// Queried on every read, so it reports the right joystick's current state rather than a
        /// cached value.
        /// </summary>
        bool stickRightActive { get { return LuaMUJoystickRight.GetInstance().IsRunning; } }
        /// <summary>
        /// Set on every stick move and cleared on stick end; it gates camera pinch and swipe and
        /// decides whether GetStickDirection returns a direction.
        /// </summary>
        bool stickActive;
        /// <summary>
        /// Last angle reported by the stick, used by GetStickDirection to rotate the camera's
        /// forward vector.
        /// </summary>
        float stickDegree;

        /// <summary>
        /// Latched on the first over-UI event on the joystick image so the down callback fires once
        /// per press; cleared when that image is released.
        /// </summary>
        bool bIsOverJoyStickImage;

        private static LuaInputMod _instance;

        /// <summary>
        /// Created lazily on first call; InitInput must run on this shared instance, because the
        /// stick and joystick-image handlers forward through Instance() and use its cached Lua
        /// functions.
        /// </summary>
        public static LuaInputMod Instance()
        {
            if (_instance == null)
            {
                _instance = new LuaInputMod();
            }
            return _instance;
        }

        /// <summary>
        /// Passed as the first argument to every Lua callback, so the Lua side receives its own
        /// table as self.
        /// </summary>
        private LuaTable _table;

        /// <summary>
        /// Each callback field is checked for null before use, so a callback the table does not
        /// provide is simply skipped.
        /// </summary>
        private LuaFunction onClickFunc;
        private LuaFunction onStickMoveFunc;
        private LuaFunction onStickStopFunc;
        private LuaFunction onReceiveSomeInput;
        private LuaFunction onTouchUpFunc;

        private LuaFunction onKeyPress;
        private LuaFunction onKeyUp;
        private LuaFunction onKeyDown;

        private LuaFunction onLuaSwipe;
        private LuaFunction onLuaTouchDown;

        private LuaFunction onClickJoyImageDownFunc;
        private LuaFunction onClickJoyImageUpFunc;

        private LuaFunction onClickScreen;

        private LuaFunction onPinchFunc;
        private LuaFunction onPressureFunc;

        bool mIsMoved;

        /// <summary>
        /// Starts true; cleared when the stick moves during a press on the joystick image, so a
        /// release after dragging is not reported as a click, and set back to true on each release.
        /// </summary>
        bool bTriggerJoyStickClickEvent = true;

        /// <summary>
        /// Must run before input arrives; a second call would subscribe every handler again, so
        /// each event would reach Lua twice.
        /// </summary>
        public void InitInput(LuaTable table)
        {
            _table = table;
            onClickFunc = _table.GetLuaFunction("onClick");
            onStickMoveFunc = _table.GetLuaFunction("onStickMove");
            onStickStopFunc = _table.GetLuaFunction("onStickStop");
            onReceiveSomeInput = _table.GetLuaFunction("onReceiveSomeInput");
            onTouchUpFunc = _table.GetLuaFunction("onTouchUp");

            onKeyPress = _table.GetLuaFunction("onKeyPress");
            onKeyUp = _table.GetLuaFunction("onKeyUp");
            onKeyDown = _table.GetLuaFunction("onKeyDown");

            onLuaSwipe = _table.GetLuaFunction("onSwipe");
            onLuaTouchDown = _table.GetLuaFunction("onTouchDown");

            onClickJoyImageUpFunc = _table.GetLuaFunction("onClickJoyImageUp");
            onClickJoyImageDownFunc = _table.GetLuaFunction("onClickJoyImageDown");

            onClickScreen = _table.GetLuaFunction("onClickScreen");

            onPinchFunc = _table.GetLuaFunction("onPinch");

            onPressureFunc = _table.GetLuaFunction("onPressure");

            // Runs after every callback field is filled, so handlers wired here can forward from
            // their first event.
            initInput();

            //初始化摇杆管理器
            LuaMUJoystickRight.GetInstance().InitSelf();

            // Lets other code ask for the current world-space move direction; Dispose removes this
            // hook.
            Common.GetStickDirection += GetStickDirection;
        }

        /// <summary>
        /// When the device reports pressure, finds the largest pressure across all touches; the
        /// -1000 start means no touches leaves it negative, so Lua is only called for a positive
        /// maximum. The flag is true above 5: touches at 2.0 and 6.5 give max 6.5 and true, a
        /// single touch at 3.0 gives false.
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (Input.touchPressureSupported)
            {
                float maxPressure = -1000f;
                int nTouchCount = Input.touchCount;
                for (int i = 0; i < nTouchCount; ++i)
                {
                    Touch oTouch = Input.GetTouch(i);
                    if (maxPressure < oTouch.pressure)
                    {
                        maxPressure = oTouch.pressure;
                    }
                }
                if (maxPressure > 0f)
                {
                    bool touch = false;
                    if (maxPressure > 5.0f)
                    {
                        touch = true;
                    }
                    if (onPressureFunc != null)
                    {
                        onPressureFunc.BeginPCall();
                        onPressureFunc.Push(_table);
                        onPressureFunc.Push(maxPressure);
                        onPressureFunc.Push(touch);
                        onPressureFunc.PCall();
                        onPressureFunc.EndPCall();
                    }
                }
            }
        }

        public void CreateMainStick()
        {
            InputManager.Inst.CreateMainStick();
        }

        /// <summary>
        /// Called before the camera filtering in onSwipe, so Lua sees every swipe even when the
        /// camera ignores it.
        /// </summary>
        void OnLuaSwipe(bool overui, Vector2 deltaPosition)
        {
            if (onLuaSwipe != null)
            {
                onLuaSwipe.BeginPCall();
                onLuaSwipe.Push(_table);
                onLuaSwipe.Push(overui);
                onLuaSwipe.Push(deltaPosition);
                onLuaSwipe.PCall();
                onLuaSwipe.EndPCall();
            }
        }

        void OnLuaTouchDown(bool overui)
        {
            if (onLuaTouchDown != null)
            {
                onLuaTouchDown.BeginPCall();
                onLuaTouchDown.Push(_table);
                onLuaTouchDown.Push(overui);
                onLuaTouchDown.PCall();
                onLuaTouchDown.EndPCall();
            }
        }

        /// <summary>
        /// The gesture is ignored; Lua only learns that some input occurred, from taps, drag starts
        /// or over-UI events.
        /// </summary>
        void NotifySomeInput(Gesture gesture)
        {
            if(onReceiveSomeInput != null)
            {
                onReceiveSomeInput.BeginPCall();
                onReceiveSomeInput.Push(_table);
                onReceiveSomeInput.PCall();
                onReceiveSomeInput.EndPCall();
            }
        }

        /// <summary>
        /// Prefers obj and falls back to the entity's GameObject, so entity must be non-null
        /// whenever obj is null.
        /// </summary>
        GameObject GetPickedObj(Ray ray, GameObject obj, Entity entity)
        {
            if(obj != null)
            {
                return obj;
            } else
            {
                return entity.GameObject;
            }
        }

        /// <summary>
        /// Also bound to double tap. Casts a ray from the tap point; a nearest actor gives
        /// clickType 1 with its ServerID, otherwise Lua gets an empty ID and clickType 0, together
        /// with the screen x and y.
        /// </summary>
        private void OnClick(Gesture gesture)
        {
            if (gesture == null) return;
            string serverID = string.Empty;
            int clickType = 0;

            Camera cam = MURoot.MUCamera.Camera;
            // The ray must come from the camera that renders the actors, or picking would miss
            // them.
            if (ARKitMgr.GetInstance().IsARActive)
            {// 这个相机是虚拟相机
                cam = ARKitMgr.GetInstance().ContentCamera;
            }

            Ray ray = cam.ScreenPointToRay(gesture.position);
            var act = MURoot.Scene.PickupNearestActor(ray);
            if (act != null)
            {
                clickType = 1;
                serverID = (string)act.ServerID;
            }
            else if (gesture.pickedObject != null)
            {
                ControllerExt ext = gesture.pickedObject.GetComponent<ControllerExt>();
                if (ext != null)
                {

                }
              
            }

            if (onClickFunc != null)
            {
                onClickFunc.BeginPCall();
                onClickFunc.Push(_table);
                onClickFunc.Push(serverID);
                onClickFunc.Push(gesture.position.x);
                onClickFunc.Push(gesture.position.y);
                onClickFunc.Push(clickType);
                onClickFunc.PCall();
                onClickFunc.EndPCall();
            }
        }


        /// <summary>
        /// Sends only the axis magnitude, how far the stick is pushed; direction travels as the
        /// degree.
        /// </summary>
        private void OnStickMove(float degree,Vector2 axis)
        {
            if (onStickMoveFunc != null)
            {
                onStickMoveFunc.BeginPCall();
                onStickMoveFunc.Push(_table);
                onStickMoveFunc.Push(degree);
                onStickMoveFunc.Push(axis.magnitude);
                onStickMoveFunc.PCall();
                onStickMoveFunc.EndPCall();
            }
        }

        private void OnClickJoyImageUp()
        {
            if (onClickJoyImageUpFunc != null)
            {
                onClickJoyImageUpFunc.BeginPCall();
                onClickJoyImageUpFunc.Push(_table);
                onClickJoyImageUpFunc.PCall();
                onClickJoyImageUpFunc.EndPCall();
            }
        }

        private void OnClickJoyImageDown()
        {
            if (onClickJoyImageDownFunc != null)
            {
                onClickJoyImageDownFunc.BeginPCall();
                onClickJoyImageDownFunc.Push(_table);
                onClickJoyImageDownFunc.PCall();
                onClickJoyImageDownFunc.EndPCall();
            }
        }

        private void OnClickScreen(Gesture gesture)
        {
            if (onClickScreen != null)
            {
                onClickScreen.BeginPCall();
                onClickScreen.Push(_table);
                onClickScreen.PCall();
                onClickScreen.EndPCall();
            }
        }

        private void OnStickStop()
        {
            if (onStickStopFunc != null)
            {
                onStickStopFunc.BeginPCall();
                onStickStopFunc.Push(_table);
                onStickStopFunc.PCall();
                onStickStopFunc.EndPCall();
            }
        }

        void initInput()
        {
            // 设置可被选中的物体层，
            var layer1 = (LayerMask)256;
            var layer2 = (LayerMask)16384;
            var layer3 = (LayerMask)16777216;
            var layer4 = (LayerMask)536870912;
            var layer5 = (LayerMask)4194304;
            var layer6 = (LayerMask)2097152;
            var layer7 = (LayerMask)268435456;

            InputManager.Inst.Initialize();
            // Multicast handlers run in subscription order, so a tap reaches OnClick before
            // NotifySomeInput.
            InputManager.Inst.OnSimpleTap += OnClick;
            InputManager.Inst.OnSimpleTap += NotifySomeInput;
            InputManager.Inst.OnDoubleTap += OnClick;
            // The seven masks are OR-ed into one, so picking only considers objects on these
            // layers.
            InputManager.Inst.PickableLayers = layer1 | layer2 | layer3 | layer4 | layer5 | layer6 | layer7;

            InputManager.Inst.OnPinch += onPinch;
            InputManager.Inst.OnPinchIn += onPinchIn;
            InputManager.Inst.OnPinchOut += onPinchOut;
            InputManager.Inst.OnPinchEnd += onPinchEnd;
            InputManager.Inst.OnDragStart += onDragStart;
            InputManager.Inst.OnDragStart += NotifySomeInput;
            InputManager.Inst.OnDragEnd += onDragEnd;
            InputManager.Inst.OnDrag += onDrag;
            InputManager.Inst.OnSwipe += onSwipe;
            InputManager.Inst.OnSwipeStart += onSwipeStart;
            InputManager.Inst.OnSwipeEnd += onSwipeEnd;
            InputManager.Inst.OnTouchUp += OnTouchUp;
            InputManager.Inst.OnTouchDown += OnTouchDown;
            InputManager.Inst.OnOverUIElement += NotifySomeInput;
            InputManager.Inst.OnOverUIElement += onOverUIElement;
            // OnClickScreen runs for any UI release, then onUIElementTouchUp checks for the
            // joystick image.
            InputManager.Inst.OnUIElementTouchUp += OnClickScreen;
            InputManager.Inst.OnUIElementTouchUp += onUIElementTouchUp;

            InputManager.Inst.OnStickMove += onStickMove;
            InputManager.Inst.OnStickMoveEnd += onStickMoveEnd;
            InputManager.Inst.OnStickMoveStart += onStickMoveStart;

            //重置被主摄像机
            MURoot.MUCamera.OnMainCameraReseted += ResetMainCamera;
        }

        /// <summary>
        /// Over-UI events repeat while a finger stays on the UI; the latch makes the down callback
        /// and show animation happen once per press.
        /// </summary>
        void onOverUIElement(Gesture gesture) {
            if (!bIsOverJoyStickImage && gesture.pickedUIElement == InputManager.Inst.JoystickImage.gameObject)
            {
                Instance().OnClickJoyImageDown();
                bIsOverJoyStickImage = true;
                InputManager.Inst.JoyStickPlayToShow();
            }
        }

        /// <summary>
        /// Releases on other UI elements leave the joystick state untouched.
        /// </summary>
        void onUIElementTouchUp(Gesture gesture)
        {
            if(gesture.pickedUIElement == InputManager.Inst.JoystickImage.gameObject)
            {
                bIsOverJoyStickImage = false;
                if (bTriggerJoyStickClickEvent)
                {
                    Instance().OnClickJoyImageUp();
                }

                // Reset so the next press starts out able to report a click.
                bTriggerJoyStickClickEvent = true;

                InputManager.Inst.JoyStickPlayToHide();
            }
        }

        /// <summary>
        /// Swipes that start on UI never begin a camera rotation.
        /// </summary>
        void onSwipeStart(Gesture gesture)
        {
            bool overUi = IsOverUI(gesture);
            if (overUi)
            {
                return;
            }
            MURoot.MUCamera.OnSwipeStart(gesture.startPosition);
        }

        /// <summary>
        /// Always ends the camera swipe, even when its start was skipped over UI.
        /// </summary>
        void onSwipeEnd(Gesture gesture)
        {
            MURoot.MUCamera.OnSwipeEnd();
        }

        void onSwipe(Gesture gesture)
        {
            bool overUi = IsOverUI(gesture);
            OnLuaSwipe(overUi, gesture.deltaPosition);
            //  多手指操作时不会移动相机视角
            int touchCount = EasyTouch.GetTouchCount();
            // More than two fingers never move the camera. With exactly two, the camera moves only
            // while a stick is active: one finger on the stick and one swiping gives count 2 with
            // stickActive true, so the view turns; two free fingers return without moving it.
            if (touchCount > 2)
            {
                return;
            }
            if (touchCount == 2 && !stickActive && !stickRightActive)
            {
                return;
            }
            MURoot.MUCamera.Swipe(gesture.position);
        }

        /// <summary>
        /// 表示是否经过按钮，摇杆等
        /// </summary>
        bool IsOverUI(Gesture gesture)
        {
            return gesture.isOverGui;
        }

        /// <summary>
        /// Skipped when either of the first two fingers is over UI or either stick is active.
        /// </summary>
        void onPinch(Gesture gesture)
        {
            if (EasyTouch.IsFingerOverUIElement(0) || EasyTouch.IsFingerOverUIElement(1) || stickActive || stickRightActive)
            {
                return;
            }
            MURoot.MUCamera.Pinch();
        }

        /// <summary>
        /// Not gated by stick state, so the camera always ends its pinch. Lua tells end from in/out
        /// by the first boolean, false only here; the second is true for end and in, false for out.
        /// </summary>
        void onPinchEnd(Gesture gesture)
        {
            MURoot.MUCamera.PinchEnd();
            if (onPinchFunc != null)
            {
                onPinchFunc.BeginPCall();
                onPinchFunc.Push(_table);
                //Pinch End Out False Delta
                onPinchFunc.Push(false);
                onPinchFunc.Push(true);
                onPinchFunc.Push(gesture.deltaPinch);
                onPinchFunc.PCall();
                onPinchFunc.EndPCall();
            }
        }

        /// <summary>
        /// Lua is notified before the camera zooms, and neither happens while a stick is active.
        /// </summary>
        void onPinchIn(Gesture gesture)
        {
            if (stickActive || stickRightActive)
            {
                return;
            }

            if (onPinchFunc != null)
            {
                onPinchFunc.BeginPCall();
                onPinchFunc.Push(_table);
                //Pinch End Out False Delta
                onPinchFunc.Push(true);
                onPinchFunc.Push(true);
                onPinchFunc.Push(gesture.deltaPinch);
                onPinchFunc.PCall();
                onPinchFunc.EndPCall();
            }

            MURoot.MUCamera.PinchIn(gesture.deltaPinch);
        }

        /// <summary>
        /// Same as onPinchIn but with the second boolean false and the camera zooming out.
        /// </summary>
        void onPinchOut(Gesture gesture)
        {
            if (stickActive || stickRightActive)
            {
                return;
            }

            if (onPinchFunc != null)
            {
                onPinchFunc.BeginPCall();
                onPinchFunc.Push(_table);
                //Pinch End Out False Delta
                onPinchFunc.Push(true);
                onPinchFunc.Push(false);
                onPinchFunc.Push(gesture.deltaPinch);
                onPinchFunc.PCall();
                onPinchFunc.EndPCall();
            }

            MURoot.MUCamera.PinchOut(gesture.deltaPinch);
        }

        void onDrag(Gesture gesture)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
            {
                return;
            }
        }

        void onDragStart(Gesture gesture)
        {
        }

        void onDragEnd(Gesture gesture)
        {
        }
        /// <summary>
        /// Sends start and end positions so Lua can measure how far the touch travelled, plus
        /// whether it ended over UI.
        /// </summary>
        void OnTouchUp(Gesture gesture)
        {
            if (onTouchUpFunc != null)
            {
                onTouchUpFunc.BeginPCall();
                onTouchUpFunc.Push(_table);
                onTouchUpFunc.Push(gesture.startPosition);
                onTouchUpFunc.Push(gesture.position);
                onTouchUpFunc.Push(IsOverUI(gesture));
                onTouchUpFunc.PCall();
                onTouchUpFunc.EndPCall();
            }
        }

        /// <summary>
        /// Forwards only whether the touch began over UI.
        /// </summary>
        void OnTouchDown(Gesture gesture)
        {
            OnLuaTouchDown(IsOverUI(gesture));
        }

        /// <summary>
        /// Removes exactly the handlers InitInput added, using the same method references so each
        /// subscription is matched.
        /// </summary>
        public void Dispose()
        {
            InputManager.Inst.OnSimpleTap -= OnClick;
            InputManager.Inst.OnSimpleTap -= NotifySomeInput;
            InputManager.Inst.OnDoubleTap -= OnClick;

            InputManager.Inst.OnPinch -= onPinch;
            InputManager.Inst.OnPinchIn -= onPinchIn;
            InputManager.Inst.OnPinchOut -= onPinchOut;
            InputManager.Inst.OnPinchEnd -= onPinchEnd;
            InputManager.Inst.OnDragStart -= onDragStart;
            InputManager.Inst.OnDragStart -= NotifySomeInput;
            InputManager.Inst.OnDragEnd -= onDragEnd;
            InputManager.Inst.OnDrag -= onDrag;
            InputManager.Inst.OnSwipe -= onSwipe;
            InputManager.Inst.OnSwipeStart -= onSwipeStart;
            InputManager.Inst.OnSwipeEnd -= onSwipeEnd;
            InputManager.Inst.OnTouchUp -= OnTouchUp;
            InputManager.Inst.OnTouchDown -= OnTouchDown;
            InputManager.Inst.OnOverUIElement -= NotifySomeInput;
            InputManager.Inst.OnOverUIElement -= onOverUIElement;
            InputManager.Inst.OnUIElementTouchUp -= OnClickScreen;
            InputManager.Inst.OnUIElementTouchUp -= onUIElementTouchUp;

            InputManager.Inst.OnStickMove -= onStickMove;
            InputManager.Inst.OnStickMoveEnd -= onStickMoveEnd;
            InputManager.Inst.OnStickMoveStart -= onStickMoveStart;

            MURoot.MUCamera.OnMainCameraReseted -= ResetMainCamera;
            Common.GetStickDirection -= GetStickDirection;
            
            // Destroyed after unsubscribing, so no handler runs against a torn-down manager.
            InputManager.Inst.Destroy();
        }

        public void SetMainJoyStickVisible(bool visible)
        {
            InputManager.Inst.SetMainJoyStickVisible(visible);
        }

        public void SetJoyStickVisible(bool visible)
        {
            InputManager.Inst.SetJoyStickVisible(visible);
        }

        public void SetAutoHideJoyStick(bool visible)
        {
            InputManager.Inst.SetAutoHideJoyStick(visible);
        }

        /// <summary>
        /// Does nothing while EasyTouch has no instance, so a value set that early is not kept.
        /// </summary>
        public void SetEnableUIDetection(bool enable)
        {
            if(EasyTouch.instance != null)
            {
                EasyTouch.instance.allowUIDetection = enable;
            }
        }

        public void SetUICompatibily(bool value)
        {
            if (EasyTouch.instance != null)
            {
                EasyTouch.instance.enableUIMode = value;
            }
        }


        public void SetMainJoyStickEnable(bool enabled)
        {
            InputManager.Inst.SetMainJoyStickEnable(enabled);
        }


        public void ChangeToRidingTouch(bool isHave,bool isRiding)
        {
            InputManager.Inst.ChangeToRidingTouch(isHave, isRiding);
        }

        /// <summary>
        /// Keeps the picking camera in step when the main camera is replaced.
        /// </summary>
        private void ResetMainCamera(Camera cam)
        {
            InputManager.Inst.SetPickCamera(cam);
        }

        /// <summary>
        /// Also feeds GetStickDirection through stickDegree and stops a press on the joystick image
        /// from counting as a click.
        /// </summary>
        private void onStickMove(float degree, Vector2 axis,Vector2 value)
        {
            stickActive = true;
            stickDegree = degree;
            Instance().OnStickMove(degree, axis);
            mIsMoved = true;
            if (bIsOverJoyStickImage)
            {
                bTriggerJoyStickClickEvent = false;
            }
        }

        /// <summary>
        /// The guard makes OnStickStop fire once per movement sequence even if the end event
        /// repeats.
        /// </summary>
        private void onStickMoveEnd()
        {
            if (!stickActive)
            {
                return;
            }
            stickActive = false;
            Instance().OnStickStop();
        }

        private void onStickMoveStart()
        {
           
        }        

        /// <summary>
        /// Rotates the camera's forward vector about world Y by stickDegree: 90 degrees turns
        /// (0,0,1) into (1,0,0). Camera pitch stays in the result. Returns the zero vector while no
        /// stick is moving.
        /// </summary>
        private Vector3 GetStickDirection()
        {
            if (stickActive)
            {
                Quaternion qh = Quaternion.Euler(0, stickDegree, 0);
                Vector3 dir = qh * MURoot.MUCamera.Camera.transform.forward;
                return dir.normalized;
            }
            return Vector3.zero;
        }

        public void OnMouseDrag(int button, Vector2 delta)
        {
            // Only button 1 is handled; its delta is logged.
            if (button == 1)
            {
                Debug.Log((object)delta);
            }
        }

        /// <summary>
        /// Key methods are called from outside and pass the code to Lua unchanged.
        /// </summary>
        public void OnKeyPress(int code)
        {
            if (onKeyPress != null)
            {
                onKeyPress.BeginPCall();
                onKeyPress.Push(_table);
                onKeyPress.Push(code);
                onKeyPress.PCall();
                onKeyPress.EndPCall();
            }
        }

        /// <summary>
        /// Same forwarding as OnKeyPress, to the table's onKeyUp.
        /// </summary>
        public void OnKeyUp(int code)
        {
            if (onKeyUp != null)
            {
                onKeyUp.BeginPCall();
                onKeyUp.Push(_table);
                onKeyUp.Push(code);
                onKeyUp.PCall();
                onKeyUp.EndPCall();
            }
        }

        /// <summary>
        /// Same forwarding as OnKeyPress, to the table's onKeyDown.
        /// </summary>
        public void OnKeyDown(int code)
        {
            if (onKeyDown != null)
            {
                onKeyDown.BeginPCall();
                onKeyDown.Push(_table);
                onKeyDown.Push(code);
                onKeyDown.PCall();
                onKeyDown.EndPCall();
            }
        }
    }
}
