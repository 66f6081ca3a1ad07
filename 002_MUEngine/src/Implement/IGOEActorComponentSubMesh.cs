/*
 * Internal sub-mesh contract of an actor element. OnLoadRes loads resources and then calls back,
 * and IsResReady reports readiness. The Walk methods visit the renderers or material data of a LOD
 * level, passing the caller's value T into each callback.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System;

namespace MUEngine.Implement
{
    interface IGOEActorComponentSubMesh
    {
        bool IsResReady
        {
            get;
        }

        MUActorElement ParentElement
        {
            get;
        }

        void OnLoadRes(Action callback);
        void OnDestroy();
        void WalkRenderers<T>(GOEActorElemLodLevel lod_lvl, Action<Renderer, T> callback, T val);
        void WalkMaterialData<T>(GOEActorElemLodLevel lod_lvl, Action<ActorMeshMaterialData, T> callback, T val);
        void SwitchMaterial(int idx);
        void SetRenderVisible(bool vis);
        void SetShadowMode(ShadowCastingMode cast_mode, bool receive_shadow);
    }
}
