namespace Galtarix.VRS.UI.Common.BasicExporters.UI
{
    partial class MReleaseTXTDocumentIndexSetupForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MReleaseTXTDocumentIndexSetupForm));
            this.checkEditEncloseIndexDataFieldsInDoubleQuotes = new DevExpress.XtraEditors.CheckEdit();
            this.lblFieldDelimiter = new DevExpress.XtraEditors.LabelControl();
            this.txtFieldDelimiter = new DevExpress.XtraEditors.TextEdit();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditEncloseIndexDataFieldsInDoubleQuotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldDelimiter.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // checkEditEncloseIndexDataFieldsInDoubleQuotes
            // 
            resources.ApplyResources(this.checkEditEncloseIndexDataFieldsInDoubleQuotes, "checkEditEncloseIndexDataFieldsInDoubleQuotes");
            this.checkEditEncloseIndexDataFieldsInDoubleQuotes.Name = "checkEditEncloseIndexDataFieldsInDoubleQuotes";
            this.checkEditEncloseIndexDataFieldsInDoubleQuotes.Properties.Caption = resources.GetString("checkEditEncloseIndexDataFieldsInDoubleQuotes.Properties.Caption");
            // 
            // lblFieldDelimiter
            // 
            resources.ApplyResources(this.lblFieldDelimiter, "lblFieldDelimiter");
            this.lblFieldDelimiter.Name = "lblFieldDelimiter";
            // 
            // txtFieldDelimiter
            // 
            resources.ApplyResources(this.txtFieldDelimiter, "txtFieldDelimiter");
            this.txtFieldDelimiter.Name = "txtFieldDelimiter";
            this.txtFieldDelimiter.Properties.Mask.EditMask = resources.GetString("txtFieldDelimiter.Properties.Mask.EditMask");
            this.txtFieldDelimiter.Properties.MaxLength = 1;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            // 
            // MReleaseTXTDocumentIndexSetupForm
            // 
            this.AcceptButton = this.btnOK;
            this.Appearance.Options.UseFont = true;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtFieldDelimiter);
            this.Controls.Add(this.lblFieldDelimiter);
            this.Controls.Add(this.checkEditEncloseIndexDataFieldsInDoubleQuotes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MReleaseTXTDocumentIndexSetupForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.checkEditEncloseIndexDataFieldsInDoubleQuotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldDelimiter.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit checkEditEncloseIndexDataFieldsInDoubleQuotes;
        private DevExpress.XtraEditors.LabelControl lblFieldDelimiter;
        private DevExpress.XtraEditors.TextEdit txtFieldDelimiter;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
