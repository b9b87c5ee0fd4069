/*
 * Lets COM clients build or unpack cabinet files. Each call creates its own compressor or
 * extractor, so no state persists between calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Galtarix.Eclipse.CabLibCom
{
  [ClassInterface(ClassInterfaceType.None)]
    [Guid("2993AE8B-E684-446B-A1C3-519C8F69A0E8")]
    [ComVisible(true)]
    public class Cab : ICab
    {
        public void CompressFolder(string cabFileName, string sourceFolder)
        {
            Galtarix.CabLib.Compress compress = new Galtarix.CabLib.Compress();
            // Passes the source folder before the cab name, which reverses this method's own
            // parameter order; the mask matches every file.
            compress.CompressFolder(sourceFolder, cabFileName, "*.*", 0, 130);
        }

        public void DecompressFolder(string cabFileName, string destinationFolder)
        {
            Galtarix.CabLib.Extract extract = new Galtarix.CabLib.Extract();
            extract.ExtractFile(cabFileName, destinationFolder);
        }
    }
}
