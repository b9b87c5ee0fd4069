/*
 * Builds a Base64 SHA-1 digest from a fixed salt, the license level and an image's size,
 * resolution and sample layout, so equal inputs always give the same validator string. One hash
 * instance is shared by all callers and guarded by a lock.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Diagnostics.CodeAnalysis;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Storage;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// Validates image license
	/// </summary>
	static internal class LicenseValidation
	{
		static private HashAlgorithm m_CryptoSP = new SHA1CryptoServiceProvider();
		static private object m_Lock = new object();

		[SuppressMessage("Microsoft.Security", "CA5350:MD5CannotBeUsed", Justification = "Used only for checksum - no security implications.")]
		static internal string GetImageValidator(ImageInfo imageInfo, EclipseLicenseLevel eclipseLicenseLevel)
		{
			const string salt = "SALT_PLACEHOLDER";
			StringBuilder sb = new StringBuilder(salt);
			sb.Append(eclipseLicenseLevel.ToString());
			sb.Append(imageInfo.Width.ToString());
			sb.Append(imageInfo.Height.ToString());
			sb.Append(imageInfo.VerticalDPI.ToString());
			sb.Append(imageInfo.HorizontalDPI.ToString());
			sb.Append(imageInfo.BitsPerSample.ToString());
			sb.Append(imageInfo.SamplesPerPixel.ToString());

			byte[] data = new UnicodeEncoding().GetBytes(sb.ToString());
			byte[] hash;

			// HashAlgorithm instances are not thread-safe, so concurrent callers take turns on the
			// shared one here.
			lock (m_Lock)
			{
				hash = m_CryptoSP.ComputeHash(data);
			}

			return Convert.ToBase64String(hash);
		}
	}
}
