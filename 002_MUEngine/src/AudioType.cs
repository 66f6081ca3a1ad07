namespace MUEngine
{
    /// <summary>
    /// 音频类型
    /// </summary>
    public enum AudioType
    {
        /// <summary>
        /// 音效
        /// </summary>
        AUDIO_TYPE_EFFECT = 10,
        Ten = AUDIO_TYPE_EFFECT,

        /// <summary>
        /// BGM
        /// </summary>
        AUDIO_TYPE_BGM = 20,

        /// <summary>
        /// 配音
        /// </summary>
        AUDIO_TYPE_DUB = 30,

        /// <summary>
        /// UI音效
        /// </summary>
        AUDIO_TYPE_EFFECT_UI = 40,

        /// <summary>
        /// 角色音效
        /// </summary>
        AUDIO_TYPE_EFFECT_ACT = 50,

        /// <summary>
        /// 未指定类型（Lua 未传类型时的默认值）
        /// </summary>
        AudioType_Max
    };
}
