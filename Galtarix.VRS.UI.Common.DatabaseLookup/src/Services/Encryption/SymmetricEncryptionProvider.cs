/*
 * Defines what every symmetric encryption provider offers: a key, an IV and the underlying
 * SymmetricAlgorithm. Encrypt and Decrypt each have two forms, one using the stored key and one
 * taking a key for the call. Derived classes supply the storage and checks for Key and IV and
 * create the algorithm object.
 */
using System;
using System.Security.Cryptography;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Encryption
{
    /// <summary>
    /// Implement a method to encrypt/decrypt data.
    /// Algorithm is an abstract class allow to inherit all properties and methods from derived class.
    /// The class implements properties and methods using the Algorithm class.
    /// Some types of algorithms that you can use to initialize the Algorithm property is the below:
    /// RijndaelManaged, 
    /// TrippleDESCryptoServiceProvider, 
    /// RC2CryptoServiceProvider
    /// </summary>
    public abstract class SymmetricEncryptionProvider : IDisposable
    {
        public abstract EncryptionData Key
        {
            get;
            set;
        }
        public abstract EncryptionData IV
        {
            get;
            set;
        }

        /// <summary>
        /// Need to initialize this property in the constructor of the derived class.
        /// Example: 
        /// public Algorithm
        /// {
        ///     return _algorithm;
        /// } 
        /// </summary>
        public abstract SymmetricAlgorithm Algorithm
        {
            get;
        }

        public SymmetricEncryptionProvider()
        {
        }

        /// <summary>
        /// Assigns through the abstract setters, so a derived class's Key and IV setters run here,
        /// before the derived constructor body. TripleDESEncryptionProvider's setters use its
        /// algorithm field, which already exists at this point because field initializers run
        /// before the base constructor.
        /// </summary>
        public SymmetricEncryptionProvider(EncryptionData key, EncryptionData iv)
        {
            this.Key = key;
            this.IV = iv;
        }

        public abstract EncryptionData Encrypt(EncryptionData data);
        public abstract EncryptionData Encrypt(EncryptionData data, EncryptionData key);
        public abstract EncryptionData Decrypt(EncryptionData data);
        public abstract EncryptionData Decrypt(EncryptionData data, EncryptionData key);

        /// <summary>
        /// Empty by default; derived classes override it to release their own state.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
