/*
 * Shows sample index file text in a read-only memo that fills the control and scrolls both ways.
 * Callers push new text through UpdateUI_UpdateSampleStructure.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

namespace Galtarix.Eclipse.AdvancedMultiPagesRelease 
{
    public class SampleIndexFileStructureControl : XtraUserControl {
        public SampleIndexFileStructureControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the whole memo text; nothing from the earlier sample is kept.
        /// </summary>
        internal void UpdateUI_UpdateSampleStructure(string sample) {
            memoEditSampleIndex.Text = sample;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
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
            this.memoEditSampleIndex.Size = new System.Drawing.Size(137, 139);
            this.memoEditSampleIndex.TabIndex = 0;
            // 
            // SampleIndexFileStructureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.memoEditSampleIndex);
            this.Name = "SampleIndexFileStructureControl";
            this.Size = new System.Drawing.Size(137, 139);
            ((System.ComponentModel.ISupportInitialize)(this.memoEditSampleIndex.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        private DevExpress.XtraEditors.MemoEdit memoEditSampleIndex;
        private IContainer components;
    }
}
