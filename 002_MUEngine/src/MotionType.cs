/// <summary>
/// Global playback modes, once, loop, pingpong and oncepingpong, valued 0 to 3.
/// </summary>
public enum MotionType
{
    once,
    loop,
    pingpong,
    oncepingpong
}
