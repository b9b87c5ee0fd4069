/*
 * Builds a Base64 SHA-1 validator from a fixed prefix, the license level's name and the image's
 * size, resolution and sample layout, so equal inputs always give the same string.
 */
using System.Security.Cryptography;
using System.Text;

namespace Galtarix.Eclipse.Toolkit
{
    using Pages;
    using System;

    public static class LicenseValidation
    {
        /// <summary>
        /// One shared hash instance; the lock below stops concurrent callers from using it at the
        /// same time.
        /// </summary>
        private static HashAlgorithm m_CryptoSP = new SHA1CryptoServiceProvider();
        private static object m_Lock = new object();

        public static string GetImageValidator(ImageInfo imageInfo, EclipseLicenseLevel eclipseLicenseLevel)
        {
            // ******** NOTE: THIS FUNCTION MUST NOT BE CHANGED AFTER VALIDATING OBJECTS HAVE BEEN RELEASED TO PRODUCTION.  ********
            StringBuilder hashString = new StringBuilder("9aajnk&m3/k");

            hashString.Append(eclipseLicenseLevel.ToString());
            hashString.Append(imageInfo.Width.ToString());
            hashString.Append(imageInfo.Height.ToString());
            hashString.Append(imageInfo.VerticalDPI.ToString());
            hashString.Append(imageInfo.HorizontalDPI.ToString());
            hashString.Append(imageInfo.BitsPerSample.ToString());
            hashString.Append(imageInfo.SamplesPerPixel.ToString());
            // UnicodeEncoding produces UTF-16 little-endian bytes without a byte-order mark.
            byte[] bytesValue = new UnicodeEncoding().GetBytes(hashString.ToString());
            byte[] hashBytes;
            lock (m_Lock)
            {
                hashBytes = m_CryptoSP.ComputeHash(bytesValue);
            }
            // The 20-byte SHA-1 digest becomes a 28-character Base64 string.
            return Convert.ToBase64String(hashBytes);
        }
    }
}
