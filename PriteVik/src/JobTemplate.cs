/*
 * Builds four predefined job templates on disk and defines a nested settings type for SharePoint
 * export. RestorePredefinedJobTemplates first asks EclipseToolsManager to restore its own
 * templates, then calls one Create method per template. Each Create method deletes any existing
 * profile of that name and builds a fresh DiskJob with zeroed counters and FolderScan scan
 * settings. It adds one index field in every template except Basic, stores serialized release
 * settings bound to a release script, loads the viewer state and saves the job. If any Create call
 * throws, all four template directories are deleted, and the error is either swallowed on first
 * launch or rethrown as a predefined exception. The nested ReleaseSettings keeps document
 * properties in a sorted list and mirrors them into a list of Mapping entries for XML
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace PriteVik
{
    /// <summary>
    /// Has no instance state of its own; everything it does runs through static members, and
    /// RestorePredefinedJobTemplates is the only public entry point besides the nested settings
    /// type.
    /// </summary>
    public class JobTemplate
    {
        /// <summary>
        /// Each of these strings is both the job profile name the matching Create method saves and
        /// the key passed to GetJobTemplatePath when the catch block deletes template directories,
        /// so creation and cleanup target the same place only while these values stay as they are.
        /// </summary>
        public static string BarCodeIndexing = "Bar Code Indexing";
        public static string Basic = "Basic";
        public static string ManualIndexingFromImage = "Manual Indexing from Image";
        public static string ScanToSharePoint = "Scan to SharePoint";

        /// <summary>
        /// Release script ids act as keys for GetReleaseScriptData and as the job's
        /// CurrentReleaseScriptId; the multi-page id backs Basic, Manual Indexing and Bar Code
        /// Indexing, the SharePoint id backs only Scan to SharePoint.
        /// </summary>
        internal static readonly Guid MultiPagesExportScriptId = new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}");
        internal static readonly Guid SharePoint2007ExportScriptId = new Guid("{EBC7ED66-99F2-44e2-AE0E-B65B23FAB6CB}");
        /// <summary>
        /// Assigned as Images_FileTypeId in all four templates, replacing the starting value of the
        /// settings object (Utilities.DefaultOutputConverterId in the nested type).
        /// </summary>
        internal static readonly Guid BasicPDFConverterClassId = new Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}");
        
        /// <summary>
        /// Passed both when constructing the single ScanSettings entry and to every LoadScanProfile
        /// call, so the entry and the profile load use the same scanner name.
        /// </summary>
        internal static readonly string ScannerName = "FolderScan";

        /// <summary>
        /// Nested settings type that holds SharePoint and image export options. The templates use
        /// the top-level PriteVik.ReleaseSettings instead, except where this type is in scope
        /// unqualified.
        /// </summary>
        public class ReleaseSettings : ICloneable
        {
            /// <summary>
            /// Size is a struct, so Clone copies this value rather than sharing it.
            /// </summary>
            protected System.Drawing.Size m_FormSize;
            public System.Drawing.Size FormSize
            {
                get { return m_FormSize; }
                set { m_FormSize = value; }
            }

            /// <summary>
            /// SharePoint connection values; all four backing fields start as empty strings rather
            /// than null, and Scan to SharePoint leaves every one of them at that empty default.
            /// </summary>
            public string SharePointURL
            {
                get { return m_SharePointURL; }
                set { m_SharePointURL = value; }
            }
            public string SharePointUsername
            {
                get { return m_SharePointUsername; }
                set { m_SharePointUsername = value; }
            }
            public string SharePointPassword
            {
                get { return m_SharePointPassword; }
                set { m_SharePointPassword = value; }
            }
            public string SharePointDomain
            {
                get { return m_SharePointDomain; }
                set { m_SharePointDomain = value; }
            }
            protected string m_SharePointURL = string.Empty;
            protected string m_SharePointUsername = string.Empty;
            protected string m_SharePointPassword = string.Empty;
            protected string m_SharePointDomain = string.Empty;

            /// <summary>
            /// Target folder inside the SharePoint site; defaults to Shared Documents, which Scan
            /// to SharePoint replaces with a deeper path written with forward slashes.
            /// </summary>
            public string Images_SharePointFolder
            {
                get { return m_Images_SharePointFolder; }
                set { m_Images_SharePointFolder = value; }
            }
            public Guid Images_FileTypeId
            {
                get { return m_Images_FileTypeId; }
                set { m_Images_FileTypeId = value; }
            }
            public string DocumentFileName
            {
                get { return m_DocumentFileName; }
                set { m_DocumentFileName = value; }
            }
            /// <summary>
            /// Content type as an ID and name pair; the field starts with two empty strings,
            /// whereas default(Definition) would hold null in both.
            /// </summary>
            public Definition ContentType
            {
                get { return m_ContentType; }
                set { m_ContentType = value; }
            }

            /// <summary>
            /// Mutable struct: reading ContentType returns a copy, so setting ID or Name on that
            /// copy leaves the stored value unchanged; assign a whole new Definition instead.
            /// </summary>
            public struct Definition
            {
                public Definition(string id, string name)
                {
                    m_ID = id;
                    m_Name = name;
                }
                private string m_ID;
                public string ID
                {
                    get { return m_ID; }
                    set { m_ID = value; }
                }

                private string m_Name;
                public string Name
                {
                    get { return m_Name; }
                    set { m_Name = value; }
                }
            }
                     
            /// <summary>
            /// Construction defaults; the file name default joins three DefaultName tags in order:
            /// BatchName, Separator, DocumentNumberP.
            /// </summary>
            protected string m_Images_SharePointFolder = "Shared Documents";
            protected Guid m_Images_FileTypeId = Utilities.DefaultOutputConverterId;
            private string m_DocumentFileName = DefaultName.BatchName.Tag + DefaultName.Separator.Tag + DefaultName.DocumentNumberP.Tag;
            private Definition m_ContentType = new Definition(String.Empty, string.Empty);

            /// <summary>
            /// Authoritative key-sorted store of document properties; the reference never changes,
            /// and the public property is XmlIgnore because XmlSerializer cannot write dictionary
            /// types, which is why the Mapping list below exists.
            /// </summary>
            private readonly SortedList<string, FieldInfo> m_DocProperties = new SortedList<string, FieldInfo>();
            [XmlIgnore]
            public SortedList<string, FieldInfo> DocProperties { get { return m_DocProperties; } }

            //for serialization
            public struct Mapping
            {
                private string m_Key;
                public string Key { get { return m_Key; } set { m_Key = value; } }
                private FieldInfo m_Value;
                public FieldInfo Value { get { return m_Value; } set { m_Value = value; } }
                public Mapping(string key, FieldInfo value)
                {
                    m_Key = key;
                    m_Value = value;
                }
            }
          
            /// <summary>
            /// Serializable mirror of m_DocProperties that matches it only right after
            /// BeforeSerialize or AfterDeserialize; the public setter lets the serializer replace
            /// the whole list when reading.
            /// </summary>
            private List<Mapping> m_sDocProperties = new List<Mapping>();

            public List<Mapping> _sDocProperties
            {
                get { return m_sDocProperties; }
                set { m_sDocProperties = value; }
            }

            /// <summary>
            /// Clears first so a repeated call does not add entries twice; SortedList.Add throws on
            /// a null key or on two Mappings sharing a Key, so a list with two entries both keyed
            /// "Title" fails here instead of keeping one, and the result is sorted by key whatever
            /// the list order was.
            /// </summary>
            internal void AfterDeserialize()
            {
                m_DocProperties.Clear();
                foreach (Mapping map in m_sDocProperties)
                {
                    m_DocProperties.Add(map.Key, map.Value);
                }
            }
            /// <summary>
            /// Replaces the list contents with the dictionary in key order, since SortedList
            /// enumerates sorted: keys added as "b" then "a" come out as [a, b]; edits to
            /// DocProperties made after this call are not in the list until it runs again.
            /// </summary>
            internal void BeforeSerialize()
            {
                m_sDocProperties.Clear();
                foreach (KeyValuePair<string, FieldInfo> kvp in m_DocProperties)
                {
                    m_sDocProperties.Add(new Mapping(kvp.Key, kvp.Value));
                }
            }

            /// <summary>
            /// Struct held as dictionary values: DocProperties[key] returns a copy, so changing
            /// DisplayName or EclipseValue on it does not update the stored entry; write the
            /// modified struct back under the key.
            /// </summary>
            public struct FieldInfo
            {
                public FieldInfo(string displayName, string value)
                {
                    m_DisplayName = displayName;
                    m_EclipseValue = value;
                }

                private string m_DisplayName;
                public string DisplayName
                {
                    get { return m_DisplayName; }
                    set { m_DisplayName = value; }
                }

                private string m_EclipseValue;
                public string EclipseValue
                {
                    get { return m_EclipseValue; }
                    set { m_EclipseValue = value; }
                }
            }
            #region ICloneable Members

            /// <summary>
            /// Shallow copy: FormSize and ContentType are copied by value, but the clone shares the
            /// same m_DocProperties and m_sDocProperties instances, so editing document properties
            /// through either object shows in both.
            /// </summary>
            public object Clone()
            {
                return this.MemberwiseClone();
            }
            #endregion
        }
      

        /// <summary>
        /// The EclipseToolsManager call sits outside the try block, so its failure propagates on
        /// any launch with no directory cleanup; only failures inside the four Create calls reach
        /// the catch.
        /// </summary>
        public static void RestorePredefinedJobTemplates(bool firstLaunch)
        {
            EclipseToolsManager.RestorePredefinedJobTemplates(firstLaunch);

            try
            {
                // Templates are built in a fixed order, Bar Code Indexing first, and each one
                // saves itself when done, so a failure in a later one leaves the earlier ones on
                // disk until the catch block removes them.
                string jobsBatchesPath = AppSettingsManager.GetInstance().AppDataPath;
                //regular profiles
                CreateBarCodeIndexing(jobsBatchesPath);
                CreateBasic(jobsBatchesPath);
                CreateManualIndexingFromImage(jobsBatchesPath);
                CreateScanToSharePoint(jobsBatchesPath);
            }
            catch (Exception ecx)
            {
                // All four directories are removed, including templates that were created
                // successfully before the failure, so a partial set never remains.
                Utilities.DeleteDirectory(EclipseToolsManager.GetJobTemplatePath(BarCodeIndexing));
                Utilities.DeleteDirectory(EclipseToolsManager.GetJobTemplatePath(Basic));
                Utilities.DeleteDirectory(EclipseToolsManager.GetJobTemplatePath(ManualIndexingFromImage));
                Utilities.DeleteDirectory(EclipseToolsManager.GetJobTemplatePath(ScanToSharePoint));

                // On first launch the error is dropped after cleanup, leaving none of these four
                // templates; on later launches the original message is carried in the P_ERROR_MSG
                // parameter of the predefined exception.
                if (firstLaunch) return;

                PredefinedExceptionEnum code = PredefinedExceptionEnum.E_UNEXCEPTED_ERROR_EOI;
                Dictionary<PredefinedExceptionParamEnum, Object> parameters = new Dictionary<PredefinedExceptionParamEnum, Object>();
                parameters.Add(PredefinedExceptionParamEnum.P_ERROR_MSG, ecx.Message);
                throw ExceptionFactory.CreateException(code, parameters);
            }

        }

        /// <summary>
        /// Basic has no index fields and turns document separation off; files are released through
        /// the multi-page script with a date-and-time file name pattern.
        /// </summary>
        private static void CreateBasic(string jobsBatchesPath)
        {
            string jobName = Basic;

            // Removing an existing profile with the same name first makes every run a full rebuild
            // instead of a merge with older settings.
            if (Storage.GetJob(StorageMode.DiskStorage).JobExists(jobName, true))
            {
                Storage.GetJob(StorageMode.DiskStorage).DeleteJobProfile(jobName, true);
            }
            DiskJob disk = new DiskJob(jobsBatchesPath, jobName, true);

            // Job options
            disk.UserName = String.Empty;
            // Counters start at zero so the template carries no batch, document or page totals.
            disk.BatchCount = 0;
            disk.DocumentCount = 0;
            disk.PageCount = 0;

            // Scan Options
            JobSettings jobSettings = new JobSettings();
            jobSettings.LoadActionList.Add(new LoadAction(LoadActionID.ApplyDefaultJobsSettings));

            // ScanOptions Load option
            jobSettings.FolderScan = new FolderScan();

            // The manager gets the scan manager instance and the scan profiles path before it
            // receives any job settings; all four templates repeat this exact call sequence.
            EScanSettingsManager scanSettingMgr = new EScanSettingsManager();
            string profileDir5 = AppSettingsManager.GetInstance().ScanProfilesPath;
            scanSettingMgr.Initialize(EclipseScanManager.GetInstance(), profileDir5);


            List<LoadAction> loadActions = new List<LoadAction>();
            // A single load action requests the Default predefined profile for the one
            // ScanSettings entry, which is keyed by ScannerName.
            loadActions.Add(new LoadAction(LoadActionID.ApplyPredefineScanProfile, PredefineScanProfileID.Default));

            ScanSettings scanSettings = new ScanSettings(ScannerName, loadActions);
            jobSettings.AddScanSettings(scanSettings);
            scanSettingMgr.SetCurrentJobSettings(jobSettings);
            scanSettingMgr.CheckToRefreshJobSettings();

            // Each scan settings entry is made current and refreshed in turn; the loop leaves the
            // last entry of ScanSettingsList current, and the SetValue calls below follow with
            // that entry current.
            foreach (ScanSettings ss in jobSettings.ScanSettingsList.Values)
            {
                scanSettingMgr.SetCurrentScanSettings(ss);
                scanSettingMgr.CheckToRefreshScanSettings();
            }

            // Basic is the only template that disables separation and sets no separation mode; the
            // profile load and a second job-settings refresh follow, as in every template.
            scanSettingMgr.SetValue(ScanSettingsID.DocumentSeparationEnable, false);
            scanSettingMgr.LoadScanProfile(EScanSettingsManager.GetPredefineScanProfileName(PredefineScanProfileID.Default), ScannerName);
            
            scanSettingMgr.CheckToRefreshJobSettings();

            // The same JobSettings object the manager was working on is what gets stored on the
            // job.
            disk.Settings.ScanSettings = jobSettings;

            // Export Options
            PriteVik.ReleaseSettings releaseSettings = new PriteVik.ReleaseSettings();

            bool isDesktop = Storage.AppMode == AppMode.Desktop;

            //The first time the image release path option is set just after loading a job, 
            //it might be set back to its default and saved however it is not what was intended.
            // Thus this is just a workaround.
            releaseSettings.Images_ReleasePath = isDesktop ? "%Desktop%\\My Scanned Documents" : String.Empty;
            releaseSettings.Images_FileTypeId = BasicPDFConverterClassId;
            // Only Basic uses this date-and-time pattern; the other templates name released files
            // from {IndexValue1}.
            releaseSettings.DocumentFileName = "{Batch Name} {YYYY}-{MM}-{DD}-{HH}h{mm}m{ss}s {Document Number With Zeros[8]}";

            // Settings are serialized into memory and stored as a UTF-8 string under the
            // multi-page script id, and that same id then becomes the job's current release
            // script, so the active script and its stored settings match.
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            Serialization.Write(memoryStream, releaseSettings);
            disk.GetReleaseScriptData(JobTemplate.MultiPagesExportScriptId).Settings = Encoding.UTF8.GetString(memoryStream.ToArray());
            memoryStream.Close();
            disk.Profile.CurrentReleaseScriptId = JobTemplate.MultiPagesExportScriptId;

            // Viewer options
            EclipseViewersManager viewerMgr5= EclipseViewersManager.GetInstance();
            // The viewers manager is a shared instance; loading this job's working mode and viewer
            // state into it is the last step before saving.
            viewerMgr5.Load(disk.Session.CurrentWorkingMode, disk.Session.ViewersState);

            // Save is the only step that writes the template; an exception anywhere above leaves
            // nothing saved for this job apart from the earlier deletion of the old profile.
            disk.Save(jobName, true);
        }
        /// <summary>
        /// Like Basic, but adds one required index field with an empty default and separates
        /// documents by patch code; released files are named from the index value, and batch header
        /// and document index output are off.
        /// </summary>
        private static void CreateManualIndexingFromImage(string jobsBatchesPath)
        {
            string jobName = ManualIndexingFromImage;

            if (Storage.GetJob(StorageMode.DiskStorage).JobExists(jobName, true))
            {
                Storage.GetJob(StorageMode.DiskStorage).DeleteJobProfile(jobName, true);
            }
            DiskJob disk = new DiskJob(jobsBatchesPath, jobName, true);

            // Job options
            disk.UserName = String.Empty;

            disk.BatchCount = 0;
            disk.DocumentCount = 0;
            disk.PageCount = 0;

            // Index Field options
            Galtarix.Eclipse.JobsManagement.IndexField[] indexField = new Galtarix.Eclipse.JobsManagement.IndexField[1] { new Galtarix.Eclipse.JobsManagement.IndexField() };
            Galtarix.Eclipse.JobsManagement.IndexField[] indexFieldTemp = indexField;
            // The job receives a one-element array, and index 0 is then configured through
            // disk.IndexFields.
            disk.IndexFields = indexFieldTemp;
            disk.IndexFields[0].Label = "Document Name";
            disk.IndexFields[0].SetDefault(String.Empty);
            disk.IndexFields[0].ShowInDocTitle = true;
            disk.IndexFields[0].OnPage = 1;
            disk.IndexFields[0].Sticky = false;
            disk.IndexFields[0].ReadOnly = false;
            disk.IndexFields[0].FieldType = Galtarix.Eclipse.EclipseStorage.Metadata.IndexFieldInfo.Type.SingleLine;
            disk.IndexFields[0].Format = String.Empty;
            // Required is true while MinimumLength is 0; Scan to SharePoint differs from this
            // field only by MinimumLength 1.
            disk.IndexFields[0].MinimumLength = 0;
            disk.IndexFields[0].Required = true;

            // Scan Options
            JobSettings jobSettings = new JobSettings();
            jobSettings.LoadActionList.Add(new LoadAction(LoadActionID.ApplyDefaultJobsSettings));

            // ScanOptions Load option
            jobSettings.FolderScan = new FolderScan();

            EScanSettingsManager scanSettingMgr = new EScanSettingsManager();
            string profileDir5 = AppSettingsManager.GetInstance().ScanProfilesPath;
            scanSettingMgr.Initialize(EclipseScanManager.GetInstance(), profileDir5);

            List<LoadAction> loadActions = new List<LoadAction>();
            loadActions.Add(new LoadAction(LoadActionID.ApplyPredefineScanProfile, PredefineScanProfileID.Default));

            ScanSettings scanSettings = new ScanSettings(ScannerName, loadActions);
            jobSettings.AddScanSettings(scanSettings);
            scanSettingMgr.SetCurrentJobSettings(jobSettings);
            scanSettingMgr.CheckToRefreshJobSettings();


            foreach (ScanSettings ss in jobSettings.ScanSettingsList.Values)
            {
                scanSettingMgr.SetCurrentScanSettings(ss);
                scanSettingMgr.CheckToRefreshScanSettings();
            }

            // Patch-code separation with no sheet count set; Bar Code Indexing and Scan to
            // SharePoint both also set DocumentSeparationSheetCount to 1.
            scanSettingMgr.SetValue(ScanSettingsID.DocumentSeparationMode, DocumentSeparationMode.PatchCode);
            scanSettingMgr.SetValue(ScanSettingsID.DocumentSeparationEnable, true);
            scanSettingMgr.LoadScanProfile(EScanSettingsManager.GetPredefineScanProfileName(PredefineScanProfileID.Default), ScannerName);
            scanSettingMgr.CheckToRefreshJobSettings();

            disk.Settings.ScanSettings = jobSettings;

            // Export Options
            PriteVik.ReleaseSettings releaseSettings = new PriteVik.ReleaseSettings();

            bool isDesktop = Storage.AppMode == AppMode.Desktop;

            //The first time the image release path option is set just after loading a job, 
            //it might be set back to its default and saved however it is not what was intended.
            // Thus this is just a workaround.
            releaseSettings.Images_ReleasePath = isDesktop ? "%Desktop%\\My Scanned Documents" : String.Empty;
            releaseSettings.Images_FileTypeId = BasicPDFConverterClassId;
            // {IndexValue1} pairs with the single required index field defined above.
            releaseSettings.DocumentFileName = "{IndexValue1}";
            // Only this template turns off BatchHeader_IsCreated and DocumentIndex_IsCreated; the
            // others keep whatever defaults ReleaseSettings has.
            releaseSettings.BatchHeader_IsCreated = false;
            releaseSettings.DocumentIndex_IsCreated = false;

            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            Serialization.Write(memoryStream, releaseSettings);
            disk.GetReleaseScriptData(JobTemplate.MultiPagesExportScriptId).Settings = Encoding.UTF8.GetString(memoryStream.ToArray());
            memoryStream.Close();
            disk.Profile.CurrentReleaseScriptId = JobTemplate.MultiPagesExportScriptId;

            // Viewer options
            EclipseViewersManager viewerMgr = EclipseViewersManager.GetInstance();
            viewerMgr.Load(disk.Session.CurrentWorkingMode, disk.Session.ViewersState);

            disk.Save(jobName, true);
        }
        /// <summary>
        /// Same flow as Manual Indexing, but the index field defaults to {All Barcodes}, documents
        /// are split on barcodes with a sheet count of 1, and seven barcode types are enabled.
        /// </summary>
        private static void CreateBarCodeIndexing(string jobsBatchesPath)
        {
            string jobName = BarCodeIndexing;

            if (Storage.GetJob(StorageMode.DiskStorage).JobExists(jobName, true))
            {
                Storage.GetJob(StorageMode.DiskStorage).DeleteJobProfile(jobName, true);
            }
            DiskJob disk = new DiskJob(jobsBatchesPath, jobName, true);

            // Job options
            disk.UserName = String.Empty;
            disk.BatchCount = 0;
            disk.DocumentCount = 0;
            disk.PageCount = 0;

            // Index Field options
            Galtarix.Eclipse.JobsManagement.IndexField[] indexField = new Galtarix.Eclipse.JobsManagement.IndexField[1] { new Galtarix.Eclipse.JobsManagement.IndexField() };
            Galtarix.Eclipse.JobsManagement.IndexField[] indexFieldTemp = indexField;
            disk.IndexFields = indexFieldTemp;
            disk.IndexFields[0].Label = "Bar Code";
            disk.IndexFields[0].SetDefault("{All Barcodes}");
            disk.IndexFields[0].ShowInDocTitle = true;
            disk.IndexFields[0].OnPage = 1;
            disk.IndexFields[0].Sticky = false;
            disk.IndexFields[0].ReadOnly = false;
            disk.IndexFields[0].FieldType = Galtarix.Eclipse.EclipseStorage.Metadata.IndexFieldInfo.Type.SingleLine;
            disk.IndexFields[0].Format = String.Empty;
            disk.IndexFields[0].MinimumLength = 0;
            disk.IndexFields[0].Required = true;

            // Scan Options
            JobSettings jobSettings = new JobSettings();
            jobSettings.LoadActionList.Add(new LoadAction(LoadActionID.ApplyDefaultJobsSettings));

            // ScanOptions Load option
            jobSettings.FolderScan = new FolderScan();

            EScanSettingsManager scanSettingMgr = new EScanSettingsManager();
            string profileDir5 = AppSettingsManager.GetInstance().ScanProfilesPath;
            scanSettingMgr.Initialize(EclipseScanManager.GetInstance(), profileDir5);

            List<LoadAction> loadActions = new List<LoadAction>();
            loadActions.Add(new LoadAction(LoadActionID.ApplyPredefineScanProfile, PredefineScanProfileID.Default));

            ScanSettings scanSettings = new ScanSettings(ScannerName, loadActions);
            jobSettings.AddScanSettings(scanSettings);
            scanSettingMgr.SetCurrentJobSettings(jobSettings);
            scanSettingMgr.CheckToRefreshJobSettings();

            foreach (ScanSettings ss in jobSettings.ScanSettingsList.Values)
            {
                scanSettingMgr.SetCurrentScanSettings(ss);
                scanSettingMgr.CheckToRefreshScanSettings();
            }

            // Mode, sheet count and enable flag are set before the barcode flags and before the
            // profile load.
            scanSettingMgr.SetValue(ScanSettingsID.DocumentSeparationMode, DocumentSeparationMode.BarCode);
            scanSettingMgr.SetValue(ScanSettingsID.DocumentSeparationSheetCount, 1);
            scanSettingMgr.SetValue(ScanSettingsID.DocumentSeparationEnable, true);
            // These flags select the barcode types the index field reads.
            scanSettingMgr.SetValue(ScanSettingsID.IndexFieldsBarcodeTypeFlags, BarcodeTypeFlags.Code3of9
                | BarcodeTypeFlags.Interleaved2of5
                | BarcodeTypeFlags.Code128
                | BarcodeTypeFlags.Postnet
                | BarcodeTypeFlags.PDF_417
                | BarcodeTypeFlags.Datamatrix
                | BarcodeTypeFlags.QRCode);


            scanSettingMgr.LoadScanProfile(EScanSettingsManager.GetPredefineScanProfileName(PredefineScanProfileID.Default), ScannerName);
            scanSettingMgr.CheckToRefreshJobSettings();
            disk.Settings.ScanSettings = jobSettings;

            // Export Options
            PriteVik.ReleaseSettings releaseSettings = new PriteVik.ReleaseSettings();

            bool isDesktop = Storage.AppMode == AppMode.Desktop;

            //The first time the image release path option is set just after loading a job, 
            //it might be set back to its default and saved however it is not what was intended.
            // Thus this is just a workaround.
            releaseSettings.Images_ReleasePath = isDesktop ? "%Desktop%\\My Scanned Documents" : String.Empty;
            releaseSettings.Images_FileTypeId = BasicPDFConverterClassId;
            releaseSettings.DocumentFileName = "{IndexValue1}";

            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            Serialization.Write(memoryStream, releaseSettings);
            // Same serialize-and-bind step as Basic, stored under the multi-page script id.
            disk.GetReleaseScriptData(JobTemplate.MultiPagesExportScriptId).Settings = Encoding.UTF8.GetString(memoryStream.ToArray());
            memoryStream.Close();
            disk.Profile.CurrentReleaseScriptId = JobTemplate.MultiPagesExportScriptId;

            // Viewer options
            EclipseViewersManager viewerMgr5 = EclipseViewersManager.GetInstance();
            viewerMgr5.Load(disk.Session.CurrentWorkingMode, disk.Session.ViewersState);
            
            disk.Save(jobName, true);
        }
               
        /// <summary>
        /// The only template that releases through the SharePoint script and the only one built on
        /// the nested ReleaseSettings type; its index field also asks for a minimum length of 1.
        /// </summary>
        private static void CreateScanToSharePoint(string jobsBatchesPath)
        {
            string jobName = ScanToSharePoint;

            if (Storage.GetJob(StorageMode.DiskStorage).JobExists(jobName, true))
            {
                Storage.GetJob(StorageMode.DiskStorage).DeleteJobProfile(jobName, true);
            }
            DiskJob disk = new DiskJob(jobsBatchesPath, jobName, true);

            // Job options
            disk.UserName = String.Empty;
            disk.BatchCount = 0;
            disk.DocumentCount = 0;
            disk.PageCount = 0;

            // Index Field options
            Galtarix.Eclipse.JobsManagement.IndexField[] indexField = new Galtarix.Eclipse.JobsManagement.IndexField[1] { new Galtarix.Eclipse.JobsManagement.IndexField() };
            Galtarix.Eclipse.JobsManagement.IndexField[] indexFieldTemp = indexField;
            disk.IndexFields = indexFieldTemp;
            disk.IndexFields[0].Label = "Document Name";
            disk.IndexFields[0].SetDefault(String.Empty);
            disk.IndexFields[0].ShowInDocTitle = true;
            disk.IndexFields[0].OnPage = 1;
            disk.IndexFields[0].Sticky = false;
            disk.IndexFields[0].ReadOnly = false;
            disk.IndexFields[0].FieldType = Galtarix.Eclipse.EclipseStorage.Metadata.IndexFieldInfo.Type.SingleLine;
            disk.IndexFields[0].Format = String.Empty;
            // The only index field among the templates with a minimum length above zero.
            disk.IndexFields[0].MinimumLength = 1;
            disk.IndexFields[0].Required = true;

            // Scan Options
            JobSettings jobSettings = new JobSettings();
            jobSettings.LoadActionList.Add(new LoadAction(LoadActionID.ApplyDefaultJobsSettings));

            // ScanOptions Load option
            jobSettings.FolderScan = new FolderScan();

            EScanSettingsManager scanSettingMgr = new EScanSettingsManager();
            string profileDir5 = AppSettingsManager.GetInstance().ScanProfilesPath;
            scanSettingMgr.Initialize(EclipseScanManager.GetInstance(), profileDir5);

            List<LoadAction> loadActions = new List<LoadAction>();
            loadActions.Add(new LoadAction(LoadActionID.ApplyPredefineScanProfile, PredefineScanProfileID.Default));

            ScanSettings scanSettings = new ScanSettings(ScannerName, loadActions);
            jobSettings.AddScanSettings(scanSettings);
            scanSettingMgr.SetCurrentJobSettings(jobSettings);
            scanSettingMgr.CheckToRefreshJobSettings();


            foreach (ScanSettings ss in jobSettings.ScanSettingsList.Values)
            {
                scanSettingMgr.SetCurrentScanSettings(ss);
                scanSettingMgr.CheckToRefreshScanSettings();
            }

            scanSettingMgr.SetValue(ScanSettingsID.DocumentSeparationMode, DocumentSeparationMode.PatchCode);
            scanSettingMgr.SetValue(ScanSettingsID.DocumentSeparationSheetCount, 1);
            scanSettingMgr.SetValue(ScanSettingsID.DocumentSeparationEnable, true);
            scanSettingMgr.LoadScanProfile(EScanSettingsManager.GetPredefineScanProfileName(PredefineScanProfileID.Default), ScannerName);
            scanSettingMgr.CheckToRefreshJobSettings();

            disk.Settings.ScanSettings = jobSettings;

            // Export Options
            ReleaseSettings releaseSettings = new ReleaseSettings();
            // C# resolves the unqualified name to the nested JobTemplate.ReleaseSettings, because
            // nested types are found before namespace members; that type carries the SharePoint
            // fields. DocProperties is never filled here, so the serialized property list is
            // empty.
            releaseSettings.Images_SharePointFolder = "Shared Documents/My Scanned Documents";
            releaseSettings.Images_FileTypeId = BasicPDFConverterClassId;
            releaseSettings.DocumentFileName = "{IndexValue1}";


            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            Serialization.Write(memoryStream, releaseSettings);
            // Settings go only under the SharePoint script id, which also becomes the current
            // release script; this template stores nothing under the multi-page script id.
            disk.GetReleaseScriptData(JobTemplate.SharePoint2007ExportScriptId).Settings = Encoding.UTF8.GetString(memoryStream.ToArray());
            memoryStream.Close();
            disk.Profile.CurrentReleaseScriptId = JobTemplate.SharePoint2007ExportScriptId;

            // Viewer options
            EclipseViewersManager viewerMgr= EclipseViewersManager.GetInstance();
            viewerMgr.Load(disk.Session.CurrentWorkingMode, disk.Session.ViewersState);

            disk.Save(jobName, true);
        }

    }
}
