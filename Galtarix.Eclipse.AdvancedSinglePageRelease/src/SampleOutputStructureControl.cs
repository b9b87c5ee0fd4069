/*
 * Draws a read-only tree that previews the folders and files a release would produce under the
 * current settings. UpdateUI_UpdateSampleOutputStructure clears the tree and rebuilds it on each
 * call. The root is the images release path. Batch header and document index entries go under the
 * root, under a folder node named after the sample batch, or under a separate top-level
 * custom-folder node, depending on their SavedIn values. Four sample document names come from the
 * DocumentFolderName pattern and get "(n)" suffixes when they repeat. All nodes are added through
 * AppendNode. AppendDocumentIndexFiles adds the per-document index entries, and
 * AreDocumentAndBatchIndexAllowed flags a name clash between the batch header and the document
 * index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.VRS.UI.Common.Tools;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;


namespace Galtarix.Eclipse.AdvancedSinglePageRelease
{
    public class SampleOutputStructureControl : XtraUserControl
    {
        private System.ComponentModel.IContainer components;
        private TreeList treeListSampleStructure;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        /// <summary>
        /// Read once in the constructor and passed to each CalculateDefaultName call. It stays
        /// false when AppSettingsManager.GetInstance returns null.
        /// </summary>
        private bool m_bUseFolderSeparatorFromIndexValue;
        /// <summary>
        /// the UI control for displaying the output structure. 
        /// </summary>
        public SampleOutputStructureControl()
        {
            InitializeComponent();


            AppSettingsManager appSettings = AppSettingsManager.GetInstance();
            if (null != appSettings)
            {
                m_bUseFolderSeparatorFromIndexValue = appSettings.UseFolderSeparatorFromIndexValue;
            }
        }

        internal void UpdateUI_UpdateSampleOutputStructure(ReleaseSettings releaseSettings, IList<IExporter> exporters, string[] indexValues)
        {
            treeListSampleStructure.Nodes.Clear();

            // Build fake file extension name
            string sampleBatchHeaderName = "BATCH001";

            // When no exporter matches Images_FileTypeId, the extension is empty and each sample
            // line ends with a bare dot, e.g. "name.".
            IPageOutputConverter imageConverter = Utilities.Locate<IPageOutputConverter>(exporters, releaseSettings.Images_FileTypeId);
            string firstExtension = imageConverter != null ? ((IExporter)imageConverter).DefaultExtension : string.Empty;

            // With an invalid pattern all four entries become InvalidName, and the duplicate check
            // below turns them into InvalidName, InvalidName(2), InvalidName(3) and
            // InvalidName(4).
            bool bValidDocumentFolderName = DefaultName.IsValid(releaseSettings.DocumentFolderName);

            // Two outer keys with two inner entries each give four names, built from the key pairs
            // (1,1), (1,2), (2,1) and (2,2). The keys are passed as CalculateDefaultName's third
            // and fourth arguments.
            Dictionary<int, Dictionary<int, string>> sampleDocumentIndexKeyValues = new Dictionary<int, Dictionary<int, string>>();
            sampleDocumentIndexKeyValues.Add(1, new Dictionary<int, string>());
            sampleDocumentIndexKeyValues[1].Add(1, DefaultName.DefaultName_OriginalFileName);
            sampleDocumentIndexKeyValues[1].Add(2, DefaultName.DefaultName_OriginalFileName);
            sampleDocumentIndexKeyValues.Add(2, new Dictionary<int, string>());
            sampleDocumentIndexKeyValues[2].Add(1, DefaultName.DefaultName_OriginalFileName);
            sampleDocumentIndexKeyValues[2].Add(2, DefaultName.DefaultName_OriginalFileName);

            List<string> documentFolderNames = new List<string>();

            string fileName;
            foreach (KeyValuePair<int, Dictionary<int, string>> keyValue1 in sampleDocumentIndexKeyValues)
            {
                foreach (KeyValuePair<int, string> keyValue2 in keyValue1.Value)
                {
                    string name = bValidDocumentFolderName ? DefaultName.CalculateDefaultName(releaseSettings.DocumentFolderName,
                        sampleBatchHeaderName, keyValue1.Key, keyValue2.Key, keyValue2.Value, indexValues, m_bUseFolderSeparatorFromIndexValue) :
                        DefaultName.InvalidName;

                    // Tries suffixes from 2 upward until one is unused. For three names of "A",
                    // the third finds "A" and "A(2)" already taken and becomes "A(3)".
                    if (documentFolderNames.Contains(name))
                    {
                        int i = 2;
                        for (; documentFolderNames.Contains(name + "(" + i.ToString() + ")"); i++) ;
                        name = name + "(" + i.ToString() + ")";
                    }

                    documentFolderNames.Add(name);
                }
            }


            fileName = Utilities.BuildFullBatchHeaderName(sampleBatchHeaderName, releaseSettings);
            // Keeps only the part after the last backslash. If there is no backslash, pos is -1
            // and Substring(0) keeps the whole string.
            int pos = fileName.LastIndexOf('\\');
            string batchHeaderName = (fileName.Substring(pos + 1));

            fileName = Utilities.BuildFullDocumentIndexName(sampleBatchHeaderName, string.Empty, Properties.Resources.SampleStructure_Field1, releaseSettings);
            pos = fileName.LastIndexOf('\\');
            string documentHeaderName = (fileName.Substring(pos + 1));

            // Computed once and reused by all three places that add a single document index node,
            // so they show the same warning.
            bool bDocumentAndBatchIndexAllowed = AreDocumentAndBatchIndexAllowed(sampleBatchHeaderName, releaseSettings, exporters, indexValues);
            // A parent id of -1 makes this a top-level node.
            TreeListNode rootNode = AppendNode(-1, releaseSettings.Images_ReleasePath);

            if (releaseSettings.BatchHeader_IsCreated && 0 == releaseSettings.BatchHeader_SavedIn)
            {
                AppendNode(rootNode.Id, batchHeaderName);
            }

            if (releaseSettings.DocumentIndex_IsCreated && 0 == releaseSettings.DocumentIndex_SavedIn)
            {
                if (false == releaseSettings.DocumentIndex_PerDocument)
                {
                    AppendNode(rootNode.Id, documentHeaderName + (!bDocumentAndBatchIndexAllowed ?
                        "    " + string.Format(Properties.Resources.Msg_ExtensionNotAllowed, releaseSettings.BatchHeader_Extension) :
                        ""));
                }
                else
                {
                    // Passing rootNode three times puts both sample index files and their "..."
                    // directly under the root.
                    AppendDocumentIndexFiles(releaseSettings, rootNode, rootNode, rootNode);
                }
            }


            // Always created so the batch-level branches below can attach to it. It is deleted at
            // the end if nothing was attached.
            TreeListNode documentNode = AppendNode(rootNode.Id, sampleBatchHeaderName);

            TreeListNode anotherBatchHeaderNode = null;

            if (releaseSettings.BatchHeader_IsCreated && 0 != releaseSettings.BatchHeader_SavedIn)
            {
                TreeListNode parentNode;
                if (1 == releaseSettings.BatchHeader_SavedIn)
                {
                    parentNode = documentNode;
                }
                else if (releaseSettings.BatchHeader_CustomFolderName != releaseSettings.Images_ReleasePath)
                {
                    parentNode = AppendNode(-1, releaseSettings.BatchHeader_CustomFolderName);
                    anotherBatchHeaderNode = parentNode;
                }
                else
                {
                    parentNode = rootNode;
                }

                AppendNode(parentNode.Id, batchHeaderName);
            }
            if (releaseSettings.DocumentIndex_IsCreated && 0 != releaseSettings.DocumentIndex_SavedIn)
            {
                if (1 == releaseSettings.DocumentIndex_SavedIn && false == releaseSettings.DocumentIndex_PerDocument)
                {
                    AppendNode(documentNode.Id, documentHeaderName + (!bDocumentAndBatchIndexAllowed ?
                        "    " + string.Format(Properties.Resources.Msg_ExtensionNotAllowed, releaseSettings.BatchHeader_Extension) :
                        ""));
                }
                else
                {
                    TreeListNode parentNode = null;
                    TreeListNode anotherParentNode = null;
                    // When the per-document case is placed in the sample batch folder, both sample
                    // files go into that folder.
                    if (1 == releaseSettings.DocumentIndex_SavedIn && true == releaseSettings.DocumentIndex_PerDocument)
                    {
                        parentNode = anotherParentNode = documentNode;
                    }
                    else if (2 == releaseSettings.DocumentIndex_SavedIn)
                    {
                        parentNode = rootNode;
                        // A custom folder equal to the release path falls back to the root, which
                        // is already in parentNode.
                        if (releaseSettings.DocumentIndex_CustomFolderName != releaseSettings.Images_ReleasePath)
                        {
                            if (null != anotherBatchHeaderNode &&
                                releaseSettings.BatchHeader_CustomFolderName == releaseSettings.DocumentIndex_CustomFolderName)
                            {
                                parentNode = anotherParentNode = anotherBatchHeaderNode;
                            }
                            else
                            {
                                parentNode = anotherParentNode = AppendNode(-1, releaseSettings.DocumentIndex_CustomFolderName);
                            }
                        }
                        else
                        {
                            anotherParentNode = parentNode;
                        }
                    }

                    if (true == releaseSettings.DocumentIndex_PerDocument)
                    {
                        // The first argument decides where the trailing "..." goes: the batch
                        // folder when SavedIn is 1, otherwise the chosen parent.
                        AppendDocumentIndexFiles(releaseSettings, 1 == releaseSettings.DocumentIndex_SavedIn ?
                            documentNode : parentNode,
                            parentNode, anotherParentNode);
                    }
                    else if (1 != releaseSettings.DocumentIndex_SavedIn && false == releaseSettings.DocumentIndex_PerDocument)
                    {
                        AppendNode(parentNode.Id, documentHeaderName + (!bDocumentAndBatchIndexAllowed ?
                            "    " + string.Format(Properties.Resources.Msg_ExtensionNotAllowed, releaseSettings.BatchHeader_Extension) :
                            ""));
                    }
                }
            }

            // Create sample documents
            foreach (string documentFolder in documentFolderNames)
            {
                AppendNode(rootNode.Id, documentFolder + "." + firstExtension);
            }
            AppendNode(rootNode.Id, "...");

            // This removes the sample batch folder when no batch header or index entry was placed
            // in it.
            if (false == documentNode.HasChildren)
            {
                treeListSampleStructure.DeleteNode(documentNode);
            }

            treeListSampleStructure.ExpandAll();
        }

        /// <summary>
        /// Adds two sample index files, one under treeListNode1 and one under treeListNode2, then a
        /// "..." under parentNode. When DocumentIndex_Name is 2 the files are named from "1" and
        /// "2"; in every other mode both use DocumentIndex_NameUsingIndexField.
        /// </summary>
        private void AppendDocumentIndexFiles(ReleaseSettings releaseSettings,
            TreeListNode parentNode, TreeListNode treeListNode1, TreeListNode treeListNode2)
        {
            if (2 == releaseSettings.DocumentIndex_Name)
            {
                AppendNode(treeListNode1.Id, Utilities.BuildName(Utilities.FileName("1"),
                    releaseSettings.DocumentIndex_Extension));
                AppendNode(treeListNode2.Id, Utilities.BuildName(Utilities.FileName("2"),
                    releaseSettings.DocumentIndex_Extension));

            }
            else
            {
                AppendNode(treeListNode1.Id, Utilities.BuildName(releaseSettings.DocumentIndex_NameUsingIndexField,
                    releaseSettings.DocumentIndex_Extension));
                AppendNode(treeListNode2.Id, Utilities.BuildName(releaseSettings.DocumentIndex_NameUsingIndexField,
                    releaseSettings.DocumentIndex_Extension));
            }

            AppendNode(parentNode.Id, "...");
        }

        private TreeListNode AppendNode(int parentNodeId, string text)
        {
            TreeListNode node = treeListSampleStructure.AppendNode(new object[] { text }, parentNodeId);

            return node;
        }

        /// <summary>
        /// Returns false only when the batch header and the document index are both created,
        /// DocumentIndex_Name is neither 2 nor 3, and the two full file names match. Callers then
        /// add Msg_ExtensionNotAllowed to the index node.
        /// </summary>
        protected internal bool AreDocumentAndBatchIndexAllowed(string batchName,
            ReleaseSettings releaseSettings, IList<IExporter> exporters, string[] indexValues)
        {
            if (!releaseSettings.BatchHeader_IsCreated || !releaseSettings.DocumentIndex_IsCreated)
            {
                return true;
            }

            if (releaseSettings.DocumentIndex_Name == 2 || releaseSettings.DocumentIndex_Name == 3)
            {
                return true;
            }

            string batchHeaderFileName = Utilities.BuildFullBatchHeaderName(batchName, releaseSettings);
            // "00000001" stands in for the document number so that the name can be compared with
            // the batch header name.
            string documentIndexFileName = Utilities.BuildFullDocumentIndexName(batchName, "00000001", Properties.Resources.SampleStructure_Field1, releaseSettings);
            // The comparison ignores case, so names that differ only in letter case still count as
            // a clash.
            if (String.Compare(batchHeaderFileName, documentIndexFileName, true) == 0)
            {
                return false;
            }

            return true;
        }

        #region Component Designer generated code

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The placeholder nodes seeded here only show until the first
        /// UpdateUI_UpdateSampleOutputStructure call clears them.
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
            this.treeListSampleStructure.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFullFocus;
            this.treeListSampleStructure.OptionsView.ShowButtons = false;
            this.treeListSampleStructure.OptionsView.ShowColumns = false;
            this.treeListSampleStructure.OptionsView.ShowHorzLines = false;
            this.treeListSampleStructure.OptionsView.ShowIndentAsRowStyle = true;
            this.treeListSampleStructure.OptionsView.ShowIndicator = false;
            this.treeListSampleStructure.OptionsView.ShowVertLines = false;
            this.treeListSampleStructure.Size = new System.Drawing.Size(130, 142);
            this.treeListSampleStructure.TabIndex = 3;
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
        #endregion
    }
}
