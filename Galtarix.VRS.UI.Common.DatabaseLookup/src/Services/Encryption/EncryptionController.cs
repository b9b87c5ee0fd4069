using System.Text;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Encryption
{
    /// <summary>
    /// Encrypts and decrypts texts (the stored connection password) with a symmetric provider;
    /// the cipher text is kept as a base 64 string.
    /// </summary>
    public class EncryptionController
    {
        private SymmetricEncryptionProvider _provider;

        public void CreateSymmetricProvider(SymmetricEncryptionAlgorithm algorithm, string key)
        {
            // TripleDES is the only algorithm.
            _provider = new TripleDESEncryptionProvider(new EncryptionData(key));
        }

        public string Encrypt(string text)
        {
            EncryptionData data = new EncryptionData(DataHelper.ParseFromStringToBytes(text, Encoding.UTF8));
            return DataHelper.ParseFromBytesToBase64String(_provider.Encrypt(data).BytesData);
        }

        /// <summary>
        /// The decrypted buffer is zero-filled past the text, which ends the text.
        /// </summary>
        public string Decrypt(string cipherText)
        {
            EncryptionData data = new EncryptionData(DataHelper.ParseFromBase64StringToBytes(cipherText));
            return DataHelper.ParseFromBytesToString(_provider.Decrypt(data).BytesData, Encoding.UTF8);
        }
    }
}
