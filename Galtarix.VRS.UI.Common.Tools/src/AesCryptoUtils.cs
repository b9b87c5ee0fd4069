using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Galtarix.VRS.UI.Common.Tools
{
	/// <summary>
	/// Encrypts the credentials that settings files keep (user names, passwords, connection
	/// strings) with AES under the application's key, so they are not stored as plain text.
	/// The text is Base64 of a random IV followed by the cipher text; an empty text stays empty.
	/// </summary>
	public static class AesCryptoUtils
	{
		private const string PassPhrase = "Galtarix.VRS.UI.Common.Tools.AesCryptoUtils";
		private static readonly byte[] Salt = Encoding.UTF8.GetBytes("Galtarix.Salt");
		private const int Iterations = 1000;
		private const AesKeySizes KeySize = AesKeySizes.Aes_256Bits;

		public static string EncryptText(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			using (Aes aes = CreateAes())
			{
				aes.GenerateIV();
				using (MemoryStream output = new MemoryStream())
				{
					output.Write(aes.IV, 0, aes.IV.Length);
					using (CryptoStream crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
					{
						byte[] plain = Encoding.UTF8.GetBytes(text);
						crypto.Write(plain, 0, plain.Length);
					}
					return Convert.ToBase64String(output.ToArray());
				}
			}
		}

		/// <summary>
		/// Throws FormatException or CryptographicException for a text EncryptText did not make.
		/// </summary>
		public static string DecryptText(string text)
		{
			if (string.IsNullOrEmpty(text))
				return text;
			byte[] data = Convert.FromBase64String(text);
			using (Aes aes = CreateAes())
			{
				byte[] iv = new byte[aes.BlockSize / 8];
				if (data.Length <= iv.Length)
					throw new CryptographicException();
				Array.Copy(data, iv, iv.Length);
				aes.IV = iv;
				using (MemoryStream input = new MemoryStream(data, iv.Length, data.Length - iv.Length))
				using (CryptoStream crypto = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
				using (StreamReader reader = new StreamReader(crypto, Encoding.UTF8))
				{
					return reader.ReadToEnd();
				}
			}
		}

		private static Aes CreateAes()
		{
			Aes aes = Aes.Create();
			// AesKeySizes holds 0, 1 and 2 for 128, 192 and 256 bits.
			aes.KeySize = 128 + 64 * (int)KeySize;
			using (Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(PassPhrase, Salt, Iterations))
			{
				aes.Key = key.GetBytes(aes.KeySize / 8);
			}
			return aes;
		}
	}
}
