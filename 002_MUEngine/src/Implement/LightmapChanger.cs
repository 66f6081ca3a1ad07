using UnityEngine;

/// <summary>
/// Blends the scene between two lightmap sets: while changing, the global "_LightmapBlend"
/// moves from one value to another over one second.
/// </summary>
public class LightmapChanger : MonoBehaviour
{
    private bool mChanging = false;
    private float mFrom = 0f;
    private float mTo = 1f;
    private float mTime = 0f;

    public void SetBeginChange(bool begin, float from, float to)
    {
        mChanging = begin;
        mFrom = from;
        mTo = to;
        mTime = 0f;
        Shader.SetGlobalFloat("_LightmapBlend", begin ? from : to);
    }

    private void Update()
    {
        if (!mChanging)
        {
            return;
        }
        mTime += Time.deltaTime;
        float t = Mathf.Clamp01(mTime);
        Shader.SetGlobalFloat("_LightmapBlend", Mathf.Lerp(mFrom, mTo, t));
        if (t >= 1f)
        {
            mChanging = false;
        }
    }
}
