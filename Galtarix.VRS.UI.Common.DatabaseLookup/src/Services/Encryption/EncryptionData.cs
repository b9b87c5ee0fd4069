using System.Text;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Encryption
{
    /// <summary>
    /// The bytes of a key, an initialization vector, a plain text or a cipher text. A provider
    /// sets the byte lengths its algorithm accepts.
    /// </summary>
    public class EncryptionData
    {
        public byte[] BytesData { get; set; }

        public int MaxByteLength { get; set; }

        public int MinByteLength { get; set; }

        public int StepByteLength { get; set; }

        public EncryptionData()
        {
        }

        public EncryptionData(byte[] data)
        {
            BytesData = data;
        }

        /// <summary>
        /// The text's UTF-8 bytes: an 8-character IV or a 24-character key gives 8 or 24 bytes.
        /// </summary>
        public EncryptionData(string data)
            : this(Encoding.UTF8.GetBytes(data))
        {
        }

        public static bool IsNullOrEmty(EncryptionData data)
        {
            return data == null || data.BytesData == null || data.BytesData.Length == 0;
        }
    }
}
