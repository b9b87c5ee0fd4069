/*
 * Wraps a toolkit ScanManager and turns its scanner and scan events into this class's own events,
 * most of them ScanStatusChanged with an EclipseScanStatus value. Initialize has to run first: it
 * opens the toolkit manager, attaches a ScanProcessor and builds the three settings and
 * corrections managers whose image events are forwarded. Each scan entry point sets a scan mode,
 * which picks the normal or rescan scanner settings, then starts the toolkit scan. Sheets from the
 * processor are routed to one of four events by that mode. ScanCompleted resets the mode to
 * Normal, except for flatbed online rescans, which schedule further passes through a timer and the
 * NextRescan event.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseScanManagement.Properties;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Workflows;
using Galtarix.Eclipse.Toolkit.Analysis;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.VRS.UI.Common.Tools;
namespace Galtarix.Eclipse.EclipseScanManagement
{
	/// <summary>
	/// A shared instance comes from GetInstance; Exit clears it, so the next GetInstance call
	/// builds a fresh, uninitialized one.
	/// </summary>
	public class EclipseScanManager
	{
		/// <summary>
		/// Changed only by SetCurrentScanSettingsMode, which also swaps the scanner settings
		/// manager the toolkit reads.
		/// </summary>
		public ScanSettingsMode CurrentScanSettingsMode => m_currentScanSettingsMode;
		public EScanSettingsManager EScanSettingsManager
		{
			get
			{
				return m_EScanSettingsManager;
			}
			set
			{
				m_EScanSettingsManager = value;
			}
		}
		public ECorrectionsManager ECorrectionsManager
		{
			get
			{
				return m_ECorrectionsManager;
			}
			set
			{
				m_ECorrectionsManager = value;
			}
		}
		public EBackgroundCorrectionsManager EBackgroundCorrectionsManager
		{
			get
			{
				return m_EBackgroundCorrectionsManager;
			}
			set
			{
				m_EBackgroundCorrectionsManager = value;
			}
		}
		internal LogManager LogManager => m_logManager;
		internal Galtarix.Eclipse.EclipseTools.EclipseToolsManager EclipseToolsManager => m_eclipseToolsManager;
		public AppSettingsManager AppSettingsManager => m_appSettingsManager;
		internal Galtarix.Eclipse.Tools.UndoRedoManager UndoRedoManager => m_undoRedoManager;
		/// <summary>
		/// Empty when there are no current scan settings. Reads EScanSettingsManager, so it needs
		/// Initialize to have run.
		/// </summary>
		public string CurrentScannerName
		{
			get
			{
				if (EScanSettingsManager.CurrentScanSettings == null)
				{
					return string.Empty;
				}
				return EScanSettingsManager.CurrentScannerName;
			}
		}
		public ScannerSource ReservedScannerSource
		{
			get
			{
				return m_reservedScannerSource;
			}
			set
			{
				m_reservedScannerSource = value;
			}
		}
		/// <summary>
		/// Empty until ToolkitScanManager_ScannerReserved stores a source, and empty again once
		/// ToolkitScanManager_ScannerUnreserved clears it.
		/// </summary>
		public string ReservedScannerName
		{
			get
			{
                if (ReservedScannerSource != null)
				{
					return ReservedScannerSource.ScannerInfo.ScannerName;
				}
				return string.Empty;
			}
		}
		/// <summary>
		/// Remaining flatbed passes of an online rescan. Rescan sets it,
		/// ToolkitScanManager_ScanCompleted decrements it, and StopScan or a nonzero scan error
		/// zeroes it.
		/// </summary>
		private int RescanSheetCount
		{
			get
			{
				return m_nRescanSheetCount;
			}
			set
			{
				m_nRescanSheetCount = value;
			}
		}
		/// <summary>
		/// Created once in Initialize and passed on every PerformanceUpdated raise, so handlers
		/// always get the same object wrapping the same ScanPerformance. Null before Initialize.
		/// </summary>
		public PerformanceUpdatedEventArgs PerformanceUpdatedEventArgs => m_PerformanceUpdatedEventArgs;
		public InitStatus InitStatus
		{
			get
			{
				return m_initStatus;
			}
			private set
			{
				m_initStatus = value;
			}
		}
		public ScanMode CurrentScanMode => m_currentScanMode;
		public ScanManager ScanManager
		{
			get
			{
				return m_toolkitScanManager;
			}
			private set
			{
				m_toolkitScanManager = value;
			}
		}
		/// <summary>
		/// The scan entry points set this to true only while ScanManager.StartScan runs and reset
		/// it in their finally blocks.
		/// </summary>
		public bool ChecktoWarningLastUsedScannerNotAvailable
		{
			get
			{
				return m_bChecktoWarningLastUsedScannerNotAvailable;
			}
			set
			{
				m_bChecktoWarningLastUsedScannerNotAvailable = value;
			}
		}
		public event EventHandler CurrentScanSettingsModeChanged;
		public event EventHandler<PerformanceUpdatedEventArgs> PerformanceUpdated;
		public event EventHandler<ScanStatusChangedEventArgs> ScanStatusChanged;
		public event EventHandler<NewSheetAvailableEventArgs> NewSheetAvailable;
		public event EventHandler<NewSheetAvailableEventArgs> NewMultifeedSheetAvailable;
		public event EventHandler<NewRescannedSheetAvailableEventArgs> NewRescannedSheetAvailable;
		public event EventHandler<NewSheetAvailableEventArgs> NewInsertSheetAvailable;
		public event EventHandler<NextRescanEventArgs> NextRescan;
		/// <summary>
		/// Forwards ScanPerformance.Updated with the stored args rather than the incoming e,
		/// replacing the sender with this manager.
		/// </summary>
		private void ScanPerformanceUpdatedHandler(object sender, EventArgs e)
		{
			if (PerformanceUpdated != null)
			{
                PerformanceUpdated(this, m_PerformanceUpdatedEventArgs);
			}
		}
		~EclipseScanManager()
		{
		}
		/// <summary>
		/// Order matters here. The ScanProcessor gets this manager and the shared ScanPerformance
		/// before it is attached to the toolkit manager, and EScanSettingsManager is initialized
		/// before its ScannerSettingsManager and VrsImageManager are handed to the toolkit.
		/// InitStatus moves to Initializing at the start and to Initialized at the end.
		/// </summary>
		public void Initialize(LogManager logManager, Galtarix.Eclipse.EclipseTools.EclipseToolsManager eclipseToolsManager, AppSettingsManager appSettingsManager, Galtarix.Eclipse.Tools.UndoRedoManager undoRedoManager)
		{
			InitStatus = InitStatus.Initializing;
			m_logManager = logManager;
			m_eclipseToolsManager = eclipseToolsManager;
			m_appSettingsManager = appSettingsManager;
			m_undoRedoManager = undoRedoManager;
			// A single ScanPerformance feeds both the processor, which updates it, and the
			// PerformanceUpdated args that expose it.
			ScanPerformance scanPerformance = new ScanPerformance();
			m_PerformanceUpdatedEventArgs = new PerformanceUpdatedEventArgs(scanPerformance);
			scanPerformance.Updated += ScanPerformanceUpdatedHandler;
			ScanProcessor scanProcessor = new ScanProcessor(scanPerformance, EclipseToolsManager, this);
			scanProcessor.NewSheetDetected += ScanProcessor_NewSheetDetected;
			ScanManager = ScanManager.Open();
			ScanManager.ScanProcessor = scanProcessor;
			ScanManager.FindingScanners += ToolkitScanManager_FindingScanners;
			ScanManager.ScannersFound += ToolkitScanManager_ScannersFound;
			ScanManager.ScannerSelected += ToolkitScanManager_ScannerSelected;
			ScanManager.ReservingScanner += ToolkitScanManager_ReservingScanner;
			ScanManager.ReserveScannerFailed += ToolkitScanManager_ReserveScannerFailed;
			ScanManager.ScannerReserved += ToolkitScanManager_ScannerReserved;
			ScanManager.ScannerUnreserved += ToolkitScanManager_ScannerUnreserved;
			ScanManager.ScanStarted += ToolkitScanManager_ScanStarted;
			ScanManager.ScanCompleted += ToolkitScanManager_ScanCompleted;
			ScanManager.SheetAvailable += ToolkitScanManager_SheetAvailable;
			ScanManager.SelectingScanner += ToolkitScanManager_SelectingScanner;
			ScanManager.ScannerSelectionCanceled += ToolkitScanManager_ScannerSelectionCanceled;
			ScanManager.ScanError += ToolkitScanManager_ScanError;
			ScanManager.AutoResolveStarted += ToolkitScanManager_AutoResolveStarted;
			ScanManager.AutoResolveFinished += ToolkitScanManager_AutoResolveFinished;
			ScanManager.CapabilitiesChanged += ToolkitScanManager_CapabilitiesChanged;
			// This manager listens to its own status event so that a reserved scanner is
			// remembered as the preferred scanner.
			ScanStatusChanged += EclipseScanManager_ScanStatusChanged;
			EScanSettingsManager = new EScanSettingsManager();
			EScanSettingsManager.Name = GetECGMName(ECGMIDs.EScanSettingsManager);
			// Reads ScanProfilesPath, so appSettingsManager must not be null.
			EScanSettingsManager.Initialize(this, AppSettingsManager.ScanProfilesPath);
			ECorrectionsManager = new ECorrectionsManager();
			ECorrectionsManager.Name = GetECGMName(ECGMIDs.ECorrectionsManager);
			EBackgroundCorrectionsManager = new EBackgroundCorrectionsManager();
			EBackgroundCorrectionsManager.Name = GetECGMName(ECGMIDs.EBackgroundCorrectionsManager);
			// The toolkit starts with the normal settings manager. SetCurrentScanSettingsMode
			// later swaps in the rescan one.
			ScanManager.ScannerSettingsManager = EScanSettingsManager.ScannerSettingsManager;
			ScanManager.VrsImageManager = EScanSettingsManager.VrsImageManager;
			EBackgroundCorrectionsManager.VrsImageManager.NoRawImageInTargetPage += EBackgroundCorrectionsManager_NoRawImageInTargetPage;
			EBackgroundCorrectionsManager.VrsImageManager.ImageUpdated += VrsBackgroundCorrectionsManager_ImageUpdated;
			EScanSettingsManager.VrsImageManager.ImageUpdated += VrsScanManager_ImageUpdated;
			ECorrectionsManager.VrsImageManager.ImageUpdated += VrsCorrectionsManager_ImageUpdated;
			ECorrectionsManager.VrsImageManager.NoRawImageInTargetPage += ECorrectionsManager_NoRawImageInTargetPage;
			// Subscribes to a static event on the common tools class, not to an event on the
			// instance passed in.
			Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.ApplicationStatusChange += EclipseToolsManager_ApplicationStatusChange;
			ECorrectionsManager.Changed += ECorrectionsManager_Changed;
			EBackgroundCorrectionsManager.Changed += EBackgroundCorrectionsManager_Changed;
			// Enabling and showing the background corrections manager happen before its Initialize
			// call below.
			EBackgroundCorrectionsManager.SetEnable(true, string.Empty);
			EBackgroundCorrectionsManager.SetVisible(true);
			ECorrectionsManager.Initialize(this);
			EBackgroundCorrectionsManager.Initialize(this);
			InitStatus = InitStatus.Initialized;
		}
		private void ECorrectionsManager_Changed(object sender, ChangedEventArgs e)
		{
		}
		private void EBackgroundCorrectionsManager_Changed(object sender, ChangedEventArgs e)
		{
		}
		private void EclipseToolsManager_ApplicationStatusChange(object sender, EventArgs e)
		{
			// Reads the application init status and discards it.
			_ = Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.ApplicationInitStatus;
		}
		/// <summary>
		/// Detaches the processor handlers, the self-subscription and the scanner and scan
		/// lifecycle handlers added in Initialize, then drops the static instance.
		/// </summary>
		public void Exit()
		{
			InitStatus = InitStatus.Exiting;
			((ScanProcessor)(object)ScanManager.ScanProcessor).ScanPerformance.Updated -= ScanPerformanceUpdatedHandler;
			((ScanProcessor)(object)ScanManager.ScanProcessor).NewSheetDetected -= ScanProcessor_NewSheetDetected;
			ScanStatusChanged -= EclipseScanManager_ScanStatusChanged;
			ScanManager.FindingScanners -= ToolkitScanManager_FindingScanners;
			ScanManager.ScannersFound -= ToolkitScanManager_ScannersFound;
			ScanManager.ScannerSelected -= ToolkitScanManager_ScannerSelected;
			ScanManager.ReservingScanner -= ToolkitScanManager_ReservingScanner;
			ScanManager.ReserveScannerFailed -= ToolkitScanManager_ReserveScannerFailed;
			ScanManager.ScannerReserved -= ToolkitScanManager_ScannerReserved;
			ScanManager.ScannerUnreserved -= ToolkitScanManager_ScannerUnreserved;
			ScanManager.ScanStarted -= ToolkitScanManager_ScanStarted;
			ScanManager.ScanCompleted -= ToolkitScanManager_ScanCompleted;
			ScanManager.SheetAvailable -= ToolkitScanManager_SheetAvailable;
			ScanManager.SelectingScanner -= ToolkitScanManager_SelectingScanner;
			ScanManager.ScannerSelectionCanceled -= ToolkitScanManager_ScannerSelectionCanceled;
			m_eclipseScanManager = null;
			InitStatus = InitStatus.Exited;
		}
		/// <summary>
		/// SetCurrentScanMode runs before the try block. It prepares settings and raises
		/// ScanStarting, and for an unlisted mode it throws ArgumentException before any scan
		/// starts. If StartScan returns anything but ScanStarted, or throws, the finally block
		/// restores Normal, which raises ScanStopped and leaves rescan settings.
		/// </summary>
		public void Scan(ScanMode scanMode)
		{
			SetCurrentScanMode(scanMode);
			ChecktoWarningLastUsedScannerNotAvailable = true;
			ScanStatus scanStatus = ScanStatus.None;
			try
			{
				// A page scan takes one sheet; every other mode passed here scans the whole batch.
				scanStatus = ScanManager.StartScan(scanMode != ScanMode.Page);
			}
			finally
			{
				ChecktoWarningLastUsedScannerNotAvailable = false;
				if (scanStatus != ScanStatus.ScanStarted)
				{
					SetCurrentScanMode(ScanMode.Normal);
				}
			}
		}
		/// <summary>
		/// The counter is zeroed first so that a completion arriving after the stop schedules no
		/// further flatbed pass. ScanStopping is raised before the toolkit is asked to stop.
		/// </summary>
		public void StopScan()
		{
			RescanSheetCount = 0;
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ScanStopping, ReservedScannerName));
			ScanManager.StopScan();
		}
		/// <summary>
		/// The mode is set before the feeder is read because SetCurrentScanMode refreshes settings
		/// and switches to the rescan settings manager. Failure handling matches Scan.
		/// </summary>
		public void RescanMultifeed()
		{
			SetCurrentScanMode(ScanMode.RescanMultifeed);
			// The multifeed rescan reads the feeder from RescanScannerSettingsManager. The insert
			// rescan below reads EScanSettingsManager.RescanFeeder instead. A flatbed scans one
			// sheet a pass; a feeder scans the batch.
			bool batchMode = (EScanSettingsManager.RescanScannerSettingsManager.Feeder.Value != ScannerSetting.Feeder.Flatbed);
			ChecktoWarningLastUsedScannerNotAvailable = true;
			ScanStatus scanStatus = ScanStatus.None;
			try
			{
				scanStatus = ScanManager.StartScan(batchMode);
			}
			finally
			{
				ChecktoWarningLastUsedScannerNotAvailable = false;
				if (scanStatus != ScanStatus.ScanStarted)
				{
					SetCurrentScanMode(ScanMode.Normal);
				}
			}
		}
		/// <summary>
		/// For a flatbed, sheetCount is the total number of passes. Rescan(3) gives a first pass;
		/// each completion decrements 3→2 and 2→1, both of which are at least 1, so each schedules
		/// another pass; the third completion gives 0 and ends the rescan. A count of 0 or 1 gives
		/// a single pass.
		/// </summary>
		public void Rescan(int sheetCount)
		{
			RescanSheetCount = sheetCount;
			SetCurrentScanMode(ScanMode.RescanOnline);
			ChecktoWarningLastUsedScannerNotAvailable = true;
			ScanStatus scanStatus = ScanStatus.None;
			try
			{
				// A flatbed rescans one sheet a pass (see ToolkitScanManager_ScanCompleted).
				scanStatus = ScanManager.StartScan(EScanSettingsManager.RescanFeeder.Value != ScannerSetting.Feeder.Flatbed);
			}
			finally
			{
				ChecktoWarningLastUsedScannerNotAvailable = false;
				if (scanStatus != ScanStatus.ScanStarted)
				{
					SetCurrentScanMode(ScanMode.Normal);
				}
			}
		}
		/// <summary>
		/// Runs on a timer thread. It drops the timer reference, then re-enters itself on the main
		/// form's thread through BeginInvoke. There InvokeRequired is false, so it raises
		/// NextRescan. This class does not start the next pass itself; it is left to NextRescan
		/// handlers, and the mode stays RescanOnline in between.
		/// </summary>
		private void RescanNext(object stateInfo)
		{
			m_timer = null;
			Form mainForm = EclipseToolsManager.MainForm.GetMainForm();
			if (mainForm.InvokeRequired)
			{
				RescanNextCallBack method = RescanNext;
				mainForm.BeginInvoke(method, stateInfo);
			}
			else
			{
				OnNextRescan(new NextRescanEventArgs());
			}
		}
		/// <summary>
		/// Same pattern as RescanMultifeed, but the feeder comes from
		/// EScanSettingsManager.RescanFeeder.
		/// </summary>
		public void RescanInsert()
		{
			SetCurrentScanMode(ScanMode.Insert);
			bool batchMode = (EScanSettingsManager.RescanFeeder.Value != ScannerSetting.Feeder.Flatbed);
			ChecktoWarningLastUsedScannerNotAvailable = true;
			ScanStatus scanStatus = ScanStatus.None;
			try
			{
				scanStatus = ScanManager.StartScan(batchMode);
			}
			finally
			{
				ChecktoWarningLastUsedScannerNotAvailable = false;
				if (scanStatus != ScanStatus.ScanStarted)
				{
					SetCurrentScanMode(ScanMode.Normal);
				}
			}
		}
		/// <summary>
		/// Behaves exactly like GetInstance: it creates the shared instance lazily and returns it.
		/// </summary>
		[Obsolete("CreateInstance() is obsoleted.")]
		public static EclipseScanManager CreateInstance()
		{
			if (m_eclipseScanManager == null)
			{
				m_eclipseScanManager = new EclipseScanManager();
			}
			return m_eclipseScanManager;
		}
		public static EclipseScanManager GetInstance()
		{
			if (m_eclipseScanManager == null)
			{
				m_eclipseScanManager = new EclipseScanManager();
			}
			return m_eclipseScanManager;
		}
		internal static EclipseScanManager Instance => EclipseScanManager.GetInstance();
		private List<ScannerInfo> ScannerInfoList
		{
			get
			{
				return m_scannerInfoList;
			}
			set
			{
				m_scannerInfoList = value;
			}
		}
		/// <summary>
		/// Names come from the cached list that ToolkitScanManager_ScannersFound replaces. The list
		/// starts empty rather than null, so without bRefresh it returns whatever was last cached,
		/// possibly nothing.
		/// </summary>
		public List<string> GetAvailableScannerNames(bool bRefresh)
		{
            if (bRefresh || ScannerInfoList == null)
            {
                ScannerSource.FindSources();
            }

            List<string> list = new List<string>();
			foreach (ScannerInfo scannerInfo in ScannerInfoList)
			{
				list.Add(scannerInfo.ScannerName);
			}
			return list;
		}
		/// <summary>
		/// True only when both values are non-null, the new value is an enum or int, and both give
		/// the same ToString text. The old value's type is not checked, so old "5" and new 5 count
		/// as redundant. Equal bools or strings return false.
		/// </summary>
		public static bool IsSettingsRedundance(object oOldValue, object oNewValue)
		{
			if (oOldValue != null && oNewValue != null)
			{
				if (oNewValue is Enum || oNewValue is int)
				{
					if (oOldValue.ToString() == oNewValue.ToString())
					{
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Saves the reserved scanner's name as the preferred scanner whenever ScannerReserved is
		/// raised.
		/// </summary>
		private void EclipseScanManager_ScanStatusChanged(object sender, ScanStatusChangedEventArgs e)
		{
			if (e.Mode == EclipseScanStatus.ScannerReserved)
			{
				AppSettingsManager.PreferenceScannerName = ReservedScannerName;
			}
		}
		/// <summary>
		/// Normal only leaves Rescan settings mode. The scan modes first refresh and snapshot the
		/// settings, then select Normal or Rescan settings. Afterwards ScanStopped is raised for
		/// Normal and ScanStarting for every other mode, each with the current scanner name.
		/// </summary>
		private void SetCurrentScanMode(ScanMode scanMode)
		{
			m_currentScanMode = scanMode;
			switch (CurrentScanMode)
			{
			case ScanMode.Normal:
				if (CurrentScanSettingsMode == ScanSettingsMode.Rescan)
				{
					SetCurrentScanSettingsMode(ScanSettingsMode.Normal);
				}
				break;
			case ScanMode.AtomicScan:
			case ScanMode.Page:
			case ScanMode.SinglesideScanWithForceSendBackSide:
				PrepareScanSettingsBeforeScan(ScanSettingsMode.Normal);
				break;
			case ScanMode.RescanMultifeed:
			case ScanMode.RescanOnline:
			case ScanMode.Insert:
				PrepareScanSettingsBeforeScan(ScanSettingsMode.Rescan);
				break;
			default:
				throw new ArgumentException(scanMode.ToString());
			}
			if (CurrentScanMode == ScanMode.Normal)
			{
				Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ScanStopped, CurrentScannerName));
			}
			else
			{
				Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ScanStarting, CurrentScannerName));
			}
		}
		/// <summary>
		/// The current scanner becomes the toolkit's preferred one. The settings are refreshed and
		/// saved as the original settings before the mode switch, so the snapshot holds the
		/// settings in effect before the rescan manager is swapped in.
		/// </summary>
		private void PrepareScanSettingsBeforeScan(ScanSettingsMode scanSettingsMode)
		{
			ScanManager.PreferredScannerName = CurrentScannerName;
			EScanSettingsManager.CheckToRefreshScanSettings();
			EScanSettingsManager.SaveCurrentSettingsAsOriginalScanSettings();
			SetCurrentScanSettingsMode(scanSettingsMode);
		}
		/// <summary>
		/// Does nothing when the mode is unchanged, so CurrentScanSettingsModeChanged fires only on
		/// a real change. Rescan selects the rescan settings manager; any other value selects the
		/// normal one.
		/// </summary>
		private void SetCurrentScanSettingsMode(ScanSettingsMode scanSettingsMode)
		{
			if (CurrentScanSettingsMode != scanSettingsMode)
			{
				m_currentScanSettingsMode = scanSettingsMode;
				if (CurrentScanSettingsMode == ScanSettingsMode.Rescan)
				{
					ScanManager.ScannerSettingsManager = EScanSettingsManager.RescanScannerSettingsManager;
				}
				else
				{
					ScanManager.ScannerSettingsManager = EScanSettingsManager.ScannerSettingsManager;
				}
				if (CurrentScanSettingsModeChanged != null)
				{
                    CurrentScanSettingsModeChanged(this, new EventArgs());
				}
			}
		}
		/// <summary>
		/// Returns the enum member's name, which Initialize uses as each manager's Name.
		/// </summary>
		public static string GetECGMName(ECGMIDs ecgmiIDs)
		{
			return ecgmiIDs.ToString();
		}
		public void Test()
		{
		}
		public event EventHandler<ChangedEventArgs> LicenseUpdatedEvent;
		/// <summary>
		/// Must run before the Activate, Deactivate and Register methods or
		/// License_GetToolkitController, which dereference the controller group. All three controls
		/// report through LicenseUpdated. Controls are added before settings are loaded and the
		/// group is initialized.
		/// </summary>
		public void InitLicense()
		{
			m_LicenseControllerGroupManager = new LicenseControllerGroupManager();
			m_LicenseControllerGroupManager.AddControl(LicenseButtonID.Active, LicenseUpdated);
			m_LicenseControllerGroupManager.AddControl(LicenseButtonID.Deactive, LicenseUpdated);
			m_LicenseControllerGroupManager.AddControl(LicenseButtonID.Register, LicenseUpdated);
			m_LicenseControllerGroupManager.LoadSettings();
			m_LicenseControllerGroupManager.Initialize();
		}
		/// <summary>
		/// Forwards with the controller's original sender, not this manager.
		/// </summary>
		private void LicenseUpdated(object sender, ChangedEventArgs e)
		{
			if (LicenseUpdatedEvent != null)
			{
				LicenseUpdatedEvent(sender, e);
			}
		}
		public void ActivateLicense()
		{
			m_LicenseControllerGroupManager.Activate.Push();
		}
		public void DeactivateLicense()
		{
			m_LicenseControllerGroupManager.Deactivate.Push();
		}
		public void RegisterLicense()
		{
			m_LicenseControllerGroupManager.Register.Push();
		}
		/// <summary>
		/// Any id other than the three registered returns null.
		/// </summary>
		public ButtonController License_GetToolkitController(LicenseButtonID licenseButtonID)
		{
			switch (licenseButtonID)
			{
			case LicenseButtonID.Active:
				return m_LicenseControllerGroupManager.Activate;
			case LicenseButtonID.Deactive:
				return m_LicenseControllerGroupManager.Deactivate;
			case LicenseButtonID.Register:
				return m_LicenseControllerGroupManager.Register;
			default:
				return null;
			}
		}
		public event EventHandler<ScanErrorArgs> ScanError;
		/// <summary>
		/// Set while a reservation is under way: true on ReservingScanner, false on ScannerReserved
		/// or ReserveScannerFailed.
		/// </summary>
		public bool ReservingScanner
		{
			get
			{
				return m_bReservingScanner;
			}
			set
			{
				m_bReservingScanner = value;
			}
		}
		/// <summary>
		/// Re-enumerates scanners on every call. With three found scanners, one of them a FileScan
		/// driver, the result is 3 when virtual scanners are included and 2 otherwise.
		/// </summary>
		public int GetConnectedScannersCount(bool bIncludeVirtualScanner)
		{
			ScanManager.FindScanners();
			List<ScannerInfo> scannerList = ScanManager.ScannerList;
			int scannerCount = scannerList.Count;
			if (bIncludeVirtualScanner)
			{
				return scannerCount;
			}
			foreach (ScannerInfo item in scannerList)
			{
				if (item.DriverType == ScannerInfo.ScannerDriverType.FileScan)
				{
					scannerCount--;
				}
			}
			return scannerCount;
		}
		/// <summary>
		/// Re-enumerates on every call and compares names with string ==, which is exact and
		/// case-sensitive.
		/// </summary>
		public bool IsScannerConnected(string strScannerName)
		{
			ScanManager.FindScanners();
			List<ScannerInfo> scannerList = ScanManager.ScannerList;
			foreach (ScannerInfo item in scannerList)
			{
				if (item.ScannerName == strScannerName)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// While any scan mode other than Normal is active, it returns ScanStarted without touching
		/// the toolkit. ReserveScanner below follows the same rule.
		/// </summary>
		public ScanStatus SelectScanner(string strPreferredScannerName)
		{
			if (CurrentScanMode != ScanMode.Normal)
			{
				return ScanStatus.ScanStarted;
			}
			ScanManager.PreferredScannerName = strPreferredScannerName;
			return ScanManager.SelectScanner();
		}
		public ScanStatus ReserveScanner(string strPreferredScannerName)
		{
			if (CurrentScanMode != ScanMode.Normal)
			{
				return ScanStatus.ScanStarted;
			}
			ScanManager.PreferredScannerName = strPreferredScannerName;
			return ScanManager.FindScanner();
		}
		public void UnreserveScanner()
		{
			ScanManager.Unreserve();
		}
		/// <summary>
		/// Raised without a scanner name, unlike most status changes.
		/// </summary>
		private void ToolkitScanManager_CapabilitiesChanged(object sender, CapabilitiesArgs e)
		{
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.CapabilitiesChanged));
		}
		/// <summary>
		/// Routes each detected sheet by the current mode. Normal, and any mode not listed, drops
		/// the sheet. Every args object captures SaveMasterImage at detection time; online rescans
		/// also capture RescanFeeder and Sides.
		/// </summary>
		private void ScanProcessor_NewSheetDetected(object sender, NewSheetDetectedEventArgs e)
		{
			switch (CurrentScanMode)
			{
			case ScanMode.Normal:
				break;
			case ScanMode.RescanMultifeed:
				OnNewMultifeedSheetAvailable(new NewSheetAvailableEventArgs(e.Sheet, e.BarcodesForIndexing, e.BarcodeSeparatorFound, EScanSettingsManager.SaveMasterImage.Value));
				break;
			case ScanMode.RescanOnline:
				OnNewRescannedSheetAvailable(new NewRescannedSheetAvailableEventArgs(e.Sheet, e.BarcodesForIndexing, e.BarcodeSeparatorFound, EScanSettingsManager.SaveMasterImage.Value, EScanSettingsManager.RescanFeeder.Value, EScanSettingsManager.Sides.Value));
				break;
			case ScanMode.Insert:
				OnNewInsertSheetAvailable(new NewSheetAvailableEventArgs(e.Sheet, e.BarcodesForIndexing, e.BarcodeSeparatorFound, EScanSettingsManager.SaveMasterImage.Value));
				break;
			case ScanMode.AtomicScan:
			case ScanMode.Page:
			case ScanMode.SinglesideScanWithForceSendBackSide:
				OnNewSheetAvailable(new NewSheetAvailableEventArgs(e.Sheet, e.BarcodesForIndexing, e.BarcodeSeparatorFound, EScanSettingsManager.SaveMasterImage.Value));
				break;
			}
		}
		private void ToolkitScanManager_ScannerSelectionCanceled(object sender, EventArgs e)
		{
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ScannerSelectionCanceled, string.Empty));
		}
		private void ToolkitScanManager_SelectingScanner(object sender, EventArgs e)
		{
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.SelectingScanner, string.Empty));
		}
		/// <summary>
		/// Any nonzero KerrCode cancels the remaining flatbed rescan passes. Every error, including
		/// code 0, is still forwarded, with this manager as sender.
		/// </summary>
		private void ToolkitScanManager_ScanError(object sender, ScanErrorArgs e)
		{
			if (e.KerrCode != 0)
			{
				RescanSheetCount = 0;
			}
			if (ScanError != null)
			{
                ScanError(this, e);
			}
		}
		private void ToolkitScanManager_FindingScanners(object sender, EventArgs e)
		{
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.FindingScanner));
		}
		/// <summary>
		/// Replaces the cached list that GetAvailableScannerNames reads.
		/// </summary>
		private void ToolkitScanManager_ScannersFound(object sender, ScannersFoundEventArgs e)
		{
			ScannerInfoList = e.ScannerInfoList;
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ScannersFound));
		}
		private void ToolkitScanManager_ReservingScanner(object sender, ScannerSourceArgs e)
		{
			ReservingScanner = true;
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ReservingScanner, e.ScannerName));
		}
		/// <summary>
		/// Starts from the default message and an empty scanner name. When a source is present, its
		/// name is used, and the ScannerInUse, DriverNotInstalled and DriverFailed statuses choose
		/// more specific messages.
		/// </summary>
		private void ToolkitScanManager_ReserveScannerFailed(object sender, ScannerSourceArgs e)
		{
			ReservingScanner = false;
			string empty = string.Empty;
			string reserveFailed_Default = Galtarix.Eclipse.EclipseScanManagement.Properties.Resources.Msg_ReserveFailed_Default;
            if (e.ScannerSource != null)
            {
                empty = e.ScannerSource.Name;
                switch (e.ScannerSource.ScanStatus)
                {
                    case ScanStatus.ScannerInUse:
                        reserveFailed_Default = Galtarix.Eclipse.EclipseScanManagement.Properties.Resources.Msg_ReserveFailed_ScannerInUse;
                        break;
                    case ScanStatus.DriverNotInstalled:
                        reserveFailed_Default = Galtarix.Eclipse.EclipseScanManagement.Properties.Resources.Msg_ReserveFailed_DriveNotInstalled;
                        break;
                    case ScanStatus.DriverFailed:
                        reserveFailed_Default = Galtarix.Eclipse.EclipseScanManagement.Properties.Resources.Msg_ReserveFailed_DriverInitFailed;
                        break;
                }
            }
            Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ReserveScannerFailed, empty, reserveFailed_Default));
		}
		/// <summary>
		/// Clearing the source empties ReservedScannerName before ScannerUnreserved is raised, so
		/// handlers see no reserved scanner.
		/// </summary>
		private void ToolkitScanManager_ScannerUnreserved(object sender, ScannerSourceArgs e)
		{
			EScanSettingsManager.CheckToRefreshScanSettings();
			ReservedScannerSource = null;
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ScannerUnreserved, e.ScannerName));
		}
		private void ToolkitScanManager_ScanStarted(object sender, ScannerSourceArgs e)
		{
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ScanStarted, e.ScannerName));
		}
		/// <summary>
		/// The decrement runs only for a flatbed online rescan, because &amp;&amp; short-circuits.
		/// While the result stays at least 1, a one-shot timer fires RescanNext after 10 ms; a
		/// period of -1 means it never repeats. Otherwise the settings manager is told a page was
		/// scanned, the mode returns to Normal (raising ScanStopped) and a collection is forced.
		/// </summary>
		private void ToolkitScanManager_ScanCompleted(object sender, ScannerSourceArgs e)
		{
			if (CurrentScanMode == ScanMode.RescanOnline && EScanSettingsManager.RescanFeeder.Value == ScannerSetting.Feeder.Flatbed && --RescanSheetCount >= 1)
			{
				// Keeping the timer in a field holds a reference to it until the callback runs.
				m_timer = new System.Threading.Timer(RescanNext, null, 10, -1);
				return;
			}
			EScanSettingsManager.PushController(ScanSettingsID.PageScanned);
            SetCurrentScanMode(ScanMode.Normal);
			GC.Collect();
		}
		private void ToolkitScanManager_SheetAvailable(object sender, SheetAvailableEventArgs e)
		{
			// The sheet number travels as the text argument; no scanner name is given.
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.SheetAvailable, string.Empty, e.m_sheet.Number.ToString()));
		}
		private void ToolkitScanManager_AutoResolveFinished(object sender, AutoResolveArgs e)
		{
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.AutoResolveFinished));
		}
		private void ToolkitScanManager_AutoResolveStarted(object sender, AutoResolveArgs e)
		{
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.AutoResolveStarted));
		}
		private void ToolkitScanManager_ScannerSelected(object sender, ScannerInfoArgs e)
		{
			EScanSettingsManager.CheckToRefreshScanSettings();
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ScannerSelected, e.ScannerName));
		}
		/// <summary>
		/// The source is stored before EScanSettingsManager is told and before the event is raised,
		/// so EclipseScanManager_ScanStatusChanged can read ReservedScannerName.
		/// </summary>
		private void ToolkitScanManager_ScannerReserved(object sender, ScannerSourceArgs e)
		{
			ReservingScanner = false;
			ReservedScannerSource = e.ScannerSource;
			EScanSettingsManager.ScanManager_ScannerReserved(sender, e);
			Raise_ScanStatusChanged(new ScanStatusChangedEventArgs(EclipseScanStatus.ScannerReserved, e.ScannerName));
		}
		public event EventHandler<ImageUpdatedEventArgs> CorrectionsManagerImageUpdated;
		public event EventHandler<ImageUpdatedEventArgs> PreviewImageUpdated;
		public event EventHandler<ImageUpdatedEventArgs> NoRawImageInTargetPage;
		public event EventHandler<VrsSettingsSessionStatusChangedEventArgs> VrsSettingsSessionStatusChanged;
		/// <summary>
		/// Subscribers hear Closing before the session is committed.
		/// </summary>
		public void Vrs_CommitBackgroundUndoSession(Galtarix.Eclipse.Tools.UndoSession undoSession)
		{
			if (VrsSettingsSessionStatusChanged != null)
			{
                VrsSettingsSessionStatusChanged(this, new VrsSettingsSessionStatusChangedEventArgs(VrsSettingsSessionStatus.Closing, undoSession));
			}
			undoSession.Commit();
		}
		/// <summary>
		/// Subscribers hear Opening with the new session. The same session is meant to be passed
		/// back to Vrs_CommitBackgroundUndoSession.
		/// </summary>
		public Galtarix.Eclipse.Tools.UndoSession Vrs_BeginBackgroundUndoSession()
		{
			Galtarix.Eclipse.Tools.UndoSession undoSession = new Galtarix.Eclipse.Tools.UndoSession();
			if (VrsSettingsSessionStatusChanged != null)
			{
                VrsSettingsSessionStatusChanged(this, new VrsSettingsSessionStatusChangedEventArgs(VrsSettingsSessionStatus.Opening, undoSession));
			}
			return undoSession;
		}
		/// <summary>
		/// The page is set only for TargetPage; every other status is forwarded with a null page.
		/// </summary>
		private void VrsCorrectionsManager_ImageUpdated(object sender, EventArgs e)
		{
			Page page = null;
			ImageStatus imageStatus = ECorrectionsManager.VrsImageManager.ImageStatus;
			if (imageStatus == ImageStatus.TargetPage)
			{
				page = ECorrectionsManager.VrsImageManager.OutputPage;
			}
			if (CorrectionsManagerImageUpdated != null)
			{
                CorrectionsManagerImageUpdated(this, new ImageUpdatedEventArgs(page, ECorrectionsManager.VrsImageManager.ImageStatus, ECGMIDs.ECorrectionsManager));
			}
		}
		/// <summary>
		/// The page is set for LastPageScanned or TargetPage, and null otherwise.
		/// </summary>
		private void VrsScanManager_ImageUpdated(object sender, EventArgs e)
		{
			Page page = null;
			ImageStatus imageStatus = EScanSettingsManager.VrsImageManager.ImageStatus;
			if (imageStatus == ImageStatus.LastPageScanned || imageStatus == ImageStatus.TargetPage)
			{
				page = EScanSettingsManager.VrsImageManager.OutputPage;
			}
			if (PreviewImageUpdated != null)
			{
				PreviewImageUpdated(this, new ImageUpdatedEventArgs(page, EScanSettingsManager.VrsImageManager.ImageStatus, ECGMIDs.EScanSettingsManager));
			}
		}
		/// <summary>
		/// Unlike the corrections handler, this raises nothing unless the target page is non-null
		/// and the status is TargetPage. It shares CorrectionsManagerImageUpdated, told apart by
		/// the ECGMIDs value.
		/// </summary>
		private void VrsBackgroundCorrectionsManager_ImageUpdated(object sender, EventArgs e)
		{
			Page value = EBackgroundCorrectionsManager.VrsImageManager.TargetPage.Value;
			if (value != null && EBackgroundCorrectionsManager.VrsImageManager.ImageStatus == ImageStatus.TargetPage && CorrectionsManagerImageUpdated != null)
			{
                CorrectionsManagerImageUpdated(this, new ImageUpdatedEventArgs(value, EBackgroundCorrectionsManager.VrsImageManager.ImageStatus, ECGMIDs.EBackgroundCorrectionsManager));
			}
		}
		/// <summary>
		/// The sender is cast to VrsImageManager, which throws if this handler is attached to
		/// anything else. The handler below does the same for background corrections.
		/// </summary>
		private void ECorrectionsManager_NoRawImageInTargetPage(object sender, EventArgs e)
		{
			VrsImageManager vrsImageManager = (VrsImageManager)sender;
			Page value = vrsImageManager.TargetPage.Value;
			if (NoRawImageInTargetPage != null)
			{
                NoRawImageInTargetPage(this, new ImageUpdatedEventArgs(value, vrsImageManager.ImageStatus, ECGMIDs.ECorrectionsManager));
			}
		}
		private void EBackgroundCorrectionsManager_NoRawImageInTargetPage(object sender, EventArgs e)
		{
			VrsImageManager vrsImageManager = (VrsImageManager)sender;
			Page value = vrsImageManager.TargetPage.Value;
			if (NoRawImageInTargetPage != null)
			{
                NoRawImageInTargetPage(this, new ImageUpdatedEventArgs(value, vrsImageManager.ImageStatus, ECGMIDs.EBackgroundCorrectionsManager));
			}
		}
		/// <summary>
		/// This and the On* methods below raise their events only when there are subscribers;
		/// subclasses can override them to intercept.
		/// </summary>
		protected virtual void Raise_ScanStatusChanged(ScanStatusChangedEventArgs e)
		{
			if (ScanStatusChanged != null)
			{
                ScanStatusChanged(this, e);
			}
		}
		protected virtual void OnNewSheetAvailable(NewSheetAvailableEventArgs e)
		{
			if (NewSheetAvailable != null)
			{
                NewSheetAvailable(this, e);
			}
		}
		protected virtual void OnNewMultifeedSheetAvailable(NewSheetAvailableEventArgs e)
		{
			if (NewMultifeedSheetAvailable != null)
			{
                NewMultifeedSheetAvailable(this, e);
			}
		}
		protected virtual void OnNewRescannedSheetAvailable(NewRescannedSheetAvailableEventArgs e)
		{
			if (NewRescannedSheetAvailable != null)
			{
                NewRescannedSheetAvailable(this, e);
			}
		}
		protected virtual void OnNewInsertSheetAvailable(NewSheetAvailableEventArgs e)
		{
			if (NewInsertSheetAvailable != null)
			{
                NewInsertSheetAvailable(this, e);
			}
		}
		protected virtual void OnNextRescan(NextRescanEventArgs e)
		{
			if (NextRescan != null)
			{
                NextRescan(this, e);
			}
		}
		private ScanSettingsMode m_currentScanSettingsMode;
		private EScanSettingsManager m_EScanSettingsManager;
		private ECorrectionsManager m_ECorrectionsManager;
		private EBackgroundCorrectionsManager m_EBackgroundCorrectionsManager;
		private LogManager m_logManager;
		private Galtarix.Eclipse.EclipseTools.EclipseToolsManager m_eclipseToolsManager;
		private AppSettingsManager m_appSettingsManager;
		private Galtarix.Eclipse.Tools.UndoRedoManager m_undoRedoManager;
		private ScannerSource m_reservedScannerSource;
		private static EclipseScanManager m_eclipseScanManager;
		private InitStatus m_initStatus;
		private int m_nRescanSheetCount;
		private PerformanceUpdatedEventArgs m_PerformanceUpdatedEventArgs;
		/// <summary>
		/// Holds the pending flatbed rescan timer. RescanNext sets it back to null.
		/// </summary>
		private System.Threading.Timer m_timer;
		private ScanManager m_toolkitScanManager;
		private ScanMode m_currentScanMode;
		/// <summary>
		/// Starts empty rather than null.
		/// </summary>
		private List<ScannerInfo> m_scannerInfoList = new List<ScannerInfo>();
		private bool m_bChecktoWarningLastUsedScannerNotAvailable;
		private LicenseControllerGroupManager m_LicenseControllerGroupManager;
		private bool m_bReservingScanner;
		/// <summary>
		/// Matches RescanNext so it can be passed to BeginInvoke.
		/// </summary>
		private delegate void RescanNextCallBack(object obj);
	}
}
