/*
 * Declares two enums: AES key sizes of 128, 192 and 256 bits as values 0 to 2, and three hash
 * algorithm choices.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Galtarix.VRS.UI.Common.Tools.Properties;

namespace Galtarix.VRS.UI.Common.Tools
{
	public enum AesKeySizes {
		Aes_128Bits,
		Aes_192Bits,
		Aes_256Bits,
	}

	/// <summary>
	/// Summary description for Cryptography
	/// </summary>
	public enum HashAlgorithmName
	{
		Sha1,
		Md5,
		Hmacsha1
	}
}
