// Stand-in for the EasyTouch package's HedgehogTeam.EasyTouch.Gesture: the data of one recognised gesture. Own code.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public int fingerIndex;
        public Vector2 startPosition;
        public Vector2 position;
        public Vector2 deltaPosition;
        /// <summary>Change of the distance between the two pinching fingers since the last frame (always positive).</summary>
        public float deltaPinch;
        public GameObject pickedObject;
        public GameObject pickedUIElement;
        public bool isOverGui;
    }
}
