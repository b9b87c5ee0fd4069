/*
 * Builds a preview tree of the folders and files a release would write, from the release settings,
 * the exporters and sample index values. UpdateUI_UpdateSampleOutputStructure clears the tree and
 * rebuilds it. It works out two sample image names plus the batch header and document index names,
 * then places each under the release path root, the batch folder or a custom folder node according
 * to the SavedIn settings. AppendDocumentIndexFiles adds the per-document index entries, and
 * AreDocumentAndBatchIndexAllowed decides whether a name clash warning is shown. The
 * folder-separator option is read once, in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.AdvancedMultiPagesRelease {
    public class SampleOutputStructureControl : XtraUserControl {

        /// <summary>
        /// Option values compared with the BatchHeader_Name and DocumentIndex_Name settings; any
        /// other value takes the custom-name branch.
        /// </summary>
        private const int NameUsingBatchName = 0;
        private const int IndexNameDuplicated = 2;
        private const int IndexNameUsingIndexField = 3;

        public SampleOutputStructureControl() {
            InitializeComponent();
            // If no manager instance is returned, the folder-separator flag stays false.
            AppSettingsManager appSettingsManager = AppSettingsManager.GetInstance();
            if (appSettingsManager != null)
                m_bUseFolderSeparatorFromIndexValue = appSettingsManager.UseFolderSeparatorFromIndexValue;                
        }

        internal void UpdateUI_UpdateSampleOutputStructure(ReleaseSettings releaseSettings, IList<IExporter> exporters, string[] indexValues) {
            // Clearing first stops repeated calls from stacking nodes, and it removes the designer
            // placeholders.
            treeListSampleStructure.Nodes.Clear();
            // Batch Folder
            TreeListNode releasePath, batchFolder;
            string batchName = MultiPagesReleaseControl.CurrentBatchName;
            // Initialize and get file extensions
            IDocumentOutputConverter documentOutputConverter = Utilities.Locate<IDocumentOutputConverter>(exporters,
                                                        releaseSettings.Images_FileTypeId);
            // With no converter for the chosen file type, the extension is empty and image entries
            // end in a bare dot.
            string imageFileExtension = documentOutputConverter != null ? documentOutputConverter.DefaultExtension : string.Empty;
            bool defaultNameValid = DefaultName.IsValid(releaseSettings.DocumentFileName);
            // Document numbers 1 and 2 give two sample names. An invalid pattern gives InvalidName
            // for both.
            string imageFileName1 = defaultNameValid ? DefaultName.CalculateDefaultName(releaseSettings.DocumentFileName,
                batchName, 1, DefaultName.DefaultName_OriginalFileName, indexValues, m_bUseFolderSeparatorFromIndexValue) : DefaultName.InvalidName;
            string imageFileName2 = defaultNameValid ? DefaultName.CalculateDefaultName(releaseSettings.DocumentFileName,
                batchName, 2, DefaultName.DefaultName_OriginalFileName, indexValues, m_bUseFolderSeparatorFromIndexValue) : DefaultName.InvalidName;

            // When the pattern yields the same name for documents 1 and 2, the second gets "(2)"
            // so the preview still shows two distinct files. The check is skipped for invalid
            // patterns.
            if ((imageFileName1 == imageFileName2) && defaultNameValid) {
                imageFileName2 += "(2)";
            }

            string headerName1 = Utilities.BuildFullBatchHeaderName(batchName, releaseSettings);
            // Keeps only the text after the last backslash; with no backslash, LastIndexOf gives
            // -1 and the whole string is kept.
            string headerName = headerName1.Substring(headerName1.LastIndexOf("\\") + 1);
            string indexName1 = Utilities.BuildFullDocumentIndexName(batchName, imageFileName1, Properties.Resources.SampleStructure_Field1, releaseSettings);
            string indexName = indexName1.Substring(indexName1.LastIndexOf("\\") + 1);

            // The result only decides whether a warning is appended to the document index entry.
            bool isAllowed = AreDocumentAndBatchIndexAllowed(batchName, releaseSettings, exporters, indexValues);

            // create release path node
            releasePath = AppendNode(-1, releaseSettings.Images_ReleasePath);

            // BATCH HEADER
            // does batch header exist at release path root?
            if (releaseSettings.BatchHeader_IsCreated && (releaseSettings.BatchHeader_SavedIn == 0)) {
                // SavedIn 0 places the file directly under the release path node.
                AppendNode(releasePath.Id, headerName);
            }

            // DOCUMENT INDEX
            // does document index exist at release path root?
            if (releaseSettings.DocumentIndex_IsCreated && (releaseSettings.DocumentIndex_SavedIn == 0)) {
                if (false == releaseSettings.DocumentIndex_PerDocument) {
                    // A single shared index file is shown. On a name clash, the warning follows
                    // after four spaces and is formatted with the batch header extension.
                    AppendNode(releasePath.Id, indexName + (!isAllowed ? "    " + 
                        string.Format(Properties.Resources.Msg_ExtensionNotAllowed, 
                        releaseSettings.BatchHeader_Extension) : ""));
                }
                else {
                    // Per-document index files appear as two sample entries plus "...".
                    AppendDocumentIndexFiles(releaseSettings, imageFileName1, imageFileName2, releasePath.Id);
                }
            }

            // BATCH FOLDER
            batchFolder = AppendNode(releasePath.Id, batchName);

            // does batch header exist at folder/*custom* location
            TreeListNode batchHeaderCustomLocation = null;
            // SavedIn 1 means the batch folder. Any other non-zero value means a custom folder,
            // shown as a separate root node unless it equals the release path.
            if (releaseSettings.BatchHeader_IsCreated && (releaseSettings.BatchHeader_SavedIn != 0)) {
                TreeListNode bhNode;
                if (1 == releaseSettings.BatchHeader_SavedIn) {
                    bhNode = batchFolder;
                }
                else {
                    int nodeId = -1;
                    if (releaseSettings.BatchHeader_CustomFolderName != releaseSettings.Images_ReleasePath) {
                        bhNode = AppendNode(nodeId, releaseSettings.BatchHeader_CustomFolderName);
                        // Remembered so a document index saved to the same custom folder reuses
                        // this node instead of adding a second root.
                        batchHeaderCustomLocation = bhNode;
                    }
                    else {
                        bhNode = releasePath;
                    }
                }
                AppendNode(bhNode.Id, headerName);
            }

            // does document index exist at folder/*custom* location
            if (releaseSettings.DocumentIndex_IsCreated && (releaseSettings.DocumentIndex_SavedIn != 0)) {
                TreeListNode diNode;
                if (1 == releaseSettings.DocumentIndex_SavedIn) {
                    diNode = batchFolder;
                }
                else {
                    // Stays on the release path when the custom folder equals the release path.
                    diNode = releasePath;
                    if (releaseSettings.DocumentIndex_CustomFolderName != releaseSettings.Images_ReleasePath) {
                        // if *custom* location == *custom* location for batch header
                        if ((null != batchHeaderCustomLocation) &&
                            (releaseSettings.DocumentIndex_CustomFolderName == releaseSettings.BatchHeader_CustomFolderName)) {
                            // use batch header *custom* location node
                            diNode = batchHeaderCustomLocation;
                        }
                        else {
                            // A custom folder different from both the release path and the
                            // header's custom folder gets its own root node.
                            diNode = AppendNode(-1, releaseSettings.DocumentIndex_CustomFolderName);
                        }
                    }
                }

                if (releaseSettings.DocumentIndex_PerDocument) {
                    int nodeId = ((1 == releaseSettings.DocumentIndex_SavedIn) ? batchFolder.Id : diNode.Id);
                    AppendDocumentIndexFiles(releaseSettings, imageFileName1, imageFileName2, nodeId);
                }
                else {
                    AppendNode(diNode.Id, indexName + (!isAllowed ? "    " + 
                        string.Format(Properties.Resources.Msg_ExtensionNotAllowed,
                        releaseSettings.BatchHeader_Extension) : ""));
                }
            }

            // IMAGES
            AppendNode(releasePath.Id, imageFileName1 + "." + imageFileExtension);
            // Image entries sit directly under the release path node, so the batch folder gets
            // children only from a header or index saved in it.
            AppendNode(releasePath.Id, imageFileName2 + "." + imageFileExtension);
            AppendNode(releasePath.Id, "...");

            // The batch folder is dropped when neither the header nor the index was placed in it.
            if (!batchFolder.HasChildren) {
                treeListSampleStructure.DeleteNode(batchFolder);
            }

            treeListSampleStructure.ExpandAll();
        }

        /// <summary>
        /// Option IndexNameDuplicated shows two files named from "1" and "2". Any other option
        /// shows the index-field name twice. Both add a trailing "..." entry.
        /// </summary>
        private void AppendDocumentIndexFiles(ReleaseSettings releaseSettings, string name1, string name2, int parentNodeId) {
            if (IndexNameDuplicated == releaseSettings.DocumentIndex_Name) {
                AppendNode(parentNodeId, Utilities.BuildName(Utilities.FileName("1"), releaseSettings.DocumentIndex_Extension));
                AppendNode(parentNodeId, Utilities.BuildName(Utilities.FileName("2"), releaseSettings.DocumentIndex_Extension));
            }
            else {
                AppendNode(parentNodeId, Utilities.BuildName(releaseSettings.DocumentIndex_NameUsingIndexField,
                    releaseSettings.DocumentIndex_Extension));
                AppendNode(parentNodeId, Utilities.BuildName(releaseSettings.DocumentIndex_NameUsingIndexField,
                    releaseSettings.DocumentIndex_Extension));
            }
            AppendNode(parentNodeId, "...");
        }

        /// <summary>
        /// A parent id of -1 makes a new root node; each node holds its text in the single column.
        /// </summary>
        private TreeListNode AppendNode(int parentNodeId, string text) {
            TreeListNode node = treeListSampleStructure.AppendNode(new object[] { text }, parentNodeId);
            return node;
        }

        /// <summary>
        /// Returns false only when both files are created, the index name option is neither
        /// duplicated nor index-field based, and both full paths match.
        /// </summary>
        protected internal bool AreDocumentAndBatchIndexAllowed(string batchName, ReleaseSettings releaseSettings,
                IList<IExporter> exporters, string[] indexValues) {
            if (!releaseSettings.BatchHeader_IsCreated || !releaseSettings.DocumentIndex_IsCreated) {
                return true;
            }
            // Logic to make sure no two files are named the same EAN-5272
            if (IndexNameDuplicated == releaseSettings.DocumentIndex_Name ||
                IndexNameUsingIndexField == releaseSettings.DocumentIndex_Name)
                return true;
            string batchHeaderFilenameNoExt = (NameUsingBatchName == releaseSettings.BatchHeader_Name) ?
                batchName : releaseSettings.BatchHeader_CustomName;
            string docIndexFilenameNoExt = (NameUsingBatchName == releaseSettings.DocumentIndex_Name) ?
                batchName : releaseSettings.DocumentIndex_CustomName;
            string batchHeaderFilename = Utilities.BuildFullBatchHeaderName(batchName, releaseSettings);
            // A fixed document number "00000001" and the sample field stand for one document's
            // index name.
            string docIndexFilename = Utilities.BuildFullDocumentIndexName(batchName, "00000001",
                Properties.Resources.SampleStructure_Field1, releaseSettings);
            // The third argument makes the comparison ignore case, so names that differ only in
            // letter case still count as a clash.
            if (string.Compare(batchHeaderFilename, docIndexFilename, true) == 0)
                return false;
            return true;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer seeds placeholder nodes (batch001, index.xml, two tif files) that show only
        /// until the first update clears them.
        /// </summary>
        private void InitializeComponent() {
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
            this.treeListSampleStructure.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFullFocus;
            this.treeListSampleStructure.OptionsView.ShowButtons = false;
            this.treeListSampleStructure.OptionsView.ShowColumns = false;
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
            this.treeListColumn1.MinWidth = 70;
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

        private DevExpress.XtraTreeList.TreeList treeListSampleStructure;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private IContainer components;
        /// <summary>
        /// Read from AppSettingsManager in the constructor and passed to every
        /// DefaultName.CalculateDefaultName call.
        /// </summary>
        private bool m_bUseFolderSeparatorFromIndexValue; 
    }
}
