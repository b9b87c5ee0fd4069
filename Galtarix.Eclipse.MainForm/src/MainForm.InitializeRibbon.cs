/*
 * Sets up the main form's ribbon at startup. It hides the scan profile toolbar for one role,
 * stamps each ribbon tab, group and item with its enum ID in Tag, and arranges check buttons into
 * radio-style groups. It also creates and initializes the managers and wires ribbon and manager
 * events to the form's handlers. Initialize_EventHandler reads the Tag IDs written by
 * Initialize_RibbonItemsID and subscribes to the manager instances that InitialzieAllManagers
 * assigns, so both must run before it. ShownEditorRibbonItemID is the state shared by the
 * shown/hidden editor handlers and IsRibbonItemShownEditor. Supertips are loaded from a resource
 * table keyed by enum name, and the current ones can be serialized back out as a snapshot.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Galtarix.Eclipse.BatchThumbnailViewer;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.MainForm.Properties;
using Galtarix.Eclipse.Tools;
using Galtarix.VRS.UI.Common;
using Galtarix.VRS.UI.Common.Tools;
using System.Text;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;

namespace Galtarix.Eclipse.MainForm
{
    public partial class MainForm
    {
        /// <summary>
        /// Does two separate setup steps: it hides the scan profile toolbar for the CaptureIndex
        /// role, and it restyles the status bar link of the view-mode draw-zone button.
        /// </summary>
        private void Initialize_AddAllItemsToScanProfileBar()
        {
            // hide the Scan Profile DevExpress bar if Capture QA or Indexing role
            if (AppSettingsManager.GetInstance().RoleType == RoleType.CaptureIndex)
            {
                // The toolbar is only ever hidden here; for every other role it keeps whatever
                // visibility it already had.
                expressScanProfileToolbar.Visible = false;
            }

            // change this button as radio button
            foreach (BarItemLink barItemLink in ribbonStatusBar.ItemLinks)
            {
                // Links are matched by item Name rather than by reference, and the loop breaks at
                // the first match, so only one link of that item is restyled.
                if (barItemLink.Item.Name.Equals(this.barButtonItemViewModeDrawZone.Name))
                {
                    // currently, we have only one radio button in the status bar, so we use this way to initialize the radio button group
                    barItemLink.UserDefine = BarLinkUserDefines.Caption | BarLinkUserDefines.PaintStyle;
                    // The UserDefine flags set just above are what let UserPaintStyle and
                    // UserCaption override the item's own settings for this link. With
                    // CaptionInMenu and an empty caption, the link shows its image and no text on
                    // the bar.
                    barItemLink.UserPaintStyle = BarItemPaintStyle.CaptionInMenu;
                    barItemLink.UserCaption = String.Empty;
                    // Alignment is set on the item, not on the link, so it applies to every link
                    // of this item and moves it to the right end of the bar.
                    barItemLink.Item.Alignment = BarItemLinkAlignment.Right;
                    break;
                }
            }
        }

        /// <summary>
        /// Set the index for all Bar items
        /// </summary>
        private void Initialize_RibbonItemsID()
        {
            //Load/Initialize Ribbon tabs
            foreach (EclipseRibbonTabID ribbonTabID in Enum.GetValues(typeof(EclipseRibbonTabID)))
            {
                // The null check skips tab IDs that GetRibbonTab maps to no page. A tagged page
                // lets later code read its ID back from Tag instead of comparing controls.
                RibbonPage ribbonPage = GetRibbonTab(ribbonTabID);

                if (ribbonPage != null)
                {
                    ribbonPage.Tag = ribbonTabID;
                }
            }

            //Load/Initialize Ribbon Groups
            foreach (EclipseRibbonTabGroupID ribbonTabGroupID in Enum.GetValues(typeof(EclipseRibbonTabGroupID)))
            {
                // Same pattern as for tabs: group IDs with no matching group are skipped, and each
                // found group carries its ID in Tag.
                RibbonPageGroup ribbonPageGroup = GetRibbonTabGroup(ribbonTabGroupID);

                if (ribbonPageGroup != null)
                {
                    ribbonPageGroup.Tag = ribbonTabGroupID;
                }
            }

            //Load/Initialize bar items
            foreach (EclipseRibbonItemID barItemID in Enum.GetValues(typeof(EclipseRibbonItemID)))
            {
                // The Tag written below is what barEditItem_ShownEditor and
                // barEditItem_HiddenEditor cast back, and what Initialize_EventHandler compares
                // when choosing which edit items to subscribe. Without this step no edit item
                // would pass that check.
                BarItem barItem = GetRibbonItem(barItemID);

                if (barItem != null)
                {
                    // If two IDs return the same item, its Tag ends as whichever ID is visited
                    // last. Enum.GetValues returns values in sorted order, so that is the later
                    // ID, and only that ID passes the Tag check in Initialize_EventHandler.
                    barItem.Tag = barItemID;
                    // The ID is copied onto the repository item as well, so code that holds only
                    // the Edit can read the same ID as its bar item.
                    if (barItem is BarEditItem && ((barItem as BarEditItem).Edit != null))
                    {
                        (barItem as BarEditItem).Edit.Tag = barItem.Tag;
                    }
                }
            }
        }

        /// <summary>
        /// Items that share a nonzero GroupIndex act as one radio set: pressing one releases the
        /// others. AllowAllUp false means the set can never be left with no member down. Every
        /// button not listed in a case falls to the default branch and is reset to group 0, so this
        /// overrides any group set elsewhere for those buttons.
        /// </summary>
        public void Initialize_RibbonItemsGroupIndex()
        {
            // Enum.GetValues lists an aliased value once per name, so an item can come through
            // more than once. The assignments are the same each time, so the repeats change
            // nothing.
            foreach (var itemId in Enum.GetValues(typeof(EclipseRibbonItemID)))
            {
                var barItem = GetRibbonItem((EclipseRibbonItemID)itemId);
                // Edit items and other non-button items fail this test and keep their existing
                // group settings.
                if (barItem is BarBaseButtonItem)
                {
                    var baseButtonItem = (BarBaseButtonItem)barItem;
                    switch ((EclipseRibbonItemID)itemId)
                    {
                        // Index toolbar, buttons only (skip edits, they need to always appear on screen).
                        case EclipseRibbonItemID.DocumentIndexFormat_AddDocument:
                        case EclipseRibbonItemID.DocumentIndexFormat_DeleteDocuments:
                        case EclipseRibbonItemID.DocumentIndexFormat_EditDocument:
                        case EclipseRibbonItemID.DocumentIndexFormat_ExpandAll:
                            // A group number only has to differ from the other groups' numbers.
                            // The numbers are not consecutive, and nothing in this method depends
                            // on their size or order.
                            baseButtonItem.GroupIndex = 1001;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.ViewsHome_BarCheckItemImage:
                        case EclipseRibbonItemID.ViewsHome_BarCheckItemText:
                            baseButtonItem.GroupIndex = 1002;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.BarCheckItemView_DefaultMode:
                        case EclipseRibbonItemID.BarCheckItemView_DraftMode:
                            baseButtonItem.GroupIndex = 1003;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.BarCheckItemKeyFromView_AllFields:
                        case EclipseRibbonItemID.BarCheckItemKeyFromView_OnlyDocuments:
                        case EclipseRibbonItemID.BarCheckItemKeyFromView_OnlyPages:
                            baseButtonItem.GroupIndex = 1004;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.FieldColumnLayout_FitAllColumns:
                        case EclipseRibbonItemID.FieldColumnLayout_FitPreferredColumns:
                        case EclipseRibbonItemID.FieldColumnLayout_FullColumns:
                        case EclipseRibbonItemID.FieldColumnLayout_ReducedColumns:
                            baseButtonItem.GroupIndex = 1005;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.BarCheckItemThumbnailView_ViewAll:
                        case EclipseRibbonItemID.BarCheckItemThumbnailView_ViewBatchClasses:
                        case EclipseRibbonItemID.BarCheckItemThumbnailView_ViewDocuments:
                        case EclipseRibbonItemID.BarCheckItemThumbnailView_ViewPages:
                            baseButtonItem.GroupIndex = 1006;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.Home_BarCheckItemReleaseStatusBarAll:
                        case EclipseRibbonItemID.Home_BarCheckItemReleaseStatusBarNext:
                            baseButtonItem.GroupIndex = 1007;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.Home_BarCheckItemOrganizationLine:
                        case EclipseRibbonItemID.Home_BarCheckItemOrganizationTree:
                            baseButtonItem.GroupIndex = 1008;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.Home_BarCheckItemScanModeAppend:
                        case EclipseRibbonItemID.Home_BarCheckItemScanModeInsert:
                            baseButtonItem.GroupIndex = 1009;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.BarCheckItemImage_RotateAsDefault:
                        case EclipseRibbonItemID.BarCheckItemImage_RotateHalfPage:
                        case EclipseRibbonItemID.BarCheckItemImage_RotateVisibleOnly:
                            baseButtonItem.GroupIndex = 1010;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.Views_BarCheckItemLayoutHorizontal:
                        case EclipseRibbonItemID.Views_BarCheckItemLayoutVertical:
                            baseButtonItem.GroupIndex = 1012;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.Views_BarCheckItemShowAnnotations:
                        case EclipseRibbonItemID.Views_BarCheckItemHideAnnotations:
                            baseButtonItem.GroupIndex = 1013;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.Format_BarCheckItemBold:
                        case EclipseRibbonItemID.Format_BarCheckItemItalic:
                        case EclipseRibbonItemID.Format_BarCheckItemStrikeThrough:
                        case EclipseRibbonItemID.Format_BarCheckItemUnderline:
                            // Group 0 means no group, so bold, italic, strikethrough and underline
                            // each toggle on their own. For example, bold and italic can both be
                            // down at the same time.
                            baseButtonItem.GroupIndex = 0;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.Zoom_BarCheckItemFitBest:
                        case EclipseRibbonItemID.Zoom_BarCheckItemFitWidth:
                        case EclipseRibbonItemID.Zoom_BarCheckItemFitHeight:
                        case EclipseRibbonItemID.Zoom_BarCheckItemActualSize:
                        case EclipseRibbonItemID.Zoom_BarCheckItemCustom:
                            baseButtonItem.GroupIndex = 1015;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.ThumbnailSize_BarCheckItemSmall:
                        case EclipseRibbonItemID.ThumbnailSize_BarCheckItemMedium:
                        case EclipseRibbonItemID.ThumbnailSize_BarCheckItemLarge:
                        case EclipseRibbonItemID.ThumbnailSize_BarCheckItemExtraLarge:
                            baseButtonItem.GroupIndex = 1016;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.ThumbnailCaption_BarCheckItemNone:
                        case EclipseRibbonItemID.ThumbnailCaption_BarCheckItemPageNumber:
                        case EclipseRibbonItemID.ThumbnailCaption_BarCheckItemFileName:
                        case EclipseRibbonItemID.ThumbnailCaption_BarCheckItemIndexValue:
                            baseButtonItem.GroupIndex = 1017;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.Settings_BarCheckScopeAllJobs:
                        case EclipseRibbonItemID.Settings_BarCheckScopeCurrentJob:
                        case EclipseRibbonItemID.Settings_BarCheckScopeNewJobsOnly:
                            baseButtonItem.GroupIndex = 1018;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.BarCheckItemImage_ScopeCurrentPage:
                        case EclipseRibbonItemID.BarCheckItemImage_ScopeCurrentDocument:
                        case EclipseRibbonItemID.BarCheckItemImage_ScopeAllPages:
                            baseButtonItem.GroupIndex = 1019;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.ScanSettings_BarCheckItemSourceFlatbed:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemSourceFront:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemSourceBack:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemSourceDuplex:
                            baseButtonItem.GroupIndex = 1020;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.ScanSettings_BarCheckItemColorModeBlackWhite:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemColorModeGray:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemColorModeColor:
                            baseButtonItem.GroupIndex = 1021;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeA4:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeA5:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeA6:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeB4:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeB5:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeLetter:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeLegal:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeExecutive:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeLedger:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeBusinessCard:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeCheck:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizePhoto:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeCustom:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPaperSizeAuto:
                            baseButtonItem.GroupIndex = 1022;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        // This group has a single member. With AllowAllUp false, once this item is
                        // down, clicking it does not release it; only code that sets Down can.
                        case EclipseRibbonItemID.Duplicate_AttachToSimilarJob:
                            baseButtonItem.GroupIndex = 1023;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.Separation_BarCheckItemNone:
                        case EclipseRibbonItemID.Separation_BarCheckItemBarcode:
                        case EclipseRibbonItemID.Separation_BarCheckItemPatchCode:
                        case EclipseRibbonItemID.Separation_BarCheckItemBlankPage:
                            baseButtonItem.GroupIndex = 1024;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.ScanSettings_BarCheckItemResolution100:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemResolution150:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemResolution200:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemResolution240:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemResolution300:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemResolution400:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemResolution600:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemResolution1200:
                            baseButtonItem.GroupIndex = 1025;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.ScanSettings_BarCheckItemOrientationPortrait:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemOrientationLandscape:
                            baseButtonItem.GroupIndex = 1026;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPageDirectionForward:
                        case EclipseRibbonItemID.ScanSettings_BarCheckItemPageDirectionBackward:
                            baseButtonItem.GroupIndex = 1027;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.BarCheckItemFileType_TiffG4:
                        case EclipseRibbonItemID.BarCheckItemFileType_TiffLzw:
                        case EclipseRibbonItemID.BarCheckItemFileType_TiffJpeg:
                        case EclipseRibbonItemID.BarCheckItemFileType_TiffUncompressed:
                        case EclipseRibbonItemID.BarCheckItemFileType_Jpeg:
                        case EclipseRibbonItemID.BarCheckItemFileType_Png:
                        case EclipseRibbonItemID.BarCheckItemFileType_Bmp:
                        case EclipseRibbonItemID.BarCheckItemFileType_Gif:
                        case EclipseRibbonItemID.BarCheckItemFileType_Pdf:
                        case EclipseRibbonItemID.BarCheckItemFileType_PdfA:
                        case EclipseRibbonItemID.BarCheckItemFileType_SearchablePdf:
                        case EclipseRibbonItemID.BarCheckItemFileType_Jpeg2000:
                        case EclipseRibbonItemID.BarCheckItemFileType_MultipageTiff:
                            baseButtonItem.GroupIndex = 1028;
                            baseButtonItem.AllowAllUp = false;
                            break;

                        case EclipseRibbonItemID.IndexSetup_BarCheckItemRequired:
                        case EclipseRibbonItemID.IndexSetup_BarCheckItemReadOnly:
                        case EclipseRibbonItemID.IndexSetup_BarCheckItemHidden:
                            baseButtonItem.GroupIndex = 1030;
                            // AllowAllUp true still allows at most one of Required, ReadOnly and
                            // Hidden to be down. Unlike the other groups, the user may release the
                            // pressed one and leave all three up.
                            baseButtonItem.AllowAllUp = true;
                            break;

                        case EclipseRibbonItemID.Performance_BarCheckItemShowScanned:
                        case EclipseRibbonItemID.Performance_BarCheckItemShowReleased:
                        case EclipseRibbonItemID.Performance_BarCheckItemShowDeleted:
                        case EclipseRibbonItemID.Performance_BarCheckItemShowRescanned:
                            baseButtonItem.GroupIndex = 1031;
                            // Same rule for the performance filters: at most one of scanned,
                            // released, deleted or rescanned is shown, or none.
                            baseButtonItem.AllowAllUp = true;
                            break;

                        case EclipseRibbonItemID.Performance_BarCheckItemPeriodDay:
                        case EclipseRibbonItemID.Performance_BarCheckItemPeriodWeek:
                        case EclipseRibbonItemID.Performance_BarCheckItemPeriodMonth:
                        case EclipseRibbonItemID.Performance_BarCheckItemPeriodYear:
                            baseButtonItem.GroupIndex = 1032;
                            // The period group keeps AllowAllUp false, so exactly one of day,
                            // week, month or year stays selected once any is chosen.
                            baseButtonItem.AllowAllUp = false;
                            break;

                        default:
                            // Buttons not named above lose any grouping and behave as independent
                            // toggles.
                            baseButtonItem.GroupIndex = 0;
                            baseButtonItem.AllowAllUp = false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Initialize all managers
        /// </summary>
        private void InitialzieAllManagers()
        {
            // initialize themes manager
            ThemesManager = ThemesManager.GetInstance();
            // The themes manager is set up first. LogManager and OEMResourceManager are read, not
            // assigned, in this method, so they must already hold values when it is called.
            ThemesManager.Initialize(this.OEMResourceManager, LogManager, System.Windows.Forms.Application.StartupPath, m_theme);

            // The splash manager is optional; when it is null the status text is simply not shown.
            if (m_oSplashStatusManager != null)
            {
                // Update splash screen
                m_oSplashStatusManager.SetStatusText(Resources.MainForm_SplashLoadingJobs);
            }

            //Initialize the clipboard manager
            ClipboardManager = ClipboardManager.GetInstance();

            // initialize all system managers
            LogManager.Log(this, "Initializing all managers", LogLevel2.Info);

            // short cut keys manager
            ShortcutKeysManager = ShortcutKeysManager.GetInstance();
            ShortcutKeysManager.Initialize(false);

            // help manager
            HelpManager = HelpManager.GetInstance();
            HelpManager.Initialize(this.OEMResourceManager);

            // Storage manager
            InitializeStorage();

            // eclipse tools manager
            EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager.GetInstance();
            // Two different EclipseToolsManager singletons exist. The one from
            // Eclipse.EclipseTools is stored in the property and passed to most managers; the one
            // from VRS.UI.Common.Tools is initialized with this form too and is the one the
            // waiting dialog manager receives below.
            EclipseToolsManager.Initialize(this);
            Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.GetInstance().Initialize(this);

            //Initialize the Drag and Drop Manager for the index setup fields tree list.
            dragDropListIndexSetupFields.Initialize(ThemesManager, LogManager, EclipseToolsManager);

            // viewers manager
            ViewersManager = EclipseViewersManager.GetInstance();
            // The viewers manager only needs the settings manager, so it can start before the
            // managers that take it as an argument.
            ViewersManager.Initialize(AppSettingsManager);

            // release manager
            ReleaseManager = ReleaseManager.GetInstance();
            ReleaseManager.Initialize();

            // waiting dialog manager
            WaitingDialogManager = WaitingDialogManager.GetInstance();
            WaitingDialogManager.Initialize(Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.GetInstance(), LogManager);

            // undo/redo manager
            UndoRedoManager = UndoRedoManager.GetInstance();
            // The undo/redo manager must be initialized before the scan manager, which receives it
            // in the next call.
            UndoRedoManager.Initialize();

            // eclipse scan manager
            EclipseScanManager = EclipseScanManager.GetInstance();
            // Each Initialize call in this method receives only managers assigned above it. Moving
            // a call above the assignment of one of its arguments would pass whatever that
            // property held before this method ran.
            EclipseScanManager.Initialize(LogManager, EclipseToolsManager, AppSettingsManager, UndoRedoManager);

            // eclipse job manager
            JobsManager = JobsManager.GetInstance();
            JobsManager.Initialize();

            // Release Form Manager
            ReleaseFormManager = ReleaseFormManager.GetInstance();
            // MainForm is set before Initialize, so the form reference is already in place while
            // the release form manager initializes.
            ReleaseFormManager.MainForm = this;
            ReleaseFormManager.Initialize(AppSettingsManager, JobsManager, EclipseToolsManager, LogManager, ReleaseManager);

            // eclipse batch list manager
            BatchesListManager = BatchesListManager.GetInstance();
            // The batch list manager ties the batches list control to ten managers. All of them
            // are assigned above this point.
            BatchesListManager.Initialize(
                this.batchesListUI,
                AppSettingsManager,
                JobsManager,
                EclipseToolsManager,
                EclipseScanManager,
                LogManager,
                ReleaseManager,
                ShortcutKeysManager,
                ViewersManager,
                ThemesManager);

            // eclipse performance manager
            PerformanceManager = new PerformanceManager();
            // Unlike most managers here, the performance manager is created with new rather than
            // GetInstance. Each call of this method therefore builds a fresh instance bound to
            // performanceUI; the batch thumbnail viewer and recent jobs managers work the same
            // way.
            PerformanceManager.Initialize(performanceUI, AppSettingsManager, JobsManager, EclipseScanManager, ShortcutKeysManager, LogManager, ThemesManager);

            // status bar manager
            StatusBarManager = StatusBarManager.GetInstance();
            // The status bar manager is initialized before any image viewer manager exists. The
            // list of viewers is handed to it later through SetImageViewerManagerList.
            StatusBarManager.Initialize(
                LogManager,
                EclipseToolsManager,
                ViewersManager,
                EclipseScanManager,
                JobsManager);

            // batch thumbnail viewer
            BatchThumbnailViewerManager = new BatchThumbnailViewerManager();
            // The batch thumbnail viewer gets only its control, its viewer ID and a flag, unlike
            // the single image viewer, which also receives the shared managers.
            BatchThumbnailViewerManager.Initialize(
                this.batchThumbnailViewerUI,
                EclipseImageViewerID.BatchThumbnailViewer,
                false);

            // Single Image Viewer
            SingleImageViewerManager = SingleImageViewerManager.GetInstance();
            SingleImageViewerManager.Initialize(
                this.singleImageViewerUI,
                EclipseImageViewerID.SingleImageViewer,
                false,
                LogManager,
                EclipseToolsManager,
                AppSettingsManager,
                ShortcutKeysManager,
                ThemesManager,
                ViewersManager,
                EclipseScanManager,
                JobsManager);

            // The list holds the batch thumbnail viewer first and the single image viewer second.
            // It is passed to the status bar only after the ribbon bar manager is set up.
            List<EclipseImageViewersManager> imageViewers = new List<EclipseImageViewersManager>();
            imageViewers.Add(BatchThumbnailViewerManager);
            imageViewers.Add(SingleImageViewerManager);

            // Key From Image
            KeyFromImageManager = KeyFromImageManager.GetInstance();
            // The key-from-image manager is bound to keyFromImageViewer and is the source of the
            // document navigation events subscribed in Initialize_EventHandler.
            KeyFromImageManager.Initialize(
                this.keyFromImageViewer,
                EclipseToolsManager,
                AppSettingsManager,
                LogManager,
                ShortcutKeysManager,
                JobsManager,
                ViewersManager);

            // App Options Dialog Manager
            AppOptionsDialogManager = AppOptionsDialogManager.GetInstance();
            AppOptionsDialogManager.Initialize(EclipseToolsManager, LogManager, HelpManager, ShortcutKeysManager);

            // Ribbon Bar manager
            RibbonBarManager = RibbonBarManager.GetInstance();
            // The ribbon bar manager takes almost every manager created above, both image viewer
            // managers included, so it has to come after all of them. Its resource manager is
            // OEMResourceManager.Instance, not the form's OEMResourceManager used for themes and
            // help.
            RibbonBarManager.Initialize(
                LogManager,
                Galtarix.VRS.UI.Common.OEMBase.OEMResourceManager.Instance,
                EclipseToolsManager,
                AppSettingsManager,
                HelpManager,
                ShortcutKeysManager,
                ThemesManager,
                ViewersManager,
                EclipseScanManager,
                UndoRedoManager,
                JobsManager,
                ReleaseManager,
                ClipboardManager,
                KeyFromImageManager,
                AppOptionsDialogManager,
                StatusBarManager,
                BatchesListManager,
                BatchThumbnailViewerManager,
                SingleImageViewerManager);

            // This completes the status bar setup begun earlier, now that both viewer managers
            // exist.
            StatusBarManager.SetImageViewerManagerList(imageViewers);

            // Recently Used Jobs
            RecentJobsManager = new RecentJobsManager();
            // imagesPushpin must hold at least two images. Indexes 0 and 1 are passed as two
            // separate pushpin images.
            RecentJobsManager.Initialize(mruJobsList, imagesPushpin.Images[0], imagesPushpin.Images[1],
                AppSettingsManager, JobsManager, EclipseToolsManager, ThemesManager);
        }

        /// <summary>
        /// Subscribe the event handlers
        /// </summary>
        private void Initialize_EventHandler()
        {
            // themes manager
            ThemesManager.ThemeChanged += (ThemesManager_ThemeChanged);

            // scan manager
            EclipseScanManager.ScanStatusChanged += ScanManager_ScanStatusChanged;
            // Subscribing here uses the manager instances assigned in InitialzieAllManagers.
            // Running this method before that one would subscribe through properties not yet set.
            EclipseScanManager.ScanError += ScanManager_ScanError;

            // tooltip controller
            toolTipControllerMain.GetActiveObjectInfo += toolTipController1_GetActiveObjectInfo;

            // event listener for quick bar
            this.ribbonControlMain.Toolbar.ItemLinks.CollectionChanged += ItemLinks_CollectionChanged;

            // Event for forwarding to Eclipse Tools that the Menu has closed anyway.
            this.menuApplication.CloseUp += new EventHandler(ApplicationMenu_CloseUp);

            // item press and click (a value with several names is listed once per name: once each)
            foreach (EclipseRibbonItemID barItemID in Enum.GetValues(typeof(EclipseRibbonItemID)).Cast<EclipseRibbonItemID>().Distinct())
            {
                // bar icons belong to a button group
                BarItem barItem = GetRibbonItem(barItemID);
                // Handlers are attached with +=, so subscribing the same item twice makes each
                // handler run twice per event. The Distinct call above stops aliased enum values
                // from doing that within one pass.
                if (barItem != null)
                {
                    // event handler for item press
                    barItem.ItemPress += barItem_ItemPress;

                    // Non-button items get only ItemPress. Buttons also get ItemClick and
                    // DownChanged, which fires when a member of a radio group set up in
                    // Initialize_RibbonItemsGroupIndex is pressed or released.
                    if (barItem is BarBaseButtonItem)
                    {
                        // cast to bar button item
                        BarBaseButtonItem barButtonItem = (BarBaseButtonItem)barItem;

                        // event handler for item click
                        barButtonItem.ItemClick += barButtonItem_ItemClick;

                        // event handler for down changed
                        barButtonItem.DownChanged += barButtonItem_DownChanged;
                    }
                }
            }

            // Delay used by editors whose EditValueChanged event is buffered.
            RepositoryItem.EditValueChangedFiringDelay = m_cnEditValueChangedFiringDelay;

            // now subscribe the event handlers for all the edit items and edit repository items
            for (EclipseRibbonItemID barEditItemID = EclipseRibbonItemID.BarEditItemScanSettingsBrightness;
                barEditItemID <= EclipseRibbonItemID.BarEditItemIndexSetup_ComboBoxMasterDataList;
                ++barEditItemID)
            {
                // The loop steps through the numeric values from the first bound to the last, so
                // it covers only edit IDs declared between those two names. The as cast yields
                // null for IDs whose item is not a BarEditItem, and the check below then skips
                // them.
                BarEditItem barEditItem = GetRibbonItem(barEditItemID) as BarEditItem;

                // skip the Spot and Down nodes because they are virtual items, we do not need them to subscribe any event
                // An item found under two IDs (the scan profile bar's box) is subscribed once, under the ID its Tag holds.
                if (barEditItem != null && barEditItemID.Equals(barEditItem.Tag) && barEditItemID != EclipseRibbonItemID.RibbonBarItemScanSettingsRodChromaSpot
                    && barEditItemID != EclipseRibbonItemID.RibbonBarItemScanSettingsRodChromaDown)
                {
                    // Opening and closing the in-place editor keeps ShownEditorRibbonItemID
                    // current for IsRibbonItemShownEditor.
                    barEditItem.ShownEditor += barEditItem_ShownEditor;
                    barEditItem.HiddenEditor += barEditItem_HiddenEditor;

                    // The lookup and master value editors are processed only when focus leaves
                    // them, through Leave. They get no EditValueChanged, EditValueChanging or
                    // MouseUp handlers, so typing in them triggers nothing until the user moves
                    // away.
                    if (barEditItemID == EclipseRibbonItemID.BarEditItemIndexSetup_LookupValue ||
                        barEditItemID == EclipseRibbonItemID.BarEditItemIndexSetup_MasterValue)
                    {
                        barEditItem.Edit.Leave += barEditItemRepository_EditValueChanged;
                    }
                    else
                    {
                        // Every other subscribed edit item reports changes at bar item level,
                        // whatever its editor type.
                        barEditItem.EditValueChanged += barEditItem_EditValueChanged;
                        //Called before barEditItemRepository_EditValueChanged to validate value before processing was completed.
                        barEditItem.Edit.EditValueChanging += barEditItemRepository_EditValueChanging;
                        // MouseUp is attached to the repository item, so it covers every in-place
                        // editor created from it.
                        barEditItem.Edit.MouseUp += barEditItemRepository_MouseUp;

                        // For all the scan settings, focus change, edit value change and button press all
                        // causes the edit value change events but not on selected tab change
                        if (RibbonBarManager.ScanSettings_IsScanSettingsRibbonItem(barEditItemID) || RibbonBarManager.Vrs_IsVrsRibbonItem(barEditItemID))
                        {
                            // Track bars and spin edits fire their edit value changes buffered
                            if (barEditItem.Edit is RepositoryItemTrackBar || barEditItem.Edit is RepositoryItemSpinEdit)
                            {
                                // In Buffered mode the change event waits until the value has
                                // stopped changing for the delay set above. For example, dragging
                                // a brightness track bar through many steps raises one event after
                                // the drag pauses instead of one per step.
                                barEditItem.Edit.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
                            }
                            // Scan settings and VRS edits always get the repository-level handler,
                            // whatever their editor type.
                            barEditItem.Edit.EditValueChanged += barEditItemRepository_EditValueChanged;
                        }
                        else if (barEditItem.Edit is RepositoryItemTrackBar ||
                            barEditItem.Edit is RepositoryItemSpinEdit ||
                            barEditItem.Edit is RepositoryItemCheckEdit)
                        {
                            // Outside scan settings and VRS, only track bars, spin edits and check
                            // edits get the repository-level handler. Any other editor type, such
                            // as a combo box, raises only the bar item level EditValueChanged.
                            barEditItem.Edit.EditValueChanged += barEditItemRepository_EditValueChanged;
                        }
                    }
                }
            }

            // Requst exit
            EclipseToolsManager.RequestExitEvent += (RequestExitEvent);

            // key from image manager
            KeyFromImageManager.GoToFirstDocument += KeyFromImageViewerManager_GoToFirstDocument;
            // The four navigation events from the key-from-image viewer each go to their own form
            // handler for first, previous, next and last document.
            KeyFromImageManager.GoToPreviousDocument += KeyFromImageViewerManager_GoToPreviousDocument;
            KeyFromImageManager.GoToNextDocument += KeyFromImageViewerManager_GoToNextDocument;
            KeyFromImageManager.GoToLastDocument += KeyFromImageViewerManager_GoToLastDocument;

            // mru jobs list
            RecentJobsManager.ItemClicked += RecentJobsManager_ItemClicked;

            // job manager
            JobsManager.CurrentJobChanged += JobsManager_CurrentJobChanged;
            // Job change, closing and stopped work item events all come from the single
            // JobsManager instance assigned in InitialzieAllManagers.
            JobsManager.CurrentJobClosing += JobsManager_CurrentJobClosing;
            JobsManager.WorkItemStopped += JobsManager_WorkItemStopped;

            // viewers manager
            ViewersManager.WorkingModeChanged += ViewersManager_WorkingModeChanged;
        }

        /// <summary>
        /// Any tagged item's editor closing resets the state to NONE, without checking that it was
        /// the item recorded as shown. Untagged items leave the state unchanged.
        /// </summary>
        private void barEditItem_HiddenEditor(object sender, ItemClickEventArgs e)
        {
            // reset the shown editor status
            if ((e.Item.Tag != null) && e.Item.Tag is EclipseRibbonItemID)
            {
                ShownEditorRibbonItemID = EclipseRibbonItemID.NONE;
            }
        }

        /// <summary>
        /// Need to track what edit controls are shown/not shown
        /// </summary>
        /// <param name="sender">ignored</param>
        /// <param name="e">contains the item whose editor is shown</param>
        private void barEditItem_ShownEditor(object sender, ItemClickEventArgs e)
        {
            // Only items that Initialize_RibbonItemsID tagged with an ID update the state; an
            // untagged item's editor is not tracked.
            if ((e.Item.Tag != null) && e.Item.Tag is EclipseRibbonItemID)
            {
                // A single ID is kept, so opening another tagged editor replaces the previous one.
                ShownEditorRibbonItemID = (EclipseRibbonItemID)e.Item.Tag;
            }
        }

        /// <summary>
        /// Does the RibbonItem currently HAVE an editor as an event of being clicked on
        /// </summary>
        /// <param name="ribbonItemID">to verify</param>
        /// <returns>true if there is an active shown editor widget for the ribbon item</returns>
        public bool IsRibbonItemShownEditor(EclipseRibbonItemID ribbonItemID)
        {
            // For example, once the brightness editor opens, passing
            // BarEditItemScanSettingsBrightness returns true and any other ID returns false. After
            // a tagged editor hides, passing NONE returns true.
            bool blnIsShownEditor = (ShownEditorRibbonItemID == ribbonItemID);
            return blnIsShownEditor;
        }

        /// <summary>
        /// Load all the supertips with the "special" formatting for tool tips.
        /// </summary>
        private void Initialize_LoadAllSpecialSuperTips()
        {
            // Every value is visited, but only the two IDs below do anything. Their GetRibbonItem
            // result is used without a null check, so both IDs must map to an item.
            foreach (EclipseRibbonItemID barItemID in Enum.GetValues(typeof(EclipseRibbonItemID)))
            {
                BarItem barItem;

                switch (barItemID)
                {
                    case EclipseRibbonItemID.MasterImageColorMode:
                        barItem = GetRibbonItem(barItemID);
                        // Builds the supertip from title, content and footer resources, replacing
                        // whatever supertip the item had.
                        barItem.SuperTip = Galtarix.Eclipse.EclipseTools.EclipseToolsManager.CreateSuperTip(
                        Resources.Tooltip_barButtonItemMasterImageColorModeColor_Title,
                        Resources.Tooltip_barButtonItemMasterImageColorModeColor_Content,
                        Resources.Tooltip_barButtonItemMasterImageColorModeColor_Footer);
                        break;

                    case EclipseRibbonItemID.IndexSetupStickyValue:
                        barItem = GetRibbonItem(barItemID);
                        // This supertip has no footer, so an empty string is passed in its place.
                        barItem.SuperTip = Galtarix.Eclipse.EclipseTools.EclipseToolsManager.CreateSuperTip(
                            Resources.Tooltip_barButtonItemIndexSetupStickyValue_Title,
                            Resources.Tooltip_barButtonItemIndexSetupStickyValue_Content, string.Empty);
                        break;
                }
            }
        }

        /// <summary>
        /// Load all the supertips from the Tooltips resource manager.
        /// </summary>
        private void Initialize_LoadAllSuperTips()
        {
            // One resource lookup per enum name: a value with several names is found under any of them.
            foreach (string barItemName in Enum.GetNames(typeof(EclipseRibbonItemID)))
            {
                // Enum.Parse turns each name into its value. Aliases share one value, so if two
                // alias names both have a resource, the later name in GetNames order is applied
                // last.
                EclipseRibbonItemID barItemID = (EclipseRibbonItemID)Enum.Parse(typeof(EclipseRibbonItemID), barItemName);

                //.NET resource manager handles all exceptions and simply returns null so there is no
                //need to prevalidate that the matching resource exists (which is going to be true anyway).
                string strSupertip = string.Empty;
                // The resource key is the exact enum name, looked up in the culture set on
                // TooltipsResources.
                strSupertip = TooltipsResources.ResourceManager.GetString(barItemName, TooltipsResources.Culture);

                // GetString returns null when no entry exists, and items without an entry keep
                // their current supertip.
                if (strSupertip != null)
                {
                    // SetSupertipContents receives the whole supertip as one string, keyed by the
                    // item's ID.
                    SetSupertipContents(barItemID, strSupertip);
                }
            }
        }
        
        /// <summary>
        /// Load all the supertips from the Tooltips resource manager, then serialize back out into the file specified.
        /// In this way, we can get a snapshot copy of the supertips - and either editting that directly or in the ribbons,
        /// ensure the two ways are always in sync.
        /// 
        /// NOTE:  This includes ONLY supertips that are not handled by the Toolkit.
        /// </summary>
        private void Initialize_GetAllSuperTips()
        {
            // Builds one entry per element of Enum.GetValues, in that order, so aliased values
            // appear as repeated entries.
            root objSnapshot = new root();
            List<rootData> lstRootData = new List<rootData>();
            foreach (EclipseRibbonItemID barItemID in Enum.GetValues(typeof(EclipseRibbonItemID)))
            {
                
                rootData objRootData = new rootData();
                objRootData.name = barItemID;
                
                //ONLY get the supertip IF it is not handled by the toolkit.
                if (RibbonBarManager.IsUseToolkitTooltip(barItemID))
                {
                    // Items whose tooltip comes from the toolkit still get an entry with an empty
                    // value, so the snapshot lists every ID.
                    objRootData.value = string.Empty;
                }
                else
                {
                    // For all other items, the entry holds the whole supertip that GetSupertip
                    // returns.
                    objRootData.value = GetSupertip(barItemID, SupertipType.GetWhole);
                }
                
                lstRootData.Add(objRootData);
            }
            // The list becomes the array the serializer writes as the root's items.
            objSnapshot.Items = lstRootData.ToArray();

            // Serialize the data and write it to a file.
            SerializeResources SerializeResources = new SerializeResources();
            // The file is written in a single call, after every ID has its entry.
            SerializeResources.Serialize("E:\\Projects\\Eclipse\\Research\\Serialize Resources.resx\\TooltipsResources.resx", objSnapshot);
        }
    }
}
