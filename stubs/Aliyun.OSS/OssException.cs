// Stands in for the Aliyun OSS SDK's OssException (Aliyun.OSS): a failed request and its error code.
using System;

namespace Aliyun.OSS
{
    public class OssException : Exception
    {
        public OssException(string errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; private set; }
    }
}
