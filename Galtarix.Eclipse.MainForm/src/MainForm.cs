/*
 * Declares the state of the application's main ribbon window. This includes Win32 system-command
 * constants for its IMessageFilter role, prefixes for command-line switches such as /Job= and
 * /Batch= with their "0" and "1" values, two high-contrast theme names, a static MainForm
 * reference, references to the manager objects the form coordinates, and a large set of DevExpress
 * ribbon, docking and editor controls. Each of the five static EclipseRibbonTabGroupID arrays
 * lists real group IDs first and pads the rest with None, giving lengths of 18, 17, 16, 16 and 16.
 * Only constants, flags, the selected-tab enum and these arrays get values here; every manager and
 * control field starts as null until assigned. Because the class implements IMessageFilter, an
 * instance registered with Application.AddMessageFilter sees queued messages before they are
 * dispatched.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Galtarix.Eclipse.BatchThumbnailViewer;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Tools;
using Galtarix.VRS.UI.Common.OEMBase;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;
using UndoRedoMenu = Galtarix.Eclipse.Tools.UndoRedoMenu;

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// This class provides the main form user interface for the capture application.
    /// </summary>
    public partial class MainForm : RibbonForm, IRibbonForm, IMainForm, IMessageFilter
    {
        /// <summary>
        /// The editValueChanged firing delay. Specifies the court of delay
        /// time in millisconds for firing after the value being entirely entered
        /// </summary>
        public const int m_cnEditValueChangedFiringDelay = 300;
        // define all Messages
        #region "Windows Messages"

        private const int WM_SYSCOMMAND = 0x0112;
        /// <summary>
        /// A WM_SYSCOMMAND (0x0112) message carries its command in wParam. This Win32 value asks
        /// the system to start the screen saver, and a PreFilterMessage that returns true for such
        /// a message stops it from being dispatched to the form.
        /// </summary>
        private const int SC_SCREENSAVE = 0xF140;
        /// <summary>
        /// Win32 wParam value of WM_SYSCOMMAND for a display power change. For this command, lParam
        /// holds the requested state: -1 for on, 1 for low power and 2 for off.
        /// </summary>
        private const int SC_MONITORPOWER = 0xF170;

        #endregion "Windows Messages"

        #region Book scanning

        /// <summary>
        /// The JOB
        /// </summary>
        private const string JOB = "/Job=";
        /// <summary>
        /// The BATCH
        /// </summary>
        private const string BATCH = "/Batch=";
        /// <summary>
        /// The CREATE batch after release
        /// </summary>
        private const string CREATE_BATCH_AFTER_RELEASE = "/CreateBatchAfterRelease=";
        /// <summary>
        /// The CREATE a batch after export
        /// </summary>
        private const string CREATE_BATCH_AFTER_EXPORT = "/CreateBatchAfterExport=";
        /// <summary>
        /// The deactivate create new batch
        /// </summary>
        private const string DEACTIVATE_CREATE_NEW_BATCH = "0";
        /// <summary>
        /// The activate create new batch
        /// </summary>
        private const string ACTIVATE_CREATE_NEW_BATCH = "1";

        #endregion Book scanning

        #region Themes

        /// <summary>
        /// The high contrast black theme name
        /// </summary>
        private const string HIGH_CONTRAST_BLACK_THEME_NAME = "High Contrast Black";
        /// <summary>
        /// The high contrast white theme name
        /// </summary>
        private const string HIGH_CONTRAST_WHITE_THEME_NAME = "High Contrast White";

        #endregion Themes

        #region "Important MainForm internal variables"

        /// <summary>
        /// The main form
        /// </summary>
        private static MainForm m_mainForm;
        /// <summary>
        /// The application settings manager
        /// </summary>
        private AppSettingsManager m_appSettingsManager;
        /// <summary>
        /// The batches list manager
        /// </summary>
        private BatchesListManager m_batchesListManager;
        /// <summary>
        /// The batch thumbnail viewer manager
        /// </summary>
        private BatchThumbnailViewerManager m_batchThumbnailViewerManager;
        /// <summary>
        /// The close application after scan
        /// </summary>
        private bool m_bCloseApplicationAfterScan = false;
        /// <summary>
        /// The is incompatible exception
        /// </summary>
        private bool m_isIncompatibleException = false;
        // The following bool indicates that at the time of exit or when the user selects Global app
        // options from main form's application menu, we need to update the cache file or save the app settings file
        /// <summary>
        /// The save main form settings
        /// </summary>
        private bool m_bSaveMainFormSettings = false;
        /// <summary>
        /// The eclipse scan manager
        /// </summary>
        private EclipseScanManager m_eclipseScanManager;
        /// <summary>
        /// The eclipse tools manager
        /// </summary>
        private EclipseToolsManager m_eclipseToolsManager;
        /// <summary>
        /// The help manager
        /// </summary>
        private HelpManager m_helpManager;
        /// <summary>
        /// The jobs manager
        /// </summary>
        private JobsManager m_jobsManager;
        /// <summary>
        /// The key from image viewer manager
        /// </summary>
        private KeyFromImageManager m_keyFromImageViewerManager;
        /// <summary>
        /// The oem resource manager
        /// </summary>
        private OEMResourceManager m_OEMResourceManager;
        /// <summary>
        /// The log manager
        /// </summary>
        private LogManager m_logManager;
        /// <summary>
        /// The undo redo manager
        /// </summary>
        private UndoRedoManager m_undoRedoManager;
        /// <summary>
        /// The look and feel properties
        /// </summary>
        private LookAndFeelProperties m_lookAndFeelProperties;
        /// <summary>
        /// The performance manager
        /// </summary>
        private PerformanceManager m_performanceManager;
        /// <summary>
        /// The recent jobs manager
        /// </summary>
        private RecentJobsManager m_recentJobsManager;
        /// <summary>
        /// The release form manager
        /// </summary>
        private ReleaseFormManager m_releaseFormManager;
        /// <summary>
        /// The release manager
        /// </summary>
        private ReleaseManager m_releaseManager;
        /// <summary>
        /// The ribbon bar manager
        /// </summary>
        private RibbonBarManager RibbonBarManager;
        /// <summary>
        /// The waiting dialog manager
        /// </summary>
        private WaitingDialogManager m_waitingDialogManager;
        /// <summary>
        /// The viewers manager
        /// </summary>
        private EclipseViewersManager m_ViewersManager;
        /// <summary>
        /// The free qa titem key tip
        /// </summary>
        private int m_LastQATitemKeyTip;
        /// <summary>
        /// The ribbon page ID selected ribbon page
        /// </summary>
        private EclipseRibbonTabID m_ribbonPageIDSelectedRibbonPage = EclipseRibbonTabID.None;
        /// <summary>
        /// The shortcut keys manager
        /// </summary>
        private ShortcutKeysManager m_shortcutKeysManager;
        /// <summary>
        /// The single image viewer manager
        /// </summary>
        private SingleImageViewerManager m_singleImageViewerManager;
        /// <summary>
        /// The clipboard manager
        /// </summary>
        private ClipboardManager m_clipboardManager;
        /// <summary>
        /// The status bar manager
        /// </summary>
        private StatusBarManager m_statusBarManager;
        /// <summary>
        /// The theme
        /// </summary>
        private ThemeSettings m_theme;
        /// <summary>
        /// The themes manager
        /// </summary>
        private ThemesManager m_themesManager;
        /// <summary>
        /// The application options dialog manager
        /// </summary>
        private AppOptionsDialogManager m_appOptionsDialogManager;
        /// <summary>
        /// The o splash status manager
        /// </summary>
        private IOEMSplashStatusManager m_oSplashStatusManager;
        /// <summary>
        /// The b lock qat
        /// </summary>
        private bool m_bLockQAT = false;
        /// <summary>
        /// The force refresh tab flag
        /// </summary>
        private bool _isForceRefreshTab;

        #endregion "Important MainForm internal variables"

        #region Ribbon Buttons Preconfigured Lists

        /// <summary>
        /// The ribbon page group ID standard scan settings
        /// </summary>
        private static EclipseRibbonTabGroupID[] m_ribbonPageGroupIDStandardScanSettings = new EclipseRibbonTabGroupID[]{EclipseRibbonTabGroupID.ScanSettings_Settings,
                                                                                                  EclipseRibbonTabGroupID.ScanSettings_AutoResolve,
                                                                                                  EclipseRibbonTabGroupID.ScanSettings_Reset,
                                                                                                  EclipseRibbonTabGroupID.ScanSettings_Scanner,
                                                                                                  EclipseRibbonTabGroupID.ScanSettings_Sides,
                                                                                                  EclipseRibbonTabGroupID.ScanSettings_PaperSize,
                                                                                                  EclipseRibbonTabGroupID.ScanSettings_Orientation,
                                                                                                  EclipseRibbonTabGroupID.ScanSettings_Feeder,
                                                                                                  EclipseRibbonTabGroupID.ScanSettings_Scan,
                                                                                                  EclipseRibbonTabGroupID.ScanSettings_Detail,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None};

        /// <summary>
        /// The ribbon page group ID VRS scan settings
        /// </summary>
        private static EclipseRibbonTabGroupID[] m_ribbonPageGroupIDVrsScanSettings = new EclipseRibbonTabGroupID[]{EclipseRibbonTabGroupID.VrsScanSettings_Settings,
                                                                                            EclipseRibbonTabGroupID.VrsScanSettings_AutoCorrections,
                                                                                            EclipseRibbonTabGroupID.VrsScanSettings_Reset,
                                                                                            EclipseRibbonTabGroupID.VrsScanSettings_Clarity,
                                                                                            EclipseRibbonTabGroupID.VrsScanSettings_BWFilters,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None,
                                                                                            EclipseRibbonTabGroupID.None};

        /// <summary>
        /// The ribbon page group ID VRS scan color settings
        /// </summary>
        private static EclipseRibbonTabGroupID[] m_ribbonPageGroupIDVrsScanColorSettings = new EclipseRibbonTabGroupID[]{EclipseRibbonTabGroupID.VrsScanColorSettings_Settings,
                                                                                                  EclipseRibbonTabGroupID.VrsScanColorSettings_Reset,
                                                                                                  EclipseRibbonTabGroupID.VrsScanColorSettings_ColorDetection,
                                                                                                  EclipseRibbonTabGroupID.VrsScanColorSettings_Background,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None,
                                                                                                  EclipseRibbonTabGroupID.None};

        /// <summary>
        /// The ribbon page group ID VRS standard corrections
        /// </summary>
        private static EclipseRibbonTabGroupID[] m_ribbonPageGroupIDVrsStandardCorrections = new EclipseRibbonTabGroupID[]{EclipseRibbonTabGroupID.VrsCorrections_Corrections,
                                                                                                    EclipseRibbonTabGroupID.VrsCorrections_AutomaticCorrections,
                                                                                                    EclipseRibbonTabGroupID.VrsCorrections_Reset,
                                                                                                    EclipseRibbonTabGroupID.VrsCorrections_Clarity,
                                                                                                    EclipseRibbonTabGroupID.VrsCorrections_BWFilters,
                                                                                                    EclipseRibbonTabGroupID.None,
                                                                                                    EclipseRibbonTabGroupID.None,
                                                                                                    EclipseRibbonTabGroupID.None,
                                                                                                    EclipseRibbonTabGroupID.None,
                                                                                                    EclipseRibbonTabGroupID.None,
                                                                                                    EclipseRibbonTabGroupID.None,
                                                                                                    EclipseRibbonTabGroupID.None,
                                                                                                    EclipseRibbonTabGroupID.None,
                                                                                                    EclipseRibbonTabGroupID.None,
                                                                                                    EclipseRibbonTabGroupID.None,
                                                                                                    EclipseRibbonTabGroupID.None};

        /// <summary>
        /// The ribbon page group ID VRS color corrections
        /// </summary>
        private static EclipseRibbonTabGroupID[] m_ribbonPageGroupIDVrsColorCorrections = new EclipseRibbonTabGroupID[]{EclipseRibbonTabGroupID.VrsCorrections_Corrections,
                                                                                                 EclipseRibbonTabGroupID.VrsCorrections_AutomaticCorrections,
                                                                                                 EclipseRibbonTabGroupID.VrsCorrections_Reset,
                                                                                                 EclipseRibbonTabGroupID.VrsColorCorrections_Background,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None,
                                                                                                 EclipseRibbonTabGroupID.None};

        #endregion Ribbon Buttons Preconfigured Lists

        #region Designer variables

        /// <summary>
        /// Container for the form's non-visual components. Disposing a
        /// System.ComponentModel.Container disposes every component that was added to it, so
        /// components created with this container need no separate cleanup.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The ribbon owns each BarItem below through its Items collection. Pages, menus, the
        /// status bar and the quick access toolbar show only links to those items, so disabling or
        /// hiding an item affects all of its links at once.
        /// </summary>
        private RibbonControl ribbonControlMain;
        /// <summary>
        /// A RibbonPage is one tab of the ribbon. It draws nothing of its own and only arranges the
        /// RibbonPageGroups in its Groups collection, so a page whose groups are all hidden shows a
        /// bare tab header.
        /// </summary>
        private RibbonPage tabHome;
        /// <summary>
        /// A RibbonPageGroup holds item links under a caption. When the ribbon narrows, the group
        /// first shrinks its links to smaller styles and at last collapses into a single drop-down
        /// button that shows the group's content.
        /// </summary>
        private RibbonPageGroup groupHome_Scan;
        /// <summary>
        /// Setting Visible to false on a RibbonPage hides only the tab. Its groups and items still
        /// exist, so items that have links elsewhere keep working.
        /// </summary>
        private RibbonPage tabScanSettings;
        private RibbonPage tabRescan;
        private RibbonPage tabDocument;
        private RibbonPage tabVrsCorrections;
        private RibbonPage tabJobSetup;
        private RibbonPage tabHelp;
        private RibbonPageGroup groupHome_Batch;
        private RibbonPageGroup groupHome_Index;
        private RibbonPageGroup groupHome_Release;
        /// <summary>
        /// A BarButtonItem raises ItemClick for whichever of its links is pressed. One handler
        /// therefore serves the same command in every place the button is linked.
        /// </summary>
        private BarButtonItem barButtonItemScanOne;
        /// <summary>
        /// ItemClickEventArgs exposes both Item and Link, so a handler that needs to know which
        /// placement was clicked must read Link rather than Item.
        /// </summary>
        private BarButtonItem barButtonItemScanAll;
        private BarButtonItem barButtonItemStopScan;
        private BarButtonItem barButtonItemNewBatch;
        private BarButtonItem barButtonItemNewDocument;
        private BarButtonItem barButtonItemIndexKeyfromImage;
        private BarButtonItem barButtonItemReleaseBatch;
        private BarButtonItem barButtonItemViewToolMagnifier;
        private BarButtonItem barButtonItemViewToolSelect;
        /// <summary>
        /// A BarEditItem hosts an in-place editor described by the RepositoryItem in its Edit
        /// property. Its value is read and written through EditValue on the bar item, not through
        /// the repository item.
        /// </summary>
        private BarEditItem barEditItemScanningBatch;
        /// <summary>
        /// Repository items hold editor settings and are not controls. The real editor is created
        /// when the BarEditItem is painted or activated, and one repository item may be shared by
        /// several BarEditItems, so a change to its settings reaches all of them.
        /// </summary>
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        /// <summary>
        /// The width of a BarEditItem comes from its EditWidth setting, not from the length of its
        /// value, so long text can be cut off in the ribbon.
        /// </summary>
        private BarEditItem barEditItemCurrentDocument;
        private RepositoryItemTextEdit repositoryItemTextEdit2;
        private BarEditItem barEditItemCurrentJob;
        /// <summary>
        /// RepositoryItemComboBox keeps its choices in Items. With the default TextEditStyle, the
        /// user can type text that is not in the list, so an EditValue outside Items is possible
        /// unless the style is set to DisableTextEditor.
        /// </summary>
        private RepositoryItemComboBox repositoryItemComboBoxCurrentJob;
        private RibbonPageGroup groupScanSettings_Scan;
        private RibbonPageGroup groupScanSettings_Feeder;
        private RibbonPageGroup groupScanSettings_Sides;
        private RibbonPageGroup groupScanSettings_PaperSize;
        private RibbonPageGroup groupScanSettings_Orientation;
        private RibbonPageGroup groupScanSettings_Scanner;
        /// <summary>
        /// Check-style BarButtonItems that share a nonzero GroupIndex act as a radio set: pressing
        /// one releases the others with the same index. Without a shared index, each button keeps
        /// its own Down state independently.
        /// </summary>
        private BarButtonItem barButtonItemScanSettingsColorModeColor;
        private BarButtonItem barButtonItemScanSettingsColorModeBW;
        private BarButtonItem barButtonItemScanSettingsColorModeGrayscale;
        private RibbonPageGroup groupScanSettings_Detail;
        private BarButtonItem barButtonItemScanSettingsDetectColorColorSensitivity;
        /// <summary>
        /// A PopupMenu is never visible by itself. It opens either through ShowPopup or as the
        /// DropDownControl of a BarButtonItem whose ButtonStyle is DropDown, and it shows links to
        /// existing items rather than items of its own.
        /// </summary>
        private PopupMenu menuScanSettingsDetectColorSetup;
        private BarButtonItem barButtonItemScanSettingsColorModeAutoDetectColorSetup;
        private BarButtonItem barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds;
        private BarButtonItem barButtonItemScanSettingsColorModeInvert;
        /// <summary>
        /// A BarButtonGroup places the links it contains side by side as one compact block inside a
        /// ribbon group. Each contained button still raises its own ItemClick.
        /// </summary>
        private BarButtonGroup barButtonGroupScanSettingsColor;
        private BarEditItem barEditItemScanSettingsDPI;
        private RepositoryItemComboBox repositoryItemComboBoxScanSettingsDPI;
        private BarButtonItem barButtonItemScanSettingsFlatbed;
        /// <summary>
        /// Item objects are independent of each other. If these feeder buttons and the rescan
        /// feeder buttons declared further down reflect the same setting, code has to update both
        /// sets explicitly.
        /// </summary>
        private BarButtonItem barButtonItemScanSettingsADF;
        private BarButtonItem barButtonItemScanSettingsMultifeedDetect;
        private BarButtonItem barButtonItemScanSettingsMultifeedSensitivityLow;
        private BarButtonItem barButtonItemScanSettingsMultifeedSensitivityNormal;
        private BarButtonItem barButtonItemScanSettingsMultifeedSensitivityHigh;
        private BarButtonItem barButtonItemScanSettingsMultifeedActionBeep;
        private BarButtonItem barButtonItemScanSettingsMultifeedActionStop;
        private BarButtonItem barButtonItemScanSettingsFastFeeding;
        private BarButtonItem barButtonItemScanSettingsSlowFeeding;
        private BarButtonItem barButtonItemScanSettingsFeedModeUseSoftwareScanButtons;
        private BarButtonItem barButtonItemScanSettingsFeedModeSheetbySheet;
        private BarButtonItem barButtonItemScanSettingsFeedModeUseScannerButton;
        private BarButtonItem barButtonItemScanSettingsFeedModeStartWhenFeedingPaper;
        /// <summary>
        /// This BarEditItem is backed by a text editor, which returns what the user typed as text.
        /// A numeric timeout read from its EditValue has to be converted before use.
        /// </summary>
        private BarEditItem barEditItemScanSettingsFeedModeFeedModeTimeOut;
        private RepositoryItemTextEdit repositoryItemTextEdit3;
        private BarButtonItem barButtonItemScanSettingsOneSide;
        private BarButtonItem barButtonItemScanSettingsBothSides;
        private BarButtonItem barButtonItemScanSettingsAutoDeleteBlankPages;
        private BarButtonItem barButtonItemScanSettingsBlankSensitivityVeryBlank;
        private BarButtonItem barButtonItemScanSettingsBlankSensitivityBlank;
        private BarButtonItem barButtonItemScanSettingsBlankSensitivityNormal;
        private BarButtonItem barButtonItemScanSettingsBlankSensitivityNoisy;
        private BarButtonItem barButtonItemScanSettingsBlankSensitivityVeryNoisy;
        private BarButtonItem barButtonItemBlankSensitivityOnlyCheckBackSides;
        /// <summary>
        /// The paper size is chosen through a combo-box editor. Its EditValue is whatever object
        /// was placed in the repository item's Items, or free text if typing is allowed.
        /// </summary>
        private BarEditItem barEditItemScanSettingsPaperSize;
        private RepositoryItemComboBox repositoryItemComboBoxScanSettingsPaperSize;
        private BarButtonItem barButtonItemScanSettingsPortrait;
        private BarButtonItem barButtonItemScanSettingsLandscape;
        private BarButtonItem barButtonItemScanSettingsLongPaper;
        private BarButtonItem barButtonItemScanSettingsAutoRotate;
        private BarButtonItem barButtonItemVRSScanMergeSides;
        private BarButtonItem barButtonItemScanSettingsEdgeFill;
        private BarButtonItem barButtonItemScanSettingsSelectScanner;
        private BarEditItem barEditItemScanSettingsSleepModeTimeOut;
        private RepositoryItemTextEdit repositoryItemTextEdit4;
        private BarButtonItem barButtonItemScanSettingsCleanImprinter;
        private BarButtonItem barButtonItemScanSettingsCalibrateScanner;
        private BarButtonItem barButtonItemScanSettingsRestoreFactoryCalibration;
        private BarEditItem barEditItemScanSettingsCleanRollerCounter;
        private RepositoryItemTextEdit repositoryItemTextEdit5;
        private BarButtonItem barButtonItemScanSettingsResetCleanRollerCounter;
        private RepositoryItemTextEdit repositoryItemTextEdit6;
        private BarEditItem barEditItemScanSettingsReplaceRollerCounter;
        private RepositoryItemTextEdit repositoryItemTextEdit7;
        private BarButtonItem barButtonItemScanSettingsResetReplaceRollerCounter;
        private BarButtonItem barButtonItemScanSettingsSleepModeOn;
        private BarButtonItem barButtonItemScanSettingsSleepModeOff;
        /// <summary>
        /// A BarStaticItem shows a caption and an optional image and has no pressed state. It still
        /// raises ItemClick, so clicking it only does something if a handler is attached.
        /// </summary>
        private BarStaticItem barStaticItemScanSettingsScannerModel;
        /// <summary>
        /// A RepositoryItemMemoEdit gives a multi-line text editor. Inside a bar item it occupies
        /// only the edit width and height allotted to that item.
        /// </summary>
        private RepositoryItemMemoEdit repositoryItemMemoEdit1;
        private BarButtonItem barButtonItemScanSettingsSaveScannerInfo;
        /// <summary>
        /// A BarSubItem opens a submenu of the links it contains instead of running a command. Its
        /// GetItemData event fires just before the submenu opens, which is the point where those
        /// links can be refreshed.
        /// </summary>
        private BarSubItem barSubItemScanSettingsMaintenance;
        private BarSubItem barSubItemScanSettingsFeederSetup;
        private BarSubItem barSubItemScannerInformation;
        private BarSubItem barSubItemScanSettingsSleepMode;
        private BarSubItem barSubItemScanSettingsBlankPageDeleteSetup;
        private BarSubItem barSubItemScanSettingsMultifeedSensitivity;
        private BarSubItem barSubItemScanSettingsMultifeedAction;
        private BarSubItem barSubItemScanSettingsFeederSpeed;
        /// <summary>
        /// Submenus nest: a BarSubItem may link to other BarSubItems. The feed mode, feeder speed
        /// and multifeed choices can therefore sit beneath a feeder setup entry while remaining
        /// separate items.
        /// </summary>
        private BarSubItem barSubItemScanSettingsFeedMode;
        private BarButtonItem barButtonItemPageEditingRotateLeft;
        private BarButtonItem barButtonItemPageEditingRotateRight;
        private BarButtonItem barButtonItemPageEditingRotate180;
        private BarButtonItem barButtonItemPageEditingSelectRectangle;
        private BarButtonItem barButtonItemPageEditingCrop;
        private BarButtonItem barButtonItemPageEditingCropSubmit;
        private BarButtonItem barButtonItemPageEditingCropCancel;
        /// <summary>
        /// Each RibbonPageGroup belongs to one page. The rescan groups therefore sit only on the
        /// rescan tab, although the items they link to can also be linked from other groups.
        /// </summary>
        private RibbonPageGroup groupRescan_Rescan;
        private RibbonPageGroup groupRescan_RescanSettings;
        private BarButtonItem barButtonItemRescan;
        private BarButtonItem barButtonItemRescanMultifeed;
        /// <summary>
        /// These rescan buttons are distinct items from the scan-settings buttons of similar name.
        /// Pressing one does not change the Down state of its scan-settings counterpart.
        /// </summary>
        private BarButtonItem barButtonItemRescanSettingsFastFeeding;
        private BarButtonItem barButtonItemRescanSettingsSlowFeeding;
        private BarButtonItem barButtonItemRescanSettingsMultifeedDetect;
        private BarButtonItem barButtonItemRescanSettingsOneSide;
        private BarButtonItem barButtonItemRescanSettingsBothSides;
        private RibbonPageGroup groupDocument_Current;
        private RibbonPageGroup groupDocument_Corrections;
        /// <summary>
        /// The current image index is shown in a text editor. Both typed and programmatic values
        /// pass through EditValue as objects.
        /// </summary>
        private BarEditItem barEditItemCurrentImageIndex;
        private RepositoryItemTextEdit repositoryItemTextEdit8;
        private BarButtonItem barButtonItemDocumentEditingDeleteDocument;
        private BarButtonItem barButtonItemDocumentEditingDeleteEndOfDocument;
        private BarButtonItem barButtonItemDocumentEditingSplitDocument;
        private BarButtonItem barButtonItemDocumentEditingMergeDocuments;
        /// <summary>
        /// These RibbonPageGroups make up the job setup tab. Hiding or showing a group takes all of
        /// its links with it, but leaves the underlying items untouched.
        /// </summary>
        private RibbonPageGroup groupJobSetup_Destination;
        private RibbonPageGroup groupJobSetup_Raw;
        private RibbonPageGroup groupJobSetup_Separation;
        private RibbonPageGroup groupIndexSetup_IndexFields;
        private RibbonPageGroup groupJobSetup_ImprintingAndAnnotation;
        private RibbonPageGroup groupJobSetup_Release;
        private BarEditItem barEditItemJobSettingsBatchPath;
        private RepositoryItemTextEdit repositoryItemTextEdit9;
        private BarButtonItem barButtonItemNewJob;
        private BarButtonItem barButtonItemRenameJob;
        private BarButtonItem barButtonItemDeleteJob;
        private BarButtonItem barButtonItemJobSettingsBrowBatchPath;
        private BarButtonItem barButtonItemMasterImageSaveMode;
        /// <summary>
        /// A BarSubItem that groups colour-mode choices. The choices themselves are separate
        /// BarButtonItems, so the submenu's own caption does not change when one of them is pressed
        /// unless code updates it.
        /// </summary>
        private BarSubItem barSubItemMasterImageColorMode;
        private BarButtonItem barButtonItemMasterImageColorModeColor;
        private BarButtonItem barButtonItemMasterImageColorModeGrayscale;
        /// <summary>
        /// Although the name starts with barSubItem, the field is typed BarButtonItem. It raises
        /// ItemClick and supports ButtonStyle, rather than opening a list of child links the way
        /// the BarSubItem at barSubItemDocumentSeparationBlankSheetSettings does.
        /// </summary>
        private BarButtonItem barSubItemDocumentSeparationBlankSheetSettings2;
        private BarSubItem barSubItemDocumentSeparationBlankSensitivity;
        private BarButtonItem barButtonItemDocumentSeparationEveryNSheets;
        /// <summary>
        /// The separation sheet count is entered through a text editor. Values arrive as strings,
        /// so a count of zero or a non-number has to be handled wherever this EditValue is read.
        /// </summary>
        private BarEditItem barEditItemDocumentSeparationSheetCount;
        private RepositoryItemTextEdit repositoryItemTextEdit10;
        private BarSubItem barSubItemDocumentSeparationPatchCodeSettings;
        private BarButtonItem barButtonItemDocumentSeparationBarCode;
        private BarButtonItem barButtonItemJobSettingsIndexFieldX;
        private BarButtonItem barButtonItemImprinting;
        private BarButtonItem barButtonItemImprintingAnnotation;
        private BarSubItem barSubItemImprintingTextOrientation;
        private BarButtonItem barButtonItemImprintingBold;
        /// <summary>
        /// A PopupMenu for imprinter settings. It holds links to items declared elsewhere in this
        /// class, so the same item can also appear in a ribbon group.
        /// </summary>
        private PopupMenu menuJobSetupImprinter;
        private BarEditItem barEditItemImprintingStartNumber;
        private RepositoryItemTextEdit repositoryItemTextEdit11;
        private RepositoryItemTextEdit repositoryItemTextEdit12;
        private BarEditItem barEditItemImprintingOffset;
        /// <summary>
        /// The imprinter offset and counter length combo boxes are repository items. The bar items
        /// that show them choose one through their Edit property.
        /// </summary>
        private RepositoryItemComboBox repositoryItemComboBoxImprintingOffset;
        private RepositoryItemComboBox repositoryItemComboBoxImprintingCounterLength;
        private BarButtonItem barButtonItemImprintingUp;
        private BarButtonItem barButtonItemImprintingDown;
        private BarButtonItem barButtonItemImprintingRight;
        private BarButtonItem barButtonItemImprintingLeft;
        private RepositoryItemTextEdit repositoryItemTextEdit13;
        private RepositoryItemTextEdit repositoryItemTextEdit14;
        /// <summary>
        /// Annotation font size and font resolution are two BarEditItems with their own combo-box
        /// repository items, so each keeps its own list of choices.
        /// </summary>
        private BarEditItem barEditItemImprintingAnnotationFontSize;
        private RepositoryItemComboBox repositoryItemComboBoxImprintingAnnotationFontSize;
        private BarEditItem barEditItemImprintingAnnotationFontResolution;
        private RepositoryItemComboBox repositoryItemComboBoxImprintingAnnotationFontResolution;
        /// <summary>
        /// A second imprinting-related PopupMenu, separate from the imprinter menu. The annotation
        /// orientation, background and font-type submenus can be linked into it.
        /// </summary>
        private PopupMenu menuJobSetupAnnotation;
        private BarSubItem barSubItemImprintingAnnotationTextOrientation;
        private BarSubItem barSubItemImprintingAnnotationBackground;
        private BarSubItem barSubItemImprintingAnnotationFontType;
        /// <summary>
        /// Eight orientation buttons cover horizontal and vertical text in four directions. Each is
        /// its own item, so showing one as selected relies on Down states, GroupIndex or handler
        /// code.
        /// </summary>
        private BarButtonItem barButtonItemImprintingAnnotationHorizontalUp;
        private BarButtonItem barButtonItemImprintingAnnotationHorizontalDown;
        private BarButtonItem barButtonItemImprintingAnnotationHorizontalLeft;
        private BarButtonItem barButtonItemImprintingAnnotationHorizontalRight;
        private BarButtonItem barButtonItemImprintingAnnotationVerticalUp;
        private BarButtonItem barButtonItemImprintingAnnotationVerticalDown;
        private BarButtonItem barButtonItemImprintingAnnotationVerticalLeft;
        private BarButtonItem barButtonItemImprintingAnnotationVerticalRight;
        private BarButtonItem barButtonItemImprintingAnnotationWhite;
        private BarButtonItem barButtonItemImprintingAnnotationTransparent;
        private BarButtonItem barButtonItemImprintingAnnotationSansSerif;
        private BarButtonItem barButtonItemImprintingAnnotationSerif;
        /// <summary>
        /// A BarSubItem for building the imprint string. The token buttons that follow can be
        /// linked inside it.
        /// </summary>
        private BarSubItem barSubItemImprintingStringSetup;
        private BarButtonItem barButtonItemImprintingHelp;
        private BarButtonItem barButtonItemImprintingIncrementCounterAcrossBatches;
        private RepositoryItemComboBox repositoryItemComboBox8;
        private BarEditItem barEditItemImprintingString;
        private RepositoryItemTextEdit repositoryItemTextEdit15;
        /// <summary>
        /// Each imprint token is a separate BarButtonItem. Offering another token therefore means
        /// declaring another item and linking it wherever the existing tokens appear.
        /// </summary>
        private BarButtonItem barButtonItemImprintingCounterWithLeadingZeroes;
        private BarButtonItem barButtonItemImprintingCounterWithLeadingSpaces;
        private BarButtonItem barButtonItemImprintingCounter;
        private BarButtonItem barButtonItemImprintingYYMMDD;
        private BarButtonItem barButtonItemImprintingYYYYMMDD;
        private BarButtonItem barButtonItemImprintingMMDDYY;
        private BarButtonItem barButtonItemImprintingDDMMMYYYY;
        private BarButtonItem barButtonItemImprintingHHMM;
        private BarButtonItem barButtonItemImprintingHHMMSS;
        private BarButtonItem barButtonItemImprintingJobName;
        private BarButtonItem barButtonItemImprintingBatchName;
        private BarButtonItem barButtonItemImprintingUserName;
        private BarButtonItem barButtonItemImprintingUserText;
        /// <summary>
        /// The release-script setup button sits beside a combo box whose Items hold the selectable
        /// scripts. Changing the list means changing repositoryItemComboBoxReleaseScript.Items, not
        /// the bar item.
        /// </summary>
        private BarButtonItem barButtonItemReleaseScriptSetup;
        private BarEditItem barEditItemReleaseScript;
        private RepositoryItemComboBox repositoryItemComboBoxReleaseScript;
        /// <summary>
        /// These help commands are plain BarButtonItems. They are separate from the
        /// barButtonItemHelp item declared with the edit buttons.
        /// </summary>
        private BarButtonItem barButtonItemHelpContents;
        private BarButtonItem barButtonItemHelpIndex;
        private BarButtonItem barButtonItemHelpSearch;
        private BarButtonItem barButtonItemAbout;
        private RibbonPageGroup groupHelp_Support;
        /// <summary>
        /// Cut, copy and paste are separate BarButtonItems. Their Enabled state is kept on the
        /// item, so one update covers every link, such as a ribbon group and a button group.
        /// </summary>
        private BarButtonItem barButtonItemCut;
        private BarButtonItem barButtonItemCopy;
        private BarButtonItem barButtonItemPaste;
        /// <summary>
        /// The undo and redo buttons appear next to two PopupControlContainers holding UndoRedoMenu
        /// controls further down. A BarButtonItem with ButtonStyle DropDown can open such a
        /// container through its DropDownControl.
        /// </summary>
        private BarButtonItem barButtonItemUndo;
        private BarButtonItem barButtonItemRedo;
        private BarButtonItem barButtonItemPrint;
        private BarButtonItem barButtonItemProperties;
        private BarButtonItem barButtonItemHelp;
        private BarButtonItem barButtonItemDocumentSeparationBlankSensitivityVeryBlank;
        private BarButtonItem barButtonItemDocumentSeparationBlankSensitivityBlank;
        private BarButtonItem barButtonItemDocumentSeparationBlankSensitivityNormal;
        private BarButtonItem barButtonItemDocumentSeparationBlankSensitivityNoisy;
        private BarButtonItem barButtonItemDocumentSeparationBlankSensitivityVeryNoisy;
        private BarButtonItem barButtonItemDocumentSeparationPatchII;
        private BarButtonItem barButtonItemDocumentSeparationPatchT;
        private BarButtonItem barButtonItemDocumentSeparationPatchIII;
        /// <summary>
        /// The ApplicationMenu is the popup shown from the ribbon's application button. Besides
        /// item links, it can host PopupControlContainers in its right and bottom panes.
        /// </summary>
        private ApplicationMenu menuApplication;
        /// <summary>
        /// A RibbonStatusBar attaches to a RibbonControl through its Ribbon property and shows
        /// links to that ribbon's items. Status texts and the progress editor are therefore
        /// ordinary BarItems of the ribbon.
        /// </summary>
        private RibbonStatusBar ribbonStatusBar;
        /// <summary>
        /// These BarSubItems form the New, Open, Save, Delete, Export and Import entries of the
        /// application menu. Each one opens a submenu of links to the job and profile commands
        /// below.
        /// </summary>
        private BarSubItem barSubItemApplicationMenuNew;
        private BarSubItem barSubItemApplicationMenuOpen;
        private BarSubItem barSubItemApplicationMenuSave;
        private BarButtonItem barButtonItemCloseJob;
        private BarSubItem barSubItemApplicationMenuDelete;
        private BarSubItem barSubItemApplicationMenuExport;
        private BarSubItem barSubItemApplicationMenuImport;
        /// <summary>
        /// A DefaultLookAndFeel component sets UserLookAndFeel.Default, which every DevExpress
        /// control follows unless its own LookAndFeel overrides it. Changing its skin therefore
        /// restyles the whole form at once.
        /// </summary>
        private DefaultLookAndFeel lookAndFeel;
        private BarButtonItem barButtonItemOpenJob;
        private BarButtonItem barButtonItemSaveJobAs;
        private BarButtonItem barButtonItemSaveJobAsTemplate;
        private BarButtonItem barButtonItemSaveScanProfile;
        private BarButtonItem barButtonItemSaveScanProfileAs;
        /// <summary>
        /// The batch delete button and the application menu's delete button are two different
        /// items, so each needs its own handler.
        /// </summary>
        private BarButtonItem barButtonItemDeleteBatch;
        private BarButtonItem barButtonItemApplicationMenuDelete;
        private BarButtonItem barButtonItemExportJob;
        private BarButtonItem barButtonItemExportScannerProfiles;
        private BarButtonItem barButtonItemImportJob;
        private BarButtonItem barButtonItemImportScannerProfiles;
        private BarButtonItem barButtonItemApplicationMenuExit;
        /// <summary>
        /// The button group that holds the paper orientation buttons. A second group for long
        /// paper, barButtonGroupPaperOrientationForLongPaper, is declared separately, so the two
        /// layouts can be shown or hidden independently.
        /// </summary>
        private BarButtonGroup barButtonGroupPaperOrientation;
        /// <summary>
        /// A second item for a new document, separate from barButtonItemNewDocument. Its own size
        /// and style can differ, but its click must be handled on its own.
        /// </summary>
        private BarButtonItem barButtonItemNewDocumentSmallButton;
        /// <summary>
        /// View modes such as zoom on rectangle, pan, magnifier and draw zone are separate buttons.
        /// Keeping only one active depends on a shared GroupIndex or on handler code.
        /// </summary>
        private BarButtonItem barButtonItemViewModeZoomOnRectangle;
        private BarButtonItem barButtonItemViewModePan;
        private BarButtonItem barButtonItemViewModeMagnifier;
        /// <summary>
        /// Zoom modes are buttons, while the zoom scale is a track bar editor further down. The two
        /// are separate items, so a change to one is not reflected in the other automatically.
        /// </summary>
        private BarButtonItem barButtonItemZoomModePageFit;
        private BarButtonItem barButtonItemZoomModeHorizontalFit;
        private BarButtonItem barButtonItemZoomModeVerticalFit;
        private BarButtonItem barButtonItemZoomModeFullSize;
        /// <summary>
        /// The five viewer-mode buttons are independent items. Which one looks pressed is only what
        /// their Down states say, not what the viewer is actually showing.
        /// </summary>
        private BarButtonItem barButtonItemViewerModeCompactThumbnail;
        private BarButtonItem barButtonItemViewerModeThumbnail;
        private BarButtonItem barButtonItemViewerModeSingleImage;
        private BarButtonItem barButtonItemViewerModeDualImage;
        private BarButtonItem barButtonItemViewerModeVRS;
        /// <summary>
        /// Status bar text items. Setting Caption on a BarStaticItem updates each of its links at
        /// once.
        /// </summary>
        private BarStaticItem barStaticItemStatusBarAutoStatusText;
        private BarStaticItem barStaticItemStatusBarOperation;
        private BarStaticItem barStaticItemDocumentCount;
        private BarStaticItem barStaticItemTotalImageCount;
        /// <summary>
        /// A count displayed as text. The item holds a caption string, so a number must be
        /// formatted before it is shown.
        /// </summary>
        private BarStaticItem barStaticItemTrappedImageCount;
        /// <summary>
        /// The operation progress is shown by a BarEditItem rather than a dedicated control.
        /// Progress is set by assigning EditValue, which is drawn through the progress bar
        /// repository item.
        /// </summary>
        private BarEditItem barEditItemStatusBarOperationProgress;
        /// <summary>
        /// RepositoryItemProgressBar draws EditValue as a position between its Minimum and Maximum.
        /// A value given in other units has to be scaled to that range first.
        /// </summary>
        private RepositoryItemProgressBar repositoryItemProgressBar1;
        /// <summary>
        /// DockManager tracks every DockPanel of the form and lets the user dock, float or
        /// auto-hide them. A user's arrangement can be stored with SaveLayoutToXml and restored
        /// with RestoreLayoutFromXml.
        /// </summary>
        private DockManager dockManager;
        private BatchThumbnailViewerUI batchThumbnailViewerUI;
        /// <summary>
        /// A DockPanel keeps its content in a ControlContainer. Child controls belong in that
        /// container, not directly in the panel.
        /// </summary>
        private DockPanel dockPanelSideBar;
        /// <summary>
        /// Written fully qualified, so the type binds to the docking ControlContainer whatever
        /// other ControlContainer types the imported namespaces might contain.
        /// </summary>
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private SingleImageViewerUI singleImageViewerUI;
        private PerformanceUI performanceUI;
        private BatchesListUI batchesListUI;
        /// <summary>
        /// The active scan profile is chosen from a combo box. The profile list lives in
        /// repositoryItemComboBoxCurrentScanProfile.Items, so refreshing the choices means
        /// rebuilding those Items.
        /// </summary>
        private BarEditItem barEditItemCurrentScanProfile;
        private RepositoryItemComboBox repositoryItemComboBoxCurrentScanProfile;
        private BarButtonItem barButtonItemNewScanProfile;
        /// <summary>
        /// A BarSubItem for recently used jobs. Its contents can come from the BarListItem declared
        /// two lines below, which expands a list of strings into links.
        /// </summary>
        private BarSubItem barSubItemMRUJobs;
        /// <summary>
        /// Written as System.Windows.Forms.Timer so the WinForms timer is used. Its Tick runs on
        /// the UI thread through the message loop and only while Enabled is true, with Interval in
        /// milliseconds, so a slow handler freezes the window.
        /// </summary>
        private System.Windows.Forms.Timer timerOperationProgress;
        /// <summary>
        /// A BarListItem turns each string in its Strings collection into a link. ListItemClick
        /// reports the chosen index, and with ShowChecks the entry at DataIndex is drawn as
        /// checked.
        /// </summary>
        private BarListItem barListItemMRUJobs;
        /// <summary>
        /// A SplitContainerControl divides its area into Panel1 and Panel2 with a movable splitter.
        /// Collapsing one panel gives the whole area to the other.
        /// </summary>
        private SplitContainerControl splitContainerControlSidePanels;
        private ExpressToolStripBar expressScanProfileToolbar;
        /// <summary>
        /// PopupMenus such as this one are reached only through a drop-down button or ShowPopup. A
        /// menu that is never attached stays invisible.
        /// </summary>
        private PopupMenu menuScanSettingsFeeder;
        private PopupMenu menuVRSScanSettingsDeleteBlank;
        private BarStaticItem barStaticItemVRSScanAdvancedClarity;
        private BarButtonGroup barButtonGroup2;
        private RibbonPageGroup groupVrsCorrections_Clarity;
        /// <summary>
        /// A BarEditItem drawn as a track bar. Its EditValue is an integer within the repository
        /// item's Minimum and Maximum.
        /// </summary>
        private BarEditItem barEditItemTrackBarVRSCorrectionsBrightness;
        /// <summary>
        /// A track bar moves in whole steps set by SmallChange and LargeChange. A fractional
        /// setting must be mapped onto integers, for example tenths shown as values 0 to 10.
        /// </summary>
        private RepositoryItemTrackBar repositoryItemTrackBar1;
        private BarEditItem barEditItemTrackBarVRSCorrectionsContrast;
        private RepositoryItemTrackBar repositoryItemTrackBar2;
        private BarEditItem barEditItemTrackBarVRSCorrectionsGamma;
        private RepositoryItemTrackBar repositoryItemTrackBar3;
        /// <summary>
        /// Where a track bar and a spin editor show the same quantity, they are still two
        /// BarEditItems with two EditValues. The library does not keep them equal, so each change
        /// must be copied to the other, and care is needed to avoid the copy triggering the
        /// original change again.
        /// </summary>
        private BarEditItem barEditItemSpinEditVRSCorrectionsBrightness;
        /// <summary>
        /// SpinEdit values are decimal. IsFloatValue set to false restricts input to whole numbers,
        /// and when MinValue and MaxValue are both 0 the value has no limits.
        /// </summary>
        private RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private BarEditItem barEditItemSpinEditVRSCorrectionsContrast;
        private RepositoryItemSpinEdit repositoryItemSpinEdit2;
        private BarEditItem barEditItemSpinEditVRSCorrectionsGamma;
        private RepositoryItemSpinEdit repositoryItemSpinEdit3;
        /// <summary>
        /// This BarEditItem shows a check box inside a ribbon group. The checked state is its
        /// EditValue, not a Checked property.
        /// </summary>
        private BarEditItem barEditItemCheckEditVRSCorrectionsAdvancedBrightness;
        /// <summary>
        /// RepositoryItemCheckEdit maps the checked and unchecked states to ValueChecked and
        /// ValueUnchecked, which are true and false by default. With AllowGrayed it can also return
        /// ValueGrayed.
        /// </summary>
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private BarEditItem barEditItemCheckEditVRSCorrectionsAdvancedContrast;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        private BarEditItem barEditItemTrackBarVRSCorrectionsAdvancedContrast;
        private RepositoryItemTrackBar repositoryItemTrackBar4;
        private BarEditItem barEditItemTrackBarVRSCorrectionsThickness;
        private RepositoryItemTrackBar repositoryItemTrackBar5;
        private BarEditItem barEditItemTrackBarVRSCorrectionsDeSpeckle;
        private RepositoryItemTrackBar repositoryItemTrackBar6;
        private RibbonPageGroup groupVrsCorrections_BWFilters;
        private BarStaticItem barStaticItemVRSScanThick;
        private BarStaticItem barStaticItemVRSScanDeSpeckle;
        private RibbonPageGroup groupVrsCorrections_AutomaticCorrections;
        /// <summary>
        /// The automatic correction buttons sit on the correction tab. Similarly named VRS scan
        /// buttons are declared further down, and those are separate items.
        /// </summary>
        private BarButtonItem barButtonItemVRSCorrectionsAutoCrop;
        private BarButtonItem barButtonItemVRSCorrectionsEdgeCleanup;
        private RibbonPageGroup groupVrsCorrections_ManualCorrections;
        /// <summary>
        /// Rotation is offered as two integer track bars, one for full degrees and one for tenths,
        /// plus a spin editor for the angle. The three are independent BarEditItems.
        /// </summary>
        private BarEditItem barEditItemTrackBarVRSRotateFullDegrees;
        private RepositoryItemTrackBar repositoryItemTrackBar7;
        private BarEditItem barEditItemTrackBarVRSRotateTenthsofDegrees;
        private RepositoryItemTrackBar repositoryItemTrackBar8;
        private BarEditItem barEditItemSpinEditVRSAngle;
        private RepositoryItemSpinEdit repositoryItemSpinEdit4;
        /// <summary>
        /// Static items label the rotation track bars. They carry only captions, and their
        /// ItemClick does nothing unless a handler is attached.
        /// </summary>
        private BarStaticItem barStaticItemVRSRotateFullDegrees;
        private BarStaticItem barStaticItemVRSRotateTenthsofDegrees;
        private BarButtonItem barButtonItemVRSAutoRotate;
        private BarButtonItem barButtonItemScanSettingsIgnoreHolePunches;
        /// <summary>
        /// A button that switches colour detection. Its sensitivity track bar and spin editor
        /// follow as separate BarEditItems.
        /// </summary>
        private BarButtonItem barButtonItemVRSColorScanDetectColor;
        private RibbonPageGroup groupVrsScanColorSettings_ColorDetection;
        private BarEditItem barEditItemTrackBarVRSColorScanColorSensitivity;
        private RepositoryItemTrackBar repositoryItemTrackBar9;
        private BarStaticItem barStaticItemVRSColorScanLotsClr;
        private BarEditItem barEditItemTrackBarVRSColorScanSmallColorSensitivity;
        private RepositoryItemTrackBar repositoryItemTrackBar10;
        private BarStaticItem barStaticItemVRSColorScanSmallColor;
        private RibbonPageGroup groupVrsColorCorrections_Background;
        private BarEditItem barEditItemCheckEditVRSColorScanIgnoreBackgrColor;
        private RepositoryItemCheckEdit repositoryItemCheckEdit3;
        private BarEditItem barEditItemSpinEditVRSColorScanColorSensitivity;
        private RepositoryItemSpinEdit repositoryItemSpinEdit5;
        private BarEditItem barEditItemSpinEditVRSColorScanSmallColorSensitivity;
        private RepositoryItemSpinEdit repositoryItemSpinEdit6;
        private BarButtonItem barButtonItemVRSColorScanDetectSmallColorObjects;
        /// <summary>
        /// Hole punch removal on the corrections tab is a separate item from
        /// barButtonItemVRSScanHolePunchRemoval on the scan settings tab.
        /// </summary>
        private BarButtonItem barButtonItemVRSCorrectionsHolePunchRemoval;
        private BarButtonItem barButtonItemVRSColorCorrectionsSmoothing;
        /// <summary>
        /// A smoothing level track bar with its own named repository item. Unlike the numbered
        /// repository items, its editor can be found by name.
        /// </summary>
        private BarEditItem barEditItemTrackBarVRSColorCorrectionsSmoothingLevel;
        private RepositoryItemTrackBar repositoryItemTrackBarVRSColorCorrectionsSmoothingLevel;
        private BarStaticItem barStaticItemVRSColorCorrectionsSmoothingHigh;
        private BarEditItem barEditItemSpinEditVRSColorCorrectionsSmoothingLevel;
        private RepositoryItemSpinEdit repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel;
        /// <summary>
        /// Switch-to buttons for black and white, gray and colour. Whether they exclude each other
        /// depends on GroupIndex or on handler code, not on their placement.
        /// </summary>
        private BarButtonItem barButtonItemVRSColorCorrectionsSwitchToBW;
        private BarButtonItem barButtonItemVRSColorCorrectionsSwitchToGray;
        private BarButtonItem barButtonItemVRSColorCorrectionsSwitchToColor;
        /// <summary>
        /// The image zoom scale uses a track bar editor. Its integer EditValue is separate from the
        /// zoom-mode buttons and from any viewer zoom until code connects them.
        /// </summary>
        private BarEditItem barEditItemTrackBarImageZoomScale;
        private RepositoryItemTrackBar repositoryItemTrackBar12;
        /// <summary>
        /// A rescan button for the imprinter. Each item keeps its own state, so it is not tied to
        /// the imprinter options under barSubItemImprinterSettingsRescan.
        /// </summary>
        private BarButtonItem barButtonItemRescanSettingsImprinterOnOff;
        private RibbonPageGroup groupVrsCorrections_Reset;
        /// <summary>
        /// A reset button for the corrections tab. It is a plain button, so any defaults it
        /// restores come from its ItemClick handler.
        /// </summary>
        private BarButtonItem barButtonItemVRSCorrectionsReset;
        private BarStaticItem barStaticItemScanSettingsNoiseLevelLabel;
        /// <summary>
        /// Blank-page content sensitivity appears as both a slider and a spin editor. The label
        /// item barStaticItemScanSettingsNoiseLevelLabel is a third, independent item.
        /// </summary>
        private BarEditItem barEditItemSliderScanSettingsBlPageContentSensitivity;
        private RepositoryItemTrackBar repositoryItemTrackBar13;
        private BarEditItem barEditItemSpinScanSettingsBlPageContentSensitivity;
        private RepositoryItemSpinEdit repositoryItemSpinEdit8;
        /// <summary>
        /// An Off choice for the master image colour mode, declared apart from the colour and
        /// grayscale buttons but linkable into the same submenu.
        /// </summary>
        private BarButtonItem barButtonItemMasterImageColorModeOff;
        /// <summary>
        /// The index setup tab. The barcode tab, tabBarCodes, is a separate page declared later.
        /// </summary>
        private RibbonPage tabIndexSetup;
        private RibbonPageGroup groupIndexSetup_DefineIndexFields;
        /// <summary>
        /// Label, default value, minimum length and format of an index field are edited through
        /// separate BarEditItems. Each value is read from its own EditValue.
        /// </summary>
        private BarEditItem barEditItemIndexSetupEntryLabel;
        private RepositoryItemTextEdit repositoryItemTextEdit16;
        private BarEditItem barEditItemIndexSetupEntryDefault;
        private RepositoryItemTextEdit repositoryItemTextEdit17;
        private BarButtonItem barButtonItemDropDownDefaultSetup;
        private BarEditItem barEditItemSpinIndexSetupMinLength;
        private RepositoryItemSpinEdit repositoryItemSpinEdit9;
        private BarEditItem barEditItemIndexFieldFormat;
        private RepositoryItemTextEdit repositoryItemTextEdit18;
        private BarButtonItem barButtonItemDropDownMaskSetup;
        /// <summary>
        /// This button group holds the barcode orientation buttons. The orientations 0, 90, 180 and
        /// 270 are four separate BarButtonItems.
        /// </summary>
        private BarButtonGroup barButtonGroupIndexSetupBarcodeOrientation;
        private BarEditItem barEditItemCheckIndexSetupShowInDocTitle;
        private RepositoryItemCheckEdit repositoryItemCheckEdit4;
        /// <summary>
        /// A BarLinkContainerItem shows the links it contains in place of itself, expanding them
        /// inline within the group or menu that links to it.
        /// </summary>
        private BarLinkContainerItem barLinkContainerItemIndexSetupBarCodeType;
        /// <summary>
        /// The barcode type buttons for index fields. A second set with the DS suffix is declared
        /// further down; these are different BarItem objects, so pressing one leaves its
        /// counterpart unchanged.
        /// </summary>
        private BarButtonItem barButtonItemBarCodeAztec;
        private BarButtonItem barButtonItemBarCodeCodabar;
        private BarButtonItem barButtonItemBarCodeCode128;
        private BarButtonItem barButtonItemBarCode93;
        private BarButtonItem barButtonItemBarCodeDataMatrix;
        private BarButtonItem barButtonItemBarCodeEAN;
        private BarButtonItem barButtonItemBarCodeInterleaved25;
        private BarButtonItem barButtonItemBarCodeMaxiCode;
        private BarButtonItem barButtonItemBarCodePDF417;
        private BarButtonItem barButtonItemBarCodePostNet;
        private BarButtonItem barButtonItemBarCodeQR;
        private BarButtonItem barButtonItemBarCodeUPCA;
        private BarButtonItem barButtonItemBarCodeUPCE;
        private BarButtonItem barButtonItemIndexSetupBarcodeOrientation000;
        private BarButtonItem barButtonItemIndexSetupBarcodeOrientation90;
        private BarButtonItem barButtonItemIndexSetupBarcodeOrientation180;
        private BarButtonItem barButtonItemIndexSetupBarcodeOrientation270;
        /// <summary>
        /// A check-box editor on the barcode setup, holding a boolean EditValue by default.
        /// </summary>
        private BarEditItem barEditItemIndexSetupBarCodeChecksum;
        private RepositoryItemCheckEdit repositoryItemCheckEdit5;
        /// <summary>
        /// Barcode quality is chosen among Good, Normal and Poor buttons held in this button group.
        /// </summary>
        private BarButtonGroup barButtonGroupIndexSetupBarCodeQuality;
        private BarButtonItem barButtonItemIndexSetupBarCodeQualityGood;
        private BarButtonItem barButtonItemIndexSetupBarCodeQualityNormal;
        private BarButtonItem barButtonItemIndexSetupBarCodeQualityPoor;
        private BarEditItem barEditItemCheckIndexSetupRotateBasedonBarCode;
        private RepositoryItemCheckEdit repositoryItemCheckEdit6;
        private BarEditItem barEditItemSpinIndexSetupMinCharBarcode;
        private RepositoryItemSpinEdit repositoryItemSpinEdit10;
        private RepositoryItemSpinEdit repositoryItemSpinEdit11;
        private BarEditItem barEditItemIndexSetupEntryReadOnly;
        private RepositoryItemCheckEdit repositoryItemCheckEdit7;
        private BarEditItem barEditItemCheckIndexSetupBarCodeAsPatch;
        private RepositoryItemCheckEdit repositoryItemCheckEdit8;
        /// <summary>
        /// The page separation counter is a spin editor. Whole-number input and limits come from
        /// repositoryItemSpinEdit12's IsFloatValue, MinValue and MaxValue.
        /// </summary>
        private BarEditItem barEditItemSpinPageSeparationCounter;
        private RepositoryItemSpinEdit repositoryItemSpinEdit12;
        /// <summary>
        /// The feed-mode timeout exists both as the text-edit item
        /// barEditItemScanSettingsFeedModeFeedModeTimeOut and as this spin-edit item. They are
        /// separate items with separate EditValues.
        /// </summary>
        private BarEditItem barEditItemSpinScanSettingsFeedModeTimeOut;
        private RepositoryItemSpinEdit repositoryItemSpinEdit13;
        private BarEditItem barEditItemTrackBarVRSScanBrightness;
        private RepositoryItemTrackBar repositoryItemTrackBar14;
        private BarEditItem barEditItemTrackBarVRSScanContrast;
        private RepositoryItemTrackBar repositoryItemTrackBar15;
        private BarEditItem barEditItemTrackBarVRSScanGamma;
        private RepositoryItemTrackBar repositoryItemTrackBar16;
        /// <summary>
        /// The clarity group for VRS scan settings. Its brightness, contrast and gamma editors are
        /// distinct from the correction-tab editors of the same names.
        /// </summary>
        private RibbonPageGroup groupVrsScanSettings_Clarity;
        private BarEditItem barEditItemSpinEditVRSScanBrightness;
        private RepositoryItemSpinEdit repositoryItemSpinEdit14;
        private BarEditItem barEditItemSpinEditVRSScanContrast;
        private RepositoryItemSpinEdit repositoryItemSpinEdit15;
        private BarEditItem barEditItemSpinEditVRSScanGamma;
        private RepositoryItemSpinEdit repositoryItemSpinEdit16;
        private BarEditItem barEditItemCheckEditVRSScanAdvancedBrightness;
        private RepositoryItemCheckEdit repositoryItemCheckEdit9;
        private BarEditItem barEditItemCheckEditVRSScanAdvancedContrast;
        private RepositoryItemCheckEdit repositoryItemCheckEdit10;
        private BarEditItem barEditItemTrackBarVRSScanAdvancedContrast;
        private RepositoryItemTrackBar repositoryItemTrackBar17;
        private BarEditItem barEditItemTrackBarVRSScanThickness;
        private RepositoryItemTrackBar repositoryItemTrackBar18;
        private BarEditItem barEditItemTrackBarVRSScanDeSpeckle;
        private RepositoryItemTrackBar repositoryItemTrackBar19;
        private RibbonPageGroup groupVrsScanSettings_BWFilters;
        private RibbonPageGroup groupVrsScanSettings_AutoCorrections;
        /// <summary>
        /// Deskew here is paired with a PopupMenu and the DeskewEdges and DeskewContent buttons
        /// further down. A DropDown-style button can show that menu through DropDownControl.
        /// </summary>
        private BarButtonItem barButtonItemVRSScanDeskew;
        private PopupMenu menuVRSScanDeskew;
        private BarButtonItem barButtonItemVRSScanAutoCrop;
        private BarButtonItem barButtonItemVRSScanEdgeCleanup;
        private BarButtonItem barButtonItemVRSScanHolePunchRemoval;
        private BarButtonItem barButtonItemVRSColorScanSmoothing;
        private BarEditItem barEditItemTrackBarVRSColorScanSmoothingLevel;
        private RepositoryItemTrackBar repositoryItemTrackBar20;
        private RibbonPageGroup groupVrsScanColorSettings_Background;
        private BarEditItem barEditItemSpinEditVRSColorScanSmoothingLevel;
        private RepositoryItemSpinEdit repositoryItemSpinEdit17;
        /// <summary>
        /// Snap-to-white and background-to-white buttons exist for the colour scan settings and for
        /// the colour corrections, as four separate items.
        /// </summary>
        private BarButtonItem barButtonItemVRSColorScanSnaptoWhite;
        private BarButtonItem barButtonItemVRSScanReset;
        private RibbonPageGroup groupVrsScanSettings_Reset;
        private RibbonPageGroup groupScanSettings_Reset;
        private BarButtonItem barButtonItemVRSColorScanBackgroundtoWhite;
        private BarButtonItem barButtonItemVRSColorCorrectionsBackgroundtoWhite;
        /// <summary>
        /// The help tab has a themes group. The skin gallery item near the end of the declarations
        /// is the kind of item such a group can link to.
        /// </summary>
        private RibbonPageGroup groupHelp_Themes;
        private PopupMenu menuJobSetupDocumentSeparation;
        private BarButtonItem barButtonItemDocumentSeparationSetup;
        /// <summary>
        /// Button groups on the quick-access or home area gather edit, undo/redo and properties
        /// links into compact blocks. Each linked button still raises its own ItemClick.
        /// </summary>
        private BarButtonGroup barButtonGroupEdit;
        private BarButtonGroup barButtonGroupUndoRedo;
        private BarButtonGroup barButtonGroup5;
        private BarButtonGroup barButtonGroupProperties;
        /// <summary>
        /// A BarCheckItem flips Checked on each click and raises CheckedChanged. With a nonzero
        /// GroupIndex it acts as a radio button among items with the same index.
        /// </summary>
        private BarCheckItem barCheckItemIndexSetupMiniViewer;
        private BarCheckItem barCheckItemScanSettingsEnableBleedThroughDetection;
        /// <summary>
        /// A second profile combo box, separate from barEditItemCurrentScanProfile, with its own
        /// list in repositoryItemComboBoxCurrentVRSScanProfile.Items.
        /// </summary>
        private BarEditItem barEditItemCurrentVRSScanProfile;
        private RepositoryItemComboBox repositoryItemComboBoxCurrentVRSScanProfile;
        /// <summary>
        /// ImageCollection stores images addressed by index. Components that use it, such as a
        /// DockManager through its Images property, keep only the index, so reordering the
        /// collection changes which picture they show.
        /// </summary>
        private ImageCollection imagesDockManager;
        /// <summary>
        /// A dock panel whose container holds lookAndFeelControl1. As with the other panels, the
        /// content sits in its ControlContainer.
        /// </summary>
        private DockPanel dockPanelLookAndFeel;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer1;
        private LookAndFeelControl lookAndFeelControl1;
        private BarEditItem barEditItemIndexSetupBarCodeFormat;
        private RepositoryItemTextEdit repositoryItemTextEdit19;
        /// <summary>
        /// New and delete buttons for index fields. The field list itself is shown by the
        /// drag-and-drop list inside popupContainerControlIndexSetupFields.
        /// </summary>
        private BarButtonItem barButtonItemIndexSetupNewIndexField;
        private BarButtonItem barButtonItemIndexSetupDeleteIndexField;
        private BarEditItem barEditItemIndexSetupIndexLocatedOnPage;
        private RepositoryItemSpinEdit repositoryItemSpinEdit18;
        private BarButtonItem barButtonItemBarCode39;
        private BarSubItem barSubItemImprintingCounterSetup;
        /// <summary>
        /// PopupMenus for black-and-white and gray mode setup. The BW drop-out choices are
        /// BarCheckItems, while the gray ones declared later are BarButtonItems.
        /// </summary>
        private PopupMenu menuBWModeSetup;
        /// <summary>
        /// Red, green and blue drop-out for black and white are BarCheckItems. Making them
        /// exclusive relies on a shared GroupIndex or on handler code.
        /// </summary>
        private BarCheckItem barCheckItemRedColorDropOutForBW;
        private BarCheckItem barCheckItemGreenColorDropOutForBW;
        private BarCheckItem barCheckItemBlueColorDropOutForBW;
        private PopupMenu menuGrayModeSetup;
        private BarButtonItem barButtonItemColorDropOutOffForBW;
        /// <summary>
        /// Two static items show a warning over two lines. Both captions must be set for the full
        /// text to appear.
        /// </summary>
        private BarStaticItem barStaticItemLabelCompressionOffWarningLine1;
        private BarCheckItem barCheckItemBusinessColor;
        private BarCheckItem barCheckItemPhotographicColor;
        private RepositoryItemTrackBar repositoryItemTrackBar21;
        private RepositoryItemTrackBar repositoryItemTrackBar22;
        private PopupMenu menuColorModeSetup;
        private BarStaticItem barStaticItemLabelCompressionOffWarningLine2;
        private RepositoryItemSpinEdit repositoryItemSpinEdit19;
        /// <summary>
        /// Counter step and length use spin editors. Another combo box for counter length,
        /// repositoryItemComboBoxImprintingCounterLength, is also declared and is a different
        /// repository item.
        /// </summary>
        private BarEditItem barEditItemImprintingCounterStepNumber;
        private RepositoryItemSpinEdit repositoryItemSpinEdit20;
        private BarEditItem barEditItemImprintingCounterLength;
        private RepositoryItemSpinEdit repositoryItemSpinEdit21;
        private BarEditItem barEditItemSpinAnnotationVerticalOffset;
        private RepositoryItemSpinEdit repositoryItemSpinEdit23;
        private BarEditItem barEditItemSpinAnnotationLeftOffset;
        private RepositoryItemSpinEdit repositoryItemSpinEdit22;
        /// <summary>
        /// Gray and colour compression each have a combo box for the level and a spin editor for a
        /// custom value. The four BarEditItems hold independent EditValues.
        /// </summary>
        private BarEditItem barEditItemGrayCompressionLevel;
        private RepositoryItemComboBox repositoryItemComboBox1;
        private BarEditItem barEditItemColorCompressionLevel;
        private RepositoryItemComboBox repositoryItemComboBox2;
        private BarEditItem barEditItemGrayCustomCompression;
        private RepositoryItemSpinEdit repositoryItemSpinEdit24;
        private BarEditItem barEditItemColorCustomCompression;
        private RepositoryItemSpinEdit repositoryItemSpinEdit25;
        /// <summary>
        /// A PopupControlContainer is a panel that is shown as a drop-down for a bar item or the
        /// application menu and stays hidden otherwise. It takes its look from the bar manager or
        /// ribbon it is assigned to.
        /// </summary>
        private PopupControlContainer undoPopupControlContainer;
        /// <summary>
        /// UndoRedoMenu resolves through the using alias to Galtarix.Eclipse.Tools.UndoRedoMenu, so
        /// a type of the same name in the other imported namespaces is never picked up here.
        /// </summary>
        private UndoRedoMenu undoMenu;
        private PopupControlContainer redoPopupControlContainer;
        private UndoRedoMenu redoMenu;
        private BarButtonItem barButtonItemRescanInsert;
        /// <summary>
        /// A BarSubItem holding the imprinter rescan choices Automatic, On and Off. Each of the
        /// three is its own BarButtonItem.
        /// </summary>
        private BarSubItem barSubItemImprinterSettingsRescan;
        private BarButtonItem barButtonItemImprinterRescanAutomatic;
        private BarButtonItem barButtonItemImprinterRescanOn;
        private BarButtonItem barButtonItemImprinterRescanOff;
        /// <summary>
        /// A ToolTipController governs tooltips only for controls and bar items set to use it. Its
        /// delays and appearance apply to those, not to the whole form.
        /// </summary>
        private ToolTipController toolTipControllerMain;
        /// <summary>
        /// Settings buttons head the scan settings, VRS scan settings and VRS colour settings
        /// groups. The group ID arrays at the top of the class begin with matching Settings
        /// entries.
        /// </summary>
        private BarButtonItem barButtonItemScanSettings;
        private BarButtonItem barButtonItemVRSScanSettings;
        private BarButtonItem barButtonItemVRSScanColorSettings;
        private RibbonPageGroup groupScanSettings_Settings;
        private BarButtonItem barButtonItemVRSCorrectionsSettings;
        private RibbonPageGroup groupVrsCorrections_Corrections;
        private BarButtonItem barButtonItemVRSCorrectionsColorSettings;
        private BarStaticItem barStaticItemVRSCorrectionsAdvancedClarity;
        private BarStaticItem barStaticItemVRSCorrectionsDeSpeckle;
        private BarStaticItem barStaticItemVRSCorrectionsThick;
        private BarStaticItem barStaticItemVRSColorScanSmoothingHigh;
        /// <summary>
        /// A dock panel that hosts keyFromImageViewer inside controlContainer2.
        /// </summary>
        private DockPanel dockPanelKeyFromImage;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        private KeyFromImageUI keyFromImageViewer;
        /// <summary>
        /// Flatbed and ADF rescan buttons, separate items from the scan settings Flatbed and ADF
        /// buttons.
        /// </summary>
        private BarButtonItem barButtonItemRescanSettingsFlatbed;
        private BarButtonItem barButtonItemRescanSettingsADF;
        private BarEditItem barEditItemScanningDocument;
        private RepositoryItemTextEdit repositoryItemTextEdit20;
        /// <summary>
        /// Merge with previous and merge with next are two separate buttons, in addition to
        /// barButtonItemDocumentEditingMergeDocuments.
        /// </summary>
        private BarButtonItem barButtonItemDocumentEditingMergeWithPreviousDocument;
        private BarButtonItem barButtonItemDocumentEditingMergeWithNextDocument;
        private BarButtonItem barButtonItemScanSettingsContinuousPaper;
        private BarStaticItem barStaticItemScanSettingsDPI;
        /// <summary>
        /// A PopupMenu for the application menu's New entry. It is not the same object as the
        /// BarSubItem barSubItemApplicationMenuNew.
        /// </summary>
        private PopupMenu menuApplicationMenuNew;
        /// <summary>
        /// A popup container for recent jobs, built from a label, a panel and a scrollable list of
        /// controls. An ImageCollection of pushpin images is declared next to it.
        /// </summary>
        private PopupControlContainer mruJobsPopupControlContainer;
        private LabelControl mruJobsLabel;
        private PanelControl mruJobsPanel;
        private ImageCollection imagesPushpin;
        private BarButtonItem barButtonItemApplicationMenuNew;
        private RepositoryItemZoomTrackBar repositoryItemZoomTrackBar1;
        /// <summary>
        /// XtraScrollableControl scrolls its child controls when they overflow. With AutoScroll on,
        /// scroll bars appear only when the children extend past the visible area.
        /// </summary>
        private XtraScrollableControl mruJobsList;
        /// <summary>
        /// A popup container holding the Options and Exit SimpleButtons. Each button raises its own
        /// Click, independently of the application menu's item links.
        /// </summary>
        private PopupControlContainer popupControlContainerApplicationMenuFooter;
        private SimpleButton buttonApplicationMenuOptions;
        private SimpleButton buttonApplicationMenuExit;
        /// <summary>
        /// The blank-sheet separation menu. Blank-sheet settings also appear as a BarSubItem and as
        /// a BarButtonItem, so three separate objects carry similar names.
        /// </summary>
        private PopupMenu menuDocumentSeparationBlankSheet;
        private RibbonPageGroup groupVrsScanColorSettings_Reset;
        private RibbonPageGroup groupVrsColorCorrections_Reset;
        /// <summary>
        /// A BarEditItem backed by a PopupContainerEdit. That editor opens the
        /// PopupContainerControl named in its PopupControl property; the value shown after closing
        /// is not taken from the popup automatically, so QueryResultValue or code must supply it.
        /// </summary>
        private BarEditItem barEditItemIndexSetupFields;
        private RepositoryItemPopupContainerEdit repositoryItemPopupContainerEditIndexSetupFields;
        private PopupContainerControl popupContainerControlIndexSetupFields;
        private DragDropList dragDropListIndexSetupFields;
        /// <summary>
        /// Two static lines for a barcode separation warning, laid out like the compression warning
        /// lines.
        /// </summary>
        private BarStaticItem barStaticItemBarCodeSeparationOnWarningLine1;
        private BarStaticItem barStaticItemBarCodeSeparationOnWarningLine2;
        /// <summary>
        /// Submenus that group default-value choices for index fields by kind, such as dates,
        /// times, counts and barcodes. Each is an independent BarSubItem.
        /// </summary>
        private BarSubItem barSubItemIndexSetupDefaultDates;
        private BarSubItem barSubItemIndexSetupDefaultSetup;
        private BarSubItem barSubItemIndexSetupDefaultImprintedValues;
        private BarSubItem barSubItemIndexSetupDefaultDocumentNumbers;
        private BarSubItem barSubItemIndexSetupDefaultPageCounts;
        private BarSubItem barSubItemIndexSetupDefaultTimes;
        private BarSubItem barSubItemIndexSetupDefaultBarCodes;
        /// <summary>
        /// An AutoHideContainer holds dock panels that are auto-hidden, showing them as tabs along
        /// one edge of the form until hovered or clicked.
        /// </summary>
        private AutoHideContainer hideContainerRight;
        private BarButtonItem barButtonItemDeleteJobTemplate;
        private BarStaticItem barStaticItemImageZoomScale;
        /// <summary>
        /// A sticky-value button for index setup. Whether it looks pressed depends on its
        /// ButtonStyle and Down state.
        /// </summary>
        private BarButtonItem barButtonItemIndexSetupStickyValue;
        /// <summary>
        /// A BarCheckItem for deleting the patch-code separator, whose checked state is read from
        /// Checked.
        /// </summary>
        private BarCheckItem barCheckItemDocumentSeparationDeletePatchCodeSeparator;
        private BarButtonItem barButtonItemTest;
        private PopupMenu menuDocumentSeparationPatchCode;
        private BarStaticItem barStaticItemDummyIndexFields;
        /// <summary>
        /// A submenu for the barcode types used in document separation, with the DS-suffixed
        /// buttons below.
        /// </summary>
        private BarSubItem barSubItemDocumentSeperationBarcodeType;
        private BarButtonItem barButtonItemVRSScanDeskewEdges;
        private BarButtonItem barButtonItemVRSScanDeskewContent;
        private BarButtonItem barButtonItemBarCodeAztecDS;
        private BarButtonItem barButtonItemBarCodeCodabarDS;
        private BarButtonItem barButtonItemBarCode39DS;
        private BarButtonItem barButtonItemBarCodeCode128DS;
        private BarButtonItem barButtonItemBarCode93DS;
        private BarButtonItem barButtonItemBarCodeDataMatrixDS;
        private BarButtonItem barButtonItemBarCodeEANDS;
        private BarButtonItem barButtonItemBarCodeInterleaved25DS;
        private BarButtonItem barButtonItemBarCodeMaxiCodeDS;
        private BarButtonItem barButtonItemBarCodePDF417DS;
        private BarButtonItem barButtonItemBarCodePostNetDS;
        private BarButtonItem barButtonItemBarCodeQRDS;
        private BarButtonItem barButtonItemBarCodeUPCADS;
        private BarButtonItem barButtonItemBarCodeUPCEDS;
        /// <summary>
        /// The next batch name is a text editor item, so the name comes back as a string through
        /// EditValue.
        /// </summary>
        private BarEditItem barEditItemNextBatchName;
        private RepositoryItemTextEdit repositoryItemTextEdit21;
        private BarStaticItem barStaticItemDummyDestination;
        private BarButtonItem barButtonItemScanSettingsMultifeedActionOff;
        /// <summary>
        /// Gray drop-out choices are BarButtonItems, not BarCheckItems, despite the barCheckItem
        /// prefix on three of them. Their state lives in Down with ButtonStyle Check, not in a
        /// Checked property.
        /// </summary>
        private BarButtonItem barButtonItemColorDropOutOffForGray;
        private BarButtonItem barCheckItemRedColorDropOutForGray;
        private BarButtonItem barCheckItemGreenColorDropOutForGray;
        private BarButtonItem barCheckItemBlueColorDropOutForGray;
        private BarStaticItem barStaticItemDummyRelease;
        /// <summary>
        /// Front and back side rotations each have a BarSubItem with four buttons for 0, 90, 180
        /// and 270 degrees, giving eight separate rotation items.
        /// </summary>
        private BarSubItem barSubItemScanSettingsFrontSideRotation;
        private BarButtonItem barButtonItemScanSettingsFrontSideRotate000;
        private BarSubItem barSubItemScanSettingsBackSideRotation;
        private BarButtonItem barButtonItemScanSettingsFrontSideRotate090;
        private BarButtonItem barButtonItemScanSettingsFrontSideRotate180;
        private BarButtonItem barButtonItemScanSettingsFrontSideRotate270;
        private BarButtonItem barButtonItemScanSettingsBackSideRotate000;
        private BarButtonItem barButtonItemScanSettingsBackSideRotate090;
        private BarButtonItem barButtonItemScanSettingsBackSideRotate180;
        private BarButtonItem barButtonItemScanSettingsBackSideRotate270;
        private BarStaticItem barStaticItemDummyScanner;
        /// <summary>
        /// Register and license buttons. barButtonItemRegisterNow and barButtonItemRegister are two
        /// distinct items.
        /// </summary>
        private BarButtonItem barButtonItemRegisterNow;
        private BarSubItem barSubItemScanSettingsTextOrientationFront;
        private BarButtonItem barButtonItemIndexSetupTypeSetup;
        private BarStaticItem barStaticItemScanSettingsDummyOrientation;
        private RibbonPage tabBarCodes;
        private RibbonPageGroup groupBarCodes_DefineBarCodes;
        /// <summary>
        /// The index setup type combo box, whose choices are held in repositoryItemComboBox3.Items.
        /// </summary>
        private BarEditItem barEditItemIndexSetupType;
        private RepositoryItemComboBox repositoryItemComboBox3;
        private RibbonPageGroup groupBarCodes_BarCodes;
        private BarStaticItem barStaticItemDummyIndexField;
        private RibbonPageGroup groupBarCodes_Separation;
        private RibbonPageGroup groupBarCodes_LinkIndexSetup;
        /// <summary>
        /// RepositoryItemPictureEdit draws an image as the editor's value. A BarEditItem using it
        /// shows the picture set in EditValue.
        /// </summary>
        private RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private BarButtonItem barButtonItemDocumentSeparationBarCodes;
        /// <summary>
        /// Two PopupMenus for barcodes, one for separation and one for indexing. They can link to
        /// different subsets of the barcode type buttons.
        /// </summary>
        private PopupMenu menuDocumentSeparationBarCodes;
        private PopupMenu menuIndexingBarCodes;
        private RepositoryItemPictureEdit repositoryItemPictureEdit2;
        private BarButtonItem barButtonItemDocumentSeparationBlankSheet;
        private BarButtonItem barButtonItemDocumentSeparationPatchCodes;
        private BarButtonItem barButtonItemDocumentSeparationBarCodesTemp;
        private RepositoryItemMemoEdit repositoryItemMemoEdit2;
        private BarStaticItem barStaticItemBarCodesTutorial1;
        private BarStaticItem barStaticItemBarCodesTutorial2;
        private BarStaticItem barStaticItemBarCodesTutorial3;
        /// <summary>
        /// Although named barStaticItem, this is a BarButtonItem, so it can be clicked and styled
        /// like a button, unlike the three BarStaticItem tutorial lines above it.
        /// </summary>
        private BarButtonItem barStaticItemBarCodesTutorial;
        /// <summary>
        /// A check-box BarEditItem whose required state is read from EditValue, not from a Checked
        /// property.
        /// </summary>
        private BarEditItem barCheckEditIndexFieldRequired;
        private RepositoryItemCheckEdit repositoryItemCheckEdit11;
        private BarSubItem barSubItemDocumentSeparationBlankSheetSettings;
        private BarSubItem barSubItemIndexFieldFormatSetup;
        private BarSubItem barSubItemIndexSetupValidationDates;
        private BarSubItem barSubItemIndexSetupValidationTime;
        private BarSubItem barSubItemIndexSetupBarCodeFormat;
        private BarSubItem barSubItemIndexSetupBarCodeFormatDates;
        private BarSubItem barSubItemIndexSetupBarCodeFormatTime;
        /// <summary>
        /// Multifeed detection is a BarCheckItem here, while
        /// barButtonItemScanSettingsMultifeedDetect is a separate BarButtonItem.
        /// </summary>
        private BarCheckItem barCheckItemMultifeedDetect;
        /// <summary>
        /// The multifeed sensitivity track bar. It holds an integer EditValue within
        /// repositoryItemTrackBar11's range.
        /// </summary>
        private BarEditItem barEditItemMultifeedSensitivity;
        private RepositoryItemTrackBar repositoryItemTrackBar11;
        private BarStaticItem barStaticItemMultifeedSensitivity;
        private BarEditItem barEditItemIndexSetupBarCodeValueX;
        private RepositoryItemTextEdit repositoryItemTextEdit22;
        private BarSubItem barSubItemIndexSetupDefaultBarCodeTypes;
        private BarEditItem barEditItemIndexSetupBarCodeTypeX;
        private RepositoryItemTextEdit repositoryItemTextEdit23;
        private BarStaticItem barStaticItemMultifeedSensitivityLabel;
        private BarStaticItem barStaticItemDummyBarCodesDocSeparation;
        private BarStaticItem barStaticItemDummyBarCodesIndex;
        private BarStaticItem barStaticItemDummyBarCodesFilters;
        private BarStaticItem barStaticItemDummyIndexFieldsDefine;
        private BarStaticItem barStaticItemDummyDocument;
        private BarStaticItem barStaticItemDummyImprinting;
        private BarStaticItem barStaticItemDummyVRSClarity;
        private BarStaticItem barStaticItemDummyVRSBWFilters;
        private BarStaticItem barStaticItemDummyVRSBackground;
        private BarStaticItem barStaticItemDummyClarity;
        private BarStaticItem barStaticItemDummyBWFilters;
        private BarStaticItem barStaticItemDummyColorDetection;
        private BarStaticItem barStaticItemDummyBackground;
        private BarButtonItem barButtonItemScannerDriverSetup;
        private BarButtonItem barButtonItemActivate;
        private BarButtonItem barButtonItemDeactivate;
        private BarButtonItem barButtonItemRegister;
        private BarSubItem barSubItemIndexSetupBarCodeType;
        /// <summary>
        /// The license group on the help tab, where the activation and registration buttons can be
        /// linked.
        /// </summary>
        private RibbonPageGroup groupHelp_License;
        private BarSubItem barSubItemIndexSetupDefaultOdbc;
        /// <summary>
        /// A static item that holds an empty or placeholder caption, usable to fill space in a
        /// group layout.
        /// </summary>
        private BarStaticItem barStaticNullText;
        private RepositoryItemPopupContainerEdit repositoryItemPopupContainerEdit1;
        private BarButtonItem barButtonItemAdvancedClarity;
        /// <summary>
        /// Analyze-colour and ignore-pictures check items appear twice, once for corrections and
        /// once with a ScanSetting suffix. Each pair belongs to its own PopupMenu.
        /// </summary>
        private BarCheckItem barCheckItemAnalyzeColor;
        private BarCheckItem barCheckItemIgnorePictures;
        private PopupMenu menuVRSCorrectionAdvancedClarity;
        private PopupMenu menuVRSScanSettingsAdvancedClarity;
        private BarCheckItem barCheckItemAnalyzeColor_ScanSetting;
        private BarCheckItem barCheckItemIgnorePictures_ScanSettings;
        private BarButtonItem barButtonItemAdvancedClarity_ScanSettings;
        /// <summary>
        /// A check-box BarEditItem for deleting the first page, which yields a boolean EditValue by
        /// default.
        /// </summary>
        private BarEditItem barEditItemDeleteFirstPage;
        private RepositoryItemCheckEdit repositoryItemCheckEdit12;
        private BarButtonGroup barButtonGroupPaperOrientationForLongPaper;
        /// <summary>
        /// A check-box item for separating when the barcode value changes. Its state is read from
        /// EditValue.
        /// </summary>
        private BarEditItem barEditItemDocSeparationBarcodeWhenValueChanges;
        private RepositoryItemCheckEdit repositoryItemCheckEdit13;
        /// <summary>
        /// The OCR group on the job setup tab. Language selection uses a CheckedListBoxControl
        /// inside a popup container.
        /// </summary>
        private RibbonPageGroup groupJobSetup_OCR;
        private PopupMenu menuOCRLanguages;
        private BarButtonItem barButtonItemKeepZones;
        private BarButtonItem barButtonItemViewModeDrawZone;
        private BarButtonItem barButtonItemKFIRemoveZone;
        private BarButtonItem barButtonItemZonalOCRSetup;
        private PopupControlContainer popupControlContainerOCLanguages;
        /// <summary>
        /// CheckedListBoxControl keeps a check state per item. The chosen languages are read from
        /// its CheckedItems or from each item's CheckState.
        /// </summary>
        private CheckedListBoxControl checkedListBoxOCRLanguages;
        /// <summary>
        /// A popup container hosting a grid for choice default items.
        /// </summary>
        private PopupControlContainer popupControlContainerChoiceDefaultItems;
        /// <summary>
        /// A GridControl displays data through its main view, here a GridView. Its columns show
        /// data fields named by FieldName, so a FieldName that matches no property leaves that
        /// column empty.
        /// </summary>
        private GridControl gridControl1;
        private GridView gridView1;
        /// <summary>
        /// Value and description columns of the choice grid. Editing them changes the bound data
        /// only if that data source allows updates.
        /// </summary>
        private GridColumn gridColumnValue;
        private GridColumn gridColumnDescription;
        private BarButtonItem barButtonItemChoiceDefaultItems;
        private RibbonPageGroup groupJobSetup_Profile;
        /// <summary>
        /// The default profile combo box, using repositoryItemComboBox4. Another combo box
        /// repository item, repoItemProfileList, is declared later.
        /// </summary>
        private BarEditItem barEditItemDefaultProfile;
        private RepositoryItemComboBox repositoryItemComboBox4;
        private BarStaticItem barStaticItem1;
        /// <summary>
        /// Publish commands for jobs, job templates and scan profiles are separate buttons that can
        /// be gathered under barSubItemPublish.
        /// </summary>
        private BarButtonItem barButtonItemPublishJob;
        private BarButtonItem barButtonItemPublishJobAsTemplate;
        /// <summary>
        /// Export-related check editors: delete batch after export, create new batch after export
        /// and background export. Each value is read separately from its EditValue.
        /// </summary>
        private BarEditItem barEditItemDeleteBatchAfterExport;
        private RepositoryItemCheckEdit repositoryItemCheckEdit15;
        private RepositoryItemCheckEdit repositoryItemCheckEdit14;
        private BarEditItem barEditItemCreateNewBatchAfterExport;
        private RepositoryItemCheckEdit repositoryItemCheckEdit16;
        private BarEditItem barEditItemBackgroundExport;
        private RepositoryItemCheckEdit repositoryItemCheckEdit17;
        /// <summary>
        /// An auto-resolve group whose submenu holds check items for out of paper, paper jam,
        /// multifeed and cover open. Each condition is toggled on its own.
        /// </summary>
        private RibbonPageGroup groupScanSettings_AutoResolve;
        private BarSubItem barSubItemPublish;
        private BarSubItem barSubItemAutoResolve;
        private BarCheckItem barCheckItemOutofpaper;
        private BarCheckItem barCheckItemPaperjam;
        private BarCheckItem barCheckItemMultifeed;
        private RepositoryItemCheckEdit repositoryItemCheckEdit18;
        private BarCheckItem barCheckItemCorverOpen;
        /// <summary>
        /// A document group on the home tab, holding next, close, suspend and auto-export buttons.
        /// </summary>
        private RibbonPageGroup groupHome_Document;
        private BarButtonItem barButtonItemNext;
        private BarButtonItem barButtonItemClose;
        private BarButtonItem barButtonItemSuspend;
        private BarButtonItem barButtonItemAutoExport;
        /// <summary>
        /// Template and lasso mode buttons. Their pressed state follows ButtonStyle Check and Down.
        /// </summary>
        private BarButtonItem barButtonItemTemplateMode;
        private BarButtonItem barButtonItemLassoMode;
        private BarButtonItem barButtonItemPublishScanProfiles;
        private BarStaticItem barStaticItemDefaultProfile;
        /// <summary>
        /// A combo box repository item for a profile list, separate from repositoryItemComboBox4
        /// used for the default profile.
        /// </summary>
        private RepositoryItemComboBox repoItemProfileList;
        private ImageCollection imageCollection1;
        /// <summary>
        /// PDF options are a combo box item with a separate setup button beside it.
        /// </summary>
        private BarEditItem barEditItemPDFOptions;
        private RepositoryItemComboBox repositoryItemComboBoxPDFOptions;
        private BarButtonItem barButtonItemPDFOptionsSetup;
        /// <summary>
        /// A FlowLayoutPanel places its children one after another in its flow direction and wraps
        /// them when WrapContents is true.
        /// </summary>
        private FlowLayoutPanel flowLayoutPanelAppMenuBottom;
        /// <summary>
        /// New, edit and delete buttons for validation scripts, held in the validation script
        /// group.
        /// </summary>
        private BarButtonItem barButtonItemNewValidationScript;
        private BarButtonItem barButtonItemEditValidationScript;
        private BarButtonItem barButtonItemDeleteValidationScript;
        private RibbonPageGroup groupValidationScript;
        /// <summary>
        /// Deskew, edge fill and halftone for corrections each have items separate from the
        /// similarly named scan-settings items.
        /// </summary>
        private BarButtonItem barButtonItemVRSCorrectionsDeskewEdges;
        private PopupMenu menuVRSCorrectionsDeskew;
        private BarButtonItem barButtonItemVRSCorrectionsDeskewContent;
        private BarButtonItem barButtonItemVRSCorrectionsDeskew;
        private BarButtonItem barButtonItemVRSCorrectionsEdgeFill;
        private PopupMenu menuVRSCorrectionsHalftone;
        /// <summary>
        /// The halftone density track bar and spin editor are separate BarEditItems, like the other
        /// slider and spin pairs.
        /// </summary>
        private BarEditItem barEditItemTrackBarVRSCorrectionsHalftoneDensity;
        private RepositoryItemTrackBar repositoryItemTrackBar23;
        private BarEditItem barEditItemSpinEditVRSCorrectionsHalftoneDensity;
        private RepositoryItemSpinEdit repositoryItemSpinEdit7;
        private BarButtonItem barButtonItemVRSCorrectionsHalftone;
        private BarStaticItem barStaticItem2;
        /// <summary>
        /// A halftone PopupMenu for the scan settings, separate from menuVRSCorrectionsHalftone
        /// used for corrections.
        /// </summary>
        private PopupMenu menuVRSScanHalftone;
        private BarStaticItem barStaticItem3;
        private BarEditItem barEditItemTrackBarVRSScanHalftoneDensity;
        private RepositoryItemTrackBar repositoryItemTrackBar24;
        private BarEditItem barEditItemSpinEditVRSScanHalftoneDensity;
        private RepositoryItemSpinEdit repositoryItemSpinEdit26;
        private BarButtonItem barButtonItemVRSScanHalftone;
        /// <summary>
        /// The skin gallery lists the available skins inside the ribbon. Choosing one applies it to
        /// UserLookAndFeel.Default, the same default that the DefaultLookAndFeel component
        /// controls.
        /// </summary>
        private SkinRibbonGalleryBarItem skinRibbonGalleryBarItemMain;
        /// <summary>
        /// A zonal OCR group on the home tab, with its own setup button separate from
        /// barButtonItemZonalOCRSetup.
        /// </summary>
        private RibbonPageGroup groupHomeZonalOCR;
        private BarButtonItem barButtonItemHomeZonalOCRSetup;
        private ClipboardChangeNotifier clipChange;

        #endregion Designer variables
    }
}
