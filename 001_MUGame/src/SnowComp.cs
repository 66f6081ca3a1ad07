/*
 * Shows snow by loading a snow prefab, attaching it to the main camera and driving a density value
 * on its shared material from snowIntensityCurve. Alongside it, global shader values control
 * accumulated snow. The SNOW_WEATHER keyword is enabled once the prefab loads. _SnowDitchVal ramps
 * between 0 and SnowDitchVal, and _SnowCurve between 0 and 1, across the fade-in and fade-out.
 * OnExit disables the keyword and zeroes both.
 */
using UnityEngine;
using MUEngine;

[CreateAssetMenu(menuName = "天气系统/添加组件/雪")]
public class SnowComp : Weather.WeatherComp
{
    /// <summary>
    /// These are set in the load callback; until then the density writes are skipped, though the
    /// global shader values are still written.
    /// </summary>
    private Transform snowTrans;
    private Material snowMat;
    private Camera cam;

    [Tooltip("曲线左端和右端值应大于0.05,以确保先降雪后积雪")]
    public AnimationCurve snowIntensityCurve = new
        AnimationCurve(new Keyframe(0f, 0.05f), new Keyframe(0.2f, 1f), new Keyframe(0.8f, 1f), 
        new Keyframe(1f, 0.05f));
    public Color snowColor = Color.white;

    [Range(0, 1)]
    public float SnowDitchVal = 1f;

    public override void OnEnter(Weather.Machine m) {
        GameObject _snowGo = null;
        // The keyword is enabled only inside the callback, so if the asset fails to load, the
        // early return leaves it off, while the fade hooks keep writing the global values.
        MURoot.ResMgr.GetAsset("PPSnow.prefab",
                   (string assetname, Object res) =>
                   {
                       GameObject go = res as GameObject;
                       if (go == null)
                       {
                           _snowGo = null;
                           return;
                       }
                       _snowGo = go;
                       cam = Camera.main;
                       snowTrans = _snowGo.transform;
                       snowTrans.parent =cam.transform;
                       snowTrans.localPosition = Vector3.zero;
                       snowMat = _snowGo.GetComponent<MeshRenderer>().sharedMaterial;
                       FixEuler();
                       //启动降雪变灰特效
                       Shader.EnableKeyword("SNOW_WEATHER");
                       //初始设置为0
                       Shader.SetGlobalFloat("_SnowDitchVal", 0);
                       Shader.SetGlobalFloat("_SnowCurve", 0);
                   }, LoadPriority.Map);
        
        

    }

    public override void OnFadeIn(float lerp) {
        if (snowMat != null)
        {
            // With the default curve the fade-in ends at density 0.05, the curve's value at 0,
            // which is the value OnUpdate starts from.
            SetSnowDensity(Mathf.Lerp(0, snowIntensityCurve.Evaluate(0f), lerp));
            snowMat.SetColor("_TexColor", snowColor);
        }

        //设置颜色
        Shader.SetGlobalColor("_SnowColor", snowColor);
        //实现积雪
        Shader.SetGlobalFloat("_SnowDitchVal", Mathf.Lerp(0, SnowDitchVal, lerp));
        //实现让雪慢慢下降
        Shader.SetGlobalFloat("_SnowCurve", Mathf.Lerp(0, 1, lerp));

        FixEuler();
    }

    public override void OnUpdate(float curTime)
    {
        if (snowMat != null)
        {
            SetSnowDensity(snowIntensityCurve.Evaluate(curTime));
            snowMat.SetColor("_TexColor", snowColor);
        }

        //设置颜色
        Shader.SetGlobalColor("_SnowColor", snowColor);
        //实现积雪
        Shader.SetGlobalFloat("_SnowDitchVal", SnowDitchVal);
        //实现让雪慢慢下降
        Shader.SetGlobalFloat("_SnowCurve", 1);

        FixEuler();
    }

    /// <summary>
    /// Mirrors the fade-in: with SnowDitchVal 0.8 and lerp 0.5, _SnowDitchVal is 0.4 and _SnowCurve
    /// is 0.5.
    /// </summary>
    public override void OnFadeOut(float lerp, float endTime) {
        if (snowMat != null)
        {
            SetSnowDensity(Mathf.Lerp(snowIntensityCurve.Evaluate(1f), 0f, lerp));
            snowMat.SetColor("_TexColor", snowColor);
        }
        //设置颜色
        Shader.SetGlobalColor("_SnowColor", snowColor);
        //实现积雪
        Shader.SetGlobalFloat("_SnowDitchVal", Mathf.Lerp(SnowDitchVal, 0, lerp));
        //实现让雪慢慢下降
        Shader.SetGlobalFloat("_SnowCurve", Mathf.Lerp(1, 0, lerp));
        FixEuler();
    }

    public override void OnExit()
    {
        // Density is zeroed on the shared material before the references are cleared.
        SetSnowDensity(0f);
        if (snowTrans != null)
        {
            MURoot.ResMgr.ReleaseAsset("PPSnow.prefab", snowTrans.gameObject);
            snowMat = null;
            snowTrans = null;
            cam = null;
        }


        //关闭雪降完的特效
        Shader.DisableKeyword("SNOW_WEATHER");
        //初始设置为0
        Shader.SetGlobalFloat("_SnowDitchVal", 0);
        Shader.SetGlobalFloat("_SnowCurve", 0);
    }

    //功能：
    //设置雪的密度
    //参数:
    //_Density:雪的密度
    private void SetSnowDensity(float _Density)
    {
        if (snowMat != null)
        {
            snowMat.SetFloat("_Density", _Density);
        }
    }




    /// <summary>
    /// Cancels the rotation the snow mesh inherits from its camera parent by zeroing its world
    /// angles on every call.
    /// </summary>
    private void FixEuler()
    {
        if(snowTrans!=null)
        snowTrans.eulerAngles = Vector3.zero;
    }
}
