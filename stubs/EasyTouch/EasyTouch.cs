// Stand-in for the EasyTouch package's HedgehogTeam.EasyTouch.EasyTouch: turns the touches of UnityEngine.Input
// (fed by the host or a test; the mouse's left button counts as finger 0 when there are no touches) into
// gesture events. Own code, plain rules: a finger that ends without moving past swipeTolerance is a tap (a
// second tap within doubleTapTime is a double tap); a finger that starts on UI drags; other moving fingers swipe,
// and two such fingers pinch.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch : MonoBehaviour
    {
        public delegate void GestureHandler(Gesture gesture);

        public static event GestureHandler On_TouchStart;
        public static event GestureHandler On_TouchUp;
        public static event GestureHandler On_SimpleTap;
        public static event GestureHandler On_DoubleTap;
        public static event GestureHandler On_SwipeStart;
        public static event GestureHandler On_Swipe;
        public static event GestureHandler On_SwipeEnd;
        public static event GestureHandler On_DragStart;
        public static event GestureHandler On_Drag;
        public static event GestureHandler On_DragEnd;
        public static event GestureHandler On_Pinch;
        public static event GestureHandler On_PinchIn;
        public static event GestureHandler On_PinchOut;
        public static event GestureHandler On_PinchEnd;
        public static event GestureHandler On_OverUIElement;
        public static event GestureHandler On_UIElementTouchUp;

        public static EasyTouch instance;

        public bool allowUIDetection = true;
        /// <summary>
        /// enableUIMode is never read in this stub, so setting it has no effect.
        /// </summary>
        public bool enableUIMode = true;
        internal float swipeTolerance = 10f;
        internal float doubleTapTime = 0.3f;
        public Camera pickCamera;
        public LayerMask pickableLayers = -1;

        private static bool s_AvoidAllocUpdate;

        private class Finger
        {
            public int index;
            public Vector2 startPosition;
            public Vector2 position;
            public float startTime;
            public bool moved;
            public GameObject pickedObject;
            public GameObject pickedUIElement;
        }

        private readonly Dictionary<int, Finger> mFingers = new Dictionary<int, Finger>();
        private bool mPinching;
        private float mLastPinchDistance;
        private float mLastTapTime = -1f;
        private Vector2 mLastTapPosition;

        public static int GetTouchCount()
        {
            return instance == null ? 0 : instance.mFingers.Count;
        }

        public static bool IsFingerOverUIElement(int fingerIndex)
        {
            Finger finger;
            return instance != null && instance.mFingers.TryGetValue(fingerIndex, out finger) && finger.pickedUIElement != null;
        }

        /// <summary>Whether gesture objects may be reused between frames; kept as a setting only.</summary>
        public static void SetAvoidAllocUpdate(bool avoidAlloc)
        {
            s_AvoidAllocUpdate = avoidAlloc;
        }

        private void Awake()
        {
            instance = this;
        }

        private void OnDestroy()
        {
            if (instance == this)
            {
                instance = null;
            }
        }

        private void Update()
        {
            Dictionary<int, Vector2> down = ReadFingers();
            List<int> ended = new List<int>();
            foreach (KeyValuePair<int, Finger> pair in mFingers)
            {
                if (!down.ContainsKey(pair.Key))
                {
                    ended.Add(pair.Key);
                }
            }
            if (mPinching && ended.Count > 0)
            {
                mPinching = false;
                Raise(On_PinchEnd, MakeGesture(mFingers[ended[0]], Vector2.zero));
            }
            for (int i = 0; i < ended.Count; i++)
            {
                EndFinger(mFingers[ended[i]]);
            }
            foreach (KeyValuePair<int, Vector2> pair in down)
            {
                Finger finger;
                if (!mFingers.TryGetValue(pair.Key, out finger))
                {
                    StartFinger(pair.Key, pair.Value);
                }
            }
            List<Finger> free = new List<Finger>();
            foreach (KeyValuePair<int, Vector2> pair in down)
            {
                Finger finger = mFingers[pair.Key];
                Vector2 delta = pair.Value - finger.position;
                finger.position = pair.Value;
                if (!finger.moved && (finger.position - finger.startPosition).magnitude > swipeTolerance)
                {
                    finger.moved = true;
                    // Only a touch that starts on UI becomes a drag here, and a finger that picked
                    // a 3D object still swipes, whereas EasyTouch drags a picked object.
                    if (finger.pickedUIElement != null)
                    {
                        Raise(On_DragStart, MakeGesture(finger, delta));
                    }
                    else
                    {
                        Raise(On_SwipeStart, MakeGesture(finger, delta));
                    }
                }
                if (finger.pickedUIElement != null)
                {
                    if (finger.moved && delta != Vector2.zero)
                    {
                        Raise(On_Drag, MakeGesture(finger, delta));
                    }
                }
                else
                {
                    free.Add(finger);
                    if (finger.moved && delta != Vector2.zero && !mPinching)
                    {
                        Raise(On_Swipe, MakeGesture(finger, delta));
                    }
                }
            }
            UpdatePinch(free);
        }

        private void UpdatePinch(List<Finger> free)
        {
            if (free.Count != 2)
            {
                return;
            }
            float distance = (free[0].position - free[1].position).magnitude;
            if (!mPinching)
            {
                mPinching = true;
                mLastPinchDistance = distance;
                return;
            }
            float change = distance - mLastPinchDistance;
            mLastPinchDistance = distance;
            if (change == 0)
            {
                return;
            }
            Gesture gesture = MakeGesture(free[0], Vector2.zero);
            gesture.position = (free[0].position + free[1].position) * 0.5f;
            gesture.deltaPinch = Mathf.Abs(change);
            Raise(On_Pinch, gesture);
            Raise(change < 0 ? On_PinchIn : On_PinchOut, gesture);
        }

        private Dictionary<int, Vector2> ReadFingers()
        {
            Dictionary<int, Vector2> down = new Dictionary<int, Vector2>();
            if (Input.touchCount > 0)
            {
                Touch[] touches = Input.touches;
                for (int i = 0; i < touches.Length; i++)
                {
                    if (touches[i].phase != TouchPhase.Ended && touches[i].phase != TouchPhase.Canceled)
                    {
                        down[touches[i].fingerId] = touches[i].position;
                    }
                }
            }
            else if (Input.GetMouseButton(0))
            {
                down[0] = Input.mousePosition;
            }
            return down;
        }

        private void StartFinger(int index, Vector2 position)
        {
            Finger finger = new Finger();
            finger.index = index;
            finger.startPosition = position;
            finger.position = position;
            finger.startTime = Time.realtimeSinceStartup;
            if (allowUIDetection)
            {
                finger.pickedUIElement = EventSystem.Pick(position);
            }
            if (finger.pickedUIElement == null && pickCamera != null)
            {
                RaycastHit hit;
                if (Physics.Raycast(pickCamera.ScreenPointToRay(position), out hit, float.PositiveInfinity, pickableLayers))
                {
                    finger.pickedObject = hit.collider.gameObject;
                }
            }
            mFingers[index] = finger;
            Raise(On_TouchStart, MakeGesture(finger, Vector2.zero));
            if (finger.pickedUIElement != null)
            {
                Raise(On_OverUIElement, MakeGesture(finger, Vector2.zero));
            }
        }

        private void EndFinger(Finger finger)
        {
            Gesture gesture = MakeGesture(finger, Vector2.zero);
            Raise(On_TouchUp, gesture);
            if (finger.pickedUIElement != null)
            {
                if (finger.moved)
                {
                    Raise(On_DragEnd, gesture);
                }
                Raise(On_UIElementTouchUp, gesture);
            }
            else if (finger.moved)
            {
                Raise(On_SwipeEnd, gesture);
            }
            else
            {
                float now = Time.realtimeSinceStartup;
                if (mLastTapTime >= 0 && now - mLastTapTime <= doubleTapTime && (finger.position - mLastTapPosition).magnitude <= swipeTolerance)
                {
                    mLastTapTime = -1f;
                    Raise(On_DoubleTap, gesture);
                }
                else
                {
                    mLastTapTime = now;
                    mLastTapPosition = finger.position;
                    Raise(On_SimpleTap, gesture);
                }
            }
            mFingers.Remove(finger.index);
        }

        private Gesture MakeGesture(Finger finger, Vector2 delta)
        {
            Gesture gesture = new Gesture();
            gesture.fingerIndex = finger.index;
            gesture.startPosition = finger.startPosition;
            gesture.position = finger.position;
            gesture.deltaPosition = delta;
            gesture.pickedObject = finger.pickedObject;
            gesture.pickedUIElement = finger.pickedUIElement;
            gesture.isOverGui = finger.pickedUIElement != null;
            return gesture;
        }

        private static void Raise(GestureHandler handler, Gesture gesture)
        {
            if (handler != null)
            {
                handler(gesture);
            }
        }
    }
}
