namespace Galtarix.Eclipse.MainForm {
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO.Compression;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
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
    using Galtarix.Eclipse.EclipseTools;
    using Galtarix.Eclipse.GeneralUI;
    using Galtarix.Eclipse.ImagesViewers;
    using Galtarix.VRS.UI.Common.Tools;
    using Eclipse;
    using Galtarix.Eclipse.EclipseStorage;
    using Galtarix.Eclipse.Toolkit;
    using Galtarix.VRS.UI.Common;
    using PriteVik;

    /// <summary>
    /// The main form of the application
    /// </summary>
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm, IRibbonForm, IMainForm, IMessageFilter {
        #region Methods

        /// <summary>
        /// Initializes the components of the form.
        /// </summary>
        private void InitializeComponentPart2() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            barStaticNullText = new DevExpress.XtraBars.BarStaticItem();
            barButtonItemAdvancedClarity = new DevExpress.XtraBars.BarButtonItem();
            menuVRSCorrectionAdvancedClarity = new DevExpress.XtraBars.PopupMenu(this.components);
            barCheckItemAnalyzeColor = new DevExpress.XtraBars.BarCheckItem();
            barCheckItemIgnorePictures = new DevExpress.XtraBars.BarCheckItem();
            barCheckItemAnalyzeColor_ScanSetting = new DevExpress.XtraBars.BarCheckItem();
            barCheckItemIgnorePictures_ScanSettings = new DevExpress.XtraBars.BarCheckItem();
            barButtonItemAdvancedClarity_ScanSettings = new DevExpress.XtraBars.BarButtonItem();
            menuVRSScanSettingsAdvancedClarity = new DevExpress.XtraBars.PopupMenu(this.components);
            barEditItemDeleteFirstPage = new DevExpress.XtraBars.BarEditItem();
            repositoryItemCheckEdit12 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            barButtonGroupPaperOrientationForLongPaper = new DevExpress.XtraBars.BarButtonGroup();
            barButtonItemKeepZones = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemViewModeDrawZone = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemKFIRemoveZone = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemZonalOCRSetup = new DevExpress.XtraBars.BarButtonItem();
            barEditItemDefaultProfile = new DevExpress.XtraBars.BarEditItem();
            repositoryItemComboBox4 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            barEditItemDeleteBatchAfterExport = new DevExpress.XtraBars.BarEditItem();
            repositoryItemCheckEdit15 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            barEditItemCreateNewBatchAfterExport = new DevExpress.XtraBars.BarEditItem();
            repositoryItemCheckEdit16 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            barEditItemBackgroundExport = new DevExpress.XtraBars.BarEditItem();
            repositoryItemCheckEdit17 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            barSubItemAutoResolve = new DevExpress.XtraBars.BarSubItem();
            barCheckItemOutofpaper = new DevExpress.XtraBars.BarCheckItem();
            barCheckItemPaperjam = new DevExpress.XtraBars.BarCheckItem();
            barCheckItemCorverOpen = new DevExpress.XtraBars.BarCheckItem();
            barCheckItemMultifeed = new DevExpress.XtraBars.BarCheckItem();
            barButtonItemNext = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemClose = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemSuspend = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemAutoExport = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemTemplateMode = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemLassoMode = new DevExpress.XtraBars.BarButtonItem();
            barStaticItemDefaultProfile = new DevExpress.XtraBars.BarStaticItem();
            barEditItemPDFOptions = new DevExpress.XtraBars.BarEditItem();
            repositoryItemComboBoxPDFOptions = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            barButtonItemPDFOptionsSetup = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemNewValidationScript = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemEditValidationScript = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemDeleteValidationScript = new DevExpress.XtraBars.BarButtonItem();
            barButtonItemVRSCorrectionsEdgeFill = new DevExpress.XtraBars.BarButtonItem();
            barEditItemTrackBarVRSCorrectionsHalftoneDensity = new DevExpress.XtraBars.BarEditItem();
            repositoryItemTrackBar23 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            barEditItemSpinEditVRSCorrectionsHalftoneDensity = new DevExpress.XtraBars.BarEditItem();
            repositoryItemSpinEdit7 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            barButtonItemVRSCorrectionsHalftone = new DevExpress.XtraBars.BarButtonItem();
            menuVRSCorrectionsHalftone = new DevExpress.XtraBars.PopupMenu(this.components);
            barStaticItem2 = new DevExpress.XtraBars.BarStaticItem();
            barStaticItem3 = new DevExpress.XtraBars.BarStaticItem();
            barEditItemTrackBarVRSScanHalftoneDensity = new DevExpress.XtraBars.BarEditItem();
            repositoryItemTrackBar24 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            barEditItemSpinEditVRSScanHalftoneDensity = new DevExpress.XtraBars.BarEditItem();
            repositoryItemSpinEdit26 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            barButtonItemVRSScanHalftone = new DevExpress.XtraBars.BarButtonItem();
            menuVRSScanHalftone = new DevExpress.XtraBars.PopupMenu(this.components);
            skinRibbonGalleryBarItemMain = new DevExpress.XtraBars.SkinRibbonGalleryBarItem();
            barButtonItemChoiceDefaultItems = new DevExpress.XtraBars.BarButtonItem();
            popupControlContainerChoiceDefaultItems = new DevExpress.XtraBars.PopupControlContainer(this.components);
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumnValue = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            barButtonItemHomeZonalOCRSetup = new DevExpress.XtraBars.BarButtonItem();
            tabHome = new DevExpress.XtraBars.Ribbon.RibbonPage();
            groupHome_Batch = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupHome_Scan = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupHome_Document = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupHome_Index = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupHomeZonalOCR = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupHome_Release = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            tabScanSettings = new DevExpress.XtraBars.Ribbon.RibbonPage();
            groupScanSettings_Settings = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupScanSettings_Scan = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupScanSettings_Detail = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupScanSettings_Feeder = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupScanSettings_Sides = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupScanSettings_PaperSize = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupScanSettings_Orientation = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupScanSettings_AutoResolve = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupScanSettings_Reset = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupScanSettings_Scanner = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsScanSettings_AutoCorrections = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsScanSettings_Clarity = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsScanSettings_BWFilters = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsScanSettings_Reset = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsScanColorSettings_ColorDetection = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsScanColorSettings_Background = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsScanColorSettings_Reset = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            tabDocument = new DevExpress.XtraBars.Ribbon.RibbonPage();
            groupDocument_Current = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupDocument_Corrections = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            tabRescan = new DevExpress.XtraBars.Ribbon.RibbonPage();
            groupRescan_Rescan = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupRescan_RescanSettings = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            tabVrsCorrections = new DevExpress.XtraBars.Ribbon.RibbonPage();
            groupVrsCorrections_Corrections = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsCorrections_AutomaticCorrections = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsCorrections_ManualCorrections = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsCorrections_Clarity = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsCorrections_BWFilters = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsCorrections_Reset = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsColorCorrections_Background = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupVrsColorCorrections_Reset = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            tabJobSetup = new DevExpress.XtraBars.Ribbon.RibbonPage();
            groupJobSetup_Destination = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupJobSetup_Profile = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupJobSetup_Raw = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupJobSetup_Separation = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupJobSetup_ImprintingAndAnnotation = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupJobSetup_Release = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            tabBarCodes = new DevExpress.XtraBars.Ribbon.RibbonPage();
            groupBarCodes_Separation = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupBarCodes_BarCodes = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupBarCodes_DefineBarCodes = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupBarCodes_LinkIndexSetup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            tabIndexSetup = new DevExpress.XtraBars.Ribbon.RibbonPage();
            groupIndexSetup_IndexFields = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupIndexSetup_DefineIndexFields = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupJobSetup_OCR = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupValidationScript = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            tabHelp = new DevExpress.XtraBars.Ribbon.RibbonPage();
            groupHelp_Support = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupHelp_License = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            groupHelp_Themes = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
            repositoryItemTextEdit6 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            repositoryItemMemoEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            repositoryItemTextEdit12 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            repositoryItemComboBoxImprintingCounterLength = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            repositoryItemTextEdit13 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            repositoryItemTextEdit14 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            repositoryItemComboBox8 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            repositoryItemTrackBar12 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            repositoryItemSpinEdit11 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            repositoryItemTrackBar21 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            repositoryItemTrackBar22 = new DevExpress.XtraEditors.Repository.RepositoryItemTrackBar();
            repositoryItemSpinEdit19 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            repositoryItemPictureEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            repositoryItemMemoEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            repositoryItemPopupContainerEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            repositoryItemCheckEdit14 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            repositoryItemCheckEdit18 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            repoItemProfileList = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            ribbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
            toolTipControllerMain = new DevExpress.Utils.ToolTipController(this.components);
            expressScanProfileToolbar = new ExpressToolStripBar();
            menuGrayModeSetup = new DevExpress.XtraBars.PopupMenu(this.components);
            menuScanSettingsDetectColorSetup = new DevExpress.XtraBars.PopupMenu(this.components);
            menuScanSettingsFeeder = new DevExpress.XtraBars.PopupMenu(this.components);
            imageCollection1 = new DevExpress.Utils.ImageCollection(this.components);
            popupControlContainerOCLanguages = new DevExpress.XtraBars.PopupControlContainer(this.components);
            checkedListBoxOCRLanguages = new DevExpress.XtraEditors.CheckedListBoxControl();
            controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            lookAndFeelControl1 = new Galtarix.Eclipse.EclipseTools.LookAndFeelControl();
            dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            batchThumbnailViewerUI = new Galtarix.Eclipse.BatchThumbnailViewer.BatchThumbnailViewerUI();
            singleImageViewerUI = new Galtarix.Eclipse.ImagesViewers.SingleImageViewerUI();
            controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            keyFromImageViewer = new Galtarix.Eclipse.GeneralUI.KeyFromImageUI();
            hideContainerRight = new DevExpress.XtraBars.Docking.AutoHideContainer();
            dockPanelLookAndFeel = new DevExpress.XtraBars.Docking.DockPanel();
            menuIndexingBarCodes = new DevExpress.XtraBars.PopupMenu(this.components);
            menuColorModeSetup = new DevExpress.XtraBars.PopupMenu(this.components);
            lookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            imagesDockManager = new DevExpress.Utils.ImageCollection(this.components);
            dockPanelSideBar = new DevExpress.XtraBars.Docking.DockPanel();
            dockPanelKeyFromImage = new DevExpress.XtraBars.Docking.DockPanel();
            timerOperationProgress = new System.Windows.Forms.Timer(this.components);
            imagesPushpin = new DevExpress.Utils.ImageCollection(this.components);
            menuOCRLanguages = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlSidePanels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlSidePanels.Panel1)).BeginInit();
            this.splitContainerControlSidePanels.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlSidePanels.Panel2)).BeginInit();
            this.splitContainerControlSidePanels.Panel2.SuspendLayout();
            this.splitContainerControlSidePanels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControlMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuApplication)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainerApplicationMenuFooter)).BeginInit();
            this.popupControlContainerApplicationMenuFooter.SuspendLayout();
            this.flowLayoutPanelAppMenuBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mruJobsPopupControlContainer)).BeginInit();
            this.mruJobsPopupControlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mruJobsPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxCurrentJob)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuBWModeSetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxScanSettingsDPI)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSScanSettingsDeleteBlank)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxScanSettingsPaperSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuDocumentSeparationBlankSheet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuJobSetupImprinter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxImprintingOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuJobSetupAnnotation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxImprintingAnnotationFontSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxImprintingAnnotationFontResolution)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxReleaseScript)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.undoPopupControlContainer)).BeginInit();
            this.undoPopupControlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.redoPopupControlContainer)).BeginInit();
            this.redoPopupControlContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlIndexSetupFields)).BeginInit();
            this.popupContainerControlIndexSetupFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxCurrentScanProfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSCorrectionsDeskew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBarVRSColorCorrectionsSmoothingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSScanDeskew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuJobSetupDocumentSeparation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxCurrentVRSScanProfile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuApplicationMenuNew)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEditIndexSetupFields)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuDocumentSeparationPatchCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuDocumentSeparationBarCodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSCorrectionAdvancedClarity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSScanSettingsAdvancedClarity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxPDFOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSCorrectionsHalftone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSScanHalftone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainerChoiceDefaultItems)).BeginInit();
            this.popupControlContainerChoiceDefaultItems.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxImprintingCounterLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemProfileList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuGrayModeSetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuScanSettingsDetectColorSetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuScanSettingsFeeder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainerOCLanguages)).BeginInit();
            this.popupControlContainerOCLanguages.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxOCRLanguages)).BeginInit();
            this.controlContainer1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.controlContainer2.SuspendLayout();
            this.hideContainerRight.SuspendLayout();
            this.dockPanelLookAndFeel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.menuIndexingBarCodes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuColorModeSetup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesDockManager)).BeginInit();
            this.dockPanelSideBar.SuspendLayout();
            this.dockPanelKeyFromImage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imagesPushpin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuOCRLanguages)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControlSidePanels
            // 
            resources.ApplyResources(this.splitContainerControlSidePanels, "splitContainerControlSidePanels");
            this.splitContainerControlSidePanels.Horizontal = false;
            this.splitContainerControlSidePanels.Name = "splitContainerControlSidePanels";
            // 
            // splitContainerControlSidePanels.Panel1
            // 
            this.splitContainerControlSidePanels.Panel1.Controls.Add(this.batchesListUI);
            this.splitContainerControlSidePanels.Panel1.MinSize = 250;
            resources.ApplyResources(this.splitContainerControlSidePanels.Panel1, "splitContainerControlSidePanels.Panel1");
            // 
            // splitContainerControlSidePanels.Panel2
            // 
            this.splitContainerControlSidePanels.Panel2.Controls.Add(this.performanceUI);
            resources.ApplyResources(this.splitContainerControlSidePanels.Panel2, "splitContainerControlSidePanels.Panel2");
            this.splitContainerControlSidePanels.SplitterPosition = 324;
            this.batchesListUI.Client = "";
            resources.ApplyResources(this.batchesListUI, "batchesListUI");
            this.batchesListUI.Name = "batchesListUI";
            // 
            // performanceUI
            // 
            this.performanceUI.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.performanceUI, "performanceUI");
            this.performanceUI.Name = "performanceUI";
            // 
            // ribbonControlMain
            // 
            this.ribbonControlMain.ApplicationButtonDropDownControl = this.menuApplication;
            this.ribbonControlMain.ApplicationButtonImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.application_menu;
            this.ribbonControlMain.ApplicationButtonKeyTip = "A";
            this.ribbonControlMain.Categories.AddRange(new DevExpress.XtraBars.BarManagerCategory[] {
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories1"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories2"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories3"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories4"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories5"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories6"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories7"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories8"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories9"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories10"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories11"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories12"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories13"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories14"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories15"))),
            ((DevExpress.XtraBars.BarManagerCategory)(resources.GetObject("ribbonControlMain.Categories16")))});
            this.ribbonControlMain.ExpandCollapseItem.Id = 0;
            this.ribbonControlMain.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.ribbonControlMain.SearchEditItem,
            this.ribbonControlMain.ExpandCollapseItem,
            this.barButtonItemScanOne,
            this.barButtonItemScanAll,
            this.barButtonItemStopScan,
            this.barButtonItemNewBatch,
            this.barButtonItemNewDocument,
            this.barButtonItemIndexKeyfromImage,
            this.barButtonItemReleaseBatch,
            this.barButtonItemViewToolMagnifier,
            this.barButtonItemViewToolSelect,
            this.barEditItemScanningBatch,
            this.barEditItemScanningDocument,
            this.barEditItemCurrentDocument,
            this.barEditItemCurrentJob,
            this.barButtonItemScanSettingsColorModeBW,
            this.barButtonItemScanSettingsColorModeGrayscale,
            this.barButtonItemScanSettingsColorModeColor,
            this.barButtonItemScanSettingsDetectColorColorSensitivity,
            this.barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds,
            this.barButtonItemScanSettingsColorModeAutoDetectColorSetup,
            this.barButtonItemScanSettingsColorModeInvert,
            this.barButtonGroupScanSettingsColor,
            this.barEditItemScanSettingsDPI,
            this.barButtonItemScanSettingsFlatbed,
            this.barButtonItemScanSettingsADF,
            this.barButtonItemScanSettingsMultifeedDetect,
            this.barButtonItemScanSettingsMultifeedSensitivityLow,
            this.barButtonItemScanSettingsMultifeedSensitivityNormal,
            this.barButtonItemScanSettingsMultifeedSensitivityHigh,
            this.barButtonItemScanSettingsMultifeedActionBeep,
            this.barButtonItemScanSettingsMultifeedActionStop,
            this.barButtonItemScanSettingsFastFeeding,
            this.barButtonItemScanSettingsSlowFeeding,
            this.barButtonItemScanSettingsFeedModeUseSoftwareScanButtons,
            this.barButtonItemScanSettingsFeedModeSheetbySheet,
            this.barButtonItemScanSettingsFeedModeUseScannerButton,
            this.barButtonItemScanSettingsFeedModeStartWhenFeedingPaper,
            this.barEditItemScanSettingsFeedModeFeedModeTimeOut,
            this.barButtonItemScanSettingsOneSide,
            this.barButtonItemScanSettingsBothSides,
            this.barButtonItemScanSettingsAutoDeleteBlankPages,
            this.barButtonItemScanSettingsBlankSensitivityVeryBlank,
            this.barButtonItemScanSettingsBlankSensitivityBlank,
            this.barButtonItemScanSettingsBlankSensitivityNormal,
            this.barButtonItemScanSettingsBlankSensitivityNoisy,
            this.barButtonItemScanSettingsBlankSensitivityVeryNoisy,
            this.barButtonItemBlankSensitivityOnlyCheckBackSides,
            this.barEditItemScanSettingsPaperSize,
            this.barButtonItemScanSettingsPortrait,
            this.barButtonItemScanSettingsLandscape,
            this.barButtonItemScanSettingsLongPaper,
            this.barButtonItemScanSettingsAutoRotate,
            this.barButtonItemVRSScanMergeSides,
            this.barButtonItemScanSettingsEdgeFill,
            this.barButtonItemScanSettingsSelectScanner,
            this.barEditItemScanSettingsSleepModeTimeOut,
            this.barButtonItemScanSettingsCleanImprinter,
            this.barButtonItemScanSettingsCalibrateScanner,
            this.barButtonItemScanSettingsRestoreFactoryCalibration,
            this.barEditItemScanSettingsCleanRollerCounter,
            this.barButtonItemScanSettingsResetCleanRollerCounter,
            this.barEditItemScanSettingsReplaceRollerCounter,
            this.barButtonItemScanSettingsResetReplaceRollerCounter,
            this.barButtonItemScanSettingsSleepModeOn,
            this.barButtonItemScanSettingsSleepModeOff,
            this.barStaticItemScanSettingsScannerModel,
            this.barButtonItemScanSettingsSaveScannerInfo,
            this.barSubItemScanSettingsMaintenance,
            this.barSubItemScanSettingsFeederSetup,
            this.barSubItemScannerInformation,
            this.barSubItemScanSettingsSleepMode,
            this.barSubItemScanSettingsBlankPageDeleteSetup,
            this.barSubItemScanSettingsTextOrientationFront,
            this.barSubItemScanSettingsMultifeedSensitivity,
            this.barSubItemScanSettingsMultifeedAction,
            this.barSubItemScanSettingsFeederSpeed,
            this.barSubItemScanSettingsFeedMode,
            this.barButtonItemPageEditingRotateLeft,
            this.barButtonItemPageEditingRotateRight,
            this.barButtonItemPageEditingRotate180,
            this.barButtonItemPageEditingSelectRectangle,
            this.barButtonItemPageEditingCrop,
            this.barButtonItemPageEditingCropSubmit,
            this.barButtonItemPageEditingCropCancel,
            this.barButtonItemRescan,
            this.barButtonItemRescanMultifeed,
            this.barButtonItemRescanSettingsFastFeeding,
            this.barButtonItemRescanSettingsSlowFeeding,
            this.barButtonItemRescanSettingsMultifeedDetect,
            this.barButtonItemRescanSettingsOneSide,
            this.barButtonItemRescanSettingsBothSides,
            this.barEditItemCurrentImageIndex,
            this.barButtonItemDocumentEditingDeleteDocument,
            this.barButtonItemDocumentEditingDeleteEndOfDocument,
            this.barButtonItemDocumentEditingSplitDocument,
            this.barButtonItemDocumentEditingMergeDocuments,
            this.barEditItemJobSettingsBatchPath,
            this.barButtonItemNewJob,
            this.barButtonItemRenameJob,
            this.barButtonItemDeleteJob,
            this.barButtonItemJobSettingsBrowBatchPath,
            this.barButtonItemMasterImageSaveMode,
            this.barSubItemMasterImageColorMode,
            this.barButtonItemMasterImageColorModeColor,
            this.barButtonItemMasterImageColorModeGrayscale,
            this.barSubItemDocumentSeparationBlankSheetSettings2,
            this.barSubItemDocumentSeparationBlankSensitivity,
            this.barButtonItemDocumentSeparationEveryNSheets,
            this.barEditItemDocumentSeparationSheetCount,
            this.barSubItemDocumentSeparationPatchCodeSettings,
            this.barButtonItemDocumentSeparationBarCode,
            this.barButtonItemJobSettingsIndexFieldX,
            this.barButtonItemImprinting,
            this.barButtonItemImprintingAnnotation,
            this.barSubItemImprintingTextOrientation,
            this.barButtonItemImprintingBold,
            this.barEditItemImprintingStartNumber,
            this.barEditItemImprintingOffset,
            this.barButtonItemImprintingUp,
            this.barButtonItemImprintingDown,
            this.barButtonItemImprintingRight,
            this.barButtonItemImprintingLeft,
            this.barEditItemImprintingAnnotationFontSize,
            this.barEditItemImprintingAnnotationFontResolution,
            this.barSubItemImprintingAnnotationTextOrientation,
            this.barSubItemImprintingAnnotationBackground,
            this.barSubItemImprintingAnnotationFontType,
            this.barButtonItemImprintingAnnotationHorizontalUp,
            this.barButtonItemImprintingAnnotationHorizontalDown,
            this.barButtonItemImprintingAnnotationHorizontalLeft,
            this.barButtonItemImprintingAnnotationHorizontalRight,
            this.barButtonItemImprintingAnnotationVerticalUp,
            this.barButtonItemImprintingAnnotationVerticalDown,
            this.barButtonItemImprintingAnnotationVerticalLeft,
            this.barButtonItemImprintingAnnotationVerticalRight,
            this.barButtonItemImprintingAnnotationWhite,
            this.barButtonItemImprintingAnnotationTransparent,
            this.barButtonItemImprintingAnnotationSansSerif,
            this.barButtonItemImprintingAnnotationSerif,
            this.barSubItemImprintingStringSetup,
            this.barButtonItemImprintingHelp,
            this.barButtonItemImprintingIncrementCounterAcrossBatches,
            this.barEditItemImprintingString,
            this.barButtonItemImprintingCounterWithLeadingZeroes,
            this.barButtonItemImprintingCounterWithLeadingSpaces,
            this.barButtonItemImprintingCounter,
            this.barButtonItemImprintingYYMMDD,
            this.barButtonItemImprintingYYYYMMDD,
            this.barButtonItemImprintingMMDDYY,
            this.barButtonItemImprintingDDMMMYYYY,
            this.barButtonItemImprintingHHMM,
            this.barButtonItemImprintingHHMMSS,
            this.barButtonItemImprintingJobName,
            this.barButtonItemImprintingBatchName,
            this.barButtonItemImprintingUserName,
            this.barButtonItemImprintingUserText,
            this.barButtonItemReleaseScriptSetup,
            this.barEditItemReleaseScript,
            this.barButtonItemHelpContents,
            this.barButtonItemHelpIndex,
            this.barButtonItemHelpSearch,
            this.barButtonItemAbout,
            this.barButtonItemCut,
            this.barButtonItemCopy,
            this.barButtonItemPaste,
            this.barButtonItemUndo,
            this.barButtonItemRedo,
            this.barButtonItemPrint,
            this.barButtonItemProperties,
            this.barButtonItemHelp,
            this.barButtonItemDocumentSeparationBlankSensitivityVeryBlank,
            this.barButtonItemDocumentSeparationBlankSensitivityBlank,
            this.barButtonItemDocumentSeparationBlankSensitivityNormal,
            this.barButtonItemDocumentSeparationBlankSensitivityNoisy,
            this.barButtonItemDocumentSeparationBlankSensitivityVeryNoisy,
            this.barButtonItemDocumentSeparationPatchII,
            this.barButtonItemDocumentSeparationPatchT,
            this.barButtonItemDocumentSeparationPatchIII,
            this.barSubItemApplicationMenuNew,
            this.barSubItemApplicationMenuOpen,
            this.barSubItemApplicationMenuSave,
            this.barButtonItemCloseJob,
            this.barSubItemApplicationMenuDelete,
            this.barSubItemApplicationMenuExport,
            this.barSubItemApplicationMenuImport,
            this.barButtonItemOpenJob,
            this.barButtonItemSaveJobAs,
            this.barButtonItemSaveJobAsTemplate,
            this.barButtonItemSaveScanProfile,
            this.barButtonItemSaveScanProfileAs,
            this.barButtonItemDeleteBatch,
            this.barButtonItemApplicationMenuDelete,
            this.barButtonItemExportJob,
            this.barButtonItemExportScannerProfiles,
            this.barButtonItemImportJob,
            this.barButtonItemImportScannerProfiles,
            this.barButtonItemApplicationMenuExit,
            this.barButtonGroupPaperOrientation,
            this.barButtonItemNewDocumentSmallButton,
            this.barButtonItemViewModeZoomOnRectangle,
            this.barButtonItemViewModePan,
            this.barButtonItemViewModeMagnifier,
            this.barButtonItemZoomModePageFit,
            this.barButtonItemZoomModeHorizontalFit,
            this.barButtonItemZoomModeVerticalFit,
            this.barButtonItemZoomModeFullSize,
            this.barButtonItemViewerModeCompactThumbnail,
            this.barButtonItemViewerModeThumbnail,
            this.barButtonItemViewerModeSingleImage,
            this.barButtonItemViewerModeDualImage,
            this.barButtonItemViewerModeVRS,
            this.barStaticItemStatusBarAutoStatusText,
            this.barStaticItemStatusBarOperation,
            this.barStaticItemDocumentCount,
            this.barStaticItemTotalImageCount,
            this.barStaticItemTrappedImageCount,
            this.barEditItemStatusBarOperationProgress,
            this.barEditItemCurrentScanProfile,
            this.barButtonItemNewScanProfile,
            this.barSubItemMRUJobs,
            this.barListItemMRUJobs,
            this.barStaticItemVRSScanAdvancedClarity,
            this.barButtonGroup2,
            this.barEditItemTrackBarVRSCorrectionsBrightness,
            this.barEditItemTrackBarVRSCorrectionsContrast,
            this.barEditItemTrackBarVRSCorrectionsGamma,
            this.barEditItemSpinEditVRSCorrectionsBrightness,
            this.barEditItemSpinEditVRSCorrectionsContrast,
            this.barEditItemSpinEditVRSCorrectionsGamma,
            this.barEditItemCheckEditVRSCorrectionsAdvancedBrightness,
            this.barEditItemCheckEditVRSCorrectionsAdvancedContrast,
            this.barEditItemTrackBarVRSCorrectionsAdvancedContrast,
            this.barEditItemTrackBarVRSCorrectionsThickness,
            this.barEditItemTrackBarVRSCorrectionsDeSpeckle,
            this.barStaticItemVRSScanThick,
            this.barStaticItemVRSScanDeSpeckle,
            this.barButtonItemVRSCorrectionsDeskew,
            this.barButtonItemVRSCorrectionsAutoCrop,
            this.barButtonItemVRSCorrectionsEdgeCleanup,
            this.barEditItemTrackBarVRSRotateFullDegrees,
            this.barEditItemTrackBarVRSRotateTenthsofDegrees,
            this.barEditItemSpinEditVRSAngle,
            this.barStaticItemVRSRotateFullDegrees,
            this.barStaticItemVRSRotateTenthsofDegrees,
            this.barButtonItemVRSAutoRotate,
            this.barButtonItemScanSettingsIgnoreHolePunches,
            this.barButtonItemVRSColorScanDetectColor,
            this.barEditItemTrackBarVRSColorScanColorSensitivity,
            this.barStaticItemVRSColorScanLotsClr,
            this.barEditItemTrackBarVRSColorScanSmallColorSensitivity,
            this.barStaticItemVRSColorScanSmallColor,
            this.barEditItemCheckEditVRSColorScanIgnoreBackgrColor,
            this.barEditItemSpinEditVRSColorScanColorSensitivity,
            this.barEditItemSpinEditVRSColorScanSmallColorSensitivity,
            this.barButtonItemVRSColorScanDetectSmallColorObjects,
            this.barButtonItemVRSCorrectionsHolePunchRemoval,
            this.barButtonItemVRSColorCorrectionsSmoothing,
            this.barEditItemTrackBarVRSColorCorrectionsSmoothingLevel,
            this.barStaticItemVRSColorCorrectionsSmoothingHigh,
            this.barEditItemSpinEditVRSColorCorrectionsSmoothingLevel,
            this.barButtonItemVRSColorCorrectionsSwitchToBW,
            this.barButtonItemVRSColorCorrectionsSwitchToGray,
            this.barButtonItemVRSColorCorrectionsSwitchToColor,
            this.barEditItemTrackBarImageZoomScale,
            this.barButtonItemRescanSettingsImprinterOnOff,
            this.barButtonItemVRSCorrectionsReset,
            this.barStaticItemScanSettingsNoiseLevelLabel,
            this.barEditItemSliderScanSettingsBlPageContentSensitivity,
            this.barEditItemSpinScanSettingsBlPageContentSensitivity,
            this.barButtonItemMasterImageColorModeOff,
            this.barEditItemIndexSetupEntryLabel,
            this.barEditItemIndexSetupEntryDefault,
            this.barButtonItemDropDownDefaultSetup,
            this.barEditItemSpinIndexSetupMinLength,
            this.barEditItemIndexFieldFormat,
            this.barButtonItemDropDownMaskSetup,
            this.barButtonGroupIndexSetupBarcodeOrientation,
            this.barEditItemCheckIndexSetupShowInDocTitle,
            this.barLinkContainerItemIndexSetupBarCodeType,
            this.barButtonItemBarCodeAztec,
            this.barButtonItemBarCodeCodabar,
            this.barButtonItemBarCodeCode128,
            this.barButtonItemBarCode93,
            this.barButtonItemBarCodeDataMatrix,
            this.barButtonItemBarCodeEAN,
            this.barButtonItemBarCodeInterleaved25,
            this.barButtonItemBarCodeMaxiCode,
            this.barButtonItemBarCodePDF417,
            this.barButtonItemBarCodePostNet,
            this.barButtonItemBarCodeQR,
            this.barButtonItemBarCodeUPCA,
            this.barButtonItemBarCodeUPCE,
            this.barButtonItemIndexSetupBarcodeOrientation000,
            this.barButtonItemIndexSetupBarcodeOrientation90,
            this.barButtonItemIndexSetupBarcodeOrientation180,
            this.barButtonItemIndexSetupBarcodeOrientation270,
            this.barEditItemIndexSetupBarCodeChecksum,
            this.barButtonGroupIndexSetupBarCodeQuality,
            this.barButtonItemIndexSetupBarCodeQualityGood,
            this.barButtonItemIndexSetupBarCodeQualityNormal,
            this.barButtonItemIndexSetupBarCodeQualityPoor,
            this.barEditItemCheckIndexSetupRotateBasedonBarCode,
            this.barEditItemSpinIndexSetupMinCharBarcode,
            this.barEditItemIndexSetupEntryReadOnly,
            this.barEditItemCheckIndexSetupBarCodeAsPatch,
            this.barEditItemSpinPageSeparationCounter,
            this.barEditItemSpinScanSettingsFeedModeTimeOut,
            this.barEditItemTrackBarVRSScanBrightness,
            this.barEditItemTrackBarVRSScanContrast,
            this.barEditItemTrackBarVRSScanGamma,
            this.barEditItemSpinEditVRSScanBrightness,
            this.barEditItemSpinEditVRSScanContrast,
            this.barEditItemSpinEditVRSScanGamma,
            this.barEditItemCheckEditVRSScanAdvancedBrightness,
            this.barEditItemCheckEditVRSScanAdvancedContrast,
            this.barEditItemTrackBarVRSScanAdvancedContrast,
            this.barEditItemTrackBarVRSScanThickness,
            this.barEditItemTrackBarVRSScanDeSpeckle,
            this.barButtonItemVRSScanDeskew,
            this.barButtonItemVRSScanAutoCrop,
            this.barButtonItemVRSScanDeskewEdges,
            this.barButtonItemVRSScanDeskewContent,
            this.barButtonItemVRSScanEdgeCleanup,
            this.barButtonItemVRSScanHolePunchRemoval,
            this.barButtonItemVRSColorScanSmoothing,
            this.barEditItemTrackBarVRSColorScanSmoothingLevel,
            this.barEditItemSpinEditVRSColorScanSmoothingLevel,
            this.barButtonItemVRSColorScanSnaptoWhite,
            this.barButtonItemVRSScanReset,
            this.barButtonItemVRSColorScanBackgroundtoWhite,
            this.barButtonItemVRSColorCorrectionsBackgroundtoWhite,
            this.barButtonItemDocumentSeparationSetup,
            this.barButtonGroupEdit,
            this.barButtonGroupUndoRedo,
            this.barButtonGroup5,
            this.barButtonGroupProperties,
            this.barCheckItemIndexSetupMiniViewer,
            this.barCheckItemScanSettingsEnableBleedThroughDetection,
            this.barEditItemCurrentVRSScanProfile,
            this.barEditItemIndexSetupBarCodeFormat,
            this.barButtonItemIndexSetupNewIndexField,
            this.barButtonItemIndexSetupDeleteIndexField,
            this.barEditItemIndexSetupIndexLocatedOnPage,
            this.barButtonItemBarCode39,
            this.barSubItemImprintingCounterSetup,
            this.barCheckItemRedColorDropOutForBW,
            this.barCheckItemGreenColorDropOutForBW,
            this.barCheckItemBlueColorDropOutForBW,
            this.barButtonItemColorDropOutOffForBW,
            this.barStaticItemLabelCompressionOffWarningLine1,
            this.barCheckItemBusinessColor,
            this.barCheckItemPhotographicColor,
            this.barStaticItemLabelCompressionOffWarningLine2,
            this.barEditItemImprintingCounterStepNumber,
            this.barEditItemImprintingCounterLength,
            this.barEditItemSpinAnnotationLeftOffset,
            this.barEditItemSpinAnnotationVerticalOffset,
            this.barEditItemGrayCompressionLevel,
            this.barEditItemColorCompressionLevel,
            this.barEditItemGrayCustomCompression,
            this.barEditItemColorCustomCompression,
            this.barButtonItemRescanInsert,
            this.barSubItemImprinterSettingsRescan,
            this.barButtonItemImprinterRescanAutomatic,
            this.barButtonItemImprinterRescanOn,
            this.barButtonItemImprinterRescanOff,
            this.barButtonItemScanSettings,
            this.barButtonItemVRSScanSettings,
            this.barButtonItemVRSScanColorSettings,
            this.barButtonItemVRSCorrectionsSettings,
            this.barButtonItemVRSCorrectionsColorSettings,
            this.barStaticItemVRSCorrectionsAdvancedClarity,
            this.barStaticItemVRSCorrectionsDeSpeckle,
            this.barStaticItemVRSCorrectionsThick,
            this.barStaticItemVRSColorScanSmoothingHigh,
            this.barButtonItemRescanSettingsFlatbed,
            this.barButtonItemRescanSettingsADF,
            this.barButtonItemDocumentEditingMergeWithPreviousDocument,
            this.barButtonItemDocumentEditingMergeWithNextDocument,
            this.barButtonItemScanSettingsContinuousPaper,
            this.barStaticItemScanSettingsDPI,
            this.barButtonItemApplicationMenuNew,
            this.barEditItemIndexSetupFields,
            this.barStaticItemBarCodeSeparationOnWarningLine1,
            this.barStaticItemBarCodeSeparationOnWarningLine2,
            this.barSubItemIndexSetupDefaultDates,
            this.barSubItemIndexSetupDefaultSetup,
            this.barSubItemIndexSetupDefaultImprintedValues,
            this.barSubItemIndexSetupDefaultDocumentNumbers,
            this.barSubItemIndexSetupDefaultPageCounts,
            this.barSubItemIndexSetupDefaultTimes,
            this.barSubItemIndexSetupDefaultBarCodes,
            this.barSubItemIndexSetupDefaultOdbc,
            this.barButtonItemDeleteJobTemplate,
            this.barStaticItemImageZoomScale,
            this.barButtonItemIndexSetupStickyValue,
            this.barCheckItemDocumentSeparationDeletePatchCodeSeparator,
            this.barButtonItemTest,
            this.barStaticItemDummyIndexFields,
            this.barSubItemDocumentSeperationBarcodeType,
            this.barButtonItemBarCodeAztecDS,
            this.barButtonItemBarCodeCodabarDS,
            this.barButtonItemBarCode39DS,
            this.barButtonItemBarCodeCode128DS,
            this.barButtonItemBarCode93DS,
            this.barButtonItemBarCodeDataMatrixDS,
            this.barButtonItemBarCodeEANDS,
            this.barButtonItemBarCodeInterleaved25DS,
            this.barButtonItemBarCodeMaxiCodeDS,
            this.barButtonItemBarCodePDF417DS,
            this.barButtonItemBarCodePostNetDS,
            this.barButtonItemBarCodeQRDS,
            this.barButtonItemBarCodeUPCADS,
            this.barButtonItemBarCodeUPCEDS,
            this.barEditItemNextBatchName,
            this.barStaticItemDummyDestination,
            this.barButtonItemScanSettingsMultifeedActionOff,
            this.barButtonItemColorDropOutOffForGray,
            this.barCheckItemRedColorDropOutForGray,
            this.barCheckItemGreenColorDropOutForGray,
            this.barCheckItemBlueColorDropOutForGray,
            this.barStaticItemDummyRelease,
            this.barSubItemScanSettingsFrontSideRotation,
            this.barSubItemScanSettingsBackSideRotation,
            this.barButtonItemScanSettingsFrontSideRotate000,
            this.barButtonItemScanSettingsFrontSideRotate090,
            this.barButtonItemScanSettingsFrontSideRotate180,
            this.barButtonItemScanSettingsFrontSideRotate270,
            this.barButtonItemScanSettingsBackSideRotate000,
            this.barButtonItemScanSettingsBackSideRotate090,
            this.barButtonItemScanSettingsBackSideRotate180,
            this.barButtonItemScanSettingsBackSideRotate270,
            this.barStaticItemDummyScanner,
            this.barButtonItemRegisterNow,
            this.barButtonItemIndexSetupTypeSetup,
            this.barStaticItemScanSettingsDummyOrientation,
            this.barEditItemIndexSetupType,
            this.barStaticItemDummyIndexField,
            this.barButtonItemDocumentSeparationBarCodes,
            this.barButtonItemDocumentSeparationBlankSheet,
            this.barButtonItemDocumentSeparationPatchCodes,
            this.barButtonItemDocumentSeparationBarCodesTemp,
            this.barStaticItemBarCodesTutorial1,
            this.barStaticItemBarCodesTutorial2,
            this.barStaticItemBarCodesTutorial3,
            this.barStaticItemBarCodesTutorial,
            this.barCheckEditIndexFieldRequired,
            this.barSubItemDocumentSeparationBlankSheetSettings,
            this.barSubItemIndexFieldFormatSetup,
            this.barSubItemIndexSetupValidationDates,
            this.barSubItemIndexSetupValidationTime,
            this.barSubItemIndexSetupBarCodeFormat,
            this.barSubItemIndexSetupBarCodeFormatDates,
            this.barSubItemIndexSetupBarCodeFormatTime,
            this.barCheckItemMultifeedDetect,
            this.barEditItemMultifeedSensitivity,
            this.barStaticItemMultifeedSensitivity,
            this.barEditItemIndexSetupBarCodeValueX,
            this.barSubItemIndexSetupDefaultBarCodeTypes,
            this.barEditItemIndexSetupBarCodeTypeX,
            this.barStaticItemMultifeedSensitivityLabel,
            this.barStaticItemDummyBarCodesDocSeparation,
            this.barStaticItemDummyBarCodesIndex,
            this.barStaticItemDummyBarCodesFilters,
            this.barStaticItemDummyIndexFieldsDefine,
            this.barStaticItemDummyDocument,
            this.barStaticItemDummyImprinting,
            this.barStaticItemDummyVRSClarity,
            this.barStaticItemDummyVRSBWFilters,
            this.barStaticItemDummyVRSBackground,
            this.barStaticItemDummyClarity,
            this.barStaticItemDummyBWFilters,
            this.barStaticItemDummyColorDetection,
            this.barStaticItemDummyBackground,
            this.barButtonItemScannerDriverSetup,
            this.barButtonItemActivate,
            this.barButtonItemDeactivate,
            this.barButtonItemRegister,
            this.barSubItemIndexSetupBarCodeType,
            this.barStaticNullText,
            this.barButtonItemAdvancedClarity,
            this.barCheckItemAnalyzeColor,
            this.barCheckItemIgnorePictures,
            this.barCheckItemAnalyzeColor_ScanSetting,
            this.barCheckItemIgnorePictures_ScanSettings,
            this.barButtonItemAdvancedClarity_ScanSettings,
            this.barEditItemDeleteFirstPage,
            this.barButtonGroupPaperOrientationForLongPaper,
            this.barEditItemDocSeparationBarcodeWhenValueChanges,
            this.barButtonItemKeepZones,
            this.barButtonItemViewModeDrawZone,
            this.barButtonItemKFIRemoveZone,
            this.barButtonItemZonalOCRSetup,
            this.barEditItemDefaultProfile,
            this.barStaticItem1,
            this.barButtonItemPublishJob,
            this.barButtonItemPublishJobAsTemplate,
            this.barEditItemDeleteBatchAfterExport,
            this.barEditItemCreateNewBatchAfterExport,
            this.barEditItemBackgroundExport,
            this.barSubItemPublish,
            this.barSubItemAutoResolve,
            this.barCheckItemOutofpaper,
            this.barCheckItemPaperjam,
            this.barCheckItemCorverOpen,
            this.barCheckItemMultifeed,
            this.barButtonItemNext,
            this.barButtonItemClose,
            this.barButtonItemSuspend,
            this.barButtonItemAutoExport,
            this.barButtonItemTemplateMode,
            this.barButtonItemLassoMode,
            this.barStaticItemDefaultProfile,
            this.barButtonItemPublishScanProfiles,
            this.barEditItemPDFOptions,
            this.barButtonItemPDFOptionsSetup,
            this.barButtonItemNewValidationScript,
            this.barButtonItemEditValidationScript,
            this.barButtonItemDeleteValidationScript,
            this.barButtonItemVRSCorrectionsDeskewEdges,
            this.barButtonItemVRSCorrectionsDeskewContent,
            this.barButtonItemVRSCorrectionsEdgeFill,
            this.barEditItemTrackBarVRSCorrectionsHalftoneDensity,
            this.barEditItemSpinEditVRSCorrectionsHalftoneDensity,
            this.barButtonItemVRSCorrectionsHalftone,
            this.barStaticItem2,
            this.barStaticItem3,
            this.barEditItemTrackBarVRSScanHalftoneDensity,
            this.barEditItemSpinEditVRSScanHalftoneDensity,
            this.barButtonItemVRSScanHalftone,
            this.skinRibbonGalleryBarItemMain,
            this.barButtonItemChoiceDefaultItems,
            this.barButtonItemHomeZonalOCRSetup});
            resources.ApplyResources(this.ribbonControlMain, "ribbonControlMain");
            this.ribbonControlMain.MaxItemId = 4;
            this.ribbonControlMain.Name = "ribbonControlMain";
            this.ribbonControlMain.PageHeaderItemLinks.Add(this.barButtonItemAbout);
            this.ribbonControlMain.PageHeaderItemLinks.Add(this.barButtonItemHelp);
        }
        #endregion Methods
    }
}
