using System.Collections.Generic;
using UnityEngine;
using TerrainX;

/// <summary>
/// Engine features the scene asks for by key (OpenDepthTexture's depth-texture requests), applied
/// to the camera of the LightFaceEffect that owns the manager, or Camera.main when none does.
/// A request stays until the same key withdraws it; the Low tier takes no depth texture.
/// </summary>
public class EngineFeatureMgr
{
    public static TerrainXQualityLevel quality = TerrainXQualityLevel.Low;

    private static EngineFeatureMgr mCurrent = null;
    private static Dictionary<string, DepthTextureMode> mDepthRequests = new Dictionary<string, DepthTextureMode>();

    private LightFaceEffect mLfe;
    public LightFaceEffect lfe
    {
        get { return mLfe; }
        set
        {
            mLfe = value;
            mCurrent = this;
        }
    }

    public static void Set(bool flag, DepthTextureMode type, string key)
    {
        if (flag)
        {
            mDepthRequests[key] = type;
        }
        else
        {
            mDepthRequests.Remove(key);
        }
        Set();
    }

    public static void Set()
    {
        Camera cam = null;
        if (mCurrent != null && mCurrent.mLfe != null)
        {
            cam = mCurrent.mLfe.GetComponent<Camera>();
        }
        if (cam == null)
        {
            cam = Camera.main;
        }
        if (cam == null)
        {
            return;
        }

        DepthTextureMode mode = DepthTextureMode.None;
        if (quality != TerrainXQualityLevel.Low)
        {
            foreach (DepthTextureMode m in mDepthRequests.Values)
            {
                mode |= m;
            }
        }
        cam.depthTextureMode = mode;
    }
}
