/*
 * Holds workstation scanner choices: the active scanner name, each scanner's profile name and
 * whether that profile is predefined, folder-scan settings, and each scanner's driver controller
 * state. It persists them through ISerialize. Serialize flattens the profile sorted list into two
 * parallel lists and converts each name with ConvertPredefinedScanProfileName(..., true).
 * Deserialize zips the lists back, converts each name with false, and rebuilds the predefined
 * flags from the stored names rather than reading them.
 */
namespace Galtarix.Eclipse.JobsManagement
{
    using System;
    using System.Collections.Generic;
    using Toolkit.Controllers;
    using Galtarix.Eclipse.EclipseTools;
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.EclipseScanManagement;

    /// <summary>
    /// Represents the local scanners settings.
    /// </summary>
    public class LocalScannersSettings : ISerialize
    {
        #region Data members

        private string m_strActiveScannerName = String.Empty;
        private Dictionary<string, ControllerState> m_ScannerDriverSettingsList = new Dictionary<string, ControllerState>();
        /// <summary>
        /// Keyed by scanner name, with the profile name as value. Serialize writes the keys and
        /// values as the two parallel lists.
        /// </summary>
        private SortedList<string, string> m_strActiveScanProfileNameList = new SortedList<string, string>();
        /// <summary>
        /// Never written directly. Deserialize rebuilds each flag from whether the stored profile
        /// name starts with "%".
        /// </summary>
        private SortedList<string, bool> _scanProfileListIsPredefined = new SortedList<string, bool>();
        /// <summary>
        /// Starts as null. Serialize fills it from ScannerSource.FolderScan when it is still null.
        /// </summary>
        private FolderScan m_FolderScan;

        #endregion Data members

        #region Public Properties

        /// <summary>
        /// Name of currently active scanner.
        /// </summary>
        public string ActiveScannerName
        {
            get
            {
                return m_strActiveScannerName;
            }
            set
            {
                m_strActiveScannerName = value;
            }
        }
        
        /// <summary>
        /// List of scan profiles for each scanner.
        /// </summary>
        public SortedList<string, string> ScanProfileNameList
        {
            get
            {
                return m_strActiveScanProfileNameList;
            }
            set
            {
                m_strActiveScanProfileNameList = value;
            }
        }

        /// <summary>
        /// Is the scan profile a predefined scan
        /// </summary>
        public SortedList<string, bool> IsScanProfileAPredefined
        {
            get
            {
                return _scanProfileListIsPredefined;
            }
            set
            {
                _scanProfileListIsPredefined = value;
            }
        }

        /// <summary>
        /// Folder scan settings.
        /// </summary>
        public FolderScan FolderScan
        {
            get
            {
                return m_FolderScan;
            }
            set
            {
                m_FolderScan = value;
            }
        }

        /// <summary>
        /// Gets or sets the scanner driver settings.
        /// </summary>
        public Dictionary<string, ControllerState> ScannerDriverSettingsList
        {
            get
            {
                return m_ScannerDriverSettingsList;
            }
            set 
            {
                m_ScannerDriverSettingsList = value;
            }
        }

        #endregion Public Properties

        #region ISerialize Members

        public int ClassVersion
        {
            get
            {
                return 1;
            }
        }

        public void Serialize(Serializer serializer)
        {
            serializer.Write("ActiveScannerName", ActiveScannerName);


            // Index i of both lists belongs to the same scanner. For example, {"S1": "P"} becomes
            // listScannerName ["S1"] and listScanProfileName holding the converted form of "P".
            List<string> scannerNameList = new List<string>();

            List<string> scanProfileNameList = new List<string>();

            foreach (KeyValuePair<string, string> pair in this.ScanProfileNameList)
            {
                scannerNameList.Add(pair.Key);
                scanProfileNameList.Add(EScanSettingsManager.ConvertPredefinedScanProfileName(pair.Value, true));
            }

            serializer.WriteList("listScannerName", scannerNameList);
            serializer.WriteList("listScanProfileName", scanProfileNameList);


            // Saving changes the instance: a null FolderScan is replaced and remains set after
            // Serialize returns.
            if (null == FolderScan)
            {
                FolderScan = Galtarix.Eclipse.Toolkit.ScannerSource.FolderScan;
            }

            serializer.Write("FolderScan", FolderScan);

            serializer.WriteDictionary<Dictionary<string, ControllerState>, string, ControllerState>("ScannerDriverSettingsList", ScannerDriverSettingsList);
        }

        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            ActiveScannerName = deserializer.Read<string>("ActiveScannerName");

            // Both lists are replaced with new ones, so entries held before loading are dropped.
            ScanProfileNameList = new SortedList<string, string>();

            IsScanProfileAPredefined = new SortedList<string, bool>();

            List<string> scannerNameList = deserializer.ReadList<string>("listScannerName");
            List<string> scanProfileNameList = deserializer.ReadList<string>("listScanProfileName");

            // The profile list must have at least as many entries as the scanner list. A scanner
            // name that repeats overwrites its earlier entry through the indexer.
            for (int i = 0; i < scannerNameList.Count; i++)
            {
                IsScanProfileAPredefined[scannerNameList[i]] = scanProfileNameList[i].StartsWith("%");

                ScanProfileNameList[scannerNameList[i]] = EScanSettingsManager.ConvertPredefinedScanProfileName(scanProfileNameList[i], false);
            }

            // The path that is read goes through Utilities.ConvertRoot with false, in place on the
            // object just read.
            FolderScan = deserializer.Read<FolderScan>("FolderScan");
            // A null FolderScan throws.
            FolderScan.FolderPath = Galtarix.VRS.UI.Common.Tools.Utilities.ConvertRoot(false, FolderScan.FolderPath);

            ScannerDriverSettingsList = deserializer.ReadDictionary<Dictionary<string, ControllerState>, string, ControllerState>("ScannerDriverSettingsList");
        }

        #endregion

        #region Constructors

        public LocalScannersSettings()
        {
        }

        #endregion

    }
}
