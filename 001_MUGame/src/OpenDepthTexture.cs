/*
 * While enabled, requests the chosen depth texture mode through EngineFeatureMgr.Set under key,
 * and releases it when disabled.
 */
using UnityEngine;

/// <summary>
/// 设置相机产生深度信息
/// </summary>
public class OpenDepthTexture : MonoBehaviour
{
    public string key = "identification 同场景中不允许同名";
    public DepthTextureMode type;

    private LightFaceEffect lfe;

    public OpenDepthTexture()
    {
    }

    void OnEnable()
    {
        Set(true);
    }

    void OnDisable()
    {
        Set(false);
    }

    void Set(bool flag)
    {
        EngineFeatureMgr.Set(flag, type, key);
    }
}
