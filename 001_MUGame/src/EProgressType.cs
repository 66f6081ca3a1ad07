/// <summary>
/// The kind of step ResMgr reports progress for; LoadingScreen picks its tip text by it.
/// </summary>
public enum EProgressType
{
    Download = 0,
    Download0 = 1,
    Download1 = 2,
    DoPatch = 3,
}
