using UnityEngine;
using TerrainX;

/// <summary>
/// The scene's hold on the weather. While a story runs (isStay) the story sets the sky and fog
/// itself, so the weather's per-frame update (WeatherDynamic.IsAutoUpdate) is held; the Low tier
/// holds it as well. Releasing the hold gives back the update state found when it was taken.
/// </summary>
public class WeatherManager : MonoBehaviour
{
    private bool mIsStay = false;
    private TerrainXQualityLevel mQuality = TerrainXQualityLevel.High;
    private bool mHeld = false;
    private bool mAutoUpdateBeforeHold = false;

    public bool isStay
    {
        get { return mIsStay; }
        set
        {
            mIsStay = value;
            Apply();
        }
    }

    public void setQuality(TerrainXQualityLevel quality)
    {
        mQuality = quality;
        Apply();
    }

    /// <summary>Turns the weather's per-frame update on, or, while held, on at the release.</summary>
    public void AutoUpdateOn()
    {
        mAutoUpdateBeforeHold = true;
        WeatherDynamic.IsAutoUpdate = !mHeld;
    }

    private void Apply()
    {
        bool hold = mIsStay || mQuality == TerrainXQualityLevel.Low;
        if (hold == mHeld)
        {
            return;
        }
        mHeld = hold;
        if (hold)
        {
            mAutoUpdateBeforeHold = WeatherDynamic.IsAutoUpdate;
            WeatherDynamic.IsAutoUpdate = false;
        }
        else
        {
            WeatherDynamic.IsAutoUpdate = mAutoUpdateBeforeHold;
        }
    }
}
