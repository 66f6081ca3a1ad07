/*
 * Moves files between local disk and Aliyun OSS buckets for Lua callers through two OssClient
 * instances. The main one from Init serves downloads, deletes and UploadFile, and the overseas one
 * from InitOverseas serves only UploadFileOverseas. Every copy goes through Transfer, which works
 * in 64 KB chunks, reports progress after each chunk and registers the local file name in mTasks
 * so that AbortTask or AbortAllTasks can flag it. Outcomes reach the caller as a success flag in
 * the optional callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aliyun.OSS;
using UnityEngine;

namespace MUGame
{
    /// <summary>
    /// Lua's door to the Aliyun OSS buckets: one main client (Init) and one overseas client (InitOverseas).
    /// Transfers run in chunks with progress reports; AbortTask / AbortAllTasks stop a running transfer between
    /// chunks (the file name given is the local file's).
    /// </summary>
    public class LuaAliyun
    {
        /// <summary>
        /// Chunk size for Transfer is 65536 bytes, so a 153600-byte file is copied in three chunks
        /// and reports progress at 65536, 131072 and 153600 bytes.
        /// </summary>
        private const int BUFFER_SIZE = 64 * 1024;

        private static LuaAliyun instance;

        /// <summary>
        /// Maps a bucket name to a base URL; SetBucket fills it, GetBucket reads it, and Upload
        /// uses it to build the address it returns.
        /// </summary>
        private Dictionary<string, string> mBuckets = new Dictionary<string, string>();
        private OssClient mClient;
        private string mBucketName = string.Empty;
        private OssClient mClientOverseas;
        private string mBucketNameOverseas = string.Empty;
        private bool mSupportFolder;
        /// <summary>
        /// Holds an abort flag for each transfer in progress, keyed by local file name. Transfer
        /// adds the entry as false and removes it when done, and the abort methods set it to true.
        /// </summary>
        private Dictionary<string, bool> mTasks = new Dictionary<string, bool>();

        public string BucketName_NoCheck { get; set; }
        public string BucketName_Check { get; set; }

        public static LuaAliyun GetInstance()
        {
            if (instance == null)
            {
                instance = new LuaAliyun();
            }
            return instance;
        }

        public LuaAliyun()
        {
            BucketName_NoCheck = string.Empty;
            BucketName_Check = string.Empty;
        }

        public void SetBucket(string bucketName, string url)
        {
            mBuckets[bucketName] = url;
        }

        public string GetBucket(string bucketName)
        {
            string url;
            if (mBuckets.TryGetValue(bucketName, out url))
            {
                return url;
            }
            // An unknown bucket name gives an empty string, which makes Upload return the bare
            // key.
            return string.Empty;
        }

        public void Init(string bucketName, string url, string accessKeyID, int port)
        {
            mBucketName = bucketName;
            mClient = new OssClient(GetEndpoint(url, port), accessKeyID, string.Empty);
        }

        public void InitOverseas(string bucketName, string url, string accessKeyID, int port, bool supportFolder = false)
        {
            mBucketNameOverseas = bucketName;
            mClientOverseas = new OssClient(GetEndpoint(url, port), accessKeyID, string.Empty);
            mSupportFolder = supportFolder;
        }

        private static string GetEndpoint(string url, int port)
        {
            // A port above zero is appended, so host and 8080 give host:8080; a port of zero or
            // less leaves the URL unchanged.
            return port > 0 ? url + ":" + port : url;
        }

        /// <summary>Downloads even when the local file is there (it is replaced). Returns the local file path.</summary>
        public string DownOverrideFile(string remoteFilePath, string toLocalFilePath, EventHandler<StreamTransferProgressArgs> progressCallback = null, DownloadCallback downloadCallback = null)
        {
            // File.Create in Download truncates any existing file, and a failed download deletes
            // the local file, so a failed override also removes the old copy.
            bool success = Download(remoteFilePath, toLocalFilePath, progressCallback);
            if (downloadCallback != null)
            {
                downloadCallback(remoteFilePath, toLocalFilePath, success);
            }
            // The path is returned whether or not the download succeeded; only the callback's flag
            // tells the two cases apart.
            return toLocalFilePath;
        }

        /// <summary>Downloads unless the local file is already there. Returns the local file path.</summary>
        public string DownloadFile(string remoteFilePath, string toLocalFilePath, EventHandler<StreamTransferProgressArgs> progressCallback = null, DownloadCallback downloadCallback = null)
        {
            // An existing local file counts as success without contacting the server, because ||
            // skips Download.
            bool success = File.Exists(toLocalFilePath) || Download(remoteFilePath, toLocalFilePath, progressCallback);
            if (downloadCallback != null)
            {
                downloadCallback(remoteFilePath, toLocalFilePath, success);
            }
            return toLocalFilePath;
        }

        /// <summary>Uploads through the overseas client; without folder support only the file name is kept. Returns the object's URL.</summary>
        public string UploadFileOverseas(string localFileName, string uploadFileName, bool autoDeleteWhenDone = true, EventHandler<StreamTransferProgressArgs> progressCallback = null, Helper.OnPutObject onPutObject = null, bool flag = false)
        {
            // For example, uploadFileName a/b/c.png gives the key c.png unless folders are
            // supported.
            string key = mSupportFolder ? uploadFileName : Path.GetFileName(uploadFileName);
            return Upload(mClientOverseas, mBucketNameOverseas, localFileName, key, autoDeleteWhenDone, progressCallback, onPutObject);
        }

        /// <summary>Uploads through the main client. Returns the object's URL.</summary>
        public string UploadFile(string localFileName, string uploadFileName, bool autoDeleteWhenDone = true, EventHandler<StreamTransferProgressArgs> progressCallback = null, Helper.OnPutObject onPutObject = null)
        {
            return Upload(mClient, mBucketName, localFileName, uploadFileName, autoDeleteWhenDone, progressCallback, onPutObject);
        }

        public void DeleteFile(string remoteFilePath, Helper.OnDeleteObject onDeleteObject)
        {
            bool success = Delete(remoteFilePath);
            if (onDeleteObject != null)
            {
                onDeleteObject(remoteFilePath, success);
            }
        }

        /// <summary>Deletes each named file under remotePath.</summary>
        public void DeleteFileList(string remotePath, IList<string> remoteFilePathList, Helper.OnDeleteObjects onDeleteObjects)
        {
            // Starts as true so that an empty list reports success; each failure turns it false,
            // but the loop still tries the remaining names.
            bool success = true;
            for (int i = 0; i < remoteFilePathList.Count; i++)
            {
                // Names are joined with no separator, so remotePath needs its own trailing slash:
                // dir/ and a.png give dir/a.png.
                success &= Delete(remotePath + remoteFilePathList[i]);
            }
            if (onDeleteObjects != null)
            {
                onDeleteObjects(remotePath, success);
            }
        }

        public void AbortTask(string originFileName)
        {
            // Only a transfer that is currently in mTasks can be flagged; a name not yet started
            // or already finished is ignored.
            if (mTasks.ContainsKey(originFileName))
            {
                mTasks[originFileName] = true;
            }
        }

        public void AbortAllTasks()
        {
            // The keys are copied first because assigning to a dictionary entry while enumerating
            // its Keys invalidates the enumerator.
            List<string> names = new List<string>(mTasks.Keys);
            for (int i = 0; i < names.Count; i++)
            {
                mTasks[names[i]] = true;
            }
        }

        private bool Delete(string remoteFilePath)
        {
            // Deletion always goes to the main client's bucket; an exception from the call is
            // logged and reported as false.
            if (mClient == null)
            {
                Debug.LogError("LuaAliyun not initialised, cannot delete " + remoteFilePath);
                return false;
            }
            try
            {
                mClient.DeleteObject(mBucketName, remoteFilePath);
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("LuaAliyun delete " + remoteFilePath + " failed: " + e.Message);
                return false;
            }
        }

        private string Upload(OssClient client, string bucketName, string localFileName, string key, bool autoDeleteWhenDone, EventHandler<StreamTransferProgressArgs> progressCallback, Helper.OnPutObject onPutObject)
        {
            bool success = false;
            if (client == null)
            {
                Debug.LogError("LuaAliyun not initialised, cannot upload " + localFileName);
            }
            else if (!File.Exists(localFileName))
            {
                Debug.LogError("LuaAliyun upload: no file " + localFileName);
            }
            else
            {
                // The whole file is first copied into memory through Transfer, so progress reports
                // and aborts cover the disk read, and PutObject then sends the buffered content in
                // one call.
                MemoryStream content = new MemoryStream();
                using (FileStream fs = File.OpenRead(localFileName))
                {
                    success = Transfer(localFileName, fs, content, progressCallback);
                }
                if (success)
                {
                    // Rewinds the buffer, which Transfer left at its end, so that PutObject reads
                    // from the first byte.
                    content.Position = 0;
                    client.PutObject(bucketName, key, content);
                    if (autoDeleteWhenDone)
                    {
                        File.Delete(localFileName);
                    }
                }
            }
            // The callback runs on every path, including an uninitialised client or a missing
            // file, with success false in those cases.
            if (onPutObject != null)
            {
                onPutObject(key, success);
            }
            string url = GetBucket(bucketName);
            // Trailing slashes are trimmed before joining, so the base URL cdn/ and the key a.png
            // give cdn/a.png; the address is built even when the upload did not succeed.
            return string.IsNullOrEmpty(url) ? key : url.TrimEnd('/') + "/" + key;
        }

        private bool Download(string remoteFilePath, string toLocalFilePath, EventHandler<StreamTransferProgressArgs> progressCallback)
        {
            if (mClient == null)
            {
                Debug.LogError("LuaAliyun not initialised, cannot download " + remoteFilePath);
                return false;
            }
            bool success = false;
            try
            {
                using (OssObject obj = mClient.GetObject(mBucketName, remoteFilePath))
                {
                    // Missing parent folders are created; a bare file name has no folder and skips
                    // this step.
                    string folder = Path.GetDirectoryName(toLocalFilePath);
                    if (!string.IsNullOrEmpty(folder))
                    {
                        Directory.CreateDirectory(folder);
                    }
                    using (FileStream fs = File.Create(toLocalFilePath))
                    {
                        success = Transfer(toLocalFilePath, obj.Content, fs, progressCallback);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError("LuaAliyun download " + remoteFilePath + " failed: " + e.Message);
            }
            // Any failure or abort removes the local file, including a file that existed before
            // the call, so no partial download remains.
            if (!success && File.Exists(toLocalFilePath))
            {
                File.Delete(toLocalFilePath);
            }
            return success;
        }

        /// <summary>Copies in chunks, reporting progress; false when the task was aborted.</summary>
        private bool Transfer(string originFileName, Stream from, Stream to, EventHandler<StreamTransferProgressArgs> progressCallback)
        {
            // Registers the transfer before the first chunk and resets any earlier abort flag
            // stored under the same name.
            mTasks[originFileName] = false;
            try
            {
                long total = from.Length;
                long done = 0;
                byte[] buffer = new byte[BUFFER_SIZE];
                int read;
                while ((read = from.Read(buffer, 0, buffer.Length)) > 0)
                {
                    to.Write(buffer, 0, read);
                    done += read;
                    if (progressCallback != null)
                    {
                        progressCallback(this, new StreamTransferProgressArgs(read, done, total));
                    }
                    // The flag is checked after the chunk has been written and reported, so an
                    // abort set in the progress callback of the last chunk still returns false,
                    // even though all bytes were copied.
                    if (mTasks[originFileName])
                    {
                        return false;
                    }
                }
                return true;
            }
            finally
            {
                // Removing the entry in finally clears it on success, abort or exception, so later
                // AbortTask calls for this name do nothing.
                mTasks.Remove(originFileName);
            }
        }
    }
}
