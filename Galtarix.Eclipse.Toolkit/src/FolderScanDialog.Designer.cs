namespace Galtarix.Eclipse.Toolkit
{
  public partial class FolderScanDialog
  {
    private FolderScanDialogManager m_Manager;
    private System.Drawing.Color m_CheckBoxForeColor;
    private System.Drawing.Font m_CheckBoxFont;
    private System.Drawing.Font m_CheckBoxFontBold;

    private bool m_Initialized;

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
    private void InitializeComponent()
    {
      this.groupBoxOrdering = new System.Windows.Forms.GroupBox();
      this.radioButtonCreationTime = new System.Windows.Forms.RadioButton();
      this.radioButtonAlphabetical = new System.Windows.Forms.RadioButton();
      this.textBoxFolder = new System.Windows.Forms.TextBox();
      this.labelPath = new System.Windows.Forms.Label();
      this.buttonBrowseFolders = new System.Windows.Forms.Button();
      this.checkBoxDeleteFiles = new System.Windows.Forms.CheckBox();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.buttonOK = new System.Windows.Forms.Button();
      this.checkBoxNewSheetPerFile = new System.Windows.Forms.CheckBox();
      this.groupBoxFileTypes = new System.Windows.Forms.GroupBox();
      this.checkBoxBMP = new System.Windows.Forms.CheckBox();
      this.checkBoxJPG = new System.Windows.Forms.CheckBox();
      this.checkBoxPDF = new System.Windows.Forms.CheckBox();
      this.checkBoxTIF = new System.Windows.Forms.CheckBox();
      this.buttonBrowseFiles = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.textBoxNextFile = new System.Windows.Forms.TextBox();
      this.buttonReset = new System.Windows.Forms.Button();

      this.groupBoxOrdering.SuspendLayout();
      this.groupBoxFileTypes.SuspendLayout();

      this.SuspendLayout();
      // 
      // groupBoxOrdering
      // 
      this.groupBoxOrdering.Controls.Add(this.radioButtonCreationTime);
      this.groupBoxOrdering.Controls.Add(this.radioButtonAlphabetical);
      this.groupBoxOrdering.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.groupBoxOrdering.Location = new System.Drawing.Point(255, 92);
      this.groupBoxOrdering.Name = "groupBoxOrdering";
      this.groupBoxOrdering.Size = new System.Drawing.Size(102, 68);
      this.groupBoxOrdering.TabIndex = 5;
      this.groupBoxOrdering.TabStop = false;
      this.groupBoxOrdering.Text = "Order";
      // 
      // radioButtonCreationTime
      // 
      this.radioButtonCreationTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.radioButtonCreationTime.Location = new System.Drawing.Point(7, 41);
      this.radioButtonCreationTime.Name = "radioButtonCreationTime";
      this.radioButtonCreationTime.Size = new System.Drawing.Size(90, 18);
      this.radioButtonCreationTime.TabIndex = 1;
      this.radioButtonCreationTime.TabStop = true;
      this.radioButtonCreationTime.Text = "Chronological";
      this.radioButtonCreationTime.UseVisualStyleBackColor = true;
      this.radioButtonCreationTime.CheckedChanged += new System.EventHandler(this.radioButtonCreationTime_CheckedChanged);
      // 
      // radioButtonAlphabetical
      // 
      this.radioButtonAlphabetical.AutoSize = true;
      this.radioButtonAlphabetical.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.radioButtonAlphabetical.Location = new System.Drawing.Point(7, 20);
      this.radioButtonAlphabetical.Name = "radioButtonAlphabetical";
      this.radioButtonAlphabetical.Size = new System.Drawing.Size(89, 18);
      this.radioButtonAlphabetical.TabIndex = 0;
      this.radioButtonAlphabetical.TabStop = true;
      this.radioButtonAlphabetical.Text = "Alphabetical";
      this.radioButtonAlphabetical.UseVisualStyleBackColor = true;
      this.radioButtonAlphabetical.CheckedChanged += new System.EventHandler(this.radioButtonAlphabetical_CheckedChanged);
      // 
      // textBoxFolder
      // 
      this.textBoxFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxFolder.Location = new System.Drawing.Point(12, 29);
      this.textBoxFolder.Name = "textBoxFolder";
      this.textBoxFolder.Size = new System.Drawing.Size(304, 20);
      this.textBoxFolder.TabIndex = 0;
      this.textBoxFolder.Leave += new System.EventHandler(this.textBoxFolder_TextChanged);
      // 
      // labelPath
      // 
      this.labelPath.AutoSize = true;
      this.labelPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.labelPath.Location = new System.Drawing.Point(9, 13);
      this.labelPath.Name = "labelPath";
      this.labelPath.Size = new System.Drawing.Size(74, 13);
      this.labelPath.TabIndex = 0;
      this.labelPath.Text = "Folder to scan";
      // 
      // buttonBrowseFolders
      // 
      this.buttonBrowseFolders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonBrowseFolders.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonBrowseFolders.Location = new System.Drawing.Point(322, 29);
      this.buttonBrowseFolders.Name = "buttonBrowseFolders";
      this.buttonBrowseFolders.Size = new System.Drawing.Size(61, 23);
      this.buttonBrowseFolders.TabIndex = 1;
      this.buttonBrowseFolders.Text = "Folders...";
      this.buttonBrowseFolders.UseVisualStyleBackColor = true;
      this.buttonBrowseFolders.Click += new System.EventHandler(this.buttonBrowseFolders_Click);
      // 
      // checkBoxDeleteFiles
      // 
      this.checkBoxDeleteFiles.AutoSize = true;
      this.checkBoxDeleteFiles.Location = new System.Drawing.Point(19, 180);
      this.checkBoxDeleteFiles.Name = "checkBoxDeleteFiles";
      this.checkBoxDeleteFiles.Size = new System.Drawing.Size(122, 17);
      this.checkBoxDeleteFiles.TabIndex = 7;
      this.checkBoxDeleteFiles.Text = "Delete scanned files";
      this.checkBoxDeleteFiles.UseVisualStyleBackColor = false;
      this.checkBoxDeleteFiles.CheckedChanged += new System.EventHandler(this.checkBoxDeleteFiles_CheckedChanged);
      // 
      // buttonCancel
      // 
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonCancel.Location = new System.Drawing.Point(322, 180);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(61, 23);
      this.buttonCancel.TabIndex = 9;
      this.buttonCancel.Text = "Cancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonOK
      // 
      this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.buttonOK.Location = new System.Drawing.Point(255, 180);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(61, 23);
      this.buttonOK.TabIndex = 8;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // checkBoxNewSheetPerFile
      // 
      this.checkBoxNewSheetPerFile.AutoSize = true;
      this.checkBoxNewSheetPerFile.Location = new System.Drawing.Point(19, 157);
      this.checkBoxNewSheetPerFile.Name = "checkBoxNewSheetPerFile";
      this.checkBoxNewSheetPerFile.Size = new System.Drawing.Size(155, 17);
      this.checkBoxNewSheetPerFile.TabIndex = 6;
      this.checkBoxNewSheetPerFile.Text = "New sheet per scanned file";
      this.checkBoxNewSheetPerFile.UseVisualStyleBackColor = true;
      this.checkBoxNewSheetPerFile.CheckedChanged += new System.EventHandler(this.checkBoxNewSheetPerFile_CheckedChanged);
      // 
      // groupBoxFileTypes
      // 
      this.groupBoxFileTypes.Controls.Add(this.checkBoxBMP);
      this.groupBoxFileTypes.Controls.Add(this.checkBoxJPG);
      this.groupBoxFileTypes.Controls.Add(this.checkBoxPDF);
      this.groupBoxFileTypes.Controls.Add(this.checkBoxTIF);
      this.groupBoxFileTypes.Location = new System.Drawing.Point(12, 92);
      this.groupBoxFileTypes.Name = "groupBoxFileTypes";
      this.groupBoxFileTypes.Size = new System.Drawing.Size(211, 47);
      this.groupBoxFileTypes.TabIndex = 4;
      this.groupBoxFileTypes.TabStop = false;
      this.groupBoxFileTypes.Text = "Image file types";
      // 
      // checkBoxBMP
      // 
      this.checkBoxBMP.Location = new System.Drawing.Point(160, 20);
      this.checkBoxBMP.Name = "checkBoxBMP";
      this.checkBoxBMP.Size = new System.Drawing.Size(49, 17);
      this.checkBoxBMP.TabIndex = 3;
      this.checkBoxBMP.Text = "BMP";
      this.checkBoxBMP.UseVisualStyleBackColor = true;
      this.checkBoxBMP.CheckedChanged += new System.EventHandler(this.checkBoxBMP_CheckedChanged);
      // 
      // checkBoxJPG
      // 
      this.checkBoxJPG.AutoSize = true;
      this.checkBoxJPG.Location = new System.Drawing.Point(108, 20);
      this.checkBoxJPG.Name = "checkBoxJPG";
      this.checkBoxJPG.Size = new System.Drawing.Size(46, 17);
      this.checkBoxJPG.TabIndex = 2;
      this.checkBoxJPG.Text = "JPG";
      this.checkBoxJPG.UseVisualStyleBackColor = true;
      this.checkBoxJPG.CheckedChanged += new System.EventHandler(this.checkBoxJPG_CheckedChanged);
      // 
      // checkBoxPDF
      // 
      this.checkBoxPDF.AutoSize = true;
      this.checkBoxPDF.Location = new System.Drawing.Point(55, 21);
      this.checkBoxPDF.Name = "checkBoxPDF";
      this.checkBoxPDF.Size = new System.Drawing.Size(47, 17);
      this.checkBoxPDF.TabIndex = 1;
      this.checkBoxPDF.Text = "PDF";
      this.checkBoxPDF.UseVisualStyleBackColor = true;
      this.checkBoxPDF.CheckedChanged += new System.EventHandler(this.checkBoxPDF_CheckedChanged);
      // 
      // checkBoxTIF
      // 
      this.checkBoxTIF.AutoSize = true;
      this.checkBoxTIF.Location = new System.Drawing.Point(7, 20);
      this.checkBoxTIF.Name = "checkBoxTIF";
      this.checkBoxTIF.Size = new System.Drawing.Size(42, 17);
      this.checkBoxTIF.TabIndex = 0;
      this.checkBoxTIF.Text = "TIF";
      this.checkBoxTIF.UseVisualStyleBackColor = true;
      this.checkBoxTIF.CheckedChanged += new System.EventHandler(this.checkBoxTIF_CheckedChanged);
      // 
      // buttonBrowseFiles
      // 
      this.buttonBrowseFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonBrowseFiles.Location = new System.Drawing.Point(322, 55);
      this.buttonBrowseFiles.Name = "buttonBrowseFiles";
      this.buttonBrowseFiles.Size = new System.Drawing.Size(61, 23);
      this.buttonBrowseFiles.TabIndex = 3;
      this.buttonBrowseFiles.Text = "Files...";
      this.buttonBrowseFiles.UseVisualStyleBackColor = true;
      this.buttonBrowseFiles.Click += new System.EventHandler(this.buttonBrowseFiles_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(65, 59);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(86, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Next file to scan:";
      // 
      // textBoxNextFile
      // 
      this.textBoxNextFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxNextFile.Location = new System.Drawing.Point(157, 56);
      this.textBoxNextFile.Name = "textBoxNextFile";
      this.textBoxNextFile.Size = new System.Drawing.Size(159, 20);
      this.textBoxNextFile.TabIndex = 2;
      this.textBoxNextFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.textBoxNextFile.Leave += new System.EventHandler(this.textBoxNextFile_TextChanged);
      // 
      // buttonReset
      // 
      this.buttonReset.Location = new System.Drawing.Point(12, 55);
      this.buttonReset.Name = "buttonReset";
      this.buttonReset.Size = new System.Drawing.Size(49, 23);
      this.buttonReset.TabIndex = 17;
      this.buttonReset.Text = "Reset";
      this.buttonReset.UseVisualStyleBackColor = true;
      this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
      // 
      // FolderScanDialog
      // 
      this.AcceptButton = this.buttonOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.ClientSize = new System.Drawing.Size(395, 215);
      this.Controls.Add(this.buttonReset);
      this.Controls.Add(this.groupBoxOrdering);
      this.Controls.Add(this.textBoxNextFile);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.buttonBrowseFiles);
      this.Controls.Add(this.groupBoxFileTypes);
      this.Controls.Add(this.checkBoxNewSheetPerFile);
      this.Controls.Add(this.buttonOK);
      this.Controls.Add(this.buttonCancel);
      this.Controls.Add(this.checkBoxDeleteFiles);
      this.Controls.Add(this.buttonBrowseFolders);
      this.Controls.Add(this.labelPath);
      this.Controls.Add(this.textBoxFolder);
      this.Name = "FolderScanDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "FolderScan Setup";

      this.groupBoxOrdering.ResumeLayout(false);
      this.groupBoxOrdering.PerformLayout();
      this.groupBoxFileTypes.ResumeLayout(false);
      this.groupBoxFileTypes.PerformLayout();

      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.GroupBox groupBoxOrdering;
    private System.Windows.Forms.RadioButton radioButtonCreationTime;
    private System.Windows.Forms.RadioButton radioButtonAlphabetical;
    private System.Windows.Forms.TextBox textBoxFolder;
    private System.Windows.Forms.Label labelPath;
    private System.Windows.Forms.Button buttonBrowseFolders;
    private System.Windows.Forms.CheckBox checkBoxDeleteFiles;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.CheckBox checkBoxNewSheetPerFile;
    private System.Windows.Forms.GroupBox groupBoxFileTypes;
    private System.Windows.Forms.CheckBox checkBoxJPG;
    private System.Windows.Forms.CheckBox checkBoxPDF;
    private System.Windows.Forms.CheckBox checkBoxTIF;
    private System.Windows.Forms.CheckBox checkBoxBMP;
    private System.Windows.Forms.Button buttonBrowseFiles;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox textBoxNextFile;
    private System.Windows.Forms.Button buttonReset;

  }
}
