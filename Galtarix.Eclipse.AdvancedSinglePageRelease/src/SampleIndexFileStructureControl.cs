/*
 * A DevExpress user control that shows caller-supplied text in one read-only memo box, with both
 * scroll bars, that fills the whole control.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace Galtarix.Eclipse.AdvancedSinglePageRelease
{
    public class SampleIndexFileStructureControl : XtraUserControl
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.MemoEdit memoEditSampleIndex;

        public SampleIndexFileStructureControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Overwrites the whole memo text rather than appending, because the memo is read-only for
        /// users.
        /// </summary>
        internal void UpdateUI_UpdateSampleStructure(string sample)
        {
            this.memoEditSampleIndex.Text = sample;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The memo is docked to fill, so its fixed size is replaced by the control's own size when
        /// layout runs.
        /// </summary>
        private void InitializeComponent()
        {
        this.memoEditSampleIndex = new DevExpress.XtraEditors.MemoEdit();
        ((System.ComponentModel.ISupportInitialize)(this.memoEditSampleIndex.Properties)).BeginInit();
        this.SuspendLayout();
        // 
        // memoEditSampleIndex
        // 
        this.memoEditSampleIndex.Dock = System.Windows.Forms.DockStyle.Fill;
        this.memoEditSampleIndex.Location = new System.Drawing.Point(0, 0);
        this.memoEditSampleIndex.Name = "memoEditSampleIndex";
        this.memoEditSampleIndex.Properties.ReadOnly = true;
        this.memoEditSampleIndex.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.memoEditSampleIndex.Size = new System.Drawing.Size(137, 117);
        this.memoEditSampleIndex.TabIndex = 0;
        // 
        // SampleIndexFileStructureControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.memoEditSampleIndex);
        this.Name = "SampleIndexFileStructureControl";
        this.Size = new System.Drawing.Size(137, 117);
        ((System.ComponentModel.ISupportInitialize)(this.memoEditSampleIndex.Properties)).EndInit();
        this.ResumeLayout(false);

        }
    }
}
