/*
 * Animates a Slider toward TargetValue at SliderSpeedPerSecond. Rising and falling can each be
 * animated or made instant, and by default rises animate while falls are instant. The moving value
 * is kept in mCurrValue and only copied onto the slider. onTweenDone fires once when the value
 * reaches the target, and SetValueDirectly jumps there and fires it at once. ExecuteInEditMode
 * makes Update run in the editor as well.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent (typeof (Slider))]
[ExecuteInEditMode]
public class UISliderController : MonoBehaviour
{

    public bool ControlDecrease;
    public bool ControlIncrease = true;
    public float SliderSpeedPerSecond = 0.2f;
    public Action onTweenDone;
    /// <summary>
    /// Both TargetValue and SetValueDirectly clamp the target to 0..1.
    /// </summary>
    private float mTargetValue;
    private Slider mSlider;
    private float mCurrValue;

    // Use this for initialization
    void Start()
    {
        mSlider = GetComponent<Slider>();
    }

    public float TargetValue
    {
        get
        {
            return this.mTargetValue;
        }
        set
        {
            this.mTargetValue = Mathf.Clamp01(value);
        }
    }

    public float CurrValue
    {
        get
        {
            return mCurrValue;
        }
    }

    /// <summary>
    /// Resets only the internal value, not the slider. The next Update therefore animates from 0
    /// and overwrites whatever the slider showed.
    /// </summary>
    public void ClearCurrValue()
    {
        mCurrValue = 0;
    }

    public void SetValueDirectly(float val)
    {
        // Fetches the Slider itself, so this works even if Start has not run. It fires onTweenDone
        // even when the value is unchanged.
        if (mSlider == null)
        {
            mSlider = GetComponent<Slider>();
        }

        mTargetValue = Mathf.Clamp01(val);
        mCurrValue = mTargetValue;
        mSlider.value = mCurrValue;
        TweenDone();
    }

    // Update is called once per frame
    void Update()
    {
        // A gap below 0.00005 counts as arrived, so onTweenDone is not repeated every frame.
        if (Mathf.Abs(mCurrValue - mTargetValue) < 0.00005f)
            return;
        var dt = Time.deltaTime;
        if (mCurrValue < mTargetValue)
        {
            if (ControlIncrease)
            {
                // Example: speed 0.2 from 0.3 to 0.8 takes 2.5 s. The last step is clamped onto
                // the target.
                mCurrValue = mCurrValue + SliderSpeedPerSecond * dt;
                if (mCurrValue >= mTargetValue)
                {
                    mCurrValue = mTargetValue;
                    mSlider.value = mCurrValue;
                    TweenDone();
                }
                else
                {
                    mSlider.value = mCurrValue;
                }
            }
            else
            {
                // With animation off for this direction, the value jumps to the target in one
                // frame.
                mCurrValue = mTargetValue;
                mSlider.value = mCurrValue;

                TweenDone();
            }
        }
        else if (mCurrValue > mTargetValue)
        {
            if (ControlDecrease)
            {
                mCurrValue = mCurrValue - SliderSpeedPerSecond * dt;
                if (mCurrValue <= mTargetValue)
                {
                    mCurrValue = mTargetValue;
                    mSlider.value = mCurrValue;
                    TweenDone();
                }
                else
                {
                    mSlider.value = mCurrValue;
                }
            }
            else
            {
                mCurrValue = mTargetValue;
                mSlider.value = mCurrValue;

                TweenDone();
            }
        }
    }

    void TweenDone()
    {
        if (onTweenDone != null)
        {
            onTweenDone();
        }
    }
}
