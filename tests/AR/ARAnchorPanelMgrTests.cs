/*
 * Checks that the AR anchor panel manager reacts to plane anchors raised through the session
 * interface once it is active. With OnlyOne set, the first plane gets a marker under
 * "GeneratePlanes" on the AR layer and a second plane is not added. An update moves the marker to
 * the new center, and a removal drops the marker and destroys it. The ARKit manager's object is
 * destroyed in finally so its singleton does not reach later tests.
 */
using MUGame;
using UnityEngine;
using UnityEngine.XR.iOS;
using Xunit;

namespace Tests.AR
{
    public class ARAnchorPanelMgrTests
    {
        /// <summary>
        /// Uses an identity transform so the anchor's world position is its center: x 1 puts the
        /// marker at x 1, and x 4 at x 4.
        /// </summary>
        private static ARPlaneAnchor Anchor(string id, float x)
        {
            ARPlaneAnchor anchor = new ARPlaneAnchor();
            anchor.identifier = id;
            anchor.transform = Matrix4x4.identity;
            anchor.center = new Vector3(x, 0f, 0f);
            anchor.extent = new Vector3(2f, 0f, 3f);
            return anchor;
        }

        [Fact]
        public void Planes_found_by_the_session_get_markers_that_follow_and_leave_with_them()
        {
            ARAnchorPanelMgr mgr = new ARAnchorPanelMgr();
            try
            {
                UnityARSessionNativeInterface.RaiseAnchorAdded(Anchor("p1", 1f));
                // The manager is not active yet, so this first add leaves no plane.
                Assert.Empty(mgr.GetCurrentPlaneAnchors());

                mgr.IsActive = true;
                mgr.OnlyOne = true;
                UnityARSessionNativeInterface.RaiseAnchorAdded(Anchor("p1", 1f));
                UnityARSessionNativeInterface.RaiseAnchorAdded(Anchor("p2", 5f));
                ARPlaneAnchorGameObject marker = mgr.GetPanelAnchor("p1");
                Assert.Single(mgr.GetCurrentPlaneAnchors());
                Assert.Equal("GeneratePlanes", marker.gameObject.transform.parent.name);
                Assert.Equal(ARKitMgr.ARLayer, marker.gameObject.layer);

                UnityARSessionNativeInterface.RaiseAnchorUpdated(Anchor("p1", 4f));
                Assert.Equal(4f, marker.gameObject.transform.position.x, 5);

                GameObject go = marker.gameObject;
                UnityARSessionNativeInterface.RaiseAnchorRemoved(Anchor("p1", 4f));
                Assert.Null(mgr.GetPanelAnchor("p1"));
                // Unity's overloaded == reports the destroyed object as null even though the
                // reference is still held.
                Assert.True(go == null);
            }
            finally
            {
                Object.DestroyImmediate(ARKitMgr.GetInstance().gameObject);
            }
        }
    }
}
