namespace Galtarix.Eclipse.Toolkit
{
    partial class AutoResolveDialog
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
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textMessage = new System.Windows.Forms.TextBox();
            this.buttonIgnore = new System.Windows.Forms.Button();
            this.buttonResume = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(199, 81);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(94, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Stop Scanner";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // textMessage
            // 
            this.textMessage.BackColor = System.Drawing.SystemColors.Control;
            this.textMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textMessage.Location = new System.Drawing.Point(12, 13);
            this.textMessage.Multiline = true;
            this.textMessage.Name = "textMessage";
            this.textMessage.Size = new System.Drawing.Size(281, 62);
            this.textMessage.TabIndex = 2;
            this.textMessage.Text = "Auto-resolve message goes here";
            // 
            // buttonIgnore
            // 
            this.buttonIgnore.Location = new System.Drawing.Point(104, 81);
            this.buttonIgnore.Name = "buttonIgnore";
            this.buttonIgnore.Size = new System.Drawing.Size(94, 23);
            this.buttonIgnore.TabIndex = 4;
            this.buttonIgnore.Text = "Ignore";
            this.buttonIgnore.UseVisualStyleBackColor = true;
            this.buttonIgnore.Click += new System.EventHandler(this.buttonIgnore_Click);
            // 
            // buttonResume
            // 
            this.buttonResume.Location = new System.Drawing.Point(9, 81);
            this.buttonResume.Name = "buttonResume";
            this.buttonResume.Size = new System.Drawing.Size(94, 23);
            this.buttonResume.TabIndex = 5;
            this.buttonResume.Text = "Resume";
            this.buttonResume.UseVisualStyleBackColor = true;
            this.buttonResume.Click += new System.EventHandler(this.buttonResume_Click);
            // 
            // AutoResolveDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(305, 116);
            this.Controls.Add(this.buttonResume);
            this.Controls.Add(this.buttonIgnore);
            this.Controls.Add(this.textMessage);
            this.Controls.Add(this.buttonCancel);
            this.Name = "AutoResolveDialog";
            this.Text = "Auto Resolve";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AutoResolveDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TextBox textMessage;
        private System.Windows.Forms.Button buttonIgnore;
        private System.Windows.Forms.Button buttonResume;
    }
}
