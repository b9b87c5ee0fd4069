/*
 * Holds the per-session viewer and workstation state: zoom, scroll offsets, thumbnail size, last
 * batch, working mode, viewer states, OCR zone info, local scanner settings, OCR settings and
 * validation scripts. It persists that state through ISerialize with named keys. Deserialize
 * always reads the first-version keys and reads each later field only when the stored class
 * version has reached the version that added it, so older data leaves those fields as they were.
 * Stream and Load convert to and from a text stream named "JobSession". The two CopySettings
 * overloads move scanner settings between a JobScanSettings and a LocalScannersSettings, one
 * overload for each direction.
 */
namespace Galtarix.Eclipse.JobsManagement
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using Galtarix.Eclipse.EclipseTools;
    using Galtarix.Eclipse.EclipseStorage.Metadata;
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.Toolkit.Controllers;
    using Galtarix.Eclipse.EclipseScanManagement;

    /// <summary>
    /// Represents a current job session.
    /// </summary>
    public class JobSession : ISerialize
    {
        #region Public Fields
        
        public int SingleImageViewer_ZoomScale = 0;
        public int VerticalOffset = 0;
        public int HorizontalOffset = 0;

        /// <summary>
        /// Serialize does not write Workstation and Deserialize does not read it. It holds what the
        /// initializer or a caller sets, never stored data.
        /// </summary>
        public string Workstation = Galtarix.VRS.UI.Common.Tools.Utilities.GetStationID();
        public string ScanningDocument = BatchProfile.DefaultDocumentNumber.ToString();
        public string LastBatchOpened = String.Empty;

        /// <summary>
        /// Deserialize treats a stored 0 as unset and replaces it with the application default. Any
        /// other stored value is kept.
        /// </summary>
        public int ThumbnailDisplaySize = 100;

        public List<EclipseViewerState> ViewersState = new List<EclipseViewerState>();

        public EclipseWorkingMode CurrentWorkingMode = EclipseWorkingMode.Review;
        public EclipseZoomMode SingleImageViewer_ZoomMode = EclipseZoomMode.ZoomToFitScreen;

        public Dictionary<Guid, OCRZoneInfo> OCRZonesInfo = new Dictionary<Guid, OCRZoneInfo>();
        public LocalScannersSettings LocalScannersSettings = new LocalScannersSettings();

        public Dictionary<Guid, ZonalOCRSettings> OCRSettings = new Dictionary<Guid, ZonalOCRSettings>();

        public List<ValidationScript> ValidationScripts = new List<ValidationScript>();

        #endregion

        #region ISerialize Members

        /// <summary>
        /// Serialize always writes every key at this version. Deserialize guards each key added
        /// after version 1 with a classVersion check against the version that added it.
        /// </summary>
        public int ClassVersion
        {
            get
            {
                // version 2: OCRZonesInfo added
                // version 3: LocalScannersSettings added
                // version 4: OCRSettings added
                // version 5: ValidationSettings added
                return 5;
            }
        }

        /// <summary>
        /// Each key written here is read back under the same name in Deserialize. Workstation is
        /// the only public field that is not written.
        /// </summary>
        public void Serialize(Serializer serializer)
        {
            serializer.Write("ThumbnailDisplaySize", ThumbnailDisplaySize);
            serializer.Write("LastBatchOpened", LastBatchOpened);
            serializer.Write("ScanningDocument", ScanningDocument);
            serializer.Write("SingleImageViewer_ZoomScale", SingleImageViewer_ZoomScale);
            serializer.Write("SingleImageViewer_ZoomMode", SingleImageViewer_ZoomMode);
            serializer.Write("HorizontalOffset", HorizontalOffset);
            serializer.Write("VerticalOffset", VerticalOffset);
            serializer.Write("CurrentWorkingMode", CurrentWorkingMode);
            serializer.WriteList<EclipseViewerState>("ViewersState", ViewersState);
            serializer.WriteDictionary<Dictionary<Guid, OCRZoneInfo>, Guid, OCRZoneInfo>("OCRZonesInfo", OCRZonesInfo);
            serializer.Write("LocalScannersSettings", LocalScannersSettings);
            serializer.WriteDictionary<Dictionary<Guid, ZonalOCRSettings>, System.Guid, ZonalOCRSettings>("OCRSettings", OCRSettings);
            serializer.WriteList<ValidationScript>("ValidationScripts", ValidationScripts);
        }

        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            ThumbnailDisplaySize = deserializer.Read<int>("ThumbnailDisplaySize");
            // For example, a stored 0 becomes AppSettingsManager's DefaultThumbnailDisplaySize,
            // while a stored 150 stays 150.
            if (ThumbnailDisplaySize == 0)
            {
                ThumbnailDisplaySize = AppSettingsManager.GetInstance().DefaultThumbnailDisplaySize;
            }

            LastBatchOpened = deserializer.Read<string>("LastBatchOpened");
            ScanningDocument = deserializer.Read<string>("ScanningDocument");

            SingleImageViewer_ZoomScale = deserializer.Read<int>("SingleImageViewer_ZoomScale");
            SingleImageViewer_ZoomMode = deserializer.Read<EclipseZoomMode>("SingleImageViewer_ZoomMode");
            HorizontalOffset = deserializer.Read<int>("HorizontalOffset");
            VerticalOffset = deserializer.Read<int>("VerticalOffset");
            CurrentWorkingMode = deserializer.Read<EclipseWorkingMode>("CurrentWorkingMode");
            ViewersState = deserializer.ReadList<EclipseViewerState>("ViewersState");

            // Example: data written at version 3 reads OCRZonesInfo and LocalScannersSettings and
            // skips the version 4 and 5 blocks. OCRSettings and ValidationScripts therefore keep
            // the values the instance already held, which on a new instance are the empty
            // dictionary and list from the field initializers.
            if (classVersion >= 2)
            {
                OCRZonesInfo = deserializer.ReadDictionary<Dictionary<Guid, OCRZoneInfo>, Guid, OCRZoneInfo>("OCRZonesInfo");
            }

            if (classVersion >= 3)
            {
                LocalScannersSettings = deserializer.Read<LocalScannersSettings>("LocalScannersSettings");
            }

            if (classVersion >= 4)
            {
                OCRSettings = deserializer.ReadDictionary<Dictionary<Guid, ZonalOCRSettings>, Guid, ZonalOCRSettings>("OCRSettings");
            }

            if (classVersion >= 5)
            {
                ValidationScripts = deserializer.ReadList<ValidationScript>("ValidationScripts");
            }
        }

        #endregion

        public Stream Stream
        {
            get
            {
                return Toolkit.TextSerializer.WriteStream("JobSession", this);
            }
        }

        static public JobSession Load(Stream stream)
        {
            JobSession session = TextDeserializer.ReadStream<JobSession>(stream, "JobSession", true);


            return session;
        }

        /// <summary>
        /// Returns without change when the source or its ScanSettings is null. It then copies the
        /// active scanner name, a clone of FolderScan, the predefined flags and the profile name
        /// list.
        /// </summary>
        public void CopySettings(JobScanSettings fromJobScanSettings, LocalScannersSettings toLocalScannersSettings)
        {
            if (fromJobScanSettings == null || fromJobScanSettings.ScanSettings == null)
            {
                return;
            }

            // Create if necessary
            if (toLocalScannersSettings == null)
            {
                toLocalScannersSettings = new LocalScannersSettings();
            }

            toLocalScannersSettings.ActiveScannerName = fromJobScanSettings.ScanSettings.ActiveScannerName;
            toLocalScannersSettings.FolderScan = fromJobScanSettings.ScanSettings.FolderScan.Clone();
            toLocalScannersSettings.IsScanProfileAPredefined = fromJobScanSettings.ScanSettings.GetIsScanProfileAPredefined();
            toLocalScannersSettings.ScanProfileNameList = fromJobScanSettings.ScanSettings.GetScanProfileNameList();

            // The driver settings dictionary is replaced, so earlier entries are dropped. Each
            // scanner entry then contributes its DriverSettings controller state. The ContainsKey
            // guard keeps the first value for a repeated key instead of letting Add throw.
            toLocalScannersSettings.ScannerDriverSettingsList = new Dictionary<string, ControllerState>();

            foreach (KeyValuePair<string, ScanSettings> entry in fromJobScanSettings.ScanSettings.ScanSettingsList)
            {
                if (!toLocalScannersSettings.ScannerDriverSettingsList.ContainsKey(entry.Key))
                    toLocalScannersSettings.ScannerDriverSettingsList.Add(entry.Key, entry.Value.GetControllerState(ScanSettingsID.DriverSettings));
            }
        }

        /// <summary>
        /// This is the reverse copy. It returns without change if either side, or the target's
        /// ScanSettings, is null. ActiveScannerName is not copied in this direction.
        /// </summary>
        public void CopySettings(LocalScannersSettings fromLocalScannersSettings, JobScanSettings toJobScanSettings)
        {
            if (fromLocalScannersSettings == null)
            {
                return;
            }

            if ((toJobScanSettings == null) || (toJobScanSettings.ScanSettings == null))
            {
                return;
            }

            toJobScanSettings.ScanSettings.FolderScan = fromLocalScannersSettings.FolderScan.Clone();
            toJobScanSettings.ScanSettings.SetIsScanProfileAPredefined(fromLocalScannersSettings.IsScanProfileAPredefined);
            toJobScanSettings.ScanSettings.SetScanProfileNameList(fromLocalScannersSettings.ScanProfileNameList);

            foreach (KeyValuePair<string, ControllerState> entry in fromLocalScannersSettings.ScannerDriverSettingsList)
            {
                // Only scanners already present in the job settings are updated. For example, if
                // the local settings hold "A" and "B" and the job holds only "A", then only "A"
                // receives driver settings and "B" is ignored.
                if (toJobScanSettings.ScanSettings.ScanSettingsList.ContainsKey(entry.Key))
                {
                    toJobScanSettings.ScanSettings.ScanSettingsList[entry.Key].SetControllerState(ScanSettingsID.DriverSettings, entry.Value);
                }
            }
        }

        #region Public Constructors

        public JobSession()
        {
        }

        #endregion
    }
}
