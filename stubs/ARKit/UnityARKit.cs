// Stand-in for Unity's ARKit plugin (UnityEngine.XR.iOS), in the project's modified form
// (InitializePlanePrefab takes a layer): no AR session; a host or a test raises the anchor events. Own code.
using System;
using UnityEngine;

namespace UnityEngine.XR.iOS
{
    public struct ARPlaneAnchor
    {
        public string identifier;
        public Matrix4x4 transform;
        public Vector3 center;
        public Vector3 extent;
    }

    public class ARPlaneAnchorGameObject
    {
        public GameObject gameObject;
        public ARPlaneAnchor planeAnchor;
    }

    /// <summary>Keeps the GameObject it sits on across scene loads.</summary>
    public class DontDestroyOnLoad : MonoBehaviour
    {
        private void Awake()
        {
            Object.DontDestroyOnLoad(gameObject);
        }
    }

    public class UnityARUtility
    {
        private static GameObject planePrefab;
        private static int planeLayer;

        public static void InitializePlanePrefab(GameObject go, int layer)
        {
            planePrefab = go;
            planeLayer = layer;
        }

        /// <summary>A marker object for the plane: a copy of the plane prefab (an empty object without one).</summary>
        public static GameObject CreatePlaneInScene(ARPlaneAnchor arPlaneAnchor)
        {
            GameObject plane = planePrefab != null ? Object.Instantiate(planePrefab) : new GameObject();
            plane.name = arPlaneAnchor.identifier;
            plane.layer = planeLayer;
            return UpdatePlaneWithAnchorTransform(plane, arPlaneAnchor);
        }

        /// <summary>Places the marker at the anchor's centre and scales it to the anchor's extent.</summary>
        public static GameObject UpdatePlaneWithAnchorTransform(GameObject plane, ARPlaneAnchor arPlaneAnchor)
        {
            plane.transform.position = arPlaneAnchor.transform.MultiplyPoint3x4(arPlaneAnchor.center);
            plane.transform.localScale = new Vector3(arPlaneAnchor.extent.x, 1f, arPlaneAnchor.extent.z);
            return plane;
        }
    }

    public class UnityARSessionNativeInterface
    {
        public delegate void ARAnchorAdded(ARPlaneAnchor anchorData);
        public delegate void ARAnchorUpdated(ARPlaneAnchor anchorData);
        public delegate void ARAnchorRemoved(ARPlaneAnchor anchorData);

        public static event ARAnchorAdded ARAnchorAddedEvent;
        public static event ARAnchorUpdated ARAnchorUpdatedEvent;
        public static event ARAnchorRemoved ARAnchorRemovedEvent;

        private static UnityARSessionNativeInterface s_Session;

        public static UnityARSessionNativeInterface GetARSessionNativeInterface()
        {
            if (s_Session == null)
            {
                s_Session = new UnityARSessionNativeInterface();
            }
            return s_Session;
        }

        /// <summary>Forgets a user anchor; the session raises no event for it.</summary>
        public void RemoveUserAnchor(string anchorIdentifier)
        {
        }

        /// <summary>For the host or a test: the session found, moved or lost a plane.</summary>
        public static void RaiseAnchorAdded(ARPlaneAnchor anchor)
        {
            if (ARAnchorAddedEvent != null)
            {
                ARAnchorAddedEvent(anchor);
            }
        }

        public static void RaiseAnchorUpdated(ARPlaneAnchor anchor)
        {
            if (ARAnchorUpdatedEvent != null)
            {
                ARAnchorUpdatedEvent(anchor);
            }
        }

        public static void RaiseAnchorRemoved(ARPlaneAnchor anchor)
        {
            if (ARAnchorRemovedEvent != null)
            {
                ARAnchorRemovedEvent(anchor);
            }
        }
    }
}
