/*
 * Extension method that disposes a stream through an empty using block and ignores null.
 */
using System.IO;

namespace Galtarix.Eclipse.JobsManagement
{
    internal static class StreamExtensions
    {
        public static void CloseStream(this Stream oStream)
        {
            if (oStream == null) return;
            using (oStream)
            { }
            oStream = null;
        }
    }
}
