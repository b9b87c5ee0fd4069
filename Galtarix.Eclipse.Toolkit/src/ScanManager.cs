namespace Galtarix.Eclipse.Toolkit
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.Eclipse.Toolkit.Controllers;
    using Galtarix.Eclipse.Toolkit.Pages;
    using Galtarix.Eclipse.Toolkit.ScannerSetting;
    using Galtarix.Eclipse.Toolkit.Storage;
    using Galtarix.Eclipse.Toolkit.Workflows;

    // ------------------------- Class ScanManager ---------------------------
    /// <summary>This class manages the Toolkit ScannerSource object.
    /// Use this class to reserve, unreserve, configure, select a scanner
    /// and to initiate a scan.</summary>
    /// <remarks>
    /// This class supports the .NET data binding.
    /// You can bind a .NET list box to FolderScanList,
    /// a .NET list box to ScannerList or
    /// a .NET text box to ScannerName.
    /// </remarks>
    public class ScanManager
    {
        #region Fields

        /// <summary>The only ScanManager class is a singleton.</summary>
        private static ScanManager TheOnlyScanManager;

        /// <summary>this workflow processes sheet events.</summary>
        private Workflow m_workflow;

        /// <summary>TRUE while a scan is active.</summary>
        private bool m_Scanning;

        /// <summary>Sends completed sheets to another workflow.</summary>
        private Component m_scanProcessor;

        /// <summary>preference for quiet ScanSettings dialogs.</summary>
        private static bool s_quietScannerSelection;

        /// <summary>the preferred scanner called when a scan is initiated.</summary>
        private string m_preferredScannerName;

        /// <summary>manages scan related settings.</summary>
        private ScannerSettings m_scannerSettings;

        /// <summary>describes the capabilities of a scanner.</summary>
        private ScannerCapabilities m_scannerCapabilities;

        /// <summary>manages scanner related settings and capabilities.</summary>
        private ScannerSettingsManager m_ScannerSettingsManager;

        /// <summary>provides always-fresh VRS settings.</summary>
        private VrsCmdSettings m_VrsCmdSettings;

        /// <summary>the VRS image manager.</summary>
        private VrsImageManager m_VrsImageManager;

        /// <summary>holds the reference to the scanner object.</summary>
        private ScannerReservationUI m_scannerReserver;

        #endregion Fields

        #region Properties

        /// <summary>Sends completed pages to another workflow.</summary>
        public Component ScanProcessor
        {
            get { return m_scanProcessor; }
            set { m_scanProcessor = value; }
        }

        /// <summary>
        /// static setting for whether scanner selection should be made
        /// without displaying a dialog window.
        /// UI logic for the scan user interface must set this to the 
        /// previous, non-quiet value when scanning is ended, because the 
        /// value holds across ScanManagers.
        /// </summary>
        public static bool QuietScannerSelection
        {
            get { return s_quietScannerSelection; }
            set { s_quietScannerSelection = value; }
        }

        /// <summary>
        /// The name of the preferred scanner.
        /// The preferred scanner is used automatically when a new scan
        /// is initiated.
        /// The preferred scanner can also appear first in the 
        /// SelectScanner dialog.
        /// </summary>
        /// <remarks>
        /// The preferred scanner is silently selected at the start of
        /// a scan session only.  If the user switches scanners, the 
        /// PreferredScanner will not be preselected when a new scan session 
        /// is started.
        /// 
        /// If the preferred scanner is not available, the user will
        /// always be prompted to select a scanner.
        /// </remarks>
        public string PreferredScannerName
        {
            get { return m_preferredScannerName; }
            set { m_preferredScannerName = value; }
        }

        /// <summary>A set of settings that controls the 
        /// physical configuration of the scanner, including paper size, 
        /// color mode, orientation, sides, etc.
        /// 
        /// If you use a ScannerSettingsManager for data binding form 
        /// controls to scanner settings, you must use the ScannerSettings 
        /// from that manager.
        /// </summary>
        public ScannerSettings ScannerSettings
        {
            // Once a settings manager is attached, its settings win over the local field, so both
            // always report the same object.
            get
            {
                if (m_ScannerSettingsManager != null)
                {
                    return ScannerSettingsManager.ScannerSettings;
                }
                else
                {
                    return m_scannerSettings;
                }
            }
            set
            {
                // Local settings can be assigned only while no manager is attached, because the
                // getter would ignore them afterwards.
                if (m_ScannerSettingsManager == null)
                {
                    m_scannerSettings = value;
                }
                else
                {
                    throw new ToolkitException(this, Resources.ScannerSettingsException);
                }
            }
        }

        /// <summary>
        /// Scanner settings that contains the capabilities of the scanner, including
        /// paper size, color mode, orientation, sides, etc..
        /// 
        /// If you use a ScannerSettingsManager for data binding form controls 
        /// to scanner settings, you must use the ScannerCapabilities 
        /// from that manager. 
        /// </summary>
        public ScannerCapabilities ScannerCapabilities
        {
            get
            {
                if (m_ScannerSettingsManager != null)
                {
                    return ScannerSettingsManager.ScannerCapabilities;
                }
                else
                {
                    return m_scannerCapabilities;
                }
            }
            // This is private, so only this class sets capabilities, and only while no manager is
            // attached.
            private set
            {
                if (m_ScannerSettingsManager == null)
                {
                    m_scannerCapabilities = value;
                }
                else
                {
                    throw new ToolkitException(this, Resources.ScannerCapabilitiesException);
                }
            }
        }

        /// <summary>
        /// A command string to initialize the scanner driver.
        /// Get the DefaultDriverSettings string from the ScannerInfo 
        /// describing the scanner.
        /// </summary>
        public string DefaultDriverSettings
        {
            get
            {
                // Returns an empty string, never null, when no scanner is reserved.
                if (CurrentScanner == null || !CurrentScanner.IsReserved())
                {
                    return "";
                }

                return CurrentScanner.DefaultDriverSettings;
            }
        }

        /// <summary>
        /// List of FolderScans available in the Folder Scanner.
        /// This list can be bound to a combo box.
        /// </summary>
        public List<FolderScan> FolderScanList
        {
            get { return ScannerSource.FolderScanList; }
            set { ScannerSource.FolderScanList = value; }
        }

        /// <summary>
        /// The currently selected FolderScan.
        /// This can be bound to a combo box.
        /// </summary>
        public FolderScan FolderScan
        {
            get { return ScannerSource.FolderScan; }
            set { ScannerSource.FolderScan = value; }
        }

        /// <summary>
        /// The scanning machinery is assembled with the ScannerSettingsManager which 
        /// has an aggregate of Controller objects.
        /// 
        /// You can also use the ScannerSettingsManager as a datasource for managing
        /// physical settings of the scanner.
        /// 
        /// The ScannerSettingsManager and the ScannerSettings should be the same
        /// object.
        /// </summary>
        public ScannerSettingsManager ScannerSettingsManager
        {
            get { return m_ScannerSettingsManager; }
            set
            {
                // A manager can be attached only before any local settings or capabilities are
                // stored, so the two sources never coexist.
                if (m_scannerSettings == null && m_scannerCapabilities == null )
                {
                    SetScannerSettingsManager( value );
                }
                else
                {
                    throw new ToolkitException(this, Resources.ScannerSettingsManagerException);
                }
            }
        }

        /// <summary>
        /// Standard scanner-defined VRS settings.
        /// </summary>
        public VrsCmdSettings ScannerVrsCmdSettings
        {
            get 
            {
                // Builds a fresh object on each read, so changes to the returned value are not
                // kept; returns null without a current scanner.
                if (null != CurrentScanner)
                {
                    VrsCmdSettings vrscmdsettings = new VrsCmdSettings();
                    vrscmdsettings.CustomizeSettingsForScanner( CurrentScanner.ScannerCapabilities );
                    return vrscmdsettings;
                }
                return null;
            }
        }

        public VrsCmdSettings VrsCmdSettings
        {
            get
            {
                // Settings and image manager exclude each other: the image manager's settings take
                // over whenever it is set.
                if ( m_VrsImageManager != null )
                {
                    return m_VrsImageManager.VrsCmdSettings;
                }
                return m_VrsCmdSettings;
            }
            set
            {
                if ( m_VrsImageManager == null )
                {
                    m_VrsCmdSettings = value;
                }
                else
                {
                    throw new ToolkitException(this, Resources.VRSCmdSettingsException);
                }
            }
        }

        public VrsImageManager VrsImageManager
        {
            get
            {
                return m_VrsImageManager;
            }
            set
            {
                // The image manager can be set only while no standalone VRS settings exist;
                // setting it also refreshes the HVRS flag.
                if ( m_VrsCmdSettings == null )
                {
                    m_VrsImageManager = value;
                    SetUseHVRS();
                }
                else
                {
                    throw new ToolkitException(this, Resources.VRSImageManagerException);
                }
            }
        }

        /// <summary>
        /// The ScannerSource object that provides scan services.
        /// ScanManager assigns a ScannerInfo object to the ScannerName 
        /// property, then uses the services of the ScannerSource object to 
        /// initiate a scan session.
        /// </summary>
        public ScannerSource CurrentScanner
        {
            get
            {
                // Throws if ScannerReserver was set to null, because every reservation call goes
                // through it.
                return m_scannerReserver.CurrentScanner;
            }
            set
            {
                m_scannerReserver.CurrentScanner = value;
            }
        }

        /// <summary>
        /// Control over reservation of scanners
        /// ScanManager creates one when it is constructed.
        /// </summary>
        public ScannerReservationUI ScannerReserver
        {
            get { return m_scannerReserver; }
            set { m_scannerReserver = value; }
        }

        /// <summary>
        /// A list of scanners that are found after a FindScanners call.
        /// This list can be bound to a combo box or grid.
        /// </summary>
        public List<ScannerInfo> ScannerList
        {
            get { return ScannerSource.ScannerList; }
        }

        #endregion Properties

        #region Events

        /// <summary>Indicates that ScanManager has called ScannerSource.FindReserve.
        /// If the user will see a dialog window, you can use this event to display
        /// a message to the user.</summary>
        public event EventHandler FindingScanners
        {
            add { m_scannerReserver.FindingScanners += value; }
            remove { m_scannerReserver.FindingScanners -= value; }
        }

        /// <summary>Indicates that the FindScanners has an ordered list
        /// of scanners which the user select <para>See ScannersFoundEventArgs</para></summary>
        public event EventHandler<ScannersFoundEventArgs> ScannersFound
        {
            add { m_scannerReserver.ScannersFound += value; }
            remove { m_scannerReserver.ScannersFound -= value; }
        }

        /// <summary>Indicates that the SelectScanner function of the ScannerReserver should be
        /// displayed.
        /// If you provide your own ScannerReserver, use this event to show your selection
        /// window.
        /// The DefaultReserver object has a SelectReserve method to show the selection window.</summary>
        public event EventHandler SelectingScanner
        {
            add { m_scannerReserver.SelectingScanner += value; }
            remove { m_scannerReserver.SelectingScanner -= value; }
        }

        /// <summary>Indicates that the user canceled the selecting operation.</summary>
        public event EventHandler ScannerSelectionCanceled
        {
            add { m_scannerReserver.ScannerSelectionCanceled += value; }
            remove { m_scannerReserver.ScannerSelectionCanceled -= value; }
        }

        /// <summary>Notification that a scanner was selected by the user.
        /// The Status property of the ScannerSelectedArgs shows which button the 
        /// user pressed to select the scanner.
        /// 
        /// Important:
        /// Before the scanner reservation is complete, you should hide
        /// the selection form.</summary>
        public event EventHandler<ScannerSelectedArgs> ScannerSelected
        {
            add { m_scannerReserver.ScannerSelected += value; }
            remove { m_scannerReserver.ScannerSelected -= value; }
        }

        /// <summary>Indicates that ScanManager has called ScannerSource.SelectReserve
        /// If the user will see a selection window, you can use this event to display 
        /// the window. The DefaultReserver object has a SelectReserve method to 
        /// reserve a scanner by name only.</summary>
        public event EventHandler<ScannerSourceArgs> ReservingScanner
        {
            add { m_scannerReserver.ReservingScanner += value; }
            remove { m_scannerReserver.ReservingScanner -= value; }
        }

        /// <summary>Indicates that the ScannerReserver cannot reserve the scanner by name only.
        /// In the UI, it will switch to the selection window with the name of the scanner in the 
        /// text box. If the user presses the Reserve button, the UI will   also dispatch the 
        /// ReservingScanner method.
        /// </summary>
        public event EventHandler<ScannerSourceArgs> ReserveScannerFailed
        {
            add { m_scannerReserver.ReserveScannerFailed += value; }
            remove { m_scannerReserver.ReserveScannerFailed -= value; }
        }

        /// <summary>Indicates that the ScannerReserver has reserved the scanner</summary>
        public event EventHandler<ScannerSourceArgs> ScannerReserved;

        /// <summary>Indicates that the ScannerReserver has unreserved the scanner</summary>
        public event EventHandler<ScannerSourceArgs> ScannerUnreserved
        {
            add { m_scannerReserver.ScannerUnreserved += value; }
            remove { m_scannerReserver.ScannerUnreserved -= value; }
        }

        /// <summary>Indicates that  the ScannerReserver has resolved the scanner. 
        /// It is possible that the scanner was reserved by another application or
        /// in another location on the network.
        /// In the UI, the ScannerReserver displays that warning.</summary>
        public event EventHandler<ScannerSourceArgs> ScannerResolved
        {
            add { m_scannerReserver.ScannerResolved += value; }
            remove { m_scannerReserver.ScannerResolved -= value; }
        }

        /// <summary>Notification that the scanner has started.
        /// Do not call the StopScan method from this event if you want
        /// the process to run automatically.</summary>
        public event EventHandler<ScannerSourceArgs> ScanStarted
        {
            add { ScannerSource.ScanStarted += value; }
            remove { ScannerSource.ScanStarted -= value; }
        }

        /// <summary>Indicates that the scan process cannot continue
        /// Call the KLPMError.Throw method to get a more specific message
        /// and call the StopScan method to stop the scanner.</summary>
        public event EventHandler<ScanErrorArgs> ScanError
        {
            add { ScannerSource.ScanError += value; }
            remove { ScannerSource.ScanError -= value; }
        }

        /// <summary>Notification that the scanner capabilities have changed</summary>
        public event EventHandler<CapabilitiesArgs> CapabilitiesChanged;

        /// <summary>Notification that the scanner settings have changed</summary>
        public event EventHandler<SettingsArgs> SettingsChanged;

        /// <summary>Notification that a new Sheet with images
        /// may be processed or ignored.</summary>
        public event EventHandler<SheetAvailableEventArgs> SheetAvailable;

        /// <summary>Notification that the sheet scanning process
        /// has completed or has been stopped.</summary>
        public event EventHandler<ScannerSourceArgs> ScanCompleted;

        public event EventHandler<AutoResolveArgs> AutoResolveStarted;

        public event EventHandler<AutoResolveArgs> AutoResolveFinished;

        #endregion Events

        #region ScanManager housekeeping

        /// <summary>
        /// Factory method gets the first or only ScanManager.
        /// Constructors are protected to enforces singleton pattern.
        /// </summary>
        /// <returns>the existing or new ScanManager.</returns>
        public static ScanManager Open()
        {
            // Not thread-safe: two threads calling Open at the same moment could each create an
            // instance.
            if (TheOnlyScanManager == null)
            {
                TheOnlyScanManager = new ScanManager();
            }
            return TheOnlyScanManager;
        }

        /// <summary>
        /// Dispose of the ScanManager object.
        /// Perform the equivalent actions of Unreserve for the scanner. 
        /// Other ScanManagers cannot use the same ScannerSource object. 
        /// </summary>
        public void Close()
        {
            // Unsubscribes from the reserver so that a later ScanManager does not receive its
            // events twice.
            if (CurrentScanner != null)
            {
                CurrentScanner.Unreserve();
            }

            m_scannerReserver.ScannerReserved -= ScannerReservedHandler;
            m_scannerReserver.ScannerUnreserved -= ScannerUnreservedHandler;

            // Clearing the singleton lets the next Open create a new ScanManager with its own
            // reserver.
            TheOnlyScanManager = null;
        }

        /// <summary>
        /// Creates the scanner reserver and subscribes to its reservation
        /// events.
        /// </summary>
        protected ScanManager()
        {
            m_scannerReserver = new ScannerReservationUI();
            m_scannerReserver.ScannerReserved += ScannerReservedHandler;
            m_scannerReserver.ScannerUnreserved += ScannerUnreservedHandler;
        }

        #endregion ScanManager housekeeping

        #region ScannerSource delegation

        /// <summary>
        /// Finds a list of scanners on the system. 
        /// The ScannerSource object provides the services to find the scanners.
        /// </summary>
        public void FindScanners()
        {
            ScannerReservationUI.FindScanners();
        }

        /// <summary>
        /// Clear the cached settings for the last page scanned.
        /// </summary>
        public static void ClearLastPageScanned()
        {
            if (null != ScannerSource.CurrentScanner)
            {
                ScannerSource.CurrentScanner.ClearLastPageScanned();
            }
        }

        #endregion ScannerSource delegation

        #region ScanManager delegation

        /// <summary>
        /// Starts a scan session after reserving the scanner and
        /// displaying security messages.
        /// This method will also select the scanner if this is the first scan.
        /// </summary>
        /// <returns>ScanStatus.ScanStarted if the scan session begins,
        /// otherwise ScanStatus.Error</returns>
        public ScanStatus StartScanSheet()
        {
            return StartScan(false, true);
        }

        /// <summary>
        /// Starts a scan session after reserving the scanner.
        /// Same as StartScanBatch, but allows no user intervention.
        /// </summary>
        /// <returns>ScanStatus.ScanStarted if the scan session begins,
        /// otherwise ScanStatus.Error</returns>
        public ScanStatus StartScanSheetSilent()
        {
            return StartScan(false, false);
        }

        /// <summary>
        /// Starts a scan session after reserving the scanner and
        /// displaying security messages.
        /// This method will also select the scanner if this is the first scan.
        /// </summary>
        /// <returns>ScanStatus.ScanStarted if the scan session begins,
        /// otherwise ScanStatus.Error</returns>
        public ScanStatus StartScanBatch()
        {
            return StartScan(true, true);
        }

        /// <summary>
        /// Starts a scan session after reserving the scanner.
        /// Same as StartScanBatch, but allows no user intervention.
        /// </summary>
        /// <returns>ScanStatus.ScanStarted if the scan session begins,
        /// otherwise ScanStatus.Error</returns>
        public ScanStatus StartScanBatchSilent()
        {
            return StartScan(true, false);
        }

        /// <summary>
        /// Starts a scan session after reserving the scanner and
        /// displaying security messages.
        /// This method will also select the scanner if this is the first scan.
        /// </summary>
        /// <param name="batchMode">batch mode</param>
        /// <returns>ScanStatus.ScanStarted if the scan session begins,
        /// otherwise ScanStatus.Error</returns>
        public ScanStatus StartScan(bool batchMode)
        {
            return StartScan(batchMode, true);
        }

        /// <summary>
        /// Starts a scan session after reserving the scanner.
        /// Same as StartScan, but allows no user intervention.
        /// </summary>
        /// <param name="batchMode">batch mode</param>
        /// <returns>ScanStatus.ScanStarted if the scan session begins,
        /// otherwise ScanStatus.Error</returns>
        public ScanStatus StartScanSilent(bool batchMode)
        {
            return StartScan(batchMode, false);
        }

        /// <summary>
        /// Terminates a scan session.
        /// If the ReservationPolicy of the ScannerSource object is
        /// ReservationPolicy.StopWhenDone, the scanner is unreserved (the scanner
        /// is offline).  Otherwise, the scanner is in standby waiting for another
        /// scan to start.
        /// </summary>
        public void StopScan()
        {
            if (CurrentScanner != null && CurrentScanner.IsReserved())
            {
                CurrentScanner.Stop();
            }
        }

        /// <summary>
        /// Starts the scan session with the preferred scanner, if is has 
        /// been specified, and search for other Galtarix scanners.
        /// </summary>
        public ScanStatus FindScanner()
        {
            return m_scannerReserver.FindReserve( m_preferredScannerName );
        }

        /// <summary>
        /// Always displays the scanner selection window, which contains settings for
        /// the scanner.
        /// </summary>
        public ScanStatus SelectScanner()
        {
            return m_scannerReserver.SelectReserve( m_preferredScannerName );
        }

        /// <summary>
        /// Creates a scanner reservation with the currently assigned ScannerInfo.
        /// If a scanner is not currently reserved and you supply a valid
        /// ScannerInfo, the scanner will be reserved.  If you supply a different
        /// ScannerInfo and the scanner is already reserved, it will be 
        /// unreserved and reserved to the new scanner.  If you supply necessary
        /// information in the ScannerInfo, the scanner is reserved without
        /// a selection window that allows data entry.
        /// </summary>
        /// <remarks>This method handles error conditions with message boxes.
        /// If you wish to control stepwise reservation use the methods of the
        /// ScannerSource object.
        /// </remarks>
        /// <returns>ScanStatus.Reserved if a scanner is reserved,
        /// otherwise ScanStatus.Error</returns>
        public ScanStatus Reserve()
        {
            // Throws if no scanner is current, because CurrentScanner is dereferenced.
            return m_scannerReserver.Reserve(CurrentScanner.ScannerInfo);
        }

        /// <summary>
        /// Ends the scanning session by releasing the scanner to be used
        /// by other processes.
        /// </summary>
        public void Unreserve()
        {
            m_scannerReserver.Unreserve();
        }

        #endregion ScanManager delegation

        #region private

        private ScanStatus StartScan( bool batchMode, bool userIntervention )
        {
            // Reserving may prompt the user; any result other than Reserved is returned unchanged
            // to the caller.
            ScanStatus scanStatus = m_scannerReserver.FindReserve( m_preferredScannerName );
            if (scanStatus != ScanStatus.Reserved)
            {
                return scanStatus;
            }

            // A settings dialog the user declines gives Canceled before the reentry check, so no
            // scan state is changed.
            if ( !SetScannerSettings( userIntervention ) )
            {
                return ScanStatus.Canceled;
            }

            // The flag is cleared only when the workflow reaches Stopped, so a second start before
            // that throws.
            if (m_Scanning)
            {
                throw new ToolkitException(this, Resources.ScanManager_StartScanReentered);
            }

            m_Scanning = true;

            CurrentScanner.ScannerSettings.BatchMode = batchMode;

            // Make a new file namer for the intermediate file.
            ImageFileNamer namer = new ImageFileNamer();
            namer.Folder = ToolkitManager.TempImageFolder;
            // Remove old files.
            Utils.DeleteDirectory(namer.Folder);
            Directory.CreateDirectory(namer.Folder);
            namer.FileExtension = "tif";
            // In duplex mode the namer gives front and back pages their own names, starting with
            // Image index 1 and stepping by 1.
            namer.Duplex = (ScannerSettings.Sides == ScannerSetting.Sides.Duplex);
            namer.Increment = 1;
            namer.Index = 1;
            namer.Prefix = "Image";

            // Make an image saver to write the intermediate file.
            ImageSaver saver = new ImageSaver(namer);
            ImageSaverComponent saverComponent = new ImageSaverComponent(saver);

            // Make a delegate for handling the master image.
            InputOutput inputOutput = null;
            VrsServerComponent imageProcessorComponent = null;

            // If xcopy install, move the master image to the light image after scanning. 
            // If Capture install, inform VSM to move the files later when the sheet is 
            // ready for validation and use VrsImageProcessorComponent to collect those files.
            if ( ToolkitManager.CondorMode )
            {
                // In CondorMode the master image replaces the output file in place; otherwise VRS
                // collects the files and the deleter may remove the masters.
                inputOutput = new MasterMover();
            }
            else
            {
                imageProcessorComponent = new VrsServerComponent( VRS.Instance );
            }

            InputOutput masterDeleter = null;
            // Masters are dropped unless they are always kept; in CondorMode the deleter is built
            // but not placed in the pipeline.
            if ( ScannerSettings.SaveMasterImage != SaveMasterImage.Always )
            {
                masterDeleter = new MasterDeleter();
            }

            // Collect and output the component of a workflow.
            InputSequence sequence = new InputSequence( ToolkitManager.CondorMode
                ? new Component[] {
                                                saverComponent, 
                                                inputOutput,
                                                new Pipe(1), m_scanProcessor }
                : new Component[] {
                                                saverComponent, 
                                                imageProcessorComponent,
                                                masterDeleter,
                                                new Pipe(1), m_scanProcessor });

            // Make the source of the workflow.
            SourceComponent source = new ImageSourceComponent(CurrentScanner);

            // Just in case StartScan was called twice...
            if (m_workflow != null)
            {
                // Unhooking the old workflow stops its state changes from raising ScanCompleted
                // for the new scan.
                m_workflow.StateChanged -= WorkflowStateChanged;
                m_workflow = null;
            }
            m_workflow = new Workflow(source, sequence);
            m_workflow.StateChanged += WorkflowStateChanged;
            m_workflow.Start();
            return ScanStatus.ScanStarted;
        }

        /// <summary>
        /// Replaces the scanner settings manager and moves the change
        /// handlers to the new one.
        /// </summary>
        private void SetScannerSettingsManager( ScannerSettingsManager manager )
        {
            // Handlers are moved only when the manager actually changes, so assigning the same one
            // does not subscribe twice.
            if (manager != m_ScannerSettingsManager)
            {
                if (m_ScannerSettingsManager != null)
                {
                    m_ScannerSettingsManager.PaperOrientation.Changed -= PaperOrientationChanged;
                    m_ScannerSettingsManager.RawColor.Changed -= RawColorChanged;
                    m_ScannerSettingsManager.OutputColorMode.Changed -= OutputColorChanged;
                    m_ScannerSettingsManager.Sides.Changed -= Sides_Changed;
                }
                m_ScannerSettingsManager = manager;
                if (m_ScannerSettingsManager != null)
                {
                    m_ScannerSettingsManager.PaperOrientation.Changed += PaperOrientationChanged;
                    m_ScannerSettingsManager.RawColor.Changed += RawColorChanged;
                    m_ScannerSettingsManager.OutputColorMode.Changed += OutputColorChanged;
                    m_ScannerSettingsManager.Sides.Changed += Sides_Changed;
                }
            }
        }

        private bool SetScannerSettings( bool bAskForAccept )
        {
            // The static quiet setting overrides the caller and suppresses the accept dialog.
            if ( QuietScannerSelection )
            {
                bAskForAccept = false;
            }
            
            ScannerCapabilities capabilities = CurrentScanner.ScannerCapabilities;
            // Capabilities are reloaded only when the scanner reports a different object, which
            // avoids redundant change notifications.
            if (capabilities != ScannerCapabilities)
            {
                if ( ScannerSettingsManager != null )
                {
                    ScannerSettingsManager.LoadCapabilities( capabilities );
                }
                else
                {
                    ScannerCapabilities = capabilities;
                }
            }

            // Settings flow in one direction: the first time they come from the scanner, after
            // that the stored settings are pushed to it.
            if (ScannerSettings == null)
            {
                ScannerSettings = CurrentScanner.ScannerSettings;
            }
            else
            {
                CurrentScanner.ScannerSettings = ScannerSettings;
            }

            if ( ScannerSettings.CustomizeSettingsForScanner( CurrentScanner.ScannerCapabilities, bAskForAccept ) )
            {
                if ( ScannerSettingsManager != null )
                {
                    ScannerSettingsManager.LoadSettings( ScannerSettings );
                }

                if ( null != VrsCmdSettings )
                {
                    CurrentScanner.VrsCmdSettings = VrsCmdSettings;
                }

                return true;
            }
            // A declined customization marks the scanner as Canceled so that the reservation flow
            // can see it.
            CurrentScanner.ScanStatus = ScanStatus.Canceled;
            return false;
        }

        private void SetUseHVRS()
        {
            if ( VrsImageManager != null )
            {
                // HVRS is turned on only for a reserved HVRS scanner; in every other case it is
                // cleared.
                if ( CurrentScanner != null &&
                    CurrentScanner.IsReserved() &&
                    CurrentScanner.IsHVRS )
                {
                    VrsImageManager.UseHVRS.Value = true;
                }
                else
                {
                    VrsImageManager.UseHVRS.Value = false;
                }
            }
        }

        private void ScannerReservedHandler( object sender, ScannerSourceArgs args )
        {
            if (ScannerSettings == null)
            {
                ScannerSettings = CurrentScanner.ScannerSettings;
            }

            if ( ScannerSettingsManager != null )
            {
                ScannerSettingsManager.LoadCapabilities( CurrentScanner.ScannerCapabilities );
            }
            else
            {
                ScannerCapabilities = CurrentScanner.ScannerCapabilities;
            }

            // When no VRS settings exist yet, the scanner defaults are used; existing ones are
            // adapted to the new scanner.
            if ( VrsCmdSettings == null )
            {
                VrsCmdSettings = ScannerVrsCmdSettings;
            }
            else if ( VrsImageManager != null )
            {
                VrsImageManager.CustomizeSettingsForScanner( CurrentScanner.ScannerCapabilities );
            }
            else
            {
                VrsCmdSettings.CustomizeSettingsForScanner( CurrentScanner.ScannerCapabilities );
            }
            CurrentScanner.VrsCmdSettings = VrsCmdSettings;

            if (ScannerSettingsManager != null)
            {
                // The reserved event runs inside the transaction so listeners see the admin and
                // driver toggles already set.
                ScannerSettingsManager.Transaction(
                    delegate
                    {
                        if (ToolkitManager.CondorMode)
                        {
                            ScannerSettingsManager.DisplayAdminConsole.Enabled = true;
                            ScannerSettingsManager.DisplayDriverDialog.Enabled = true;
                        }

                        RaiseScannerReserved(sender, args);
                    }
                    );
            }
            else
            {
                RaiseScannerReserved(sender, args);
            }

            SetUseHVRS();

            // Sheet and auto-resolve events are hooked only after the settings are accepted; a
            // refusal releases the scanner at once.
            if ( SetScannerSettings( true ) )
            {
                args.ScannerSource.SheetAvailable += SheetAvailableHandler;
                args.ScannerSource.AutoResolveStarted += AutoResolveStarted;
                args.ScannerSource.AutoResolveFinished += AutoResolveFinished;
            }
            else // Not ready to go. Scan Manager canceled the scan.
            {
                Unreserve();
                args.ScanStatus = ScanStatus.Canceled;
            }
        }

        private void ScannerUnreservedHandler( object sender, ScannerSourceArgs args )
        {
            SetUseHVRS();

            if (ScannerSettingsManager != null && ToolkitManager.CondorMode)
            {
                ScannerSettingsManager.Transaction(
                    delegate
                    {
                        ScannerSettingsManager.DisplayAdminConsole.Enabled = false;
                        ScannerSettingsManager.DisplayDriverDialog.Enabled = false;
                    }
                    );
            }

            // Unhooking here pairs with the hooks added on reserve, so each reservation leaves one
            // subscription at most.
            args.ScannerSource.SheetAvailable -= SheetAvailableHandler;
            args.ScannerSource.AutoResolveStarted -= AutoResolveStarted;
            args.ScannerSource.AutoResolveFinished -= AutoResolveFinished;
        }

        private void WorkflowStateChanged()
        {
            // ScanCompleted is raised before the flag is cleared, so handlers still see the scan
            // as active and cannot restart it re-entrantly.
            if (m_workflow.State == ActivityState.Stopped)
            {
                RaiseScanCompleted();
                m_Scanning = false;
            }
        }

        /// <summary>
        /// Notification that an image has been acquired and is ready to
        /// be processed.
        /// </summary>
        private void SheetAvailableHandler(object sender, SheetAvailableEventArgs args)
        {
            RaiseSheetAvailable(sender, args);
        }

        private void PaperOrientationChanged( object sender, ChangedEventArgs e )
        {
            // Synchronize with the ScannerSettings.
            if ( ScannerSettingsManager != null && VrsImageManager != null )
            {
                // Get the page orientation of the ScannerCapabilities and leave the 
                // content orientation unchanged.
                VrsImageManager.PageOrientation.Value = new PageOrientationInfo(
                    ScannerSettingsManager.PaperOrientation.Value,
                    VrsImageManager.PageOrientation.Value.ContentOrientation);
            }
        }

        private void RawColorChanged( object sender, ChangedEventArgs e )
        {
            // Synchronize with the ScannerSettings.
            if (ScannerSettingsManager != null && VrsImageManager != null)
            {
                VrsImageManager.RawColor.Value = ScannerSettingsManager.RawColor.Value;
            }
        }

        private void OutputColorChanged( object sender, ChangedEventArgs e )
        {
            // Synchronize with the ScannerSettings.
            if (ScannerSettingsManager != null && VrsImageManager != null)
            {
                VrsImageManager.OutputColor.Value = ScannerSettingsManager.OutputColorMode.Value;
            }
        }
        private void Sides_Changed( object sender, ChangedEventArgs e )
        {
            // Synchronize with the ScannerSettings.
            if (ScannerSettingsManager != null && VrsImageManager != null)
            {
                VrsImageManager.SidesMode.Value = ScannerSettingsManager.Sides.Value;
            }
        }

        protected void RaiseSheetAvailable(object sender, SheetAvailableEventArgs args)
        {
            ToolkitManager.RaiseEvent<SheetAvailableEventArgs>(SheetAvailable, this, args);
        }

        protected void RaiseScanCompleted()
        {
            ToolkitManager.RaiseEvent<ScannerSourceArgs>(
                ScanCompleted,
                this,
                new ScannerSourceArgs(CurrentScanner));
        }

        protected void RaiseCapabilitiesChanged()
        {
            ToolkitManager.RaiseEvent<CapabilitiesArgs>(
                CapabilitiesChanged,
                this,
                new CapabilitiesArgs(CurrentScanner));
        }

        protected void RaiseSettingsChanged()
        {
            ToolkitManager.RaiseEvent<SettingsArgs>(
                SettingsChanged,
                this,
                new SettingsArgs(CurrentScanner));
        }

        protected void RaiseScannerReserved(object sender, ScannerSourceArgs args)
        {
            ToolkitManager.RaiseEvent<ScannerSourceArgs>(ScannerReserved, this, args);
        }

        #endregion private

        #region workflow helpers

        /// <summary>
        /// Get the next sheet of images.
        /// </summary>
        private class ImageSourceComponent : SourceComponent
        {
            private IImageSource m_ImageSource;

            public ImageSourceComponent(IImageSource imageSource)
            {
                m_ImageSource = imageSource;
                Name = "ImageSourceComponent";
                Supplier.Name = "GetSheet";
                // Each GetSheet call pulls the next sheet from the scanner source.
                Supplier.Delegate = m_ImageSource.GetSheet;
            }

            protected override void OnStart()
            {
                // The scanner is started before the base source begins pulling sheets.
                m_ImageSource.Start();
                base.OnStart();
            }
        }

        /// <summary>
        /// Delete master images for the images in a Sheet.
        /// </summary>
        private class MasterDeleter : InputOutput
        {
            public MasterDeleter()
            {
                Input.Delegate = DeleteMasterImage;
            }

            private void DeleteMasterImage(object obj)
            {
                Sheet sheet = (Sheet)obj;
                // A null sheet is still passed downstream so later components see it too.
                if (sheet != null)
                {
                    foreach (Page page in sheet.Pages)
                    {
                        if (page.MasterImage != null)
                        {
                            page.MasterImage.DeleteFile();
                            page.MasterImage = null;
                        }
                    }
                }
                Output.Put(sheet);
            }
        }

        /// <summary>
        /// Replaces the output images of a Sheet with their master images,
        /// keeping the path names of the output images.
        /// </summary>
        private class MasterMover : InputOutput
        {
            public MasterMover()
            {
                Input.Delegate = MoveMasterImage;
            }

            private void MoveMasterImage(object obj)
            {
                Sheet sheet = (Sheet)obj;
                if (sheet != null)
                {
                    foreach (Page page in sheet.Pages)
                    {
                        if (page.MasterImage != null)
                        {
                            // The output path is saved first because the master takes the output's
                            // place and is then renamed to that path.
                            string pathname = page.OutputImage.Pathname;
                            page.OutputImage = page.MasterImage;
                            page.MasterImage = null;
                            page.OutputImage.Rename(pathname);
                        }
                    }
                }
                Output.Put(sheet);
            }
        }

        #endregion workflow helpers
    }
}
