namespace MUEngine.Implement
{
    /// 查找关键帧的结果
    public enum MUCurveFindIndexResults
    {
        /// <summary>
        /// FailedNoKeyFrame is 0, so a default result reads as failure.
        /// </summary>
        FailedNoKeyFrame,		    // 查找失败，曲线没有关键帧
        BeforeAllKeyFrame,		    // 在所有关键帧之前
        AfterAllKeyFrame,		    // 在所有关键帧之后
        ExactMatchFrame,		    // 正好是某个关键帧
        Between2Frames,		        // 在2个关键帧之间
    };
}
