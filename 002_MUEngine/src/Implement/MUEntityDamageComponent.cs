/*
 * Keeps a damage UI widget over an entity's head in screen space. AddDamageUI captures the canvas
 * scale factor and, if the scene has no damage size yet, the panel's half-size. CalcPos then
 * projects the head point through the current camera into panel coordinates centred on the panel's
 * middle. The widget moves only if the camera is enabled this frame, the entity is rendered, the
 * point is in view horizontally and in front, and either the new or the current position lies
 * within the panel.
 */
using System;
using MUCore;
using MUEngine.Implement;
using UnityEngine;
using UnityEngine.UI;

namespace MUEngine.Implement
{
	using Action=Action;

    internal class MUEntityDamageComponent : MUEntityComponent
    {
        private float uiScaleFactor = 1;
        private Vector3 entityPos = Vector3.zero;
        private Transform headTrans = null;

        public void AddDamageUI(IGameUIComponent comp, IGamePanel parent)
        {
            // Read only while still at the default 1, so the first panel's scale factor is kept.
            if (uiScaleFactor == 1)
            {
                uiScaleFactor = parent.Canvas.scaleFactor;
            }

            if (!MURoot.Scene.UIDamageSet)
            {
                MURoot.Scene.SetDamageScreenSize(parent.Transform.rect.width * 0.5f, parent.Transform.rect.height * 0.5f);
            }
            CalcPos(comp, parent);
        }

        private void CalcPos(IGameUIComponent comp, IGamePanel parent)
        {
            if (!MURoot.Scene.CameraEnableCurFrame)
            {
                return;
            }
            if (comp == null || parent == null)
            {
                return;
            }

            if (!Entity.ResultRenderVisible)
            {
                return;
            }

            entityPos = Entity.Position;
            headTrans = Entity.GetBindPoint("t_head");
            if (headTrans != null)
            {
                // Example: a head 1.5 above the origin lifts the anchor by 1.3; a head 0.5 above
                // lifts it by a fixed 0.8; a missing head, or one at or below the origin, leaves
                // it at the feet.
                float temph = headTrans.position.y - entityPos.y;
                if (temph > 0.8f)
                {
                    entityPos.y += (temph - 0.2f);
                }
                else if (temph > 0)
                {
                    entityPos.y += 0.8f;
                }
            }
            var vtpos = MURoot.Scene.CameraCurFrame.WorldToViewportPoint(entityPos);
            // Points left or right of the view or behind the camera are skipped; points above or
            // below the view are still placed.
            if (vtpos.x < 0 || vtpos.x > 1 || vtpos.z < 0)
            {
                return;
            }

            vtpos = MURoot.Scene.CameraCurFrame.WorldToScreenPoint(entityPos);

            vtpos.z = 0;
            // Pixels become canvas units; subtracting the half-sizes moves the origin to the panel
            // centre, and half the component height lifts the widget above the point.
            entityPos = vtpos / uiScaleFactor;

            entityPos.x -= MURoot.Scene.UIDamageScreenWidth;
            entityPos.y -= (MURoot.Scene.UIDamageScreenHeight - comp.Height * 0.5f) ;

            if (comp != null && comp.Widget != null)
            {
                // The widget moves if either spot is on the panel, so it can leave once but stays
                // put while both are off it.
                bool isNew = (Math.Abs(entityPos.x) <= MURoot.Scene.UIDamageScreenWidth && Math.Abs(entityPos.y) <= MURoot.Scene.UIDamageScreenHeight);
                bool isOld = Math.Abs(comp.Widget.anchoredPosition3D.x) <= MURoot.Scene.UIDamageScreenWidth && Math.Abs(comp.Widget.anchoredPosition3D.y) <= MURoot.Scene.UIDamageScreenHeight;

                if (isNew || isOld)
                {
                    comp.Widget.anchoredPosition3D = entityPos;
                }
            }
        }
    }
}
