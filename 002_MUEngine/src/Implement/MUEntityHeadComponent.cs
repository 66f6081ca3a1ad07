/*
 * Positions an entity's head widget above it every late frame. AddHeadUI binds the widget, its
 * panel and a visibility range. LateUpdate hides the widget by moving it to a fixed distant
 * position in several cases: the entity is off-screen sideways or behind the camera, the UI is
 * switched off, the entity is logically visible but not rendered, or it lies beyond range of the
 * camera target. Otherwise it places the widget at a height taken from a bind point, faces it
 * along the camera, scales it with depth and orders its canvas by distance. While a mount is set,
 * the mount's position and "t_name" bind point replace the entity's.
 */
using UnityEngine;
using MUCore;

namespace MUEngine.Implement
{
    internal class MUEntityHeadComponent : MUEntityComponent
    {
        private IGameUIComponent uiComp;
        private IGamePanel uiParent;
        private float delayTime;
        private Canvas nameCanvas;
        /// <summary>
        /// Whether the widget currently sits at a shown position, so hiding writes only happen on a
        /// change; it is only kept up to date when the panel has a Canvas.
        /// </summary>
        private bool canvasShow;
        private bool subCtrlAllHide;
        private Transform headTrans;
        private Transform mountHeadTrans;

        /// <summary>
        /// Parking position for hidden widgets; AddHeadUI also compares the widget's x against it
        /// to infer the starting visibility.
        /// </summary>
        private Vector3 hidePos = new Vector3(5000, 0, 0);
        /// <summary>
        /// Maximum distance between the camera target and the entity at which the widget is shown.
        /// </summary>
        private float uiVisibleDist = 15;

        private Vector3 entityPos = Vector3.zero;
        /// <summary>
        /// Holds the entity's position before the head offset is added, for the distance checks.
        /// </summary>
        private Vector3 entityPos2 = Vector3.zero;

        private MUActorEntity mountEntity;

        private bool showUI = true;

        public MUEntityHeadComponent()
        {
            // Registers itself with the scene's late-update list as soon as it is constructed;
            // OnDestroy removes it.
            MURoot.Scene.AddLateUpdatComponet(this);
        }

        public bool ChildControlAllHide { get { return subCtrlAllHide; } set { subCtrlAllHide = value; } }

        public bool ShowUI { get { return showUI; } set { showUI = value; } }
        /// <summary>
        /// The widget's current x decides whether it counts as shown. The scene's head screen size
        /// is set from the first panel seen, using half its width.
        /// </summary>
        public void AddHeadUI(IGameUIComponent comp, IGameUIComponent bloodcomp, IGamePanel parent, float dist, float delay = 0)
        {
            uiComp = comp;
            uiParent = parent;
            delayTime = delay;
            nameCanvas = parent.gameObject.GetComponent<Canvas>();
            if (nameCanvas != null)
            {
                canvasShow = uiComp.Widget.position.x == hidePos.x ? false : true;
            }
            uiVisibleDist = dist;
            // May be null, in which case LateUpdate uses a fixed 0.2 offset.
            headTrans = this.Entity.GetBindPoint("t_head");

            if (!MURoot.Scene.UIHeadSet)
            {
                MURoot.Scene.SetHeadScreenSize(parent.Transform.rect.width * 0.5f, parent.Transform.rect.height);
            }


        }

        public void AddBloodUI(IGameUIComponent bloodcomp)
        {
        }

        public void RemoveHeadUI()
        {
            // Parks the widget before Clear drops the reference, so it does not stay at its last
            // spot. The mount is kept.
            if (canvasShow)
            {
                uiComp.Widget.position = hidePos;
            }

            Clear();
        }

        private void Clear()
        {
            uiComp = null;
            uiParent = null;
            delayTime = 0;
            nameCanvas = null;
            canvasShow = false;
            subCtrlAllHide = false;
            uiVisibleDist = 0;
            headTrans = null;
            mountHeadTrans = null;
            showUI = true;
        }
        public override void LateUpdate()
        {
            // The checks run in order, and each hiding branch parks the widget once and returns.
            if (!MURoot.Scene.CameraEnableCurFrame)
            {
                return;
            }

            if (uiComp == null)
            {
                return;
            }

            if (subCtrlAllHide)
            {
                return;
            }

            if (mountEntity != null)
            {
                entityPos = mountEntity.Position;
            }
            else
            {
                entityPos = this.Entity.Position;
            }

            Vector3 vp = MURoot.Scene.CameraCurFrame.WorldToViewportPoint(entityPos);

            // Only the horizontal range and the behind-camera case are tested, so an entity above
            // or below the view still counts as on screen.
            if (vp.x < 0 || vp.x > 1 || vp.z < 0)
            {
                if (nameCanvas != null && canvasShow)
                {
                    uiComp.Widget.position = hidePos;
                    canvasShow = false;
                }
                return;
            }

            if (!showUI)
            {
                if (nameCanvas != null && canvasShow)
                {
                    uiComp.Widget.position = hidePos;
                    canvasShow = false;
                }
                return;
            }

            // Hides when the entity is meant to be visible but is not rendered; an entity that is
            // not logically visible passes this check.
            if (!this.Entity.ResultRenderVisible && this.Entity.LogicVisible) 
            {
                if (nameCanvas != null && canvasShow)
                {
                    uiComp.Widget.position = hidePos;
                    canvasShow = false;
                }
                return;
            }

            entityPos2 = entityPos;
            if (mountHeadTrans != null)
            {
                // With a mount, the widget sits exactly at the height of the mount's name bind
                // point.
                float deltaY = mountHeadTrans.position.y - entityPos.y;
                entityPos.y += deltaY;
            }
            else if (headTrans != null)
            {
                float dist = Vector3.Distance(MURoot.Scene.CameraPosCurFrame, entityPos);
                float deltaY = headTrans.position.y - entityPos.y;
                // Example: a head 1.8 above the feet raises the widget by 1.6, one 0.5 above
                // raises it by 0.8, and zero or less adds nothing. Within 2 units of the camera it
                // is lowered, by 0.1 at a distance of 1.
                if (deltaY > 0.8f)
                {
                    entityPos.y += deltaY - 0.2f;
                }
                else if (deltaY > 0)
                {
                    entityPos.y += 0.8f;
                }
                if (dist < 2)
                {
                    entityPos.y -= (2 - dist) * 0.1f;
                }
                
            }
            else
            {
                entityPos.y += 0.2f;
            }
            vp = MURoot.Scene.CameraCurFrame.WorldToScreenPoint(entityPos);

            // The screen-space z is the depth from the camera in world units; scaling by it keeps
            // the widget roughly the same size on screen.
            float oldZ = vp.z;
            vp.z = 0;

            if (uiComp != null)
            {
                // During the delay the widget is neither moved nor shown; the delay counts down
                // once per late frame.
                if (delayTime <= 0)
                {
                    bool newVis = false;
                    // With no camera target, newVis stays false and the widget is hidden.
                    if (MURoot.Scene.HaveTarget)
                    {
                        newVis = Vector3.Distance(MURoot.Scene.CameraTargetPosCurFrame, entityPos2) <= uiVisibleDist;
                    }

                    if (nameCanvas != null && newVis != canvasShow)
                    {
                        if (!newVis)
                        {
                            uiComp.Widget.position = hidePos;
                        }
                        canvasShow = newVis;
                    }

                    if (newVis)
                    {
                        uiComp.Widget.position = entityPos;
                        uiComp.Widget.forward = MURoot.Scene.CameraForwardCurFrame;
                        uiComp.Widget.localScale = oldZ * MURoot.Scene.HeadFovScale * Vector3.one;

                        if (nameCanvas != null)
                        {
                            // Example: a distance of 12.34 gives order -1234, so nearer entities
                            // get higher orders and draw on top.
                            nameCanvas.sortingOrder = -(int)(Vector3.Distance(MURoot.Scene.CameraPosCurFrame, entityPos2) * 100);
                        }
                    }
                }
                else
                {
                    delayTime -= Time.deltaTime;
                }
            }
        }

        public void SetCurrentMount(MUActorEntity entity)
        {
            // A null mount is ignored; RemoveCurrentMount is what clears it.
            if (entity != null)
            {
                mountEntity = entity;
                if (entity != null)
                {
                    mountHeadTrans = entity.GetBindPoint("t_name");
                }
                else
                {
                    mountHeadTrans = null;
                }
            }
        }

        public void RemoveCurrentMount()
        {
            mountEntity = null;
            mountHeadTrans = null;
        }

        public override void OnDestroy()
        {
            // Unregisters before base cleanup so the scene stops calling LateUpdate on this
            // component.
            MURoot.Scene.RmLateUpdatComponet(this);
            base.OnDestroy();
        }
    }
}
