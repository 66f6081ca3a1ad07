namespace MUEngine
{
    /// <summary>
    /// Covers two categories, effects and BGM, each with its own switch and volume.
    /// </summary>
    public interface IMUAudioMgr
    {
        /// <summary>
        /// 音效开关
        /// </summary>
        bool SwitchEffect { get; set; }

        /// <summary>
        /// 音效音量，范围0-1，值越大音量越大
        /// </summary>
        float EffectVolume { get; set; }

        /// <summary>
        /// 音乐开关
        /// </summary>
        bool SwitchBgm { get; set; }

        /// <summary>
        /// 音乐音量，范围0-1，值越大音量越大
        /// </summary>
        float BgmVolume { get; set; }
    }
}
