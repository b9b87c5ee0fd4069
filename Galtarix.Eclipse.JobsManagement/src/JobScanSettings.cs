/*
 * Holds a job's scanner settings together with the name of an associated profile, and saves or
 * restores both through the ISerialize pair Serialize and Deserialize. Either property setter
 * raises IsChanged. Stream writes the object as text under the name "JobScanSettings", and Load
 * reads one back from a stream under that same name.
 */
namespace Galtarix.Eclipse.JobsManagement
{
    using System.IO;
    using Galtarix.Eclipse.EclipseScanManagement;
    using Galtarix.Eclipse.EclipseStorage.Metadata;
    using Galtarix.Eclipse.Toolkit;

    /// <summary>
    /// Represents the scanner settings associated with a Release Script.
    /// </summary>
    public class JobScanSettings : ISerialize
    {
        #region Public Fields

        /// <summary>
        /// Set to true by both property setters and by nothing else here. Deserialize assigns
        /// through those setters, so it raises the flag too. No code here clears it.
        /// </summary>
        public bool IsChanged;

        #endregion

        #region Private Fields

        private JobSettings m_ScanSettings;
        private string _associatedProfile;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets scanning settings.
        /// </summary>
        public JobSettings ScanSettings
        {
            get
            {
                return m_ScanSettings;
            }
            set
            {
                m_ScanSettings = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Gets or sets the associated profile.
        /// </summary>
        public string AssociatedProfile
        {
            get
            {
                return _associatedProfile;
            }
            set
            {
                _associatedProfile = value;
                IsChanged = true;
            }
        }

        #endregion

        #region Public Methods

        public int ClassVersion
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// ScanSettings is written under the key "JobScanSettings", not "ScanSettings", and
        /// Deserialize must read the same two key names. Deserialize does not look at classVersion,
        /// so both keys are always read.
        /// </summary>
        public void Serialize(Serializer serializer)
        {
            serializer.Write("JobScanSettings", ScanSettings);
            serializer.Write("AssociatedProfile", AssociatedProfile);
        }

        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            ScanSettings = deserializer.Read<JobSettings>("JobScanSettings");
            AssociatedProfile = deserializer.Read<string>("AssociatedProfile");
        }

        public Stream Stream
        {
            get
            {
                return Toolkit.TextSerializer.WriteStream("JobScanSettings", this);
            }
        }

        static public JobScanSettings Load(Stream stream)
        {
            return TextDeserializer.ReadStream<JobScanSettings>(stream, "JobScanSettings", false);
        }

        #endregion Public Methods
    }
}
