namespace Galtarix.Eclipse.MainForm
{
    public partial class MainForm : DevExpress.XtraBars.Ribbon.RibbonForm, Galtarix.Eclipse.EclipseTools.IRibbonForm, Galtarix.VRS.UI.Common.Tools.IMainForm, System.Windows.Forms.IMessageFilter
    {
        #region -- Private Methods --

        /// <summary>
        /// Method for initializing container of ribbon controls.
        /// </summary>
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.ribbonControlMain.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] {
            this.tabHome,
            this.tabScanSettings,
            this.tabDocument,
            this.tabRescan,
            this.tabVrsCorrections,
            this.tabJobSetup,
            this.tabBarCodes,
            this.tabIndexSetup,
            this.tabHelp});
            this.ribbonControlMain.QuickToolbarItemLinks.Add(this.barButtonItemCut, "1");
            this.ribbonControlMain.QuickToolbarItemLinks.Add(this.barButtonItemCopy, "2");
            this.ribbonControlMain.QuickToolbarItemLinks.Add(this.barButtonItemPaste, "3");
            this.ribbonControlMain.QuickToolbarItemLinks.Add(this.barButtonItemUndo, true, "4");
            this.ribbonControlMain.QuickToolbarItemLinks.Add(this.barButtonItemRedo, "5");
            this.ribbonControlMain.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemTextEdit2,
            this.repositoryItemComboBoxCurrentJob,
            this.repositoryItemComboBoxScanSettingsDPI,
            this.repositoryItemTextEdit3,
            this.repositoryItemComboBoxScanSettingsPaperSize,
            this.repositoryItemTextEdit4,
            this.repositoryItemTextEdit5,
            this.repositoryItemTextEdit6,
            this.repositoryItemTextEdit7,
            this.repositoryItemMemoEdit1,
            this.repositoryItemTextEdit8,
            this.repositoryItemTextEdit9,
            this.repositoryItemTextEdit10,
            this.repositoryItemTextEdit11,
            this.repositoryItemTextEdit12,
            this.repositoryItemComboBoxImprintingOffset,
            this.repositoryItemComboBoxImprintingCounterLength,
            this.repositoryItemTextEdit13,
            this.repositoryItemTextEdit14,
            this.repositoryItemComboBoxImprintingAnnotationFontSize,
            this.repositoryItemComboBoxImprintingAnnotationFontResolution,
            this.repositoryItemComboBox8,
            this.repositoryItemTextEdit15,
            this.repositoryItemComboBoxReleaseScript,
            this.repositoryItemProgressBar1,
            this.repositoryItemComboBoxCurrentScanProfile,
            this.repositoryItemTrackBar1,
            this.repositoryItemTrackBar2,
            this.repositoryItemTrackBar3,
            this.repositoryItemSpinEdit1,
            this.repositoryItemSpinEdit2,
            this.repositoryItemSpinEdit3,
            this.repositoryItemCheckEdit1,
            this.repositoryItemCheckEdit2,
            this.repositoryItemTrackBar4,
            this.repositoryItemTrackBar5,
            this.repositoryItemTrackBar6,
            this.repositoryItemTrackBar7,
            this.repositoryItemTrackBar8,
            this.repositoryItemSpinEdit4,
            this.repositoryItemTrackBar9,
            this.repositoryItemTrackBar10,
            this.repositoryItemCheckEdit3,
            this.repositoryItemSpinEdit5,
            this.repositoryItemSpinEdit6,
            this.repositoryItemTrackBarVRSColorCorrectionsSmoothingLevel,
            this.repositoryItemSpinEditVRSColorCorrectionsSmoothingLevel,
            this.repositoryItemTrackBar12,
            this.repositoryItemTrackBar13,
            this.repositoryItemSpinEdit8,
            this.repositoryItemTextEdit16,
            this.repositoryItemTextEdit17,
            this.repositoryItemSpinEdit9,
            this.repositoryItemTextEdit18,
            this.repositoryItemCheckEdit4,
            this.repositoryItemCheckEdit5,
            this.repositoryItemCheckEdit6,
            this.repositoryItemSpinEdit10,
            this.repositoryItemSpinEdit11,
            this.repositoryItemCheckEdit7,
            this.repositoryItemCheckEdit8,
            this.repositoryItemSpinEdit12,
            this.repositoryItemSpinEdit13,
            this.repositoryItemTrackBar14,
            this.repositoryItemTrackBar15,
            this.repositoryItemTrackBar16,
            this.repositoryItemSpinEdit14,
            this.repositoryItemSpinEdit15,
            this.repositoryItemSpinEdit16,
            this.repositoryItemCheckEdit9,
            this.repositoryItemCheckEdit10,
            this.repositoryItemTrackBar17,
            this.repositoryItemTrackBar18,
            this.repositoryItemTrackBar19,
            this.repositoryItemTrackBar20,
            this.repositoryItemSpinEdit17,
            this.repositoryItemComboBoxCurrentVRSScanProfile,
            this.repositoryItemTextEdit19,
            this.repositoryItemSpinEdit18,
            this.repositoryItemTrackBar21,
            this.repositoryItemTrackBar22,
            this.repositoryItemSpinEdit19,
            this.repositoryItemSpinEdit20,
            this.repositoryItemSpinEdit21,
            this.repositoryItemSpinEdit22,
            this.repositoryItemSpinEdit23,
            this.repositoryItemComboBox1,
            this.repositoryItemComboBox2,
            this.repositoryItemSpinEdit24,
            this.repositoryItemSpinEdit25,
            this.repositoryItemTextEdit20,
            this.repositoryItemZoomTrackBar1,
            this.repositoryItemPopupContainerEditIndexSetupFields,
            this.repositoryItemTextEdit21,
            this.repositoryItemComboBox3,
            this.repositoryItemPictureEdit1,
            this.repositoryItemPictureEdit2,
            this.repositoryItemMemoEdit2,
            this.repositoryItemCheckEdit11,
            this.repositoryItemTrackBar11,
            this.repositoryItemTextEdit22,
            this.repositoryItemTextEdit23,
            this.repositoryItemPopupContainerEdit1,
            this.repositoryItemCheckEdit12,
            this.repositoryItemComboBox4,
            this.repositoryItemCheckEdit14,
            this.repositoryItemCheckEdit15,
            this.repositoryItemCheckEdit16,
            this.repositoryItemCheckEdit17,
            this.repositoryItemCheckEdit18,
            this.repoItemProfileList,
            this.repositoryItemComboBoxPDFOptions,
            this.repositoryItemTrackBar23,
            this.repositoryItemSpinEdit7,
            this.repositoryItemTrackBar24,
            this.repositoryItemSpinEdit26
            });
            this.ribbonControlMain.StatusBar = this.ribbonStatusBar;
            this.ribbonControlMain.ToolTipController = this.toolTipControllerMain;
            this.ribbonControlMain.TransparentEditorsMode = DevExpress.Utils.DefaultBoolean.True;
            this.ribbonControlMain.ShowCustomizationMenu += new DevExpress.XtraBars.Ribbon.RibbonCustomizationMenuEventHandler(this.ribbonControlMain_ShowCustomizationMenu);
            this.ribbonControlMain.SelectedPageChanged += new System.EventHandler(this.ribbonControlMain_SelectedPageChanged);
            this.ribbonControlMain.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ribbonControlMain_MouseClick);
            this.ribbonControlMain.MouseLeave += new System.EventHandler(this.ribbonControlMain_MouseLeave);
            this.menuApplication.BottomPaneControlContainer = this.popupControlContainerApplicationMenuFooter;
            this.menuApplication.ItemLinks.Add(this.barSubItemMRUJobs, "R");
            this.menuApplication.ItemLinks.Add(this.barButtonItemOpenJob, true, "O");
            this.menuApplication.ItemLinks.Add(this.barSubItemApplicationMenuNew, "N");
            this.menuApplication.ItemLinks.Add(this.barButtonItemCloseJob, "C");
            this.menuApplication.ItemLinks.Add(this.barSubItemApplicationMenuSave, true, "S");
            this.menuApplication.ItemLinks.Add(this.barSubItemPublish, "PL");
            this.menuApplication.ItemLinks.Add(this.barSubItemApplicationMenuDelete, "D");
            this.menuApplication.ItemLinks.Add(this.barSubItemApplicationMenuExport, true, "E");
            this.menuApplication.ItemLinks.Add(this.barSubItemApplicationMenuImport, "I");
            this.menuApplication.ItemLinks.Add(this.barButtonItemPrint, true, "PR");
            this.menuApplication.Name = "menuApplication";
            this.menuApplication.Ribbon = this.ribbonControlMain;
            this.menuApplication.RightPaneControlContainer = this.mruJobsPopupControlContainer;
            this.menuApplication.ShowRightPane = true;
            this.popupControlContainerApplicationMenuFooter.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.popupControlContainerApplicationMenuFooter.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.popupControlContainerApplicationMenuFooter, "popupControlContainerApplicationMenuFooter");
            this.popupControlContainerApplicationMenuFooter.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.popupControlContainerApplicationMenuFooter.Controls.Add(this.flowLayoutPanelAppMenuBottom);
            this.popupControlContainerApplicationMenuFooter.Name = "popupControlContainerApplicationMenuFooter";
            this.popupControlContainerApplicationMenuFooter.Ribbon = this.ribbonControlMain;
            resources.ApplyResources(this.flowLayoutPanelAppMenuBottom, "flowLayoutPanelAppMenuBottom");
            this.flowLayoutPanelAppMenuBottom.Controls.Add(this.buttonApplicationMenuExit);
            this.flowLayoutPanelAppMenuBottom.Controls.Add(this.buttonApplicationMenuOptions);
            this.flowLayoutPanelAppMenuBottom.Name = "flowLayoutPanelAppMenuBottom";
            this.buttonApplicationMenuExit.AutoWidthInLayoutControl = true;
            this.buttonApplicationMenuExit.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.exit_16x16;
            resources.ApplyResources(this.buttonApplicationMenuExit, "buttonApplicationMenuExit");
            this.buttonApplicationMenuExit.Name = "buttonApplicationMenuExit";
            this.buttonApplicationMenuExit.Click += new System.EventHandler(this.buttonApplicationMenuExit_Click);
            this.buttonApplicationMenuOptions.AutoWidthInLayoutControl = true;
            this.buttonApplicationMenuOptions.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_16x16;
            resources.ApplyResources(this.buttonApplicationMenuOptions, "buttonApplicationMenuOptions");
            this.buttonApplicationMenuOptions.Name = "buttonApplicationMenuOptions";
            this.buttonApplicationMenuOptions.Click += new System.EventHandler(this.buttonApplicationMenuOptions_Click);
            resources.ApplyResources(barSubItemMRUJobs, "barSubItemMRUJobs");
            this.barSubItemMRUJobs.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barSubItemMRUJobs.Id = 269;
            this.barSubItemMRUJobs.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barListItemMRUJobs)});
            this.barSubItemMRUJobs.Name = "barSubItemMRUJobs";
            this.barSubItemMRUJobs.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(barListItemMRUJobs, "barListItemMRUJobs");
            this.barListItemMRUJobs.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barListItemMRUJobs.Id = 272;
            this.barListItemMRUJobs.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesText;
            this.barListItemMRUJobs.Name = "barListItemMRUJobs";
            this.barListItemMRUJobs.ShowChecks = true;
            this.barListItemMRUJobs.ShowNumbers = true;
            this.barListItemMRUJobs.Strings.AddRange(new object[] {
            "My Job 01",
            "My Job 02"});
            resources.ApplyResources(barButtonItemOpenJob, "barButtonItemOpenJob");
            this.barButtonItemOpenJob.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemOpenJob.Id = 224;
            this.barButtonItemOpenJob.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.job_16x16;
            this.barButtonItemOpenJob.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.job_32x32;
            this.barButtonItemOpenJob.Name = "barButtonItemOpenJob";
            resources.ApplyResources(barSubItemApplicationMenuNew, "barSubItemApplicationMenuNew");
            this.barSubItemApplicationMenuNew.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barSubItemApplicationMenuNew.Id = 216;
            this.barSubItemApplicationMenuNew.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_16x16;
            this.barSubItemApplicationMenuNew.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_32x32;
            this.barSubItemApplicationMenuNew.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemNewJob, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "NE", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemNewBatch, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "NW", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemNewDocument, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "ND", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemNewScanProfile, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "NS", "")});
            this.barSubItemApplicationMenuNew.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesTextDescription;
            this.barSubItemApplicationMenuNew.Name = "barSubItemApplicationMenuNew";
            resources.ApplyResources(barButtonItemNewJob, "barButtonItemNewJob");
            this.barButtonItemNewJob.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
            this.barButtonItemNewJob.Enabled = false;
            this.barButtonItemNewJob.Id = 117;
            this.barButtonItemNewJob.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_job_16x16;
            this.barButtonItemNewJob.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_job_32x32;
            this.barButtonItemNewJob.Name = "barButtonItemNewJob";
            resources.ApplyResources(barButtonItemNewBatch, "barButtonItemNewBatch");
            this.barButtonItemNewBatch.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barButtonItemNewBatch.Enabled = false;
            this.barButtonItemNewBatch.Id = 3;
            this.barButtonItemNewBatch.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_batch_16x16;
            this.barButtonItemNewBatch.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_batch_32x32;
            this.barButtonItemNewBatch.Name = "barButtonItemNewBatch";
            resources.ApplyResources(barButtonItemNewDocument, "barButtonItemNewDocument");
            this.barButtonItemNewDocument.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barButtonItemNewDocument.Enabled = false;
            this.barButtonItemNewDocument.Id = 4;
            this.barButtonItemNewDocument.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_document_16x16;
            this.barButtonItemNewDocument.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_document_32x32;
            this.barButtonItemNewDocument.Name = "barButtonItemNewDocument";
            resources.ApplyResources(barButtonItemNewScanProfile, "barButtonItemNewScanProfile");
            this.barButtonItemNewScanProfile.CategoryGuid = new System.Guid("8a91dccc-a24e-4f67-ab89-fdd5c8d94a1e");
            this.barButtonItemNewScanProfile.Id = 265;
            this.barButtonItemNewScanProfile.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_scan_profile_16x16;
            this.barButtonItemNewScanProfile.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_scan_profile_32x32;
            this.barButtonItemNewScanProfile.Name = "barButtonItemNewScanProfile";
            resources.ApplyResources(barButtonItemCloseJob, "barButtonItemCloseJob");
            this.barButtonItemCloseJob.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemCloseJob.Id = 219;
            this.barButtonItemCloseJob.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.close_16x16;
            this.barButtonItemCloseJob.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.close_32x32;
            this.barButtonItemCloseJob.Name = "barButtonItemCloseJob";
            resources.ApplyResources(barSubItemApplicationMenuSave, "barSubItemApplicationMenuSave");
            this.barSubItemApplicationMenuSave.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barSubItemApplicationMenuSave.Id = 218;
            this.barSubItemApplicationMenuSave.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_16x16;
            this.barSubItemApplicationMenuSave.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_32x32;
            this.barSubItemApplicationMenuSave.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemSaveJobAs, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "SA", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemSaveJobAsTemplate, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "SV", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemSaveScanProfile, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "SE", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemSaveScanProfileAs, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "SS", "")});
            this.barSubItemApplicationMenuSave.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesTextDescription;
            this.barSubItemApplicationMenuSave.Name = "barSubItemApplicationMenuSave";
            resources.ApplyResources(barButtonItemSaveJobAs, "barButtonItemSaveJobAs");
            this.barButtonItemSaveJobAs.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemSaveJobAs.Id = 225;
            this.barButtonItemSaveJobAs.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_job_as_16x16;
            this.barButtonItemSaveJobAs.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_job_as_32x32;
            this.barButtonItemSaveJobAs.Name = "barButtonItemSaveJobAs";
            resources.ApplyResources(barButtonItemSaveJobAsTemplate, "barButtonItemSaveJobAsTemplate");
            this.barButtonItemSaveJobAsTemplate.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemSaveJobAsTemplate.Id = 226;
            this.barButtonItemSaveJobAsTemplate.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_job_as_template_16x16;
            this.barButtonItemSaveJobAsTemplate.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_job_as_template_32x32;
            this.barButtonItemSaveJobAsTemplate.Name = "barButtonItemSaveJobAsTemplate";
            resources.ApplyResources(barButtonItemSaveScanProfile, "barButtonItemSaveScanProfile");
            this.barButtonItemSaveScanProfile.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemSaveScanProfile.Id = 227;
            this.barButtonItemSaveScanProfile.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_scan_profile_16x16;
            this.barButtonItemSaveScanProfile.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_scan_profile_32x32;
            this.barButtonItemSaveScanProfile.Name = "barButtonItemSaveScanProfile";
            resources.ApplyResources(barButtonItemSaveScanProfileAs, "barButtonItemSaveScanProfileAs");
            this.barButtonItemSaveScanProfileAs.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemSaveScanProfileAs.Id = 228;
            this.barButtonItemSaveScanProfileAs.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_scan_profile_as_16x16;
            this.barButtonItemSaveScanProfileAs.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.save_scan_profile_as_32x32;
            this.barButtonItemSaveScanProfileAs.Name = "barButtonItemSaveScanProfileAs";
            resources.ApplyResources(barSubItemPublish, "barSubItemPublish");
            this.barSubItemPublish.Id = 654;
            this.barSubItemPublish.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.publish_32x32;
            this.barSubItemPublish.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPublishJob),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPublishJobAsTemplate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPublishScanProfiles)});
            this.barSubItemPublish.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesTextDescription;
            this.barSubItemPublish.Name = "barSubItemPublish";
            resources.ApplyResources(barButtonItemPublishJob, "barButtonItemPublishJob");
            this.barButtonItemPublishJob.Id = 647;
            this.barButtonItemPublishJob.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.publishjob_32x32;
            this.barButtonItemPublishJob.Name = "barButtonItemPublishJob";
            this.barButtonItemPublishJob.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            resources.ApplyResources(barButtonItemPublishJobAsTemplate, "barButtonItemPublishJobAsTemplate");
            this.barButtonItemPublishJobAsTemplate.Id = 648;
            this.barButtonItemPublishJobAsTemplate.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.publishjobas_32x32;
            this.barButtonItemPublishJobAsTemplate.Name = "barButtonItemPublishJobAsTemplate";
            this.barButtonItemPublishJobAsTemplate.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            resources.ApplyResources(barButtonItemPublishScanProfiles, "barButtonItemPublishScanProfiles");
            this.barButtonItemPublishScanProfiles.Id = 670;
            this.barButtonItemPublishScanProfiles.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.publishscanprofile_16x16;
            this.barButtonItemPublishScanProfiles.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.publish_scan_profile_32x32;
            this.barButtonItemPublishScanProfiles.Name = "barButtonItemPublishScanProfiles";
            this.barButtonItemPublishScanProfiles.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
            resources.ApplyResources(barSubItemApplicationMenuDelete, "barSubItemApplicationMenuDelete");
            this.barSubItemApplicationMenuDelete.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barSubItemApplicationMenuDelete.Id = 220;
            this.barSubItemApplicationMenuDelete.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_object_16x16;
            this.barSubItemApplicationMenuDelete.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_object_32x32;
            this.barSubItemApplicationMenuDelete.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemDeleteJob, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "DE", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemDeleteJobTemplate, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "DL", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemDeleteBatch, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "DT", ""),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.KeyTip, this.barButtonItemApplicationMenuDelete, "", false, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.Standard, "DD", "")});
            this.barSubItemApplicationMenuDelete.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.LargeImagesTextDescription;
            this.barSubItemApplicationMenuDelete.Name = "barSubItemApplicationMenuDelete";
            resources.ApplyResources(barButtonItemDeleteJob, "barButtonItemDeleteJob");
            this.barButtonItemDeleteJob.CategoryGuid = new System.Guid("512f2d1f-cfc7-4e0d-aef4-72e09600ee67");
            this.barButtonItemDeleteJob.CloseSubMenuOnClickMode = DevExpress.Utils.DefaultBoolean.False;
            this.barButtonItemDeleteJob.Enabled = false;
            this.barButtonItemDeleteJob.Id = 119;
            this.barButtonItemDeleteJob.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_job_16x16;
            this.barButtonItemDeleteJob.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_job_32x32;
            this.barButtonItemDeleteJob.Name = "barButtonItemDeleteJob";
            this.barButtonItemDeleteJob.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            resources.ApplyResources(barButtonItemDeleteJobTemplate, "barButtonItemDeleteJobTemplate");
            this.barButtonItemDeleteJobTemplate.Enabled = false;
            this.barButtonItemDeleteJobTemplate.Id = 505;
            this.barButtonItemDeleteJobTemplate.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_job_template_16x16;
            this.barButtonItemDeleteJobTemplate.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_job_template_32x32;
            this.barButtonItemDeleteJobTemplate.Name = "barButtonItemDeleteJobTemplate";
            resources.ApplyResources(barButtonItemDeleteBatch, "barButtonItemDeleteBatch");
            this.barButtonItemDeleteBatch.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemDeleteBatch.Id = 229;
            this.barButtonItemDeleteBatch.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_batch_16x16;
            this.barButtonItemDeleteBatch.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_batch_32x32;
            this.barButtonItemDeleteBatch.Name = "barButtonItemDeleteBatch";
            resources.ApplyResources(barButtonItemApplicationMenuDelete, "barButtonItemApplicationMenuDelete");
            this.barButtonItemApplicationMenuDelete.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemApplicationMenuDelete.Id = 230;
            this.barButtonItemApplicationMenuDelete.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_document_16x16;
            this.barButtonItemApplicationMenuDelete.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_document_32x32;
            this.barButtonItemApplicationMenuDelete.Name = "barButtonItemApplicationMenuDelete";
            resources.ApplyResources(barSubItemApplicationMenuExport, "barSubItemApplicationMenuExport");
            this.barSubItemApplicationMenuExport.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barSubItemApplicationMenuExport.Id = 221;
            this.barSubItemApplicationMenuExport.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.export_16x16;
            this.barSubItemApplicationMenuExport.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.export_32x32;
            this.barSubItemApplicationMenuExport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExportJob),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemExportScannerProfiles)});
            this.barSubItemApplicationMenuExport.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.SmallImagesText;
            this.barSubItemApplicationMenuExport.Name = "barSubItemApplicationMenuExport";
            this.barSubItemApplicationMenuExport.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(barButtonItemExportJob, "barButtonItemExportJob");
            this.barButtonItemExportJob.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemExportJob.Id = 231;
            this.barButtonItemExportJob.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.export_job_16x16;
            this.barButtonItemExportJob.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.export_job_32x32;
            this.barButtonItemExportJob.Name = "barButtonItemExportJob";
            resources.ApplyResources(barButtonItemExportScannerProfiles, "barButtonItemExportScannerProfiles");
            this.barButtonItemExportScannerProfiles.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemExportScannerProfiles.Id = 232;
            this.barButtonItemExportScannerProfiles.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.export_scanner_profiles_16x16;
            this.barButtonItemExportScannerProfiles.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.export_scanner_profiles_32x32;
            this.barButtonItemExportScannerProfiles.Name = "barButtonItemExportScannerProfiles";
            resources.ApplyResources(barSubItemApplicationMenuImport, "barSubItemApplicationMenuImport");
            this.barSubItemApplicationMenuImport.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barSubItemApplicationMenuImport.Id = 222;
            this.barSubItemApplicationMenuImport.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.import_16x16;
            this.barSubItemApplicationMenuImport.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.import_32x32;
            this.barSubItemApplicationMenuImport.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImportJob),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemImportScannerProfiles)});
            this.barSubItemApplicationMenuImport.MenuDrawMode = DevExpress.XtraBars.MenuDrawMode.SmallImagesText;
            this.barSubItemApplicationMenuImport.Name = "barSubItemApplicationMenuImport";
            this.barSubItemApplicationMenuImport.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            resources.ApplyResources(barButtonItemImportJob, "barButtonItemImportJob");
            this.barButtonItemImportJob.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemImportJob.Id = 233;
            this.barButtonItemImportJob.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.import_job_16x16;
            this.barButtonItemImportJob.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.import_job_32x32;
            this.barButtonItemImportJob.Name = "barButtonItemImportJob";
            resources.ApplyResources(barButtonItemImportScannerProfiles, "barButtonItemImportScannerProfiles");
            this.barButtonItemImportScannerProfiles.CategoryGuid = new System.Guid("10331b71-7a49-48e4-91e2-1b26f1ba9031");
            this.barButtonItemImportScannerProfiles.Id = 234;
            this.barButtonItemImportScannerProfiles.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.import_scanner_profiles_16x16;
            this.barButtonItemImportScannerProfiles.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.import_scanner_profiles_32x32;
            this.barButtonItemImportScannerProfiles.Name = "barButtonItemImportScannerProfiles";
            resources.ApplyResources(barButtonItemPrint, "barButtonItemPrint");
            this.barButtonItemPrint.CategoryGuid = new System.Guid("f8b232ac-bcbb-4456-b303-92af96529377");
            this.barButtonItemPrint.Id = 205;
            this.barButtonItemPrint.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.print_16x16;
            this.barButtonItemPrint.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.print_32x32;
            this.barButtonItemPrint.Name = "barButtonItemPrint";
            this.barButtonItemPrint.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
            this.barButtonItemPrint.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.mruJobsPopupControlContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.mruJobsPopupControlContainer.Controls.Add(this.mruJobsList);
            this.mruJobsPopupControlContainer.Controls.Add(this.mruJobsLabel);
            this.mruJobsPopupControlContainer.Controls.Add(this.mruJobsPanel);
            resources.ApplyResources(this.mruJobsPopupControlContainer, "mruJobsPopupControlContainer");
            this.mruJobsPopupControlContainer.Name = "mruJobsPopupControlContainer";
            this.mruJobsPopupControlContainer.Ribbon = this.ribbonControlMain;
            resources.ApplyResources(this.mruJobsList, "mruJobsList");
            this.mruJobsList.Name = "mruJobsList";
            this.mruJobsLabel.Appearance.Font = ((System.Drawing.Font)(resources.GetObject("mruJobsLabel.Appearance.Font")));
            this.mruJobsLabel.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.mruJobsLabel, "mruJobsLabel");
            this.mruJobsLabel.LineLocation = DevExpress.XtraEditors.LineLocation.Bottom;
            this.mruJobsLabel.LineVisible = true;
            this.mruJobsLabel.Name = "mruJobsLabel";
            this.mruJobsPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            resources.ApplyResources(this.mruJobsPanel, "mruJobsPanel");
            this.mruJobsPanel.Name = "mruJobsPanel";
            resources.ApplyResources(barButtonItemScanOne, "barButtonItemScanOne");
            this.barButtonItemScanOne.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barButtonItemScanOne.Enabled = false;
            this.barButtonItemScanOne.Id = 0;
            this.barButtonItemScanOne.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.scan_page_16x16;
            this.barButtonItemScanOne.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.scan_page_32x32;
            this.barButtonItemScanOne.Name = "barButtonItemScanOne";
            resources.ApplyResources(barButtonItemScanAll, "barButtonItemScanAll");
            this.barButtonItemScanAll.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barButtonItemScanAll.Enabled = false;
            this.barButtonItemScanAll.Id = 1;
            this.barButtonItemScanAll.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.scan_batch_16x16;
            this.barButtonItemScanAll.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.scan_batch_32x32;
            this.barButtonItemScanAll.Name = "barButtonItemScanAll";
            resources.ApplyResources(barButtonItemStopScan, "barButtonItemStopScan");
            this.barButtonItemStopScan.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barButtonItemStopScan.Enabled = false;
            this.barButtonItemStopScan.Id = 2;
            this.barButtonItemStopScan.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.stop_scanner_16x16;
            this.barButtonItemStopScan.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.stop_scanner_32x32;
            this.barButtonItemStopScan.Name = "barButtonItemStopScan";
            this.barButtonItemIndexKeyfromImage.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(barButtonItemIndexKeyfromImage, "barButtonItemIndexKeyfromImage");
            this.barButtonItemIndexKeyfromImage.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barButtonItemIndexKeyfromImage.Enabled = false;
            this.barButtonItemIndexKeyfromImage.Id = 5;
            this.barButtonItemIndexKeyfromImage.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.key_from_image_16x16;
            this.barButtonItemIndexKeyfromImage.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.key_from_image_32x32;
            this.barButtonItemIndexKeyfromImage.Name = "barButtonItemIndexKeyfromImage";
            resources.ApplyResources(barButtonItemReleaseBatch, "barButtonItemReleaseBatch");
            this.barButtonItemReleaseBatch.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barButtonItemReleaseBatch.Enabled = false;
            this.barButtonItemReleaseBatch.Id = 6;
            this.barButtonItemReleaseBatch.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.batch_release_16x16;
            this.barButtonItemReleaseBatch.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.batch_release_32x32;
            this.barButtonItemReleaseBatch.Name = "barButtonItemReleaseBatch";
            resources.ApplyResources(barButtonItemViewToolMagnifier, "barButtonItemViewToolMagnifier");
            this.barButtonItemViewToolMagnifier.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barButtonItemViewToolMagnifier.Enabled = false;
            this.barButtonItemViewToolMagnifier.Id = 7;
            this.barButtonItemViewToolMagnifier.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.magnifier_16x16;
            this.barButtonItemViewToolMagnifier.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.magnifier_32x32;
            this.barButtonItemViewToolMagnifier.Name = "barButtonItemViewToolMagnifier";
            resources.ApplyResources(barButtonItemViewToolSelect, "barButtonItemViewToolSelect");
            this.barButtonItemViewToolSelect.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barButtonItemViewToolSelect.Enabled = false;
            this.barButtonItemViewToolSelect.Id = 8;
            this.barButtonItemViewToolSelect.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.select_16x16;
            this.barButtonItemViewToolSelect.ImageOptions.LargeImage = global::Galtarix.Eclipse.MainForm.Properties.Resources.select_32x32;
            this.barButtonItemViewToolSelect.Name = "barButtonItemViewToolSelect";
            resources.ApplyResources(barEditItemScanningBatch, "barEditItemScanningBatch");
            this.barEditItemScanningBatch.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barEditItemScanningBatch.Edit = this.repositoryItemTextEdit1;
            this.barEditItemScanningBatch.Enabled = false;
            this.barEditItemScanningBatch.Id = 9;
            this.barEditItemScanningBatch.Name = "barEditItemScanningBatch";
            resources.ApplyResources(repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            resources.ApplyResources(barEditItemScanningDocument, "barEditItemScanningDocument");
            this.barEditItemScanningDocument.Edit = this.repositoryItemTextEdit20;
            this.barEditItemScanningDocument.Enabled = false;
            this.barEditItemScanningDocument.Id = 478;
            this.barEditItemScanningDocument.Name = "barEditItemScanningDocument";
            resources.ApplyResources(repositoryItemTextEdit20, "repositoryItemTextEdit20");
            this.repositoryItemTextEdit20.Mask.EditMask = resources.GetString("repositoryItemTextEdit20.Mask.EditMask");
            this.repositoryItemTextEdit20.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEdit20.Mask.MaskType")));
            this.repositoryItemTextEdit20.Mask.ShowPlaceHolders = ((bool)(resources.GetObject("repositoryItemTextEdit20.Mask.ShowPlaceHolders")));
            this.repositoryItemTextEdit20.Name = "repositoryItemTextEdit20";
            resources.ApplyResources(barEditItemCurrentDocument, "barEditItemCurrentDocument");
            this.barEditItemCurrentDocument.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barEditItemCurrentDocument.Edit = this.repositoryItemTextEdit2;
            this.barEditItemCurrentDocument.Enabled = false;
            this.barEditItemCurrentDocument.Id = 10;
            this.barEditItemCurrentDocument.Name = "barEditItemCurrentDocument";
            resources.ApplyResources(repositoryItemTextEdit2, "repositoryItemTextEdit2");
            this.repositoryItemTextEdit2.Mask.EditMask = resources.GetString("repositoryItemTextEdit2.Mask.EditMask");
            this.repositoryItemTextEdit2.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEdit2.Mask.MaskType")));
            this.repositoryItemTextEdit2.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemTextEdit2.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            resources.ApplyResources(barEditItemCurrentJob, "barEditItemCurrentJob");
            this.barEditItemCurrentJob.CategoryGuid = new System.Guid("2a7c12cc-a23f-4b0e-a0d7-8eeb94223187");
            this.barEditItemCurrentJob.Edit = this.repositoryItemComboBoxCurrentJob;
            this.barEditItemCurrentJob.Enabled = false;
            this.barEditItemCurrentJob.Id = 11;
            this.barEditItemCurrentJob.Name = "barEditItemCurrentJob";
            resources.ApplyResources(repositoryItemComboBoxCurrentJob, "repositoryItemComboBoxCurrentJob");
            this.repositoryItemComboBoxCurrentJob.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBoxCurrentJob.Buttons"))))});
            this.repositoryItemComboBoxCurrentJob.DropDownRows = 25;
            this.repositoryItemComboBoxCurrentJob.Name = "repositoryItemComboBoxCurrentJob";
            this.repositoryItemComboBoxCurrentJob.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.barButtonItemScanSettingsColorModeBW.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(barButtonItemScanSettingsColorModeBW, "barButtonItemScanSettingsColorModeBW");
            this.barButtonItemScanSettingsColorModeBW.CategoryGuid = new System.Guid("1cf108f3-ff2e-4e49-9043-b7239f74d8a7");
            this.barButtonItemScanSettingsColorModeBW.DropDownControl = this.menuBWModeSetup;
            this.barButtonItemScanSettingsColorModeBW.Enabled = false;
            this.barButtonItemScanSettingsColorModeBW.GroupIndex = 21;
            this.barButtonItemScanSettingsColorModeBW.Id = 13;
            this.barButtonItemScanSettingsColorModeBW.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.color_mode_bw_16x16;
            this.barButtonItemScanSettingsColorModeBW.Name = "barButtonItemScanSettingsColorModeBW";
            this.barButtonItemScanSettingsColorModeBW.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithoutText;
            this.menuBWModeSetup.ItemLinks.Add(this.barButtonItemColorDropOutOffForBW, "C");
            this.menuBWModeSetup.ItemLinks.Add(this.barCheckItemRedColorDropOutForBW, "DR");
            this.menuBWModeSetup.ItemLinks.Add(this.barCheckItemGreenColorDropOutForBW, "DO");
            this.menuBWModeSetup.ItemLinks.Add(this.barCheckItemBlueColorDropOutForBW, "DP");
            this.menuBWModeSetup.Name = "menuBWModeSetup";
            this.menuBWModeSetup.Ribbon = this.ribbonControlMain;
            this.barButtonItemColorDropOutOffForBW.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            resources.ApplyResources(barButtonItemColorDropOutOffForBW, "barButtonItemColorDropOutOffForBW");
            this.barButtonItemColorDropOutOffForBW.Id = 426;
            this.barButtonItemColorDropOutOffForBW.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_out_off_16x16;
            this.barButtonItemColorDropOutOffForBW.Name = "barButtonItemColorDropOutOffForBW";
            resources.ApplyResources(barCheckItemRedColorDropOutForBW, "barCheckItemRedColorDropOutForBW");
            this.barCheckItemRedColorDropOutForBW.Id = 420;
            this.barCheckItemRedColorDropOutForBW.ImageOptions.Image = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_out_red_16x16;
            this.barCheckItemRedColorDropOutForBW.Name = "barCheckItemRedColorDropOutForBW";
            resources.ApplyResources(barCheckItemGreenColorDropOutForBW, "barCheckItemGreenColorDropOutForBW");
        }

        #endregion -- Private Methods --
    }
}
