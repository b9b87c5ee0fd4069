/*
 * Declares the IUnknown-based COM contract that Cab implements, under a fixed GUID, so its method
 * order and signatures must stay stable.
 */
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.CabLibCom
{
    [Guid("B9181150-7FC6-46D4-9B86-D7C503B87E01")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [ComVisible(true)]
    public interface ICab
    {
        void CompressFolder(string cabFileName, string sourceFolder);
        void DecompressFolder(string cabFileName, string destinationFolder);
    }
}
