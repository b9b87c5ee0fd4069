namespace Galtarix.Eclipse.MainForm {
    using System.ComponentModel;
    using DevExpress.Utils;
    using DevExpress.XtraBars.Docking;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;

    public partial class MainForm {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponentPart15() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            // 
            // menuGrayModeSetup
            // 
            this.menuGrayModeSetup.ItemLinks.Add(this.barStaticItemLabelCompressionOffWarningLine1, true, "WA");
            this.menuGrayModeSetup.ItemLinks.Add(this.barStaticItemLabelCompressionOffWarningLine2, "WI");
            this.menuGrayModeSetup.Name = "menuGrayModeSetup";
            this.menuGrayModeSetup.Ribbon = this.ribbonControlMain;
            // 
            // menuScanSettingsDetectColorSetup
            // 
            this.menuScanSettingsDetectColorSetup.ItemLinks.Add(this.barButtonItemScanSettingsDetectColorColorSensitivity, "C");
            this.menuScanSettingsDetectColorSetup.ItemLinks.Add(this.barButtonItemScanSettingsDetectColorIgnoreColoredBackgrounds, "I");
            this.menuScanSettingsDetectColorSetup.Name = "menuScanSettingsDetectColorSetup";
            this.menuScanSettingsDetectColorSetup.Ribbon = this.ribbonControlMain;
            // 
            // menuScanSettingsFeeder
            // 
            this.menuScanSettingsFeeder.ItemLinks.Add(this.barButtonItemScanSettingsMultifeedDetect, "MU");
            this.menuScanSettingsFeeder.ItemLinks.Add(this.barSubItemScanSettingsMultifeedAction, "ML");
            this.menuScanSettingsFeeder.ItemLinks.Add(this.barSubItemScanSettingsFeederSpeed, "FE");
            this.menuScanSettingsFeeder.ItemLinks.Add(this.barSubItemScanSettingsFeedMode, "FD");
            this.menuScanSettingsFeeder.Name = "menuScanSettingsFeeder";
            this.menuScanSettingsFeeder.Ribbon = this.ribbonControlMain;
            // 
            // imageCollection1
            // 
            this.imageCollection1.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection1.ImageStream")));
            // 
            // popupControlContainerOCLanguages
            // 
            this.popupControlContainerOCLanguages.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainerOCLanguages.Controls.Add(this.checkedListBoxOCRLanguages);
            resources.ApplyResources(this.popupControlContainerOCLanguages, "popupControlContainerOCLanguages");
            this.popupControlContainerOCLanguages.Name = "popupControlContainerOCLanguages";
            this.popupControlContainerOCLanguages.Ribbon = this.ribbonControlMain;
            // 
            // checkedListBoxOCRLanguages
            // 
            this.checkedListBoxOCRLanguages.CheckOnClick = true;
            this.checkedListBoxOCRLanguages.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.checkedListBoxOCRLanguages, "checkedListBoxOCRLanguages");
            this.checkedListBoxOCRLanguages.Name = "checkedListBoxOCRLanguages";
            this.checkedListBoxOCRLanguages.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.lookAndFeelControl1);
            resources.ApplyResources(this.controlContainer1, "controlContainer1");
            this.controlContainer1.Name = "controlContainer1";
            // 
            // lookAndFeelControl1
            // 
            resources.ApplyResources(this.lookAndFeelControl1, "lookAndFeelControl1");
            this.lookAndFeelControl1.Name = "lookAndFeelControl1";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.splitContainerControlSidePanels);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // batchThumbnailViewerUI
            // 
            this.batchThumbnailViewerUI.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(198)))), ((int)(((byte)(219)))), ((int)(((byte)(247)))));
            resources.ApplyResources(this.batchThumbnailViewerUI, "batchThumbnailViewerUI");
            this.batchThumbnailViewerUI.Name = "batchThumbnailViewerUI";
            // 
            // singleImageViewerUI
            // 
            this.singleImageViewerUI.IsRequiredFocus = false;
            resources.ApplyResources(this.singleImageViewerUI, "singleImageViewerUI");
            this.singleImageViewerUI.MiniToolbarShownInAppsKey = false;
            this.singleImageViewerUI.Name = "singleImageViewerUI";
            this.singleImageViewerUI.WaitCropping = false;
            // 
            // controlContainer2
            // 
            resources.ApplyResources(this.controlContainer2, "controlContainer2");
            this.controlContainer2.Controls.Add(this.keyFromImageViewer);
            this.controlContainer2.Name = "controlContainer2";
            // 
            // keyFromImageViewer
            // 
            resources.ApplyResources(this.keyFromImageViewer, "keyFromImageViewer");
            this.keyFromImageViewer.Name = "keyFromImageViewer";
            // 
            // hideContainerRight
            // 
            this.hideContainerRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.hideContainerRight.Controls.Add(this.dockPanelLookAndFeel);
            resources.ApplyResources(this.hideContainerRight, "hideContainerRight");
            this.hideContainerRight.Name = "hideContainerRight";
            // 
            // dockPanelLookAndFeel
            // 
            this.dockPanelLookAndFeel.Controls.Add(this.controlContainer1);
            this.dockPanelLookAndFeel.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanelLookAndFeel.ID = new System.Guid("6b60fe93-4ea8-4d0d-b696-d0018b509936");
            resources.ApplyResources(this.dockPanelLookAndFeel, "dockPanelLookAndFeel");
            this.dockPanelLookAndFeel.Name = "dockPanelLookAndFeel";
            this.dockPanelLookAndFeel.Options.ShowCloseButton = false;
            this.dockPanelLookAndFeel.OriginalSize = new System.Drawing.Size(200, 508);
            this.dockPanelLookAndFeel.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanelLookAndFeel.SavedIndex = 0;
            this.dockPanelLookAndFeel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // menuIndexingBarCodes
            // 
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodeAztec, "A");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodeCodabar, "CO");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCode39, "CD");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCode93, "CE");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodeCode128, "C1");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodeDataMatrix, "D");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodeEAN, "E");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodeInterleaved25, "I");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodePDF417, "PD");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodePostNet, "PO");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodeQR, "Q");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodeUPCA, "UP");
            this.menuIndexingBarCodes.ItemLinks.Add(this.barButtonItemBarCodeUPCE, "UC");
            this.menuIndexingBarCodes.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.SmallImagesText;
            this.menuIndexingBarCodes.Name = "menuIndexingBarCodes";
            this.menuIndexingBarCodes.Ribbon = this.ribbonControlMain;
            // 
            // menuColorModeSetup
            // 
            this.menuColorModeSetup.ItemLinks.Add(this.barCheckItemBusinessColor, true, "B");
            this.menuColorModeSetup.ItemLinks.Add(this.barCheckItemPhotographicColor, "P");
            this.menuColorModeSetup.ItemLinks.Add(this.barEditItemColorCompressionLevel, true, "CO");
            this.menuColorModeSetup.ItemLinks.Add(this.barEditItemColorCustomCompression, "CU");
            this.menuColorModeSetup.ItemLinks.Add(this.barStaticItemLabelCompressionOffWarningLine1, true, "WA");
            this.menuColorModeSetup.ItemLinks.Add(this.barStaticItemLabelCompressionOffWarningLine2, "WI");
            this.menuColorModeSetup.Name = "menuColorModeSetup";
            this.menuColorModeSetup.Ribbon = this.ribbonControlMain;
            // 
            // dockManager
            // 
            this.dockManager.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerRight});
            this.dockManager.Form = this;
            this.dockManager.Images = this.imagesDockManager;
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.dockPanelSideBar,
            this.dockPanelKeyFromImage});
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "Galtarix.Eclipse.MainForm.ExpressToolStripBar"});
            // 
            // imagesDockManager
            // 
            this.imagesDockManager.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imagesDockManager.ImageStream")));
            // 
            // dockPanelSideBar
            // 
            this.dockPanelSideBar.Controls.Add(this.dockPanel1_Container);
            this.dockPanelSideBar.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelSideBar.ID = new System.Guid("614bb7fc-1cda-4d39-85d0-70691e2943ea");
            this.dockPanelSideBar.ImageOptions.ImageIndex = ((int)(resources.GetObject("dockPanelSideBar.ImageOptions.ImageIndex")));
            resources.ApplyResources(this.dockPanelSideBar, "dockPanelSideBar");
            this.dockPanelSideBar.Name = "dockPanelSideBar";
            this.dockPanelSideBar.Options.AllowDockBottom = false;
            this.dockPanelSideBar.Options.AllowDockFill = false;
            this.dockPanelSideBar.Options.AllowDockRight = false;
            this.dockPanelSideBar.Options.AllowDockTop = false;
            this.dockPanelSideBar.Options.AllowFloating = false;
            this.dockPanelSideBar.Options.FloatOnDblClick = false;
            this.dockPanelSideBar.Options.ShowCloseButton = false;
            this.dockPanelSideBar.Options.ShowMaximizeButton = false;
            this.dockPanelSideBar.OriginalSize = new System.Drawing.Size(271, 502);
            // 
            // dockPanelKeyFromImage
            // 
            this.dockPanelKeyFromImage.Controls.Add(this.controlContainer2);
            this.dockPanelKeyFromImage.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.dockPanelKeyFromImage.ID = new System.Guid("7cdafdea-2e6f-420b-86f6-1b13f3c0a167");
            resources.ApplyResources(this.dockPanelKeyFromImage, "dockPanelKeyFromImage");
            this.dockPanelKeyFromImage.Name = "dockPanelKeyFromImage";
            this.dockPanelKeyFromImage.Options.AllowDockBottom = false;
            this.dockPanelKeyFromImage.Options.AllowDockFill = false;
            this.dockPanelKeyFromImage.Options.AllowDockLeft = false;
            this.dockPanelKeyFromImage.Options.AllowDockTop = false;
            this.dockPanelKeyFromImage.Options.AllowFloating = false;
            this.dockPanelKeyFromImage.Options.FloatOnDblClick = false;
            this.dockPanelKeyFromImage.Options.ShowAutoHideButton = false;
            this.dockPanelKeyFromImage.Options.ShowMaximizeButton = false;
            this.dockPanelKeyFromImage.OriginalSize = new System.Drawing.Size(200, 502);
            this.dockPanelKeyFromImage.VisibilityChanged += new DevExpress.XtraBars.Docking.VisibilityChangedEventHandler(this.dockPanelKeyFromImage_VisibilityChanged);
            this.dockPanelKeyFromImage.SizeChanged += new System.EventHandler(this.dockPanelKeyFromImage_SizeChanged);
            // 
            // imagesPushpin
            // 
            resources.ApplyResources(this.imagesPushpin, "imagesPushpin");
            this.imagesPushpin.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imagesPushpin.ImageStream")));
            // 
            // menuOCRLanguages
            // 
            this.menuOCRLanguages.Name = "menuOCRLanguages";
            this.menuOCRLanguages.Ribbon = this.ribbonControlMain;
            // 
            // MainForm
            // 
            this.AllowFormGlass = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.popupControlContainerChoiceDefaultItems);
            this.Controls.Add(this.popupControlContainerOCLanguages);
            this.Controls.Add(this.popupControlContainerApplicationMenuFooter);
            this.Controls.Add(this.undoPopupControlContainer);
            this.Controls.Add(this.mruJobsPopupControlContainer);
            this.Controls.Add(this.singleImageViewerUI);
            this.Controls.Add(this.batchThumbnailViewerUI);
            this.Controls.Add(this.dockPanelKeyFromImage);
            this.Controls.Add(this.dockPanelSideBar);
            this.Controls.Add(this.hideContainerRight);
            this.Controls.Add(this.expressScanProfileToolbar);
            this.Controls.Add(this.ribbonStatusBar);
            this.Controls.Add(this.ribbonControlMain);
            this.Name = "MainForm";
            this.Opacity = 0D;
            this.Ribbon = this.ribbonControlMain;
            this.StatusBar = this.ribbonStatusBar;
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.Deactivate += new System.EventHandler(this.MainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Move += new System.EventHandler(this.MainForm_Move);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlSidePanels.Panel1)).EndInit();
            this.splitContainerControlSidePanels.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlSidePanels.Panel2)).EndInit();
            this.splitContainerControlSidePanels.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControlSidePanels)).EndInit();
            this.splitContainerControlSidePanels.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ribbonControlMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuApplication)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainerApplicationMenuFooter)).EndInit();
            this.popupControlContainerApplicationMenuFooter.ResumeLayout(false);
            this.flowLayoutPanelAppMenuBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mruJobsPopupControlContainer)).EndInit();
            this.mruJobsPopupControlContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mruJobsPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxCurrentJob)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuBWModeSetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxScanSettingsDPI)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSScanSettingsDeleteBlank)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxScanSettingsPaperSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuDocumentSeparationBlankSheet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuJobSetupImprinter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxImprintingOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuJobSetupAnnotation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxImprintingAnnotationFontSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxImprintingAnnotationFontResolution)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxReleaseScript)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.undoPopupControlContainer)).EndInit();
            this.undoPopupControlContainer.ResumeLayout(false);
            this.undoPopupControlContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.redoPopupControlContainer)).EndInit();
            this.redoPopupControlContainer.ResumeLayout(false);
            this.redoPopupControlContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlIndexSetupFields)).EndInit();
            this.popupContainerControlIndexSetupFields.ResumeLayout(false);
            this.popupContainerControlIndexSetupFields.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxCurrentScanProfile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSCorrectionsDeskew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBarVRSColorCorrectionsSmoothingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSScanDeskew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuJobSetupDocumentSeparation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxCurrentVRSScanProfile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuApplicationMenuNew)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEditIndexSetupFields)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuDocumentSeparationPatchCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuDocumentSeparationBarCodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSCorrectionAdvancedClarity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSScanSettingsAdvancedClarity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxPDFOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSCorrectionsHalftone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuVRSScanHalftone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainerChoiceDefaultItems)).EndInit();
            this.popupControlContainerChoiceDefaultItems.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxImprintingCounterLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTrackBar22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemMemoEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repoItemProfileList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuGrayModeSetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuScanSettingsDetectColorSetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuScanSettingsFeeder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupControlContainerOCLanguages)).EndInit();
            this.popupControlContainerOCLanguages.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxOCRLanguages)).EndInit();
            this.controlContainer1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.controlContainer2.ResumeLayout(false);
            this.hideContainerRight.ResumeLayout(false);
            this.dockPanelLookAndFeel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.menuIndexingBarCodes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuColorModeSetup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagesDockManager)).EndInit();
            this.dockPanelSideBar.ResumeLayout(false);
            this.dockPanelKeyFromImage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imagesPushpin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.menuOCRLanguages)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
