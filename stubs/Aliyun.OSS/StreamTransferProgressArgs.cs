// Stands in for the Aliyun OSS SDK's StreamTransferProgressArgs (Aliyun.OSS): progress of an upload or download.
using System;

namespace Aliyun.OSS
{
    public class StreamTransferProgressArgs : EventArgs
    {
        public StreamTransferProgressArgs(long incrementTransferred, long transferred, long total)
        {
            IncrementTransferredBytes = incrementTransferred;
            TransferredBytes = transferred;
            TotalBytes = total;
        }

        public long IncrementTransferredBytes { get; private set; }

        public long TransferredBytes { get; private set; }

        public long TotalBytes { get; private set; }
    }
}
