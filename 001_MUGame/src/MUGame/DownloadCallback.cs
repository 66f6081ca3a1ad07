namespace MUGame
{
    /// <summary>
    /// The answer to LuaAliyun.DownloadFile / DownOverrideFile: the remote file, the local file and whether it is there.
    /// </summary>
    public delegate void DownloadCallback(string remoteFilePath, string toLocalFilePath, bool success);
}
