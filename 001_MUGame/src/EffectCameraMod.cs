/*
 * Drives full-screen camera filters on a scene object named "EffectCamera". Each filter component
 * is added the first time its effect is requested, then cached by effect type so later requests
 * only re-enable it. A reference count of active effects switches the module's Enable flag and the
 * camera on at the first activation and off at the last. AddEffect and CloseEffect toggle an
 * effect at once. SetEffectParameter also starts a timed interpolation of one filter value, which
 * the nested updater advances each Update and can end by closing the effect. Start must run first:
 * if image effects are unsupported or the camera is missing, AddEffect, CloseEffect and
 * SetEffectParameter return without doing anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utils;
using MUGame;
public class EffectCameraMod : MUGame.MUModule
{
    /// <summary>
    /// Start looks this object up with GameObject.Find, and every filter component is added to it.
    /// </summary>
    const string EffectCameraName = "EffectCamera";
    /// <summary>
    /// The constructor assigns this, so whichever module was constructed last is the one
    /// GetInstance returns.
    /// </summary>
    private static EffectCameraMod _instance = null;
    private Camera m_EffectCamera;
    private GameObject m_cacheGameObj;

    /// <summary>
    /// Number of outstanding activations: ActivationOnce increments it, DisActivationOnce
    /// decrements it and stops at zero.
    /// </summary>
    private int m_CameraEffectCount;

    /// <summary>
    /// Stays false until Start copies it from SystemInfo, so effect requests made before Start
    /// return early.
    /// </summary>
    private bool isSupportsImageEffects;

    /// <summary>
    /// The updater uses EffectType_None to mean no effect should be closed when an interpolation
    /// ends.
    /// </summary>
    public enum EffectType
    {
        EffectType_None,
        EffectType_Blur_Radial_Fast,
        EffectType_HardLight,//特殊效果
        EffectType_Blood,//HP掉血效果
        EffectType_RGBChange,//RGB叠加
        EffectType_Max,
    }

    /// <summary>
    /// Holds one filter component per effect type, created on first request and then reused by
    /// toggling enabled, so this class never adds a second component for the same type.
    /// </summary>
    private Dictionary<EffectType, MonoBehaviour> allMonoBehaviour = new Dictionary<EffectType, MonoBehaviour>();

    /// <summary>
    /// A single shared updater: each SetEffectParameter call replaces whatever interpolation was
    /// running, whatever its effect type.
    /// </summary>
    private EffectUpdateClass updateClass = new EffectUpdateClass();

    public EffectCameraMod()
    {
        _instance = this;
    }

    /// <summary>
    /// When no instance exists, it constructs one, which sets _instance through the constructor,
    /// and registers it with the module manager before returning it.
    /// </summary>
    public static EffectCameraMod GetInstance()
    {
        if (_instance == null)
        {
            Utils.ModuleMgr.Instance.AddModule(new EffectCameraMod());
        }
        return _instance;
    }

    /// <summary>
    /// Even on success this leaves the camera and Enable off; they are turned on only by
    /// ActivationOnce when the first effect is counted.
    /// </summary>
    public override void Start()
    {
        base.Start();
        isSupportsImageEffects = SystemInfo.supportsImageEffects;
        if (!isSupportsImageEffects)
        {
            Enable = false;
            return;
        }

        m_cacheGameObj = GameObject.Find(EffectCameraName);
        if (m_cacheGameObj != null)
        {
            m_EffectCamera = m_cacheGameObj.GetComponent<Camera>();
        }

        if (m_EffectCamera == null)
        {
            Enable = false;
            return;
        }
        m_EffectCamera.enabled = false;

        Enable = false;
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    /// <summary>
    /// Advances the running interpolation, if any; OnUpdate checks isEnd again itself.
    /// </summary>
    public override void Update()
    {
        if (updateClass != null && updateClass.isEnd == false)
        {
            updateClass.OnUpdate();
        }
    }

    /// <summary>
    /// For EffectType_Blood, value must hold at least two numbers (HoleSize, then HoleSmooth), or
    /// indexing throws; the other types ignore value. Every call counts one activation, even when
    /// the effect was already enabled, so each call needs a matching CloseEffect.
    /// </summary>
    public void AddEffect(EffectType effectType, params float[] value)
    {
        if (m_EffectCamera == null || !isSupportsImageEffects)
        {
            return;
        }

        switch (effectType)
        {
            case EffectType.EffectType_Blur_Radial_Fast:
                {
                    MonoBehaviour temp = null;
                    CameraFilterPack_Blur_Radial_Fast blur_fast = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_Blur_Radial_Fast, out temp))
                    {
                        blur_fast = temp as CameraFilterPack_Blur_Radial_Fast;
                        blur_fast.enabled = true;
                    }
                    else
                    {
                        blur_fast = m_cacheGameObj.AddComponent<CameraFilterPack_Blur_Radial_Fast>();
                        allMonoBehaviour[EffectType.EffectType_Blur_Radial_Fast] = blur_fast as MonoBehaviour;
                    }
                }
                break;
            case EffectType.EffectType_HardLight:
                {
                    MonoBehaviour temp = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_HardLight, out temp))
                    {
                        temp.enabled = true;
                    }
                    else
                    {
                        temp = m_cacheGameObj.AddComponent<CameraFilterPack_HardLight>();
                        allMonoBehaviour[EffectType.EffectType_HardLight] = temp;
                    }
                }
                break;
            case EffectType.EffectType_Blood:
                {
                    MonoBehaviour temp = null;
                    CameraFilterPack_Vision_Blood bloodComponet = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_Blood, out temp))
                    {
                        temp.enabled = true;
                        bloodComponet = temp as CameraFilterPack_Vision_Blood;

                    }
                    else
                    {
                        bloodComponet = m_cacheGameObj.AddComponent<CameraFilterPack_Vision_Blood>();
                        allMonoBehaviour[EffectType.EffectType_Blood] = bloodComponet as MonoBehaviour;
                    }
                    // Applied both when the component is first created and when a cached one is
                    // re-enabled.
                    bloodComponet.HoleSize = value[0];
                    bloodComponet.HoleSmooth = value[1];
                }
                break;
            case EffectType.EffectType_RGBChange:
                {
                    MonoBehaviour temp = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_RGBChange, out temp))
                    {
                        temp.enabled = true;
                    }
                    else
                    {
                        temp = m_cacheGameObj.AddComponent<CameraFilterPack_Color_RGB>();
                        allMonoBehaviour[EffectType.EffectType_RGBChange] = temp;
                    }
                }
                break;
        }

        // Reached for every type, including EffectType_None and EffectType_Max, which match no
        // case, so each call raises the count by exactly one.
        ActivationOnce();
    }

    /// <summary>
    /// Disables the cached component for the type if one exists, then releases one activation,
    /// pairing with one AddEffect or one counted SetEffectParameter.
    /// </summary>
    public void CloseEffect(EffectType effectType)
    {
        if (m_EffectCamera == null || !isSupportsImageEffects)
        {
            return;
        }
        switch (effectType)
        {
            case EffectType.EffectType_Blur_Radial_Fast:
                {
                    MonoBehaviour temp = null;
                    CameraFilterPack_Blur_Radial_Fast blur_fast = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_Blur_Radial_Fast, out temp))
                    {
                        blur_fast = temp as CameraFilterPack_Blur_Radial_Fast;
                        blur_fast.enabled = false;
                    }
                }
                break;
            case EffectType.EffectType_HardLight:
                {
                    MonoBehaviour temp = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_HardLight, out temp))
                    {
                        temp.enabled = false;
                    }
                }
                break;
            case EffectType.EffectType_Blood:
                {
                    MonoBehaviour temp = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_Blood, out temp))
                    {
                        temp.enabled = false;
                    }
                }
                break;
            case EffectType.EffectType_RGBChange:
                {
                    MonoBehaviour temp = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_RGBChange, out temp))
                    {
                        temp.enabled = false;
                    }
                }
                break;
        }

        // Runs whether or not a component was cached for the type; the zero floor in
        // DisActivationOnce keeps the count from going negative.
        DisActivationOnce();
    }

    /// <summary>
    /// Makes sure the effect's component exists and is enabled, then interpolates one of its values
    /// linearly from 'from' to 'to' over runTime seconds. For example, runTime 0.5, from 1 and to 0
    /// give 0.5 after 0.25 seconds. With endCloseEffect, the updater calls CloseEffect when the
    /// interpolation finishes.
    /// </summary>
    public void SetEffectParameter(EffectCameraMod.EffectType effectType, float runTime, float from, float to, bool endCloseEffect = false)
    {
        if (m_EffectCamera == null || !isSupportsImageEffects)
        {
            return;
        }
        // Becomes false only when the effect was already enabled, so repeated calls on a running
        // effect do not inflate the activation count.
        bool oneActivation = true;
        switch (effectType)
        {
            case EffectType.EffectType_Blur_Radial_Fast:
                {
                    MonoBehaviour blur_fast_temp = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_Blur_Radial_Fast, out blur_fast_temp))
                    {
                        if (blur_fast_temp.enabled)
                        {
                            oneActivation = false;
                        }
                        else
                        {
                            blur_fast_temp.enabled = true;
                        }
                    }
                    else
                    {
                        CameraFilterPack_Blur_Radial_Fast blur_fast = m_cacheGameObj.AddComponent<CameraFilterPack_Blur_Radial_Fast>();
                        allMonoBehaviour[EffectType.EffectType_Blur_Radial_Fast] = blur_fast;
                        blur_fast_temp = blur_fast;
                    }
                    // The delegate writes Intensity through the captured component and ignores its
                    // behaviour argument.
                    updateClass.SetParameter(delegate (MonoBehaviour behaviour, float value)
                    {
                        CameraFilterPack_Blur_Radial_Fast blur_fast = blur_fast_temp as CameraFilterPack_Blur_Radial_Fast;
                        blur_fast.Intensity = value;
                    }, blur_fast_temp, runTime, from, to);
                    // SetParameter resets the close type to EffectType_None, so SetEndCloseType
                    // has to be called after it, as here.
                    if (endCloseEffect)
                    {
                        updateClass.SetEndCloseType(effectType);
                    }
                }
                break;
            case EffectType.EffectType_HardLight:
                {
                    MonoBehaviour hardLight_temp = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_HardLight, out hardLight_temp))
                    {
                        if (hardLight_temp.enabled)
                        {
                            oneActivation = false;
                        }
                        else
                        {
                            hardLight_temp.enabled = true;
                        }
                    }
                    else
                    {
                        CameraFilterPack_HardLight hardLight = m_cacheGameObj.AddComponent<CameraFilterPack_HardLight>();
                        allMonoBehaviour[EffectType.EffectType_HardLight] = hardLight;
                        hardLight_temp = hardLight;
                    }
                    updateClass.SetParameter(delegate (MonoBehaviour behaviour, float value)
                    {
                        CameraFilterPack_HardLight hardLight = hardLight_temp as CameraFilterPack_HardLight;
                        hardLight.BlendFX = value;
                    }, hardLight_temp, runTime, from, to);
                    if (endCloseEffect)
                    {
                        updateClass.SetEndCloseType(effectType);
                    }
                }
                break;
            case EffectType.EffectType_RGBChange:
                {
                    MonoBehaviour temp = null;
                    if (allMonoBehaviour.TryGetValue(EffectType.EffectType_RGBChange, out temp))
                    {
                        if (temp.enabled)
                        {
                            oneActivation = false;
                        }
                        else
                        {
                            temp.enabled = true;
                        }
                    }
                    else
                    {
                        CameraFilterPack_Color_RGB rgb = m_cacheGameObj.AddComponent<CameraFilterPack_Color_RGB>();
                        allMonoBehaviour[EffectType.EffectType_RGBChange] = rgb;
                        temp = rgb;
                    }
                    // This delegate casts its behaviour argument instead of using a captured
                    // variable; SetParameter passes the same component, so both refer to the same
                    // object.
                    updateClass.SetParameter(delegate (MonoBehaviour behaviour, float value)
                    {
                        CameraFilterPack_Color_RGB rgb = behaviour as CameraFilterPack_Color_RGB;
                        rgb.value = value;
                    }, temp, runTime, from, to);
                    if (endCloseEffect)
                    {
                        updateClass.SetEndCloseType(effectType);
                    }
                }
                break;
        }
        if (oneActivation)
        {
            ActivationOnce();
        }
    }


    /// <summary>
    /// The transition from 0 to 1 enables the module and the camera; later calls only increment.
    /// The method dereferences m_EffectCamera, so it relies on Start having found the camera.
    /// </summary>
    public void ActivationOnce()
    {
        if (m_CameraEffectCount == 0)
        {
            Enable = true;
            m_EffectCamera.enabled = true;
        }
        ++m_CameraEffectCount;
    }

    /// <summary>
    /// Does nothing at zero; the transition from 1 to 0 disables the module and the camera.
    /// </summary>
    public void DisActivationOnce()
    {
        if (m_CameraEffectCount == 0)
        {
            return;
        }
        --m_CameraEffectCount;
        if (m_CameraEffectCount == 0)
        {
            Enable = false;
            m_EffectCamera.enabled = false;
        }
    }

    /// <summary>
    /// Linear interpolation of one float, pushed through a callback into one component each frame
    /// until the duration has elapsed.
    /// </summary>
    public class EffectUpdateClass
    {
        /// <summary>
        /// Seconds elapsed since SetParameter; totalTime is the duration.
        /// </summary>
        public float runTime;
        public float totalTime;
        public float fromValue;
        public float toValue;
        public MonoBehaviour behaviour;
        private System.Action<MonoBehaviour, float> UpdateAction;
        private EffectType EndCloseType;
        /// <summary>
        /// Starts true, so OnUpdate does nothing until SetParameter has been called.
        /// </summary>
        public bool isEnd = true;

        public EffectUpdateClass()
        {

        }

        public void OnUpdate()
        {
            if (isEnd)
            {
                return;
            }

            runTime += Time.deltaTime;

            // Example: with totalTime 2 and runTime 0.5, t is 0.25, so an interpolation from 0 to
            // 4 yields 1.
            float t = Mathf.Clamp01(runTime / totalTime);

            var curValue = fromValue * (1f - t) + toValue * t;
            UpdateAction.SafeInvoke(behaviour, curValue);

            // The check is strictly greater, so the final frame has t clamped to 1 and applies
            // exactly toValue before ending.
            if (runTime > totalTime)
            {
                isEnd = true;
                if (EndCloseType != EffectType.EffectType_None)
                {
                    // Goes through the singleton, which disables the component and releases one
                    // activation.
                    GetInstance().CloseEffect(EndCloseType);
                }
            }
        }

        public void SetParameter(System.Action<MonoBehaviour, float> _UpdateAction, MonoBehaviour _behaviour, float totalTime, float fromValue, float toValue)
        {
            UpdateAction = _UpdateAction;
            behaviour = _behaviour;
            this.totalTime = totalTime;
            this.fromValue = fromValue;
            this.toValue = toValue;
            runTime = 0;
            isEnd = false;
            EndCloseType = EffectType.EffectType_None;
            // Writes 0 immediately rather than fromValue, so the value stays 0 until the first
            // OnUpdate.
            _UpdateAction(behaviour, 0);
        }

        /// <summary>
        /// SetParameter resets this value, so it only takes effect when called afterwards.
        /// </summary>
        public void SetEndCloseType(EffectType type)
        {
            EndCloseType = type;
        }
    }
}
