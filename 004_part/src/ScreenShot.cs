/*
 * Captures the rendered frame for registered callbacks. Each OnRenderImage passes the image
 * through unchanged. While any callback is registered, it also scales a copy into a temporary
 * texture of the requested size, reads that into a new Texture2D, and hands the same texture to
 * every callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
    void mBlit(RenderTexture source, RenderTexture destination, Material mat = null, int pass = -1)
    {
        if (mat == null)
        {
            destination.DiscardContents();
            Graphics.Blit(source, destination);
        }
        else
        {
            destination.DiscardContents();
            Graphics.Blit(source, destination, mat, pass);
        }
    }

    public Dictionary<string, Action<Texture2D>> _delegateList;
    public UnityEngine.Vector2 size;
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination);
        if (this._delegateList.Count == 0)
        {
            return;
        }
        RenderTexture shotRT = RenderTexture.GetTemporary((int)size.x, (int)size.y);
        mBlit(source, shotRT, null, -1);
        RenderTexture oldRT = RenderTexture.active;
        // ReadPixels reads from the active render target, so the temporary texture is made active
        // and the previous target is restored afterwards.
        RenderTexture.active = shotRT;
        Texture2D shotTexture = new Texture2D(shotRT.width, shotRT.height, TextureFormat.ARGB32, false);
        shotTexture.ReadPixels(new Rect(0, 0, shotRT.width, shotRT.height), 0, 0);
        shotTexture.Apply();
        RenderTexture.active = oldRT;
        // Iterating over a copy lets a callback remove its own key without breaking the loop.
        foreach (Action<Texture2D> item in new List<Action<Texture2D>>(this._delegateList.Values))
        {
            item(shotTexture);
        }
        RenderTexture.ReleaseTemporary(shotRT);
    }
}
