/// <summary>
/// The kind of download LoadingScreen.SetLoadType announces.
/// </summary>
public enum EDownLoadType
{
    None = 0,
    Patch = 1,
}
