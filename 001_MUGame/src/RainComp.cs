/*
 * Drives rain in one of two modes chosen by IsEasyRain. In easy-rain mode, child objects under two
 * scene roots are switched on and off. In the other mode, a rain prefab is attached to the main
 * camera and a density value is written on its shared material. OnEnter loads or finds the
 * objects. OnFadeIn, OnUpdate and OnFadeOut then feed a density from RainDensityCurve into
 * UpdateRain or SetRainDensity and write the global _RainSmoothAdd. OnExit resets the global
 * shader values and releases the loaded prefab.
 */
using UnityEngine;
using System.Collections.Generic;
using MUEngine;

public class EnviromentSetting {
}


[CreateAssetMenu(menuName = "天气系统/添加组件/雨")]
public class RainComp : Weather.WeatherComp {
    //雨水和雨滴，是否采用Easy雨接口
    [Tooltip("是否采用粒子面片雨")]
    public bool IsEasyRain;
    /// <summary>
    /// These three are set only in prefab mode, inside the load callback; the hooks check rainMat
    /// or rainTrans for null, so they write nothing to the prefab until it has loaded.
    /// </summary>
    private Transform rainTrans;
    private Material rainMat;
    private Camera cam;

    //Easy雨控制相关
    //父节点，方便显示隐藏
    private GameObject mRainMain;
    private GameObject mRainRoot;
    private GameObject mRainSplashRoot;
    /// <summary>
    /// These are parallel lists: UpdateRain uses each index of mRains to index mRainSplashes as
    /// well, so the splash root needs at least as many children as the rain root.
    /// </summary>
    private List<GameObject> mRains;
    private List<GameObject> mRainSplashes;
 
   
    //PP雨控制相关
    public AnimationCurve RainDensityCurve = new AnimationCurve(new Keyframe(0f, 0.0f), new Keyframe(0.2f, 1f), new Keyframe(0.8f, 1f), new Keyframe(1f, 0f));
    //雨水颜色
    public Color rainColor = new Color(0.3f, 0.3f, 0.3f, 1);


    
    public override void OnEnter(Weather.Machine m) {
        //设置速度
        Shader.SetGlobalFloat("_gSwing", 1.5f);
        Shader.SetGlobalFloat("_gWindSpeed", 1.5f);
        if (IsEasyRain) {
            mRains = new List<GameObject>();
            mRainSplashes = new List<GameObject>();
            // If neither root exists, the EasyRain prefab is loaded first; if both exist, they are
            // used directly; if only one exists, neither branch runs, the lists stay empty and
            // UpdateRain does nothing.
            mRainSplashRoot = GameObject.Find("RainsplashManager");
            mRainRoot = GameObject.Find("RainManager");
            if (mRainRoot == null && mRainSplashRoot == null) {
                MURoot.ResMgr.GetAsset("EasyRain.prefab",
                    (string assetname, Object res) =>
                    {
                        GameObject go = res as GameObject;
                        if (go == null)
                        {
                            mRainMain = null;
                            return;
                        }
                        mRainMain = go;
                        InitEasyRain();
                    },LoadPriority.Map);
            }
            else if (mRainRoot != null && mRainSplashRoot != null) {
                InitEasyRain();
            }
        }
        else {
            GameObject _rainGo = null;

            MURoot.ResMgr.GetAsset("PPRain.prefab",
                   (string assetname, Object res) =>
                   {
                       GameObject go = res as GameObject;
                       if (go == null)
                       {
                           _rainGo = null;
                           return;
                       }
                       _rainGo = go;
                       // The rain mesh sits at the main camera's origin and moves with it;
                       // FixEuler then zeroes its world rotation so it does not tilt with the
                       // camera.
                       cam = Camera.main;
                       rainTrans = _rainGo.transform;
                       rainTrans.parent = cam.transform;
                       rainTrans.localPosition = Vector3.zero;
                       rainMat = _rainGo.GetComponent<MeshRenderer>().sharedMaterial;
                       FixEuler();
                   }, LoadPriority.Map);
        }
    }

    //lerp:渐变值范围[0,1]
    public override void OnFadeIn(float lerp) {
        if (IsEasyRain)
        {
            // The fade-in ends at the curve's value at 0 and the fade-out starts from its value at
            // 1, so the two curve ends are where OnUpdate takes over and hands back; with the
            // default curve both are 0.
            UpdateRain(Mathf.Lerp(0, RainDensityCurve.Evaluate(0f), lerp));
            Shader.SetGlobalFloat("_RainSmoothAdd", Mathf.Lerp(1f, RainDensityCurve.Evaluate(0f) / 2f + 1f, lerp));

        }
        else {
            if (rainMat != null){
                SetRainDensity(Mathf.Lerp(0, RainDensityCurve.Evaluate(0f), lerp));
                rainMat.SetColor("_TexColor", rainColor);
            }

            Shader.SetGlobalFloat("_RainSmoothAdd", Mathf.Lerp(1f, RainDensityCurve.Evaluate(0f) / 2f + 1f, lerp));
            FixEuler();
        }
    }

    public override void OnUpdate(float curTime)
    {
        if (IsEasyRain)
        {
            UpdateRain(RainDensityCurve.Evaluate(curTime));
            // _RainSmoothAdd maps density d to d/2 + 1, so density 0 gives 1, the value OnExit
            // restores, and density 0.6 gives 1.3.
            Shader.SetGlobalFloat("_RainSmoothAdd", RainDensityCurve.Evaluate(curTime) / 2f + 1f);
        }
        else {
            if (rainMat != null){
                SetRainDensity(RainDensityCurve.Evaluate(curTime));
                rainMat.SetColor("_TexColor", rainColor);
            }
            Shader.SetGlobalFloat("_RainSmoothAdd", RainDensityCurve.Evaluate(curTime) / 2f + 1f);
            FixEuler();
        }
    }

    public override void OnFadeOut(float lerp, float endTime) {
        if (IsEasyRain)
        {
            UpdateRain(Mathf.Lerp(RainDensityCurve.Evaluate(1f), 0f, lerp));
            Shader.SetGlobalFloat("_RainSmoothAdd", Mathf.Lerp(RainDensityCurve.Evaluate(1f) / 2f + 1f, 1f, lerp));
        }
        else
        {
            if (rainMat != null)
            {
                SetRainDensity(Mathf.Lerp(RainDensityCurve.Evaluate(1f), 0f, lerp));
                rainMat.SetColor("_TexColor", rainColor);
            }

            Shader.SetGlobalFloat("_RainSmoothAdd", Mathf.Lerp(RainDensityCurve.Evaluate(1f) / 2f + 1f, 1f, lerp));
            FixEuler();
        }
    }

    public override void OnExit()
    {
        //初始为1
        Shader.SetGlobalFloat("_RainSmoothAdd", 1);
        //重置速度
        Shader.SetGlobalFloat("_gSwing", 1f);
        Shader.SetGlobalFloat("_gWindSpeed", 1f);

        if (IsEasyRain)
        {
            if (mRainMain != null){
                // Only the EasyRain asset is released; the root and child references stay as they
                // are and are rebuilt on the next OnEnter.
                MURoot.ResMgr.ReleaseAsset("EasyRain.prefab", mRainMain);
                mRainMain = null;
            }
        }
        else
        {
            SetRainDensity(0f);
            if (rainTrans != null){
                MURoot.ResMgr.ReleaseAsset("PPRain.prefab", rainTrans.gameObject);
                rainMat = null;
                rainTrans  = null;
                cam = null;
            }
        }
    }

    //初始化(包括赋值)EasyRain父节点
    //easyRain情况，赋值父节点并且全部关闭
    void InitEasyRain() {
        mRainSplashRoot = GameObject.Find("RainsplashManager");
        mRainRoot = GameObject.Find("RainManager");
        // Each child is added and deactivated in the same pass; indexing by i relies on the lists
        // starting empty, which holds because OnEnter creates new lists just before.
        for (int i = 0; i < mRainSplashRoot.transform.childCount; i++)
        {
            mRainSplashes.Add(mRainSplashRoot.transform.GetChild(i).gameObject);
            mRainSplashes[i].SetActive(false);
        }
        for (int i = 0; i < mRainRoot.transform.childCount; i++)
        {
            mRains.Add(mRainRoot.transform.GetChild(i).gameObject);
            mRains[i].SetActive(false);
        }
        // The roots are switched on so that from now on visibility is decided per child by
        // UpdateRain.
        mRainRoot.SetActive(true);
        mRainSplashRoot.SetActive(true);
        //开启的时候设置为不活跃，考虑从低开始渐渐全开的情形
        for (int i = 0; i < mRainSplashRoot.transform.childCount; i++)
        {
            mRainSplashes[i].SetActive(false);
        }
        for (int i = 0; i < mRainRoot.transform.childCount; i++)
        {
            mRains[i].SetActive(false);
        }
    }
    //设置雨的密度
    private void SetRainDensity(float _Density)
    {
        if (rainMat != null)
        {
            rainMat.SetFloat("_Density", _Density);
        }
    }

    //easyrain颗粒数量控制
    //0.0 - 1.0 (0-100%)
    public void UpdateRain(float stength)
    {
        for (int i = 0; i < mRains.Count; i++)
        {
            // Child i gets the threshold i/(Count-1) - 0.05 and is shown when the threshold does
            // not exceed stength. With 5 children the thresholds are -0.05, 0.2, 0.45, 0.7 and
            // 0.95, so strength 0.5 shows three children and strength 0 still shows the first.
            // With one child, 0/0f is NaN, the comparison is false, and that child stays shown.
            float c = i / (float)(mRains.Count - 1) - 0.05f;
            if (c > stength)
            {
                mRains[i].SetActive(false);
                mRainSplashes[i].SetActive(false);
            }
            else
            {
                mRains[i].SetActive(true);
                mRainSplashes[i].SetActive(true);
            }
        }
    }
    private void FixEuler()
    {
        if (rainTrans != null)
            rainTrans.eulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Linear interpolation: a=2, b=6, per=0.25 gives 2 + 4 * 0.25 = 3.
    /// </summary>
    private float lerp(float a, float b, float per)
    {
        return a + (b - a) * per;
    }

    




}
