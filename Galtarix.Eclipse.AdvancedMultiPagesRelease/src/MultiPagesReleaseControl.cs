/*
 * Edits the settings of a multi-page release in a DevExpress user control and previews the files
 * an export would write. InitializeForm copies the caller's settings, sorts the exporters into
 * document converters and index generators, builds the tag menu and fills the editors while
 * m_Initializing is set, so the change events that filling raises do nothing. It then runs
 * UpdateUI once. After that, every editor change goes through UpdateUI, which rebuilds m_Settings
 * from the controls, enables the dependent editors and redraws both samples. ValidateForm checks
 * the editors in a fixed order, and UpdateSettingsByControls hands the caller a fresh settings
 * object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.AdvancedMultiPagesRelease
{
    /// <summary>
    /// The settings of the script: release folder, file type and name pattern of the documents,
    /// batch header and index file, with a preview of the files an export writes.
    /// </summary>
    public class MultiPagesReleaseControl : XtraUserControl
    {
        /// <summary>
        /// The batch the sample output is shown for.
        /// </summary>
        public static string CurrentBatchName = "BATCH001";

        /// <summary>
        /// Every exporter as given. FillIndexGenerators filters this list again each time the index
        /// mode changes.
        /// </summary>
        private IList<IExporter> m_Exporters = new List<IExporter>();
        private IIndexField[] m_IndexFields = new IIndexField[0];
        /// <summary>
        /// One placeholder for each index field, in the same order as m_IndexFields. These stand in
        /// for real values in both samples.
        /// </summary>
        private string[] m_IndexValues = new string[0];
        /// <summary>
        /// Only the six-argument InitializeForm sets this. It is passed to converters that
        /// implement IExporterEx.
        /// </summary>
        private List<IDocument> m_Documents;
        private string m_CurrentDocumentNumber;
        private string m_CurrentPageNumber;
        private ReleaseSettings m_Settings = new ReleaseSettings();
        /// <summary>
        /// Stays true while InitializeForm fills the editors, so UpdateUI and the index-mode
        /// handler ignore the events this raises.
        /// </summary>
        private bool m_Initializing;

        /// <summary>
        /// Keyed by exporter Id and sorted. The combo items are added in the sorted order, so a
        /// combo position and a list position name the same exporter.
        /// </summary>
        private readonly SortedList<Guid, IExporter> m_ImageConverters = new SortedList<Guid, IExporter>();
        /// <summary>
        /// Holds only the generators that fit the current index mode. FillIndexGenerators rebuilds
        /// it together with cboIndexFileType.
        /// </summary>
        private readonly SortedList<Guid, IExporter> m_IndexGenerators = new SortedList<Guid, IExporter>();

        private ButtonEdit txtReleasePath, txtDocumentFileName, txtBatchHeaderFolder, txtDocumentIndexFolder;
        private ComboBoxEdit cboImageFileType, cboBatchHeaderSavedIn, cboBatchHeaderName, cboIndexFileType, cboDocumentIndexMode,
            cboDocumentIndexSavedIn, cboDocumentIndexName, cboDocumentIndexField;
        private TextEdit txtBatchHeaderName, txtBatchHeaderExtension, txtDocumentIndexName, txtDocumentIndexExtension;
        private CheckEdit chkBatchHeader, chkDocumentIndex;
        private SimpleButton btnImageFileTypeSetup, btnIndexFileTypeSetup;
        private SampleOutputStructureControl sampleOutputStructureControl;
        private SampleIndexFileStructureControl sampleIndexFileStructureControl;
        private BarManager barManager;
        private PopupMenu popupMenu;

        public MultiPagesReleaseControl()
        {
            InitializeComponent();
        }

        #region Interface

        /// <summary>
        /// Same as the five-argument overload, but also keeps the documents for IExporterEx setup.
        /// </summary>
        public void InitializeForm(IList<IExporter> exporters, IIndexField[] indexFields, ReleaseSettings settings, List<IDocument> documents, string currentDocumentName, string currentPageName)
        {
            m_Documents = documents;
            InitializeForm(exporters, indexFields, settings, currentDocumentName, currentPageName);
        }

        public void InitializeForm(IList<IExporter> exporters, IIndexField[] indexFields, ReleaseSettings settings, string currentDocumentName, string currentPageName)
        {
            // Set before any editor is touched. Every assignment below raises a change event that
            // would otherwise run UpdateUI against half-filled controls.
            m_Initializing = true;
            m_Exporters = exporters;
            // A null array is treated as no index fields, so the length checks below and in the
            // samples never see null.
            m_IndexFields = indexFields ?? new IIndexField[0];
            m_CurrentDocumentNumber = currentDocumentName;
            m_CurrentPageNumber = currentPageName;
            // A copy: what is changed here reaches the script only through UpdateSettingsByControls.
            m_Settings = (ReleaseSettings)settings.Clone();

            // A field labelled Invoice gets the placeholder {Invoice}. The label also becomes an
            // item of the index-field combo, at the same position.
            m_IndexValues = new string[m_IndexFields.Length];
            cboDocumentIndexField.Properties.Items.Clear();
            for (int i = 0; i < m_IndexFields.Length; i++)
            {
                m_IndexValues[i] = '{' + m_IndexFields[i].Label + '}';
                cboDocumentIndexField.Properties.Items.Add(m_IndexFields[i].Label);
            }

            // Cleared first because InitializeForm can be called again on the same control.
            m_ImageConverters.Clear();
            cboImageFileType.Properties.Items.Clear();
            foreach (IExporter exporter in exporters)
            {
                if (exporter is IDocumentOutputConverter)
                {
                    // SortedList.Add throws when two exporters share an Id.
                    m_ImageConverters.Add(exporter.Id, exporter);
                }
                // The working mode is set on every index generator, whichever index mode is
                // currently chosen, because the user may switch modes later.
                if (exporter is IBatchIndexGenerator)
                {
                    ((IBatchIndexGenerator)exporter).WorkingMode = ReleaseMode.MultiPage;
                }
                if (exporter is IDocumentIndexGenerator)
                {
                    ((IDocumentIndexGenerator)exporter).WorkingMode = ReleaseMode.MultiPage;
                }
            }
            // Runs after the loop so the items follow the sorted key order and not the order of
            // the exporters argument.
            foreach (IExporter converter in m_ImageConverters.Values)
            {
                cboImageFileType.Properties.Items.Add(Utilities.ExporterDisplayString(converter));
            }

            // The menu needs m_IndexFields, which is already set. The editors are filled next, and
            // the flag is cleared only then.
            UpdateDefaultNamesPopupMenu();
            UpdateControlsBySettings();
            m_Initializing = false;
            // Called after the flag is cleared; with the flag still set it would return at once.
            UpdateUI();
        }

        /// <summary>
        /// New settings from the controls; the form size and the sample states are kept.
        /// </summary>
        public ReleaseSettings UpdateSettingsByControls()
        {
            // Starts from a clone of m_Settings, so members this form never edits carry over
            // unchanged.
            ReleaseSettings settings = (ReleaseSettings)m_Settings.Clone();
            settings.Images_ReleasePath = txtReleasePath.Text.Trim();
            settings.Images_FileTypeId = Utilities.GetSelectedKey(cboImageFileType, m_ImageConverters);
            settings.DocumentFileName = txtDocumentFileName.Text.Trim();
            // The current UI culture is stored every time, whatever it was before.
            settings.Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            settings.BatchHeader_IsCreated = chkBatchHeader.Checked;
            settings.BatchHeader_SavedIn = cboBatchHeaderSavedIn.SelectedIndex;
            settings.BatchHeader_CustomFolderName = txtBatchHeaderFolder.Text.Trim();
            settings.BatchHeader_Name = cboBatchHeaderName.SelectedIndex;
            settings.BatchHeader_CustomName = txtBatchHeaderName.Text.Trim();
            settings.BatchHeader_Extension = txtBatchHeaderExtension.Text.Trim();
            settings.DocumentIndex_IsCreated = chkDocumentIndex.Checked;
            // Item 1 of the mode combo is "One file per document".
            settings.DocumentIndex_PerDocument = cboDocumentIndexMode.SelectedIndex == 1;
            settings.DocumentIndex_FileTypeId = Utilities.GetSelectedKey(cboIndexFileType, m_IndexGenerators);
            settings.DocumentIndex_SavedIn = cboDocumentIndexSavedIn.SelectedIndex;
            settings.DocumentIndex_CustomFolderName = txtDocumentIndexFolder.Text.Trim();
            settings.DocumentIndex_Name = cboDocumentIndexName.SelectedIndex;
            settings.DocumentIndex_CustomName = txtDocumentIndexName.Text.Trim();
            // Stored as the label text. UpdateControlsBySettings finds the label again with
            // IndexOf, so a label that no longer exists selects nothing.
            settings.DocumentIndex_NameUsingIndexField = cboDocumentIndexField.Text;
            settings.DocumentIndex_Extension = txtDocumentIndexExtension.Text.Trim();
            return settings;
        }

        /// <summary>
        /// Checks run in order; the first that fails is shown and its control focused.
        /// </summary>
        protected internal bool ValidateForm()
        {
            string adjustedPath;
            Exception pathError;
            // Whitespace-only text counts as missing.
            if (string.IsNullOrEmpty(txtReleasePath.Text.Trim()))
            {
                return Refuse(Properties.Resources.Error_MissingImagesReleaseFolder, txtReleasePath);
            }
            if (!Utilities.IsFolderPathValid(txtReleasePath.Text, out adjustedPath, out pathError))
            {
                return Refuse(Properties.Resources.Error_InvalidImagesReleaseFolder, txtReleasePath);
            }
            // The adjusted path replaces the typed one. This raises EditValueChanged and so runs
            // UpdateUI.
            txtReleasePath.Text = adjustedPath;
            if (cboImageFileType.SelectedIndex < 0)
            {
                return Refuse(Properties.Resources.Error_MissingImagesFileType, cboImageFileType);
            }
            if (!DefaultName.IsValid(txtDocumentFileName.Text))
            {
                return Refuse(Properties.Resources.Error_InvalidDocumentFileName, txtDocumentFileName);
            }
            // The helpers show their own message. Because of short-circuiting, the name is checked
            // only when the save-in folder passes.
            if (chkBatchHeader.Checked
                && (!IsSaveInValid(cboBatchHeaderSavedIn, txtBatchHeaderFolder) || !IsNameValid(cboBatchHeaderName, txtBatchHeaderName)))
            {
                return false;
            }
            if (chkDocumentIndex.Checked)
            {
                if (cboIndexFileType.SelectedIndex < 0)
                {
                    return Refuse(Properties.Resources.Error_MissingIndexFileType, cboIndexFileType);
                }
                if (!IsSaveInValid(cboDocumentIndexSavedIn, txtDocumentIndexFolder) || !IsNameValid(cboDocumentIndexName, txtDocumentIndexName))
                {
                    return false;
                }
                // An index field must be chosen only when the name choice is "Index field".
                if (cboDocumentIndexName.SelectedIndex == NameUsingIndexField && cboDocumentIndexField.SelectedIndex < 0)
                {
                    return Refuse(Properties.Resources.Error_MissingIndexField, cboDocumentIndexField);
                }
            }
            return true;
        }

        /// <summary>
        /// The tag menu items live in the bar manager; they go with the dialog.
        /// </summary>
        internal void RemoveAllCachedItems()
        {
            // The links are removed first, then the items they point to.
            popupMenu.ItemLinks.Clear();
            barManager.Items.Clear();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Positions in the item lists built in InitializeComponent: "Custom folder" is 2 in both
        /// save-in lists, and "Custom name" is 1 and "Index field" is 3 in the name lists. The
        /// batch header name list has only two items, so it never reaches 3.
        /// </summary>
        private const int SavedInCustomFolder = 2;
        private const int NameUsingCustomName = 1;
        private const int NameUsingIndexField = 3;

        private bool IsSaveInValid(ComboBoxEdit savedIn, ButtonEdit folder)
        {
            string adjustedPath;
            Exception pathError;
            // Release folder and batch folder need no path here.
            if (savedIn.SelectedIndex != SavedInCustomFolder)
            {
                return true;
            }
            if (string.IsNullOrEmpty(folder.Text.Trim()))
            {
                return Refuse(Properties.Resources.Error_MissingSaveInFolder, folder);
            }
            if (!Utilities.IsFolderPathValid(folder.Text, out adjustedPath, out pathError))
            {
                return Refuse(Properties.Resources.Error_InvalidSaveInFolder, folder);
            }
            // The adjusted path is written back only when it is valid.
            folder.Text = adjustedPath;
            return true;
        }

        private bool IsNameValid(ComboBoxEdit nameChoice, TextEdit customName)
        {
            // Only the custom-name choice needs text. The other choices pass whatever the text box
            // holds.
            if (nameChoice.SelectedIndex == NameUsingCustomName && customName.Text.Trim().Length == 0)
            {
                return Refuse(Properties.Resources.Error_MissingCutomFileName, customName);
            }
            return true;
        }

        /// <summary>
        /// Always returns false, so a check can return its result directly.
        /// </summary>
        private bool Refuse(string message, Control control)
        {
            XtraMessageBox.Show(this, message, Properties.Resources.MessageCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            control.Focus();
            return false;
        }

        private void UpdateControlsBySettings()
        {
            txtReleasePath.Text = m_Settings.Images_ReleasePath;
            // IndexOfKey returns -1 for an Id that is not listed, which leaves the combo with no
            // selection.
            cboImageFileType.SelectedIndex = m_ImageConverters.IndexOfKey(m_Settings.Images_FileTypeId);
            txtDocumentFileName.Text = m_Settings.DocumentFileName;
            chkBatchHeader.Checked = m_Settings.BatchHeader_IsCreated;
            cboBatchHeaderSavedIn.SelectedIndex = m_Settings.BatchHeader_SavedIn;
            txtBatchHeaderFolder.Text = m_Settings.BatchHeader_CustomFolderName;
            cboBatchHeaderName.SelectedIndex = m_Settings.BatchHeader_Name;
            txtBatchHeaderName.Text = m_Settings.BatchHeader_CustomName;
            txtBatchHeaderExtension.Text = m_Settings.BatchHeader_Extension;
            chkDocumentIndex.Checked = m_Settings.DocumentIndex_IsCreated;
            cboDocumentIndexMode.SelectedIndex = m_Settings.DocumentIndex_PerDocument ? 1 : 0;
            // Must follow the mode combo, because it reads that combo. Setting the file type also
            // raises cboIndexFileType_SelectedIndexChanged, which leaves the extension alone
            // during initialization.
            FillIndexGenerators();
            cboDocumentIndexSavedIn.SelectedIndex = m_Settings.DocumentIndex_SavedIn;
            txtDocumentIndexFolder.Text = m_Settings.DocumentIndex_CustomFolderName;
            cboDocumentIndexName.SelectedIndex = m_Settings.DocumentIndex_Name;
            txtDocumentIndexName.Text = m_Settings.DocumentIndex_CustomName;
            cboDocumentIndexField.SelectedIndex = cboDocumentIndexField.Properties.Items.IndexOf(m_Settings.DocumentIndex_NameUsingIndexField);
            txtDocumentIndexExtension.Text = m_Settings.DocumentIndex_Extension;
        }

        /// <summary>
        /// One index file a batch needs a batch index generator, one a document a document index
        /// generator.
        /// </summary>
        private void FillIndexGenerators()
        {
            // Reads the combo, not m_Settings, so it follows the mode on screen.
            bool perDocument = cboDocumentIndexMode.SelectedIndex == 1;
            m_IndexGenerators.Clear();
            cboIndexFileType.Properties.Items.Clear();
            foreach (IExporter exporter in m_Exporters)
            {
                // An exporter that implements both interfaces appears in either mode.
                if (perDocument ? exporter is IDocumentIndexGenerator : exporter is IBatchIndexGenerator)
                {
                    m_IndexGenerators.Add(exporter.Id, exporter);
                }
            }
            foreach (IExporter generator in m_IndexGenerators.Values)
            {
                cboIndexFileType.Properties.Items.Add(Utilities.ExporterDisplayString(generator));
            }
            // If the stored file type does not fit this mode, the result is -1 and no type is
            // selected.
            cboIndexFileType.SelectedIndex = m_IndexGenerators.IndexOfKey(m_Settings.DocumentIndex_FileTypeId);
        }

        /// <summary>
        /// Enables what the choices allow and redraws both samples.
        /// </summary>
        private void UpdateUI()
        {
            // Skipped during InitializeForm, which calls it once when filling is done.
            if (m_Initializing)
            {
                return;
            }
            // Refreshed on every change, so the samples and any later mode switch see the current
            // values.
            m_Settings = UpdateSettingsByControls();

            IExporter converter = Utilities.GetSelectedValue(cboImageFileType, m_ImageConverters);
            btnImageFileTypeSetup.Enabled = converter != null && converter.IsCustomizable;
            // A pattern DefaultName rejects is shown in red. Color.Empty brings back the default
            // color.
            txtDocumentFileName.ForeColor = DefaultName.IsValid(txtDocumentFileName.Text) ? Color.Empty : Color.Red;

            bool header = chkBatchHeader.Checked;
            cboBatchHeaderSavedIn.Enabled = cboBatchHeaderName.Enabled = txtBatchHeaderExtension.Enabled = header;
            // The folder editor is usable only for "Custom folder".
            txtBatchHeaderFolder.Enabled = header && cboBatchHeaderSavedIn.SelectedIndex == SavedInCustomFolder;
            txtBatchHeaderName.Enabled = header && cboBatchHeaderName.SelectedIndex == NameUsingCustomName;

            bool index = chkDocumentIndex.Checked;
            IExporter generator = Utilities.GetSelectedValue(cboIndexFileType, m_IndexGenerators);
            // Unchecking the index file disables all of its editors at once.
            cboIndexFileType.Enabled = cboDocumentIndexMode.Enabled = cboDocumentIndexSavedIn.Enabled = cboDocumentIndexName.Enabled = txtDocumentIndexExtension.Enabled = index;
            btnIndexFileTypeSetup.Enabled = index && generator != null && generator.IsCustomizable;
            txtDocumentIndexFolder.Enabled = index && cboDocumentIndexSavedIn.SelectedIndex == SavedInCustomFolder;
            txtDocumentIndexName.Enabled = index && cboDocumentIndexName.SelectedIndex == NameUsingCustomName;
            // The field combo and the custom-name box share one position, so exactly one of them
            // is visible.
            cboDocumentIndexField.Visible = cboDocumentIndexName.SelectedIndex == NameUsingIndexField;
            cboDocumentIndexField.Enabled = index;
            txtDocumentIndexName.Visible = !cboDocumentIndexField.Visible;

            // The output sample is always redrawn, whether or not an index file is enabled.
            sampleOutputStructureControl.UpdateUI_UpdateSampleOutputStructure(m_Settings, m_Exporters, m_IndexValues);
            UpdateSampleIndex(generator);
        }

        /// <summary>
        /// The index generator writes its sample for two documents with the first two index
        /// fields.
        /// </summary>
        private void UpdateSampleIndex(IExporter generator)
        {
            // With no index file, or no generator fitting the mode, the index sample is blanked.
            if (!chkDocumentIndex.Checked || generator == null)
            {
                sampleIndexFileStructureControl.UpdateUI_UpdateSampleStructure(string.Empty);
                return;
            }
            // Example with one index field labelled Invoice: IndexField[1] is Invoice and
            // IndexField[2] is Field2. For each of documents 1 and 2, IndexValue[d][1] is
            // {Invoice} and IndexValue[d][2] is empty.
            var releaseData = new Dictionary<string, string>();
            releaseData["BatchName"] = CurrentBatchName;
            releaseData["ReleasePath"] = m_Settings.Images_ReleasePath;
            for (int doc = 1; doc <= 2; doc++)
            {
                for (int field = 1; field <= 2; field++)
                {
                    // The field names are the same for both documents, so the second pass writes
                    // the same keys again.
                    releaseData[string.Format("IndexField[{0:D}]", field)] = field <= m_IndexFields.Length ? m_IndexFields[field - 1].Label : "Field" + field;
                    releaseData[string.Format("IndexValue[{0:D}][{1:D}]", doc, field)] = field <= m_IndexValues.Length ? m_IndexValues[field - 1] : string.Empty;
                }
                // A pattern DefaultName rejects puts DefaultName.InvalidName into the sample
                // instead of a computed name.
                releaseData[string.Format("DocumentOutputFileName[{0:D}]", doc)] = DefaultName.IsValid(m_Settings.DocumentFileName)
                    ? DefaultName.CalculateDefaultName(m_Settings.DocumentFileName, CurrentBatchName, doc, DefaultName.DefaultName_OriginalFileName, m_IndexValues, false)
                    : DefaultName.InvalidName;
            }
            using (var output = new MemoryStream())
            {
                // The cast holds because m_IndexGenerators only contains the interface for the
                // mode, and m_Settings took that mode from the same combo in UpdateUI.
                if (m_Settings.DocumentIndex_PerDocument)
                {
                    ((IDocumentIndexGenerator)generator).SerializeSample(releaseData, output);
                }
                else
                {
                    ((IBatchIndexGenerator)generator).SerializeSample(releaseData, output);
                }
                // UTF8.GetString keeps a leading byte order mark as U+FEFF, so it is trimmed
                // before the text is shown.
                sampleIndexFileStructureControl.UpdateUI_UpdateSampleStructure(System.Text.Encoding.UTF8.GetString(output.ToArray()).Trim('\uFEFF'));
            }
        }

        private void UpdateDefaultNamesPopupMenu()
        {
            // Clears what earlier calls added, so calling InitializeForm again does not duplicate
            // the menu.
            RemoveAllCachedItems();
            foreach (DefaultName name in DefaultName.GeneralValues)
            {
                popupMenu.AddItem(CreateDefaultNameItem(name.Description, name.Tag));
            }
            AddGroup(DefaultName.DateGroupName, DefaultName.DateValues);
            AddGroup(DefaultName.TimeGroupName, DefaultName.TimeValues);
            // The index group is created empty and exists only when there are fields to list.
            if (m_IndexFields.Length > 0)
            {
                BarSubItem group = AddGroup(DefaultName.IndexGroupName, new DefaultName[0]);
                for (int i = 0; i < m_IndexFields.Length; i++)
                {
                    // The numbering starts at 1. With fields A and B, the items show number 1 with
                    // A and number 2 with B.
                    group.AddItem(CreateDefaultNameItem(DefaultName.IndexValue.DescriptionOf(i + 1) + " - " + m_IndexFields[i].Label, DefaultName.IndexValue.TagOf(i + 1)));
                }
            }
        }

        private BarSubItem AddGroup(string caption, DefaultName[] names)
        {
            BarSubItem group = new BarSubItem();
            group.Caption = caption;
            // Registered with the bar manager so that RemoveAllCachedItems drops it.
            barManager.Items.Add(group);
            popupMenu.AddItem(group);
            foreach (DefaultName name in names)
            {
                group.AddItem(CreateDefaultNameItem(name.Description, name.Tag));
            }
            return group;
        }

        private BarButtonItem CreateDefaultNameItem(string caption, string tag)
        {
            BarButtonItem item = new BarButtonItem();
            item.Caption = caption;
            item.Tag = tag;
            item.ItemClick += DefaultNameItem_ItemClick;
            // Every menu item is registered with the bar manager so that RemoveAllCachedItems can
            // clear it.
            barManager.Items.Add(item);
            return item;
        }

        /// <summary>
        /// Inserts the tag at the caret of the file name.
        /// </summary>
        private void DefaultNameItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Example: text "abc", caret at 1 and a four-character tag give "a" + tag + "bc", with
            // the caret at 5, right after the tag.
            string tag = (string)e.Item.Tag;
            int selectionStart = txtDocumentFileName.SelectionStart;
            // Setting Text raises EditValueChanged, so UpdateUI recolours the pattern and redraws
            // the samples.
            txtDocumentFileName.Text = txtDocumentFileName.Text.Insert(selectionStart, tag);
            txtDocumentFileName.Focus();
            txtDocumentFileName.SelectionStart = selectionStart + tag.Length;
        }

        private void txtDocumentFileName_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Opens the menu at the top-right corner of the file-name editor, in screen
            // coordinates.
            popupMenu.ShowPopup(txtDocumentFileName.PointToScreen(new Point(txtDocumentFileName.Width, 0)));
        }

        private void BrowseFolder(object sender, ButtonPressedEventArgs e)
        {
            // Shared by the three folder editors; the sender is the editor whose button was
            // pressed.
            ButtonEdit edit = (ButtonEdit)sender;
            using (FolderBrowserDialog folderBrowser = new FolderBrowserDialog())
            {
                folderBrowser.ShowNewFolderButton = true;
                folderBrowser.SelectedPath = edit.Text;
                if (folderBrowser.ShowDialog(this) == DialogResult.OK)
                {
                    // Cancelling keeps the old text. Accepting raises EditValueChanged and so runs
                    // UpdateUI.
                    edit.Text = folderBrowser.SelectedPath;
                }
            }
        }

        private void cboDocumentIndexMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }
            // Sets m_Settings to the new mode before the list is rebuilt, since the rebuild
            // changes the file type and that runs UpdateUI.
            m_Settings.DocumentIndex_PerDocument = cboDocumentIndexMode.SelectedIndex == 1;
            FillIndexGenerators();
            UpdateUI();
        }

        private void cboIndexFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            IExporter generator = Utilities.GetSelectedValue(cboIndexFileType, m_IndexGenerators);
            if (!m_Initializing && generator != null)
            {
                // Every file type the user picks replaces the extension with the generator's
                // default, including one the user typed.
                txtDocumentIndexExtension.Text = generator.DefaultExtension;
            }
            UpdateUI();
        }

        private void btnImageFileTypeSetup_Click(object sender, EventArgs e)
        {
            // The button is enabled only while a customizable converter is selected, as UpdateUI
            // sets it.
            IExporter converter = Utilities.GetSelectedValue(cboImageFileType, m_ImageConverters);
            var releaseData = new Dictionary<string, string>();
            // Only non-empty values are passed. With neither value set, the converter gets an
            // empty dictionary.
            if (!string.IsNullOrEmpty(m_CurrentDocumentNumber))
            {
                releaseData.Add("current_document_number", m_CurrentDocumentNumber);
            }
            if (!string.IsNullOrEmpty(m_CurrentPageNumber))
            {
                releaseData.Add("current_page_number", m_CurrentPageNumber);
            }
            // Converters that implement IExporterEx also get the documents, or an empty list when
            // none were given.
            if (converter is IExporterEx)
            {
                ((IExporterEx)converter).Setup(releaseData, m_Documents ?? new List<IDocument>());
            }
            else
            {
                converter.Setup(releaseData);
            }
            // Redraws the samples after the converter's own settings may have changed.
            UpdateUI();
        }

        private void btnIndexFileTypeSetup_Click(object sender, EventArgs e)
        {
            // Enabled only while a customizable generator is selected and the index file is on.
            // The generator gets an empty dictionary.
            Utilities.GetSelectedValue(cboIndexFileType, m_IndexGenerators).Setup(new Dictionary<string, string>());
            UpdateUI();
        }

        private void Control_Changed(object sender, EventArgs e)
        {
            UpdateUI();
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Names the control, places it, sets its width, adds it to this control and returns it
        /// with its own type so callers can keep working with it.
        /// </summary>
        private T Add<T>(string name, T control, int x, int y, int width) where T : Control
        {
            control.Name = name;
            control.Location = new Point(x, y);
            control.Width = width;
            Controls.Add(control);
            return control;
        }

        private void AddLabel(string text, int y)
        {
            // Labels sit in the left column, 3 pixels lower than their editor row.
            Add(null, new LabelControl { Text = text }, 8, y + 3, 100);
        }

        private ButtonEdit AddButtonEdit(string name, int x, int y, int width, ButtonPredefines kind, ButtonPressedEventHandler click)
        {
            ButtonEdit edit = Add(name, new ButtonEdit(), x, y, width);
            edit.Properties.Buttons.Add(new EditorButton(kind));
            edit.ButtonClick += click;
            edit.EditValueChanged += Control_Changed;
            return edit;
        }

        private ComboBoxEdit AddComboBox(string name, int x, int y, int width, params string[] items)
        {
            ComboBoxEdit combo = Add(name, new ComboBoxEdit(), x, y, width);
            // With the text editor disabled, only list items can be chosen, so Text is always an
            // item or empty.
            combo.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            combo.Properties.Items.AddRange(items);
            combo.SelectedIndexChanged += Control_Changed;
            return combo;
        }

        private TextEdit AddTextEdit(string name, int x, int y, int width)
        {
            TextEdit edit = Add(name, new TextEdit(), x, y, width);
            edit.EditValueChanged += Control_Changed;
            return edit;
        }

        private CheckEdit AddCheckEdit(string name, string caption, int y)
        {
            CheckEdit check = Add(name, new CheckEdit(), 8, y, 384);
            check.Properties.Caption = caption;
            check.CheckedChanged += Control_Changed;
            return check;
        }

        /// <summary>
        /// Builds the layout in rows. Both save-in combos use the same item array, so
        /// SavedInCustomFolder fits both. The index file type and index mode combos drop
        /// Control_Changed for their own handlers, which refill the list or reset the extension
        /// before calling UpdateUI.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.barManager = new BarManager();
            this.popupMenu = new PopupMenu();
            this.popupMenu.Manager = this.barManager;
            string[] savedIn = { "Release folder", "Batch folder", "Custom folder" };

            AddLabel("Save in:", 10);
            this.txtReleasePath = AddButtonEdit("txtReleasePath", 112, 10, 280, ButtonPredefines.Ellipsis, BrowseFolder);
            AddLabel("File type:", 38);
            this.cboImageFileType = AddComboBox("cboImageFileType", 112, 38, 196);
            this.btnImageFileTypeSetup = Add("btnImageFileTypeSetup", new SimpleButton { Text = "Settings..." }, 312, 37, 80);
            this.btnImageFileTypeSetup.Click += btnImageFileTypeSetup_Click;
            AddLabel("File name:", 66);
            this.txtDocumentFileName = AddButtonEdit("txtDocumentFileName", 112, 66, 280, ButtonPredefines.Plus, txtDocumentFileName_ButtonClick);

            this.chkBatchHeader = AddCheckEdit("chkBatchHeader", "Create batch header", 100);
            AddLabel("Save in:", 126);
            this.cboBatchHeaderSavedIn = AddComboBox("cboBatchHeaderSavedIn", 112, 126, 130, savedIn);
            this.txtBatchHeaderFolder = AddButtonEdit("txtBatchHeaderFolder", 246, 126, 146, ButtonPredefines.Ellipsis, BrowseFolder);
            AddLabel("Name:", 154);
            this.cboBatchHeaderName = AddComboBox("cboBatchHeaderName", 112, 154, 130, "Batch name", "Custom name");
            this.txtBatchHeaderName = AddTextEdit("txtBatchHeaderName", 246, 154, 92);
            this.txtBatchHeaderExtension = AddTextEdit("txtBatchHeaderExtension", 342, 154, 50);

            this.chkDocumentIndex = AddCheckEdit("chkDocumentIndex", "Create index file", 188);
            AddLabel("File type:", 214);
            this.cboIndexFileType = AddComboBox("cboIndexFileType", 112, 214, 196);
            this.cboIndexFileType.SelectedIndexChanged -= Control_Changed;
            this.cboIndexFileType.SelectedIndexChanged += cboIndexFileType_SelectedIndexChanged;
            this.btnIndexFileTypeSetup = Add("btnIndexFileTypeSetup", new SimpleButton { Text = "Settings..." }, 312, 213, 80);
            this.btnIndexFileTypeSetup.Click += btnIndexFileTypeSetup_Click;
            AddLabel("Create:", 242);
            this.cboDocumentIndexMode = AddComboBox("cboDocumentIndexMode", 112, 242, 196, "One file per batch", "One file per document");
            this.cboDocumentIndexMode.SelectedIndexChanged -= Control_Changed;
            this.cboDocumentIndexMode.SelectedIndexChanged += cboDocumentIndexMode_SelectedIndexChanged;
            AddLabel("Save in:", 270);
            this.cboDocumentIndexSavedIn = AddComboBox("cboDocumentIndexSavedIn", 112, 270, 130, savedIn);
            this.txtDocumentIndexFolder = AddButtonEdit("txtDocumentIndexFolder", 246, 270, 146, ButtonPredefines.Ellipsis, BrowseFolder);
            AddLabel("Name:", 298);
            this.cboDocumentIndexName = AddComboBox("cboDocumentIndexName", 112, 298, 130, "Batch name", "Custom name", "Document name", "Index field");
            this.txtDocumentIndexName = AddTextEdit("txtDocumentIndexName", 246, 298, 92);
            this.cboDocumentIndexField = AddComboBox("cboDocumentIndexField", 246, 298, 92);
            this.txtDocumentIndexExtension = AddTextEdit("txtDocumentIndexExtension", 342, 298, 50);

            Add(null, new LabelControl { Text = "Sample output:" }, 404, 10, 228);
            this.sampleOutputStructureControl = Add("sampleOutputStructureControl", new SampleOutputStructureControl(), 404, 28, 228);
            this.sampleOutputStructureControl.Height = 180;
            Add(null, new LabelControl { Text = "Sample index file:" }, 404, 214, 228);
            this.sampleIndexFileStructureControl = Add("sampleIndexFileStructureControl", new SampleIndexFileStructureControl(), 404, 232, 228);
            this.sampleIndexFileStructureControl.Height = 130;

            this.Name = "MultiPagesReleaseControl";
            this.Size = new Size(640, 370);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
