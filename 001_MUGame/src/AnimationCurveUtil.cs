/*
 * Builds a Unity AnimationCurve that follows one easing function from time 0 to 1.
 * GetAnimationCurve samples Ease at 33 evenly spaced times and gives each key a slope taken from
 * the samples on either side of it. Ease picks a formula by EasingFunctionType and hands the
 * bounce case to Bounce. The Back types leave the 0 to 1 range partway through, so the curve's
 * values can too.
 */
using UnityEngine;

/// <summary>
/// 按缓动函数生成 0~1 的动画曲线
/// </summary>
public static class AnimationCurveUtil
{
    /// <summary>
    /// 32 steps give 33 keys, spaced 1/32 = 0.03125 apart, with keys at both 0 and 1.
    /// </summary>
    private const int SAMPLE_COUNT = 32;
    /// <summary>
    /// Scales the overshoot of the Back formulas: for EaseInBack at t = 0.25, 2.70158 * 0.015625 -
    /// 1.70158 * 0.0625 ≈ -0.064, so the value dips below 0 before it rises.
    /// </summary>
    private const float BACK = 1.70158f;

    /// <summary>
    /// 在 [0,1] 上均匀取样，切线取相邻样本的差分，所以 Evaluate 与缓动函数基本一致
    /// </summary>
    public static AnimationCurve GetAnimationCurve(EasingFunctionType type)
    {
        Keyframe[] keys = new Keyframe[SAMPLE_COUNT + 1];
        float step = 1f / SAMPLE_COUNT;
        for (int i = 0; i <= SAMPLE_COUNT; i++)
        {
            float t = i * step;
            // The window is clamped at the ends, so the first and last keys get a one-sided slope:
            // for EaseInQuad at t = 0, (Ease(1/32) - 0) / (1/32) = 1/32. Inside the range it is
            // centred: at t = 0.5, (0.53125² - 0.46875²) / 0.0625 = 1.0.
            float prev = Ease(type, Mathf.Max(0, t - step));
            float next = Ease(type, Mathf.Min(1, t + step));
            float tangent = (next - prev) / (Mathf.Min(1, t + step) - Mathf.Max(0, t - step));
            // Using the same in and out tangent means the curve has no corner at a key.
            keys[i] = new Keyframe(t, Ease(type, t), tangent, tangent);
        }
        return new AnimationCurve(keys);
    }

    private static float Ease(EasingFunctionType type, float t)
    {
        switch (type)
        {
            case EasingFunctionType.EaseInQuad:
                return t * t;
            case EasingFunctionType.EaseOutQuad:
                return t * (2 - t);
            case EasingFunctionType.EaseInOutQuad:
                return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            case EasingFunctionType.EaseInCubic:
                return t * t * t;
            case EasingFunctionType.EaseOutCubic:
                return 1 - Mathf.Pow(1 - t, 3);
            case EasingFunctionType.EaseInOutCubic:
                return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;
            case EasingFunctionType.EaseInSine:
                return 1 - Mathf.Cos(t * Mathf.PI / 2);
            case EasingFunctionType.EaseOutSine:
                return Mathf.Sin(t * Mathf.PI / 2);
            case EasingFunctionType.EaseInOutSine:
                return -(Mathf.Cos(Mathf.PI * t) - 1) / 2;
            case EasingFunctionType.EaseInExpo:
                // The exact 0 is needed because 2^(10*0 - 10) ≈ 0.00098, not 0.
                return t == 0 ? 0 : Mathf.Pow(2, 10 * t - 10);
            case EasingFunctionType.EaseOutExpo:
                return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
            case EasingFunctionType.EaseInOutExpo:
                if (t == 0 || t == 1)
                {
                    return t;
                }
                return t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, -20 * t + 10)) / 2;
            case EasingFunctionType.EaseInBack:
                return (BACK + 1) * t * t * t - BACK * t * t;
            case EasingFunctionType.EaseOutBack:
                return 1 + (BACK + 1) * Mathf.Pow(t - 1, 3) + BACK * Mathf.Pow(t - 1, 2);
            case EasingFunctionType.EaseInOutBack:
                {
                    float c2 = BACK * 1.525f;
                    return t < 0.5f
                        ? (Mathf.Pow(2 * t, 2) * ((c2 + 1) * 2 * t - c2)) / 2
                        : (Mathf.Pow(2 * t - 2, 2) * ((c2 + 1) * (t * 2 - 2) + c2) + 2) / 2;
                }
            case EasingFunctionType.EaseOutBounce:
                return Bounce(t);
            // Linear reaches this branch too, so its curve returns t unchanged.
            default:
                return t;
        }
    }

    /// <summary>
    /// Four parabolas with breakpoints near 0.364, 0.727 and 0.909. Each later arc is centred in
    /// its span and peaks at 0.75, 0.9375 or 0.984375. The last arc reaches exactly 1 at t = 1:
    /// 7.5625 * (1 - 2.625/2.75)² = 0.015625, and 0.015625 + 0.984375 = 1.
    /// </summary>
    private static float Bounce(float t)
    {
        const float n1 = 7.5625f;
        const float d1 = 2.75f;
        if (t < 1 / d1)
        {
            return n1 * t * t;
        }
        if (t < 2 / d1)
        {
            t -= 1.5f / d1;
            return n1 * t * t + 0.75f;
        }
        if (t < 2.5f / d1)
        {
            t -= 2.25f / d1;
            return n1 * t * t + 0.9375f;
        }
        t -= 2.625f / d1;
        return n1 * t * t + 0.984375f;
    }
}
