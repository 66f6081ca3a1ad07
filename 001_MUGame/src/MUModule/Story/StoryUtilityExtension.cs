/*
 * Builds a screen-space-camera canvas that scales with screen size against a 960x640 reference.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using StoryLogic;
using Module.Log;
using MUEngine;
using TerrainX;
namespace MUModule.Story
{
    public static class StoryUtilityExtension
    {

        public static GameObject CreateDefaultCanvas()
        {
            var canvasGo = new GameObject("Canvas");
            var can = canvasGo.AddComponent<Canvas>();
            can.renderMode = RenderMode.ScreenSpaceCamera;
            var canScaler = canvasGo.AddComponent<CanvasScaler>();
            canScaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            canScaler.referenceResolution = new Vector2(960f, 640f);
            // Expand scales so the whole 960x640 area always fits. The canvas grows on the axis
            // where the screen's aspect ratio is wider or taller than the reference.
            canScaler.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
            return canvasGo;
        }


    }
}
