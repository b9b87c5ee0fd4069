using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage.Remote;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.MainForm.Properties;
using Galtarix.VRS.UI.Common.Tools;
using LogLevel = Galtarix.VRS.UI.Common.Tools.LogLevel2;

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// MainForm class
    /// </summary>
    public partial class MainForm : RibbonForm, IRibbonForm, IMainForm, IMessageFilter
    {
        /// <summary>
        /// Occurs when the ribbon item is clicked.
        /// </summary>
        public event EventHandler<ItemClickEventArgs> RibbonItemClick;

        /// <summary>
        /// Occurs when the ribbon item is down changed.
        /// </summary>
        public event EventHandler<ItemClickEventArgs> RibbonItemDownChanged;

        /// <summary>
        /// Occurs when the ribbon edit item EditValue is changed.
        /// </summary>
        public event EventHandler<EventArgs> RibbonEditItemEditValueChanged;

        /// <summary>
        /// Occurs when the ribbon edit item EditValue is changing.
        /// </summary>
        public event EventHandler<ChangingEventArgs> RibbonEditItemEditValueChanging;

        /// <summary>
        /// Occurs when the selected ribbon page is changed.
        /// </summary>
        public event EventHandler<EventArgs> SelectedRibbonTabChanged;

        /// <summary>
        /// Occurs when the ribbon's edit item is changing.
        /// </summary>
        public event MouseEventHandler BarEditItemMouseUp;

        /// <summary>
        /// The overridden OnHandleCreated(EventArgs e) method of the base class.
        /// </summary>
        /// <param name="e">handle event args</param>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);

            // clipChange is null until MainForm_Load creates it. If the window handle is created
            // again later, the notifier is re-attached to the new handle so clipboard
            // notifications keep arriving.
            if (clipChange != null)
            {
                clipChange.AssignHandle(Handle);
                clipChange.Install();
            }
        }

        /// <summary>
        /// Galtarix Express main form load event.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void MainForm_Load(object sender, EventArgs e)
        {
            bool isViewFailed = false;
            float dpi = 0;

            try
            {
                using (Graphics graphics = CreateGraphics())
                {
                    dpi = graphics.DpiX;
                }

                // add a monitor for clipboard change
                clipChange = new ClipboardChangeNotifier();
                clipChange.ClipboardChanged += new EventHandler(clipChange_ClipboardChanged);
                clipChange.AssignHandle(Handle);
                clipChange.Install();
                groupScanSettings_Reset.Text = groupVrsScanSettings_Reset.Text;

                int height = expressScanProfileToolbar.Height;
                // Scales from the 96 DPI baseline and adds 4 pixels. At 144 DPI the factor is 1.5,
                // so a height of 30 becomes 45 + 4 = 49. The cast to int truncates.
                expressScanProfileToolbar.Height = (int)(height * (dpi / 96)) + 4;

                Initialize();
                HideAndCustomizeSkinsItems();

                // Each menu dimension is scaled by dpi / 96. At 120 DPI a MinWidth of 200 becomes
                // 250.
                menuApplication.MinWidth = (int)(menuApplication.MinWidth * (dpi / 96));

                var span = (int)(menuApplication.RightPaneWidth * (dpi / 96));
                menuApplication.RightPaneWidth = span;

                Size size = menuApplication.BottomPaneControlContainer.Size;
                int dimension = (int)(size.Height * (dpi / 96)) + 4;

                menuApplication.BottomPaneControlContainer.Size = new Size(size.Width, dimension);

                size = buttonApplicationMenuOptions.Size;
                buttonApplicationMenuOptions.Size = new Size((int)(size.Width * (dpi / 96)), (int)(size.Height * (dpi / 96)));

                size = buttonApplicationMenuExit.Size;
                buttonApplicationMenuExit.Size = new Size((int)(size.Width * (dpi / 96)), (int)(size.Height * (dpi / 96)));
                UpdateUI_TabCaption();

                // From here on, PreFilterMessage sees every message on this thread's message loop.
                Application.AddMessageFilter(this);

                Point MousePointedAt = Cursor.Position;
                Screen[] allScreens = Screen.AllScreens;
                // Saved window state, location and size are restored only when there is a single
                // screen. With several screens the form is placed manually and the saved values
                // are ignored.
                if (allScreens.Length > 1)
                {
                    Screen MonitorPointedAt = Screen.FromPoint(MousePointedAt);
                    Rectangle monitorArea = MonitorPointedAt.WorkingArea;
                    StartPosition = FormStartPosition.Manual;
                }
                else
                {
                    WindowState = AppSettingsManager.WindowState;
                    // A location still equal to the default is not applied, which leaves the
                    // form's own start position in effect.
                    if (AppSettingsManager.DefaultLocation != AppSettingsManager.Location)
                    {
                        Location = AppSettingsManager.Location;
                    }

                    if (AppSettingsManager.DefaultSize != AppSettingsManager.Size)
                    {
                        Size = AppSettingsManager.Size;
                    }
                }

                // This is set only after the saved state has been restored, so the Resize and Move
                // events raised while restoring do not write back into the settings.
                SaveMainFormSettings = true;

                Activate();

                // hide the GALTARIX logo before the form is shown
                SetVisible(EclipseRibbonItemID.toolStripMenuItemGaltarix, false);
                // Fade in over about ten steps of 0.1 with 30 ms each, roughly 300 ms. DoEvents
                // repaints the form between steps.
                Opacity = 0d;
                while (Opacity < 1)
                {
                    Thread.Sleep(30);
                    Application.DoEvents();
                    Opacity += .10;
                }

                // close the Splash
                if (m_oSplashStatusManager != null)
                {
                    m_oSplashStatusManager.Close();
                    m_oSplashStatusManager = null;
                }

                //assign the new form handle after mainform is reloaded for remote export task
                RemoteExportManager.GetInstance().ResetMainFormHandleForRemoteTask(Handle.ToInt32());

                // initialize licenses
                if (ToolkitManager.InitializeLicenseAndRegistration())
                {
                    RegistrationUI.DisplayRegistrationDialog();
                }
                else
                {
                    // Show MenuItem by Visible true if License is Manual
                    SetVisible(EclipseRibbonTabGroupID.tabGroupFirstLicense, !ToolkitManager.TheLicenseManager.CurrentLicenseAutomatic);
                }

                EclipseScanManager.InitLicense();

                Cursor previousCursor = Cursor.Current;
                // The wait cursor is restored even if refreshing the lists throws.
                try
                {
                    Cursor.Current = Cursors.WaitCursor;

                    JobsManager.RefreshJobsList();
                    JobsManager.RefreshJobTemplatesList();
                }
                finally
                {
                    Cursor.Current = previousCursor;
                }

                UpdateUI_OpenJobOrDialogBox();

                // assign MainForm to connectionAutoResolveManager before start. This is for image save manager.
                ConnectionAutoResolveManager.MainForm = this;

                // The question is asked only when the level is below DebugLogging. Button2 makes
                // "No" the default answer.
                if (AppSettingsManager.LogLevel < LogLevel.DebugLogging && DialogResult.Yes == EclipseMessageBox.ShowMessage(this, Resources.MainForm_MsgApplicationOptionsLoggingEnabled, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    AppSettingsManager.LogLevel = LogLevel.DebugLogging;
                    ToolkitManager.SetToolkitLogging(false);
                }

                // For this role, auto export is always switched on and saved, so the ribbon check
                // and auto export follow at every start.
                if (m_appSettingsManager.RoleType == RoleType.KVS_EXPRESS)
                {
                    m_appSettingsManager.AutoExport = true;
                    m_appSettingsManager.SaveSettings();

                    SetCheck(EclipseRibbonItemID.cmbAutoExport, m_appSettingsManager.AutoExport);
                    // The batch is closed before auto export starts.
                    if (m_appSettingsManager.AutoExport)
                    {
                        // only close batch if current batch is not empty
                        if ((JobsManager != null) && (JobsManager.CurrentBatch != null))
                        {
                            JobsManager.CloseBatch(true, true, true, false);
                        }

                        // start auto export
                        ReleaseFormManager.GetInstance().ShowReleaseForm();
                        m_releaseManager.StartAutoExport();
                    }
                }

                Update_SideBarDockPanel();
            }
            catch (EclipseException ex)
            {
                LogManager.GetInstance().Log(this, ex, LogLevel.ErrorLogging);

                // IncompatibleBatchException should close MainForm
                if (ex is EclipseCommonException && (ex as EclipseCommonException).ErrorCode == 20485)
                {
                    // FormClosing and FormClosed read this to skip publishing, saving the session
                    // and Exit.
                    m_isIncompatibleException = true;
                }
                isViewFailed = true;
                EclipseMessageBox.ShowError(ex.Message);
                Close();
            }
            catch (Exception ex)
            {
                isViewFailed = true;
                EclipseMessageBox.ShowError(ex.Message);
                LogManager.GetInstance().Log(this, ex, LogLevel.SevereLogging);
                Close();
            }
            finally
            {
                // The start entry is logged only when the form is not being closed because of a
                // failure.
                if (!isViewFailed)
                {
                    LogManager.GetInstance().Log(this, string.Format("[{0}] [{1}] Galtarix Express({2}) started.", Utilities.GetStationID(), Utilities.GetFullUserName(), AppSettingsManager.ProductVersion), LogLevel.DebugLogging);
                }
            }
        }

        /// <summary>
        /// Galtarix Express main form closing event.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flag is true only while no close attempt is in progress. It is cleared on entry,
            // so a second close request that arrives during this one (for example while the
            // publish prompt is open) falls into the else branch and is cancelled. Every path
            // below that cancels the close sets it back to true, so the next attempt runs all the
            // checks again.
            if (m_isFirstRunFormClosing)
            {
                m_isFirstRunFormClosing = false;

                // After the incompatible-batch error in MainForm_Load, the close goes through
                // without publishing or saving the job session. The flag is reset so any repeated
                // close takes this same path.
                if (m_isIncompatibleException)
                {
                    m_isFirstRunFormClosing = true;
                    return;
                }

                // check if need to publish the opened job or cancel closing
                if (JobsManager != null && JobsManager.AskAndPublish() == DialogResult.Cancel)
                {
                    e.Cancel = true;
                    m_isFirstRunFormClosing = true;
                    return;
                }

                // save job session
                if (JobsManager != null)
                {
                    JobsManager.SaveCurrentJobSession();

                    if (JobsManager.IsExportingOrQueued() || ReleaseManager.IsRunning)
                    {
                        e.Cancel = true;
                        EclipseMessageBox.ShowMessage(Resources.MainForm_CannotCloseWhileReleasing);
                        m_isFirstRunFormClosing = true;
                        return;
                    }
                }

                // While a scan runs, the close is cancelled and the scan is asked to stop. The
                // flag stays false, so further close requests are refused until
                // ScanManager_ScanStatusChanged sees STOPPED, sets the flag to true and closes the
                // form again.
                if (EclipseScanManager != null && EclipseScanManager.CurrentScanMode != ScanMode.SM_UNKNOWN)
                {
                    e.Cancel = true;
                    CloseApplicationAfterScan = true;
                    EclipseScanManager.StopScan();
                    return;
                }

                // Reached only when the close is allowed to proceed. After this, gallery clicks no
                // longer reach the skin handler.
                skinRibbonGalleryBarItemMain.GalleryItemClick -= new GalleryItemClickEventHandler(SkinRibbonGalleryBarItem_GalleryItemClick); // delete this event
            }
            else
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Galtarix Express main form closed event.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Exit runs at most once, and never after the incompatible-batch error, which closes
            // the form before startup has finished.
            if (m_isFirstRunFormClosed)
            {
                m_isFirstRunFormClosed = false;

                if (m_isIncompatibleException)
                {
                    m_isFirstRunFormClosed = true;
                    return;
                }

                Exit();
            }
        }

        /// <summary>
        /// Galtarix Express main form resize event.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void MainForm_Resize(object sender, EventArgs e)
        {
            if (EclipseToolsManager != null)
            {
                //remove app menu balloon
                HideBalloon();
            }

            if (SaveMainFormSettings)
            {
                //update size
                if (WindowState == FormWindowState.Normal)
                {
                    //save main form size to application settings
                    AppSettingsManager.Size = this.Size;
                }
            }
        }

        /// <summary>
        /// Galtarix Express main form move event.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void MainForm_Move(object sender, EventArgs e)
        {
            if (EclipseToolsManager != null)
            {
                // remove app menu balloon
                HideBalloon();
            }

            if (SaveMainFormSettings)
            {
                // update location
                if (WindowState == FormWindowState.Normal)
                {
                    // save main form location to application settings
                    AppSettingsManager.Location = this.Location;
                }
            }
        }

        /// <summary>
        /// Handle ClipboardChanged
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void clipChange_ClipboardChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.DoEvents();
            ReadClipboardContents();
        }

        /// <summary>
        /// Read clipboard and set enable state for paste button
        /// </summary>
        private void ReadClipboardContents()
        {
            // Before initialization completes, the paste button is left as it is.
            if (ApplicationStatus == InitStatus.INITIALIZED)
            {
                // only enable Paste menu when clipboard has supported type and current job doesn't contain max pages
                bool enableFlag = ViewersManager.WorkingMode == EclipseWorkingMode.SCANNED_DOCUMENTS &&
                    ViewersManager.CurrentImageViewerID != EclipseImageViewerID.FAIL_SAFETY &&
                    JobsManager.CanPaste();
                SetEnable(EclipseRibbonItemID.btnPaste, enableFlag);
            }
        }

        /// <summary>
        /// Galtarix Express ribbon control's mouse click event.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void ribbonControlMain_MouseClick(object sender, MouseEventArgs e)
        {
            //do not remove app menu balloon
        }

        /// <summary>
        /// Galtarix Express ribbon control's mouse leave event.
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event data</param>
        private void ribbonControlMain_MouseLeave(object sender, EventArgs e)
        {
            //remove app menu balloon
            if (IsHideBalloon())
            {
                HideBalloon();
            }
        }

        /// <summary>
        /// barSubItemDocumentSeparationText_CloseUp event
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void menuJobSetupDocumentSeparation_CloseUp(object sender, EventArgs e)
        {
            if (IsHideBalloon())
            {
                HideBalloon();
            }
        }

        /// <summary>
        /// barSubItemDocumentSeparationPatchCodeSettings_Popup event.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void barSubItemDocumentSeparationPatchCodeSettings_Popup(object sender, EventArgs e)
        {
            if (IsHideBalloon())
            {
                HideBalloon();
            }
        }

        /// <summary>
        /// barSubItemDocumentSeparationBlankSheetSettings_Popup event.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void barSubItemDocumentSeparationBlankSheetSettings_Popup(object sender, EventArgs e)
        {
            if (IsHideBalloon())
            {
                HideBalloon();
            }
        }

        /// <summary>
        /// barSubItemDocumentSeperationBarcodeType_Popup event.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void barSubItemDocumentSeperationBarcodeType_Popup(object sender, EventArgs e)
        {
            if (IsHideBalloon())
            {
                HideBalloon();
            }
        }

        /// <summary>
        /// Handles the ScanStatusChanged event of the ScanManager control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Galtarix.Eclipse.EclipseScanManagement.ScanStatusChangedEventArgs"/> instance containing the event data.</param>
        public void ScanManager_ScanStatusChanged(object sender, ScanStatusChangedEventArgs e)
        {
            EclipseScanStatus processStatus = e.Mode;

            if (processStatus == EclipseScanStatus.ScanStopped && CloseApplicationAfterScan)
            {
                // Re-arm the closing checks before closing again. Without this, FormClosing would
                // take its else branch and cancel the close that was deferred for the scan.
                m_isFirstRunFormClosing = true;
                CloseMainForm();
            }
        }

        /// <summary>
        /// Handles the ScanError event of the ScanManager control as the Toolkit does when no one
        /// handles it: shows the error text and stops the scan.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="Galtarix.Eclipse.Toolkit.ScanErrorArgs"/> instance containing the event data.</param>
        public void ScanManager_ScanError(object sender, ScanErrorArgs e)
        {
            EclipseMessageBox.ShowError(e.Message);
            e.Cancel = true;
        }

        /// <summary>
        /// Handle the skin changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ThemesManager_ThemeChanged(object sender, EventArgs e)
        {
            //when launague changed , the form invokerequried will not return here because the main thread haven't initialized in new lauange. So need to check weather we need to hand this manually
            if (InvokeRequired)
            {
                // The handler reads neither of its arguments, so it is re-posted to the UI thread
                // without passing them on.
                BeginInvoke(new EventHandler(ThemesManager_ThemeChanged));
            }
            else
            {
                // change app skin name in profile
                DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(ThemesManager.CurrentTheme.Name);

                // change some items' style
                ChangeBarEditItemsForeColor();

                // need to refresh all skin relatived icons for current theme
                UpdateUI_UpdateIcons();

                // It would updated Readonly Edit Ribbon Items Color when we changed the Skin in axpress
                UpdateUI_ReadOnlyBarEditItemAppearance(GetRibbonItem(EclipseRibbonItemID.barEditItemCurrentJob));

                // Update express scan profile
                expressScanProfileToolbar.UpdateLookAndFeel();
            }
        }

        /// <summary>
        /// Get textColor in current skin
        /// </summary>
        /// <returns>Current skin TextColor</returns>
        public Color GetSkinTextColor()
        {
            return this.GetSkinTextColor(Ribbon.GetController().LookAndFeel);
        }

        /// <summary>
        /// This method is used for getting the color details of the various controls.
        /// </summary>
        /// <param name="skinProvider">Skin Provider of the Current controls.</param>
        /// <returns>Provides the textcolor if exists otherwise empty color.</returns>
        private Color GetSkinTextColor(ISkinProvider skinProvider)
        {
            Skin skin = CommonSkins.GetSkin(skinProvider);

            return skin.Colors["ControlText"];
        }

        /// <summary>
        /// Change BarEditItem's ForeColor and BackColor according to current skin.
        /// </summary>
        private void ChangeBarEditItemsForeColor()
        {
            var defaultLookAndFeel = Ribbon.GetController().LookAndFeel;

            Color editTextColor = this.GetSkinTextColor(defaultLookAndFeel);
            // Not every skin defines this colour. Color.Empty leaves the editor's default back
            // colour in effect.
            Color backColor = CommonSkins.GetSkin(defaultLookAndFeel).Colors.Contains("BarEditItemBackColor") ? CommonSkins.GetSkin(defaultLookAndFeel).Colors["BarEditItemBackColor"] : Color.Empty;

            foreach (BarItem barItem in Ribbon.Items)
            {
                BarEditItem barEditItem = barItem as BarEditItem;

                if (barEditItem != null)
                {
                    barEditItem.Edit.Appearance.ForeColor = editTextColor;
                    barEditItem.Edit.Appearance.BackColor = backColor;
                }
            }
        }

        /// <summary>
        /// Change all font style to the current theme style
        /// </summary>
        private void UpdateUI_UpdateItemsFont()
        {
            buttonApplicationMenuOptions.Appearance.Font = ThemesManager.CurrentTheme.SystemFont;
            Size bestSize = buttonApplicationMenuOptions.CalcBestSize();
            buttonApplicationMenuOptions.Height = bestSize.Height;
            buttonApplicationMenuOptions.Width = bestSize.Width;

            buttonApplicationMenuExit.Appearance.Font = ThemesManager.CurrentTheme.SystemFont;
            bestSize = buttonApplicationMenuExit.CalcBestSize();
            buttonApplicationMenuExit.Height = bestSize.Height;
            buttonApplicationMenuExit.Width = bestSize.Width;

            popupControlContainerApplicationMenuFooter.Size = new Size(buttonApplicationMenuOptions.Width + buttonApplicationMenuExit.Width + 20, buttonApplicationMenuExit.Height + 5);

            this.undoMenu.UndoRedoActionList.Font = ThemesManager.CurrentTheme.SystemFont;
            this.redoMenu.UndoRedoActionList.Font = ThemesManager.CurrentTheme.SystemFont;
            this.undoMenu.UndoRedoLabel.Font = ThemesManager.CurrentTheme.SystemFont;
            this.redoMenu.UndoRedoLabel.Font = ThemesManager.CurrentTheme.SystemFont;

            // A throw-away item that carries the theme font. Its EditHeight is copied to every
            // real edit item so they all get the same height.
            var tempItem = new BarEditItem();
            tempItem.Edit = new RepositoryItem();
            tempItem.Edit.Appearance.Font = ThemesManager.CurrentTheme.SystemFont;
            tempItem.Edit.AppearanceReadOnly.Font = ThemesManager.CurrentTheme.SystemFont;
            tempItem.Edit.AppearanceDisabled.Font = ThemesManager.CurrentTheme.SystemFont;
            tempItem.Edit.AppearanceFocused.Font = ThemesManager.CurrentTheme.SystemFont;

            // Measures against screen graphics. The matching ReleaseGraphics follows the loop.
            var graphics = new GraphicsInfo();
            graphics.AddGraphics(null);

            // change all BarEditItem in ribbon
            foreach (BarItem barItem in Ribbon.Items)
            {
                // BeginUpdate and EndUpdate group the appearance changes, so each item lays itself
                // out once.
                barItem.BeginUpdate();
                if (barItem is BarEditItem)
                {
                    var barEditItem = (BarEditItem)barItem;

                    if (barEditItem.Edit != null)
                    {
                        barEditItem.Edit.Appearance.Font = ThemesManager.CurrentTheme.SystemFont;
                        barEditItem.Edit.AppearanceReadOnly.Font = ThemesManager.CurrentTheme.SystemFont;
                        barEditItem.Edit.AppearanceDisabled.Font = ThemesManager.CurrentTheme.SystemFont;
                        barEditItem.Edit.AppearanceFocused.Font = ThemesManager.CurrentTheme.SystemFont;
                        barEditItem.EditHeight = tempItem.EditHeight;

                        var editComboBox = barEditItem.Edit as RepositoryItemComboBox;
                        if (editComboBox != null)
                        {
                            editComboBox.AppearanceDropDown.Font = ThemesManager.CurrentTheme.SystemFont;
                        }

                        var editCheckBox = barEditItem.Edit as RepositoryItemCheckEdit;
                        if (editCheckBox != null)
                        {
                            // The caption is measured with the system menu font, not the theme
                            // font. The padding comes from a resource string, and int.Parse throws
                            // if that string is not an integer.
                            int width = TextUtils.GetStringSize(graphics.Graphics, editCheckBox.Caption, SystemFonts.MenuFont).Width;
                            barItem.Width = width + int.Parse(Resources.MainForm_DocumentSeparator_WhenValueChange_RadioButton_Width);
                        }
                    }
                }
                else if (barItem is BarButtonItem)
                {
                    var barBtnItem = (BarButtonItem)barItem;

                    if (barBtnItem.SuperTip != null)
                    {
                        barBtnItem.SuperTip.Appearance.Font = ThemesManager.CurrentTheme.SystemFont;
                        foreach (ToolTipItem tipItem in barBtnItem.SuperTip.Items)
                        {
                            tipItem.Appearance.Font = ThemesManager.CurrentTheme.SystemFont;
                        }
                    }
                }
                barItem.EndUpdate();
            }

            graphics.ReleaseGraphics();

            // group set one width
            ResizeGroupBarItem(barEditItemCurrentJob, barEditItemJobSettingsBatchPath, barEditItemNextBatchName);
            ResizeGroupBarItem(barEditItemReleaseScript, barEditItemPDFOptions, barEditItemDeleteFirstPage);
            ResizeGroupBarItem(barEditItemIndexSetupBarCodeChecksum, barEditItemSpinIndexSetupMinCharBarcode, barEditItemIndexSetupBarCodeFormat);
            ResizeGroupBarItem(barEditItemIndexSetupEntryLabel, barEditItemIndexSetupEntryDefault, barEditItemCheckIndexSetupShowInDocTitle);
            ResizeGroupBarItem(barEditItemIndexSetupType, barEditItemIndexFieldFormat, barEditItemSpinIndexSetupMinLength);
            ResizeGroupBarItem(barEditItemScanningDocument, barEditItemCurrentImageIndex);
        }

        /// <summary>
        /// Set BarItems of the same group to one width
        /// </summary>
        /// <param name="barItems">Barintes to be resized</param>
        private void ResizeGroupBarItem(params BarEditItem[] barItems)
        {
            var graphics = new GraphicsInfo();
            graphics.AddGraphics(null);
            // Makes caption plus edit width equal across the group, so the edit boxes end at the
            // same right edge. Example: A has width 100 and a caption of 40, giving 140; B has
            // width 80 and a caption of 70, giving 150. The maximum is 150, so A becomes 110 and B
            // stays 80. An empty argument list makes Max throw.
            int maxWidth = barItems.Max(p => p.Width + GetStringSize(graphics, p.Caption, p.Font));
            foreach (var item in barItems)
            {
                item.BeginUpdate();
                item.Width = maxWidth - GetStringSize(graphics, item.Caption, item.Font);
                item.EndUpdate();
            }

            graphics.ReleaseGraphics();
        }

        private int GetStringSize(GraphicsInfo info, string s, Font font)
        {
            // The width of "." is measured both with and without the string and then subtracted,
            // so trailing spaces still count even though text measurement can drop them. For
            // example, "Job " is measured as "Job ." minus ".".
            s += ".";
            return TextUtils.GetStringSize(info.Graphics, s, font).Width - TextUtils.GetStringSize(info.Graphics, ".", font).Width;
        }

        #region AnnotationManager Event Handlers

        public void RequestExitEvent(object sender, EventArgs e)
        {
            CloseMainForm();
        }

        #endregion

        #region eclipse application menu events
        private void Resize_MenuAppRightPanel()
        {
            // Old skin will cause app menu show beyond the screen
            int appMenuWidth = menuApplication.RightPaneWidth;
            int.TryParse(Resources.MenuApplication_RightPanelWidth, out appMenuWidth);
        }

        /// <summary>
        /// buttonApplicationMenuOptions_Click event
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void buttonApplicationMenuOptions_Click(object sender, EventArgs e)
        {
            menuApplication.HidePopup();
            Refresh();        // refresh the application menu
            RibbonBarManager.EclipseOptions_Click();
        }

        /// <summary>
        /// buttonApplicationMenuExit_Click event
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void buttonApplicationMenuExit_Click(object sender, EventArgs e)
        {
            menuApplication.HidePopup();
            Refresh();        // refresh the application menu
            RibbonBarManager.Exit_Click();
        }

        /// <summary>
        /// applicationMenu_CloseUp event
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void ApplicationMenu_CloseUp(object sender, EventArgs e)
        {
            RecentJobsManager.RaiseAppMenuClosed();
        }

        /// <summary>
        /// MRU list item clicked
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void RecentJobsManager_ItemClicked(object sender, EventArgs e)
        {
            string strJobName = ((AppMenuFileLabel)sender).Tag.ToString();

            // check if need to publish the opened job or cancel open new job
            if (m_jobsManager != null && m_jobsManager.CurrentJob != null &&
                !m_jobsManager.CurrentJob.Name.Equals(strJobName) &&
                m_jobsManager.AskAndPublish() == DialogResult.Cancel)
            {
                return;
            }

            menuApplication.HidePopup();
            Refresh();        // refresh the application menu
            RibbonBarManager.OpenJob(strJobName);
        }
        #endregion

        #region eclipse ribbon events
        /// <summary>
        /// ribbonControl_SelectedPageChanged event.
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void ribbonControlMain_SelectedPageChanged(object sender, EventArgs e)
        {
            // Tab changes made during a forced refresh are neither recalculated nor raised.
            if (_isForceRefreshTab)
            {
                return;
            }

            CalcSelectedRibbonTabID();
            if (SelectedRibbonTabChanged != null)
            {
                SelectedRibbonTabChanged(this, new EventArgs());
            }
        }

        private void barButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (RibbonItemClick != null)
            {
                RibbonItemClick(sender, e);
            }
        }

        private void barItem_ItemPress(object sender, ItemClickEventArgs e)
        {
        }

        private void barButtonItem_DownChanged(object sender, ItemClickEventArgs e)
        {
            if (RibbonItemDownChanged != null)
            {
                RibbonItemDownChanged(sender, e);
            }
        }

        private void barEditItemRepository_EditValueChanged(object sender, EventArgs e)
        {
            BaseEdit baseEdit = (BaseEdit)sender;
            BarEditItemLink link = ribbonControlMain.Manager.ActiveEditItemLink;
            if (ribbonControlMain.Manager.ActiveEditItemLink != null)
            {
                // These are object operands, so != compares references. The else branch runs only
                // when both hold the same instance, and then the change is forwarded directly for
                // SpinEdit.
                if (link.Item.EditValue != baseEdit.EditValue)
                {
                    link.Item.EditValue = baseEdit.EditValue;
                }
                else
                {
                    //bExit should be false for SpinEdit---because its EditValue is an integer or decimal value---
                    if (baseEdit is SpinEdit)
                    {
                        barEditItem_EditValueChanged(link.Item, EventArgs.Empty);
                    }
                }
            }
        }

        private void barEditItem_EditValueChanged(object sender, EventArgs e)
        {
            BarEditItem barEditItem = (BarEditItem)sender;

            // Only items tagged with an EclipseRibbonItemID are passed on to subscribers.
            if (barEditItem.Tag != null && barEditItem.Tag is EclipseRibbonItemID)
            {
                if (RibbonEditItemEditValueChanged != null)
                {
                    RibbonEditItemEditValueChanged(sender, e);
                }
            }
        }

        private void barEditItemRepository_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (RibbonEditItemEditValueChanging != null)
            {
                RibbonEditItemEditValueChanging(sender, e);
            }
        }

        /// <summary>
        /// The RibbonControl MouseUp to handle the BarEditItem focus issue
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event parameter</param>
        private void barEditItemRepository_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.BarEditItemMouseUp != null)
            {
                this.BarEditItemMouseUp(sender, e);
            }

            // When using combobox's scroll, GaltarixEclipseForm will lost focus
            if (sender is ComboBoxEdit)
            {
                ComboBoxEdit combo = sender as ComboBoxEdit;
                // The link is cleared only when the drop-down is closed, so an open list keeps its
                // selection.
                if (!combo.IsPopupOpen)
                {
                    Ribbon.Manager.SelectLink(null);
                }
            }

            // Do not select bar edit item after moving mouse on track bar control
            if (sender is TrackBarControl && ((BaseEdit)sender).Properties.Tag.ToString() != "barEditItemMultifeedSensitivity"
                && ((BaseEdit)sender).Properties.Tag.ToString() != "barEditItemSliderScanSettingsBlPageContentSensitivity"
                && ((BaseEdit)sender).Properties.Tag.ToString() != "barEditItemTrackBarVRSScanHalftoneDensity"
                && ((BaseEdit)sender).Properties.Tag.ToString() != "barEditItemTrackBarVRSCorrectionsHalftoneDensity")
            {
                Ribbon.Manager.SelectLink(null);
            }
        }

        /// <summary>
        /// The imprinting item of Page imprinter  'Increment counter across batches'
        /// </summary>
        /// <param name="sender">The imprinting item</param>
        /// <param name="e">An event that clients can handle</param>
        private void barButtonItemImprintingIncrementCounterAcrossBatches_ItemClick(object sender, ItemClickEventArgs e)
        {
        }

        /// <summary>
        /// Event for moving the cursor to the next invalid field in KFI
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event args</param>
        private void KeyFromImageViewerManager_GoToNextInvalidField(object sender, EventArgs e)
        {
            GoToNextInvalidFieldInBatchInKFI();
        }

        /// <summary>
        /// Event for moving to first document in KFI
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event args</param>
        private void KeyFromImageViewerManager_GoToFirstDocument(object sender, EventArgs e)
        {
            GoToFirstDocumentInKFI();
        }

        /// <summary>
        /// Event for moving to previous document in KFI
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event args</param>
        private void KeyFromImageViewerManager_GoToPreviousDocument(object sender, EventArgs e)
        {
            GoToPreviousDocumentInKFI();
        }

        /// <summary>
        /// Event for moving to next document in KFI
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event args</param>
        private void KeyFromImageViewerManager_GoToNextDocument(object sender, EventArgs e)
        {
            GoToNextDocumentInKFI();
        }

        /// <summary>
        /// Event for moving to last document in KFI
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The event args</param>
        private void KeyFromImageViewerManager_GoToLastDocument(object sender, EventArgs e)
        {
            GoToLastDocumentInKFI();
        }
        #endregion
    }
}
