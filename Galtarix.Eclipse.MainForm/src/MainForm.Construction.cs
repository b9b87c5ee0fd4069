using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors.Controls;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.Events;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.MainForm.Properties;
using Galtarix.Eclipse.Tools;
using Galtarix.VRS.UI.Common.OEMBase;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Galtarix.Eclipse.MainForm
{
	public partial class MainForm : RibbonForm, IRibbonForm, IMainForm, IMessageFilter
	{
		private readonly Size LargeThemeItemSize = new Size(41, 41);

		private readonly Size SmallThemeItemSize = new Size(17, 17);

		private EclipseRibbonItemID m_ribbonItemIDShownEditor = EclipseRibbonItemID.NoID;

        private bool m_isFirstRunFormClosing = true;
		private bool m_isFirstRunFormClosed = true;
		private string lastestNormalThemeName = string.Empty;

		private Dictionary<EclipseRibbonItemID, string> m_OriginalRibbonItemsSuperTips = new Dictionary<EclipseRibbonItemID, string>();

		private SortedList<EclipseRibbonItemID, EclipseRibbonItemID> OneItemConstraintList = new SortedList<EclipseRibbonItemID, EclipseRibbonItemID>();

		private DevExpress.Utils.ToolTipController m_balloonToolTipController = CreateBalloonToolTipController();

		private EclipseRibbonItemID MarkedRibbonItemIDForShowingBalloon = EclipseRibbonItemID.NoID;

		public MainForm()
		{
			InitializeComponent();

			groupHomeZonalOCR.Text = groupJobSetup_OCR.Text;
			barButtonItemHomeZonalOCRSetup.Caption = barButtonItemZonalOCRSetup.Caption;

			string strTooltips = TooltipsResources.barButtonItemZonalOCRSetup;
			if (strTooltips != null)
			{
				DevExpress.Utils.SuperToolTip toolTip = new DevExpress.Utils.SuperToolTip();
				DevExpress.Utils.ToolTipItem toolTipItem = new DevExpress.Utils.ToolTipItem
				{
					Text = strTooltips
				};
				toolTip.Items.Add(toolTipItem);
				barButtonItemHomeZonalOCRSetup.SuperTip = toolTip;
			}
		}

		public void InitMainForm(ThemeSettings theme,
			LogManager                           logManager,
			OEMResourceManager                   oemResourceManager,
			AppSettingsManager                   appSettingsManager,
			IOEMSplashStatusManager oSplashStatusManager)
		{
			this.Theme              = theme;
			this.LogManager         = logManager;
			this.OEMResourceManager = oemResourceManager;
			this.AppSettingsManager = appSettingsManager;
			this.SplashStatusManager = oSplashStatusManager;

			this.ResetFieldsAndProperties();

			if (this.RightToLeft == RightToLeft.Yes)
			{
				this.flowLayoutPanelAppMenuBottom.RightToLeft = RightToLeft.Yes;

				this.buttonApplicationMenuOptions.Location = new Point(0, 0);
				this.buttonApplicationMenuOptions.Anchor   = AnchorStyles.Top | AnchorStyles.Right;

				this.buttonApplicationMenuExit.Location = new Point(0, 0);
				this.buttonApplicationMenuExit.Anchor   = AnchorStyles.Top | AnchorStyles.Right;

				this.mruJobsPopupControlContainer.RightToLeft = RightToLeft.Yes;
				this.mruJobsLabel.Left = 0;
			}

			this.IntializeRibbonBarGlyphs();
			this.InitializeBarEditItemComboBoxBehavior();
			this.InitializeUndoListControl();

			this.skinRibbonGalleryBarItemMain.GalleryItemClick += new DevExpress.XtraBars.Ribbon.GalleryItemClickEventHandler(SkinRibbonGalleryBarItem_GalleryItemClick);
		}

		private void SkinRibbonGalleryBarItem_GalleryItemClick(object sender, DevExpress.XtraBars.Ribbon.GalleryItemClickEventArgs e)
		{
			string themeName = (string)e.Item.Value;
			if (string.IsNullOrEmpty(themeName))
			{
				themeName = e.Item.Caption;
			}

			ThemesManager.CurrentTheme.Name = themeName;
			ThemesManager.RaiseThemeChanged(themeName);
		}

		/// <summary>
		/// Sets up editor behavior so that:
		/// - The combobox popup opens when the user enters the combobox via keyboard input.
		/// - The combobox popup opens when the user clicks the combobox.
		/// </summary>
		private void InitializeBarEditItemComboBoxBehavior()
		{
			SetupBarEditItemComboBoxBehavior(this.barEditItemCurrentJob);
			SetupBarEditItemComboBoxBehavior(this.barEditItemGrayCompressionLevel);
			SetupBarEditItemComboBoxBehavior(this.barEditItemScanSettingsDPI);
			SetupBarEditItemComboBoxBehavior(this.barEditItemScanSettingsPaperSize);
			SetupBarEditItemComboBoxBehavior(this.barEditItemImprintingOffset);
			SetupBarEditItemComboBoxBehavior(this.barEditItemImprintingAnnotationFontSize);
			SetupBarEditItemComboBoxBehavior(this.barEditItemImprintingAnnotationFontResolution);
			SetupBarEditItemComboBoxBehavior(this.barEditItemReleaseScript);
			SetupBarEditItemComboBoxBehavior(this.barEditItemPDFOptions);
			SetupBarEditItemComboBoxBehavior(this.barEditItemCurrentVRSScanProfile);
			SetupBarEditItemComboBoxBehavior(this.barEditItemColorCompressionLevel);
			SetupBarEditItemComboBoxBehavior(this.barEditItemIndexSetupType);
			SetupBarEditItemComboBoxBehavior(this.barEditItemDefaultProfile);
			SetupBarEditItemComboBoxBehavior(this.barEditItemIndexSetupFields);

			var releaseScriptItem = GetRibbonItem(EclipseRibbonItemID.ID_ComboBox_ReleaseScript);
			if (releaseScriptItem != null)
			{
				releaseScriptItem.ItemClick += BarEditItemComboBox_ItemClick;
			}
		}

		private void SetupBarEditItemComboBoxBehavior(BarEditItem barEditItem)
		{
			barEditItem.Edit.Enter += BarEditItemComboBox_Enter;
			barEditItem.ItemPress += BarEditItemComboBox_ItemPress;
		}

		private void BarEditItemComboBox_Enter(object sender, EventArgs e)
		{
			ShowComboboxPopup(sender);
		}

		private void BarEditItemComboBox_ItemPress(object sender, ItemClickEventArgs e)
		{
			if (e != null)
			{
				DevExpress.XtraEditors.BaseEdit editor = ActivateEditor(e.Link);
				ShowComboboxPopup(editor);
			}
		}

		private void BarEditItemComboBox_ItemClick(object sender, ItemClickEventArgs e)
		{
			if (e != null)
			{
				DevExpress.XtraEditors.BaseEdit editor = ActivateEditor(e.Item);
				ShowComboboxPopup(editor);
			}
		}

		private void ShowComboboxPopup(object popupEditor)
		{
			DevExpress.XtraEditors.PopupBaseEdit popupEdit = popupEditor as DevExpress.XtraEditors.PopupBaseEdit;
			if (popupEdit != null)
			{
				popupEdit.ShowPopup();
			}
		}

		private DevExpress.XtraEditors.BaseEdit ActivateEditor(BarItem barItem)
		{
			return ActivateEditor(barItem.Links[0]);
		}

		private DevExpress.XtraEditors.BaseEdit ActivateEditor(BarItemLink barItemLink)
		{
			if (this.InvokeRequired)
			{
				ActivateEditorCallback callback = new ActivateEditorCallback(ActivateEditor);
				DevExpress.XtraEditors.BaseEdit editor = (DevExpress.XtraEditors.BaseEdit)this.Invoke(callback, new object[] { barItemLink });
				return editor;
			}

			barItemLink.Focus();
			return ((BarEditItemLink)barItemLink).ActiveEditor;
		}

		private void IntializeRibbonBarGlyphs()
		{
			this.groupHome_Batch.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_batch_16x16;
			this.groupHome_Scan.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.scan_page_16x16;
			this.groupHome_Document.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_document_16x16;
			this.groupHome_Index.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.key_from_image_16x16;
			this.groupHome_Release.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.batch_release_16x16;
			this.groupScanSettings_Settings.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.vrs_16x16;
			this.groupScanSettings_Scan.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.scan_page_16x16;
			this.groupScanSettings_Detail.Glyph = null;
			this.groupScanSettings_Feeder.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.adf_16x16;
			this.groupScanSettings_Sides.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.simplex_16x16;
			this.groupScanSettings_PaperSize.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.portrait_16x16;
			this.groupScanSettings_Orientation.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.rotate_00_16x16;
			this.groupScanSettings_AutoResolve.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.import_scanner_profiles_16x16;
            this.groupScanSettings_Reset.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.reset_vrs_16x16;
			this.groupScanSettings_Scanner.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.adf_16x16;
            this.groupVrsScanSettings_AutoCorrections.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.auto_rotate_16x16;
            this.groupVrsScanSettings_Clarity.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.brightness_16x16;
            this.groupVrsScanSettings_BWFilters.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity4_16x16;
            this.groupVrsScanSettings_Reset.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.reset_vrs_16x16;
            this.groupVrsScanColorSettings_ColorDetection.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.color_lots_16x16;
            this.groupVrsScanColorSettings_Background.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.smoothing_16x16;
            this.groupVrsScanColorSettings_Reset.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.reset_vrs_16x16;
			this.groupDocument_Current.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_document_16x16;
			this.groupDocument_Corrections.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.delete_document_16x16;
			this.groupRescan_Rescan.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.rescan_multi_page_16x16;
			this.groupRescan_RescanSettings.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.adf_16x16;
			this.groupVrsCorrections_Corrections.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.vrs_16x16;
			this.groupVrsCorrections_AutomaticCorrections.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.edge_cleanup_16x16;
			this.groupVrsCorrections_ManualCorrections.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.vrs_rotate_180_16x16;
			this.groupVrsCorrections_Clarity.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.brightness_16x16;
			this.groupVrsCorrections_BWFilters.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.blank_sensitivity4_16x16;
			this.groupVrsCorrections_Reset.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.reset_vrs_16x16;
			this.groupVrsColorCorrections_Background.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.smoothing_16x16;
            this.groupVrsColorCorrections_Reset.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.reset_vrs_16x16;
			this.groupJobSetup_Destination.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_job_16x16;
			this.groupJobSetup_Profile.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.new_scan_profile_16x16;
			this.groupJobSetup_Raw.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.color_mode_color_16x16;
			this.groupJobSetup_Separation.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.patch_code_ii_16x16;
			this.groupJobSetup_ImprintingAndAnnotation.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.drop_down_16x16;
			this.groupJobSetup_Release.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.setup_16x16;
			this.groupBarCodes_Separation.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.bar_code_39_16x16;
			this.groupBarCodes_BarCodes.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.bar_code_128_16x16;
			this.groupBarCodes_DefineBarCodes.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.magnifier_16x16;
			this.groupBarCodes_LinkIndexSetup.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.tutorial_16x16;
			this.groupIndexSetup_IndexFields.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.index_new_16x16;
			this.groupIndexSetup_DefineIndexFields.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.index_16x16;
			this.groupJobSetup_OCR.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.template_ocr_16x16;
			this.groupHelp_Support.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.support_16x16;
			this.groupHelp_License.Glyph = global::Galtarix.Eclipse.MainForm.Properties.Resources.activate_16x16;
		}

		private void InitializeUndoListControl()
		{
            undoMenu.DefaultLabel = Galtarix.Eclipse.MainForm.Properties.Resources.UndoListControl_Cancel;
            undoMenu.MultipleItemsLabelFormat = Galtarix.Eclipse.MainForm.Properties.Resources.UndoListControl_UndoNAction;
            undoMenu.SingleItemLabel = Galtarix.Eclipse.MainForm.Properties.Resources.UndoListControl_Undo1Action;

            redoMenu.DefaultLabel = Galtarix.Eclipse.MainForm.Properties.Resources.UndoListControl_Cancel;
            redoMenu.MultipleItemsLabelFormat = Galtarix.Eclipse.MainForm.Properties.Resources.UndoListControl_RedoNAction;
            redoMenu.SingleItemLabel = Galtarix.Eclipse.MainForm.Properties.Resources.UndoListControl_Redo1Action;
		}

        private void Initialize()
        {
			ApplicationStatus = InitStatus.InitializingModules;

			Control.CheckForIllegalCrossThreadCalls = true;

			//Initialize Theming System
			AppSettingsManager appSettingsManager = AppSettingsManager.GetInstance();
			string themeName = appSettingsManager.ThemeName;
			if (string.IsNullOrEmpty(themeName))
			{
				themeName = "";
			}

			string validSkinName = DevExpress.Skins.SkinManager.Default.GetValidSkinName(themeName);
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(validSkinName);

			TaskEvents.TaskProgressEventArgs taskProgressArgs = new TaskEvents.TaskProgressEventArgs();

			Initialize_LoadAllSuperTips();
			Initialize_LoadAllSpecialSuperTips();

			Initalize_StoreAllSuperTips();

			if (Utilities.IsClearAllKeyTipByCurrentUICulture())
			{
				Initialize_ClearAllKeyTips();
			}

			this.CalcSelectedRibbonTabID();
			this.Initialize_RibbonItemsID();
			this.Initialize_OneItemConstraintRibbonItems();
			this.Initialize_RibbonItemsGroupIndex();

            if (this.m_oSplashStatusManager != null)
            {
                this.m_oSplashStatusManager.SetStatusText(Properties.Resources.MainForm_SplashInitializingModules);
            }

            this.UpdateUI_General();

            this.dockManager.ForceInitialize();

			taskProgressArgs.Text = Properties.Resources.MainForm_SplashInitializingModules;
			TaskEvents.FireTaskProgressEvent(this, taskProgressArgs);

            this.LogManager.Log(this, "Initializing toolkit", LogLevel2.MODULE_INFO);

			// init Toolkit
			Eclipse.Toolkit.ToolkitManager.CurrentControl = this;
			Eclipse.Toolkit.ToolkitManager.MessageBoxShowMethod = EclipseMessageBox.ShowMessage;
			Eclipse.Toolkit.ToolkitManager.CreateSelectScannerDialog = delegate(Eclipse.Toolkit.SelectScannerManager manager)
			{
				return new Eclipse.Toolkit.SelectScanner(manager);
			};
			Eclipse.Toolkit.ToolkitManager.CreateAutoResolveDialog = delegate(Eclipse.Toolkit.AutoResolveDialogManager manager)
			{
				return new Eclipse.Toolkit.AutoResolveDialog(manager);
			};
			Eclipse.Toolkit.ToolkitManager.CreateRegistrationDialog = delegate(Eclipse.Toolkit.RegistrationDialogManager manager)
			{
				return new Eclipse.Toolkit.RegistrationDialog(manager);
			};
			Eclipse.Toolkit.ToolkitManager.CreateActivationDialog = delegate(Eclipse.Toolkit.ActivationDialogManager manager)
			{
				return new Eclipse.Toolkit.ActivationDialog(manager);
			};
			Eclipse.Toolkit.ToolkitManager.CreateActivationNoConnectionDialog = delegate(Eclipse.Toolkit.ActivationNoConnectionDialogManager manager)
			{
				return new Eclipse.Toolkit.ActivationNoConnectionDialog(manager);
			};
			Eclipse.Toolkit.ToolkitManager.CreateDeactivationDialog = delegate(Eclipse.Toolkit.DeactivationDialogManager manager)
			{
				return new Eclipse.Toolkit.DeactivationDialog(manager);
			};
			Eclipse.Toolkit.ToolkitManager.CreateDeactivationNoConnectionDialog = delegate(Eclipse.Toolkit.DeactivationNoConnectionDialogManager manager)
			{
				return new Eclipse.Toolkit.DeactivationNoConnectionDialog(manager);
			};
			Eclipse.Toolkit.ToolkitManager.CreateWelcomeDialog = delegate(Eclipse.Toolkit.Licensing.WelcomeDialogManager manager)
			{
				return new Eclipse.Toolkit.Licensing.WelcomeDialog(manager);
			};
			Eclipse.Toolkit.ToolkitManager.CreateFolderScanDialog = delegate(Eclipse.Toolkit.FolderScanDialogManager manager)
			{
				return new Eclipse.Toolkit.FolderScanDialog(manager);
			};
			Eclipse.Toolkit.ToolkitManager.CallerId = "Express";
			Eclipse.Toolkit.ToolkitManager.InitializeToolkit();

			this.LogManager.Log(this, "Toolkit initialized successfully", LogLevel2.MODULE_INFO);

            this.InitialzieAllManagers();

            this.Initalize_SuperTip();
			this.Initialize_EventHandler();

            this.UpdateUI_Misc();

			RibbonBarManager.CalcVrsViewMode();
			RibbonBarManager.ScanSettings_ChecktoEnableScanSettings();
			RibbonBarManager.Vrs_ChecktoEnableVrsCorrections();
            this.UpdateRole_RibbonVisibleTree();

            RibbonBarManager.UpdateUI_TabsVisible(isResetSelectedTab: true);
            RibbonBarManager.UpdateUI_LockQATMode();
            RibbonBarManager.UpdateUI_ApplicationMenuMode();

            this.Initialize_AddAllItemsToScanProfileBar();
            RibbonBarManager.UpdateUI_ScanProfileBar();
            this.Initialize_UpdateUIByMode();
            this.UpdateUI_ToolbarLocation();
            this.ribbonControlMain.Minimized = m_appSettingsManager.IsRibbonMinimized;

            m_ViewersManager.SetCurrentWorkingMode(EclipseWorkingMode.Scan);

            ApplicationStatus = InitStatus.InitializingCompleted;

            MainForm.Instance = this;

            this.UpdateUI_CheckAccessibility();

            this.LogManager.Log(this, "All managers initialized successfully", LogLevel2.MODULE_INFO);

			TaskEvents.TaskDoneEventArgs taskDoneArgs =
				new TaskEvents.TaskDoneEventArgs(TaskEvents.TaskDoneEventArgs.eTaskType.InitditializingContext);
			TaskEvents.FireTaskDoneEvent(this, taskDoneArgs);

            Galtarix.Eclipse.Tools.EclipseUtilities.InitializeOCR();
			JobsManager.InitOCREngineAndClassifier();

			if (AppSettingsManager.IsFirstLaunch)
			{
				//create associations of predefined profiles and predefined capture profiles for mainform release script
				try
				{
					if (EclipseStorage.Storage.AppMode == AppMode.STANDALONE)
					{
						PriteVik.RestoreFacade.RestorePredefineProfiles(true);
					}
				}
				catch (EclipseException Exc)
				{
					this.LogManager.Log(null, Exc.Message, LogLevel2.ERROR);
					EclipseMessageBox.ShowException(null, Exc);
				}
#if !ENGINE
				// create predefined job Templates
				if (EclipseStorage.Storage.AppMode == AppMode.STANDALONE)
				{
					try
					{
						PriteVik.RestoreFacade.RestorePredefinedJobTemplates(true);
					}
					catch (EclipseException Exc)
					{
						this.LogManager.Log(null, Exc.Message, LogLevel2.ERROR);
						EclipseMessageBox.ShowException(null, Exc);
					}

					// create predefined Jobs
					try
					{
						PriteVik.RestoreFacade.RestorePredefinedJobs(true);
					}
					catch (EclipseException Exc)
					{
						this.LogManager.Log(null, Exc.Message, LogLevel2.ERROR);
						EclipseMessageBox.ShowException(null, Exc);
					}
				}
#endif
			}

			ResolveScanProfiles();

			RibbonBarManager.UpdateUI_QAT();

            AppSettingsManager.IsFirstLaunch = false;
            AppSettingsManager.SaveSettings();
        }

		private void InitializeStorage()
		{
			AppMode appMode = AppMode.REMOTE;
			if (Toolkit.Utils.GetInstallationType() == "STANDALONE")
			{
				appMode = AppMode.STANDALONE;
			}

			if (appMode == AppMode.REMOTE)
			{
				EclipseStorage.Remote.ConnectionAutoResolveManager.CreateConnectionAutoResolveDialog = GeneralUI.Dialog_boxes.ServerFailureDialog.CreateAutoResolveDialog;
				EclipseStorage.Remote.ConnectionAutoResolveManager.MainForm = this;
				if (this.m_oSplashStatusManager != null)
				{
					this.m_oSplashStatusManager.SetStatusText(Properties.Resources.MainForm_SplashConnectingToServer);
				}
			}

			AppSettingsManager.ProductVersion = OEMResourceManager.ProductVersion;

			EclipseStorage.Storage.Init(appMode, AppSettingsManager);
			EclipseStorage.Storage.RegisterCallBacks();
		}

		private void ResolveScanProfiles()
		{
			string currentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();
			if (!string.IsNullOrEmpty(AppSettingsManager.LastUILanguage) && !AppSettingsManager.LastUILanguage.Equals(currentUICulture, StringComparison.CurrentCultureIgnoreCase))
			{
				EclipseScanManager.EScanSettingsManager.ResolvePredefinedProfilesForCurrentUICulture(AppSettingsManager.LastUILanguage);
			}
			AppSettingsManager.LastUILanguage = currentUICulture;
		}

		private bool IsIndexFieldsMoreThanOne()
		{
			if (JobsManager.CurrentJob == null)
				return false;

			if (JobsManager.CurrentJob.IndexFields.Length > 1)
				return true;

			return false;
		}

		private void Initialize_UpdateUIByMode()
		{
			switch (EclipseStorage.Storage.AppMode)
			{
				case AppMode.STANDALONE:
					barEditItemJobSettingsBatchPath.Edit.ReadOnly = true;
					barEditItemNextBatchName.Edit.ReadOnly = false;
					break;
				case AppMode.REMOTE:
					barEditItemJobSettingsBatchPath.Edit.ReadOnly = true;
					if (m_appSettingsManager.RoleType != RoleType.Administrator)
						barEditItemNextBatchName.Edit.ReadOnly = true;
					else
						barEditItemNextBatchName.Edit.ReadOnly = false;
					break;
				default:
					break;
			}
		}

	}
}
