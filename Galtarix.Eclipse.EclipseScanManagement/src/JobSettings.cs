using System;
using System.Collections.Generic;

using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;

using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.EclipseScanManagement
{
	/// <summary>
	/// JobSettings Class to store all scan related settings
	/// </summary>
	public class JobSettings : ISerialize
	{
		/// <summary>
		/// Saves setting for perform AutoRescan on Out of Paper during scan
		/// </summary>
		public bool OutOfPaperAutoResolve
		{
			get { return m_bOutOfPaperAutoResolve; }
			set { m_bOutOfPaperAutoResolve = value; }
		}

		/// <summary>
		/// Saves setting for perform AutoRescan on Paper Jam during scan
		/// </summary>
		public bool PaperJamAutoResolve
		{
			get { return m_bPaperJamAutoResolve; }
			set { m_bPaperJamAutoResolve = value; }
		}

		private bool m_bCoverOpenAutoResolve;
		/// <summary>
		/// Saves setting for perform AutoRescan on Cover Open
		/// </summary>
		public bool CoverOpenAutoResolve
		{
			get { return m_bCoverOpenAutoResolve; }
			set { m_bCoverOpenAutoResolve = value; }
		}

		/// <summary>
		/// Saves setting for perform AutoRescan on Multi Feed
		/// </summary>
		public bool MultiFeedAutoResolve
		{
			get { return m_bMultiFeedAutoResolve; }
			set { m_bMultiFeedAutoResolve = value; }
		}

		/// <summary>
		/// All scanner profile names
		/// </summary>
		internal SortedList<string, string> ScanProfileNameList
		{
			get
			{
				return m_strActiveScanProfileNameList;
			}
			private set
			{
				m_strActiveScanProfileNameList = value;
			}
		}

		/// <summary>
		/// Predefined status of the scan profiles of all scanners
		/// </summary>
		internal SortedList<string, bool> IsScanProfileAPredefined
		{
			get
			{
				return _scanProfileListIsPredefined;
			}
			private set
			{
				_scanProfileListIsPredefined = value;
			}
		}

		/// <summary>
		/// List of open actions
		/// </summary>
		public List<LoadAction> LoadActionList
		{
			get
			{
				return m_loadActionList;
			}
			private set
			{
				m_loadActionList = value;
			}
		}

		/// <summary>
		/// dictionary of controllers whose states are stored within settings
		/// </summary>
		public ControllerStates<ScanSettingsID> JobSettingsControllerStates
		{
			get
			{
				return m_jobSettingsControllerStates;
			}
			set
			{
				m_jobSettingsControllerStates = value;
			}
		}

		/// <summary>
		/// all the scan settings, sorted by scanner name.
		/// </summary>
		public SortedList<string, ScanSettings> ScanSettingsList
		{
			get
			{
				return m_listScanSettings;
			}
			set
			{
				m_listScanSettings = value;
			}
		}

		/// <summary>
		/// name of scanner which is saved in settings for reference.
		/// </summary>
		public string ActiveScannerName
		{
			get
			{
				return m_strActiveScannerName;
			}
			internal set
			{
				m_strActiveScannerName = value;
			}
		}

		private FolderScan m_FolderScan;
		/// <summary>
		///  Folder Scan properties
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
		/// Three AutoResolve flags default to true and CoverOpenAutoResolve defaults to false.
		/// Files older than class version 4 keep these defaults.
		/// </summary>
		private bool m_bOutOfPaperAutoResolve = true;
		private bool m_bPaperJamAutoResolve = true;
		private bool m_bMultiFeedAutoResolve = true;

		private SortedList<string, string> m_strActiveScanProfileNameList = new SortedList<string, string>();
		private SortedList<string, bool> _scanProfileListIsPredefined = new SortedList<string, bool>();

		private List<LoadAction> m_loadActionList = new List<LoadAction>();

		private ControllerStates<ScanSettingsID> m_jobSettingsControllerStates = new ControllerStates<ScanSettingsID>();

		private SortedList<string, ScanSettings> m_listScanSettings = new SortedList<string, ScanSettings>();

		private string m_strActiveScannerName = String.Empty;

		/// <summary>
		/// Constructor.
		/// </summary>
		public JobSettings()
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public JobSettings(string strActiveScannerName, List<LoadAction> jobLoadActionList)
		{
			// The list is stored as given, not copied.
			ActiveScannerName = strActiveScannerName;
			m_loadActionList = jobLoadActionList;

			// This adds a default scan setting to the scan settings list.
			ScanSettings newScanSettings = new ScanSettings(
				strActiveScannerName, new List<LoadAction>());

			// Seeds an empty ScanSettings for the active scanner so that GetActiveScanSettings
			// finds an entry.
			AddScanSettings(newScanSettings);

			// also add FolderScan...
			FolderScan = new FolderScan();
		}

		#region ISerialize Members

		/// <summary>
		/// Class serialize version;
		/// </summary>
		public int ClassVersion
		{
			get
			{
				// Deserialize branches on this number: FolderScan is read from version 2,
				// LoadActionList from 3 and the AutoResolve flags from 4. Raise it whenever fields
				// are added.
				return 4;
			}
		}

		/// <summary>
		/// Serializes the object to serializer.
		/// </summary>
		public void Serialize(Serializer serializer)
		{
			// We only support text serialization.
			if (!(serializer is TextSerializer))
			{
				// A serializer that is not a TextSerializer writes nothing.
				return;
			}

			// before almost anything can be done, apply the most recent user chnages to the settings
			// the ScanSettings object holds no references to the user interface.
			if (this == EclipseScanManager.Instance.EScanSettingsManager.CurrentJobSettings)
				EclipseScanManager.Instance.EScanSettingsManager.CheckToRefreshJobSettings();

			// When this is the current job, it is refreshed from the user interface first, so the
			// file holds the latest user edits.
			TextSerializer textSerializer = (TextSerializer)serializer;

			// Serialize the JobSettings Controller States...
			EclipseScanManager.Instance.EScanSettingsManager.Accessor.WriteControllerStates(textSerializer, "JobSettings", JobSettingsControllerStates);

			// Serialize All ScanSettings...
			List<ScanSettings> scanSettingsList = new List<ScanSettings>();

            // Written as a plain list. On load the keys are rebuilt from each entry's ScannerName.
            foreach(KeyValuePair<string, ScanSettings> pair in ScanSettingsList)
            {
                scanSettingsList.Add(pair.Value);
            }

			serializer.WriteList<ScanSettings>("ScanSettingsList", scanSettingsList);

			// Serialize Active Scanner Name...
			serializer.Write("ActiveScannerName", ActiveScannerName);

			// Serialize Scanner Name to Scan Profile Name Storage...
			List<string> listScannerName = new List<string>();
			List<string> listScanProfileName = new List<string>();

            // The two lists are written in step and must stay the same length. Profile names are
            // converted to their stored form; on load a leading "%" marks a predefined profile.
            foreach(KeyValuePair<string,string >pair in ScanProfileNameList)
            {
                listScannerName.Add(pair.Key);
                string scanProfileName = EScanSettingsManager.ConvertPredefinedScanProfileName(pair.Value, true);
                listScanProfileName.Add(scanProfileName);
            }
			serializer.WriteList<string>("listScannerName", listScannerName);
			serializer.WriteList<string>("listScanProfileName", listScanProfileName);

			// A null FolderScan is replaced with ScannerSource.FolderScan before writing, which
			// also changes this object.
			if (FolderScan == null)
				FolderScan = ScannerSource.FolderScan;

			// Serializer FolderScan
			serializer.Write("FolderScan", FolderScan);

			// Serialize Force Load Open Action
			serializer.WriteList<LoadAction>("LoadActionList", LoadActionList);

			// These four flags are read back only for class version 4 and above.
			serializer.Write("OutOfPaperAutoResolve", OutOfPaperAutoResolve);
			serializer.Write("PaperJamAutoResolve", PaperJamAutoResolve);
			serializer.Write("CoverOpenAutoResolve", CoverOpenAutoResolve);
			serializer.Write("MultiFeedAutoResolve", MultiFeedAutoResolve);
		}

		/// <summary>
		/// Deserializes object from deserializer.
		/// </summary>
		public void Deserialize(Deserializer deserializer, int classVersion)
		{
			// We only support text serialization.
			if (!(deserializer is TextDeserializer))
			{
				return;
			}

			TextDeserializer textDeserializer = (TextDeserializer)deserializer;

			// Without a manager instance nothing is read and the current values stay.
			if (EclipseScanManager.Instance == null)
				return;

			// Deserialize the JobSettings Controller States...
			JobSettingsControllerStates = EclipseScanManager.Instance.EScanSettingsManager.Accessor.ReadControllerStates(textDeserializer, "JobSettings");

			// Deserialize All ScanSettings...
			ScanSettingsList = new SortedList<string, ScanSettings>();
			List<ScanSettings> scanSettingsList = deserializer.ReadList<ScanSettings>("ScanSettingsList");

			foreach (ScanSettings scanSettings in scanSettingsList)
			{
				// The indexer is used, so a duplicate scanner name keeps the last entry instead of
				// throwing.
				ScanSettingsList[scanSettings.ScannerName] = scanSettings;
			}

			// Deserialize Active Scanner Name...
			ActiveScannerName = deserializer.Read<string>("ActiveScannerName");

			// Deserialize Scanner Name with Scan Profile Name...
			ScanProfileNameList = new SortedList<string, string>();
			IsScanProfileAPredefined = new SortedList<string, bool>();
			List<string> listScannerName = deserializer.ReadList<string>("listScannerName");
			List<string> listScanProfileName = deserializer.ReadList<string>("listScanProfileName");
			// Iterates over the scanner list. A shorter profile list throws
			// ArgumentOutOfRangeException.
			for (int i = 0; i < listScannerName.Count; i++)
			{
                // The predefined state is taken from the stored name before it is converted.
                IsScanProfileAPredefined[listScannerName[i]] = listScanProfileName[i].StartsWith("%");
                ScanProfileNameList[listScannerName[i]] = EScanSettingsManager.ConvertPredefinedScanProfileName(listScanProfileName[i], false);
			}

			// Deserialize FolderScan...
			if (classVersion > 1)
			{
				// Files older than version 2 get an empty FolderScan.
				FolderScan = deserializer.Read<FolderScan>("FolderScan");
			}
			else
			{
				FolderScan = new FolderScan();
			}

            FolderScan.FolderPath = Utilities.ConvertRoot(false, FolderScan.FolderPath);

			// Deserialize Force Load Open Action
			if (classVersion >= 3)
				LoadActionList = deserializer.ReadList<LoadAction>("LoadActionList");

			// Deserialize OutOfPaperAutoResolve, PaperJamAutoResolve, CoverOpenAutoResolve and MultiFeedAutoResolve
			if (classVersion >= 4)
			{
				OutOfPaperAutoResolve = deserializer.Read<bool>("OutOfPaperAutoResolve");
				PaperJamAutoResolve = deserializer.Read<bool>("PaperJamAutoResolve");
				CoverOpenAutoResolve = deserializer.Read<bool>("CoverOpenAutoResolve");
				MultiFeedAutoResolve = deserializer.Read<bool>("MultiFeedAutoResolve");
			}
		}

		#endregion

		/// <summary>
		/// Gets the dictionary of scanner names as keys and  Gets the names of active scan profiles for all scanners (as values).
		/// </summary>
		/// <returns></returns>
		public SortedList<string, string> GetScanProfileNameList()
		{
			return ScanProfileNameList;
		}

		/// <summary>
		/// Sets the dictionary of scanner names as keys with the names of active scan profiles for all scanners (as values)
		/// </summary>
		public void SetScanProfileNameList(SortedList<string, string> scanProfileNameList)
		{
			ScanProfileNameList = scanProfileNameList;
		}

		/// <summary>
		/// Gets the dictionary of scanner names as keys and the predefined status of their scan profiles as the values
		/// </summary>
		/// <returns></returns>
		public SortedList<string, bool> GetIsScanProfileAPredefined()
		{
			return IsScanProfileAPredefined;
		}

		/// <summary>
		/// Sets the dictionary of scanner names as keys with the predefined status of active scan profiles for all scanners (as values)
		/// </summary>
		public void SetIsScanProfileAPredefined(SortedList<string, bool> isScanProfileAPredefined)
		{
			IsScanProfileAPredefined = isScanProfileAPredefined;
		}        

		/// <summary>
		/// Gets the active scan settings.
		/// </summary>
		/// <returns> The active scan settings can be a null reference.</returns>
		public ScanSettings GetActiveScanSettings()
		{
			// Null when the active scanner has no entry.
			return GetScanSettings(ActiveScannerName);
		}

		/// <summary>
		/// Gets the scan settings of the scanner with a specified name.
		/// </summary>
		/// <returns> The scan settings can be a null reference.</returns>
		public ScanSettings GetScanSettings(string strScannerName)
		{
			if (ScanSettingsList.ContainsKey(strScannerName))
			{
				return ScanSettingsList[strScannerName];
			}
			else
				return null;
		}


		/// <summary>
		/// Gets the name of scan profile used for the scanner with a specified name.
		/// </summary>
		/// <param name="strScannerName">The name of the scanner.</param>
		/// <returns>  the name of scan profile used for the scanner with a specified name.</returns>
		public string GetScanProfileNameUsedForScanner(string strScannerName)
		{
            if (ScanProfileNameList.ContainsKey(strScannerName))
            {
                return ScanProfileNameList[strScannerName];
            }

            // An unknown scanner yields an empty string, never null.
            return string.Empty;
		}


		/// <summary>
		/// Sets the next force load open actions.
		/// </summary>
		/// <param name="loadActionList">The open action list.</param>
		public void SetNextOpenActionList(List<LoadAction> loadActionList)
		{
			LoadActionList = loadActionList;
		}

		/// <summary>
		/// Sets the name of scan profile used for the scanner with a specified name.
		/// </summary>
		/// <param name="strScannerName">The name of the scanner.</param>
		/// <param name="strScanProfileName">The name of scan profile used for the scanner.</param>
		public void SetScanProfileNameUsedForScanner(string strScannerName, string strScanProfileName)
		{
			// Adds a new entry or overwrites an existing one.
			ScanProfileNameList[strScannerName] = strScanProfileName;
		}

		/// <summary>
		/// Settings process to set the scanner as template.
		/// </summary>
		/// <param name="bTemplateSettings">True means to process a template.</param>
		public void Template_SetTemplateSettings(bool bTemplateSettings)
		{
			// In template mode only the active scanner's settings and profile name are kept.
			// Passing false changes nothing.
			if (bTemplateSettings)
			{
				// Keys are collected first because removing from ScanSettingsList while
				// enumerating it would throw.
				List<string> list = new List<string>();
                foreach(KeyValuePair<string, ScanSettings> pair in ScanSettingsList)
					if (pair.Key != ActiveScannerName)
						list.Add(pair.Key);
				foreach (string key in list)
				{
					ScanSettingsList.Remove(key);
					ScanProfileNameList.Remove(key);
				}
			}
		}

        /// <summary>
		/// Updates these JobSettings with the controller states and the active scan settings
		/// of the template JobSettings.
		/// </summary>
		/// <param name="templateJobSettings">The template JobSettings.</param>
		public void Template_ApplyTemplate(JobSettings templateJobSettings)
		{
			// The template's controller states replace these as a whole, and so do its active scan
			// settings' states.
			JobSettingsControllerStates = templateJobSettings.JobSettingsControllerStates;

			// This applies template scan settings to the active ScanSettings.
			GetActiveScanSettings().Template_ApplyTemplate(templateJobSettings.GetActiveScanSettings());
		}

		/// <summary>
		/// Add a scan profile.
		/// </summary>
		/// <param name="eclipseScanSettings">The scan profile to be added.</param>
		public bool AddScanSettings(ScanSettings eclipseScanSettings)
		{
			// Returns false for a scanner name that is already known and leaves that entry
			// untouched.
			if (IsNewScanner(eclipseScanSettings.ScannerName) == false)
				return false;

			ScanSettingsList.Add(eclipseScanSettings.ScannerName, eclipseScanSettings);
			return true;
		}

		/// <summary>
		/// Determines if scanner is a new one.
		/// </summary>
		/// <param name="strScannerName">The name of the scanner</param>
		public bool IsNewScanner(string strScannerName)
		{
			return !ScanSettingsList.ContainsKey(strScannerName);
		}
	}
}
