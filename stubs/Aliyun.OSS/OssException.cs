// Stands in for the Aliyun OSS SDK's OssException (Aliyun.OSS): a failed request.
using System;

namespace Aliyun.OSS
{
    public class OssException : Exception
    {
        public OssException(string errorCode, string message) : base(message)
        {
        }
    }
}
