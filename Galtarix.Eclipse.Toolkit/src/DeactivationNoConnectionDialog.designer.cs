namespace Galtarix.Eclipse.Toolkit
{
  partial class DeactivationNoConnectionDialog
  {
    #region Methods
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
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
        this.labelLicenseFile = new System.Windows.Forms.Label();
        this.textBoxLicenseFile = new System.Windows.Forms.TextBox();
        this.flowLayoutPanelButtons = new System.Windows.Forms.FlowLayoutPanel();
        this.buttonDeactivate = new System.Windows.Forms.Button();
        this.buttonCancel = new System.Windows.Forms.Button();
        this.flowLayoutPanel.SuspendLayout();
        this.flowLayoutPanelButtons.SuspendLayout();
        this.SuspendLayout();
        // 
        // flowLayoutPanel
        // 
        this.flowLayoutPanel.Controls.AddRange(new System.Windows.Forms.Control[] { this.labelLicenseFile, this.textBoxLicenseFile, this.flowLayoutPanelButtons });
        this.flowLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.flowLayoutPanel.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
        this.flowLayoutPanel.Padding = new System.Windows.Forms.Padding(8);
        this.flowLayoutPanel.WrapContents = false;
        this.flowLayoutPanel.Name = "flowLayoutPanel";
        // 
        // labelLicenseFile
        // 
        this.labelLicenseFile.AutoSize = true;
        this.labelLicenseFile.Name = "labelLicenseFile";
        this.labelLicenseFile.Text = "License file:";
        // 
        // textBoxLicenseFile
        // 
        this.textBoxLicenseFile.Name = "textBoxLicenseFile";
        this.textBoxLicenseFile.ReadOnly = true;
        this.textBoxLicenseFile.Width = 400;
        // 
        // flowLayoutPanelButtons
        // 
        this.flowLayoutPanelButtons.AutoSize = true;
        this.flowLayoutPanelButtons.Controls.AddRange(new System.Windows.Forms.Control[] { this.buttonDeactivate, this.buttonCancel });
        this.flowLayoutPanelButtons.Name = "flowLayoutPanelButtons";
        // 
        // buttonDeactivate
        // 
        this.buttonDeactivate.Name = "buttonDeactivate";
        this.buttonDeactivate.Text = "Deactivate";
        this.buttonDeactivate.Click += new System.EventHandler(this.buttonDeactivate_Click);
        // 
        // buttonCancel
        // 
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
        // 
        // DeactivationNoConnectionDialog
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(430, 120);
        this.Controls.Add(this.flowLayoutPanel);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.Name = "DeactivationNoConnectionDialog";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "DeactivationNoConnectionDialog";
        this.flowLayoutPanelButtons.ResumeLayout(false);
        this.flowLayoutPanel.ResumeLayout(false);
        this.flowLayoutPanel.PerformLayout();
        this.ResumeLayout(false);
    }

    #endregion
    #endregion

    #region Fields
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel;
    private System.Windows.Forms.Label labelLicenseFile;
    private System.Windows.Forms.TextBox textBoxLicenseFile;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelButtons;
    private System.Windows.Forms.Button buttonDeactivate;
    private System.Windows.Forms.Button buttonCancel;
    #endregion
  }
}
