/*
 * Keeps a scene object for each detected AR plane, driven by add, update and remove callbacks that
 * the constructor registers with ARKitMgr. Each plane is stored in planeAnchorMap under its anchor
 * identifier, and its game object is parented under one root object named GeneratePlanes. IsActive
 * gates all three callbacks, so events that arrive while it is false are dropped and not replayed
 * later. OnlyOne limits the map to the first plane added. Clear tears down every tracked plane,
 * including its user anchor in the native session, and leaves the map empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.XR.iOS;
using System.Linq;


namespace MUGame
{
    public class ARAnchorPanelMgr
    {
        private ARAnchorPanelMgr instance;
        private Dictionary<string, ARPlaneAnchorGameObject> planeAnchorMap;
        GameObject panelRoot;

        /// <summary>
        /// When true, AddAnchor ignores new planes once the map holds one entry, so only the first
        /// detected plane is shown.
        /// </summary>
        public bool OnlyOne;
        /// <summary>
        /// Starts false, so nothing is tracked until a caller sets it. While it is false
        /// RemoveAnchor also does nothing, which Clear has to allow for.
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// Builds the root on the AR layer under the ARKitMgr object, sets the prefab used for new
        /// planes, and only then hooks the callbacks. ARKitMgr must already have an instance.
        /// </summary>
        public ARAnchorPanelMgr()
        {
            planeAnchorMap = new Dictionary<string, ARPlaneAnchorGameObject>();
            panelRoot = new GameObject();
            panelRoot.name = "GeneratePlanes";
            panelRoot.layer = ARKitMgr.ARLayer;
            panelRoot.transform.SetParent(ARKitMgr.GetInstance().gameObject.transform);


            // This has to run before any plane is created, because CreatePlaneInScene in AddAnchor
            // uses this prefab and layer.
            UnityARUtility.InitializePlanePrefab(Resources.Load<GameObject>("AR/Prefab/debugPlanePrefab"), panelRoot.layer);
            initARAnchorCallBack();
        }


        /// <summary>
        /// Scans a copy of the values for a matching identifier instead of indexing the dictionary.
        /// Returns null when no plane is tracked or none matches.
        /// </summary>
        public ARPlaneAnchorGameObject GetPanelAnchor(string anchorIdentifier)
        {

            List<ARPlaneAnchorGameObject> planeAnchor = GetCurrentPlaneAnchors();
            int anchorCount = planeAnchor.Count;
            if (anchorCount == 0)
            {
                return null;
            }
            for (int i = 0; i < anchorCount; i++)
            {
                var planeAnchorAsset = planeAnchor[i];
                if (planeAnchorAsset.planeAnchor.identifier == anchorIdentifier)
                {
                    return planeAnchorAsset;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a new list, so callers can loop over it while the map itself changes.
        /// </summary>
        public List<ARPlaneAnchorGameObject> GetCurrentPlaneAnchors()
        {
            return planeAnchorMap.Values.ToList();
        }

        public void Clear()
        {
            List<ARPlaneAnchorGameObject> planeAnchor = GetCurrentPlaneAnchors();
            int anchorCount = planeAnchor.Count;
            if (anchorCount == 0)
            {
                return ;
            }
            for (int i = 0; i < anchorCount; i++)
            {
                var planeAnchorAsset = planeAnchor[i];
                // When IsActive is false, RemoveAnchor does nothing and the object is destroyed
                // below. When RemoveAnchor has already destroyed it, Unity's null check is true
                // and the second destroy is skipped.
                RemoveAnchor(planeAnchorAsset.planeAnchor);
                if (planeAnchorAsset.gameObject != null)
                {
                    GameObject.DestroyImmediate(planeAnchorAsset.gameObject);
                }
                UnityARSessionNativeInterface.GetARSessionNativeInterface().RemoveUserAnchor(planeAnchorAsset.planeAnchor.identifier);
            }
            // Empties the map even when RemoveAnchor skipped its own removals.
            planeAnchorMap.Clear();
        }



        void initARAnchorCallBack()
        {
            ARKitMgr.GetInstance().SetAddAnchorCallback(AddAnchor);
            ARKitMgr.GetInstance().SetUpdateAnchorCallback(UpdateAnchor);
            ARKitMgr.GetInstance().SetRemoveAnchorCallback(RemoveAnchor);
        }

        void AddAnchor(ARPlaneAnchor arPlaneAnchor)
        {
            Debug.Log("-----------addAnchor---------1");
            if (IsActive == false )
            {
                return;
            }
            Debug.Log("-----------addAnchor---------2");
            // Example: with OnlyOne set and one plane stored, Count is 1, so every later anchor is
            // ignored.
            if (planeAnchorMap.Count > 0 && OnlyOne)
            {
                return;
            }
            Debug.Log("-----------addAnchor---------3");
            GameObject anchor = UnityARUtility.CreatePlaneInScene(arPlaneAnchor);
            anchor.AddComponent<DontDestroyOnLoad>();
            ARPlaneAnchorGameObject arplaneAnchorGO = new ARPlaneAnchorGameObject();
            arplaneAnchorGO.planeAnchor = arPlaneAnchor;
            arplaneAnchorGO.gameObject = anchor;
            arplaneAnchorGO.gameObject.transform.SetParent(panelRoot.transform);
            // Dictionary.Add throws if the identifier is already stored.
            planeAnchorMap.Add(arPlaneAnchor.identifier, arplaneAnchorGO);

        }


        void UpdateAnchor(ARPlaneAnchor arPlaneAnchor)
        {
            if (IsActive == false )
            {
                return;
            }
            // Updates for identifiers that were never added are ignored, for example those dropped
            // by OnlyOne or while inactive.
            if (planeAnchorMap.ContainsKey(arPlaneAnchor.identifier))
            {
                ARPlaneAnchorGameObject arPlaneAnchorGameObject = planeAnchorMap[arPlaneAnchor.identifier];
                UnityARUtility.UpdatePlaneWithAnchorTransform(arPlaneAnchorGameObject.gameObject, arPlaneAnchor);
                // Keeps the stored anchor data current, so GetPanelAnchor returns the latest
                // extent and transform.
                arPlaneAnchorGameObject.planeAnchor = arPlaneAnchor;
                planeAnchorMap[arPlaneAnchor.identifier] = arPlaneAnchorGameObject;
            }
        }

        void RemoveAnchor(ARPlaneAnchor arPlaneAnchor)
        {
            if (IsActive == false )
            {
                return;
            }
            if (planeAnchorMap.ContainsKey(arPlaneAnchor.identifier))
            {
                ARPlaneAnchorGameObject arPlaneAnchorGameObject = planeAnchorMap[arPlaneAnchor.identifier];
                // The object is destroyed at once and its entry dropped, so a later add with the
                // same identifier starts fresh.
                GameObject.DestroyImmediate(arPlaneAnchorGameObject.gameObject);
                planeAnchorMap.Remove(arPlaneAnchor.identifier);
            }
        }


    }

}
