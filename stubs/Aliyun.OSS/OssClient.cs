// Stands in for the Aliyun OSS SDK's OssClient (Aliyun.OSS): no cloud. Objects are files kept in a local folder,
// <Application.persistentDataPath>/AliyunOSS/<bucket>/<key>; the endpoint and keys are not used.
using System.IO;
using UnityEngine;

namespace Aliyun.OSS
{
    public class OssClient
    {
        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
        }

        public static string LocalFolder
        {
            get { return Path.Combine(Application.persistentDataPath, "AliyunOSS"); }
        }

        private static string ObjectPath(string bucketName, string key)
        {
            return Path.Combine(LocalFolder, bucketName, key);
        }

        /// <summary>Stores the stream's content as the object (replacing one of the same key).</summary>
        public void PutObject(string bucketName, string key, Stream content)
        {
            string path = ObjectPath(bucketName, key);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream fs = File.Create(path))
            {
                content.CopyTo(fs);
            }
        }

        /// <summary>The object; an OssException when there is none.</summary>
        public OssObject GetObject(string bucketName, string key)
        {
            string path = ObjectPath(bucketName, key);
            if (!File.Exists(path))
            {
                throw new OssException("NoSuchKey", "The specified key does not exist: " + key);
            }
            return new OssObject(key, File.OpenRead(path));
        }

        /// <summary>Removes the object; removing one that is not there is not an error.</summary>
        public void DeleteObject(string bucketName, string key)
        {
            string path = ObjectPath(bucketName, key);
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }
    }
}
