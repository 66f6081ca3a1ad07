// Stands in for the Aliyun OSS Unity helper's callback types (Aliyun.OSS.Helper): the answers to a put, a delete
// and a list delete, each with the remote name and whether it succeeded.
namespace Aliyun.OSS
{
    public static class Helper
    {
        public delegate void OnPutObject(string uploadFileName, bool success);

        public delegate void OnDeleteObject(string remoteFilePath, bool success);

        public delegate void OnDeleteObjects(string remotePath, bool success);
    }
}
