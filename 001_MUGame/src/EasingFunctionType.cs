/// <summary>
/// 缓动函数类型（AnimationCurveUtil.GetAnimationCurve）
/// </summary>
public enum EasingFunctionType
{
    /// <summary>
    /// Linear has no case of its own in Ease, so it takes the default branch and returns time
    /// unchanged.
    /// </summary>
    Linear,
    EaseInQuad,
    EaseOutQuad,
    EaseInOutQuad,
    EaseInCubic,
    EaseOutCubic,
    EaseInOutCubic,
    EaseInSine,
    EaseOutSine,
    EaseInOutSine,
    EaseInExpo,
    EaseOutExpo,
    EaseInOutExpo,
    EaseInBack,
    EaseOutBack,
    EaseInOutBack,
    EaseOutBounce,
}
