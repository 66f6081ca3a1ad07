/*
 * Provides static helpers for the terrain code: a shared load-mode flag, object destruction that
 * works in and out of play mode, frame capture through a ScreenShot component on the object named
 * UICamera, and a material switch for three named shaders.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class TerrainXUtils
{
    static GameObject _uiCam;

    // 非动态加载节点
    public static bool IsNotDynamicLoad = true;

    public static bool IsRelease = false;

    public static bool IsEditorProject = true;

    /// <summary>
    /// Destroy is deferred and only valid while playing, so edit-mode calls use DestroyImmediate,
    /// passing flag as its allow-assets argument.
    /// </summary>
    public static void CustomDestroy(UnityEngine.Object obj, bool flag = false)
    {
        if (Application.isPlaying)
        {
            GameObject.Destroy(obj);
        }
        else
        {
            GameObject.DestroyImmediate(obj, flag);
        }
    }

    private static GameObject UICam
    {
        get
        {
            // Searched again whenever the cached reference is null, which also covers a destroyed
            // camera object.
            if (_uiCam == null)
            {
                _uiCam = GameObject.Find("UICamera");
            }

            return _uiCam;
        }
    }

    public static void ScreenShotWithUI(Action<Texture2D> callback, string key, float rate = 1f)
    {
        if (UICam == null) return;
        ScreenShot shot = UICam.GetComponent<ScreenShot>();
        if (shot == null)
        {
            shot = UICam.AddComponent<ScreenShot>();
        }
        if (shot._delegateList == null)
        {
            shot._delegateList = new Dictionary<string, Action<Texture2D>>();
        }
        // A key that is already registered is ignored, keeping its first callback and the current
        // size.
        if (shot._delegateList.ContainsKey(key)) return;
        shot._delegateList.Add(key, callback);
        // Rates outside (0, 1] fall back to 1; at 1920 by 1080, a rate of 0.5 gives 960 by 540.
        // The size is shared, so the last registration sets it for every callback.
        if (rate > 1)
        {
            rate = 1;
        }
        if (rate <= 0)
        {
            rate = 1;
        }
        Vector2 size = new Vector2(Screen.width * rate, Screen.height * rate);
        shot.size = size;
    }

    public static void ScreenShotWithUIDestroy(string key)
    {
        if (UICam == null) return;
        ScreenShot shot = UICam.GetComponent<ScreenShot>();
        if (shot == null) return;
        if (shot._delegateList == null) return;
        if (!shot._delegateList.ContainsKey(key)) return;
        shot._delegateList.Remove(key);
        // Removing the last callback also destroys the component, which stops the per-frame
        // captures.
        if (shot._delegateList.Count == 0)
        {
            TerrainXUtils.CustomDestroy(shot);
        }
    }

    /// <summary>
    /// For the three listed shaders, flag true sets render queue 3010 and _BlendFactorY to 1, and
    /// false restores a per-shader queue with _BlendFactorY 0; returns whether the shader matched.
    /// </summary>
    public static bool Lurk(Material mat, bool flag)
    {
        if (mat == null) return false;
        if (mat.shader == null) return false;
        if (mat.shader.name == "GOE/PBRHero")
        {
            if (flag)
            {
                mat.renderQueue = 3010;
                mat.SetFloat("_BlendFactorY", 1);
            }
            else
            {
                mat.renderQueue = 2000;
                mat.SetFloat("_BlendFactorY", 0);
            }
            return true;
        }
        else if (mat.shader.name == "GOE/PBRSkin")
        {
            if (flag)
            {
                mat.renderQueue = 3010;
                mat.SetFloat("_BlendFactorY", 1);
            }
            else
            {
                mat.renderQueue = 2060;
                mat.SetFloat("_BlendFactorY", 0);
            }

            return true;
        }
        else if (mat.shader.name == "GOE/PBRHair")
        {
            if (flag)
            {
                mat.renderQueue = 3010;
                mat.SetFloat("_BlendFactorY", 1);
            }
            else
            {
                mat.renderQueue = 2060;
                mat.SetFloat("_BlendFactorY", 0);
            }
            return true;
        }
        return false;
    }

    public static void Lurk(GameObject actor, bool flag)
    {
        if (actor == null) return;
        Renderer[] renders = actor.GetComponentsInChildren<Renderer>();
        if (renders == null) return;
        for (int i = 0; i < renders.Length; i++)
        {
            // sharedMaterial is the renderer's first material asset, so every object using that
            // material changes too.
            Lurk(renders[i].sharedMaterial, flag);
        }
    }
}
