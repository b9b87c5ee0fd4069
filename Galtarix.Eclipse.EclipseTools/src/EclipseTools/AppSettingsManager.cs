using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.OCR;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.Eclipse.EclipseTools
{
	/// <summary>
	/// The AppSettingsManager is a container around the settings and preferences of the Eclipse SDK
	/// </summary>
	public class AppSettingsManager: AppSettingsManagerBase, ISerialize
	{
		/// <summary>
		/// Delay in milliseconds before a balloon tooltip disappears (0 - never disappears)
		/// </summary>
		public static int BalloonDelay = 10000;

		/// <summary>
		/// Timer interval in milliseconds for timer to issue open batch request
		/// </summary>
		public static int OpenBatchRequestTimer = 500;

		/// <summary>
		/// Identifies the database version of the application.
		/// This is checked against the database provided at startup.
		/// </summary>
		public static string DatabaseVersion = "3.3";
		/// <summary>
		/// Not serialized, so it is not kept between sessions.
		/// </summary>
		public string ProductVersion = string.Empty;
		/// <summary>
		/// The batch states recognized by the application
		/// </summary>
		public List<BatchState> AvailableBatchStates = new List<BatchState>();

		/// <summary>
		/// The single instance of the settings
		/// </summary>
		static AppSettingsManager m_AppSettingsManager = null;

		/// <summary>
		/// The user role
		/// </summary>
		public RoleType RoleType;

		/// <summary>
		/// The role settings
		/// </summary>
		AppRole m_Role = new AppRole();

		/// <summary>
		/// The application data path
		/// </summary>
		public string AppDataPath = string.Empty;

		/// <summary>
		/// The maximum MRU jobs
		/// </summary>
		int m_MaximumMRUJobs = 8;

		/// <summary>
		/// The default location of the application window.
		/// By using a large negative number, if the location hasn't been specified
		/// the application will centre the screen in the window rather than position
		/// it in the top left corner.
		/// </summary>
		public static Point DefaultLocation = new Point(-10000, -10000);

		/// <summary>
		/// The default size of the application
		/// </summary>
		public static Size DefaultSize = new Size(-10000, -10000);

		/// <summary>
		/// The user name
		/// </summary>
		string m_UserName = string.Empty;

		/// <summary>
		/// The jobs path
		/// </summary>
		string m_JobsPath = string.Empty;

		/// <summary>
		/// The batches path
		/// </summary>
		string m_BatchesPath = string.Empty;

		/// <summary>
		/// The job templates path
		/// </summary>
		string m_JobTemplatesPath = string.Empty;

		/// <summary>
		/// The scan profiles path
		/// </summary>
		string m_ScanProfilesPath = string.Empty;

		/// <summary>
		/// The Application Profile Path
		/// </summary>
		static string m_AppProfile = string.Empty;
		/// <summary>
		/// The Role Settings Path
		/// </summary>
		string m_RolesPath = string.Empty;
		/// <summary>
		/// The Access Control Path
		/// </summary>
		string m_AccessControlPath = string.Empty;
		/// <summary>
		/// The Application Profile Path
		/// </summary>
		string m_AppProfilePath = string.Empty;
		/// <summary>
		/// The Scripts Path
		/// </summary>
		string m_ScriptsPath = string.Empty;

		/// <summary>
		/// The name of the app profile
		/// </summary>
		public const string c_AppProfileName = "App.AppProfile";
		/// <summary>
		/// The name of the express access file
		/// </summary>
		public const string c_ExpressAccessName = "ExpressAccess.XML";

		/// <summary>
		/// The theme name
		/// </summary>
		string m_ThemeName = string.Empty;

		/// <summary>
		/// The window state
		/// </summary>
		FormWindowState m_WindowState = FormWindowState.Maximized;

		/// <summary>
		/// The location
		/// </summary>
		Point m_Location = DefaultLocation;

		/// <summary>
		/// The size
		/// </summary>
		Size m_Size = DefaultSize;

		/// <summary>
		/// Is the ribbon minimzied
		/// </summary>
		bool m_IsRibbonMinimized = false;

		/// <summary>
		/// The maximum width for dragdrop
		/// </summary>
		int m_MaximumDragDropWidth = 700;

		/// <summary>
		/// Zoom mode for single image viewer
		/// </summary>
		EclipseZoomMode m_SingleImageViewer_ZoomMode = EclipseZoomMode.PageFit;

		/// <summary>
		/// Zoom scale for single image viewer
		/// </summary>
		int m_nSingleImageViewer_ZoomScale = 100;

		/// <summary>
		/// The Default Thumbnail Size
		/// </summary>
		int m_DefaultThumbnailDisplaySize = 100; //100%

		/// <summary>
		/// Is this the first time the application has been launched?
		/// </summary>
		bool m_IsFirstLaunch = true;

		/// <summary>
		/// What the viewfilter is set to
		/// </summary>
		BatchState m_BatchFilterState = BatchState.All;
		/// <summary>
		/// Displaying all jobs
		/// </summary>
		bool m_AllJobs = true;

		/// <summary>
		/// Displaying all users
		/// </summary>
		bool m_AllUsers;

		/// <summary>
		/// Log level 2
		/// </summary>
		LogLevel2 m_LogLevel = LogLevel2.LOG_INFORMATION;

		/// <summary>
		/// Open last used job
		/// </summary>
		bool m_OpenLastUsedJob = true;

		/// <summary>
		/// Automatically save the job
		/// </summary>
		bool m_AutoSave = true;
		/// <summary>
		/// Autorefresh Batches
		/// </summary>
		bool m_AutoRefresh = true;

		/// <summary>
		///  time-out period before refresh the batch list
		/// </summary>
		int m_AutoRefreshBatchesIdleTimeout = 60; // 60 seconds

		/// <summary>
		/// The auto save Batch idle-timeout
		/// </summary>
		int m_AutoSaveBatchIdleTimeout = 600; //600 seconds

		/// <summary>
		/// The auto save Job idle-timeout
		/// </summary>
		int m_AutoSaveJobIdleTimeout = 30; //30 seconds

		/// <summary>
		/// The auto export request idle-timeout
		/// </summary>
		int m_AutoExportRequestTime = 10; //10 seconds

		/// <summary>
		/// Last jobs checked
		/// </summary>
		string m_RecentJobsChecked = string.Empty;

		/// <summary>
		/// Last job used
		/// </summary>
		string m_LastJobUsed = EclipseToolsManager.GetLocalizedJobName("Scan to Desktop");

		/// <summary>
		/// Drop-down width for Index Value.
		/// </summary>
		int m_IndexDropDownWidth = 100;

		/// <summary>
		/// Drop-down number rows  for Index Value.
		/// </summary>
		int m_IndexDropDownRows = 4;

		/// <summary>
		/// Preference scanner name
		/// </summary>
		string m_strPreferenceScannerName = "FolderScan"; // Don't show this in the UI, just use it

		/// <summary>
		/// Maximum sheet number
		/// </summary>
		int m_MaximumSheetNumber = 99999999;

		/// <summary>
		/// Warning level of HDD space in MB
		/// </summary>
		int m_DiskSpace_WarningLevel = 1000;

		/// <summary>
		/// Stop level of HDD space in MB
		/// </summary>
		int m_DiskSpace_StopLevel = 500;

		/// <summary>
		/// Warning level of Application batch size in MB
		/// </summary>
		int m_BatchSize_WarningLevel = 10000;

		/// <summary>
		/// Stop level of Application batch size in MB
		/// </summary>
		int m_BatchSize_StopLevel = 11000;

		/// <summary>
		/// Confidence level threshold for classification 
		/// </summary>
		int m_Classifier_MinimumConfidence = 70;

		/// <summary>
		/// Selected scan settings button
		/// </summary>
		EclipseRibbonGroupType m_SelectedScanSettingsButton = EclipseRibbonGroupType.StandardScanSettings;

		/// <summary>
		/// Selected VRS corrections button
		/// </summary>
		EclipseRibbonGroupType m_SelectedVRSCorrectionsButton = EclipseRibbonGroupType.VrsCorrectionSettings;

		/// <summary>
		/// Additional buttons on the toolbar if the ribbon is not shown
		/// </summary>
		string m_AdditionalQATButtons = string.Empty;

		/// <summary>
		/// Automatically resolve scan offline errors
		/// </summary>
		bool m_ScanOfflineResolve = true;

		/// <summary>
		/// Automatically resolve feeder time out errors
		/// </summary>
		bool m_FeederTimeOutResolve = true;

		/// <summary>
		/// Automatically resolve stop key errors
		/// </summary>
		bool m_StopKeyResolve = true;

		/// <summary>
		/// Automatically resolve sensor errors
		/// </summary>
		bool m_ScannerPageSensorErrorResolve = true;

		/// <summary>
		/// Automatically resolve auto crop failures
		/// </summary>
		bool m_AutoCropFailureResolve = true;

		/// <summary>
		/// Automatically resolve auto deskew failures
		/// </summary>
		bool m_AutoDeskewFailureResolve = true;

		/// <summary>
		/// Automatically resolve multi feed failures
		/// </summary>
		bool m_bMultiFeedAutoResolve = true;

		/// <summary>
		/// The toolbar location
		/// </summary>
		EclipseQATID m_ToolbarLocation;

		/// <summary>
		/// Name of the button whose menu is currently shown
		/// </summary>
		string m_SelectedButtonMenuName = string.Empty;

		/// <summary>
		/// Performance properties we are normally shielded from
		/// </summary>
		bool m_PerformanceAdvanced = false;

		/// <summary>
		/// Serialized only from profile version 4 onwards.
		/// </summary>
		bool _overrideCommandLineOption = false;

		/// <summary>
		/// Disable All Admin
		/// </summary>
		bool m_DisableAllAdmin;

		/// <summary>
		/// Not written by Serialize. It is read only from profiles of versions 14 to 24.
		/// </summary>
		bool m_CorrectSkewByBlackSquaresVertically = true;  // Don't Allow users to change for now

		/// <summary>
		/// The last UI language
		/// </summary>
		string _lastUILanguage;

		/// <summary>
		/// Number of the pages to scan by auto save batch
		/// </summary>
		int m_AutoSaveBatchPerScanningPages = 10000;

		/// <summary>
		/// Auto save batch per pages
		/// </summary>
		bool m_AutoSaveBatchPerPages = true;

		/// <summary>
		/// The saved (between sessions) minimized/normal state
		/// of the batch list.
		/// </summary>
		BatchesListState m_BatchesListState = new BatchesListState();

		/// <summary>
		/// Disable the export confirmation
		/// </summary>
		bool m_DisableExportConfirmation = false;

		/// <summary>
		/// what would the value of Enum_DisableExportConfirmation be in order to set the value of m_Enum_DisableExportConfirmation?
		/// the value of Enum_DisableExportConfirmation (Yes = 0, No = 1, None = 2)
		/// </summary>
		EnumDisableExportConfirmation m_enumDisableExportConfirmation;

		/// <summary>
		/// Zonal barcode recognition threshold
		/// </summary>
		int m_zonalBarcodeThreshold = 70;

		/// <summary>
		/// Serialized from version 16 together with the zonal barcode threshold.
		/// </summary>
		bool m_showBarcodeZones = false;

		/// <summary>
		/// The selected UI language
		/// </summary>
		string m_selectedUILanguage = string.Empty;

		/// <summary>
		/// Event to notify that some setting was changed and we must apply it again in components
		/// </summary>
		public event EventHandler ApplicationSettingsChanged;

		/// <summary>
		/// Method to raising of event ApplicationSettingsChanged
		/// </summary>
		public void RaiseApplicationSettingsChanged()
		{
			// The null check keeps the call from throwing when nothing is subscribed.
			if( ApplicationSettingsChanged != null )
				ApplicationSettingsChanged( this, new EventArgs() );
		}

		/// <summary>
		/// User to Progress Scan Batch
		/// </summary>
		int m_RefreshRatePerScanningPages = 36;

		/// <summary>
		/// Determine of to use FRE9 defaults for PDF optimization ...
		/// </summary>
		bool m_UseFre9Defaults;
		/// <summary>
		/// Maximum compression process memory 
		/// </summary>
		bool m_CreateImageDocumentsInMemory = true;
		/// <summary>
		/// The PDF and export settings below have no setters. They change only when read from a
		/// profile.
		/// </summary>
		int m_MaximumPDFCompressionProcessMemory = 200;
		bool m_MPMSequentialExport = false;
		string m_strEngineFontNamesFilter = "Auto";
        int m_NumberOfDocsOrPagesCheckedForCompressionProcess = 500;
		int m_JpegQualityForExportPDF = 70;
		bool m_bPDFCorrectSkew = false;
		/// <summary>
		/// The default is reapplied when reading the skew modes fails.
		/// </summary>
		string[] m_strPDFCorrectSkewModes = { "2D" };
		bool m_bUseFolderSeparatorFromIndexValue = false;
		string m_strPredefinedProfile = "DCS";
		bool m_bSuperCompressionUseJBIG2 = true;
		bool m_bUseOneTouchOcrApi = true;
		#region Get and Set Properties

		public AppRole Role
		{
			get{ return m_Role;}
			set{m_Role = value;}
		}

		/// <summary>
		/// Batches dialog window state
		/// </summary>
		public BatchesListState BatchesListState
		{
			get{ return m_BatchesListState;}
			set{m_BatchesListState = value;}
		}

		/// <summary>
		/// The user name
		/// </summary>
		public string UserName
		{
			get{ return m_UserName;}
			set{m_UserName = value;}
		}

		/// <summary>
		/// The jobs path
		/// </summary>
		public string JobsPath
		{
			get{ return m_JobsPath;}
			set{m_JobsPath = value;}
		}

		/// <summary>
		/// Get and set the batches path
		/// </summary>
		public string BatchesPath
		{
			get{ return m_BatchesPath;}
			set{m_BatchesPath = value;}
		}

		/// <summary>
		/// Get and set the maximum mru jobs
		/// </summary>
		public int MaximumMRUJobs
		{
			get{ return m_MaximumMRUJobs;}
			set{m_MaximumMRUJobs = value;}
		}

		/// <summary>
		/// Get and set the job templates path
		/// </summary>
		public string JobTemplatesPath
		{
			get{ return m_JobTemplatesPath;}
			set{m_JobTemplatesPath = value;}
		}

		/// <summary>
		/// Get and set the scan profiles path
		/// </summary>
		public string ScanProfilesPath
		{
			get{ return m_ScanProfilesPath;}
			set{m_ScanProfilesPath = value;}
		}

		/// <summary>
		/// Get and set the theme name
		/// </summary>
		public string ThemeName
		{
			get{ return m_ThemeName;}
			set{m_ThemeName = value;}
		}

		/// <summary>
		/// Get and set the window state
		/// </summary>
		public FormWindowState WindowState
		{
			get{ return m_WindowState;}
			set{m_WindowState = value;}
		}

		/// <summary>
		/// Get and set the location
		/// </summary>
		public Point Location
		{
			get{ return m_Location;}
			set{m_Location = value;}
		}

		/// <summary>
		/// Get and set the size
		/// </summary>
		public Size Size
		{
			get{ return m_Size;}
			set{m_Size = value;}
		}

		/// <summary>
		/// Get and set is the ribbon minimized
		/// </summary>
		public bool IsRibbonMinimized
		{
			get{ return m_IsRibbonMinimized;}
			set{ m_IsRibbonMinimized = value;}
		}

		/// <summary>
		/// Get and set the maximum DragDrop width
		/// </summary>
		public int MaximumDragDropWidth
		{
			get { return m_MaximumDragDropWidth; }
			set { m_MaximumDragDropWidth = value; }
		}

		/// <summary>
		/// Set or get the single imager viewer's Zoom Mode
		/// </summary>
		public EclipseZoomMode SingleImageViewer_ZoomMode
		{
			get { return m_SingleImageViewer_ZoomMode; }
			set { m_SingleImageViewer_ZoomMode = value; }
		}
		/// <summary>
		/// Set or get the single imager viewer's Zoom Scale
		/// </summary>
		public int SingleImageViewer_ZoomScale
		{
			get { return m_nSingleImageViewer_ZoomScale; }
			set { m_nSingleImageViewer_ZoomScale = value; }
		}

		/// <summary>
		/// Get and Set the DefaultThumbnailDisplaySize
		/// </summary>
		public int DefaultThumbnailDisplaySize
		{
			get{ return m_DefaultThumbnailDisplaySize;}
			set{m_DefaultThumbnailDisplaySize = value;}
		}

		/// <summary>
		/// Get and Set log level
		/// </summary>
		public LogLevel2 LogLevel
		{
			get{ return m_LogLevel;}
			set{ m_LogLevel = value;}
		}

		/// <summary>
		/// Open the last used job on the next eclipse session.
		/// </summary>
		public bool OpenLastUsedJob
		{
			get{ return m_OpenLastUsedJob;}
			set{ m_OpenLastUsedJob = value;}
		}

		/// <summary>
		/// Property to automatically save jobs
		/// </summary>
		public bool AutoSave
		{
			get{ return m_AutoSave;}
			set{m_AutoSave = value;}
		}

		public bool AutoRefresh
		{
			get{ return m_AutoRefresh;}
			set{m_AutoRefresh = value;}
		}

		public int AutoRefreshBatchesIdleTimeout
		{
			get{ return m_AutoRefreshBatchesIdleTimeout;}
			set{m_AutoRefreshBatchesIdleTimeout = value;}
		}

		/// <summary>
		/// The auto save Batch idle-timeout
		/// </summary>
		public int AutoSaveBatchIdleTimeout
		{
			get{ return m_AutoSaveBatchIdleTimeout;}
			// Values of 0 or below are stored as 1.
			set{m_AutoSaveBatchIdleTimeout = (value <= 0) ? 1 : value;}
                }
		/// <summary>
		/// The auto save Job idle-timeout
		/// </summary>
		public int AutoSaveJobIdleTimeout
		{
			get{ return m_AutoSaveJobIdleTimeout;}
			set{m_AutoSaveJobIdleTimeout = value;}
		}

		/// <summary>
		/// Get and set the types of jobs ahve already been checked for usage with this version
		/// </summary>
		public string RecentJobsChecked
		{
			get{ return m_RecentJobsChecked;}
			set{m_RecentJobsChecked = value;}
		}

		/// <summary>
		/// Get and set is this the first time the application has been launched?
		/// </summary>
		public bool IsFirstLaunch
		{
			get{ return m_IsFirstLaunch;}
			set{m_IsFirstLaunch = value;}
		}

		/// <summary>
		/// Get and set show all jobs
		/// </summary>
		public bool AllJobs
		{
			get{ return m_AllJobs;}
			set{m_AllJobs = value;}
		}

		/// <summary>
		/// Show all users
		/// </summary>
		public bool AllUsers
		{
			get { return m_AllUsers; }
			set { m_AllUsers = value; }
		}

		/// <summary>
		/// Get and set the batch filter state
		/// </summary>
		public BatchState BatchFilterState
		{
			get{ return m_BatchFilterState;}
			set{m_BatchFilterState = value;}
		}

		/// <summary>
		/// The last jobs the user has used
		/// </summary>
		public string LastJobUsed
		{
			get{ return m_LastJobUsed;}
			set{m_LastJobUsed = value;}
		}

		/// <summary>
		/// Drop-down width for Index Value.
		/// </summary>
		public int IndexDropDownWidth
		{
			get{ return m_IndexDropDownWidth;}
			set{m_IndexDropDownWidth = value;}
		}

		/// <summary>
		/// Drop-down number rows  for Index Value.
		/// </summary>
		public int IndexDropDownRows
		{
			get{ return m_IndexDropDownRows;}
			set{m_IndexDropDownRows = value;}
		}

		/// <summary>
		/// Get and set the preference scanner name - in reality FolderScanner at present
		/// </summary>
		public string PreferenceScannerName
		{
			get{ return m_strPreferenceScannerName;}
			set{m_strPreferenceScannerName = value;}
		}

		/// <summary>
		/// Get and set the maximum sheet number
		/// </summary>
		public int MaximumSheetNumber
		{
			get{ return m_MaximumSheetNumber;}
			set{m_MaximumSheetNumber = value;}
		}

		/// <summary>
		/// Get and set Selected scan settings button
		/// </summary>
		public EclipseRibbonGroupType SelectedScanSettingsButton
		{
			get{ return m_SelectedScanSettingsButton;}
			set{m_SelectedScanSettingsButton = value;}
		}

		/// <summary>
		/// Get and set Selected VRS correction button
		/// </summary>
		public EclipseRibbonGroupType SelectedVRSCorrectionsButton
		{
			get{ return m_SelectedVRSCorrectionsButton;}
			set{m_SelectedVRSCorrectionsButton = value;}
		}

		/// <summary>
		/// Get the maximum index field count
		/// </summary>
		public int MaximumIndexFieldCount
		{
			// Fixed at 10. It is not stored in the profile.
			get{ return 10;}
		}

		/// <summary>
		/// Get and set the additional QAT buttons
		/// </summary>
		public string AdditionalQATButtons
		{
			get{ return m_AdditionalQATButtons;}
			set{m_AdditionalQATButtons = value;}
		}

		/// <summary>
		/// Get and set the scan offline resolve flag
		/// </summary>
		public bool ScanOfflineResolve
		{
			get{ return m_ScanOfflineResolve;}
			set{m_ScanOfflineResolve = value;}
		}

		/// <summary>
		/// Get and set the feeder time out resoleve flag
		/// </summary>
		public bool FeederTimeOutResolve
		{
			get{ return m_FeederTimeOutResolve;}
			set{m_FeederTimeOutResolve = value;}
		}

		/// <summary>
		/// Get and set the stop key resolve flag
		/// </summary>
		public bool StopKeyResolve
		{
			get{ return m_StopKeyResolve;}
			set{m_StopKeyResolve = value;}
		}

		/// <summary>
		/// Get and set the scanner page sensor error resolve flag
		/// </summary>
		public bool ScannerPageSensorErrorResolve
		{
			get{ return m_ScannerPageSensorErrorResolve;}
			set{m_ScannerPageSensorErrorResolve = value;}
		}

		/// <summary>
		/// Get and set the auto crop failure resolve flag
		/// </summary>
		public bool AutoCropFailureResolve
		{
			get{ return m_AutoCropFailureResolve;}
			set{m_AutoCropFailureResolve = value;}
		}

		/// <summary>
		/// Get and set the auto deskew failure resolve flag
		/// </summary>
		public bool AutoDeskewFailureResolve
		{
			get{ return m_AutoDeskewFailureResolve;}
			set{m_AutoDeskewFailureResolve = value;}
		}

		/// <summary>
		/// Get and set the multi feed auto resolve flag
		/// </summary>
		public bool MultiFeedAutoResolve
		{
			get{ return m_bMultiFeedAutoResolve;}
			set{m_bMultiFeedAutoResolve = value;}
		}

		/// <summary>
		/// Set and get the tooblar location
		/// </summary>
		public EclipseQATID ToolbarLocation
		{
			get{ return m_ToolbarLocation;}
			set{ m_ToolbarLocation = value;}
		}

		/// <summary>
		///  Set and get the selected drop-down menu name
		/// </summary>
		public string SelectedButtonMenuName
		{
			get{ return m_SelectedButtonMenuName;}
			set{m_SelectedButtonMenuName = value;}
		}

		public bool PerformanceAdvanced
		{
			get{ return m_PerformanceAdvanced;}
			set{m_PerformanceAdvanced = value;}
		}

		public bool OverrideCommandLineOption
		{
			get => _overrideCommandLineOption;
			set => _overrideCommandLineOption = value;
		}

		/// <summary>
		/// Get and set the disable all admin flag
		/// </summary>
		public bool DisableAllAdmin
		{
			get{ return m_DisableAllAdmin;}
			set{m_DisableAllAdmin = value;}
		}

		/// <summary>
		/// Warning level of Application batch size in MB
		/// </summary>
		public int BatchSize_WarningLevel
		{
			get{ return m_BatchSize_WarningLevel;}
			set{m_BatchSize_WarningLevel = value;}
		}
		
		/// <summary>
		/// Stop level of Application batch size in MB
		/// </summary>
		public int BatchSize_StopLevel
		{
			get{ return m_BatchSize_StopLevel;}
			set{m_BatchSize_StopLevel = value;}
		}

		/// <summary>
		/// Get and set the Last UILanguage
		/// </summary>
		public string LastUILanguage
		{
			get { return _lastUILanguage; }
			set { _lastUILanguage = value; }
		}

		/// <summary>
		/// Confidence level threshold for classification 
		/// </summary>
		public int Classifier_MinimumConfidence
		{
			get{ return m_Classifier_MinimumConfidence;}
			set{ m_Classifier_MinimumConfidence = value;}
		}
		/// <summary>
		/// Number of page to auto save batch
		/// </summary>

		public int AutoSaveBatchPerScanningPages
		{
			get{ return m_AutoSaveBatchPerScanningPages;}
			// Values of 0 or below are stored as 1, in the same way as at load time.
			set{ m_AutoSaveBatchPerScanningPages = (value <= 0) ? 1 : value;}
		}
		/// <summary>
		/// Auto save batch per pages
		/// </summary>

		public bool AutoSaveBatchPerPages											  
		{
			get{ return m_AutoSaveBatchPerPages;}
			set{ m_AutoSaveBatchPerPages = value;}
		}
		/// <summary>
		/// Get and set the roles path
		/// </summary>
		public string RolesPath
		{
			get{ return m_RolesPath;}
			set{m_RolesPath = value;}
		}
		/// <summary>
		/// Get and set the Access Control path
		/// </summary>
		public string AccessControlPath
		{
			get{ return m_AccessControlPath;}
			set{m_AccessControlPath = value;}
		}
		public string AppProfilePath
		{
			get{ return m_AppProfilePath;}
			set{m_AppProfilePath = value;}
		}
		/// <summary>
		/// Get and set the scripts path
		/// </summary>
		public string ScriptsPath
		{
			get{ return m_ScriptsPath;}
			set{m_ScriptsPath = value;}
		}

		/// <summary>
		/// Get or set the flag indicating if auto export is enabled
		/// </summary>
		public bool AutoExport
		{
			get { return m_bAutoExport; }
			set { m_bAutoExport = value; }
		}
		/// <summary>
		/// Read from the profile only from version 10 onwards, and otherwise defaults to true.
		/// </summary>
		bool m_bAutoExport = true;

		/// <summary>
		/// Get and set the auto export request time
		/// </summary>
		public int AutoExportRequestTime
		{
			get{ return m_AutoExportRequestTime;}
			set{ m_AutoExportRequestTime = value;}
		}

		/// <summary>
		/// The Zonal Barcode threshold
		/// </summary>
		public int ZonalBarcodeThreshold
		{
			get { return m_zonalBarcodeThreshold; }
			set { m_zonalBarcodeThreshold = value; }
		}
		/// <summary>
		/// Set or get the show barcode zones flag
		/// </summary>
		public bool ShowBarcodeZones
		{
			get { return m_showBarcodeZones; }
			set { m_showBarcodeZones = value; }
		}

		/// <summary>
		/// The selected UI language
		/// </summary>

		public string SelectedUILanguage
		{
			get { return m_selectedUILanguage; }
			set { m_selectedUILanguage = value; }

		}
		/// <summary>
		/// The correction method to skew - not be used at present
		/// </summary>
		/// 
		public bool CorrectSkewByBlackSquaresVertically
		{
			// Read-only. From version 25 the value is neither read from nor written to the
			// profile.
			get { return m_CorrectSkewByBlackSquaresVertically; }
		}

		/// <summary>
		/// Disable the export confirmation
		/// </summary>
		public bool DisableExportConfirmation
		{
			get
			{
				// Starts as true, so an enum value not matched by the switch returns true.
				bool bDisableExportConfirmation = true;
				switch (m_enumDisableExportConfirmation)
				{
					case EnumDisableExportConfirmation.Yes:
						bDisableExportConfirmation = true;
						break;
					case EnumDisableExportConfirmation.No:
						bDisableExportConfirmation = false;
						break;
					// None and Error both defer to the flag read from the profile.
					case EnumDisableExportConfirmation.None:
						bDisableExportConfirmation = m_DisableExportConfirmation;
						break;
					case EnumDisableExportConfirmation.Error:
						bDisableExportConfirmation = m_DisableExportConfirmation;
						break;
					default:
						break;
				}
				return bDisableExportConfirmation;
			}
		}

		/// <summary>
		/// Write-only. It changes the result of DisableExportConfirmation but is never serialized.
		/// </summary>
		public EnumDisableExportConfirmation Enum_DisableExportConfirmation
		{
			set { m_enumDisableExportConfirmation = value;}
		}
		/// <summary>
		/// Get the refresh rate per the number of scanned pages 
		/// </summary>
		public int RefreshRatePerScanningPages 
		{
			// There is no setter. The value changes only when read from a profile, where it is
			// clamped to at least 1.
			get{ return m_RefreshRatePerScanningPages;}
		}

		/// <summary>
		/// Determine of to use FRE9 defaults for PDF optimization ...
		/// </summary>
		public bool UseFre9Defaults
		{
			// There is no setter, and the value is not written by Serialize.
			get { return m_UseFre9Defaults; }
		}

		/// <summary>
		/// Use In memory Image Documents in Export Stage
		/// </summary>
		public bool CreateImageDocumentsInMemory
		{
			// There is no setter, and the value is not written by Serialize.
			get { return m_CreateImageDocumentsInMemory; }
		}

		/// <summary>
		/// Maximum compression memory 
		/// </summary>
		public int MaximumPDFCompressionProcessMemory
		{
			get { return m_MaximumPDFCompressionProcessMemory; }
		}

		/// <summary>
		/// Determines If the MPM Export is performed using a external thread or not.	
		/// </summary>
		public bool MPMSequentialExport
		{
			// There is no setter, and the value is not written by Serialize.
			get { return m_MPMSequentialExport; }
		}

		/// <summary>
		/// Number of docs checked in export process for compression
		/// </summary>
        /// <returns value="number of docs checked">Number of docs checked for compression </returns>
		public int NumberOfDocsOrPagesCheckedForCompressionProcess
		{
			get { return m_NumberOfDocsOrPagesCheckedForCompressionProcess; }
		}

		/// <summary>
		/// Export JPEG Quality for PDF
		/// </summary>
		public int JpegQualityForExportPDF
		{
			get { return m_JpegQualityForExportPDF; }
		}

        /// <summary>
        /// Engine Font Names filter
        /// </summary>
        public string EngineFontNamesFilter
        {
			// There is no setter, and the value is not written by Serialize.
			get { return m_strEngineFontNamesFilter; }
        }

        /// <summary>
        /// Determines if the corrected skew on PDF documents should be performed. 
        /// </summary>
        public bool PDFCorrectSkew
        {
            get { return m_bPDFCorrectSkew; }
        }

		/// <summary>
		/// Specifies the correct skew granularity(ies) - supported by PDF optimizer
		/// </summary>
		public string[] PDFCorrectSkewModes
		{
			get { return m_strPDFCorrectSkewModes; }
		}

		/// <summary>
		/// Determines if the given index value is used to create a folder structure on export
		/// </summary>
		public bool UseFolderSeparatorFromIndexValue
		{
			get { return m_bUseFolderSeparatorFromIndexValue; }
		}

		/// <summary>
		/// Specifies the pre-defined profile for PDF optimizer
		/// </summary>
		public string PredefinedProfile
		{
			// There is no setter, and the value is not written by Serialize.
			get { return m_strPredefinedProfile; }
		}

		/// <summary>
		/// Determines if we use JBIG2 for super-compressed PDF documents
		/// </summary>
		public bool SuperCompressionUseJBIG2
		{
			get { return m_bSuperCompressionUseJBIG2; }
		}

		/// <summary>
		/// There is no setter. The value is read from the profile, falling back to true if the read
		/// fails.
		/// </summary>
		public bool UseOneTouchOcrApi
		{
			get { return m_bUseOneTouchOcrApi; }
		}

		#endregion Get and Set Properties

		/// <summary>
		/// Fetch a single instance of the AppSettingsManager
		/// </summary>
		/// <returns>AppSettingsManager</returns>
		public static AppSettingsManager GetInstance()
		{
			// Returns null until CreateInstance has run.
			return m_AppSettingsManager;
		}

		/// <summary>
		/// Creates a new instance of an AppSettingsManager
		/// </summary>
		/// <param name="userName">User name</param>
		/// <param name="jobsPath">Path of the jobs directory</param>
		/// <param name="batchesPath">Path of the batches directory</param>
		/// <param name="jobTemplatesPath">Path of the job templates directory</param>
		/// <param name="scanProfilesPath">Path of the scan profiles directory</param>
		/// <param name="appDataPath">Application Specific Data Path</param>
		/// <param name="rolesPath">Path of the role settings files</param>
		/// <param name="appProfilePath">Path of the app profile files</param>
		/// <param name="accessControlPath">Path of the security role files</param>
		/// <param name="roleType">The role type of the application</param>
		/// <param name="themeName">The theme name</param>
		/// <param name="scriptsPath">The path to the scripts</param>
		/// <returns>A newly created AppSettingsManager</returns>
		public static AppSettingsManager CreateInstance(string userName, string jobsPath, string batchesPath, string jobTemplatesPath, string scanProfilesPath, string appDataPath,
			string rolesPath, string appProfilePath, string accessControlPath, RoleType roleType, string themeName, string scriptsPath)
		{
			// The instance created here is replaced by the result of LoadSettings just below.
			if (m_AppSettingsManager == null)
			{
				m_AppSettingsManager = new AppSettingsManager();
			}

			// LoadSettings replaces the instance created just above with the one read from the
			// profile, so the object from the null check only survives if LoadSettings hands it
			// back.
			m_AppSettingsManager = LoadSettings(userName, jobsPath, batchesPath, jobTemplatesPath, scanProfilesPath, appDataPath, rolesPath, appProfilePath, accessControlPath, roleType, themeName, scriptsPath);
			// The cached copy is a snapshot taken at load time. SaveSettings writes this snapshot,
			// not the live object, when DisableAllAdmin is set. It comes from MemberwiseClone, so
			// reference members such as Role, BatchesListState, AvailableBatchStates and the
			// skew-mode array are shared with the live instance.
			AppSettingsManagerCached.GetInstance().AppSettingsManager = m_AppSettingsManager.Clone();

			return m_AppSettingsManager;
		}

		/// <summary>
		/// See if a ribbon item is visible
		/// </summary>
		/// <param name="ribbonItemID">The ribbon item id</param>
		/// <returns>true / false</returns>
		public bool GetRibbonItemVisible(EclipseRibbonItemID ribbonItemID)
		{
			// Visibility is looked up by the enum member's name as a string. Renaming an
			// EclipseRibbonItemID member changes which role entry is matched.
			return Role.GetVisible(ribbonItemID.ToString());
		}

		/// <summary>
		/// Translate to batch header state from BatchState
		/// </summary>
		/// <param name="batchState">batch state</param>
		/// <returns>batch header state</returns>
		static Galtarix.Eclipse.DataContract.BatchHeaderState GetBatchHeaderState(BatchState batchState)
		{
			switch (batchState)
			{
				case BatchState.Scan : 
					return Galtarix.Eclipse.DataContract.BatchHeaderState.Scan;
				case BatchState.Index : 
					return Galtarix.Eclipse.DataContract.BatchHeaderState.Index;
				case BatchState.Export : 
					return Galtarix.Eclipse.DataContract.BatchHeaderState.Export;
				case BatchState.Exported : 
					return Galtarix.Eclipse.DataContract.BatchHeaderState.Exported;
				case BatchState.Error :
					return Galtarix.Eclipse.DataContract.BatchHeaderState.Error;
				default:
					// Any state without its own mapping, including All, becomes Any.
					return Galtarix.Eclipse.DataContract.BatchHeaderState.Any;
			}
		}
		/// <summary>
		///Convert the enum for batch state to a list
		/// </summary>
		/// <param name="currentState">current batch state</param>
		/// <param name="availableFilterStates">available batch states</param>
		/// <returns></returns>
		public static List<Galtarix.Eclipse.DataContract.BatchHeaderState> GetBatchHeaderStates(BatchState currentState, List<BatchState> availableFilterStates)
		{
			List<Galtarix.Eclipse.DataContract.BatchHeaderState> rtn = new List<Galtarix.Eclipse.DataContract.BatchHeaderState>();
			// This depends on the BatchState order. Every value up to Error is a single state, and
			// All expands into the available states. Any other value returns an empty list.
			if ( currentState <= BatchState.Error )
			{
				rtn.Add(GetBatchHeaderState(currentState));
			}
			else if ( currentState == BatchState.All )
			{
				foreach ( BatchState bs in availableFilterStates )
				{
					// All is skipped so that only concrete states are passed on as filters.
					if ( bs != BatchState.All )
					{
						rtn.Add(GetBatchHeaderState(bs));
					}
				}	
			}
			return rtn;
		}
		/// <summary>
		/// See if a ribbon tab group is visible
		/// </summary>
		/// <param name="ribbonTabGroupID">The ribbon tab group id</param>
		/// <returns>true / false</returns>
		public bool GetRibbonPageGroupVisible(EclipseRibbonTabGroupID ribbonTabGroupID)
		{
			// Looked up by the enum member name, in the same way as ribbon items.
			return Role.GetVisible(ribbonTabGroupID.ToString());
		}

		/// <summary>
		/// See if a ribbon page is visible
		/// </summary>
		/// <param name="ribbonTabID">The ribbon tab id</param>
		/// <returns>true / false</returns>
		public bool GetRibbonPageVisible(EclipseRibbonTabID ribbonTabID)
		{
			// Looked up by the enum member name, in the same way as ribbon items.
			return Role.GetVisible(ribbonTabID.ToString());
		}

		public bool GetRibbonGroupTypeVisible(EclipseRibbonGroupType ribbonGroupType)
		{
			// Looked up by the enum member name, in the same way as ribbon items.
			return Role.GetVisible(ribbonGroupType.ToString());
		}


		#region ISerialize Members

		/// <summary>
		/// Return the class version
		/// </summary>
		public int ClassVersion
		{
			// Deserialize compares this number against the version stored in the file. Raise it
			// whenever a key is added or retired, and guard the new read with a matching version
			// check.
			get{ return 25;}
		}

		/// <summary>
		/// Serialize using the serializer
		/// </summary>
		/// <param name="serializer"></param>
		public void Serialize(Serializer serializer)
		{	
			// The key names written here must match the ones Deserialize reads. A renamed key
			// stops being found in existing profiles.
			serializer.Write("MaximumMRUJobs", m_MaximumMRUJobs);
			serializer.Write("JobsPath", m_JobsPath);
			serializer.Write("BatchesPath", m_BatchesPath);
			serializer.Write("JobTemplatesPath", m_JobTemplatesPath);
			serializer.Write("ScanProfilesPath", m_ScanProfilesPath);
			serializer.Write("ThemeName", m_ThemeName);
			serializer.Write("WindowState", m_WindowState);
			serializer.Write("Location", m_Location);
			serializer.Write("Size", m_Size);
			serializer.Write("IsRibbonMinimized", m_IsRibbonMinimized);
			serializer.Write("SingleImageViewer_ZoomMode", m_SingleImageViewer_ZoomMode);
			serializer.Write("SingleImageViewer_ZoomScale", m_nSingleImageViewer_ZoomScale);
			serializer.Write("DefaultThumbnailDisplaySize", m_DefaultThumbnailDisplaySize);
			serializer.Write("IsFirstLaunch", m_IsFirstLaunch);
			serializer.Write("LogLevel2", m_LogLevel);
			serializer.Write("OpenLastUsedJob", m_OpenLastUsedJob);
			serializer.Write("RecentJobsChecked", m_RecentJobsChecked);
			serializer.Write("LastJobUsed", m_LastJobUsed);
			serializer.Write("PreferenceScannerName", PreferenceScannerName);
			serializer.Write("MaximumSheetNumber", m_MaximumSheetNumber);
			serializer.Write("DiskSpace_WarningLevel", m_DiskSpace_WarningLevel);
			serializer.Write("DiskSpace_StopLevel", m_DiskSpace_StopLevel);
			serializer.Write("SelectedScanSettingsButton", m_SelectedScanSettingsButton);
			serializer.Write("SelectedVRSCorrectionsButton", m_SelectedVRSCorrectionsButton);
			serializer.Write("AdditionalQATButtons", m_AdditionalQATButtons);
			serializer.Write("ToolbarLocation", m_ToolbarLocation);
			serializer.Write("MultiFeedAutoResolve", m_bMultiFeedAutoResolve);
			serializer.Write("ScanOfflineResolve", m_ScanOfflineResolve);
			serializer.Write("FeederTimeOutResolve", m_FeederTimeOutResolve);
			serializer.Write("StopKeyResolve", m_StopKeyResolve);
			serializer.Write("ScannerPageSensorErrorResolve", m_ScannerPageSensorErrorResolve);
			serializer.Write("SelectedButtonMenuName", m_SelectedButtonMenuName);
			serializer.Write("PerformanceAdvanced", m_PerformanceAdvanced);
			serializer.Write("AutoSave", m_AutoSave);
			serializer.Write("AutoSaveBatchIdleTimeout", m_AutoSaveBatchIdleTimeout);
			serializer.Write("AutoSaveJobIdleTimeout", m_AutoSaveJobIdleTimeout);
			serializer.Write("OverrideCommandLineOption", _overrideCommandLineOption);
			serializer.Write("BatchSize_WarningLevel", m_BatchSize_WarningLevel);
			serializer.Write("BatchSize_StopLevel", m_BatchSize_StopLevel);
			serializer.Write("LastUILanguage", _lastUILanguage);
			serializer.Write("Classifier_MinimumConfidence",m_Classifier_MinimumConfidence);
			serializer.Write("AllUsers", m_AllUsers);
			serializer.Write("AllJobs", m_AllJobs);			
			serializer.Write("BatchesListState", m_BatchesListState);
			serializer.Write("AutoRefresh", m_AutoRefresh);
			serializer.Write("AutoRefreshBatchesIdleTimeout", m_AutoRefreshBatchesIdleTimeout);
			serializer.Write("AutoExport", m_bAutoExport);
			serializer.Write("AutoExportRequestTime", m_AutoExportRequestTime);

			serializer.Write("BatchFilterState", m_BatchFilterState);
			serializer.Write("IndexDropDownWidth", m_IndexDropDownWidth);
			serializer.Write("IndexDropDownRows", m_IndexDropDownRows);			
			serializer.Write("AutoSaveBatchPerScanningPages", m_AutoSaveBatchPerScanningPages);
			serializer.Write("AutoSaveBatchPerPages", m_AutoSaveBatchPerPages);
			// The flag is stored as the text of an integer, so true becomes "1" and false becomes
			// "0". Deserialize reads it back as an int.
			serializer.Write("DisableExportConfirmation", Convert.ToInt32(m_DisableExportConfirmation).ToString());
			serializer.Write("ZonalBarcodeThreshold", m_zonalBarcodeThreshold);
			serializer.Write("ShowBarcodeZones", m_showBarcodeZones);
			serializer.Write("SelectedUILanguage", m_selectedUILanguage);			
			serializer.Write("RefreshRatePerScanningPages",m_RefreshRatePerScanningPages);
			serializer.Write("MaximumPDFCompressionProcessMemory",m_MaximumPDFCompressionProcessMemory);
			serializer.Write("NumberOfDocsOrPagesCheckedForCompressionProcess", m_NumberOfDocsOrPagesCheckedForCompressionProcess);
			serializer.Write("JpegQualityForExportPDF", m_JpegQualityForExportPDF);
			serializer.Write("PDFCorrectSkew", m_bPDFCorrectSkew);
			// The modes are joined with commas, so { "A", "B" } is written as "A,B".
			string strPDFCorrectSkewModes = String.Join(",", m_strPDFCorrectSkewModes);
			serializer.Write("PDFCorrectSkewModes", strPDFCorrectSkewModes);
			serializer.Write("UseFolderSeparatorFromIndexValue", m_bUseFolderSeparatorFromIndexValue);
			serializer.Write("UseOneTouchOcrApi", m_bUseOneTouchOcrApi);
			serializer.Write("SuperCompressionUseJBIG2", m_bSuperCompressionUseJBIG2);
		}

		/// <summary>
		/// Deserialize using the deserializer
		/// </summary>
		/// <param name="deserializer"></param>
        /// <param name="classVersion"></param>
		public void Deserialize(Deserializer deserializer, int classVersion)
		{
			// Reads follow the version gates below. Keys without a gate are expected in every
			// profile version.
			m_MaximumMRUJobs = deserializer.Read<int>("MaximumMRUJobs");
			m_JobsPath = deserializer.Read<string>("JobsPath");
			m_BatchesPath = deserializer.Read<string>("BatchesPath");
			m_JobTemplatesPath = deserializer.Read<string>("JobTemplatesPath");
			m_ScanProfilesPath = deserializer.Read<string>("ScanProfilesPath");
			m_ThemeName = deserializer.Read<string>("ThemeName");
			m_WindowState = deserializer.Read<FormWindowState>("WindowState");
			m_Location = deserializer.Read<Point>("Location");
			m_Size = deserializer.Read<Size>("Size");
			m_IsRibbonMinimized = deserializer.Read<bool>("IsRibbonMinimized");
			m_SingleImageViewer_ZoomMode  = deserializer.Read<EclipseZoomMode>("SingleImageViewer_ZoomMode");
			m_nSingleImageViewer_ZoomScale  = deserializer.Read<int>("SingleImageViewer_ZoomScale");
			m_DefaultThumbnailDisplaySize = deserializer.Read<int>("DefaultThumbnailDisplaySize");
			m_IsFirstLaunch = deserializer.Read<bool>("IsFirstLaunch");
			m_LogLevel = deserializer.Read<LogLevel2>("LogLevel2");
			m_OpenLastUsedJob = deserializer.Read<bool>("OpenLastUsedJob");
			m_RecentJobsChecked = deserializer.Read<string>("RecentJobsChecked");
			m_LastJobUsed = deserializer.Read<string>("LastJobUsed");
			PreferenceScannerName = deserializer.Read<string>("PreferenceScannerName");
			// Profiles at version 2 or below still carry a capabilities entry. It is read and then
			// discarded.
			if (classVersion <= 2)
			{
				// PreferenceScannerCapabilies instance not needed anymore, but still has to read from the file
				ScannerCapabilities scannerCapabilities = deserializer.Read<ScannerCapabilities>("PreferenceScannerCapabilities");
			}
			m_MaximumSheetNumber = deserializer.Read<int>("MaximumSheetNumber");
			m_DiskSpace_WarningLevel = deserializer.Read<int>("DiskSpace_WarningLevel");
			m_DiskSpace_StopLevel = deserializer.Read<int>("DiskSpace_StopLevel");
			m_SelectedScanSettingsButton = deserializer.Read<EclipseRibbonGroupType>("SelectedScanSettingsButton");
			m_SelectedVRSCorrectionsButton = deserializer.Read<EclipseRibbonGroupType>("SelectedVRSCorrectionsButton");
			m_AdditionalQATButtons = deserializer.Read<string>("AdditionalQATButtons");
			m_ToolbarLocation = deserializer.Read<EclipseQATID>("ToolbarLocation");
			m_bMultiFeedAutoResolve = deserializer.Read<bool>("MultiFeedAutoResolve");
			m_ScanOfflineResolve = deserializer.Read<bool>("ScanOfflineResolve");
			m_FeederTimeOutResolve = deserializer.Read<bool>("FeederTimeOutResolve");
			m_StopKeyResolve = deserializer.Read<bool>("StopKeyResolve");
			m_ScannerPageSensorErrorResolve = deserializer.Read<bool>("ScannerPageSensorErrorResolve");
			m_SelectedButtonMenuName = deserializer.Read<string>("SelectedButtonMenuName");
			m_PerformanceAdvanced = deserializer.Read<bool>("PerformanceAdvanced");
			m_AutoSave = deserializer.Read<bool>("AutoSave");
			m_AutoSaveBatchIdleTimeout = deserializer.Read<int>("AutoSaveBatchIdleTimeout");
			// Applies the same clamp as the AutoSaveBatchIdleTimeout setter, so a stored 0 or a
			// negative value becomes 1.
			if (m_AutoSaveBatchIdleTimeout <= 0)
				m_AutoSaveBatchIdleTimeout = 1;
			m_AutoSaveJobIdleTimeout = deserializer.Read<int>("AutoSaveJobIdleTimeout");
			if (classVersion >= 4)
				_overrideCommandLineOption = deserializer.Read<bool>("OverrideCommandLineOption");
			// A window saved as minimized is reopened as Normal rather than minimized.
			if (m_WindowState == FormWindowState.Minimized)
				m_WindowState = FormWindowState.Normal;

			if (classVersion >= 5)
			{
				m_BatchSize_WarningLevel = deserializer.Read<int>("BatchSize_WarningLevel");
				m_BatchSize_StopLevel = deserializer.Read<int>("BatchSize_StopLevel");			
			}
			if (classVersion >= 6)
			{
				_lastUILanguage = deserializer.Read<string>("LastUILanguage");
			}

			if (classVersion >= 7)
			{
				m_Classifier_MinimumConfidence = deserializer.Read<int>("Classifier_MinimumConfidence");

				// New properties!
				try
				{
					// A failure reading either page-count setting is swallowed. Whatever was not
					// read keeps its field initialiser: 10000 pages and true.
					m_AutoSaveBatchPerScanningPages = deserializer.Read<int>("AutoSaveBatchPerScanningPages");
					if (m_AutoSaveBatchPerScanningPages <= 0)
						m_AutoSaveBatchPerScanningPages = 1;
					m_AutoSaveBatchPerPages = deserializer.Read<bool>("AutoSaveBatchPerPages");
				}
				catch
				{
				}
			}

			if (classVersion >= 8)
			{
				m_AllUsers = deserializer.Read<bool>("AllUsers");
				m_AllJobs = deserializer.Read<bool>("AllJobs");
				m_BatchesListState = deserializer.Read<BatchesListState>("BatchesListState");
			}

			if (classVersion >= 9)
			{
				m_AutoRefresh = deserializer.Read<bool>("AutoRefresh");
			}

			if (classVersion >= 10)
			{
				m_bAutoExport = deserializer.Read<bool>("AutoExport");
			}

			if(classVersion >= 11)
			{
				m_AutoRefreshBatchesIdleTimeout = deserializer.Read<int>("AutoRefreshBatchesIdleTimeout");
				m_AutoExportRequestTime = deserializer.Read<int>("AutoExportRequestTime");
			}
			if( classVersion >=12 )
			{
				m_BatchFilterState= deserializer.Read<BatchState>("BatchFilterState");
			}
			if( classVersion >=13 )
			{
				m_IndexDropDownWidth = deserializer.Read<int>("IndexDropDownWidth");
				m_IndexDropDownRows = deserializer.Read<int>("IndexDropDownRows");
			}
			// The skew-by-squares value is read only for versions 14 to 24. From version 25 it is
			// not written, so the field keeps its initialiser of true.
			if( classVersion >= 14 && classVersion < 25 )
			{
				m_CorrectSkewByBlackSquaresVertically = deserializer.Read<bool>("CorrectSkewByBlackSquaresVertically");
			}
			if( classVersion >=15 )
			{
				// Any stored non-zero integer becomes true.
				m_DisableExportConfirmation = Convert.ToBoolean(deserializer.Read<int>("DisableExportConfirmation"));
			}
			if( classVersion >= 16 )
			{
				m_zonalBarcodeThreshold = deserializer.Read<int>("ZonalBarcodeThreshold");
				m_showBarcodeZones = deserializer.Read<bool>("ShowBarcodeZones");
				m_selectedUILanguage = deserializer.Read<string>("SelectedUILanguage");
				m_RefreshRatePerScanningPages = deserializer.Read<int>("RefreshRatePerScanningPages");
				// A refresh rate of 0 or below is raised to 1.
				if (m_RefreshRatePerScanningPages <= 0)
				{
					m_RefreshRatePerScanningPages = 1;
				}
			}

			if (classVersion >= 17)
			{
				// UseFre9Defaults and CreateImageDocumentsInMemory exist only in versions 17 to
				// 24. Later profiles leave them at their initialisers.
				if (classVersion < 25)
				{
					m_UseFre9Defaults = deserializer.Read<bool>("UseFre9Defaults");
				}
				m_MaximumPDFCompressionProcessMemory = deserializer.Read<int>("MaximumPDFCompressionProcessMemory");
				m_NumberOfDocsOrPagesCheckedForCompressionProcess = deserializer.Read<int>("NumberOfDocsOrPagesCheckedForCompressionProcess");
				if (classVersion < 25)
				{
					m_CreateImageDocumentsInMemory = deserializer.Read<bool>("CreateImageDocumentsInMemory");
				}
			}

			if (classVersion >= 18)
			{
				m_JpegQualityForExportPDF = deserializer.Read<int>("JpegQualityForExportPDF");

			}
			// Versions 19 to 24 only. From version 25 the field stays at its initialiser.
			if (classVersion >= 19 && classVersion < 25)
			{
				m_MPMSequentialExport = deserializer.Read<bool>("MPMSequentialExport");
			}

			if (classVersion >= 20 && classVersion < 25)
			{
				m_strEngineFontNamesFilter = deserializer.Read<string>("EngineFontNamesFilter");
			}

			if (classVersion >= 21)
			{
				try
				{
					m_bPDFCorrectSkew = deserializer.Read<bool>("PDFCorrectSkew");
					string strPDFCorrectSkewModes = deserializer.Read<string>("PDFCorrectSkewModes");
					// The modes are split on comma, semicolon or space, and empty pieces are
					// dropped. "A; B" gives { "A", "B" }, and "" gives an empty array.
					m_strPDFCorrectSkewModes = strPDFCorrectSkewModes.Split(",; ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
				}
				catch (Exception)
				{
					// If either read fails, both skew settings fall back to their initial values
					// together.
					m_bPDFCorrectSkew = false;
					m_strPDFCorrectSkewModes = new string[] { "2D" };
				}
			}

			if (classVersion >= 22)
			{
				m_bUseFolderSeparatorFromIndexValue = deserializer.Read<bool>("UseFolderSeparatorFromIndexValue");
			}
			// Versions 23 to 24 only. Later profiles keep "DCS".
			if(classVersion >= 23 && classVersion < 25)
			{
				m_strPredefinedProfile = deserializer.Read<string>("PredefinedProfile");
			}
			// These two keys have no version check. If the read throws, the value falls back to
			// true.
			try
			{
				m_bUseOneTouchOcrApi = deserializer.Read<bool>("UseOneTouchOcrApi");
			}
            catch (Exception)
            {
                m_bUseOneTouchOcrApi = true;
            }
			try
			{
				m_bSuperCompressionUseJBIG2 = deserializer.Read<bool>("SuperCompressionUseJBIG2");
			}
			catch
			{
				m_bSuperCompressionUseJBIG2 = true;
			}


		}
		#endregion
		
		/// <summary>
		/// Load settings from the App.AppProfile or use defaults if this is the first time
		/// </summary>
		/// <param name="userName">User name</param>
		/// <param name="jobsPath">The jobs path</param>
		/// <param name="batchesPath">The batches path</param>
		/// <param name="jobTemplatesPath">The job templates path</param>
		/// <param name="scanProfilesPath">The scan profiles path</param>
		/// <param name="appDataPath">The application data path</param>
		/// <param name="rolesPath">The roles path</param>
		/// <param name="appProfilePath">The application profile path</param>
		/// <param name="accessControlPath">The password file path</param>
		/// <param name="roleType">The role type of the application</param>
		/// <param name="themeName">The theme name</param>
		/// <param name="scriptsPath">location of the path to the scripts</param>
		/// <returns>AppSettingsManager</returns>
		public static AppSettingsManager LoadSettings(string userName, string jobsPath, string batchesPath, string jobTemplatesPath, string scanProfilesPath, string appDataPath, 
			string rolesPath, string appProfilePath, string accessControlPath, RoleType roleType, string themeName, string scriptsPath)
		{
			// The profile file is App.AppProfile directly under appProfilePath, joined with a
			// backslash.
			string strAppProfilePath = string.Format(@"{0}\{1}", appProfilePath, c_AppProfileName);
			if (System.IO.File.Exists(strAppProfilePath))
			{
				// The caller's paths are applied over the stored ones only when the file reads
				// back as an object.
				AppSettingsManager loadedSettings = TextDeserializer.ReadFile<AppSettingsManager>(strAppProfilePath, "AppSettings");

				if (loadedSettings != null)
				{
						m_AppSettingsManager = loadedSettings;
						m_AppSettingsManager.UserName = userName;
						m_AppSettingsManager.JobsPath = jobsPath;
						m_AppSettingsManager.BatchesPath = batchesPath;
						m_AppSettingsManager.JobTemplatesPath = jobTemplatesPath;
						m_AppSettingsManager.ScanProfilesPath = scanProfilesPath;
						m_AppSettingsManager.RolesPath = rolesPath;
						m_AppSettingsManager.AppProfilePath = appProfilePath;
						m_AppSettingsManager.AccessControlPath = accessControlPath;
						m_AppSettingsManager.AppDataPath = appDataPath;
						m_AppSettingsManager.ScriptsPath = scriptsPath;
				}
			}

			// If this is the first time we have run on this machine, we need to copy the defaults in
			if(roleType != RoleType.None && m_AppSettingsManager.IsFirstLaunch)
			{
				string rolesSource = Utilities.GetSpecialFolderPath(Utilities.SpecialFolder.ProgramFilesCommon);
				string roles = System.IO.Path.Combine(rolesSource, "Install\\Predefined\\Roles");
				// The roles and scripts folders are created before any files are copied into them.
				if(!Directory.Exists(rolesPath))
					Directory.CreateDirectory(rolesPath);
				if(!Directory.Exists(scriptsPath))
					Directory.CreateDirectory(scriptsPath);
				if(Directory.Exists(roles))
				{
					// Role files are matched by the *.xml pattern in the predefined folder under
					// the common program files path.
					string [] roleFiles = Directory.GetFiles(roles, "*.xml");
					if(roleFiles != null)
						foreach(string path in roleFiles)
						{
							string target = string.Format(@"{0}\{1}", rolesPath, Path.GetFileName(path));
							// An existing role file in rolesPath is never overwritten. Only
							// missing files are copied.
							if(!File.Exists(target))
							{
								File.Copy(path, target);
								// UpdateSecurityFile runs only on files copied here.
								Utilities.UpdateSecurityFile(target);
							}
						}
				}
			}

			// Validate that the role settings file exists
			switch(roleType)
			{
				case RoleType.None:
				case RoleType.Standalone:
					break;
				default:
					// The existence check looks in appDataPath\Roles, but the role is loaded from
					// rolesPath further down. Roles other than None and Standalone need the file
					// in the appData location, or this throws ROLE_FILE_NOT_FOUND.
					string sHomeFilePath = string.Format(@"{0}\{1}", string.Format(@"{0}\{1}", appDataPath, @"Roles"), AppRole.GetRoleFile(roleType));
					if (System.IO.File.Exists(sHomeFilePath) == false)
					{
						throw Galtarix.Eclipse.CommonException.ExceptionFactory.CreateException(Galtarix.Eclipse.CommonException.GeneralExceptionEnum.ROLE_FILE_NOT_FOUND,
							new Dictionary<Galtarix.Eclipse.CommonException.GeneralExceptionParamEnum, object> {
								{Galtarix.Eclipse.CommonException.GeneralExceptionParamEnum.ROLE_FILE_PATH,sHomeFilePath}});
					}
					break;
			}

			// Load the role settings
			if(roleType != RoleType.None)
			{
				// The role file name comes from AppRole.GetRoleFile for the given roleType.
				string roleFile = string.Format(@"{0}\{1}", rolesPath, AppRole.GetRoleFile(roleType));
				if(System.IO.File.Exists(roleFile))
				{
					using(FileStream fs = new FileStream(roleFile, FileMode.Open, FileAccess.Read))
					{
						m_AppSettingsManager.Role = AppRole.Load(fs);
					}
				}
				else if(roleType == RoleType.Standalone)
				{
					m_AppSettingsManager.Role = AppRole.CreateDefaultAppRole(roleType);
					m_AppSettingsManager.Role.Save(roleFile);
				}
			}

			// Set the default values
			if(m_AppSettingsManager.UserName.Equals(string.Empty))
				m_AppSettingsManager.UserName = userName;
			if(m_AppSettingsManager.JobsPath.Equals(string.Empty))
				m_AppSettingsManager.JobsPath = jobsPath;
			if(m_AppSettingsManager.BatchesPath.Equals(string.Empty))
				m_AppSettingsManager.BatchesPath = batchesPath;
			if(m_AppSettingsManager.JobTemplatesPath.Equals(string.Empty))
				m_AppSettingsManager.JobTemplatesPath = jobTemplatesPath;
			if(m_AppSettingsManager.ScanProfilesPath.Equals(string.Empty))
				m_AppSettingsManager.ScanProfilesPath = scanProfilesPath;
			if(m_AppSettingsManager.RolesPath.Equals(string.Empty))
				m_AppSettingsManager.RolesPath = rolesPath;
			if(m_AppSettingsManager.AppProfilePath.Equals(string.Empty))
				m_AppSettingsManager.AppProfilePath = appProfilePath;
			if(m_AppSettingsManager.AccessControlPath.Equals(string.Empty))
				m_AppSettingsManager.AccessControlPath = accessControlPath;
			if(m_AppSettingsManager.ThemeName.Equals(string.Empty))
				m_AppSettingsManager.ThemeName = themeName;
			if(m_AppSettingsManager.AppDataPath.Equals(string.Empty))
				m_AppSettingsManager.AppDataPath = appDataPath;
			if (m_AppSettingsManager.ScriptsPath.Equals(string.Empty))
				m_AppSettingsManager.ScriptsPath = scriptsPath;

			// SaveSettings writes to this static path. It is set only here.
			m_AppProfile = strAppProfilePath;
			// RoleType is not serialized and is always taken from the caller.
			m_AppSettingsManager.RoleType = roleType;

			// The access control file is looked for in AccessControlPath first, then in
			// AppDataPath.
			string accessControlFile = GetAccessControlFileName(m_AppSettingsManager.AccessControlPath,
				m_AppSettingsManager.AppDataPath);

			if(System.IO.File.Exists(accessControlFile))
			{
				// DisableAllAdmin comes only from the ExpressAccess file and is never stored in
				// the profile. If the file is absent, the flag keeps its default of false.
				m_AppSettingsManager.m_DisableAllAdmin = TextDeserializer.ReadFile<ExpressAccess>(accessControlFile, "ExpressAccess").DisableAllAdmin;
			}

			return m_AppSettingsManager;
		}

		/// <summary>
		/// Saves the application properties 
		/// </summary>
		public void SaveSettings()
		{
			if (!m_DisableAllAdmin)
			{
				// With admin enabled, the whole live object is written under the "AppSettings"
				// root.
				TextSerializer.WriteFile(m_AppProfile, "AppSettings", this);
			}
			else
			{
				// With admin disabled, only the window, ribbon and viewer fields copied below
				// reach the profile. Every other change made this session is dropped, and the
				// load-time values from the snapshot are written instead.
				AppSettingsManager appSettingsManagerCached = AppSettingsManagerCached.GetInstance().AppSettingsManager;
				if (appSettingsManagerCached != null)	//This must be true, because m_DisableAllAdmin = true only if call CreateInstace
				{
					appSettingsManagerCached.AdditionalQATButtons = this.AdditionalQATButtons;
					appSettingsManagerCached.IsFirstLaunch = this.IsFirstLaunch;
					appSettingsManagerCached.IsRibbonMinimized = this.IsRibbonMinimized;
					appSettingsManagerCached.LastJobUsed = this.LastJobUsed;
					appSettingsManagerCached.PreferenceScannerName = this.PreferenceScannerName;
					appSettingsManagerCached.Size = this.Size;
					appSettingsManagerCached.SelectedButtonMenuName = this.SelectedButtonMenuName;
					appSettingsManagerCached.SelectedScanSettingsButton = this.SelectedScanSettingsButton;
					appSettingsManagerCached.SelectedVRSCorrectionsButton = this.SelectedVRSCorrectionsButton;
					appSettingsManagerCached.SingleImageViewer_ZoomMode = this.SingleImageViewer_ZoomMode;
					appSettingsManagerCached.SingleImageViewer_ZoomScale = this.SingleImageViewer_ZoomScale;
					appSettingsManagerCached.UserName = this.UserName;
					appSettingsManagerCached.ThemeName = this.ThemeName;
					appSettingsManagerCached.ToolbarLocation = this.ToolbarLocation;
					appSettingsManagerCached.WindowState = this.WindowState;

					TextSerializer.WriteFile(m_AppProfile, "AppSettings", appSettingsManagerCached);
				}
			}

			// Runs after either branch, so the profile file gets the same treatment whichever
			// object was written.
			Utilities.UpdateSecurityFile(m_AppProfile);
		}

		/// <summary>
		/// Create a copy of this object
		/// </summary>
		/// <returns></returns>
		AppSettingsManager Clone()
		{
			// This is a shallow copy. Value fields and strings are independent, but
			// reference-typed members point to the same objects as the original.
			AppSettingsManager clone = (AppSettingsManager) MemberwiseClone();
			return clone;
		}

		/// <summary>
		/// Get access control path
		/// </summary>
		/// <param name="accessControlPath"></param>
		/// <param name="appDataPath"></param>
		/// <returns></returns>
		static string GetAccessControlFileName(string accessControlPath, string appDataPath)
		{
			// ExpressAccess.XML is looked for under accessControlPath. If it is absent there, the
			// appData path is returned without checking that it exists, and the caller checks.
			string strAccessControlFile = string.Format(@"{0}\{1}", accessControlPath, c_ExpressAccessName);
			if(!System.IO.File.Exists(strAccessControlFile))
				strAccessControlFile = string.Format(@"{0}\{1}", appDataPath, c_ExpressAccessName);
			return strAccessControlFile;
		}
	}
}
