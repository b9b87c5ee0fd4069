/*
 * Holds connection-string properties in a key/value dictionary and builds the connection string
 * from them on demand, keeping the "pwd" value only in encrypted form while it is stored.
 * AddProperty encrypts a "pwd" value through an EncryptionController that the constructor prepares
 * for TripleDES. GetProperty and ToString decrypt it again. Open copies the rebuilt string onto
 * the wrapped DbConnection just before opening, so properties added since the last Open take
 * effect on the next one. Only the property dictionary is serialized, so the DbConnection has to
 * be assigned again after reading.
 */
using System;
using System.Data;
using System.Data.Common;

using Galtarix.VRS.UI.Common.DatabaseLookup.Common;
using Galtarix.VRS.UI.Common.DatabaseLookup.Services.Encryption;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data
{

    /// <summary>
    /// Database connection
    /// </summary>
    public class ConnectionObject : ISerialize
    {
        #region Private Members

        /// <summary>
        /// Keys are property names. The "pwd" entry holds ciphertext and every other entry holds
        /// its plain value.
        /// </summary>
        private SimplifiedDictionary<string, string> _properties;
        /// <summary>
        /// May stay null until assigned through CoreConnection. Open and Close do nothing while it
        /// is null, but State reads it directly.
        /// </summary>
        private DbConnection _coreConnectionObject;
        private EncryptionController _encryptionController;

        /// <summary>
        /// Key used to protect the stored password.
        /// </summary>
        private const string DEFAULT_KEY = "<24-char-encryption-key>";

        #endregion

        #region Properties
        private SimplifiedDictionary<string, string> Properties
        {
            get
            {
                return _properties;
            }
        }

        /// <summary>
        /// Get connection state.
        /// </summary>
        public ConnectionState State
        {
            get
            {
                // There is no null check here, so CoreConnection must be set before State is read.
                return _coreConnectionObject.State;
            }
        }

        /// <summary>
        /// Gets or sets the core connection object.
        /// </summary>
        /// <value>The core connection object.</value>
        public DbConnection CoreConnection
        {
            get
            {
                return _coreConnectionObject;
            }
            set
            {
                _coreConnectionObject = value;
            }
        }

        /// <summary>
        /// Returns connection string for the ADO.Net data provider.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // Rebuilt from the current properties on every read, with the password already
                // decrypted.
                return this.ToString();
            }
        }
        #endregion

        #region Constructor
        public ConnectionObject()
        {
            _properties = new SimplifiedDictionary<string, string>();
            _encryptionController = new EncryptionController();
            // The controller must be ready before any property is added, because AddProperty and
            // GetProperty route the "pwd" entry through it.
            _encryptionController.CreateSymmetricProvider(SymmetricEncryptionAlgorithm.TripleDES, DEFAULT_KEY);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Opens a database connection.
        /// </summary>
        public void Open()
        {
            // With no core connection, Open silently does nothing; a DataSourceObject whose Type
            // was never set to Odbc therefore opens nothing.
            if (_coreConnectionObject != null)
            {
                // An open connection is left as it is, because ADO.NET providers such as
                // OdbcConnection reject a new connection string while open.
                if (this.State == ConnectionState.Open)
                {
                    return;
                }

                // Properties reach the provider connection only here. A change made with
                // AddProperty after opening needs Close and then Open to take effect.
                _coreConnectionObject.ConnectionString = ConnectionString;
                _coreConnectionObject.Open();
            }
        }

        /// <summary>
        /// Closes a database connection.
        /// </summary>
        public void Close()
        {
            if (_coreConnectionObject != null)
            {
                // Only the Open state is closed; a connection in any other state is left
                // untouched.
                if (_coreConnectionObject.State == ConnectionState.Open)
                {
                    _coreConnectionObject.Close();
                }
            }
        }

        /// <summary>
        /// Clone an identical ConnectionObject instance.
        /// </summary>
        /// <returns></returns>
        public ConnectionObject Clone()
        {
            // The clone refers to the same DbConnection instance, so Open or Close on either acts
            // on one underlying connection. The properties come from the dictionary's own Clone.
            return new ConnectionObject()
            {
                _coreConnectionObject = _coreConnectionObject,
                _properties = _properties.Clone()
            };
        }
        /// <summary>
        /// Add property to the ConnectionString.
        /// Note: if property's name is PWD, it will be encrypted by TripleDESEncryptionProvider before adding to the ConnectionString.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="propertyValue"></param>
        public void AddProperty(string propertyName, string propertyValue)
        {
            // Only the exact lowercase name "pwd" is encrypted. "PWD" or "Pwd" is stored as given
            // and would be written out in plain text by ToString's main loop.
            if (propertyName.Equals("pwd"))
            {
                propertyValue = _encryptionController.Encrypt(propertyValue);
            }

            this.Properties.Add(propertyName, propertyValue);
        }

        /// <summary>
        /// Gets the value from connection string.
        /// Note: If property name is PWD, the system will return the process result of decrypt.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public string GetProperty(string propertyName)
        {
            // Uses the same exact-case match as AddProperty, so a value is decrypted only when it
            // was stored under "pwd".
            if (propertyName.Equals("pwd"))
            {
                string strEncryptedText = this.Properties["pwd"];

                // An empty stored value returns an empty string at once, so the controller is
                // never asked to decrypt nothing.
                if (string.IsNullOrEmpty(strEncryptedText))
                {
                    return string.Empty;
                }

                return _encryptionController.Decrypt(strEncryptedText);
            }

            return this.Properties[propertyName];
        }

        /// <summary>
        /// Returns schema information about the data source.
        /// </summary>
        /// <param name="collectionName">Specifies the name of the schema to return</param>
        /// <returns></returns>
        public DataTable GetSchema(string collectionName)
        {
            // Both overloads delegate to OdbcHelper with the core connection, and the last
            // argument is always null.
            return OdbcHelper.GetSchema(_coreConnectionObject, collectionName, null, null);
        }

        /// <summary>
        /// Returns schema information about the data source.
        /// </summary>
        /// <param name="collectionName">Specifies the name of the schema to return</param>
        /// <param name="restrictionValues">Specifies a set of restriction values for the requested schema</param>
        /// <returns></returns>
        public DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            return OdbcHelper.GetSchema(_coreConnectionObject, collectionName, restrictionValues, null);
        }
        #endregion

        #region Object Overriding
        public override string ToString()
        {
            string result = string.Empty;

            if (_properties != null)
            {
                // Every non-password property with a value becomes "key=value;", and null or empty
                // values are dropped. For example, {driver: X, dbq: "", pwd: cipher of s} yields
                // "driver=X;pwd=s".
                foreach (Common.DictionaryEntry<string, string> entry in _properties) //For every key value pair in the data object
                {
                    if (!entry.Key.Equals("pwd") && !string.IsNullOrEmpty(entry.Value))
                    {
                        result += entry.Key + "=" + entry.Value + ";";
                    }
                }
                // The password is decrypted and appended after all other pairs, with no trailing
                // semicolon.
                string pwd = GetProperty("pwd");
                if (!string.IsNullOrEmpty(pwd))
                {
                    result += "pwd=" + pwd;
                }
            }

            return result;
        }
        #endregion

        #region ISerialize Members

        public int ClassVersion
        {
            // Reports version 2 for the written form; Deserialize ignores the version it is given.
            get { return 2; }
        }

        public void Serialize(Galtarix.Eclipse.Toolkit.Serializer serializer)
        {
            // Writes only the property dictionary, with the password still encrypted; the core
            // connection is not written.
            serializer.Write("Properties", _properties);
        }

        public void Deserialize(Galtarix.Eclipse.Toolkit.Deserializer deserializer, int classVersion)
        {
            _properties = deserializer.Read<SimplifiedDictionary<string, string>>("Properties");
        }
        #endregion
    }
}
