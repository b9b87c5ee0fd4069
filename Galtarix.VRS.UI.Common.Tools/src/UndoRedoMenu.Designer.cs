namespace Galtarix.VRS.UI.Common.Tools
{
    public partial class UndoRedoMenu
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The list of undo/redo actions.
        /// </summary>
        public DevExpress.XtraEditors.ListBoxControl UndoRedoActionList;

        /// <summary>
        /// The label below the list of actions.
        /// </summary>
        public DevExpress.XtraEditors.LabelControl UndoRedoLabel;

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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.UndoRedoActionList = new DevExpress.XtraEditors.ListBoxControl();
            this.UndoRedoLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.UndoRedoActionList)).BeginInit();
            this.SuspendLayout();
            // 
            // UndoRedoActionList
            // 
            this.UndoRedoActionList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.UndoRedoActionList.ItemHeight = 25;
            this.UndoRedoActionList.Location = new System.Drawing.Point(0, 0);
            this.UndoRedoActionList.Name = "UndoRedoActionList";
            this.UndoRedoActionList.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.UndoRedoActionList.Size = new System.Drawing.Size(200, 275);
            this.UndoRedoActionList.TabIndex = 0;
            this.UndoRedoActionList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UndoRedoActionList_MouseMove);
            this.UndoRedoActionList.MouseLeave += new System.EventHandler(this.UndoRedoActionList_MouseLeave);
            this.UndoRedoActionList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.UndoRedoActionList_MouseDown);
            this.UndoRedoActionList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.UndoRedoActionList_KeyDown);
            // 
            // UndoRedoLabel
            // 
            this.UndoRedoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.UndoRedoLabel.Appearance.Options.UseTextOptions = true;
            this.UndoRedoLabel.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.UndoRedoLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.UndoRedoLabel.Location = new System.Drawing.Point(0, 275);
            this.UndoRedoLabel.Name = "UndoRedoLabel";
            this.UndoRedoLabel.Size = new System.Drawing.Size(200, 25);
            this.UndoRedoLabel.TabIndex = 1;
            this.UndoRedoLabel.Click += new System.EventHandler(this.UndoRedoLabel_Click);
            // 
            // UndoRedoMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UndoRedoLabel);
            this.Controls.Add(this.UndoRedoActionList);
            this.Name = "UndoRedoMenu";
            this.Size = new System.Drawing.Size(200, 300);
            this.Load += new System.EventHandler(this.UndoRedoMenu_Load);
            ((System.ComponentModel.ISupportInitialize)(this.UndoRedoActionList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
