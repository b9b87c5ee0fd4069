using System;
using System.IO;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Class that defines an object that stores a registration information.
    /// </summary>
    public class RegistrationInfo : ISerialize
    {
        /// <summary>
        /// Path to registration info.
        /// </summary>
        static string m_RegistrationInfoPath = Path.Combine(ToolkitManager.ApplicationDataDirectory, string.Format("{0}Reg.xml", ToolkitManager.ApplicationName));

        /// <summary>
        /// Is the application registered with the activation server?
        /// </summary>
        private bool m_Registered = false;

        /// <summary>
        /// Gets/sets whether the application is registered or not.
        /// </summary>
        public bool Registered
        {
            get { return m_Registered; }
            set { m_Registered = value; }
        }

        /// <summary>
        /// The last time the registration nag was ignored.
        /// </summary>
        private DateTime m_LastNagTime = System.DateTime.MinValue;
        /// <summary>
        /// DateTime.MinValue means the nag has never been dismissed.
        /// </summary>
        public DateTime LastNagTime
        {
            get { return m_LastNagTime; }
            set { m_LastNagTime = value; }
        }

        /// <summary>
        /// The serial number to the hardware key.
        /// </summary>
        private string m_HardwareKeySN;
        public string HardwareKeySN
        {
            get { return m_HardwareKeySN; }
            set { m_HardwareKeySN = value; }
        }

        /// <summary>
        /// Path to registration info.
        /// </summary>
        public static string RegistrationInfoPath
        {
            // Computed once at type initialization from ApplicationDataDirectory and
            // ApplicationName, for example "FooReg.xml" when the name is "Foo". Later changes to
            // either value are not reflected.
            get { return m_RegistrationInfoPath; }
        }

        /// <summary>
        /// Connection to server failed.
        /// </summary>
        private bool m_NoInternetConnection = false;

        /// <summary>
        /// Connection to server failed.
        /// </summary>
        public bool NoInternetConnection
        {
            get { return m_NoInternetConnection; }
            set { m_NoInternetConnection = value; }
        }



        #region Static methods

        /// <summary>
        /// Loads registration information from an XML file.
        /// </summary>
        /// <param name="fileName">The name of the file to load.</param>
        /// <returns></returns>
        public static RegistrationInfo Load(string fileName)
        {
            // A missing file yields defaults: not registered, LastNagTime MinValue, a null
            // HardwareKeySN and NoInternetConnection false. Errors reading a file that exists are
            // not caught here.
            RegistrationInfo registrationInfo = File.Exists(fileName) ? TextDeserializer.ReadFile<RegistrationInfo>(fileName, "RegistrationInfo") : new RegistrationInfo();

            return registrationInfo;
        }
        #endregion

        #region Instance methods

        /// <summary>
        /// Writes registration info to a file.
        /// </summary>
        /// <param name="fileName">Name of the file to write to.</param>
        public void Save(string fileName)
        {
            // The root name "RegistrationInfo" must match the name Load passes to ReadFile.
            TextSerializer.WriteFile(fileName, "RegistrationInfo", this); // Serialize the object into the file.
        }
        #endregion

        #region ISerialize Members

        public int ClassVersion
        {
            // Deserialize ignores classVersion and always reads the same four keys.
            get { return 1; }
        }

        public void Serialize(Serializer serializer)
        {
            // These key names form the file format. Renaming one breaks reading of files already
            // saved.
            serializer.Write("Registered", m_Registered);
            serializer.Write("LastNagTime", m_LastNagTime);
            serializer.Write("HardwareKeySN", m_HardwareKeySN);
            serializer.Write("NoInternetConnection", m_NoInternetConnection);
        }

        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            m_Registered = deserializer.Read<bool>("Registered");
            m_LastNagTime = deserializer.Read<DateTime>("LastNagTime");
            m_HardwareKeySN = deserializer.Read<string>("HardwareKeySN");
            m_NoInternetConnection = deserializer.Read<bool>("NoInternetConnection");
        }

        #endregion
    }
}
