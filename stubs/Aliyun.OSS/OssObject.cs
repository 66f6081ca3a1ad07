// Stands in for the Aliyun OSS SDK's OssObject (Aliyun.OSS): a stored object's content stream.
using System;
using System.IO;

namespace Aliyun.OSS
{
    public class OssObject : IDisposable
    {
        public OssObject(string key, Stream content)
        {
            Content = content;
        }

        public Stream Content { get; private set; }

        public void Dispose()
        {
            Content.Dispose();
        }
    }
}
