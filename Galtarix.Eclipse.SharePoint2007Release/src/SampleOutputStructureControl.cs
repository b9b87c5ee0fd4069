/*
 * Shows a small tree previewing where released documents land on the SharePoint site: the site
 * URL, under it the images folder, and under that two example file names and an ellipsis.
 * UpdateUI_UpdateSampleOutputStructure reads the site's settings from the release settings,
 * computes names with DefaultName for document numbers 1 and 2, and rebuilds the tree through
 * AppendNode, replacing the placeholder nodes the designer code creates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.SharePoint2007Release
{
    /// <summary>
    /// Represents the user control which used to demostrate what would be exported to disk as the release setting
    /// </summary>
    public class SampleOutputStructureControl : XtraUserControl
    {
        /// <summary>
        /// Set on each update call that has release settings; holds the settings of the site last
        /// previewed, or null if that site had none.
        /// </summary>
        private SiteSetting m_siteSettings;

        /// <summary>
        /// Constructor
        /// </summary>
        public SampleOutputStructureControl()
        {
            InitializeComponent();
        }

        #region External Interface
        /// <summary>
        /// Update and refresh the ui of demostration.
        /// </summary>
        /// <param name="releaseSettings">the release setting which will affect the outputs for demostration</param>
        /// <param name="exporters">the list of exportor</param>
        /// <param name="indexValues">the batch index values if defind any</param>
        /// <param name="siteUrl">the target site.</param>
        internal void UpdateUI_UpdateSampleOutputStructure(ReleaseSettings releaseSettings, IList<IExporter> exporters, string[] indexValues, string siteUrl)
        {
            // Without release settings or site settings the tree is left as it was, placeholders
            // included.
            if (releaseSettings == null)
            {
                return;
            }
            m_siteSettings = releaseSettings.GetSiteSetting(siteUrl);
            if (m_siteSettings == null)
            {
                return;
            }
            treeListSampleStructure.Nodes.Clear();

            string batchName = ReleaseSetupForm.CurrentBatchName;
            IDocumentOutputConverter converter = Utilities.Locate<IDocumentOutputConverter>(exporters, releaseSettings.Images_FileTypeId);
            // When no converter is found for the image file type the extension is empty, so the
            // sample names end in a bare dot.
            string fileExtension = (converter != null) ? converter.DefaultExtension : string.Empty;

            // Whitespace and then slashes are trimmed from both ends, so a folder entered as '
            // /Docs/ ' shows as Docs.
            string pureSiteUrl = siteUrl.Trim().Trim(new Char[] { '/' });
            TreeListNode node1 = AppendNode(-1, pureSiteUrl);

            string pureImagesFolder = m_siteSettings.Images_SharePointFolder.Trim().Trim(new Char[] { '/' });
            TreeListNode node2 = AppendNode(node1.Id, pureImagesFolder);

            // An invalid name template makes both samples DefaultName.InvalidName, and no (2) is
            // added to them. A valid template that yields the same name for documents 1 and 2 gets
            // (2) on the second, e.g. Report and Report(2), so the preview shows two distinct
            // files.
            bool nameValid = DefaultName.IsValid(m_siteSettings.DocumentFileName);
            string fileName1 = nameValid ? DefaultName.CalculateDefaultName(m_siteSettings.DocumentFileName, batchName, 1, DefaultName.DefaultName_OriginalFileName, indexValues, false)
                                         : DefaultName.InvalidName;
            string fileName2 = nameValid ? DefaultName.CalculateDefaultName(m_siteSettings.DocumentFileName, batchName, 2, DefaultName.DefaultName_OriginalFileName, indexValues, false)
                                         : DefaultName.InvalidName;
            if (fileName1 == fileName2)
            {
                if (nameValid)
                {
                    fileName2 += "(2)";
                }
            }
            AppendNode(node2.Id, fileName1 + "." + fileExtension);
            AppendNode(node2.Id, fileName2 + "." + fileExtension);
            AppendNode(node2.Id, "...");

            treeListSampleStructure.ExpandAll();
        }

        /// <summary>
        /// A parentNodeId of -1 adds a root node; the returned node's Id serves as the parent for
        /// the next level.
        /// </summary>
        private TreeListNode AppendNode(int parentNodeId, string text)
        {
            TreeListNode node = treeListSampleStructure.AppendNode(new object[] { text }, parentNodeId);
            return node;
        }
        #endregion 

        #region Overrides
        /// <summary>
        /// Clean up resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer-created components container together with the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Layout Code
        /// <summary>
        /// Single-column, read-only tree filled by the update method; its designer placeholder
        /// nodes are cleared on the first update that finds site settings.
        /// </summary>
        private TreeList treeListSampleStructure;
        private TreeListColumn treeListColumn1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeListSampleStructure = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(this.treeListSampleStructure)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListSampleStructure
            // 
            this.treeListSampleStructure.Appearance.Empty.BackColor = System.Drawing.Color.Transparent;
            this.treeListSampleStructure.Appearance.Empty.Options.UseBackColor = true;
            this.treeListSampleStructure.Appearance.EvenRow.BackColor = System.Drawing.Color.Transparent;
            this.treeListSampleStructure.Appearance.EvenRow.Options.UseBackColor = true;
            this.treeListSampleStructure.Appearance.FocusedRow.BackColor = System.Drawing.Color.Transparent;
            this.treeListSampleStructure.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeListSampleStructure.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeListSampleStructure.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.Transparent;
            this.treeListSampleStructure.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeListSampleStructure.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.treeListSampleStructure.Appearance.OddRow.BackColor = System.Drawing.Color.Transparent;
            this.treeListSampleStructure.Appearance.OddRow.Options.UseBackColor = true;
            this.treeListSampleStructure.Appearance.Row.BackColor = System.Drawing.Color.Transparent;
            this.treeListSampleStructure.Appearance.Row.Options.UseBackColor = true;
            this.treeListSampleStructure.Appearance.SelectedRow.BackColor = System.Drawing.Color.Transparent;
            this.treeListSampleStructure.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeListSampleStructure.Appearance.TreeLine.BackColor = System.Drawing.Color.Transparent;
            this.treeListSampleStructure.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.treeListSampleStructure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListSampleStructure.HorzScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Never;
            this.treeListSampleStructure.Location = new System.Drawing.Point(0, 0);
            this.treeListSampleStructure.Name = "treeListSampleStructure";
            this.treeListSampleStructure.BeginUnboundLoad();
            this.treeListSampleStructure.AppendNode(new object[] {
            ""}, -1);
            this.treeListSampleStructure.AppendNode(new object[] {
            "batch001"}, 0);
            this.treeListSampleStructure.AppendNode(new object[] {
            "index.xml"}, 1);
            this.treeListSampleStructure.AppendNode(new object[] {
            "00000001.tif"}, 1);
            this.treeListSampleStructure.AppendNode(new object[] {
            "00000002.tif"}, 1);
            this.treeListSampleStructure.AppendNode(new object[] {
            "..."}, 1);
            this.treeListSampleStructure.EndUnboundLoad();
            this.treeListSampleStructure.OptionsBehavior.AllowExpandOnDblClick = false;
            this.treeListSampleStructure.OptionsBehavior.AutoSelectAllInEditor = false;
            this.treeListSampleStructure.OptionsBehavior.CloseEditorOnLostFocus = false;
            this.treeListSampleStructure.OptionsBehavior.Editable = false;
            this.treeListSampleStructure.OptionsBehavior.ImmediateEditor = false;
            this.treeListSampleStructure.OptionsBehavior.KeepSelectedOnClick = false;
            this.treeListSampleStructure.OptionsBehavior.ShowToolTips = false;
            this.treeListSampleStructure.OptionsView.ShowButtons = false;
            this.treeListSampleStructure.OptionsView.ShowColumns = false;
            this.treeListSampleStructure.OptionsView.ShowFocusedFrame = false;
            this.treeListSampleStructure.OptionsView.ShowHorzLines = false;
            this.treeListSampleStructure.OptionsView.ShowIndentAsRowStyle = true;
            this.treeListSampleStructure.OptionsView.ShowIndicator = false;
            this.treeListSampleStructure.OptionsView.ShowVertLines = false;
            this.treeListSampleStructure.Size = new System.Drawing.Size(130, 142);
            this.treeListSampleStructure.TabIndex = 2;
            this.treeListSampleStructure.VertScrollVisibility = DevExpress.XtraTreeList.ScrollVisibility.Never;
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "treeListColumn1";
            this.treeListColumn1.FieldName = "treeListColumn1";
            this.treeListColumn1.MinWidth = 64;
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.AllowFocus = false;
            this.treeListColumn1.OptionsColumn.AllowMove = false;
            this.treeListColumn1.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn1.OptionsColumn.AllowSize = false;
            this.treeListColumn1.OptionsColumn.AllowSort = false;
            this.treeListColumn1.OptionsColumn.ShowInCustomizationForm = false;
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // SampleOutputStructureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeListSampleStructure);
            this.Name = "SampleOutputStructureControl";
            this.Size = new System.Drawing.Size(130, 142);
            ((System.ComponentModel.ISupportInitialize)(this.treeListSampleStructure)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
