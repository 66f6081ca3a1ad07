/*
 * Disposable post effect with an on/off switch and a material. Initialize and Update both receive
 * the global LightFaceEffect, and UpdateMaterialParameter works on that material.
 */
using System;
using UnityEngine;

namespace MUEngine
{
    public interface IMUPostEffect : IDisposable
    {
        bool Enabled
        {
            get;
            set;
        }

        void Initialize(global::LightFaceEffect lfe);
        Material EffectMaterial
        {
            get;
        }
        void UpdateMaterialParameter();
        void Update(global::LightFaceEffect lfe);
    }
}
