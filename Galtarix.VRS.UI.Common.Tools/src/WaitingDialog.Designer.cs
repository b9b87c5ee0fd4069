namespace Galtarix.VRS.UI.Common.Tools
{
    partial class WaitingDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WaitingDialog));
            this.ItemProgressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.TaskProgressBarControl = new DevExpress.XtraEditors.ProgressBarControl();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.ItemTotalOfCurrentTaskLabel = new DevExpress.XtraEditors.LabelControl();
            this.TaskTotalLabel = new DevExpress.XtraEditors.LabelControl();
            this.ItemProcessedOfCurrentTaskLabel = new DevExpress.XtraEditors.LabelControl();
            this.TaskProcessedLabel = new DevExpress.XtraEditors.LabelControl();
            this.CurrentItemNameLabel = new DevExpress.XtraEditors.LabelControl();
            this.CurrentTaskNameLabel = new DevExpress.XtraEditors.LabelControl();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            this.timerShowWaitingDialog = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ItemProgressBarControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TaskProgressBarControl.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ItemProgressBarControl
            // 
            resources.ApplyResources(this.ItemProgressBarControl, "ItemProgressBarControl");
            this.ItemProgressBarControl.BackgroundImage = null;
            this.ItemProgressBarControl.Name = "ItemProgressBarControl";
            this.ItemProgressBarControl.Properties.AccessibleDescription = null;
            this.ItemProgressBarControl.Properties.AccessibleName = null;
            this.ItemProgressBarControl.Properties.AutoHeight = ((bool)(resources.GetObject("ItemProgressBarControl.Properties.AutoHeight")));
            // 
            // TaskProgressBarControl
            // 
            resources.ApplyResources(this.TaskProgressBarControl, "TaskProgressBarControl");
            this.TaskProgressBarControl.BackgroundImage = null;
            this.TaskProgressBarControl.Name = "TaskProgressBarControl";
            this.TaskProgressBarControl.Properties.AccessibleDescription = null;
            this.TaskProgressBarControl.Properties.AccessibleName = null;
            this.TaskProgressBarControl.Properties.AutoHeight = ((bool)(resources.GetObject("TaskProgressBarControl.Properties.AutoHeight")));
            // 
            // labelControl8
            // 
            this.labelControl8.AccessibleDescription = null;
            this.labelControl8.AccessibleName = null;
            resources.ApplyResources(this.labelControl8, "labelControl8");
            this.labelControl8.Name = "labelControl8";
            // 
            // labelControl7
            // 
            this.labelControl7.AccessibleDescription = null;
            this.labelControl7.AccessibleName = null;
            resources.ApplyResources(this.labelControl7, "labelControl7");
            this.labelControl7.Name = "labelControl7";
            // 
            // ItemTotalOfCurrentTaskLabel
            // 
            this.ItemTotalOfCurrentTaskLabel.AccessibleDescription = null;
            this.ItemTotalOfCurrentTaskLabel.AccessibleName = null;
            resources.ApplyResources(this.ItemTotalOfCurrentTaskLabel, "ItemTotalOfCurrentTaskLabel");
            this.ItemTotalOfCurrentTaskLabel.Name = "ItemTotalOfCurrentTaskLabel";
            // 
            // TaskTotalLabel
            // 
            this.TaskTotalLabel.AccessibleDescription = null;
            this.TaskTotalLabel.AccessibleName = null;
            resources.ApplyResources(this.TaskTotalLabel, "TaskTotalLabel");
            this.TaskTotalLabel.Name = "TaskTotalLabel";
            // 
            // ItemProcessedOfCurrentTaskLabel
            // 
            this.ItemProcessedOfCurrentTaskLabel.AccessibleDescription = null;
            this.ItemProcessedOfCurrentTaskLabel.AccessibleName = null;
            resources.ApplyResources(this.ItemProcessedOfCurrentTaskLabel, "ItemProcessedOfCurrentTaskLabel");
            this.ItemProcessedOfCurrentTaskLabel.Appearance.Options.UseTextOptions = true;
            this.ItemProcessedOfCurrentTaskLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.ItemProcessedOfCurrentTaskLabel.Name = "ItemProcessedOfCurrentTaskLabel";
            // 
            // TaskProcessedLabel
            // 
            this.TaskProcessedLabel.AccessibleDescription = null;
            this.TaskProcessedLabel.AccessibleName = null;
            resources.ApplyResources(this.TaskProcessedLabel, "TaskProcessedLabel");
            this.TaskProcessedLabel.Appearance.Options.UseTextOptions = true;
            this.TaskProcessedLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.TaskProcessedLabel.Name = "TaskProcessedLabel";
            // 
            // CurrentItemNameLabel
            // 
            this.CurrentItemNameLabel.AccessibleDescription = null;
            this.CurrentItemNameLabel.AccessibleName = null;
            resources.ApplyResources(this.CurrentItemNameLabel, "CurrentItemNameLabel");
            this.CurrentItemNameLabel.Name = "CurrentItemNameLabel";
            // 
            // CurrentTaskNameLabel
            // 
            this.CurrentTaskNameLabel.AccessibleDescription = null;
            this.CurrentTaskNameLabel.AccessibleName = null;
            resources.ApplyResources(this.CurrentTaskNameLabel, "CurrentTaskNameLabel");
            this.CurrentTaskNameLabel.Name = "CurrentTaskNameLabel";
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleDescription = null;
            this.cancelButton.AccessibleName = null;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.BackgroundImage = null;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            // 
            // WaitingDialog
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.cancelButton;
            this.ControlBox = false;
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.labelControl8);
            this.Controls.Add(this.labelControl7);
            this.Controls.Add(this.ItemTotalOfCurrentTaskLabel);
            this.Controls.Add(this.TaskTotalLabel);
            this.Controls.Add(this.ItemProcessedOfCurrentTaskLabel);
            this.Controls.Add(this.TaskProcessedLabel);
            this.Controls.Add(this.CurrentItemNameLabel);
            this.Controls.Add(this.CurrentTaskNameLabel);
            this.Controls.Add(this.TaskProgressBarControl);
            this.Controls.Add(this.ItemProgressBarControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WaitingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.ItemProgressBarControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TaskProgressBarControl.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        internal DevExpress.XtraEditors.ProgressBarControl ItemProgressBarControl;
        internal DevExpress.XtraEditors.ProgressBarControl TaskProgressBarControl;
        internal DevExpress.XtraEditors.LabelControl labelControl8;
        internal DevExpress.XtraEditors.LabelControl labelControl7;
        internal DevExpress.XtraEditors.LabelControl ItemTotalOfCurrentTaskLabel;
        internal DevExpress.XtraEditors.LabelControl TaskTotalLabel;
        internal DevExpress.XtraEditors.LabelControl ItemProcessedOfCurrentTaskLabel;
        internal DevExpress.XtraEditors.LabelControl TaskProcessedLabel;
        internal DevExpress.XtraEditors.LabelControl CurrentItemNameLabel;
        internal DevExpress.XtraEditors.LabelControl CurrentTaskNameLabel;
        internal DevExpress.XtraEditors.SimpleButton cancelButton;
        internal System.Windows.Forms.Timer timerShowWaitingDialog;
    }
}
