/*
 * A modal dialog that hosts a SinglePageReleaseControl and hands most of its work to it. The
 * InitializeForm overloads pass exporters, index fields, settings and names straight to the
 * control, and UpdateSettingsByControls returns the settings the control builds back from its
 * editors. The OK button validates through the control, and the first activation runs that
 * validation once. Closing the dialog tells the control to drop its cached items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.EclipseTools;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;


namespace Galtarix.Eclipse.AdvancedSinglePageRelease
{
    [Help(HelpID.ExportAdvancedReleaseSetup)]
    public class AdvancedReleaseSetupForm : FormBase
    {
        private System.ComponentModel.IContainer components;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;
        private SinglePageReleaseControl setupControl;
        /// <summary>
        /// Set to false on the first activation, so OnActivated validates only once and not each
        /// time the window gets focus back.
        /// </summary>
        private bool firstTime = true;

        public AdvancedReleaseSetupForm()
        {
            InitializeComponent();
            Text = Properties.Resources.MessageCaption;
        }

        #region Event Handlers
        /// <summary>
        /// The form adds no logic of its own, so the returned settings come entirely from the
        /// control's current editor values.
        /// </summary>
        public ReleaseSettings UpdateSettingsByControls()
        {
            return setupControl.UpdateSettingsByControls();
        }
        public void InitializeForm(IList<Galtarix.Eclipse.Base.IExporter> exporters, IIndexField[] indexFields, ReleaseSettings settings, string currentDocumentName, string currentPageName)
        {
            setupControl.InitializeForm(exporters, indexFields, settings, currentDocumentName, currentPageName);
        }
        /// <summary>
        /// This overload also passes a document list, which the other overload does not provide.
        /// </summary>
        public void InitializeForm(IList<Galtarix.Eclipse.Base.IExporter> exporters, IIndexField[] indexFields, ReleaseSettings settings, List<IDocument> documents, string currentDocumentName, string currentPageName)
        {
            setupControl.InitializeForm(exporters, indexFields, settings, documents, currentDocumentName, currentPageName);
        }

        /// <summary>
        /// Only this handler sets OK (btnOK carries no DialogResult: under Mono a button's result
        /// closes the dialog before the handler runs), so invalid settings keep the dialog open.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (setupControl.ValidateForm())
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.None;
        }

        /// <summary>
        /// FormClosing runs whether the user confirms or cancels. When the OK handler sets
        /// DialogResult.None the form stays open, so the cache is kept while the user corrects the
        /// settings.
        /// </summary>
        private void AdvancedReleaseSetupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            setupControl.RemoveAllCachedItems();
        }
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (!firstTime)
                return;

            firstTime = false;
            // The result is discarded here; only btnOK_Click acts on the outcome of validation.
            setupControl.ValidateForm();
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdvancedReleaseSetupForm));
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.setupControl = new Galtarix.Eclipse.AdvancedSinglePageRelease.SinglePageReleaseControl();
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
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            // 
            // setupControl
            // 
            resources.ApplyResources(this.setupControl, "setupControl");
            this.setupControl.Name = "setupControl";
            // 
            // AdvancedReleaseSetupForm
            // 
            this.AcceptButton = this.btnOK;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.setupControl);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.IconOptions.ShowIcon = false;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvancedReleaseSetupForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvancedReleaseSetupForm_FormClosing);
            this.ResumeLayout(false);

        }





        #endregion
    }
}
