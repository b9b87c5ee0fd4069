namespace Galtarix.Eclipse.Toolkit
{
    partial class SelectScanner
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectScanner));
            this.scannerList = new System.Windows.Forms.ListBox();
            this.OK = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.statusLabel = new System.Windows.Forms.Label();
            this.Retry = new System.Windows.Forms.Button();
            this.toolTipScannerInfo = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // scannerList
            // 
            this.scannerList.FormattingEnabled = true;
            resources.ApplyResources(this.scannerList, "scannerList");
            this.scannerList.Name = "scannerList";
            this.scannerList.Sorted = true;
            this.scannerList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.scannerList_MouseDoubleClick);
            this.scannerList.MouseHover += new System.EventHandler(this.scannerList_MouseHover);
            this.scannerList.SelectedIndexChanged += new System.EventHandler(this.scannerList_SelectedIndexChanged);
            this.scannerList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.scannerList_MouseMove);
            // 
            // OK
            // 
            this.OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.OK, "OK");
            this.OK.Name = "OK";
            this.OK.UseVisualStyleBackColor = true;
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.Cancel, "Cancel");
            this.Cancel.Name = "Cancel";
            this.Cancel.UseVisualStyleBackColor = true;
            // 
            // statusLabel
            // 
            resources.ApplyResources(this.statusLabel, "statusLabel");
            this.statusLabel.Name = "statusLabel";
            // 
            // Retry
            // 
            resources.ApplyResources(this.Retry, "Retry");
            this.Retry.Name = "Retry";
            this.Retry.UseVisualStyleBackColor = true;
            this.Retry.Click += new System.EventHandler(this.Retry_Click);
            // 
            // SelectScanner
            // 
            this.AcceptButton = this.OK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.Controls.Add(this.Retry);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.OK);
            this.Controls.Add(this.scannerList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectScanner";
            this.Load += new System.EventHandler(this.SelectScanner_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectScanner_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListBox scannerList;
        private System.Windows.Forms.Button OK;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Label statusLabel;
        private System.Windows.Forms.Button Retry;
        private System.Windows.Forms.ToolTip toolTipScannerInfo;
    }
}
