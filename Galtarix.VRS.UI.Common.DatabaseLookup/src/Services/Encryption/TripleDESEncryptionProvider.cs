/*
 * Encrypts and decrypts byte data with the framework's TripleDES implementation, using one
 * algorithm object per instance. Setting Key or IV also records the legal byte lengths on the
 * EncryptionData, taken from the algorithm's key sizes and block size. Before each operation,
 * ValidateInformation copies the stored key and IV into the algorithm. It generates random ones
 * when encrypting without them and refuses to decrypt without them. Because the key and IV live in
 * instance fields, the key-taking overloads also change the key used by later calls.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Encryption
{
    /// <summary>
    /// Used the .NET Framework Trippe DES algorithm to proceed the encryption/decryption.
    /// </summary>
    public class TripleDESEncryptionProvider : SymmetricEncryptionProvider
    {
        #region Private Zone
        /// <summary>
        /// Every operation on this instance uses this one object. Dispose sets it to null, after
        /// which Key, IV and the operations cannot use it.
        /// </summary>
        SymmetricAlgorithm _algorithm = new TripleDESCryptoServiceProvider();
        private EncryptionData _key;
        private EncryptionData _iv;

        /// <summary>
        /// Used as the IV by the single-key constructor.
        /// </summary>
        private const string DEFAULT_INITIALIZATION_VECTOR = "O13$09KE";
        #endregion

        #region Properties
        /// <summary>
        /// The TripleDES algorithm of the .NET Framework using.
        /// </summary>
        public override System.Security.Cryptography.SymmetricAlgorithm Algorithm
        {
            get
            {
                return _algorithm;
            }
        }
        /// <summary>
        /// Get/Set the key to encrypt/decrypt the data.
        /// </summary>
        public override EncryptionData Key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;

                // Only the first legal key-size entry is used. For TripleDES that entry covers 128
                // to 192 bits in 64-bit steps, giving limits of 24 bytes maximum, 16 bytes minimum
                // and an 8-byte step. A null value throws at this point.
                KeySizes keySizes = this.Algorithm.LegalKeySizes[0];
                _key.MaxByteLength = keySizes.MaxSize / 8;
                _key.MinByteLength = keySizes.MinSize / 8;
                _key.StepByteLength = keySizes.SkipSize / 8;
            }
        }
        /// <summary>
        /// Get/Set the IV to encrypt/decrypt the data.
        /// </summary>
        public override EncryptionData IV
        {
            get
            {
                return _iv;
            }
            set
            {
                _iv = value;

                // TripleDES has a 64-bit block, so the IV is limited to exactly 8 bytes.
                _iv.MaxByteLength = this.Algorithm.BlockSize / 8;
                _iv.MinByteLength = this.Algorithm.BlockSize / 8;
            }
        }

        #endregion

        #region CONSTRUCTORs
        public TripleDESEncryptionProvider()
            : base()
        {
        }
        /// <summary>
        /// Using the DEFAULT_INITIALIZATION_VECTOR as IV.
        /// </summary>
        public TripleDESEncryptionProvider(EncryptionData key)
        {
            // The IV is set before the key. Both setters read Algorithm, which the field
            // initializer has already created.
            this.IV = new EncryptionData(DEFAULT_INITIALIZATION_VECTOR);
            this.Key = key;
        }
        public TripleDESEncryptionProvider(EncryptionData key, EncryptionData iv)
            : base(key, iv)
        {
        }
        #endregion

        #region Public Zone
        /// <summary>
        /// Encrypts the given data with the given key.
        /// Before encrypting, this method will set the key and the instance of TripleDES algorithm.
        /// </summary>
        /// <param name="data">The data to be encrypted.</param>
        /// <param name="key">The key to encrypt the data.</param>
        /// <returns></returns>
        public override EncryptionData Encrypt(EncryptionData data, EncryptionData key)
        {
            // Replaces the stored key for all later calls, not only this one.
            this.Key = key;

            return this.Encrypt(data);
        }

        /// <summary>
        /// Encrypts the given data, using the current alorithm, key and IV.
        /// </summary>
        public override EncryptionData Encrypt(EncryptionData data)
        {
            EncryptionData result = new EncryptionData();

            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Must run before the encryptor is created, because CreateEncryptor uses the key
                // and IV it loads into the algorithm. A randomly generated key or IV is kept in
                // the fields and can be read through Key and IV afterwards.
                ValidateInformation(true);

                // Disposing the CryptoStream flushes the final padded block into the memory
                // stream, so ToArray must come after this block ends.
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, this.Algorithm.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    cryptoStream.Write(data.BytesData, 0, data.BytesData.Length);
                }

                result.BytesData = memoryStream.ToArray();
            }

            return result; ;
        }

        /// <summary>
        /// Decrypts the given data with the given key.
        /// Before decrypting, this method will set the key and the instance of TripleDES algorithm.
        /// </summary>
        /// <param name="data">The data to be decrypted.</param>
        /// <param name="key">The key to decrypt the data.</param>
        /// <returns>A decrypted result in the byte array.</returns>
        public override EncryptionData Decrypt(EncryptionData data, EncryptionData key)
        {
            this.Key = key;

            return this.Decrypt(data);
        }

        /// <summary>
        /// Decrypts the given data, using the current alorithm, key and IV.
        /// </summary>
        public override EncryptionData Decrypt(EncryptionData data)
        {
            // Buffer for the decrypted data.
            Int32 bufferLen = data.BytesData.Length;
            Byte[] buffer = new Byte[bufferLen];
            EncryptionData result = new EncryptionData();

            // The output buffer is as long as the ciphertext. It is returned at that full length,
            // so any bytes beyond those Read filled stay zero.
            using (MemoryStream memoryStream = new MemoryStream(data.BytesData, 0, bufferLen))
            {
                // Decryption never generates values; a missing key or IV throws
                // CryptographicException here.
                ValidateInformation(false);

                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, this.Algorithm.CreateDecryptor(), CryptoStreamMode.Read))
                {
                    try
                    {
                        cryptoStream.Read(buffer, 0, bufferLen - 1);

                        result.BytesData = buffer;
                        return result;
                    }
                    catch (CryptographicException e)
                    {
                        throw e;
                    }

                }
            }
        }
        #endregion

        #region Private Zone
        private void ValidateInformation(Boolean encrypting)
        {
            // The stored fields are checked in order, key first. When encrypting, a missing key is
            // generated before the IV check, so both the key and the IV can end up random.
            if (EncryptionData.IsNullOrEmty(_key))
            {
                if (!encrypting)
                {
                    throw new CryptographicException("Key for decryption is not found!");
                }

                _key = GenerateRandomKey();
            }

            if (EncryptionData.IsNullOrEmty(_iv))
            {
                if (!encrypting)
                {
                    throw new CryptographicException("Initialization vector for decryption is not found!");
                }

                _iv = GenerateRandomIV();
            }

            // Copying both values into the algorithm on every call keeps it in step with any Key
            // or IV change made between calls.
            this.Algorithm.Key = _key.BytesData;
            this.Algorithm.IV = _iv.BytesData;
        }

        private EncryptionData GenerateRandomIV()
        {
            // GenerateIV replaces the algorithm's IV, which is then wrapped and returned.
            this.Algorithm.GenerateIV();
            return new EncryptionData(this.Algorithm.IV);
        }

        private EncryptionData GenerateRandomKey()
        {
            this.Algorithm.GenerateKey();
            return new EncryptionData(this.Algorithm.Key);
        }

        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        private void Dispose(Boolean disposing)
        {
            // Only the key, IV and algorithm references are cleared. A later encryption on this
            // provider fails when it reaches the null algorithm.
            if (disposing)
            {
                _key = null;
                _iv = null;

                if (_algorithm != null)
                {
                    _algorithm = null;
                }

            }
        }
        #endregion
    }
}
