using System;
using System.IO;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using System.Text;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.NORVOTIA.Adapter;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.NORVOTIA.Adapter
{
    /// <summary>
    /// The fixed GUID is the COM identity of this class, so changing it breaks clients registered
    /// against it. Because ClassInterfaceType.None is set, COM callers reach members only through
    /// the implemented interfaces.
    /// </summary>
    [Guid("00040002-BEF2-11CF-9EB0-00AA0017B76B")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class ReleaseSetupDataAdapter : IReleaseSetupDataAdapter, ISerialize
    {
        private LogUtil m_log;

        /// <summary>
        /// The constructor runs after the property initializers, so these values replace them. For
        /// example, Name ends up empty instead of null. ProgID, BatchClassID and BatchClassName are
        /// not set here and keep their initializer values.
        /// </summary>
        public ReleaseSetupDataAdapter()
        {
            m_log = new LogUtil();

            Name = string.Empty;
            Language = Thread.CurrentThread.CurrentUICulture.Name;
            DateTime time = DateTime.Now;
            // The default active window is the current local day. An instance created at 14:30
            // gets 00:00 to 23:59 of that day.
            StartTime = new DateTime(time.Year, time.Month, time.Day, 0,  0, 0);
            EndTime = new DateTime(time.Year, time.Month, time.Day, 23, 59, 0);
            Priority = 0;
            ServicePackVersion = 0;
            ImageFilePath = string.Empty;
            ImageType = 0;
            StorageType = 0;
            ConnectString = string.Empty;
            UserName = string.Empty;
            Password = string.Empty;
            TableName = string.Empty;
            BatchClassDescription = string.Empty;
            BatchClassSupportsNonImageFiles = false;
            SkipFirstPage = false;
            // RowSeparator has a private setter, and this class assigns it only here. It is not
            // saved.
            RowSeparator = ";";
            TextFileEnabled = false;
            TextFilePath = string.Empty;
            IndexFields = new IndexFieldsAdapter();
            CustomProperties = new PropertiesAdapter();
            Links = new LinksAdapter();
            // A freshly constructed instance counts as new. DeserializeSettings replaces this flag
            // with the stored value.
            New = true;
        }

        ~ReleaseSetupDataAdapter()
        {
        }
        #region Public methods


        /// <summary>
        /// The progID of the main ReleaseSetupData interface object.
        /// </summary>
        public string ProgID { get; set; } = null;

        /// <summary>
        /// Language of the release's setup, given as a culture name (e.g. en-US, de-DE).
        /// </summary>
        public string Language { get; set; } = null;

        /// <summary>
        /// Name of the release.
        /// </summary>
        public string Name { get; set; } = null;

        /// <summary>
        /// Specifies the date and time when the release will become active.
        /// </summary>
        public DateTime StartTime { get; set; } = new DateTime();

        /// <summary>
        /// Specifies the date and time when the release will end.
        /// </summary>
        public DateTime EndTime { get; set; } = new DateTime();

        /// <summary>
        /// Defines the priority of the release.
        /// </summary>
        public short Priority { get; set; } = 0;

        /// <summary>
        /// The service pack version of the destination.
        /// </summary>
        public int ServicePackVersion { get; set; } = 0;

        /// <summary>
        /// Specifies the path to where the release will write the image file. The root directory to where the files will be written.
        /// </summary>
        public string ImageFilePath { get; set; } = null;

        /// <summary>
        /// Indentifier of the selected image type The type of image file that will be released.
        /// </summary>
        public int ImageType { get; set; } = 0;

        /// <summary>
        /// Identification of the destination type. Defines the destination to release to.
        /// </summary>
        public int StorageType { get; set; } = 0;

        /// <summary>
        /// The connect string of the destination.
        /// </summary>
        public string ConnectString { get; set; } = null;

        /// <summary>
        /// User name to log in to the destination.
        /// </summary>
        public string UserName { get; set; } = null;

        /// <summary>
        /// Password to log in to the destination.
        /// </summary>
        public string Password { get; set; } = null;

        /// <summary>
        /// Name of the table of the database destination.
        /// </summary>
        public string TableName { get; set; } = null;

        /// <summary>
        /// ID of the batch class the release setup is made for.
        /// </summary>
        public int BatchClassID { get; set; } = 0;

        /// <summary>
        /// Name of the batch class the release setup is made for.
        /// </summary>
        public string BatchClassName { get; set; } = null;

        /// <summary>
        /// Description of the batch class the release setup is made for.
        /// </summary>
        public string BatchClassDescription { get; private set; } = null;

        /// <summary>
        /// Indicates whether the batch class supports non-image files.
        /// </summary>
        public bool BatchClassSupportsNonImageFiles { get; private set; } = false;

        /// <summary>
        /// External ID of the batch class; equal to the batch class ID.
        /// </summary>
        public int ExternalBatchClassID { get { return BatchClassID; } }

        /// <summary>
        /// If set to true the first page of each batch will not be released.
        /// </summary>
        public bool SkipFirstPage { get; set; } = false;

        /// <summary>
        /// Row separator character for the text file export.
        /// </summary>
        public string RowSeparator { get; private set; }

        /// <summary>
        /// Indicates whether original file names are released; always false.
        /// </summary>
        public bool ReleaseOriginalFileNames { get { return false; } }

        /// <summary>
        /// If set to true release supports the original file names feature.
        /// </summary>
        public bool SupportOriginalFileNames { get; set; } = false;

        /// <summary>
        /// ID of the KCEC Document class the release setup is made for.
        /// </summary>
        public int DocClassID { get { return BatchClassID; } }

        /// <summary>
        /// Name of the KCEC Document class the release setup is made for.
        /// </summary>
        public string DocClassName { get { return BatchClassName; } }

        /// <summary>
        /// True if text file export is enabled.
        /// </summary>
        public bool TextFileEnabled { get; private set; } = false;

        /// <summary>
        /// Output text file path. Might be empty if export is disabled.
        /// </summary>
        public string TextFilePath { get; set; } = null;

        /// <summary>
        /// Specifies whether the output will contain fields from a Galtarix PDF document class.
        /// </summary>
        public bool GaltarixPDFDocClassEnabled { get; set; } = false;

        /// <summary>
        /// Specifies the path to the XML file for Galtarix PDF document class, including the file name.
        /// </summary>
        public string GaltarixPDFPath { get; set; } = null;

        /// <summary>
        /// Release's custom properties.
        /// </summary>
        public IPropertiesAdapter CustomProperties { get; set; } = null;

        /// <summary>
        /// Release's links.
        /// </summary>
        public ILinksAdapter Links { get; set; } = null;

        /// <summary>
        /// Index fields are not saved by Serialize.
        /// </summary>
        public IIndexFieldsAdapter IndexFields { get; set; } = null;

        /// <summary>
        /// Not saved by Serialize.
        /// </summary>
        public IVariableInterfaceAdapter VariableInterface { get; set; } = null;

        /// <summary>
        /// Saved and restored along with the settings.
        /// </summary>
        public bool New { get; set; } = false;

        /// <summary>
        /// Applies the current settings for the release.
        /// </summary>
        public void Apply()
        {
            try
            {
                OnSetupDataApplied();
            }
            catch (Exception ex)
            {
                // The error is logged and then rethrown with `throw;`, so callers still see the
                // original exception and its stack trace, including exceptions raised by event
                // handlers.
                this.m_log.LogError(0, 0, 0, ex.Message, "ReleaseSetupDataAdapter", 0);
                throw;
            }
        }

        #endregion Public methods

        #region Events
        /// <summary>
        /// Plug-in synchronization via events.
        /// </summary>
        public event EventHandler SetupDataApplied;

        private void OnSetupDataApplied()
        {
            // With no subscribers, raising the event does nothing.
            if (SetupDataApplied != null)
            {
                SetupDataApplied(this, EventArgs.Empty);
            }
        }

        #endregion Events

        public string SerializeSettings()
        {
            // Language is overwritten with the current UI culture before every save, so the stored
            // value is the culture at save time rather than the value that was loaded.
            Language = Thread.CurrentThread.CurrentUICulture.Name;

            // The cast throws InvalidCastException if WriteStream returns any other stream type.
            using (var stream = (MemoryStream)TextSerializer.WriteStream("ReleaseSetupData", this))
            {
                // This UTF-8 encoding must match the decoding in DeserializeSettings, or the text
                // will not round-trip.
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        public void DeserializeSettings(string settings)
        {
            // Null or empty input leaves every current value as it is, so a fresh instance keeps
            // its constructor defaults.
            if (string.IsNullOrEmpty(settings))
            {
                return;
            }

            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(settings)))
            {
                // The settings are read into a separate instance and only the serialized members
                // are copied, so BatchClassID, BatchClassName, IndexFields, VariableInterface and
                // the other unsaved members keep their current values.
                var dataAdapter = TextDeserializer.ReadStream<ReleaseSetupDataAdapter>(
                    stream, "ReleaseSetupData", false);

                // If nothing could be read, this instance is left unchanged.
                if (dataAdapter != null)
                {
                    this.Name = dataAdapter.Name;
                    this.Language = dataAdapter.Language;
                    this.StartTime = dataAdapter.StartTime;
                    this.EndTime = dataAdapter.EndTime;
                    this.Priority = dataAdapter.Priority;
                    this.ImageFilePath = dataAdapter.ImageFilePath;
                    this.ImageType = dataAdapter.ImageType;
                    this.StorageType = dataAdapter.StorageType;
                    this.UserName = dataAdapter.UserName;
                    this.Password = dataAdapter.Password;
                    this.ConnectString = dataAdapter.ConnectString;
                    this.TableName = dataAdapter.TableName;
                    this.GaltarixPDFPath = dataAdapter.GaltarixPDFPath;
                    this.CustomProperties = dataAdapter.CustomProperties;
                    this.Links = dataAdapter.Links;
                    this.New = dataAdapter.New;
                }
            }
        }

        #region ISerialize Members

        public int ClassVersion { get { return 1; } }

        /// <summary>
        /// Each key is the property name, so renaming a property changes its stored key, and
        /// settings saved under the old name will no longer match it.
        /// </summary>
        public void Serialize(Serializer serializer)
        {
            serializer.Write(nameof(Name), Name);
            serializer.Write(nameof(Language), Language);
            serializer.Write(nameof(StartTime), StartTime);
            serializer.Write(nameof(EndTime), EndTime);
            // Priority is stored as int and narrowed back to short in Deserialize. Values always
            // start as short, so the round trip is exact.
            serializer.Write(nameof(Priority), (int)Priority);
            serializer.Write(nameof(ImageFilePath), ImageFilePath);
            serializer.Write(nameof(ImageType), ImageType);
            serializer.Write(nameof(StorageType), StorageType);
            // These four values are stored encrypted, and Deserialize decrypts the same four.
            // Encrypting or decrypting on only one side breaks the round trip.
            serializer.Write(nameof(UserName), AesCryptoUtils.EncryptText(UserName));
            serializer.Write(nameof(Password), AesCryptoUtils.EncryptText(Password));
            serializer.Write(nameof(ConnectString), AesCryptoUtils.EncryptText(ConnectString));
            serializer.Write(nameof(TableName), AesCryptoUtils.EncryptText(TableName));
            serializer.Write(nameof(GaltarixPDFPath), GaltarixPDFPath);
            // CustomProperties and Links are read back as PropertiesAdapter and LinksAdapter,
            // whatever implementation was assigned before saving.
            serializer.Write(nameof(CustomProperties), CustomProperties);
            serializer.Write(nameof(Links), Links);
            serializer.Write(nameof(New), New);
        }

        /// <summary>
        /// Every value is read by the same key that Serialize wrote. classVersion is not consulted.
        /// </summary>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            Name = deserializer.Read<string>(nameof(Name));
            Language = deserializer.Read<string>(nameof(Language));
            StartTime = deserializer.Read<DateTime>(nameof(StartTime));
            EndTime = deserializer.Read<DateTime>(nameof(EndTime));
            Priority = (short)deserializer.Read<int>(nameof(Priority));
            ImageFilePath = deserializer.Read<string>(nameof(ImageFilePath));
            ImageType = deserializer.Read<int>(nameof(ImageType));
            StorageType = deserializer.Read<int>(nameof(StorageType));
            UserName = AesCryptoUtils.DecryptText(deserializer.Read<string>(nameof(UserName)));
            Password = AesCryptoUtils.DecryptText(deserializer.Read<string>(nameof(Password)));
            ConnectString = AesCryptoUtils.DecryptText(deserializer.Read<string>(nameof(ConnectString)));
            TableName = AesCryptoUtils.DecryptText(deserializer.Read<string>(nameof(TableName)));
            GaltarixPDFPath = deserializer.Read<string>(nameof(GaltarixPDFPath));
            CustomProperties = deserializer.Read<PropertiesAdapter>(nameof(CustomProperties));
            Links = deserializer.Read<LinksAdapter>(nameof(Links));
            New = deserializer.Read<bool>(nameof(New));
        }
        #endregion
    }
}
