/*
 * Returns a file's size in bytes, or 0 when the name is null or empty, the file is missing, or
 * reading its length throws. The two ref flags let the caller tell these cases apart.
 */
using System;
using System.IO;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    internal class Utilities
    {
        public static long GetFileSize(string strFileName, ref bool bExist, ref bool readable)
        {
            long lFileSize = 0;

            // Both flags are reset first, so callers never see values left over from an earlier
            // call.
            bExist = false;
            readable = false;

            if (!string.IsNullOrEmpty(strFileName) && System.IO.File.Exists(strFileName))
            {
                bExist = true;

                try
                {
                    System.IO.FileInfo oFileInfo = new FileInfo(strFileName);
                    lFileSize = oFileInfo.Length;
                    readable = true;
                }
                catch (Exception)
                {
                }
            }
            return lFileSize;
        }
    }
}
