using System;

namespace Galtarix.Eclipse.JobsManagement
{
    public class CacheItemInfo : IDisposable
    {
        private byte[] _buffer = null;
        private bool _disposed = false;

        public byte[] Buffer
        {
            get
            {
                // Reads count as access too, so eviction by LastAccessedDataTime spares blocks
                // that are still being read.
                LastAccessedDataTime = System.DateTime.Now;
                return _buffer;
            }
            set
            {
                LastAccessedDataTime = System.DateTime.Now;
                _buffer = value;
            }
        }
        public DateTime LastAccessedDataTime { get; set; }

        /// <summary>
        /// On the finalizer path the item is only marked disposed, and the buffer is left to the
        /// collector.
        /// </summary>
        ~CacheItemInfo()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Calls after the first do nothing.
            if (!_disposed)
            {
                if (disposing)
                {
                    // This one function called by both cache class and finalize.
                    // For cache class, set null to release memory
                    // For finalize, this is not needed, use suppressfinallize
                    Buffer = null;
                    System.GC.SuppressFinalize(this);
                }

                _disposed = true;
            }
        }
    }
}
