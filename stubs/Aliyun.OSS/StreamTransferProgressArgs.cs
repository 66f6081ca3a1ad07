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

        internal long IncrementTransferredBytes { get; private set; }

        internal long TransferredBytes { get; private set; }

        internal long TotalBytes { get; private set; }
    }
}
