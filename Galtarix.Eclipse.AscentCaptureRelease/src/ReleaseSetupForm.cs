/*
 * Edits a copy of the caller's release settings in a modal dialog: the XML auto-import folder,
 * batch naming, batch class name and how the document form type is chosen. InitializeForm clones
 * the settings into m_TempReleaseSettings, fills the index-field combo, and then pushes values
 * into the controls through UpdateUI_UpdateControls and UpdateUI_Layouts, in that order. Pressing
 * OK runs ValidateForm, which can replace the folder text with an adjusted path, and sets
 * DialogResult.OK only when every check passes. The caller then reads a new ReleaseSettings from
 * UpdateSettingsByControls, so m_TempReleaseSettings is only the starting state. The radio and
 * checkbox handlers keep the dependent editors enabled or disabled to match the current choice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.AscentCaptureRelease.Properties;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.AscentCaptureRelease
{
    [HelpAttribute(HelpID.ReleaseSetupForm)]
    public class ReleaseSetupForm : FormBase
    {

        #region Members

        /// <summary>
        /// Initial exporter list.
        /// </summary>
        private IList<IExporter> m_Exporters = new List<IExporter>();

        /// <summary>
        /// Index values
        /// </summary>
        private string[] m_IndexValues;

        /// <summary>
        /// Temporary Release settings
        /// </summary>
        private ReleaseSettings m_TempReleaseSettings = new ReleaseSettings();

        /// <summary>
        /// Hashtable for "Export Image" exporters
        /// </summary>
        private readonly SortedList<Guid, IDocumentOutputConverter> m_ImageExporters = new SortedList<Guid, IDocumentOutputConverter>();

        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first because it creates every control. The caption is set
        /// afterwards, so it replaces any title that the designer resources applied to the form.
        /// </summary>
        public ReleaseSetupForm()
        {
            this.InitializeComponent();
            this.Text = Resources.MessageCaption;
        }
        #endregion

        /// <summary>
        /// Called by InitializeForm after the controls are loaded, and by
        /// radgrpDocumentFormType_SelectedIndexChanged whenever the selection changes.
        /// </summary>
        private void UpdateUI_Layouts()
        {
            // Only the editor for the selected option is enabled. An index outside 0 to 2 leaves
            // both enabled states unchanged.
            if (this.radgrpDocumentFormType.SelectedIndex == 0)
            {
                this.txtCustomDocumentFormType.Enabled = false;
                this.cboDocumentFormTypeUsingIndexField.Enabled = false;
            }
            else if (this.radgrpDocumentFormType.SelectedIndex == 1)
            {
                this.txtCustomDocumentFormType.Enabled = true;
                this.cboDocumentFormTypeUsingIndexField.Enabled = false;
            }
            else if (this.radgrpDocumentFormType.SelectedIndex == 2)
            {
                this.txtCustomDocumentFormType.Enabled = false;
                this.cboDocumentFormTypeUsingIndexField.Enabled = true;
            }
        }

        /// <summary>
        /// Copies each field of the working copy into its control. Setting the radio index or the
        /// checkbox here raises their changed events only when the value actually differs, so the
        /// enabled states still depend on the explicit layout call that follows in InitializeForm.
        /// </summary>
        private void UpdateUI_UpdateControls()
        {
            this.txtXMLOutputFolder.Text = this.m_TempReleaseSettings.XMLAutoImportFolder;
            this.txtPrefixBatchName.Text = this.m_TempReleaseSettings.PrefixBatchName;
            this.checkboxUseAutomaticBatchNamingInGaltarixCapture.Checked = this.m_TempReleaseSettings.UseGaltarixCaptureBatchName;
            this.txtBatchClassName.Text = this.m_TempReleaseSettings.BatchClassName;
            this.txtCustomDocumentFormType.Text = this.m_TempReleaseSettings.DocumentFormTypeSpecifiedName;
            // Radio item order must match the stored option: 0 is default, 1 is a fixed name, 2 is
            // an index field.
            this.radgrpDocumentFormType.SelectedIndex = this.m_TempReleaseSettings.DocumentFormTypeOption;
            this.cboDocumentFormTypeUsingIndexField.Text = this.m_TempReleaseSettings.DocumentFormTypeUsedAsIndexField;
        }

        /// <summary>
        /// Initialize the setup form
        /// </summary>
        /// <param name="exporters">A list of available exporters</param>
        /// <param name="indexFields">The index fields</param>
        /// <param name="settings">Export settings</param>
        public void InitializeForm(IList<IExporter> exporters, IIndexField[] indexFields, ReleaseSettings settings)
        {
            // Only the reference is stored, so the form and the caller share the same exporter
            // list.
            this.m_Exporters = exporters;
            // Work on a copy so that edits made in the dialog never reach the caller's settings if
            // the user cancels.
            this.m_TempReleaseSettings = (ReleaseSettings)settings.Clone();

            // The array has zero length when indexFields is null, so later indexing by field
            // position stays in range.
            this.m_IndexValues = new string[(indexFields == null ? 0 : indexFields.Length)];
            this.cboDocumentFormTypeUsingIndexField.Properties.Items.Clear();
            this.cboDocumentFormTypeUsingIndexField.Properties.Items.Clear();
            if (indexFields != null)
            {
                // Runs once for each index field. The position i is the same in m_IndexValues and
                // in the order the labels are added to the combo list.
                for (int i = 0; i < indexFields.Length; ++i)
                {
                    // Each label is wrapped in braces, so the label Invoice becomes {Invoice}. The
                    // combo box lists the bare label.
                    this.m_IndexValues[i] = '{' + indexFields[i].Label + '}';
                    this.cboDocumentFormTypeUsingIndexField.Properties.Items.Add(indexFields[i].Label);
                }
            }

            // find the "Image" exporter interfaces
            this.m_ImageExporters.Clear();
            // Only exporters that implement IDocumentOutputConverter are kept. Because the list is
            // keyed by Id, it ends up ordered by Guid rather than by input order.
            foreach (IExporter themeFile in exporters)
            {
                if (themeFile is IDocumentOutputConverter)
                {
                    // SortedList.Add throws ArgumentException on a duplicate Id, so every exporter
                    // Id must be unique. Exporters must not be null, because foreach dereferences
                    // the list.
                    this.m_ImageExporters.Add(themeFile.Id, themeFile as IDocumentOutputConverter);
                }
            }
            // Runs after the combo list is filled, so the stored index-field name is assigned once
            // its items already exist.
            this.UpdateUI_UpdateControls();
            // This call is needed even though SelectedIndexChanged also runs the layout update.
            // Setting SelectedIndex to its current value raises no event, so without this call the
            // enabled states would stay stale.
            this.UpdateUI_Layouts();
        }

        /// <summary>
        /// Returns a new object built from the trimmed control text and leaves
        /// m_TempReleaseSettings untouched. Call ValidateForm first so the folder text has already
        /// been replaced by the adjusted path.
        /// </summary>
        public ReleaseSettings UpdateSettingsByControls()
        {
            // A fresh object is built here, so any ReleaseSettings property that is not set below
            // keeps its default rather than the value passed to InitializeForm.
            ReleaseSettings settings = new ReleaseSettings();

            // Trimming means that text entered as "  C:\Out  " is stored as "C:\Out".
            settings.XMLAutoImportFolder = this.txtXMLOutputFolder.Text.Trim();
            settings.PrefixBatchName = this.txtPrefixBatchName.Text.Trim();
            // The checkbox state is stored even when it is unchecked. The prefix text is stored
            // whether or not the prefix box is enabled.
            settings.UseGaltarixCaptureBatchName = this.checkboxUseAutomaticBatchNamingInGaltarixCapture.Checked;
            settings.BatchClassName = this.txtBatchClassName.Text.Trim();
            settings.DocumentFormTypeSpecifiedName = this.txtCustomDocumentFormType.Text.Trim();
            // Stores the raw radio index, which UpdateUI_UpdateControls reads back with the same 0
            // to 2 meaning.
            settings.DocumentFormTypeOption = this.radgrpDocumentFormType.SelectedIndex;
            settings.DocumentFormTypeUsedAsIndexField = this.cboDocumentFormTypeUsingIndexField.Text.Trim();

            return settings;
        }
        /// <summary>
        /// Called from btnOK_Click and returns true only when every check passes. On success it
        /// also rewrites the folder text box, so it changes the form's state as well as checking
        /// it.
        /// </summary>
        protected internal bool ValidateForm()
        {
            // Checks run in order. The first failure shows a message, focuses the offending
            // control and stops.
            if (string.IsNullOrEmpty(this.txtXMLOutputFolder.Text))
            {
                this.ErrorMessage(Resources.Error_MissingXMLOutputFolder, MessageBoxIcon.Exclamation);
                this.txtXMLOutputFolder.Focus();
                return false;
            }

            // Both variables are out arguments, so IsFolderPathValid always overwrites these
            // initial values.
            string adjustedPath = string.Empty;
            Exception pathError = null;

            // On failure, the message shown to the user is the text of the exception that the path
            // check returns.
            if (!Utilities.IsFolderPathValid(this.txtXMLOutputFolder.Text, out adjustedPath, out pathError))
            {
                this.ErrorMessage(pathError.Message, MessageBoxIcon.Exclamation);
                this.txtXMLOutputFolder.Focus();
                return false;
            }
            else
            {
                // Write the adjusted path back, because the saved settings read it from the text
                // box.
                this.txtXMLOutputFolder.Text = adjustedPath;
            }

            if (this.txtBatchClassName.Text == string.Empty)
            {
                this.ErrorMessage(Resources.Error_InvalidBatchClassName, MessageBoxIcon.Exclamation);
                this.txtBatchClassName.Focus();
                return false;
            }

            // The fixed name is required only for option 1. For other options its text is still
            // saved but not checked.
            if (this.radgrpDocumentFormType.SelectedIndex == 1 &&
                this.txtCustomDocumentFormType.Text == string.Empty)
            {
                this.ErrorMessage(Resources.Error_InvalidSpecifiedFormType, MessageBoxIcon.Exclamation);
                this.txtCustomDocumentFormType.Focus();
                return false;
            }

            // An index field is required only for option 2.
            if (this.radgrpDocumentFormType.SelectedIndex == 2 &&
                this.cboDocumentFormTypeUsingIndexField.Text == string.Empty)
            {
                this.ErrorMessage(Resources.Error_NoIndexFieldUsedAsFormType, MessageBoxIcon.Exclamation);
                this.cboDocumentFormTypeUsingIndexField.Focus();
                return false;
            }

            // All checks have passed, and the folder box now holds the adjusted path.
            return true;
        }

        /// <summary>
        /// Used by every validation failure. The caption is always Resources.MessageCaption, the
        /// same text the constructor sets as the form title.
        /// </summary>
        protected internal void ErrorMessage(string msg, MessageBoxIcon icon)
        {
            string title = Resources.MessageCaption;

            // The message box is owned by this form, so it stays in front of the dialog.
            XtraMessageBox.Show(this, msg, title, MessageBoxButtons.OK, icon, MessageBoxDefaultButton.Button1);
        }

        private void btnBrowseXMLAutoImportFolder_Click(object sender, EventArgs e)
        {
            // Show the FolderBrowserDialog.
            FolderBrowserDialog folderBrowser = new FolderBrowserDialog();

            folderBrowser.ShowNewFolderButton = true;

            // Start browsing from the folder currently entered.
            folderBrowser.SelectedPath = this.txtXMLOutputFolder.Text;

            // The browser starts from the typed folder. If that text is not an existing path, the
            // dialog falls back to its own default location.
            DialogResult result = folderBrowser.ShowDialog();

            // Any other result, such as Cancel, leaves the typed folder unchanged.
            if (result == DialogResult.OK)
            {
                // The chosen folder is not checked here; ValidateForm checks it when OK is
                // pressed.
                this.txtXMLOutputFolder.Text = folderBrowser.SelectedPath;
            }
        }

        /// <summary>
        /// Fires when the user picks an option and also when UpdateUI_UpdateControls assigns a
        /// different index.
        /// </summary>
        private void radgrpDocumentFormType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateUI_Layouts();
        }

        /// <summary>
        /// Also fires when UpdateUI_UpdateControls loads a stored value that differs from the
        /// current check state.
        /// </summary>
        private void checkboxUseAutomaticBatchNamingInGaltarixCapture_CheckedChanged(object sender, EventArgs e)
        {
            // Automatic naming disables the prefix, but the prefix text is still saved.
            this.txtPrefixBatchName.Enabled = !this.checkboxUseAutomaticBatchNamingInGaltarixCapture.Checked;
        }

        /// <summary>
        /// Because the form's AcceptButton is btnOK, pressing Enter also runs this validation path.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (this.ValidateForm() == false)
            {
                // Only this handler sets OK (btnOK carries no DialogResult: under Mono a button's
                // result closes the dialog before the handler runs), so a failed validation keeps
                // the dialog open.
                this.DialogResult = DialogResult.None;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Dispose is also called from the finalizer path with disposing set to false; in that
            // case managed components must not be touched.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReleaseSetupForm));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.txtXMLOutputFolder = new DevExpress.XtraEditors.TextEdit();
            this.lblXMLOutputFolder = new DevExpress.XtraEditors.LabelControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.cboDocumentFormTypeUsingIndexField = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtCustomDocumentFormType = new DevExpress.XtraEditors.TextEdit();
            this.radgrpDocumentFormType = new DevExpress.XtraEditors.RadioGroup();
            this.lblDocumentFormType = new DevExpress.XtraEditors.LabelControl();
            this.txtBatchClassName = new DevExpress.XtraEditors.TextEdit();
            this.lblBatchClassName = new DevExpress.XtraEditors.LabelControl();
            this.txtPrefixBatchName = new DevExpress.XtraEditors.TextEdit();
            this.lblPrefixBatchName = new DevExpress.XtraEditors.LabelControl();
            this.btnBrowseXMLAutoImportFolder = new DevExpress.XtraEditors.SimpleButton();
            this.checkboxUseAutomaticBatchNamingInGaltarixCapture = new DevExpress.XtraEditors.CheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtXMLOutputFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDocumentFormTypeUsingIndexField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomDocumentFormType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radgrpDocumentFormType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBatchClassName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrefixBatchName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxUseAutomaticBatchNamingInGaltarixCapture.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // txtXMLOutputFolder
            // 
            resources.ApplyResources(this.txtXMLOutputFolder, "txtXMLOutputFolder");
            this.txtXMLOutputFolder.Name = "txtXMLOutputFolder";
            // 
            // lblXMLOutputFolder
            // 
            resources.ApplyResources(this.lblXMLOutputFolder, "lblXMLOutputFolder");
            this.lblXMLOutputFolder.Name = "lblXMLOutputFolder";
            // 
            // cboDocumentFormTypeUsingIndexField
            // 
            resources.ApplyResources(this.cboDocumentFormTypeUsingIndexField, "cboDocumentFormTypeUsingIndexField");
            this.cboDocumentFormTypeUsingIndexField.Name = "cboDocumentFormTypeUsingIndexField";
            this.cboDocumentFormTypeUsingIndexField.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboDocumentFormTypeUsingIndexField.Properties.Buttons"))))});
            this.cboDocumentFormTypeUsingIndexField.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // txtCustomDocumentFormType
            // 
            resources.ApplyResources(this.txtCustomDocumentFormType, "txtCustomDocumentFormType");
            this.txtCustomDocumentFormType.Name = "txtCustomDocumentFormType";
            // 
            // radgrpDocumentFormType
            // 
            resources.ApplyResources(this.radgrpDocumentFormType, "radgrpDocumentFormType");
            this.radgrpDocumentFormType.Name = "radgrpDocumentFormType";
            this.radgrpDocumentFormType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.radgrpDocumentFormType.Properties.Appearance.Options.UseBackColor = true;
            this.radgrpDocumentFormType.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.radgrpDocumentFormType.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, resources.GetString("radgrpDocumentFormType.Properties.Items")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, resources.GetString("radgrpDocumentFormType.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(null, resources.GetString("radgrpDocumentFormType.Properties.Items2"))});
            this.radgrpDocumentFormType.SelectedIndexChanged += new System.EventHandler(this.radgrpDocumentFormType_SelectedIndexChanged);
            // 
            // lblDocumentFormType
            // 
            resources.ApplyResources(this.lblDocumentFormType, "lblDocumentFormType");
            this.lblDocumentFormType.Name = "lblDocumentFormType";
            // 
            // txtBatchClassName
            // 
            resources.ApplyResources(this.txtBatchClassName, "txtBatchClassName");
            this.txtBatchClassName.Name = "txtBatchClassName";
            // 
            // lblBatchClassName
            // 
            resources.ApplyResources(this.lblBatchClassName, "lblBatchClassName");
            this.lblBatchClassName.Name = "lblBatchClassName";
            // 
            // txtPrefixBatchName
            // 
            resources.ApplyResources(this.txtPrefixBatchName, "txtPrefixBatchName");
            this.txtPrefixBatchName.Name = "txtPrefixBatchName";
            // 
            // lblPrefixBatchName
            // 
            resources.ApplyResources(this.lblPrefixBatchName, "lblPrefixBatchName");
            this.lblPrefixBatchName.Name = "lblPrefixBatchName";
            // 
            // btnBrowseXMLAutoImportFolder
            // 
            resources.ApplyResources(this.btnBrowseXMLAutoImportFolder, "btnBrowseXMLAutoImportFolder");
            this.btnBrowseXMLAutoImportFolder.Name = "btnBrowseXMLAutoImportFolder";
            this.btnBrowseXMLAutoImportFolder.Click += new System.EventHandler(this.btnBrowseXMLAutoImportFolder_Click);
            // 
            // checkboxUseAutomaticBatchNamingInGaltarixCapture
            // 
            resources.ApplyResources(this.checkboxUseAutomaticBatchNamingInGaltarixCapture, "checkboxUseAutomaticBatchNamingInGaltarixCapture");
            this.checkboxUseAutomaticBatchNamingInGaltarixCapture.Name = "checkboxUseAutomaticBatchNamingInGaltarixCapture";
            this.checkboxUseAutomaticBatchNamingInGaltarixCapture.Properties.Caption = resources.GetString("checkboxUseAutomaticBatchNamingInGaltarixCapture.Properties.Caption");
            this.checkboxUseAutomaticBatchNamingInGaltarixCapture.CheckedChanged += new System.EventHandler(this.checkboxUseAutomaticBatchNamingInGaltarixCapture_CheckedChanged);
            // 
            // ReleaseSetupForm
            // 
            resources.ApplyResources(this, "$this");
            this.AcceptButton = this.btnOK;
            this.Appearance.Options.UseFont = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.checkboxUseAutomaticBatchNamingInGaltarixCapture);
            this.Controls.Add(this.cboDocumentFormTypeUsingIndexField);
            this.Controls.Add(this.txtCustomDocumentFormType);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblDocumentFormType);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtBatchClassName);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.lblBatchClassName);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.txtPrefixBatchName);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.lblPrefixBatchName);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.btnBrowseXMLAutoImportFolder);
            this.Controls.Add(this.txtXMLOutputFolder);
            this.Controls.Add(this.radgrpDocumentFormType);
            this.Controls.Add(this.lblXMLOutputFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReleaseSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.txtXMLOutputFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDocumentFormTypeUsingIndexField.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustomDocumentFormType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radgrpDocumentFormType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBatchClassName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrefixBatchName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.checkboxUseAutomaticBatchNamingInGaltarixCapture.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Private Data Members

        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private TextEdit txtXMLOutputFolder;
        private LabelControl lblXMLOutputFolder;
	    /// <summary>
	    /// Stays null because InitializeComponent never assigns it, so Dispose skips it.
	    /// </summary>
	    private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private SimpleButton btnBrowseXMLAutoImportFolder;
        private TextEdit txtBatchClassName;
        private LabelControl lblBatchClassName;
        private TextEdit txtPrefixBatchName;
        private LabelControl lblPrefixBatchName;
        private LabelControl lblDocumentFormType;
        /// <summary>
        /// Its three items are added in InitializeComponent, and their order defines the 0 to 2
        /// option values.
        /// </summary>
        private RadioGroup radgrpDocumentFormType;
        private TextEdit txtCustomDocumentFormType;
        /// <summary>
        /// DisableTextEditor stops free typing, so the user can only pick one of the index-field
        /// labels added in InitializeForm.
        /// </summary>
        private ComboBoxEdit cboDocumentFormTypeUsingIndexField;
        /// <summary>
        /// Its CheckedChanged handler disables txtPrefixBatchName while the box is checked.
        /// </summary>
        private CheckEdit checkboxUseAutomaticBatchNamingInGaltarixCapture;
    
        #endregion
    }
}
