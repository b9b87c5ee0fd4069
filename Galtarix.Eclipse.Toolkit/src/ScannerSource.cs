/*
 * Drives one scanner or folder-import source through discovery, exclusive reservation, a scanning
 * session and release, working through a native source handle reached by KPM calls and the
 * ScannerConfig.dll exports. The static FindSources fills a shared scanner list. Reserve makes an
 * instance the shared CurrentScanner, unreserving any previously reserved one, then creates the
 * handle and loads capabilities and settings. Callers then call Start, call GetSheet repeatedly
 * until it returns null, and finally call Unreserve; Stop only sets a flag that the sheet loops
 * poll. GetSheet takes sheets either from the scanner through ScanSheet, ScanPage and GetImage, or
 * from folders through ImportSheet, TryImport and ImportPage, which throttle imported pages to an
 * images-per-minute rate chosen by license level.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Web.Services;
using System.Windows.Forms;
using MiveZa.Exception;
using Microsoft.Win32;
using Galtarix.Eclipse.Toolkit.Pages;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Most state is per instance, but the scanner list, folder-scan configuration, server driver
    /// settings and CurrentScanner are static and shared by every instance and every call.
    /// </summary>
    public class ScannerSource : ScanSource
    {

        #region Private constants with scope limited to this class

        // Operating system is Windows 2000 because KPM v51500
        // will not start on Windows XP (it may be due to a fix
        // that was ommitted from KPM once it was integrated
        // into the Windows XP code base).
        private static bool m_Windows2000 = (Environment.OSVersion.Version.Major == 5 &&
                                             Environment.OSVersion.Version.Minor == 0) ? true : false;

        // Buffer sizes
        private const int c_bufSize100 = 100;
        /// <summary>
        /// Besides sizing the source-list buffers in ConfigureScanner, this value multiplies
        /// ToolkitManager.PollingInterval to give the pause ImportSheet takes while folders wait
        /// for files.
        /// </summary>
        private const int c_bufSize1000 = 1000;

        /// <summary>
        /// Serves both as the capacity of the persistent result buffer and as the 3000 ms sleep
        /// ScanSheet takes for the two name-prefix constants below.
        /// </summary>
        private const int c_HVRSScanResult3000 = 3000;

        #endregion

        #region Private data members

        /// <summary>
        /// Static, so every instance shares it; FindSources clears and refills it under a lock on
        /// the list itself, and the ScannerList setter can replace it outright.
        /// </summary>
        private static List<ScannerInfo> m_ScannerList = new List<ScannerInfo>();
        /// <summary>
        /// Folder configurations used when several folders are imported; HaveFolderScanList decides
        /// whether these or the single m_FolderScan below are read.
        /// </summary>
        private static List<FolderScan> m_FolderScanList = new List<FolderScan>();
        private static FolderScan m_FolderScan = new FolderScan();
        private static bool m_UsingFolderScan = false;
        private static VRSServerDriverSettings m_ServerDriverSettings = new VRSServerDriverSettings();
        /// <summary>
        /// Starts true so the folder pseudo-scanner is offered; FindSources recomputes it from
        /// configuration only in CondorMode, and the result persists across later calls.
        /// </summary>
        private static bool m_allowFolderScan = true;
        /// <summary>
        /// Set by Reserve before the native reservation is tried and restored to the previous
        /// scanner if reservation fails; the static Raise helpers send it as event sender.
        /// </summary>
        private static ScannerSource m_currentScanner;

        /// <summary>
        /// Holds the latest per-side result string that GetImage reads for HVRS drivers; Start and
        /// every non-HVRS image empty it, and CreatePage copies it into each page's HvrsResults.
        /// </summary>
        private StringBuilder m_HVRS_ScanResult_Persistent = new StringBuilder(string.Empty, c_HVRSScanResult3000);
        /// <summary>
        /// Reset to Demo by each successful Reserve, set from the scanner license by Start, and
        /// dropped back to Demo by GetSheet when a license check fails mid-scan; CreatePage reduces
        /// it to Demo or Desktop for each page.
        /// </summary>
        private EclipseLicenseLevel m_EclipseLicenseLevel = EclipseLicenseLevel.Demo;
        private bool m_LicensedAtStart;
        /// <summary>
        /// True after GetSheet has seen the license check fail; later checks then watch for the
        /// license returning instead of for its loss, so the loss message is shown once.
        /// </summary>
        private bool m_DongleRemoved;
        private Page m_LastPageScanned;
        /// <summary>
        /// Raw color mode captured at Start; RescanLastPageScanned refuses to rescan when the
        /// current setting differs from it.
        /// </summary>
        private ColorMode m_LastRawColor;
        private bool m_DumpImage;
        private int m_dumpCount;
        /// <summary>
        /// Polled by ScanSheet and ImportSheet; set by Stop, by CheckAutoResolveCanceled and by
        /// ImportPage on status -58, and cleared by Start and by StopScanner once the stop command
        /// has been sent.
        /// </summary>
        private bool m_StopRequested;
        /// <summary>
        /// Nonzero while a back-side error saved by ScanPage is pending; ScanSheet's loop does not
        /// run until the next call reports that code and resets it to 0.
        /// </summary>
        private int m_ScanCancelled;
        private int m_SheetsScanned;
        /// <summary>
        /// Imported images handed to the native source that ScanSheet has not yet scanned back;
        /// filling stops once it exceeds 8, and each front or back scan of a queued image
        /// decrements it.
        /// </summary>
        private int m_folderScanImageQueueCount;
        /// <summary>
        /// Sheets fed to the native source in the current session; while it is 0 the CondorMode
        /// folder loop imports even in non-batch mode.
        /// </summary>
        private int m_folderScanSheetsImported;
        private int m_PageCount;
        /// <summary>
        /// Guards m_PageCount because IncrementPageCount is public; Throttle also reads the count
        /// through it with an increment of 0.
        /// </summary>
        private object m_PageCountLock = new object();
        /// <summary>
        /// Set in Start from FolderScanSpeedByLicenseLevel divided by 60, and used by Throttle as
        /// the target import rate.
        /// </summary>
        private double m_ImagesPerSecond;
        /// <summary>
        /// Together with m_ActiveScanningTime this measures only time spent importing: Throttle and
        /// Pause add the elapsed interval before restarting it, and Pause restarts it only after
        /// sleeping, so waits are not counted.
        /// </summary>
        private DateTime m_IntervalStartTime;
        private TimeSpan m_ActiveScanningTime;
        /// <summary>
        /// Images per minute for folder import keyed by license level; filled in the constructor
        /// and read only by Start, whose indexer lookups throw KeyNotFoundException for a level not
        /// listed there.
        /// </summary>
        private Dictionary<EclipseLicenseLevel, int> FolderScanSpeedByLicenseLevel = new Dictionary<EclipseLicenseLevel, int>();
        /// <summary>
        /// Round-robin position in FolderScanList for batch imports; Start resets it to 0 and
        /// ImportSheet wraps it back to 0 after the last folder.
        /// </summary>
        private int m_FolderScanIndex;
        /// <summary>
        /// Out-of-paper action saved by Start before folder import forces AutoResolve; ImportSheet
        /// puts it back when the import ends with no sheet.
        /// </summary>
        private ScannerSetting.ErrorAction m_SaveOutOfPaperAction;
        private ScanStatus m_scanStatus;
        private ScannerInfo m_ScannerInfo;
        protected int m_SourceKPM;
        protected bool m_ScannerNotReady;
        private ScannerSetting.ScannerCapabilities m_ScannerCapabilities;
        private ScannerSetting.ScannerSettings m_ScannerSettings;
        private VrsCmdSettings m_VrsCmdSettings;
        /// <summary>
        /// Set by Reserve and cleared first in Unreserve; Start refuses to run without it and
        /// StopScanner sends nothing while it is false.
        /// </summary>
        protected bool m_Reserved;
        private string m_DefaultDriverSettings = "";

        #endregion

        #region KPM Accessibility data members
        /// <summary>
        /// Capacity of each string buffer passed to the enumeration exports, and also the size
        /// passed alongside each buffer.
        /// </summary>
        private const int c_sourceNameMax = 100;
        private const string c_kodakI1440 = "Kodak i1440";
        private const string c_kodakI1420 = "Kodak i1420";
        #endregion

        #region Constructor

        /// <summary>
        /// Fills the per-license folder import speeds in images per minute: seven levels get fixed
        /// rates, while Demo, SHV, Import, Basic and HighPerformance use the configured value. For
        /// example a Workgroup license gives 60 per minute, which Start turns into one image per
        /// second.
        /// </summary>
        public ScannerSource(ScannerInfo scannerInfo)
        {

            this.m_ScannerInfo = scannerInfo;

            // Load the throttle setting for folder reading. If it's not
            // available use SHV throttle setting as the default.
            int folderReadingSpeed = 0;
            // A read failure surfacing as KCIOException falls back to ToolkitManager.SHVIpm, the
            // same value passed as the read's last argument.
            try
            {
                string utilityIO = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Galtarix Express";
                ZalnoNo.KCIOConfigParam.GetConfigParamInt(utilityIO, "SHVIPM", out folderReadingSpeed, ToolkitManager.SHVIpm);
            }
            catch (KCIOException)
            {
                folderReadingSpeed = ToolkitManager.SHVIpm;
            }

            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.Demo] = folderReadingSpeed;
            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.Desktop] = 30;
            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.Workgroup] = 60;
            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.Workstation] = 75;
            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.LV] = 90;
            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.MV] = 120;
            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.HV] = 150;
            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.SHV] = folderReadingSpeed;
            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.Import] = folderReadingSpeed;
            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.Evaluation] = 30;

            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.Basic] = folderReadingSpeed;
            FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.HighPerformance] = folderReadingSpeed;
        }
        #endregion



        #region Public properties

        public static List<ScannerInfo> ScannerList
        {
            // Returns the shared list itself, not a copy, so holders see FindSources clear and
            // refill it; FindSources' return value is the copy to keep.
            get { return m_ScannerList; }
            set { m_ScannerList = value; }
        }

        private static bool AllowFolderScan
        {
            get { return m_allowFolderScan; }
            set { m_allowFolderScan = value; }
        }

        /// <summary>
        /// Property: CurrentScanner - return the current scanner.
        /// </summary>
        public static ScannerSource CurrentScanner
        {
            // One scanner is current at a time: Reserve replaces this value and unreserves the
            // previous holder first.
            get { return ScannerSource.m_currentScanner; }
            set { ScannerSource.m_currentScanner = value; }
        }

        /// <summary>
        /// Property: FolderScanList - retrieve wrapped private static field m_FolderScanList.
        /// </summary>
        public static List<FolderScan> FolderScanList
        {
            get { return m_FolderScanList; }
            set { m_FolderScanList = value; }
        }

        public static bool HaveFolderScanList
        {
            // True only for a non-null, non-empty list; Start, ImportSheet, ImportPage and
            // ImportStop use it to choose the multi-folder path over the single FolderScan.
            get { return FolderScanList != null && FolderScanList.Count > 0; }
        }

        /// <summary>
        /// Property: UsingFolderScan - retrieve wrapped private static field m_UsingFolderScan.
        /// </summary>
        public static bool UsingFolderScan
        {
            // Set by Start to true for the folder pseudo-scanner and false for a real scanner.
            get { return m_UsingFolderScan; }
            set { m_UsingFolderScan = value; }
        }

        /// <summary>
        /// Property: FolderScan - retrieve wrapped private static field m_FolderScan.
        /// </summary>
        public static FolderScan FolderScan
        {
            get { return m_FolderScan; }
            set { m_FolderScan = value; }
        }

        public static VRSServerDriverSettings ServerDriverSettings
        {
            get { return ScannerSource.m_ServerDriverSettings; }
            set { ScannerSource.m_ServerDriverSettings = value; }
        }

        #endregion

        #region Public and Protected Overridden ScanSource methods and properties

        public AutoResolveManager AutoResolveManager
        {
            // Each instance owns its own manager; Start hands it the current settings and
            // capabilities, and the scan loops ask it whether a status still needs resolving.
            get { return m_AutoResolveManager; }
        }
        AutoResolveManager m_AutoResolveManager = new AutoResolveManager();
        /// <summary>
        /// Property: ScanStatus - retrieve wrapped field m_ScanStatus.
        /// </summary>
        public ScanStatus ScanStatus
        {
            get { return m_scanStatus; }
            set { m_scanStatus = value; }
        }

        public bool IsHVRS
        {
            // Decided by the driver type found during discovery; HVRS sources keep errors open for
            // GetImage, receive settings through PushDownHVRSSettings and keep the front page
            // itself for rescans.
            get { return this.ScannerInfo.DriverType == ScannerInfo.ScannerDriverType.HVRS; }
        }

        public bool IsHVRSAndCanIgnoreMF
        {
            get
            {
                // Matches any of six model-name fragments case-insensitively by upper-casing both
                // sides before Contains. For these scanners ScanSheet tolerates the
                // multi-processed status when no front image arrives and routes it through
                // auto-resolve.
                return IsHVRS &&
                    (this.ScannerInfo.ScannerName.ToUpper().Contains("Bell & Howell 8000".ToUpper()) ||
                      this.ScannerInfo.ScannerName.ToUpper().Contains("Bowe Bell+Howell 9000".ToUpper()) ||
                      this.ScannerInfo.ScannerName.ToUpper().Contains("Kodak 9000".ToUpper()) ||
                      this.ScannerInfo.ScannerName.ToUpper().Contains("FI-6800".ToUpper()) ||
                      this.ScannerInfo.ScannerName.ToUpper().Contains("FI-5950".ToUpper()) ||
                      this.ScannerInfo.ScannerName.ToUpper().Contains("Canon DR-X10C".ToUpper())
                     );
            }
        }

        public bool IsHVRSAndRequiresResume
        {
            get
            {
                // Both fragments here also appear in IsHVRSAndCanIgnoreMF, so every scanner
                // matching this also matches that; ScanSheet sends these explicit resume or
                // resume-failed commands after auto-resolve.
                return IsHVRS &&
                    (this.ScannerInfo.ScannerName.ToUpper().Contains("FI-5950".ToUpper()) ||
                     this.ScannerInfo.ScannerName.ToUpper().Contains("FI-6800".ToUpper())
                    );
            }
        }

        public bool IsHVRSAndCanAcceptImage
        {
            get
            {
                // Scanners matched here join the multi-processed branch of ScanSheet's
                // auto-resolve handling without being in the ignore list.
                return IsHVRS &&
                    (this.ScannerInfo.ScannerName.ToUpper().Contains("Kodak i5200V".ToUpper()) ||
                     this.ScannerInfo.ScannerName.ToUpper().Contains("Kodak i5600V".ToUpper())
                    );
            }

        }

        public Page LastPageScanned
        {
            get { return m_LastPageScanned; }
            // Kept only for non-batch scans by ScanSheet and cleared by Start, Reserve, Unreserve
            // and ClearLastPageScanned; RescanLastPageScanned returns null while it is null.
            protected set { m_LastPageScanned = value; }
        }

        public ScannerInfo ScannerInfo
        {
            get { return m_ScannerInfo; }
        }

        public bool ScannerNotReady
        {
            // Set by ReportScanError when the scanner reports KPME_SM_SCANNER_NOT_READY; nothing
            // in this class clears it again.
            get { return m_ScannerNotReady; }
        }

        public int SourceKPM
        {
            // Native source handle created during Reserve; Unload sets it back to 0.
            get { return m_SourceKPM; }
        }

        public ScannerSetting.ScannerCapabilities ScannerCapabilities
        {
            get { return m_ScannerCapabilities; }
            set { m_ScannerCapabilities = value; }
        }

        public ScannerSetting.ScannerSettings ScannerSettings
        {
            get { return m_ScannerSettings; }
            set { m_ScannerSettings = value; }
        }

        public string DefaultDriverSettings
        {
            get { return m_DefaultDriverSettings; }
            set { m_DefaultDriverSettings = value; }
        }

        const bool ImprinterUIAvailable = false;

        public VrsCmdSettings VrsCmdSettings
        {
            get { return m_VrsCmdSettings; }
            set { m_VrsCmdSettings = value; }
        }

        public override string Name
        {
            // The value "FolderScan" marks the folder pseudo-scanner that FindSources adds, and
            // many branches below compare against that literal.
            get { return m_ScannerInfo.ScannerName; }
        }


        public override bool IsReserved()
        {
            return m_Reserved;
        }


        public int PageCount
        {
            // Counts pages built from imported images; Start resets it and ImportPage adds one per
            // page that has an image.
            get { return m_PageCount; }
        }

        private bool CondorModeFolderScan
        {
            // True for the folder pseudo-scanner in CondorMode, where imported images are handed
            // to the native source and read back through ScanSheet instead of being returned
            // directly by ImportSheet.
            get { return Name == "FolderScan" && ToolkitManager.CondorMode; }
        }

        #endregion

        #region Public and Protected Overridden ScanSource events

        /// <summary>
        /// Static events are shared by all instances, so subscribers hear discovery and reservation
        /// for whichever scanner is involved; ScanStopped below belongs to each instance.
        /// </summary>
        public static event EventHandler FindingScanners;

        public static event EventHandler<ScannersFoundEventArgs> ScannersFound;

        public static event EventHandler<ScannerSourceArgs> ReservingScanner;
        public static event EventHandler<ScannerSourceArgs> ReserveScannerFailed;
        public static event EventHandler<ScannerSourceArgs> ScannerReserved;
        public static event EventHandler<ScannerSourceArgs> ScannerUnreserved;
        public static event EventHandler<ScannerSourceArgs> ScanStarted;
        public static event EventHandler<ScanErrorArgs> ScanError;
        public event EventHandler<ScannerSourceArgs> ScanStopped;

        public event EventHandler<AutoResolveArgs> AutoResolveStarted
        {
            // Subscriptions are forwarded to this instance's AutoResolveManager, which raises the
            // events itself.
            add { m_AutoResolveManager.AutoResolveStarted += value; }
            remove { m_AutoResolveManager.AutoResolveStarted -= value; }
        }

        public event EventHandler<AutoResolveArgs> AutoResolveFinished
        {
            add { m_AutoResolveManager.AutoResolveFinished += value; }
            remove { m_AutoResolveManager.AutoResolveFinished -= value; }
        }

        #endregion

        #region Public and Protected Overridden ScanSource methods

        public static bool FilterSources
        {
            // Assignments are ignored and reading always yields true.
            set
            {
            }
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Rebuilds the shared scanner list and returns a copy. Native enumeration is filtered by
        /// mode, each reported source becomes a ScannerInfo, is filtered by ScannerSelectable and
        /// is skipped when its name is already listed, then the folder pseudo-scanner is added if
        /// allowed. The list is sorted by name and ScannersFound is raised before the copy is made.
        /// </summary>
        public static List<ScannerInfo> FindSources()
        {
            List<ScannerInfo> scannerList;


            // The lock covers clearing and refilling; sorting, raising ScannersFound and copying
            // happen after it is released.
            lock (m_ScannerList)
            {
                m_ScannerList.Clear();
                RaiseFindingScanners();
                int retVal = 0;

                if (ToolkitManager.UsingGaltarixDesktop)
                {
                    // Desktop mode asks for ISIS, TWAIN and HVRS sources together; CondorMode asks
                    // only for TWAIN_EX, and every other mode calls the unfiltered export.
                    retVal = FindConnectedScannerSource_Filtered((uint)(FindConnectedScannerSourceFlags.ISIS | FindConnectedScannerSourceFlags.TWAIN | FindConnectedScannerSourceFlags.HVRS));
                }
                else
                {
                    retVal = (ToolkitManager.CondorMode) ?
                        FindConnectedScannerSource_Filtered((uint)FindConnectedScannerSourceFlags.TWAIN_EX) : FindConnectedScannerSource();
                }

                // A result of 0 or less skips enumeration entirely, leaving at most the folder
                // entry.
                if (retVal > 0)
                {
                    // The first query passes 1 and every later one 0, so the native side starts
                    // the enumeration once and then continues it.
                    UInt32 foundFirst = 1;
                    StringBuilder sbDriver = new StringBuilder(string.Empty, c_sourceNameMax);
                    StringBuilder sbMfgName = new StringBuilder(string.Empty, c_sourceNameMax);
                    StringBuilder sbScannerName = new StringBuilder(string.Empty, c_sourceNameMax);
                    StringBuilder sbScannerNameByDeviceManager = new StringBuilder(string.Empty, c_sourceNameMax);
                    // These outputs are reset to 0 before each further query, so a source that
                    // does not write one reads as 0 instead of the previous source's value.
                    int isVRSCertified = 0, isEvvoNorCertified = 0, installed = 0, VRSSupportType = 0;

                    int bGetSourceInfoRet = FindConnectedScannerSource_GetSourceInfoEx(
                        (int)foundFirst,
                        sbDriver, c_sourceNameMax,
                        sbMfgName, c_sourceNameMax,
                        sbScannerName, c_sourceNameMax,
                        ref installed,
                        ref isVRSCertified,
                        ref isEvvoNorCertified,
                        ref VRSSupportType);

                    foundFirst = 0;
                    // Enumeration continues while the query returns 0; any other result ends it.
                    while (bGetSourceInfoRet == 0)
                    {
                        FindConnectedScannerSource_GetNameFromDeviceManager(sbScannerNameByDeviceManager, c_sourceNameMax);
                        ScannerInfo si = new ScannerInfo();
                        si.ScannerName = sbScannerName.ToString();
                        si.ScannerDriverName = sbDriver.ToString();
                        si.ScannerNameByWindowDeviceManager = sbScannerNameByDeviceManager.ToString();

                        // In CondorMode any nonzero VRS flag marks the scanner certified and the
                        // rest compatible. Otherwise compatibility needs the VRS flag to be
                        // exactly 1, while the other flag gives star certification at 2 and plain
                        // certification at 1 or 2; for example 2 sets both CertifiedStar and
                        // Certified.
                        if (ToolkitManager.CondorMode)
                        {
                            si.Certified = (isVRSCertified != 0);
                            si.Compatible = !si.Certified;
                            si.CertifiedStar = false;
                        }
                        else
                        {
                            si.Compatible = (isVRSCertified == 1);
                            si.CertifiedStar = isEvvoNorCertified == 2;
                            si.Certified = (isEvvoNorCertified == 1 || si.CertifiedStar);
                        }

                        si.DriverInstalled = (installed != 0);
                        // The native support-type number is cast straight to ScannerDriverType.
                        si.DriverType = (ScannerInfo.ScannerDriverType)VRSSupportType;

                        if (ScannerSelectable(si))
                        {
                            bool bFoundInList = false;
                            // Names are compared case-insensitively and the first entry wins, so a
                            // later source whose name differs only in case is dropped.
                            for (int i = 0; i < m_ScannerList.Count && !bFoundInList; i++)
                            {
                                ScannerInfo scannerInfo = m_ScannerList[i];
                                if (string.Compare(scannerInfo.ScannerName, sbScannerName.ToString(), true) == 0)
                                {
                                    bFoundInList = true;
                                }
                            }
                            if (!bFoundInList)
                            {
                                m_ScannerList.Add(si);
                            }
                        }

                        isVRSCertified = 0;
                        isEvvoNorCertified = 0;
                        installed = 0;
                        VRSSupportType = 0;

                        bGetSourceInfoRet = FindConnectedScannerSource_GetSourceInfoEx(
                            (int)foundFirst,
                            sbDriver, c_sourceNameMax,
                            sbMfgName, c_sourceNameMax,
                            sbScannerName, c_sourceNameMax,
                            ref installed,
                            ref isVRSCertified,
                            ref isEvvoNorCertified,
                            ref VRSSupportType);
                    }
                }

                //Load Folder Scan if required

                if (ToolkitManager.CondorMode)
                {
                    string isAllowFolderScan;
                    string utilityRest = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor";
                    try
                    {
                        ZalnoNo.KCIOConfigParam.GetConfigParamStr(utilityRest, "ALLOWFOLDERSCAN", out isAllowFolderScan, null);
                    }
                    catch (KCIOException)
                    {
                        isAllowFolderScan = null;
                    }

                    int allowFolderScan = 0;
                    // Folder scan is allowed only when the setting parses to exactly 1; a missing,
                    // empty or non-numeric value, or another number such as 2, disables it.
                    AllowFolderScan = (isAllowFolderScan != null &&
                        isAllowFolderScan.Length > 0) &&
                        int.TryParse(isAllowFolderScan, out allowFolderScan) &&
                        allowFolderScan == 1;
                }

                // Outside CondorMode the flag is not recomputed here, so it keeps its default of
                // true unless an earlier CondorMode call cleared it.
                if (AllowFolderScan)
                {
                    // The pseudo-scanner is flagged installed and certified, typed FileScan, and
                    // added without ScannerSelectable or the duplicate check; its name
                    // "FolderScan" is what Reserve, Start and GetSheet test.
                    ScannerInfo si = new ScannerInfo();
                    si.ScannerName = "FolderScan";
                    si.ScannerDriverName = Resources.ScanFromFolder;
                    si.Certified = true;
                    si.CertifiedStar = true;
                    si.DriverInstalled = true;
                    si.DriverType = ScannerInfo.ScannerDriverType.FileScan;

                    m_ScannerList.Add(si);
                }
            }

            // String.Compare here is case-sensitive and culture-aware, unlike the case-insensitive
            // duplicate check above.
            m_ScannerList.Sort(delegate(ScannerInfo x, ScannerInfo y)
            {
                return String.Compare(x.ScannerName, y.ScannerName);
            });

            RaiseSourcesFoundEvent(m_ScannerList);

            // Returning a new list keeps later FindSources calls from changing what the caller
            // holds, although the ScannerInfo objects themselves are shared.
            scannerList = new List<ScannerInfo>();
            scannerList.AddRange(m_ScannerList);

            return scannerList;
        }

        /// <summary>
        /// In UsingEvvoNor mode a scanner needs an installed driver, must be compatible and must
        /// not use a TWAIN driver; in desktop mode only the installed driver matters; in any other
        /// mode every scanner passes.
        /// </summary>
        private static bool ScannerSelectable(ScannerInfo si)
        {
            if (ToolkitManager.UsingEvvoNor)
            {
                if (!si.DriverInstalled || si.DriverType == ScannerInfo.ScannerDriverType.TWAIN || !si.Compatible)
                {
                    return false;
                }
            }
            else if (ToolkitManager.UsingGaltarixDesktop)
            {
                if (!si.DriverInstalled)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Reserve a Galtarix source for exclusive use.  While reserved, no
        /// other application can use the source through the Galtarix Virtual
        /// ReScan Suite.
        /// </summary>
        /// <returns> Source is reserved or throws an error</returns>
        public override ScanStatus Reserve()
        {
            // An already reserved instance returns at once; this return precedes the try, so no
            // events are raised and the finally block does not run.
            if (IsReserved())
            {
                return ScanStatus.Reserved;
            }
            // Remembered so the finally block can restore it if this reservation fails.
            ScannerSource oldScanner = CurrentScanner;

            try
            {
                // The previous holder is released, raising its own unreserve events, before this
                // one takes over.
                if (oldScanner != null && oldScanner.IsReserved())
                {
                    oldScanner.Unreserve();
                }

                // CurrentScanner must be set before the raise, because the static Raise helpers
                // send it as sender and argument.
                CurrentScanner = this;
                RaiseReservingScanner();

                // Outside CondorMode the folder pseudo-scanner needs no native source: it gets
                // every capability and default settings and is marked reserved directly.
                if (Name == "FolderScan" && !ToolkitManager.CondorMode)
                {
                    m_ScannerCapabilities = new ScannerSetting.ScannerCapabilities(this);
                    m_ScannerCapabilities.SetAllCaps();
                    m_ScannerCapabilities.ScannerName = Name;
                    m_ScannerSettings = new ScannerSetting.ScannerSettings();
                    m_DefaultDriverSettings = string.Empty;
                    m_ScannerSettings.SetDefaults();
                    m_Reserved = true;
                }
                else
                {
                    // Returning here leaves m_Reserved false, so the finally block unloads and
                    // restores the previous CurrentScanner.
                    if (DriverNotFound())
                    {
                        m_scanStatus = ScanStatus.DriverNotInstalled;
                        RaiseReserveScannerFailed();
                        return m_scanStatus;
                    }

                    //For FolderScan, there is no need to perform config
                    if (Name != "FolderScan")
                    {
                        ConfigureScanner();
                    }

                    // Create a source KPM instance to be used where multiple instances
                    // are needed.
                    KPM.CleanupSourceKPM();
                    // The old source handle is cleaned up and the disk-source flag set before the
                    // new handle is read; Unload later zeroes the handle and clears the flag
                    // again.
                    KPM.IsDiskSource = CondorModeFolderScan;
                    m_SourceKPM = KPM.SourceKPM;

                    // The executable name is lower-cased before comparing, so any capitalisation
                    // matches.
                    if (ToolkitManager.ApplicationName.Equals("Galtarix Express") &&
                        (Path.GetFileNameWithoutExtension(Application.ExecutablePath).ToLower() == "evvonor"))
                    {
                        KPM.SetSimpleSetting(KPM.SourceKPM, KPMKeys.KPM_SET_bEvvoNorPresent, 1, "KPM_SET_bEvvoNorPresent");
                    }

                    if( !ToolkitManager.CondorMode )
                        KPM.SetSimpleSetting(m_SourceKPM, KPMKeys.KPM_SET_bEclipsePresent, 1, "EclipsePresent");

                    // Set configuration name to the KPM
                    // Append " CERTIFIED" if scanner is ISIS certified
                    string configName = Name;
                    // ISIS drivers marked certified get " CERTIFIED" appended, HVRS drivers send
                    // an empty string, and every other driver sends its name unchanged; for
                    // example a certified ISIS driver "x.pxn" becomes "x.pxn CERTIFIED".
                    string driverName = m_ScannerInfo.ScannerDriverName;
                    if (m_ScannerInfo.DriverType == ScannerInfo.ScannerDriverType.ISIS &&
                        m_ScannerInfo.Certified)
                    {
                        driverName += " CERTIFIED";
                    }
                    else if (IsHVRS)
                    {
                        driverName = string.Empty;
                    }

                    KPM.SetSettingStringToKPM(m_SourceKPM, KPMKeys.KPM_SET_szSRCCONFIGSTR, driverName, string.Format(Resources.KPMProcessSetSettingException,
                        "KPM_SET_szSRCCONFIGSTR"));

                    // Reserve the scanner.
                    int nStatus = KPM.CallMethod(m_SourceKPM, KPMKeys.KPM_PM_RESERVE);

                    // Scanning DLL Reserve operates in an asynchronous manner.  It may return KPME_SM_BUSY (-210)
                    // or KPME_DM_SCANNER_NOT_INITIALIZED (-217).  Allow it to continue and resend KPM_PM_RESERVE.
                    if ((nStatus == (int)KPMErrorCodes.ErrorCode.KPME_SM_BUSY) ||
                        (nStatus == (int)KPMErrorCodes.ErrorCode.KPME_DM_SCANNER_NOT_INITIALIZED))
                    {
                        // Only one retry is made, immediately; a second busy or not-initialized
                        // result falls through to DriverFailed below.
                        nStatus = KPM.CallMethod(m_SourceKPM, KPMKeys.KPM_PM_RESERVE);
                    }

                    // Zero means reserved; KPME_DM_SCANNER_BUSY maps to ScannerInUse,
                    // KPME_DM_NOT_AUTHORIZED to DriverLicenseFailed with a message box, and any
                    // other code to DriverFailed with a message naming the scanner, the code and
                    // its text.
                    if (nStatus == 0)
                    {
                        m_scanStatus = ScanStatus.Reserved;

                    }
                    else if (nStatus == (int)KPMErrorCodes.ErrorCode.KPME_DM_SCANNER_BUSY)
                    {
                        m_scanStatus = ScanStatus.ScannerInUse;
                    }
                    else if (nStatus == (int)KPMErrorCodes.ErrorCode.KPME_DM_NOT_AUTHORIZED)
                    {
                        m_scanStatus = ScanStatus.DriverLicenseFailed;
                        ToolkitMessageBox.Show(Resources.VRSFileImportUnlicensedError, Resources.FileScanFailedCaption);
                    }
                    else
                    {
                        m_scanStatus = ScanStatus.DriverFailed;
                        ToolkitMessageBox.Show(
                            string.Format(Resources.ScannerReservationError,
                            this.ScannerInfo.ScannerName, nStatus, ToolkitManager.StatusToErrorText(nStatus)),
                            Resources.ScannerReserveFailedCaption);
                    }

                    // Every status other than Reserved raises ReserveScannerFailed and returns;
                    // since m_Reserved is still false, the finally block then unloads the handle.
                    if (m_scanStatus != ScanStatus.Reserved)
                    {
                        RaiseReserveScannerFailed();
                        return m_scanStatus;
                    }

                    // Get capabilities
                    if( !ToolkitManager.CondorMode )
                        KPM.SetSimpleSetting(m_SourceKPM, KPMKeys.KPM_SET_bNoVRSProcessing, 1, "KPM_SET_bNoVRSProcessing");
                    // m_Reserved is set before capabilities are read, so from here on the finally
                    // block treats the attempt as a reservation.
                    m_Reserved = true;
                    m_ScannerCapabilities = new ScannerSetting.ScannerCapabilities(this);
                    m_ScannerCapabilities.ScannerName = Name;

                    // Real scanners query their capabilities, prune them and capture the driver's
                    // default settings; the CondorMode folder source instead gets every capability
                    // and no driver defaults.
                    if (Name != "FolderScan")
                    {
                        m_ScannerCapabilities.getCaps();
                        FixupScannersCaps();
                        m_ScannerSettings = new ScannerSetting.ScannerSettings();
                        m_DefaultDriverSettings = m_ScannerSettings.GetDriverSettings(true);

                    }
                    else
                    {
                        m_ScannerCapabilities.SetAllCaps();
                        m_ScannerSettings = new ScannerSetting.ScannerSettings();
                        m_DefaultDriverSettings = string.Empty;
                    }
                    m_ScannerSettings.SetDefaults();
                }

                if (Name == "FolderScan" && !ToolkitManager.CondorMode)
                {

                    // The warning appears only for an evaluation license in UsingEvvoNor mode, and
                    // clearing ShowWarningMessage keeps it from appearing again for that
                    // FolderScan object.
                    if (m_FolderScan.ShowWarningMessage &&
                         (ToolkitManager.UsingEvvoNor &&
                          ToolkitManager.GetLicenseLevel(true) == EclipseLicenseLevel.Evaluation))
                    {
                        string message = String.Format(Resources.FolderScanWarningMessage, "FolderScan");
                        ToolkitMessageBox.Show(message, "FolderScan", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        m_FolderScan.ShowWarningMessage = false;
                    }
                }
            }

            catch (Exception ex)
            {
                // Any failure is rethrown wrapped in ScannerSourceException with this source
                // attached; the finally block runs as it propagates.
                throw new ScannerSourceException(this, ex, Resources.ReserveException);
            }
            finally
            {
                // Success resets the license level to Demo, refreshes the reserved-scanner license
                // unless a VRS server is used, and raises StatusChanged and ScannerReserved;
                // failure unloads any handle and gives CurrentScanner back to the previous
                // scanner.
                if (m_Reserved)
                {

                    m_EclipseLicenseLevel = EclipseLicenseLevel.Demo;
                    if (!ToolkitManager.UsingVrsServer)
                        ToolkitManager.GetReservedScannerLicenseLevel();
                    m_scanStatus = ScanStatus.Reserved;
                    m_LastPageScanned = null;

                    RaiseStatusChangedEvent(StatusChangedEventArgs.StatusChanged.Reserved);

                    RaiseScannerReserved();
                }
                else
                {
                    Unload();
                    CurrentScanner = oldScanner;

                }
            }
            return m_scanStatus;
        }

        /// <summary>
        /// Release exclusive use of this source.  Once unreserved, other
        /// applications may schedule jobs for this scanner.
        /// </summary>
        /// <returns></returns>
        public override bool Unreserve()
        {
            return Unreserve(false);
        }

        /// <summary>
        /// Unreserve the scanner (call from finalizer when process is exiting).  
        /// The magic: don't raise any events.  Raising events on the finalizer 
        /// thread can cause an exception because it's running out of sequence.
        /// </summary>
        public void UnreserveOnExit()
        {
            Unreserve(true);
        }

        public bool Unreserve(bool onExit)
        {
            // Returns true without work when not reserved, so repeated calls do nothing.
            if (!m_Reserved)
            {
                return true;
            }

            // The reserved flag and last page are cleared before the native calls, so a failure
            // there still leaves the instance unreserved; that failure is rethrown as
            // ScannerSourceException and the unreserve events are then not raised.
            m_Reserved = false;
            m_LastPageScanned = null;

            if (ToolkitManager.CondorMode)
            {
                ToolkitManager.CondorSettings = null;
                ToolkitManager.TrapSettings = null;
            }

            // The non-CondorMode folder source never created a native handle, so only real
            // scanners and the CondorMode folder source are unreserved and unloaded.
            if (Name != "FolderScan" || CondorModeFolderScan)
            {
                try
                {
                    // Unreserve the scanner.
                    KPM.CallMethod(m_SourceKPM, KPMKeys.KPM_PM_UNRESERVE, Resources.KPMProcessUnreserveException);

                    // Unload the VRS Scanning DLL.
                    Unload();
                }
                catch (Exception ex)
                {
                    throw new ScannerSourceException(this, ex, Resources.UnreserveFailedError);
                }
            }
            // onExit suppresses both events, as UnreserveOnExit requires.
            if (!onExit)
            {
                RaiseStatusChangedEvent(StatusChangedEventArgs.StatusChanged.Unreserved);

                RaiseScannerUnreserved();
            }

            return true;
        }

        ///<summary>
        ///Start a scanning session on this source.
        ///</summary>
        public override void Start()
        {
            // Start needs Reserve first, which creates the settings, capabilities and handle used
            // below.
            if (!m_Reserved)
            {
                throw new ToolkitException(this, Resources.NoScannerReservedError);
            }

            // The software license is checked only for batch scans.
            if (m_ScannerSettings.BatchMode && ToolkitManager.UsingSoftwareLicense)
            {
                ToolkitManager.CheckSoftwareLicense();
            }

            // Save license level
            EclipseLicenseLevel licenseLevel;
            // A scanner license gives its own level; without one, VRS-server setups take the
            // general license level and all others fall back to Demo.
            m_LicensedAtStart = ToolkitManager.GetScannerLicense(Name, out licenseLevel);
            m_EclipseLicenseLevel = m_LicensedAtStart ? licenseLevel :
                (ToolkitManager.UsingVrsServer ? ToolkitManager.GetLicenseLevel(true) : EclipseLicenseLevel.Demo);

            m_DongleRemoved = false;

            int batchMode = m_ScannerSettings.BatchMode ? 1 : 0;

            // SetupVRS runs before the counters are reset and before ScanStarted, so handlers see
            // settings already pushed to the scanner.
            SetupVRS();
            m_StopRequested = false;
            m_SheetsScanned = 0;
            m_LastPageScanned = null;
            m_LastRawColor = m_ScannerSettings.RawColor;
            m_HVRS_ScanResult_Persistent.Length = 0;
            m_PageCount = 0;
            m_folderScanImageQueueCount = 0;
            m_folderScanSheetsImported = 0;
            RaiseScanStarted();
            if (Name == "FolderScan")
            {
                int state = 0;
                // With a folder list, OutOfPaperAction first becomes ReturnError and switches to
                // AutoResolve if any folder that starts successfully waits for files; folders
                // whose Start returns nonzero are marked stopped and reported without stopping the
                // others.
                if (HaveFolderScanList)
                {
                    //Ignore OutOfPaperAction setting for FolderScan in modeless
                    ScannerSettings.OutOfPaperAction = ScannerSetting.ErrorAction.ReturnError;
                    foreach (FolderScan fs in FolderScanList)
                    {
                        state = fs.Start();
                        if (state == 0)
                        {
                            if (fs.WaitForFiles)
                            {
                                ScannerSettings.OutOfPaperAction = ScannerSetting.ErrorAction.AutoResolve;
                            }
                        }
                        else
                        {
                            fs.Stopped = true;
                            ReportScanError(state, fs);
                        }
                    }
                }
                else
                {
                    state = FolderScan.Start();
                    if (state != 0)
                    {
                        FolderScan.Stopped = true;
                        ReportScanError(state, FolderScan);
                    }
                }
                // Throttling starts from zero active time and the round-robin from the first
                // folder.
                m_IntervalStartTime = DateTime.Now;
                m_ActiveScanningTime = TimeSpan.Zero;
                m_FolderScanIndex = 0;

                // Slow feeding uses half the Desktop rate: 0.5 × 30 / 60 = 0.25 images per second,
                // one every four seconds. Otherwise the rate comes from the general license level
                // rather than m_EclipseLicenseLevel; an HV license gives 150 / 60 = 2.5 per
                // second.
                if (ScannerSettings.FeederSpeed == ScannerSetting.FeederSpeed.Slow)
                {
                    m_ImagesPerSecond = 0.5 * FolderScanSpeedByLicenseLevel[EclipseLicenseLevel.Desktop] / 60.0;
                }
                else
                {
                    m_ImagesPerSecond = FolderScanSpeedByLicenseLevel[ToolkitManager.GetLicenseLevel(false)] / 60.0;
                }
                UsingFolderScan = true;

                // The value saved here is the one chosen above for folder lists, and AutoResolve
                // is forced so ImportPage refreshes waiting folders; ImportSheet restores the
                // saved value when the import ends.
                m_SaveOutOfPaperAction = m_ScannerSettings.OutOfPaperAction;
                m_ScannerSettings.OutOfPaperAction = ScannerSetting.ErrorAction.AutoResolve;
                m_AutoResolveManager.StartScan(m_ScannerSettings, m_ScannerCapabilities);
            }
            else
            {
                UsingFolderScan = false;

                m_AutoResolveManager.StartScan(m_ScannerSettings, m_ScannerCapabilities);

                m_VrsCmdSettings.ScannerName = CurrentScanner.Name;

                // Settings are written to the scanner before the batch flag is set and, outside
                // CondorMode, before the batch is started.
                m_ScannerSettings.SetScannerSettings();

                // Commit the batch scan settings.
                KPM.SetSimpleSetting(m_SourceKPM, KPMKeys.KPM_SET_bSCANBATCH, batchMode, "SET_bSCANBATCH");
                if (!ToolkitManager.CondorMode)
                    KPM.CallMethod(m_SourceKPM, KPMKeys.KPM_PM_BATCH_START, Resources.KPMBatchStartException);

            }

            // Annotation settings are read for folder and scanner sources alike once everything
            // else is prepared.
            this.VrsCmdSettings.GetAnnotationSettings(this);

        }



        /// <summary>
        /// Only sets a flag; ScanSheet sends the stop command itself on its next pass and
        /// ImportSheet ends its loop.
        /// </summary>
        public override void Stop()
        {
            m_StopRequested = true;
        }

        // Called to get the next sheet with front and back sides
        public override Galtarix.Eclipse.Toolkit.Pages.Sheet GetSheet()
        {
            Galtarix.Eclipse.Toolkit.Pages.Sheet sheet = null;
            int digit_count = 0;
            uint digit_mask;
            // Entry n is the largest value with n digits and wraps the imprinter counter: with 4
            // digits the mask is 9999, so a counter of 9998 plus a step of 3 gives 10001, which
            // wraps by subtracting 10000 to 1.
            uint[] digit_masks = { 0, 9, 99, 999, 9999, 99999, 999999, 9999999, 99999999, 999999999, uint.MaxValue };
            RaiseSheetRequestedEvent();

            // Obtain a sheet from the appropriate source
            if (ToolkitManager.CondorMode)
            {
                // CondorMode always goes through ScanSheet, even for the folder source, because
                // imported images are fed through the native source there; otherwise the folder
                // source uses ImportSheet.
                sheet = ScanSheet();
            }
            else
            {
                sheet = (Name == "FolderScan") ? ImportSheet() : ScanSheet();
            }

            // A null sheet ends the session: imprinter counter settings are saved when the counter
            // is in use and enabled, and ScanStopped is raised.
            if (sheet == null)
            { //null Sheet signals the scan is complete
                //CONDOR-2935: If IC is enabled and the user stopped the scan job early then we need to save the IC counter settings 
                if (ScannerSetting.ImprinterSettings.GetInstance(this).IsCounterValueUsed && ScannerSetting.ImprinterSettings.IsImprinterCounterEnable(this))
                {
                    ScannerSetting.ImprinterSettings.SaveSetting(this);
                }
                RaiseScanStopped();
            }
            else
            {

                // The count is also read by ScanSheet and ImportSheet to end non-batch sessions
                // after one sheet.
                m_SheetsScanned++;
                // Update next counter value for IC if this is supported
                if (ScannerSetting.ImprinterSettings.GetInstance(this).IsCounterValueUsed && ScannerSetting.ImprinterSettings.IsImprinterCounterEnable(this))
                {
                    KPM.GetSimpleSetting(this.m_SourceKPM, KPMKeys.KPM_SET_dwCOUNTERSTARTNUMDIGIT, ref digit_count, "KPM_SET_dwCOUNTERSTARTNUMDIGIT");
                    digit_mask = digit_masks[digit_count];
                    ScannerSetting.ImprinterSettings.GetInstance(this).NextCounterValue += ScannerSetting.ImprinterSettings.GetInstance(this).CounterStep;

                    if (ScannerSetting.ImprinterSettings.GetInstance(this).NextCounterValue > digit_mask)
                    {
                        ScannerSetting.ImprinterSettings.GetInstance(this).NextCounterValue -= (int)digit_mask + 1;

                        // Special case for Kodak i5250/i5650/i5650S/i5850/i5850S because when the counter rolls over they increment to 1 and not to 0 (like most scanners will)
                        if ((CurrentScanner.Name == "Kodak i5250") ||
                            (CurrentScanner.Name == "Kodak i5650") || (CurrentScanner.Name == "Kodak i5650S") ||
                            (CurrentScanner.Name == "Kodak i5850") || (CurrentScanner.Name == "Kodak i5850S"))
                        {
                            // For the listed models a wrap that lands on 0 moves one more step, so
                            // with step 1 and 4 digits, 9999 becomes 1 instead of 0.
                            if (ScannerSetting.ImprinterSettings.GetInstance(this).NextCounterValue == 0)
                            {
                                ScannerSetting.ImprinterSettings.GetInstance(this).NextCounterValue += ScannerSetting.ImprinterSettings.GetInstance(this).CounterStep;
                            }
                        }
                    }
                    // The date of the last counter change is stored as text in year-month-day
                    // form.
                    ScannerSetting.ImprinterSettings.GetInstance(this).LastScanDate = DateTime.Now.ToString("yyyy-MM-dd");
                }

                // Every 50th sheet, low disk space stops the scan, and with a hardware license the
                // license is checked again.
                if ((m_SheetsScanned % 50) == 0)
                {
                    if (Utils.SufficientDiskSpace(0, Resources.ImageLabel) != 0)
                    {
                        Stop();
                    }

                    if (!ToolkitManager.UsingSoftwareLicense)
                    {
                        EclipseLicenseLevel eclipseLicenseLevel;
                        // After a loss the check watches for the license coming back and restores
                        // its level; when the license was present at Start, a failed check drops
                        // to Demo and shows the message once. A session that started unlicensed is
                        // not checked.
                        if (m_DongleRemoved)
                        {
                            // Check if dongle was re-inserted
                            m_DongleRemoved = !EclipseLicensing.LicenseCheckDuringScanning(m_EclipseLicenseLevel, out eclipseLicenseLevel);
                            m_EclipseLicenseLevel = m_DongleRemoved ? EclipseLicenseLevel.Demo : eclipseLicenseLevel;
                        }
                        else if (m_LicensedAtStart)
                        {
                            // Check for dongle removal
                            if (!EclipseLicensing.LicenseCheckDuringScanning(m_EclipseLicenseLevel, out eclipseLicenseLevel))
                            {
                                m_DongleRemoved = true;
                                m_EclipseLicenseLevel = EclipseLicenseLevel.Demo;
                                ToolkitMessageBox.Show(Resources.LicenseLostInScanError, Resources.LicenseErrorCaption);
                            }
                        }
                    }
                }

                // Signal that a new sheet is available
                RaiseSheetAvailableEvent(sheet);
            }
            return sheet;
        }
        #endregion

        #region Internal and Public Scanner operations (including Rescan operations)

        /// <summary>
        /// Special function to discard the last page scanned before
        /// a transformation is applied to it before re-scanning it.
        /// This must be called when the transformation uses the
        /// ON_OTHER_PAGE processing area and the transformation
        /// is not being deleted via Remove() but by being appended
        /// to and subsequently added to m_vrstfm again.  The purpose
        /// of this is to clear any caching of the sheet whose transformation
        /// is being replaced.  Rescan occurs before the replace operation
        /// is started.  Without this clearing, the rescan cache
        /// algorithm may reset the rescan without actually scanning the
        /// first image to be replaced (it keeps one in hold).  Also,
        /// this function must be called whenever a transformation is removed
        /// because keeping the page seems to cause the scanner to jam
        /// because the scanner still has the batch open.  Upon closing the batch
        /// when no other transformations are added and Unreserve() is called,
        /// the scanner will jam.  Only conjecture is that the sheet avoids
        /// one of the required 2nd passes of the sheet through the scanner
        /// or other function.  Resetting this m_LastPageScanned pointer to
        /// ensure a deleted first page caching does not occur.
        /// </summary>
        public void ClearLastPageScanned()
        {
            m_LastPageScanned = null;
        }

        /// <summary>
        /// RescanLastPageScanned is called when processing sections must be applied to the scanned image. It rescans
        /// the last page scanned by setting the rescan flags in KPM and then
        /// sending the KPM_SM_BEGIN_PAGE message.
        /// </summary>
        /// <returns>If success returns the scanned sheet otherwise null</returns>
        public Page RescanLastPageScanned(VrsCmdSettings cmdSettings)
        {
            // If no LastPageScanned exists, or Last raw color is not equal to Raw color being requested,
            // return flag that indicates not rescanned, not supported
            if (LastPageScanned == null)
            {
                // Nothing can be rescanned until a non-batch scan has kept a page.
                return null;
            }

            // ScanPage takes the same lock inside RescanPage; monitor locks are re-entrant, so
            // that nested acquisition on this thread succeeds.
            lock (Storage.ImageStorage.Lock) 
            {
                // A changed raw color mode cannot reuse the kept page, so null is returned before
                // any setting is touched.
                if (m_ScannerSettings.RawColor != m_LastRawColor)
                {
                    return null;
                }

                int oldFeederType = 1; //Older scanners (pre 2004 or so) start in passthrough mode, which means that all scanned images are not rescannable.  
                //To prevent this we must get the old setting and remember it. Then we set it before we start rescanning
                KPM.GetSimpleSetting(m_SourceKPM, KPMKeys.KPM_SET_bSOURCE, ref oldFeederType, "ScanFrontSide");

                cmdSettings.ScanDPI = m_VrsCmdSettings.ScanDPI; //the m_VrsCmdSettings always has the ScanDPI set, so we must remember this and keep it even if the caller didn't send the ScanDPI in the settings
                m_VrsCmdSettings = cmdSettings; //reset the settings to the ones given to us for the rescan
                
                // The finally block below always clears this flag, restores the saved feeder
                // source, and aborts the page when no front page came back.
                KPM.SetSimpleSetting(m_SourceKPM, KPMKeys.KPM_SET_bRESCAN, 1, "KPM_SET_bRESCAN");

                Page page = null;
                try
                {
                    // HVRS drivers need the new settings pushed and the I/O settings executed
                    // before the rescan.
                    if (IsHVRS)
                    {
                        PushDownHVRSSettings();
                        DoIoSettings();
                    }

                    // Source 1 rescans the front; a duplex rescan then sets 0 for the back side.
                    KPM.SetSimpleSetting(m_SourceKPM, KPMKeys.KPM_SET_bSOURCE, 1, "ScanFrontSide");

                    page = RescanPage(Page.Type.Front);

                    if (m_ScannerSettings.Sides == ScannerSetting.Sides.Duplex)
                    {
                        KPM.SetSimpleSetting(m_SourceKPM, KPMKeys.KPM_SET_bSOURCE, 0, "ScanFrontSide");
                        Page backPage = null;
                        backPage = RescanPage(Page.Type.Back);
                    }
                }
                catch (Exception)
                {
                    // Any exception yields null, which also triggers the page abort in the finally
                    // block.
                    page = null;
                }
                finally
                {
                    // Be certain we're not still in a rescan mode
                    KPM.SetSimpleSetting(m_SourceKPM, KPMKeys.KPM_SET_bRESCAN, 0, "KPM_SET_bRESCAN");
                    KPM.SetSimpleSetting(m_SourceKPM, KPMKeys.KPM_SET_bSOURCE, oldFeederType, "ScanFrontSide");

                    if (page == null)
                    {
                        KPM.CallMethod(m_SourceKPM, KPMKeys.KPM_SM_ABORT_PAGE, Resources.KPMAbortException);
                    }
                }
                return page;
            }
        }

        /// <summary>
        /// Returns the total after adding; Throttle passes 0 just to read the count under the lock.
        /// </summary>
        public int IncrementPageCount(int increment)
        {
            lock (m_PageCountLock)
            {
                m_PageCount += increment;
                return m_PageCount;
            }
        }

        #endregion

        #region Private implementation methods

        /// <summary>
        /// Scans one side and, on success, writes its master image to a fixed file in the image
        /// folder, such as "FrontLastPageMaster.tif", frees the in-memory data and points the
        /// output image at the matching "LastPageOutput" name so later processing can reload it.
        /// </summary>
        private Page RescanPage(Page.Type type)
        {
            Page page = null;
            int status = 0;
            try
            {
                status = ScanPage(type, out page);
            }
            catch (ServiceException e)
            {
                // The exception is swallowed only when ErrorStatus is KPME_INTERNAL and any
                // attached KPMError also reports KPME_INTERNAL; status then stays 0 with no page
                // and null is returned.
                if ((e.SourceObject != null && ((KPMError)e.SourceObject).Status != (int)KPMErrorCodes.ErrorCode.KPME_INTERNAL) || e.ErrorStatus != (int)KPMErrorCodes.ErrorCode.KPME_INTERNAL)
                    throw;
            }

            if ((status == 0) && (page != null))
            {
                // Save the image to file. For rescanning to work (we may want to reference a new rectangle using an already
                // scanned image) the image needs to be saved to disk
                Galtarix.Eclipse.Toolkit.Pages.Image image = page.MasterImage;
                string fileName = type.ToString();

                image.Filename = System.IO.Path.Combine(ToolkitManager.ImageFolder, fileName + "LastPageMaster.tif");

                image.Save(); // Writes to disk (if it has not been done yet)
                image.DeleteData(); //now that we've saved the image, we don't need to keep it in memory (we can reload it from the disk anytime we need it)

                page.OutputImage = new Galtarix.Eclipse.Toolkit.Pages.Image();
                page.OutputImage.Filename = System.IO.Path.Combine(ToolkitManager.ImageFolder, fileName + "LastPageOutput.tif");
                return page;
            }
            return null;
        }

        /// <summary>
        /// Loops until it has a sheet, a stop or an unrecoverable status, and returns null at the
        /// end of the session. Each pass scans the front, routes errors through auto-resolve or
        /// ScanError handlers, and on success scans the back in duplex mode. A null result aborts
        /// the page and ends the native batch; in non-batch mode a returned sheet is kept for
        /// rescans.
        /// </summary>
        private Sheet ScanSheet()
        {
            int nStatus = 0;
            Galtarix.Eclipse.Toolkit.Pages.Sheet sheet = null;
            Galtarix.Eclipse.Toolkit.Pages.Page backSide = null;
            Galtarix.Eclipse.Toolkit.Pages.Page frontSide = null;

            // The loop is skipped while a back-side error saved by ScanPage is pending, so the
            // call goes straight to reporting it and ending the batch.
            while (m_ScanCancelled == 0)
            {
                // Non-batch sessions deliver exactly one sheet; the next call finds
                // m_SheetsScanned above 0 and ends the session.
                if (!m_ScannerSettings.BatchMode && m_SheetsScanned > 0)
                {
                    break;
                }

                if (m_StopRequested)
                {
                    // StopScanner clears the flag, so the stop is sent once; in batch mode the
                    // loop goes on draining images the scanner already holds, except where
                    // CannotGetCachedImagesOnStop says they cannot be retrieved.
                    StopScanner();

                    if (CannotGetCachedImagesOnStop() || !ScannerSettings.BatchMode)
                    {
                        break;
                    }

                }
                if (CondorModeFolderScan)
                {
                    // Imported sheets are queued into the native source while the queue holds at
                    // most 8 images; one pass adds one or two images, so the queue can reach 10.
                    // Outside batch mode filling continues only before the first import or while
                    // the folder's PageNumber is not 1.
                    while ((m_folderScanImageQueueCount <= 8) &&
                        (ScannerSettings.BatchMode ||
                         (m_folderScanSheetsImported == 0) || (FolderScan.PageNumber != 1)))
                    {
                        FolderScan folderScan = FolderScan;
                        // With C# precedence this reads ((waiting or more files) and not stopped)
                        // or a front page pending, so a pending front page is still imported after
                        // the folder stops.
                        if ((folderScan.WaitForFiles || folderScan.More) && !folderScan.Stopped || folderScan.FrontPage != null)
                        {
                            Sheet importedSheet = ImportSheet();
                            if (importedSheet != null && importedSheet.Front != null)
                            {
                                //scanner cached files for firmware must match our cached/stored image IDs
                                if (importedSheet.Front.MasterImage.Data == null)
                                {
                                    importedSheet.Front.MasterImage.Load();
                                }
                                // The image's storage handle is marked as a front side and passed
                                // to the native source as KPM_SET_hIMAGE, after which the managed
                                // copy of the data is released.
                                int hid = importedSheet.Front.MasterImage.Data.HID;

                                bool front = true;
                                Storage.ImageStorage.SetImageAttribute(hid, Storage.ImageStorage.ImageAttributesType.KIA_bFRONTSIDE, front ? 1 : 0);
                                KPM.SetSimpleSetting(SourceKPM, KPMKeys.KPM_SET_hIMAGE, hid, "SET_hImage for front");

                                importedSheet.Front.MasterImage.ReleaseData();
                                m_folderScanImageQueueCount++;

                                if (importedSheet.Back != null)
                                {
                                    if (importedSheet.Back.MasterImage.Data == null)
                                    {
                                        importedSheet.Back.MasterImage.Load();
                                    }
                                    // The back image is marked not-front and queued the same way.
                                    int id = importedSheet.Back.MasterImage.Data.HID;
                                    Storage.ImageStorage.SetImageAttribute(id, Storage.ImageStorage.ImageAttributesType.KIA_bFRONTSIDE, front ? 0 : 1);
                                    KPM.SetSimpleSetting(SourceKPM, KPMKeys.KPM_SET_hIMAGE, id, "SET_hImage for front");
                                    importedSheet.Back.MasterImage.ReleaseData();
                                    m_folderScanImageQueueCount++;
                                }
                                m_folderScanSheetsImported++;
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Each pass scans one queued image; with none queued, a folder still waiting
                    // for files without a stop skips scanning and leaves frontSide null, so the
                    // checks below keep the loop polling.
                    if (m_folderScanImageQueueCount > 0)
                    {
                        nStatus = ScanPage(Page.Type.Front, out frontSide);
                        m_folderScanImageQueueCount--;
                    }
                    else if (!(FolderScan.WaitForFiles && !m_StopRequested))
                    {
                        // With nothing queued and no waiting, a stop becomes KPME_SM_ABORT_REQD;
                        // otherwise one more scan is tried, with status -44 treated as the end of
                        // input.
                        if (m_StopRequested)
                        {
                            nStatus = (int)KPMErrorCodes.ErrorCode.KPME_SM_ABORT_REQD;
                        }
                        else
                        {
                            nStatus = ScanPage(Page.Type.Front, out frontSide);
                            if (nStatus == -44)
                            {
                                nStatus = (int)KPMErrorCodes.ErrorCode.KPME_SM_THE_END;
                            }
                        }
                    }
                }
                else
                {
                    nStatus = ScanPage(Page.Type.Front, out frontSide);
                }

                // A success with no image becomes KPME_INTERNAL, except while the CondorMode
                // folder source waits for files; KPME_INTERNAL and KPME_SM_ABORT_REQD then end the
                // loop.
                if (nStatus == 0 && frontSide == null &&
                    !(CondorModeFolderScan && FolderScan.WaitForFiles && !m_StopRequested))
                {
                    nStatus = (int)KPMErrorCodes.ErrorCode.KPME_INTERNAL;
                }

                if ((nStatus == (int)KPMErrorCodes.ErrorCode.KPME_SM_ABORT_REQD) ||
                    (nStatus == (int)KPMErrorCodes.ErrorCode.KPME_INTERNAL))
                {
                    break;
                }
                // CondorMode skips auto-resolve entirely; the multi-processed status with no front
                // image is also skipped for scanners in IsHVRSAndCanIgnoreMF.
                bool ignoreResult = ToolkitManager.CondorMode;

                if ((nStatus == (int)KPMErrorCodes.ErrorCode.KPME_DM_MULTIPROCESSED_IMAGE_STATUS) &&
                    IsHVRSAndCanIgnoreMF && (frontSide == null))
                {
                    ignoreResult = true;
                }

                // For scanners in the two multi-processed lists, that status scans the back side
                // in duplex, waits for auto-resolve to settle, and then stops on cancel, keeps the
                // sheet as is on ignore, or sends resume or resume-failed commands to scanners
                // needing resume; any other outcome tries the sheet again.
                if (!ignoreResult && m_AutoResolveManager.CheckAutoResolveError(nStatus, frontSide))
                {
                    if (IsHVRSAndCanIgnoreMF || IsHVRSAndCanAcceptImage)
                    {
                        if (nStatus == (int)KPMErrorCodes.ErrorCode.KPME_DM_MULTIPROCESSED_IMAGE_STATUS)
                        {
                            if (m_ScannerSettings.Sides == ScannerSetting.Sides.Duplex)
                            {
                                if (CondorModeFolderScan)
                                {
                                    if (m_folderScanImageQueueCount > 0)
                                    {
                                        backSide = ScanBackSide();
                                        m_folderScanImageQueueCount--;
                                    }
                                    else
                                    {
                                        nStatus = (int)KPMErrorCodes.ErrorCode.KPME_SM_THE_END;
                                    }
                                }
                                else
                                {
                                    backSide = ScanBackSide();
                                }

                                if (backSide == null)
                                {
                                    break;
                                }
                            }

                            WaitForAutoResolve(nStatus, frontSide);

                            if (m_AutoResolveManager.AutoResolveCanceled)
                            {
                                break;
                            }
                            else if (m_AutoResolveManager.AutoResolveIgnored)
                            {
                                if (IsHVRSAndRequiresResume)
                                {
                                    KPM.KPM_CallProcessProc(m_SourceKPM, KPMKeys.KPM_SM_BEGIN_PAGE,
                                        (int)KPMErrorCodes.ErrorCode.KPME_SM_DO_RESUME_SCAN, 0, 0, 0);
                                }

                                sheet = new Sheet(frontSide, backSide);
                                break;

                            }
                            else if (IsHVRSAndRequiresResume)
                            {
                                if (m_AutoResolveManager.AutoResolveResumed)
                                {
                                    KPM.KPM_CallProcessProc(m_SourceKPM, KPMKeys.KPM_SM_BEGIN_PAGE,
                                        (int)KPMErrorCodes.ErrorCode.KPME_SM_DO_RESUME_SCAN_2, 0, 0, 0);
                                    continue;
                                }
                                else
                                {
                                    KPM.KPM_CallProcessProc(m_SourceKPM, KPMKeys.KPM_SM_BEGIN_PAGE,
                                        (int)KPMErrorCodes.ErrorCode.KPME_DM_SET_RESUME_SCAN_FAIL, 0, 0, 0);
                                    break;
                                }
                            }
                            continue;
                        }
                    }
                    // Other statuses on HVRS drivers wait for auto-resolve and retry unless it was
                    // canceled.
                    if (IsHVRS)
                    {
                        WaitForAutoResolve(nStatus, frontSide);
                        if (!CheckAutoResolveCanceled(nStatus))
                        {
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else if (nStatus == (int)KPMErrorCodes.ErrorCode.KPME_DM_MULTIPROCESSED_IMAGE_STATUS)
                    {
                        // Non-HVRS drivers wait a fixed time before the next attempt: 4000 ms for
                        // the multi-processed status, 3000 ms for the first name prefix with any
                        // status or the second with KPME_SM_THE_END, 1500 ms when backed-up images
                        // remain, and 500 ms otherwise.
                        System.Threading.Thread.Sleep(4000);
                    }
                    else if ((ScannerInfo.ScannerName.StartsWith(c_kodakI1420) ||
                       (ScannerInfo.ScannerName.StartsWith(c_kodakI1440) &&
                       nStatus == (int)KPMErrorCodes.ErrorCode.KPME_SM_THE_END)))
                    {
                        System.Threading.Thread.Sleep(c_HVRSScanResult3000);
                    }
                    else if (nStatus == (int)KPMErrorCodes.ErrorCode.KPME_DM_HAVE_BACKUPED_IMAGES)
                    {
                        System.Threading.Thread.Sleep(1500);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(500);
                    }

                    // A canceled auto-resolve ends the loop; otherwise the sheet is tried again.
                    if (CheckAutoResolveCanceled(nStatus))
                    {
                        break;
                    }
                    else
                    {
                        continue;
                    }
                }

                // In CondorMode a success without a front page while the folder waits for files
                // just polls again.
                if (ToolkitManager.CondorMode && frontSide == null && FolderScan.WaitForFiles && !m_StopRequested &&
                    nStatus == (int)KPMErrorCodes.ErrorCode.KPME_SC_SUCCESS)
                {
                    continue;
                }

                if (nStatus == (int)KPMErrorCodes.ErrorCode.KPME_SC_SUCCESS)
                {
                    // Duplex sheets need a back side; for the CondorMode folder source it is
                    // scanned only while images remain queued, a missing back ends the session,
                    // and an empty queue leaves the sheet front-only.
                    if (m_ScannerSettings.Sides == ScannerSetting.Sides.Duplex)
                    {
                        if (CondorModeFolderScan)
                        {
                            if (m_folderScanImageQueueCount > 0)
                            {
                                backSide = ScanBackSide();
                                if (backSide != null)
                                {
                                    m_folderScanImageQueueCount--;
                                }
                                if (backSide == null)
                                {
                                    nStatus = (int)KPMErrorCodes.ErrorCode.KPME_SM_THE_END;
                                    break;
                                }
                            }
                            else
                            {
                                backSide = null;
                            }
                        }
                        else
                        {
                            backSide = ScanBackSide();
                        }
                    }
                    sheet = new Sheet(frontSide, backSide);
                    break;
                }
                else // Here when scanner reported an end condition and caching failed if we were keeping pages
                {
                    // Report error to caller through event and quit scanning if requested
                    if (!ReportScanError(nStatus)) // !cancel
                    {
                        // Reached when ReportScanError returns false, because handlers set Cancel
                        // or there was no handler and a message box was shown; when it returns
                        // true the loop tries again.
                        break;
                    }
                }
            }

            if (sheet == null)
            {
                // A pending back-side error is reported and cleared, then the page is aborted and
                // the native batch ended.
                if (m_ScanCancelled != 0)
                {
                    ReportScanError(m_ScanCancelled);
                    m_ScanCancelled = 0;
                }
                KPM.CallMethod(m_SourceKPM, KPMKeys.KPM_SM_ABORT_PAGE, Resources.KPMAbortException);
                KPM.CallMethod(m_SourceKPM, KPMKeys.KPM_PM_BATCH_END, Resources.KPMBatchEndException);
            }
            else
            {

                // For a modeless operation (as opposed to batch), save the last page,
                // in case transformations are added, removed or the rectangle is moved,
                // thus, requiring it to be rescanned.

                if (!m_ScannerSettings.BatchMode)
                {

                    // HVRS sources keep the front page itself; others keep a clone saved to
                    // "FrontLastPageMaster.tif" with its data released, so RescanLastPageScanned
                    // can reload it from disk.
                    if (IsHVRS)
                    {
                        m_LastPageScanned = sheet.Front;
                    }
                    else
                    {
                        Page lastPage = sheet.Front.Clone();
                        Galtarix.Eclipse.Toolkit.Pages.Image image = lastPage.MasterImage;
                        string fileName = Page.Type.Front.ToString();

                        image.Filename = System.IO.Path.Combine(ToolkitManager.ImageFolder, fileName + "LastPageMaster.tif");
                        image.Save(); // Writes to disk (if it has not been done yet)
                        image.ReleaseData();

                        lastPage.OutputImage = new Galtarix.Eclipse.Toolkit.Pages.Image();
                        lastPage.OutputImage.Filename = System.IO.Path.Combine(ToolkitManager.ImageFolder, fileName + "LastPageOutput.tif");

                        m_LastPageScanned = lastPage;
                    }
                }
            }
            return sheet;
        }

        /// <summary>
        /// Retries the back side every 500 ms while auto-resolve reports an error and has not been
        /// canceled; a cancel returns null, and a final non-success status is reported through
        /// ReportScanError before returning null.
        /// </summary>
        private Galtarix.Eclipse.Toolkit.Pages.Page ScanBackSide()
        {
            Galtarix.Eclipse.Toolkit.Pages.Page backSide;
            int nStatus;
            bool canceled = false;

            do
            {
                nStatus = ScanPage(Page.Type.Back, out backSide);

                if (m_AutoResolveManager.CheckAutoResolveError(nStatus, backSide))
                {
                    System.Threading.Thread.Sleep(500);
                    canceled = CheckAutoResolveCanceled(nStatus);
                }
                else
                {
                    break;
                }
            } while (!canceled);

            if (canceled)
            {
                return null;
            }

            if (nStatus != (int)KPMErrorCodes.ErrorCode.KPME_SC_SUCCESS)
            {
                ReportScanError(nStatus);
                return null;
            }
            return backSide;
        }

        /// <summary>
        /// Polls every 500 ms until auto-resolve no longer reports an error or has been canceled,
        /// refreshing the status from KPM_SET_nSCANNERSTATUS each time, except that the
        /// multi-processed status on scanners needing resume is kept as passed in.
        /// </summary>
        private void WaitForAutoResolve(int nStatus, Page page)
        {
            do
            {
                System.Threading.Thread.Sleep(500);

                if ((nStatus != (int)KPMErrorCodes.ErrorCode.KPME_DM_MULTIPROCESSED_IMAGE_STATUS)
                    || !IsHVRSAndRequiresResume)
                {
                    KPM.GetSimpleSetting(m_SourceKPM, KPMKeys.KPM_SET_nSCANNERSTATUS, ref nStatus, "KPM_SET_nSCANNERSTATUS");
                }

            } while (m_AutoResolveManager.CheckAutoResolveError(nStatus, page) && !CheckAutoResolveCanceled(nStatus));
        }

        /// <summary>
        /// A cancel also stops the session through m_StopRequested, and unless the scanner already
        /// reported the end of input, the native source is told to stop from the real-time check.
        /// </summary>
        private bool CheckAutoResolveCanceled(int nStatus)
        {
            if (m_AutoResolveManager.AutoResolveCanceled)
            {
                m_StopRequested = true;

                if (nStatus != (int)KPMErrorCodes.ErrorCode.KPME_SM_THE_END)
                {
                    KPM.KPM_CallProcessProc(m_SourceKPM, KPMKeys.KPM_SM_BEGIN_PAGE,
                        (int)KPMErrorCodes.ErrorCode.KPME_SM_STOP_FROM_REALTIME_CHECK, 0, 0, 0);
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Begins a page on the native source under the image-storage lock, repeating while it
        /// answers KPME_SM_SET_REFERENCE_SEQ, then normalises the status, aborts failed pages on
        /// non-HVRS drivers and wraps any image in a Page. HVRS errors still go on to GetImage so
        /// an image and result can come with them. In CondorMode the returned status becomes the
        /// result of reading the VRS results.
        /// </summary>
        private int ScanPage(Page.Type frontOrBack, out Page page)
        {
            int retVal = 0;
            page = null;
            lock (Storage.ImageStorage.Lock) 
            {
                do
                {
                    // KPM_SM_BEGIN_PAGE is formerly known as KPM_SM_BEGIN_PAGE_EX
                    retVal = KPM.KPM_CallProcessProc(m_SourceKPM, KPMKeys.KPM_SM_BEGIN_PAGE, 1, 0, 0, 0);
                }
                while (retVal == (int)KPMErrorCodes.ErrorCode.KPME_SM_SET_REFERENCE_SEQ);

                // When a scanner flaw (paper jam, etc.) is fully resolved, it
                // doesn't return as an error in order to keep the scan batch
                // open.

                if (retVal == (int)KPMErrorCodes.ErrorCode.KPME_SM_MULTIPROCESSED_SCANNING)
                {
                    // Both multi-processed codes are reported as
                    // KPME_DM_MULTIPROCESSED_IMAGE_STATUS so callers test a single value.
                    retVal = (int)KPMErrorCodes.ErrorCode.KPME_DM_MULTIPROCESSED_IMAGE_STATUS;
                }
                else if (retVal == (int)KPMErrorCodes.ErrorCode.KPME_FM_IP_BAG_NOT_EXIST)
                {
                    // KPME_FM_IP_BAG_NOT_EXIST returns at once, without aborting the page or
                    // reading an image.
                    return retVal;
                }
                else if (retVal == -297 &&
                    m_ScannerSettings.Feeder == ScannerSetting.Feeder.Flatbed)
                {
                    // Status -297 counts as success when the flatbed feeder is selected.
                    retVal = (int)KPMErrorCodes.ErrorCode.KPME_SC_SUCCESS;
                }

                if (retVal != (int)KPMErrorCodes.ErrorCode.KPME_SC_SUCCESS && !IsHVRS)
                {
                    if (retVal != (int)KPMErrorCodes.ErrorCode.KPME_DM_MULTIPROCESSED_IMAGE_STATUS ||
                        !IsHVRSAndCanIgnoreMF)
                    {
                        // Cancel scanning of current sheet before allowing
                        // the callback routine to retrieve the image from the scanner.

                        KPM.CallMethod(m_SourceKPM, KPMKeys.KPM_SM_ABORT_PAGE, Resources.KPMAbortException);
                        // A failed back side is turned into success with no page and its code
                        // saved in m_ScanCancelled, so the front can still be delivered and the
                        // saved code is reported by the next ScanSheet call.
                        if (frontOrBack == Page.Type.Back)
                        {
                            m_ScanCancelled = retVal; // save error code for later
                            retVal = (int)KPMErrorCodes.ErrorCode.KPME_SC_SUCCESS;
                        }
                        return retVal;
                    }
                }

                Galtarix.Eclipse.Toolkit.Pages.Image image = GetImage(frontOrBack, retVal);

                if (image != null)
                {
                    page = CreatePage(image, frontOrBack, m_VrsCmdSettings);
                    if (ToolkitManager.CondorMode)
                    {
                        VrsResults vrsResults;
                        // The page is kept even when reading the results fails; that error code
                        // then becomes the scan status.
                        retVal = CreateVrsResults(page, frontOrBack, out vrsResults);
                        if (retVal == 0)
                        {
                            page.VrsResults = vrsResults;
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Fills image geometry from the page, then reads imprinted text, patch code and barcodes
        /// from the native per-image bag for the requested side, returning the first error code it
        /// meets. Patch and barcode data are read only when their switches in KPM.UIBag are on.
        /// </summary>
        private int CreateVrsResults(Galtarix.Eclipse.Toolkit.Pages.Page page, Galtarix.Eclipse.Toolkit.Pages.Page.Type frontOrBack, out VrsResults vrsResults)
        {
            int retVal = 0;
            vrsResults = new VrsResults();
            if ((page != null) && (page.MasterImage != null))
            {
                vrsResults.ImageBitsPerSample = page.MasterImage.ImageInfo.BitsPerSample;
                vrsResults.ImageSamplesPerPixel = page.MasterImage.ImageInfo.SamplesPerPixel;
                vrsResults.IsFrontSide = frontOrBack == Galtarix.Eclipse.Toolkit.Pages.Page.Type.Front;
                vrsResults.ImageDataSize = page.MasterImage.Data.ImageInfo.DataSize;
                vrsResults.ImageCompressionFormat = page.MasterImage.Data.ImageInfo.CompressionFormat;
                vrsResults.ImageWidth = page.MasterImage.Data.ImageInfo.Width;
                vrsResults.ImageHeight = page.MasterImage.Data.ImageInfo.Height;
                vrsResults.ImageHDPI = page.MasterImage.Data.ImageInfo.HorizontalDPI;
                vrsResults.ImageVDPI = page.MasterImage.Data.ImageInfo.VerticalDPI;
            }

            vrsResults.PatchCode = PatchCodeType.None;
            vrsResults.PatchCodeOrientation = Orientation.None;
            vrsResults.BarcodeNumFound = 0;

            bool bCurrentFront = true;
            retVal = KPM.KAS_UtilIsCurrentFront((IntPtr)KPM.GlobalBag, ref bCurrentFront);
            if (retVal == (int)KPMErrorCodes.ErrorCode.KERR_NO_ERROR)
            {
                // Tells KAS_UtilGetCurrentBag whether the requested side is the one the global bag
                // reports as current; for example a current front with a back page requested
                // passes false.
                bool bNeedCurrentBag = (bCurrentFront == (frontOrBack == Galtarix.Eclipse.Toolkit.Pages.Page.Type.Front));

                IntPtr imageInfoBag = IntPtr.Zero;
                retVal = KPM.KAS_UtilGetCurrentBag((IntPtr)KPM.GlobalBag, bNeedCurrentBag, ref imageInfoBag);
                if (retVal == (int)KPMErrorCodes.ErrorCode.KERR_NO_ERROR)
                {
                    if (ScannerSettings.ImprinterEnable)
                    {
                        // Get the imprinted text from the EA (Extended Attribute) bag
                        int iLength = 0;
                        // The text length is read first so the StringBuilder is created with
                        // exactly that capacity before the string is fetched.
                        retVal = KPM.KAS_GetSettingSize(imageInfoBag, SettingTags.EA_Text, SettingTags.Attribute_Value, ref iLength);
                        if (KPM.KAS_IsError(retVal))
                            return retVal;

                        StringBuilder sbExpectedImprintedText = new StringBuilder(iLength);
                        retVal = KPM.KAS_GetSettingString(imageInfoBag, SettingTags.EA_Text, SettingTags.Attribute_Value, sbExpectedImprintedText, iLength);
                        if (KPM.KAS_IsError(retVal))
                            return retVal;

                        vrsResults.ImprintedText = sbExpectedImprintedText.ToString();
                    }
                    else
                    {
                        // Since there is no imprinter we leave it blank.
                        vrsResults.ImprintedText = string.Empty;
                    }

                    int bPatchzEnable = 0;
                    // The enable switch comes from the UI settings bag, while the detected code
                    // and its orientation come from the image bag.
                    retVal = KPM.KAS_GetSettingDword(KPM.UIBag, SettingTags.Patch_Enable, SettingTags.Attribute_Value, ref bPatchzEnable);
                    if (KPM.KAS_IsError(retVal))
                        return retVal;

                    if (bPatchzEnable != 0)
                    {
                        int patchCode = 0;
                        retVal = KPM.KAS_GetSettingDword(imageInfoBag, SettingTags.Patch_Code, SettingTags.Attribute_Value, ref patchCode);
                        if (KPM.KAS_IsError(retVal))
                            return retVal;

                        if (patchCode != 0)
                        {
                            vrsResults.PatchCode = (PatchCodeType)patchCode;

                            int foundOrientation = 0;
                            retVal = KPM.KAS_GetSettingDword(imageInfoBag, SettingTags.Patch_FoundOrientation, SettingTags.Attribute_Value, ref foundOrientation);
                            if (KPM.KAS_IsError(retVal))
                                return retVal;

                            // Orientation values are single bit flags 1, 2, 4 and 8; any other
                            // value, including a combination, maps to None.
                            switch (foundOrientation)
                            {
                                case 1: // UP
                                    vrsResults.PatchCodeOrientation = Orientation.Up;
                                    break;
                                case 2: // DOWN
                                    vrsResults.PatchCodeOrientation = Orientation.Down;
                                    break;
                                case 4: // LEFT
                                    vrsResults.PatchCodeOrientation = Orientation.Left;
                                    break;
                                case 8: // RIGHT
                                    vrsResults.PatchCodeOrientation = Orientation.Right;
                                    break;
                                default:
                                    vrsResults.PatchCodeOrientation = Orientation.None;
                                    break;
                            }
                        }
                    }

                    int bBarcode = 0;
                    retVal = KPM.KAS_GetSettingDword(KPM.UIBag, SettingTags.Barcode_Switch_Enable, SettingTags.Attribute_Value, ref bBarcode);
                    if (KPM.KAS_IsError(retVal))
                        return retVal;

                    if (bBarcode != 0)
                    {
                        int numBarCodesFound = 0;
                        retVal = KPM.KAS_GetSettingDword(imageInfoBag, SettingTags.Barcode_Num_Found, SettingTags.Attribute_Value, ref numBarCodesFound);
                        if (KPM.KAS_IsError(retVal))
                            return retVal;

                        if (numBarCodesFound > 0)
                        {
                            vrsResults.BarcodeNumFound = numBarCodesFound;
                            int bBarcodeCoordinatesFound = 0;
                            retVal = KPM.KAS_GetSettingDword(imageInfoBag, SettingTags.Barcode_Coordinates_Found, SettingTags.Attribute_Value, ref bBarcodeCoordinatesFound);
                            if (KPM.KAS_IsError(retVal))
                                return retVal;

                            bool bBarCodeCoordinatesFound = (bBarcodeCoordinatesFound != 0);

                            // Setting names carry a two-digit index, so barcode 3 reads keys
                            // ending in "03".
                            for (int iBarCodeIndex = 0; iBarCodeIndex < numBarCodesFound; iBarCodeIndex++)
                            {
                                int iBarCodeType = 0;
                                retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeTypePrefix, iBarCodeIndex), SettingTags.Attribute_Value, ref iBarCodeType);
                                if (KPM.KAS_IsError(retVal))
                                    return retVal;

                                vrsResults.BarcodesDetected[iBarCodeIndex].BarcodeType = (BarcodeTypeFlags)iBarCodeType;

                                int iBarCodeOrientation = 0;
                                retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeOrientationPrefix, iBarCodeIndex), SettingTags.Attribute_Value, ref iBarCodeOrientation);
                                if (KPM.KAS_IsError(retVal))
                                    return retVal;

                                vrsResults.BarcodesDetected[iBarCodeIndex].Direction = (Orientation)iBarCodeOrientation;

                                int iBarCodeTextLength = 0;
                                retVal = KPM.KAS_GetSettingSize(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeTextPrefix, iBarCodeIndex), SettingTags.Attribute_Value, ref iBarCodeTextLength);
                                if (KPM.KAS_IsError(retVal))
                                    return retVal;

                                byte[] bTextData = new byte[iBarCodeTextLength + 1]; // +1 because there will be a \x00 at the end               
                                // The read updates the length, and decoding stops one byte short
                                // of it, so a reported length of 6 decodes 5 bytes and a length of
                                // 0 gives an empty string.
                                retVal = KPM.KAS_GetSettingBuffer(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeTextPrefix, iBarCodeIndex), SettingTags.Attribute_Value, bTextData, ref iBarCodeTextLength);
                                if (KPM.KAS_IsError(retVal))
                                    return retVal;

                                // Use UTF8 decoding in case there are international characters
                                // CONDOR-4183: skip trailing null char
                                vrsResults.BarcodesDetected[iBarCodeIndex].Value = iBarCodeTextLength > 0 ? Encoding.UTF8.GetString(bTextData, 0, iBarCodeTextLength - 1) : string.Empty;

                                if (bBarCodeCoordinatesFound)
                                {
                                    int xTopMost = 0, yTopMost = 0, xLeftMost = 0, yLeftMost = 0, xBottomMost = 0, yBottomMost = 0, xRightMost = 0, yRightMost = 0;

                                    retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeXTopmost, iBarCodeIndex), SettingTags.Attribute_Value, ref xTopMost);
                                    if (KPM.KAS_IsError(retVal))
                                        return retVal;

                                    retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeYTopmost, iBarCodeIndex), SettingTags.Attribute_Value, ref yTopMost);
                                    if (KPM.KAS_IsError(retVal))
                                        return retVal;

                                    retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeXLeftmost, iBarCodeIndex), SettingTags.Attribute_Value, ref xLeftMost);
                                    if (KPM.KAS_IsError(retVal))
                                        return retVal;

                                    retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeYLeftmost, iBarCodeIndex), SettingTags.Attribute_Value, ref yLeftMost);
                                    if (KPM.KAS_IsError(retVal))
                                        return retVal;

                                    retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeXBottommost, iBarCodeIndex), SettingTags.Attribute_Value, ref xBottomMost);
                                    if (KPM.KAS_IsError(retVal))
                                        return retVal;

                                    retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeYBottommost, iBarCodeIndex), SettingTags.Attribute_Value, ref yBottomMost);
                                    if (KPM.KAS_IsError(retVal))
                                        return retVal;

                                    retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeXRightmost, iBarCodeIndex), SettingTags.Attribute_Value, ref xRightMost);
                                    if (KPM.KAS_IsError(retVal))
                                        return retVal;

                                    retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeYRightmost, iBarCodeIndex), SettingTags.Attribute_Value, ref yRightMost);
                                    if (KPM.KAS_IsError(retVal))
                                        return retVal;

                                    // The box comes from the extreme points: leftmost x 100,
                                    // rightmost x 340, topmost y 50 and bottommost y 90 give X
                                    // 100, Y 50, width 240 and height 40.
                                    vrsResults.BarcodesDetected[iBarCodeIndex].X = xLeftMost;
                                    vrsResults.BarcodesDetected[iBarCodeIndex].Y = yTopMost;
                                    vrsResults.BarcodesDetected[iBarCodeIndex].Width = xRightMost - xLeftMost;
                                    vrsResults.BarcodesDetected[iBarCodeIndex].Height = yBottomMost - yTopMost;
                                }
                                else
                                {
                                    // Without coordinates only a position is available, so the
                                    // size is fixed at 8 by 8.
                                    int xPos = 0, yPos = 0;

                                    retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeXPosition, iBarCodeIndex), SettingTags.Attribute_Value, ref xPos);
                                    if (KPM.KAS_IsError(retVal))
                                        return retVal;

                                    vrsResults.BarcodesDetected[iBarCodeIndex].X = xPos;

                                    xPos = 0;
                                    retVal = KPM.KAS_GetSettingDword(imageInfoBag, BuildBagSettingNameFromIndex(SettingTags.BarcodeYPosition, iBarCodeIndex), SettingTags.Attribute_Value, ref yPos);
                                    if (KPM.KAS_IsError(retVal))
                                        return retVal;

                                    vrsResults.BarcodesDetected[iBarCodeIndex].Y = yPos;
                                    vrsResults.BarcodesDetected[iBarCodeIndex].Width = 8; // Washington patch size, we have only X/Y coordinates but no real height/width
                                    vrsResults.BarcodesDetected[iBarCodeIndex].Height = 8;
                                }
                            } // numBarCodesFound
                        }
                    } // BarcodeEnable
                }
            }

            // Non-error codes collapse to 0; errors from the side or bag lookups reach the caller
            // here, while later errors returned early above.
            return KPM.KAS_IsError(retVal) ? retVal : 0;
        }

        /// <summary>
        /// For example ("Prefix", 7) gives "Prefix07", while an index of 123 gives "Prefix123".
        /// </summary>
        private string BuildBagSettingNameFromIndex(string strBagSettingNameXX, int nIndex)
        {
            // string format here means we want the number as 2 digits, putting pad by 0.
            return (string.Format("{0}{1:00}", strBagSettingNameXX, nIndex));
        }

        /// <summary>
        /// Loops until a folder yields a sheet, the import stops, or an error is not continued by
        /// handlers. In batch mode with several folders it reads them round-robin; otherwise it
        /// reads the single FolderScan. When nothing was imported, a pending front page is returned
        /// alone, or else every folder is stopped and the saved out-of-paper action restored.
        /// </summary>
        private Galtarix.Eclipse.Toolkit.Pages.Sheet ImportSheet()
        {
            int status = 0;
            Sheet sheet = null;
            FolderScan folderScan = null;
            bool waitForFiles = false;

            while (true)
            {
                if (m_StopRequested)
                {
                    status = (int)KPMErrorCodes.ErrorCode.KPME_SC_SUCCESS;
                    // A stop reports success to the auto-resolve manager before leaving.
                    m_AutoResolveManager.CheckAutoResolveError(status, (Page)null);
                    break;
                }

                if (m_ScannerSettings.BatchMode && HaveFolderScanList)
                {
                    waitForFiles = false;
                    // The do-while tries each folder at most once, starting at the saved index and
                    // stopping at the first one not skipped; with three folders, index 1 stopped
                    // and folder 2 ready, the index moves to 2 and the sheet comes from folder 2.
                    int index = m_FolderScanIndex;
                    do
                    {
                        folderScan = FolderScanList[m_FolderScanIndex];

                        // A folder with no files that is not waiting for more is finished and gets
                        // stopped.
                        if ((!folderScan.WaitForFiles && folderScan.FileCount == 0))
                        {
                            folderScan.Stopped = true;
                        }

                        if (!folderScan.Active || folderScan.Stopped)
                        {
                            status = (int)KPM_PM.KPME_SM_ABORT_REQD;
                        }
                        else
                        {
                            status = TryImport(folderScan, out sheet);
                        }
                        if (folderScan.Active && folderScan.WaitForFiles && !folderScan.Stopped)
                        {
                            waitForFiles = true;
                        }

                        // The index moves on when a folder is skipped or its PageNumber is 1;
                        // otherwise the next call returns to the same folder.
                        if ((status == (int)KPM_PM.KPME_SM_ABORT_REQD) || (folderScan.PageNumber == 1))
                        {
                            m_FolderScanIndex++;
                            if (m_FolderScanIndex >= FolderScanList.Count)
                            {
                                m_FolderScanIndex = 0;
                            }
                        }

                        if (status != (int)KPM_PM.KPME_SM_ABORT_REQD)
                        {
                            break;
                        }
                    } while (m_FolderScanIndex != index);
                }
                else
                {
                    // Non-batch sessions end after one sheet once the folder is back at PageNumber
                    // 1.
                    if ((!m_ScannerSettings.BatchMode && m_SheetsScanned > 0) && (FolderScan.PageNumber == 1))
                    {
                        break;
                    }

                    folderScan = FolderScan;
                    if ((!folderScan.WaitForFiles && folderScan.FileCount == 0) || folderScan.Stopped)
                    {
                        status = (int)KPM_PM.KPME_SM_ABORT_REQD;
                    }
                    else
                    {
                        status = TryImport(folderScan, out sheet);
                    }
                    if (folderScan.WaitForFiles && !folderScan.Stopped)
                    {
                        waitForFiles = true;
                    }
                }

                // While a folder waits for files and auto-resolve treats the status as an error,
                // the import pauses one polling interval; outside CondorMode it then tries again,
                // while in CondorMode it returns null at once, skipping the end-of-import cleanup
                // so ScanSheet keeps polling, unless a stop was requested.
                if (waitForFiles && m_AutoResolveManager.CheckAutoResolveError(status, (Page)null))
                {
                    Pause(ToolkitManager.PollingInterval * c_bufSize1000);

                    if (!ToolkitManager.CondorMode)
                    {
                        continue;
                    }

                    if (m_StopRequested)
                    {
                        break;
                    }

                    return null;
                }

                // Success and KPME_SM_ABORT_REQD end the loop; other errors are reported and
                // retried only when handlers do not cancel.
                if (status == (int)KPM_PM.KPME_SM_SUCCESS ||
                    status == (int)KPM_PM.KPME_SM_ABORT_REQD || !ReportScanError(status, folderScan))
                {
                    break;
                }
            }

            if (sheet == null)
            {
                // A front page held back for pairing is released as a one-sided sheet before the
                // import would otherwise be shut down.
                if (FolderScan.FrontPage != null)
                {
                    sheet = new Sheet(FolderScan.FrontPage);
                    FolderScan.FrontPage = null;
                }
                else
                {
                    ImportStop();
                    m_ScannerSettings.OutOfPaperAction = m_SaveOutOfPaperAction;
                }
            }

            return sheet;
        }

        /// <summary>
        /// Imports one page and pairs pages into a sheet. A front page in simplex mode, an empty
        /// end page or a stopped folder gives a one-sided sheet; in duplex the next page is
        /// imported and paired when it is a back, or kept pending as the next front when it is not.
        /// A back page completes the pending front.
        /// </summary>
        private int TryImport(FolderScan folderScan, out Sheet sheet)
        {
            int nStatus = 0;
            sheet = null;

            folderScan.DuplexImages = (ScannerSettings.Sides == ScannerSetting.Sides.Duplex);

            Page page = ImportPage(folderScan, out nStatus);

            if (nStatus == (int)KPM_PM.KPME_SM_SUCCESS)
            {
                if (page.TypeOf == Page.Type.Front)
                {
                    // A pending front followed by another front is returned alone and the new page
                    // becomes pending, except an empty page, which is returned instead while the
                    // older front stays pending.
                    if (folderScan.FrontPage != null)
                    {
                        /* Return existing front page */
                        sheet = new Sheet(folderScan.FrontPage);

                        if (page.MasterImage == null)
                        {
                            /* Empty page for firmware */
                            sheet = new Sheet(page);
                        }
                        else
                        {
                            /* Otherwise remember this front page */
                            folderScan.FrontPage = page;
                        }
                    }
                    else if (ScannerSettings.Sides != ScannerSetting.Sides.Duplex ||
                             page.MasterImage == null)
                    {
                        /* Its the front page and not duplex scanning or its an ending page, return it as is */
                        sheet = new Sheet(page);
                    }
                    else if (folderScan.Stopped)
                    {
                        /* Its the front page and single ended (undelimited), return it as is */
                        sheet = new Sheet(page);
                    }
                    else
                    {
                        /* Its the front page and we need to import the back page */
                        Page backPage = ImportPage(folderScan, out nStatus);

                        // If the second import fails, the first front stays pending, no sheet is
                        // made and the failing status goes back to the caller.
                        if (nStatus == (int)KPM_PM.KPME_SM_SUCCESS)
                        {
                            if (backPage.TypeOf == Page.Type.Back)
                            {
                                sheet = new Sheet(page, backPage);
                            }
                            else
                            {
                                sheet = new Sheet(page);
                                folderScan.FrontPage = backPage;
                            }
                        }
                        else
                        {
                            /* Failed to get back page, return existing front page */
                            folderScan.FrontPage = page;
                        }
                    }
                }
                else
                {
                    /* Return completed sheet */
                    sheet = new Sheet(folderScan.FrontPage, page);
                    // With no pending front the sheet gets a null front.
                    folderScan.FrontPage = null;
                }
            }

            return nStatus;
        }

        /// <summary>
        /// Reads the folder's current image and turns it into a Page, or into an empty pass-through
        /// page when the folder has no image. Once read, the folder advances, the page's status
        /// carries any error, and Throttle delays to the licensed rate.
        /// </summary>
        private Page ImportPage(FolderScan folderScan, out int status)
        {
            Page page = null;

            status = folderScan.GetCurrentImage();

            // A waiting folder in AutoResolve mode refreshes its file list once and tries again; a
            // failed refresh stops the folder and returns no page.
            if (status == (int)KPM_PM.KPME_SM_ABORT_REQD && folderScan.WaitForFiles &&
                ScannerSettings.OutOfPaperAction == ScannerSetting.ErrorAction.AutoResolve)
            {
                status = folderScan.Refresh();
                if (status != 0)
                {
                    folderScan.Stopped = true;
                    return null;
                }
                status = folderScan.GetCurrentImage();
            }

            if (status != (int)KPM_PM.KPME_SM_ABORT_REQD)
            {
                Galtarix.Eclipse.Toolkit.Pages.ImageInfo imageInfo;
                // With no image the page is an empty pass-through marker of the folder's current
                // side, which TryImport treats as an ending page.
                if (folderScan.Image == null)
                {
                    page = new Page();
                    page.TypeOf = folderScan.PageType;
                    page.IsPassThrough = true;
                }
                else
                {
                    VrsCmdSettings vrsCmdSettings = null;
                    // Each folder in a list may carry its own settings; without them the session
                    // settings are used.
                    if (HaveFolderScanList)
                    {
                        vrsCmdSettings = folderScan.VrsCmdSettings;
                    }

                    if (vrsCmdSettings == null)
                    {
                        vrsCmdSettings = m_VrsCmdSettings;
                    }

                    page = CreatePage(folderScan.Image, folderScan.PageType, vrsCmdSettings);
                    page.VrsCmdSettings.ScannerName = (folderScan.ScannerName != null) ? folderScan.ScannerName : Name;
                    // The page DPI is the mean of the two axes, so 300 by 200 DPI records 250.
                    page.VrsCmdSettings.ScanDPI = (page.MasterImage.ImageInfo.HorizontalDPI + page.MasterImage.ImageInfo.VerticalDPI) / 2;

                    // Only pages with an image count toward the throttle.
                    IncrementPageCount(1);
                }

                page.InputFolderScan = folderScan;
                page.InputFilePath = folderScan.ImportedFilePath;
                page.InputFilePageNumber = folderScan.PageNumber;
                page.InputFilePageCount = folderScan.PageCount;
                imageInfo = (folderScan.Image != null) ? folderScan.Image.ImageInfo : null;

                // An image 16 pixels or smaller on either side is marked invalid, with width and
                // height appended to the message, such as "(12x1100)".
                if (imageInfo != null && (imageInfo.Height <= 16 || imageInfo.Width <= 16))
                {
                    page.Status = (int)KPMErrorCodes.ErrorCode.KPME_DM_INVALID_IMAGE;
                    page.StatusMessage = string.Format("{0} ({1}x{2})",
                        ToolkitManager.StatusToErrorText(page.Status), folderScan.Image.ImageInfo.Width, folderScan.Image.ImageInfo.Height);
                }
                else
                {
                    page.Status = status;
                    page.StatusMessage = ToolkitManager.StatusToErrorText(status);
                }

                folderScan.Advance();

                // Evaluated after Advance, so it is true when a batch folder that does not wait
                // for files has no files left.
                page.InputFolderLastPage = ((m_ScannerSettings.BatchMode &&
                    !folderScan.WaitForFiles) && !folderScan.More);

                // Folders set to stop on error stop after the first failed page, though that page
                // is still returned.
                if (status != (int)KPMErrorCodes.ErrorCode.KPME_SM_SUCCESS && folderScan.StopOnError)
                {
                    folderScan.Stopped = true;
                }

                // Status -58 is reported and stops both the session and this folder.
                if (status == -58)
                {
                    ReportScanError(status, folderScan);
                    m_StopRequested = true;
                    folderScan.Stopped = true;
                }

                // The out status is reset to 0; the page's own Status and StatusMessage carry the
                // result.
                status = 0;
                Throttle();
            }

            return page;
        }

        /// <summary>
        /// Stops every listed folder and the single FolderScan; the single folder is also reset
        /// when a batch ended by itself, with no stop request and no waiting for files.
        /// </summary>
        private void ImportStop()
        {
            if (HaveFolderScanList)
            {
                foreach (FolderScan fs in FolderScanList)
                {
                    fs.Stop();
                }
            }

            if (FolderScan != null)
            {
                FolderScan.Stop();

                if (!m_StopRequested && !FolderScan.WaitForFiles && ScannerSettings.BatchMode)
                {
                    FolderScan.Reset();
                }
            }
        }

        /// <summary>
        /// Keeps the average import rate at m_ImagesPerSecond by sleeping until active time catches
        /// up with page count divided by rate. At 90 per minute, 1.5 per second, 30 pages need 20
        /// s, so after 15 s of active time it sleeps 5000 ms.
        /// </summary>
        private void Throttle()
        {
            DateTime curTime = DateTime.Now;
            m_ActiveScanningTime += (curTime - m_IntervalStartTime);
            m_IntervalStartTime = curTime;
            TimeSpan totalTimeRequired =
                TimeSpan.FromSeconds(IncrementPageCount(0) / m_ImagesPerSecond);
            if (totalTimeRequired > m_ActiveScanningTime)
            {
                Thread.Sleep((int)(totalTimeRequired - m_ActiveScanningTime).TotalMilliseconds);
            }
        }

        /// <summary>
        /// Time before the sleep is added as active time and the interval restarts after it, so
        /// paused time does not count toward the throttle.
        /// </summary>
        private void Pause(int interval)
        {
            m_ActiveScanningTime += DateTime.Now - m_IntervalStartTime;
            Thread.Sleep(interval);
            m_IntervalStartTime = DateTime.Now;
        }

        /// <summary>
        /// Reports without a folder reference.
        /// </summary>
        private bool ReportScanError(int nStatus)
        {
            return ReportScanError(nStatus, null);
        }

        /// <summary>
        /// Returns true when scanning should continue: true if ScanError handlers did not set
        /// Cancel, and false after showing a message box when no handler is attached.
        /// </summary>
        private bool ReportScanError(int nStatus, FolderScan folderScan)
        {

            if (nStatus == (int)KPMErrorCodes.ErrorCode.KPME_SM_SCANNER_NOT_READY)
            {
                m_ScannerNotReady = true;
            }

            string err_str = string.Empty;

            err_str = ToolkitManager.StatusToErrorText(nStatus);

            if (ScanError != null)
            {
                return !RaiseScanError(nStatus, err_str, folderScan);
            }
            else
            {
                ToolkitMessageBox.Show(err_str, Resources.ScanningErrorCaption,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Builds a page around an image with a cloned copy of the settings, so per-page changes
        /// leave the session settings alone. Any non-Demo level becomes Desktop for the page. The
        /// output color mode is capped at the master image's mode by enum order, so a higher
        /// request on a lower master yields the master's mode, and RawColor records the master's
        /// mode.
        /// </summary>
        private Galtarix.Eclipse.Toolkit.Pages.Page CreatePage(Galtarix.Eclipse.Toolkit.Pages.Image image, Page.Type frontOrBack, VrsCmdSettings vrsCmdSettings)
        {
            Galtarix.Eclipse.Toolkit.Pages.Page page = new Galtarix.Eclipse.Toolkit.Pages.Page();
            page.TypeOf = frontOrBack;
            page.MasterImage = image;
            page.EclipseLicenseLevel = m_EclipseLicenseLevel == EclipseLicenseLevel.Demo ?
                EclipseLicenseLevel.Demo : EclipseLicenseLevel.Desktop;

            image.SetLicenseValidator(page.EclipseLicenseLevel);

            page.VrsCmdSettings = (VrsCmdSettings)vrsCmdSettings.Clone();
            page.VrsCmdSettings.HvrsResults = m_HVRS_ScanResult_Persistent.ToString();
            page.VrsCmdSettings.GetAnnotationText(this);

            ColorMode masterColorMode = page.MasterImage.ColorMode;
            ColorMode colorMode = VrsCmdSettings.IntToColorMode(page.VrsCmdSettings.ColorMode.Value);
            if (colorMode > masterColorMode)
            {
                colorMode = masterColorMode;
            }

            page.VrsCmdSettings.ColorMode = VrsCmdSettings.ColorModeToInt(colorMode);
            page.VrsCmdSettings.RawColor = VrsCmdSettings.ColorModeToInt(masterColorMode);
            
            return page;
        }

        /// <summary>
        /// Asks the native source for the current image handle and wraps it in an Image, returning
        /// null when the query fails or gives 0, unless the previous status was the multi-processed
        /// one. HVRS drivers also copy the side's persistent scan result into
        /// m_HVRS_ScanResult_Persistent; others clear it.
        /// </summary>
        private Galtarix.Eclipse.Toolkit.Pages.Image GetImage(Page.Type frontOrBack, int previousStatus)
        {
            Galtarix.Eclipse.Toolkit.Pages.Image image = null;

            string outputFileBase = "output"; //for debugging
            string masterFilename = null; //for debugging
            int retVal = 0;
            int hImage = 0;

            try
            {
                // Don't call getimage if no pages are available

                retVal = KPM.KPM_CallProcessProc(m_SourceKPM, 4107, KPMKeys.KPM_SET_hIMAGE, 0, ref hImage, 4);

                if (retVal != (int)KPMErrorCodes.ErrorCode.KPME_SC_SUCCESS &&
                    previousStatus != (int)KPMErrorCodes.ErrorCode.KPME_DM_MULTIPROCESSED_IMAGE_STATUS)
                {
                    return null;
                }

                // With the multi-processed status the method goes on even without an image, so the
                // HVRS result is still read while the image stays null.
                if (hImage == 0 && previousStatus != (int)KPMErrorCodes.ErrorCode.KPME_DM_MULTIPROCESSED_IMAGE_STATUS)
                {
                    return null;
                }

                if (IsHVRS)
                {

                    if (frontOrBack == Page.Type.Front)
                    {
                        KPM.GetSettingStringFromKPM(m_SourceKPM, KPMKeys.KPM_SET_hHVRS_Scanning_Result_PB_Front,
                            m_HVRS_ScanResult_Persistent, Resources.HVRSPersistentBagException);
                    }
                    else
                    {
                        KPM.GetSettingStringFromKPM(m_SourceKPM, KPMKeys.KPM_SET_hHVRS_Scanning_Result_PB_Back,
                            m_HVRS_ScanResult_Persistent, Resources.HVRSPersistentBagException);
                    }
                }
                else
                {
                    m_HVRS_ScanResult_Persistent.Length = 0;
                }

                if (hImage != 0)
                {
                    image = new Galtarix.Eclipse.Toolkit.Pages.Image(new Galtarix.Eclipse.Toolkit.Pages.ImageData(hImage));
                }
            }
            finally
            {
                // When dumping is on, each call numbers its file by side and a running counter,
                // such as "output_back_1_master.tiff", replacing any existing file of that name.
                if (m_DumpImage)
                {
                    string sfb = frontOrBack == Page.Type.Front ? "_front_" : "_back_";
                    sfb += m_dumpCount.ToString();
                    m_dumpCount++;
                    if (hImage != 0)
                    {
                        masterFilename = new StringBuilder(@"c:\").Append(outputFileBase).Append(sfb).Append(@"_master.tiff").ToString();
                        if (System.IO.File.Exists(masterFilename))
                            System.IO.File.Delete(masterFilename);
                        Storage.ImageStorage.WriteImage(masterFilename, hImage);
                    }
                }
            }
            return image;
        }

        /// <summary>
        /// Executes the pending I/O settings on the native source; RescanLastPageScanned calls it
        /// after pushing HVRS settings.
        /// </summary>
        private void DoIoSettings()
        {
            KPM.CallMethod(m_SourceKPM, KPMKeys.KPM_PM_IO_EXECUTE, string.Format(Resources.KPMIOSetSettingsException, "ScannerSource"));
        }

        private void SetupVRS()
        {
            // CondorMode starts each session with fresh default settings and pushes nothing here.
            if( ToolkitManager.CondorMode )
            {
                m_VrsCmdSettings = new VrsCmdSettings();
                return;
            }

            // Outside CondorMode the settings object is created and customised to the capabilities
            // once per instance; later Starts update name, DPI, color and mode on the same object.
            if (m_VrsCmdSettings == null)
            {
                m_VrsCmdSettings = new VrsCmdSettings();

                m_VrsCmdSettings.CustomizeSettingsForScanner(ScannerCapabilities);
            }
            // Setup scanning parameters

            m_VrsCmdSettings.ScannerName = (Name == "FolderScan") ? FolderScan.ScannerName : CurrentScanner.Name;

            m_VrsCmdSettings.ScanDPI = m_ScannerSettings.ScanDPI;
            m_VrsCmdSettings.ColorMode = VrsCmdSettings.ColorModeToInt(m_ScannerSettings.OutputColorMode);
            m_VrsCmdSettings.SetScanningMode(m_ScannerCapabilities);

            // See if we should force ACLA for this scanner

            string ScannerName = m_VrsCmdSettings.ScannerName;

            // Slashes are replaced with '%' in the configuration key, so "A/B" is looked up as
            // "A%B".
            if (ScannerName.Contains("/"))
            {
                ScannerName = ScannerName.Replace('/', '%');
            }

            string VRSRegPath = String.Format(Utils.ScannerVRSInfo, ScannerName);

            string ForceAdvClarity = string.Empty;
            try
            {
                ForceAdvClarity = ZalnoNo.KCIOConfigParam.GetConfigParamStr(VRSRegPath,
                    "ForceAdvancedClarity");
            }
            catch (KCIOException)
            {
            }

            // Only the exact string "TRUE" enables the setting; a lower-case value, a missing key
            // or a read error leaves it off.
            m_VrsCmdSettings.ForceAdvancedClarity = ("TRUE" == ForceAdvClarity);

            // HVRS settings go through PushDownHVRSSettings, the non-CondorMode folder source
            // pushes nothing, and other scanners push directly.
            if (IsHVRS)
            {
                PushDownHVRSSettings();
            }
            else
            {
                if (Name != "FolderScan")
                    m_VrsCmdSettings.PushDown2KPM(m_SourceKPM);
            }
        }

        /// <summary>
        /// Writes the color mode into the UI bag and pushes the settings; when color detection is
        /// on and the master image is always saved, detection is switched off just for the push and
        /// restored afterwards, so the scanner receives 0 while the stored setting keeps 1.
        /// </summary>
        private void PushDownHVRSSettings()
        {
            if (IsHVRS)
            {
                bool preserveColorDetect = false;
                if (m_VrsCmdSettings.ColorDetect == 1 &&
                    m_ScannerSettings.SaveMasterImage == ScannerSetting.SaveMasterImage.Always)
                {
                    preserveColorDetect = true;
                    m_VrsCmdSettings.ColorDetect = 0;
                }

                KPM.KAS_SetSettingDword(KPM.UIBag, SettingTags.DorvolinScsiCurrentScanningColorMode, SettingTags.Attribute_Value, (int)m_VrsCmdSettings.ColorMode);
                m_VrsCmdSettings.PushDown2KPM(m_SourceKPM);

                if (preserveColorDetect)
                {
                    m_VrsCmdSettings.ColorDetect = 1;
                }
            }
        }

        /// <summary>
        /// Does nothing unless reserved; clearing the flag after sending the stop keeps ScanSheet
        /// from sending it again on every pass.
        /// </summary>
        private void StopScanner()
        {
            if (!m_Reserved)
            {
                return;
            }

            KPM.CallMethod(m_SourceKPM, KPMKeys.KPM_PM_STOP);
            m_StopRequested = false;
        }

        /// <summary>
        /// True only for one driver file name, compared case-insensitively, on Windows version 5.0.
        /// </summary>
        private bool CannotGetCachedImagesOnStop()
        {
            // if this is an fi5120c scanner and the operating system is Win2k
            bool cantGetCachedImagesOnStop = ((String.Compare(this.ScannerInfo.ScannerDriverName, "fi5120c.pxn", true) == 0) && m_Windows2000);
            return cantGetCachedImagesOnStop;
        }

        /// <summary>
        /// Builds the path in a Pixtran folder beside the system folder: with a system folder of
        /// C:\Windows\System32 and name "a.pxn" it gives C:\Windows\Pixtran\a.pxn.
        /// </summary>
        private static string GetPxnPath(string pxnName)
        {
            string path = Environment.GetFolderPath(Environment.SpecialFolder.System);
            int last = path.LastIndexOf('\\');
            string parentPath = path.Remove(last);

            return Path.Combine(parentPath, "Pixtran\\" + pxnName);
        }

        /// <summary>
        /// Only ISIS drivers are checked, by looking for their driver file; every other driver type
        /// counts as found.
        /// </summary>
        private bool DriverNotFound()
        {
            if (this.ScannerInfo.DriverType == ScannerInfo.ScannerDriverType.ISIS)
            {
                string pxnPath = GetPxnPath(this.ScannerInfo.ScannerDriverName);
                if (!File.Exists(pxnPath))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// TWAIN sources whose name contains one model fragment lose the 150 and 100 DPI entries
        /// from their non-color resolution list.
        /// </summary>
        private void FixupScannersCaps()
        {
            if ((ScannerInfo.DriverType == ScannerInfo.ScannerDriverType.TWAIN) &&
                ScannerInfo.ScannerName.Contains("Kodak i600")
                )
            {
                m_ScannerCapabilities.NonColorDPICaps.Remove(150);
                m_ScannerCapabilities.NonColorDPICaps.Remove(100);
            }
        }

        /// <summary>
        /// Confirm that the drivername and sourcename are correct in the
        /// VRS Configuration for this ScannerSource object.
        /// </summary>
        private void ConfigureScanner()
        {
            // Both buffers here use the constant as initial and maximum capacity.
            StringBuilder sbScannerName = new StringBuilder(c_bufSize100, c_bufSize100);
            ScannerConfig_GetCurrentScanner(sbScannerName, c_bufSize100);

            // The scanner is reconfigured silently only when the currently configured scanner
            // differs, ignoring case.
            if (String.Compare(sbScannerName.ToString(), m_ScannerInfo.ScannerName, true) != 0)
            {
                int bSilent = 1;
                ScannerConfig_ConfigScanner(m_ScannerInfo.ScannerName, m_ScannerInfo.ScannerDriverName, 0, 0, bSilent);
            }

            // Any of the three certification flags counts as certified for a newly created source.
            bool bIsCertified = m_ScannerInfo.Compatible || m_ScannerInfo.CertifiedStar || m_ScannerInfo.Certified;

            StringBuilder sbSources = new StringBuilder(c_bufSize1000, c_bufSize1000);
            StringBuilder sbSourceTypes = new StringBuilder(c_bufSize1000, c_bufSize1000);
            ScannerConfig_GetScannerSources(m_ScannerInfo.ScannerName, sbSources, c_bufSize1000, sbSourceTypes, c_bufSize1000);

            // The source list is semicolon-separated and must contain the scanner name plus the
            // fixed source suffix exactly, case included, for the source to count as present.
            string[] arrSources = sbSources.ToString().Split(new char[] { ';' });

            bool foundDefaultSource = false;
            string galtarixSource = m_ScannerInfo.ScannerName + " Galtarix Source";

            for (int i = 0; i < arrSources.Length; i++)
            {
                if (arrSources[i].Equals(galtarixSource))
                {
                    foundDefaultSource = true;
                    break;
                }
            }

            if (!foundDefaultSource)
            {
                // The source type defaults to ISIS unless the driver is HVRS or TWAIN.
                int srcType = (int)ScannerInfo.ScannerDriverType.ISIS; // default to ISIS

                if (m_ScannerInfo.DriverType == ScannerInfo.ScannerDriverType.HVRS)
                {
                    srcType = (int)ScannerInfo.ScannerDriverType.HVRS;
                }
                else if (m_ScannerInfo.DriverType == ScannerInfo.ScannerDriverType.TWAIN)
                {
                    srcType = (int)ScannerInfo.ScannerDriverType.TWAIN;
                }

                int vrsCertified = bIsCertified ? 1 : 0;

                ScannerConfig_CreateSource(m_ScannerInfo.ScannerName, galtarixSource, m_ScannerInfo.ScannerDriverName, srcType, vrsCertified);
            }
            // Outside CondorMode the source also becomes the scanner's default and the driver
            // defaults are restored; CondorMode only sets the rescan source name.
            if (!ToolkitManager.CondorMode)
            {
                ScannerConfig_SetScannerDefaultSource(m_ScannerInfo.ScannerName, galtarixSource);
                ScannerConfig_SetVirtualReScanSourceName(galtarixSource);
                ScannerConfig_RestoreDefaults(m_ScannerInfo.ScannerName, m_ScannerInfo.ScannerDriverName);
            }
            else
            {
                ScannerConfig_SetVirtualReScanSourceName(galtarixSource);
            }

        }

        /// <summary>
        /// Returns 0 when the file's image count and size can be read, the size is valid and an
        /// Image can be built from it; an invalid size gives KPME_DM_INVALID_IMAGE, a
        /// StorageException gives KPME_SM_ABORT_REQD, and any nonzero result shows a message naming
        /// the file.
        /// </summary>
        private int ValidateFolderScanImage(string imagePath)
        {
            int status;
            try
            {
                int imageCount = 0;
                status = Storage.ImageStorage.GetImageCountGivenImageFile(imagePath, out imageCount);
                if (status == 0)
                {
                    bool invalidSize = false;
                    status = Storage.ImageStorage.CheckImageSizeGivenImage(imagePath, out invalidSize);
                    if (status == 0)
                    {
                        if (!invalidSize)
                        {
                            new Galtarix.Eclipse.Toolkit.Pages.Image(imagePath);
                        }
                        else
                        {
                            status = (int)KPMErrorCodes.ErrorCode.KPME_DM_INVALID_IMAGE;
                        }
                    }
                }
            }
            catch (Storage.StorageException)
            {
                status = (int)KPM_PM.KPME_SM_ABORT_REQD;
            }

            if (status != 0)
            {
                ToolkitMessageBox.Show(string.Format(Resources.TIFF_InvalidFileError, imagePath), "FolderScan");
            }
            return status;
        }
        #endregion

        #region KPM Accessibility functions

        /// <summary>
        /// Destroys the native handle and zeroes both this instance's copy and the shared
        /// KPM.SourceKPM, clearing the disk-source flag; with no handle it does nothing, so
        /// repeated calls have no effect.
        /// </summary>
        private void Unload()
        {
            if (m_SourceKPM != 0)
            {
                KPM.DestroyKPM(ref m_SourceKPM, Resources.ScannerSourceDestroyException);
                m_SourceKPM = 0;

                KPM.SourceKPM = 0;
                KPM.IsDiskSource = false;
            }
        }

        #endregion

        #region Event raising methods

        /// <summary>
        /// Raised with a null sender.
        /// </summary>
        protected static void RaiseSourcesFoundEvent(List<ScannerInfo> scannerList)
        {
            ToolkitManager.RaiseEvent<ScannersFoundEventArgs>(ScannersFound, null, new ScannersFoundEventArgs(scannerList));
        }

        protected static void RaiseFindingScanners()
        {
            ToolkitManager.RaiseEvent(FindingScanners, null, null);
        }

        /// <summary>
        /// These static raisers send CurrentScanner as both sender and event argument, which is why
        /// Reserve sets it before raising.
        /// </summary>
        protected static void RaiseReservingScanner()
        {
            ToolkitManager.RaiseEvent<ScannerSourceArgs>(ReservingScanner, CurrentScanner, new ScannerSourceArgs(CurrentScanner));
        }

        protected static void RaiseReserveScannerFailed()
        {
            ToolkitManager.RaiseEvent<ScannerSourceArgs>(ReserveScannerFailed, CurrentScanner, new ScannerSourceArgs(CurrentScanner));
        }

        protected static void RaiseScannerReserved()
        {
            ToolkitManager.RaiseEvent<ScannerSourceArgs>(ScannerReserved, CurrentScanner, new ScannerSourceArgs(CurrentScanner, ScanStatus.Reserved));
        }

        protected static void RaiseScannerUnreserved()
        {
            ToolkitManager.RaiseEvent<ScannerSourceArgs>(ScannerUnreserved, CurrentScanner, new ScannerSourceArgs(CurrentScanner));
        }

        protected void RaiseScanStarted()
        {
            ToolkitManager.RaiseEvent<ScannerSourceArgs>(ScanStarted, this, new ScannerSourceArgs(this));
        }

        /// <summary>
        /// Returns the Cancel value that handlers set on the ScanErrorArgs; ReportScanError inverts
        /// it.
        /// </summary>
        protected bool RaiseScanError(int kerrCode, string message, FolderScan folderScan)
        {
            ScanErrorArgs args = new ScanErrorArgs(this, kerrCode, message, folderScan);
            ToolkitManager.RaiseEvent<ScanErrorArgs>(ScanError, this, args);
            return args.Cancel;
        }

        protected void RaiseScanStopped()
        {
            ToolkitManager.RaiseEvent<ScannerSourceArgs>(ScanStopped, this, new ScannerSourceArgs(this));
        }

        #endregion

        #region VRSCmd COM Interface access routines
        /// <summary>
        /// Optionally set the source name for re-scanning to the connected ReScan source.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_SetVirtualReScanSourceName(
            string sourceName
            );

        /// <summary>
        /// Set the associated source strigns to the default 
        ///  so that it appears first in source list when choosing source.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_SetScannerDefaultSource(
            string scannerName,
            string sourceName
            );

        /// <summary>
        /// Restore the default VRS settings for the scanner driver.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_RestoreDefaults(
            string scannerName,
            string driverName
            );

        /// <summary>
        /// Create a new source association with the specified scanner and driver.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_CreateSource(
            string scannerName,
            string sourceName,
            string driverName,
            int sourceType,
            int vrsCertified
            );

        /// <summary>
        /// Get the default source for the scanner.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_GetScannerDefaultSource(
            string scannerName,
            StringBuilder sourceName, int sz
            );

        /// <summary>
        /// Get the source strings associated with the scanner.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_GetScannerSources(
            string scannerName,
            StringBuilder sourceNameList, int sz,
            StringBuilder sourceTypeList, int sz2
            );

        /// <summary>
        /// Find the scanner sources that are associated with the driver installed.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int FindConnectedScannerSource();

        /// <summary>
        /// Find the scanner sources that are associated with the driver installed.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int FindConnectedScannerSource_Filtered(
            UInt32 dwFindFilter
            );

        /// <summary>
        /// Find the scanner sources that are associated with the driver installed.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int FindConnectedScannerSource_ClearDriversLoaded();

        /// <summary>
        /// Find the scanner sources that are associated with the driver installed.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int FindConnectedScannerSource_GetSourceInfoEx(
            int isFirst,
            StringBuilder sourceName, int sourceNameBufSize,
            StringBuilder mfgName, int mfgNameBufSize,
            StringBuilder scannerName, int scannerNameBufSize,
            ref int driverInstalled,
            ref int isVRSCertified,
            ref int isEvvoNorCertified,
            ref int VRSSupportType
            );

        /// <summary>
        /// Find the scanner sources that are associated with the driver installed.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        public static extern int FindConnectedScannerSource_GetNameFromDeviceManager(
            StringBuilder scannerNameByDeviceManager, int scannerNameBufSize
            );

        /// <summary>
        /// Get the name of the connected scanner source.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_GetCurrentScanner(
            StringBuilder sbScannerName, int size
            );

        /// <summary>
        /// Connect the scanner to the source.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_ConfigScanner(
            string scannerName,
            string driverName,
            int icDefault,
            int warnDriverNotInstalled,
            int bSilent
            );

        /// <summary>
        /// Create a new scanner source setting profile for the specified scanner.
        /// See VRSCmd Inferface.
        /// </summary>
        [DllImport("ScannerConfig.dll", CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        private static extern int ScannerConfig_CreateScannerSettingProfile(
            string scannerName,
            string profilePath
            );

        #endregion

    }
}
