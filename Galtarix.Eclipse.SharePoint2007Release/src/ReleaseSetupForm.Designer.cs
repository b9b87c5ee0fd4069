namespace Galtarix.Eclipse.SharePoint2007Release {
    partial class ReleaseSetupForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReleaseSetupForm));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.grpImagesSection = new DevExpress.XtraEditors.GroupControl();
            this.lblIndexFields = new DevExpress.XtraEditors.LabelControl();
            this.lblSPColumns = new DevExpress.XtraEditors.LabelControl();
            this.btnContentTypeValidate = new DevExpress.XtraEditors.SimpleButton();
            this.cboSharePointFolder = new DevExpress.XtraEditors.ComboBoxEdit();
            this.mappingGrid = new DevExpress.XtraVerticalGrid.VGridControl();
            this.indexFieldCombo = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnFolderValidate = new DevExpress.XtraEditors.SimpleButton();
            this.cboContentType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblContentType = new DevExpress.XtraEditors.LabelControl();
            this.btnAddDocumentFileName = new DevExpress.XtraEditors.SimpleButton();
            this.txtDocFileName = new DevExpress.XtraEditors.TextEdit();
            this.lblDocFileName = new DevExpress.XtraEditors.LabelControl();
            this.lblSharePointFolder = new DevExpress.XtraEditors.LabelControl();
            this.btnImageFileTypeSetup = new DevExpress.XtraEditors.SimpleButton();
            this.cboImageFileType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblImageFileType = new DevExpress.XtraEditors.LabelControl();
            this.cboSubsite = new DevExpress.XtraEditors.ComboBoxEdit();
            this.sampleOutputStructureControl = new Galtarix.Eclipse.SharePoint2007Release.SampleOutputStructureControl();
            this.grpSubsites = new DevExpress.XtraEditors.GroupControl();
            this.checkEditDefault = new DevExpress.XtraEditors.CheckEdit();
            this.lblSharePointURL = new DevExpress.XtraEditors.LabelControl();
            this.txtSharePointDomain = new DevExpress.XtraEditors.TextEdit();
            this.lblSharePointDomain = new DevExpress.XtraEditors.LabelControl();
            this.txtSharePointPassword = new Galtarix.VRS.UI.Common.Tools.CustomTextEdit();
            this.lblSharePointPassword = new DevExpress.XtraEditors.LabelControl();
            this.txtSharePointUsername = new DevExpress.XtraEditors.TextEdit();
            this.lblSharePointUsername = new DevExpress.XtraEditors.LabelControl();
            this.btnSetupIndexValue = new DevExpress.XtraEditors.SimpleButton();
            this.txtSharePointURL = new DevExpress.XtraEditors.TextEdit();
            this.popupMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.grpSampleOutputStructure = new DevExpress.XtraEditors.GroupControl();
            this.lbStatus = new DevExpress.XtraEditors.LabelControl();
            this.lblRootSiteURL = new DevExpress.XtraEditors.LabelControl();
            this.grpRoot = new DevExpress.XtraEditors.GroupControl();
            this.popupMenuRootURL = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.grpImagesSection)).BeginInit();
            this.grpImagesSection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboSharePointFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.indexFieldCombo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboContentType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboImageFileType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSubsite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSubsites)).BeginInit();
            this.grpSubsites.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDefault.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSharePointDomain.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSharePointPassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSharePointUsername.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSharePointURL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSampleOutputStructure)).BeginInit();
            this.grpSampleOutputStructure.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grpRoot)).BeginInit();
            this.grpRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuRootURL)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // grpImagesSection
            // 
            resources.ApplyResources(this.grpImagesSection, "grpImagesSection");
            this.grpImagesSection.Controls.Add(this.lblIndexFields);
            this.grpImagesSection.Controls.Add(this.lblSPColumns);
            this.grpImagesSection.Controls.Add(this.btnContentTypeValidate);
            this.grpImagesSection.Controls.Add(this.cboSharePointFolder);
            this.grpImagesSection.Controls.Add(this.mappingGrid);
            this.grpImagesSection.Controls.Add(this.btnFolderValidate);
            this.grpImagesSection.Controls.Add(this.cboContentType);
            this.grpImagesSection.Controls.Add(this.lblContentType);
            this.grpImagesSection.Controls.Add(this.btnAddDocumentFileName);
            this.grpImagesSection.Controls.Add(this.txtDocFileName);
            this.grpImagesSection.Controls.Add(this.lblDocFileName);
            this.grpImagesSection.Controls.Add(this.lblSharePointFolder);
            this.grpImagesSection.Name = "grpImagesSection";
            // 
            // lblIndexFields
            // 
            resources.ApplyResources(this.lblIndexFields, "lblIndexFields");
            this.lblIndexFields.Name = "lblIndexFields";
            // 
            // lblSPColumns
            // 
            resources.ApplyResources(this.lblSPColumns, "lblSPColumns");
            this.lblSPColumns.Name = "lblSPColumns";
            // 
            // btnContentTypeValidate
            // 
            resources.ApplyResources(this.btnContentTypeValidate, "btnContentTypeValidate");
            this.btnContentTypeValidate.Name = "btnContentTypeValidate";
            this.btnContentTypeValidate.Click += new System.EventHandler(this.btnContentTypeValidate_Click);
            // 
            // cboSharePointFolder
            // 
            resources.ApplyResources(this.cboSharePointFolder, "cboSharePointFolder");
            this.cboSharePointFolder.Name = "cboSharePointFolder";
            this.cboSharePointFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboSharePointFolder.Properties.Buttons"))))});
            this.cboSharePointFolder.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboSharePointFolder.SelectedIndexChanged += new System.EventHandler(this.cboSharePointFolder_SelectedIndexChanged);
            // 
            // mappingGrid
            // 
            resources.ApplyResources(this.mappingGrid, "mappingGrid");
            this.mappingGrid.Name = "mappingGrid";
            this.mappingGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.indexFieldCombo});
            this.mappingGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mappingGrid_KeyDown);
            this.mappingGrid.CellValueChanged += new DevExpress.XtraVerticalGrid.Events.CellValueChangedEventHandler(this.mappingGrid_CellValueChanged);
            // 
            // indexFieldCombo
            // 
            this.indexFieldCombo.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            resources.ApplyResources(this.indexFieldCombo, "indexFieldCombo");
            this.indexFieldCombo.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("indexFieldCombo.Buttons"))))});
            this.indexFieldCombo.Name = "indexFieldCombo";
            this.indexFieldCombo.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // btnFolderValidate
            // 
            resources.ApplyResources(this.btnFolderValidate, "btnFolderValidate");
            this.btnFolderValidate.Name = "btnFolderValidate";
            this.btnFolderValidate.Click += new System.EventHandler(this.btnFolderValidate_Click);
            // 
            // cboContentType
            // 
            resources.ApplyResources(this.cboContentType, "cboContentType");
            this.cboContentType.Name = "cboContentType";
            this.cboContentType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboContentType.Properties.Buttons"))))});
            this.cboContentType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboContentType.SelectedIndexChanged += new System.EventHandler(this.cboContentType_SelectedIndexChanged);
            // 
            // lblContentType
            // 
            resources.ApplyResources(this.lblContentType, "lblContentType");
            this.lblContentType.Name = "lblContentType";
            // 
            // btnAddDocumentFileName
            // 
            resources.ApplyResources(this.btnAddDocumentFileName, "btnAddDocumentFileName");
            this.btnAddDocumentFileName.Name = "btnAddDocumentFileName";
            this.btnAddDocumentFileName.Click += new System.EventHandler(this.btnAddDocumentFileName_Click);
            // 
            // txtDocFileName
            // 
            resources.ApplyResources(this.txtDocFileName, "txtDocFileName");
            this.txtDocFileName.Name = "txtDocFileName";
            this.txtDocFileName.EditValueChanged += new System.EventHandler(this.txtDocFileName_EditValueChanged);
            // 
            // lblDocFileName
            // 
            resources.ApplyResources(this.lblDocFileName, "lblDocFileName");
            this.lblDocFileName.Name = "lblDocFileName";
            // 
            // lblSharePointFolder
            // 
            resources.ApplyResources(this.lblSharePointFolder, "lblSharePointFolder");
            this.lblSharePointFolder.Name = "lblSharePointFolder";
            // 
            // btnImageFileTypeSetup
            // 
            resources.ApplyResources(this.btnImageFileTypeSetup, "btnImageFileTypeSetup");
            this.btnImageFileTypeSetup.Name = "btnImageFileTypeSetup";
            this.btnImageFileTypeSetup.Click += new System.EventHandler(this.btnImageFileTypeSetup_Click);
            // 
            // cboImageFileType
            // 
            resources.ApplyResources(this.cboImageFileType, "cboImageFileType");
            this.cboImageFileType.Name = "cboImageFileType";
            this.cboImageFileType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboImageFileType.Properties.Buttons"))))});
            this.cboImageFileType.Properties.Items.AddRange(new object[] {
            resources.GetString("cboImageFileType.Properties.Items"),
            resources.GetString("cboImageFileType.Properties.Items1"),
            resources.GetString("cboImageFileType.Properties.Items2"),
            resources.GetString("cboImageFileType.Properties.Items3")});
            this.cboImageFileType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboImageFileType.SelectedIndexChanged += new System.EventHandler(this.cboImageFileType_SelectedIndexChanged);
            // 
            // lblImageFileType
            // 
            resources.ApplyResources(this.lblImageFileType, "lblImageFileType");
            this.lblImageFileType.Name = "lblImageFileType";
            // 
            // cboSubsite
            // 
            resources.ApplyResources(this.cboSubsite, "cboSubsite");
            this.cboSubsite.Name = "cboSubsite";
            this.cboSubsite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboSubsite.Properties.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboSubsite.Properties.Buttons1"))), resources.GetString("cboSubsite.Properties.Buttons2")),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboSubsite.Properties.Buttons3"))), resources.GetString("cboSubsite.Properties.Buttons4")),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cboSubsite.Properties.Buttons5"))), resources.GetString("cboSubsite.Properties.Buttons6"), ((int)(resources.GetObject("cboSubsite.Properties.Buttons7"))), ((bool)(resources.GetObject("cboSubsite.Properties.Buttons8"))), ((bool)(resources.GetObject("cboSubsite.Properties.Buttons9"))), ((bool)(resources.GetObject("cboSubsite.Properties.Buttons10"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("cboSubsite.Properties.Buttons11"))), null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), resources.GetString("cboSubsite.Properties.Buttons12"))});
            this.cboSubsite.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboSubsite.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cboSubsite_ButtonClick);
            this.cboSubsite.SelectedIndexChanged += new System.EventHandler(this.cboSubsite_SelectedIndexChanged);
            this.cboSubsite.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.cboSubsite_QueryPopUp);
            // 
            // sampleOutputStructureControl
            // 
            resources.ApplyResources(this.sampleOutputStructureControl, "sampleOutputStructureControl");
            this.sampleOutputStructureControl.Name = "sampleOutputStructureControl";
            // 
            // grpSubsites
            // 
            this.grpSubsites.Controls.Add(this.cboSubsite);
            this.grpSubsites.Controls.Add(this.checkEditDefault);
            this.grpSubsites.Controls.Add(this.lblSharePointURL);
            resources.ApplyResources(this.grpSubsites, "grpSubsites");
            this.grpSubsites.Name = "grpSubsites";
            // 
            // checkEditDefault
            // 
            resources.ApplyResources(this.checkEditDefault, "checkEditDefault");
            this.checkEditDefault.Name = "checkEditDefault";
            this.checkEditDefault.Properties.Caption = resources.GetString("checkEditDefault.Properties.Caption");
            this.checkEditDefault.CheckedChanged += new System.EventHandler(this.checkEditDefault_CheckedChanged);
            // 
            // lblSharePointURL
            // 
            resources.ApplyResources(this.lblSharePointURL, "lblSharePointURL");
            this.lblSharePointURL.Name = "lblSharePointURL";
            // 
            // txtSharePointDomain
            // 
            resources.ApplyResources(this.txtSharePointDomain, "txtSharePointDomain");
            this.txtSharePointDomain.Name = "txtSharePointDomain";
            this.txtSharePointDomain.EditValueChanged += new System.EventHandler(this.txtSharePointDomain_EditValueChanged);
            // 
            // lblSharePointDomain
            // 
            resources.ApplyResources(this.lblSharePointDomain, "lblSharePointDomain");
            this.lblSharePointDomain.Name = "lblSharePointDomain";
            // 
            // txtSharePointPassword
            // 
            resources.ApplyResources(this.txtSharePointPassword, "txtSharePointPassword");
            this.txtSharePointPassword.Name = "txtSharePointPassword";
            this.txtSharePointPassword.Properties.PasswordChar = '*';
            this.txtSharePointPassword.EditValueChanged += new System.EventHandler(this.txtSharePointPassword_EditValueChanged);
            // 
            // lblSharePointPassword
            // 
            resources.ApplyResources(this.lblSharePointPassword, "lblSharePointPassword");
            this.lblSharePointPassword.Name = "lblSharePointPassword";
            // 
            // txtSharePointUsername
            // 
            resources.ApplyResources(this.txtSharePointUsername, "txtSharePointUsername");
            this.txtSharePointUsername.Name = "txtSharePointUsername";
            this.txtSharePointUsername.EditValueChanged += new System.EventHandler(this.txtSharePointUsername_EditValueChanged);
            // 
            // lblSharePointUsername
            // 
            resources.ApplyResources(this.lblSharePointUsername, "lblSharePointUsername");
            this.lblSharePointUsername.Name = "lblSharePointUsername";
            // 
            // btnSetupIndexValue
            // 
            resources.ApplyResources(this.btnSetupIndexValue, "btnSetupIndexValue");
            this.btnSetupIndexValue.Name = "btnSetupIndexValue";
            this.btnSetupIndexValue.Click += new System.EventHandler(this.btnSetupIndexValue_Click);
            // 
            // txtSharePointURL
            // 
            resources.ApplyResources(this.txtSharePointURL, "txtSharePointURL");
            this.txtSharePointURL.Name = "txtSharePointURL";
            this.txtSharePointURL.EditValueChanged += new System.EventHandler(this.txtSharePointURL_EditValueChanged);
            // 
            // popupMenu
            // 
            this.popupMenu.Manager = this.barManager;
            this.popupMenu.Name = "popupMenu";
            // 
            // barManager
            // 
            this.barManager.DockControls.Add(this.barDockControl1);
            this.barManager.DockControls.Add(this.barDockControl2);
            this.barManager.DockControls.Add(this.barDockControl3);
            this.barManager.DockControls.Add(this.barDockControl4);
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            // 
            // grpSampleOutputStructure
            // 
            resources.ApplyResources(this.grpSampleOutputStructure, "grpSampleOutputStructure");
            this.grpSampleOutputStructure.Controls.Add(this.sampleOutputStructureControl);
            this.grpSampleOutputStructure.Name = "grpSampleOutputStructure";
            // 
            // lbStatus
            // 
            resources.ApplyResources(this.lbStatus, "lbStatus");
            this.lbStatus.Name = "lbStatus";
            // 
            // lblRootSiteURL
            // 
            resources.ApplyResources(this.lblRootSiteURL, "lblRootSiteURL");
            this.lblRootSiteURL.Name = "lblRootSiteURL";
            // 
            // grpRoot
            // 
            this.grpRoot.Controls.Add(this.btnSetupIndexValue);
            this.grpRoot.Controls.Add(this.lblRootSiteURL);
            this.grpRoot.Controls.Add(this.txtSharePointDomain);
            this.grpRoot.Controls.Add(this.txtSharePointURL);
            this.grpRoot.Controls.Add(this.lblSharePointDomain);
            this.grpRoot.Controls.Add(this.lblImageFileType);
            this.grpRoot.Controls.Add(this.txtSharePointPassword);
            this.grpRoot.Controls.Add(this.cboImageFileType);
            this.grpRoot.Controls.Add(this.lblSharePointPassword);
            this.grpRoot.Controls.Add(this.btnImageFileTypeSetup);
            this.grpRoot.Controls.Add(this.txtSharePointUsername);
            this.grpRoot.Controls.Add(this.lblSharePointUsername);
            resources.ApplyResources(this.grpRoot, "grpRoot");
            this.grpRoot.Name = "grpRoot";
            // 
            // popupMenuRootURL
            // 
            this.popupMenuRootURL.Manager = this.barManager;
            this.popupMenuRootURL.Name = "popupMenuRootURL";
            // 
            // ReleaseSetupForm
            // 
            this.AcceptButton = this.btnOK;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.grpRoot);
            this.Controls.Add(this.grpSampleOutputStructure);
            this.Controls.Add(this.grpSubsites);
            this.Controls.Add(this.grpImagesSection);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.barDockControlTop);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.lbStatus);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReleaseSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ReleaseSetupForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.grpImagesSection)).EndInit();
            this.grpImagesSection.ResumeLayout(false);
            this.grpImagesSection.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboSharePointFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mappingGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.indexFieldCombo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboContentType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDocFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboImageFileType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboSubsite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSubsites)).EndInit();
            this.grpSubsites.ResumeLayout(false);
            this.grpSubsites.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditDefault.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSharePointDomain.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSharePointPassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSharePointUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtSharePointURL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpSampleOutputStructure)).EndInit();
            this.grpSampleOutputStructure.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grpRoot)).EndInit();
            this.grpRoot.ResumeLayout(false);
            this.grpRoot.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuRootURL)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.GroupControl grpImagesSection;
        private DevExpress.XtraEditors.SimpleButton btnAddDocumentFileName;
        protected internal DevExpress.XtraEditors.TextEdit txtDocFileName;
        private DevExpress.XtraEditors.LabelControl lblDocFileName;
        protected internal DevExpress.XtraEditors.SimpleButton btnImageFileTypeSetup;
        protected internal DevExpress.XtraEditors.ComboBoxEdit cboImageFileType;
        protected internal DevExpress.XtraEditors.LabelControl lblImageFileType;
        private SampleOutputStructureControl sampleOutputStructureControl;
        private DevExpress.XtraEditors.GroupControl grpSubsites;
        private DevExpress.XtraEditors.TextEdit txtSharePointUsername;
        private DevExpress.XtraEditors.LabelControl lblSharePointUsername;
        private DevExpress.XtraEditors.LabelControl lblSharePointFolder;
        private DevExpress.XtraEditors.TextEdit txtSharePointURL;
        private DevExpress.XtraEditors.LabelControl lblSharePointURL;
        private DevExpress.XtraEditors.TextEdit txtSharePointPassword;
        private DevExpress.XtraEditors.LabelControl lblSharePointPassword;
        private DevExpress.XtraEditors.TextEdit txtSharePointDomain;
        private DevExpress.XtraEditors.LabelControl lblSharePointDomain;
        private DevExpress.XtraBars.PopupMenu popupMenu;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraEditors.GroupControl grpSampleOutputStructure;
        protected internal DevExpress.XtraEditors.ComboBoxEdit cboContentType;
        protected internal DevExpress.XtraEditors.LabelControl lblContentType;
        private DevExpress.XtraEditors.SimpleButton btnFolderValidate;
        private DevExpress.XtraVerticalGrid.VGridControl mappingGrid;
        private DevExpress.XtraEditors.ComboBoxEdit cboSharePointFolder;
        private DevExpress.XtraEditors.SimpleButton btnContentTypeValidate;
        protected internal DevExpress.XtraEditors.LabelControl lblIndexFields;
        protected internal DevExpress.XtraEditors.LabelControl lblSPColumns;
        private DevExpress.XtraEditors.LabelControl lbStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox indexFieldCombo;
        private DevExpress.XtraEditors.SimpleButton btnSetupIndexValue;
        private DevExpress.XtraEditors.ComboBoxEdit cboSubsite;
        private DevExpress.XtraEditors.LabelControl lblRootSiteURL;
        private DevExpress.XtraEditors.CheckEdit checkEditDefault;
        private DevExpress.XtraEditors.GroupControl grpRoot;
        private DevExpress.XtraBars.PopupMenu popupMenuRootURL;
    }
}
