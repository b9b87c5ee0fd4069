/*
 * Configures how documents are released to a SharePoint server: the root URL and credentials, the
 * image output converter, and for each site a document library, a file-name pattern, a content
 * type and a mapping from SharePoint columns to index fields. InitializeForm must run before the
 * form is shown; it clones the caller's settings into _tempReleaseSettings and fills the controls
 * from that copy while _isInitializing keeps the change handlers quiet. After that, the handlers
 * write each change into the copy, and SaveCurrentReleaseSetting builds the result from it. Data
 * is loaded in a chain: connecting lists the libraries, choosing a library loads its content
 * types, and choosing a content type loads the mapping rows. Whenever the URL or credentials
 * differ from the values stored at the last successful connect, IsNeedReconnect locks every
 * control further down that chain.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;
using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.LookAndFeel;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.Eclipse.Release.SharePoint;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.SharePoint2007Release.Properties;

namespace Galtarix.Eclipse.SharePoint2007Release
{
    [Help(ID = HelpID.SP2007_SetupWindow)]
    public partial class ReleaseSetupForm : FormBase
    {
        #region Public variable
        internal static string CurrentBatchName = "BATCH001";
        /// <summary>
        /// Prefix put in front of the caption of each mapping row for a required SharePoint column;
        /// ValidateForm and SaveCurrentSiteSetting find required rows only by this prefix, so
        /// captions must keep it exactly.
        /// </summary>
        const string c_RequiredField = "[*] ";
        #endregion
        #region Private variables
        /// <summary>
        /// All exporters given to InitializeForm; passed unchanged to the sample output control.
        /// </summary>
        private IList<IExporter> _exporterList = new List<IExporter>();
        /// <summary>
        /// Set only by the internal InitializeForm overload, after the main initialization has run;
        /// stays null when the public overload is used.
        /// </summary>
        private List<IDocument> _documents;
        private IDocumentOutputConverter _docOutputConverter;
        /// <summary>
        /// One slot per index field, allocated in InitializeForm and handed to the sample output
        /// control.
        /// </summary>
        private string[] _indexValues;
        /// <summary>
        /// Index fields keyed by label; the mapping grid shows a stored value only when it is one
        /// of these keys.
        /// </summary>
        private SortedList<string, IIndexField> _indexFields;
        /// <summary>
        /// The caller's index field array in its original order, because _indexFields reorders by
        /// label; the 1-based index field numbers come from this order.
        /// </summary>
        private IIndexField[] _indexFieldOrder;
        /// <summary>
        /// Working copy of the release settings; every handler edits this object.
        /// </summary>
        private ReleaseSettings _tempReleaseSettings = new ReleaseSettings();
        private String _currentDocumentNumber = string.Empty;
        private String _currentPageNumber = string.Empty;
        /// <summary>
        /// Whether the URL was last treated as single-site; the URL handler clears the site list
        /// only when this mode flips outside initialization.
        /// </summary>
        private bool _isSingleSite = true;
        /// <summary>
        /// Result of the most recent TryConnectToSharePointServer; IsNeedReconnect needs it to be
        /// true before re-enabling the site controls.
        /// </summary>
        private bool _bLastConnectSuccess = true;
        /// <summary>
        /// The three exporter tables are keyed by exporter Id; one exporter may appear in several
        /// of them, and a repeated Id makes Add throw.
        /// </summary>
        private readonly SortedList<Guid, IDocumentOutputConverter> _imageExportersList = new SortedList<Guid, IDocumentOutputConverter>();
        private readonly SortedList<Guid, IBatchIndexGenerator> _batchIndexGeneratorList = new SortedList<Guid, IBatchIndexGenerator>();
        private readonly SortedList<Guid, IDocumentIndexGenerator> _documentIndexExportersList = new SortedList<Guid, IDocumentIndexGenerator>();
        /// <summary>
        /// Cache of subsites per key that is shared with SetSubSiteForm and replaced by that
        /// dialog's copy after it closes.
        /// </summary>
        private SortedList<string, List<SiteDataBackend>> catchedListSubSites = new SortedList<string, List<SiteDataBackend>>();
        /// <summary>
        /// The subsites offered in cboSubsite, in the order they were added.
        /// </summary>
        private List<SiteDataBackend> listSubSitesUsed = new List<SiteDataBackend>();
        /// <summary>
        /// Case-insensitive pattern from the resources; each match in the root URL is treated as a
        /// placeholder that must name a required index field.
        /// </summary>
        private readonly Regex ElementsMask = new Regex(Galtarix.Eclipse.SharePoint2007Release.Properties.Resources.PatternRootURL, RegexOptions.IgnoreCase);
        /// <summary>
        /// Lower-cased descriptions of the required index fields, used to check the placeholders in
        /// the root URL.
        /// </summary>
        private List<String> _indexValueDescription = new List<String>();
        /// <summary>
        /// True while InitializeForm fills the controls, so handlers fired by those assignments
        /// skip their side effects.
        /// </summary>
        private bool _isInitializing;
        /// <summary>
        /// True while cboSubsite_SelectedIndexChanged loads another site's values into the
        /// controls.
        /// </summary>
        private bool _isSubSiteChanging = false;
        /// <summary>
        /// Live connection to the current site; null means not connected, and it is set back to
        /// null after connection or content-type errors.
        /// </summary>
        private SharePointConnector _spConnector;
        private bool _isNeedReconnect = false;
        #endregion
        public ReleaseSetupForm()
        {
            _isInitializing = false;

            InitializeComponent();
        }

        #region Properties
        /// <summary>
        /// When true, the library, file name, content type and mapping controls are disabled until
        /// the user connects again through btnFolderValidate.
        /// </summary>
        public bool IsNeedReconnect
        {
            get
            {
                return _isNeedReconnect;
            }
            set
            {
                // Acts only on a real change, so assigning the same value again leaves the enabled
                // states alone.
                if (_isNeedReconnect != value)
                {
                    _isNeedReconnect = value;

                    if (_isNeedReconnect)
                    {
                        cboSharePointFolder.Enabled = false;
                        txtDocFileName.Enabled = false;
                        btnAddDocumentFileName.Enabled = false;
                        cboContentType.Enabled = false;
                        btnContentTypeValidate.Enabled = false;
                        mappingGrid.Enabled = false;
                    }
                    else
                    {
                        // bRootEmpty is true when the URL text is not empty.
                        bool bRootEmpty = !string.IsNullOrEmpty(txtSharePointURL.Text);
                        // Each control is re-enabled only when the last connect succeeded, the URL
                        // is set and, for the lists and the grid, they already hold items.
                        cboSharePointFolder.Enabled = _bLastConnectSuccess && bRootEmpty && (cboSharePointFolder.Properties.Items.Count > 0);
                        txtDocFileName.Enabled = _bLastConnectSuccess && bRootEmpty;
                        btnAddDocumentFileName.Enabled = _bLastConnectSuccess && bRootEmpty;
                        cboContentType.Enabled = _bLastConnectSuccess && bRootEmpty && (cboContentType.Properties.Items.Count > 0);
                        btnContentTypeValidate.Enabled = _bLastConnectSuccess && bRootEmpty && (cboContentType.Properties.Items.Count > 0);
                        mappingGrid.Enabled = _bLastConnectSuccess && bRootEmpty && (mappingGrid.Rows.Count > 0);
                    }
                }
            }
        }
        #endregion
        #region Internal methods
        /// <summary>
        /// Initialize the form with the available collection of exporters, index field definitions,
        /// and the current release settings
        /// </summary>
        /// <param name="exporters">List of exporters</param>
        /// <param name="indexFields">Index field definitions</param>
        /// <param name="settings">Current release settings</param>
        /// <param name="documents">List of documents</param>
        /// <param name="currentDocumentName">Current document name</param>
        /// <param name="currentPageName">Current page name</param>
        internal void InitializeForm(IList<IExporter> exporters, IIndexField[] indexFields, ReleaseSettings settings, List<IDocument> documents, String currentDocumentName, String currentPageName)
        {
            // Runs the main initialization first, so _documents is still the previous value (null
            // for a new form) while that overload runs.
            InitializeForm(exporters, indexFields, settings, currentDocumentName, currentPageName);
            _documents = documents;
        }
        /// <summary>
        /// Initialize the form with the available collection of exporters, index field definitions,
        /// and the current release settings
        /// </summary>
        /// <param name="exporters">List of exporters</param>
        /// <param name="indexFields">Index field definitions</param>
        /// <param name="settings">Current release settings</param>
        /// <param name="currentDocumentName">Current document name</param>
        /// <param name="currentPageName">Current page name</param>
        public void InitializeForm(IList<IExporter> exporters, IIndexField[] indexFields, ReleaseSettings settings, String currentDocumentName, String currentPageName)
        {
            // Setting control values below raises their change events; this flag makes those
            // handlers return early or skip storing.
            _isInitializing = true;
            Text = Resources.MessageCaption;

            _currentDocumentNumber = currentDocumentName;
            _currentPageNumber = currentPageName;

            _exporterList = exporters;
            // The form edits this clone; the caller gets its changes only through
            // SaveCurrentReleaseSetting.
            _tempReleaseSettings = (ReleaseSettings)settings.Clone();
            // Drops any earlier connection so that folder and content type lookups start from a
            // fresh connection.
            _spConnector = null;
            // extract the index field definitions            
            _indexValues = new string[indexFields != null ? indexFields.Length : 0];
            _indexFields = new SortedList<string, IIndexField>(indexFields != null ? indexFields.Length : 0);
            _indexFieldOrder = indexFields;
            // The mapping editor always starts with an empty entry so that a column can be left
            // unmapped; index labels follow in the caller's order.
            indexFieldCombo.Items.Clear();
            indexFieldCombo.Items.Add(String.Empty);
            if (indexFields != null)
            {
                foreach (IIndexField indexField in indexFields)
                {
                    // SortedList.Add throws on a duplicate label, so index fields must have
                    // distinct labels.
                    _indexFields.Add(indexField.Label, indexField);
                    indexFieldCombo.Items.Add(indexField.Label);
                }
            }

            // find the various exporter types
            _imageExportersList.Clear();
            _batchIndexGeneratorList.Clear();
            _documentIndexExportersList.Clear();
            foreach (IExporter exporter in exporters)
            {
                // These are separate ifs rather than else-ifs, so an exporter that implements
                // several interfaces is registered in each matching table.
                if (exporter is IDocumentOutputConverter)
                {
                    _imageExportersList.Add(exporter.Id, exporter as IDocumentOutputConverter);
                }
                if (exporter is IBatchIndexGenerator)
                {
                    _batchIndexGeneratorList.Add(exporter.Id, exporter as IBatchIndexGenerator);
                }
                if (exporter is IDocumentIndexGenerator)
                {
                    _documentIndexExportersList.Add(exporter.Id, exporter as IDocumentIndexGenerator);
                }
            }
            // set the exporters to normal mode
            foreach (KeyValuePair<Guid, IBatchIndexGenerator> indexGenerator in _batchIndexGeneratorList)
            {
                // Every batch and document index generator is switched to multi-page mode before
                // the form uses them.
                indexGenerator.Value.WorkingMode = ReleaseMode.MultiPage;
            }
            foreach (KeyValuePair<Guid, IDocumentIndexGenerator> imageIndexGenerator in _documentIndexExportersList)
            {
                imageIndexGenerator.Value.WorkingMode = ReleaseMode.MultiPage;
            }

            // setup the image file type dropdown
            cboImageFileType.Properties.Items.Clear();
            // Items are added in the SortedList's key order, so a combo index equals the index of
            // that converter in _imageExportersList; GetSelectedKey, GetSelectedValue and
            // IndexOfKey depend on that match.
            foreach (KeyValuePair<Guid, IDocumentOutputConverter> converter in _imageExportersList)
            {
                cboImageFileType.Properties.Items.Add(Galtarix.VRS.UI.Common.Tools.Utilities.ExporterDisplayString(converter.Value));
            }
            // Update the index value description
            UpdateIndexValueDescription();
            UpdateUIFromReleaseSettings();
            // Both popup menus are built from the caller's order of index fields, so their numbers
            // match the placeholders in _indexValueDescription.
            UpdateDefaultNamesPopupMenu(indexFields);
            UpdateIndexFieldPopupMenu(indexFields);
            UpdateOutputSample();
            _isInitializing = false;
        }

        /// <summary>
        /// Transfer values from the stored release settings object to the GUI controls
        /// </summary>
        private void UpdateUIFromReleaseSettings()
        {
            // Restores the form size stored with the settings.
            this.Size = _tempReleaseSettings.FormSize;

            // IndexOfKey gives -1 when the stored converter Id is not among the current exporters,
            // which leaves the combo empty.
            cboImageFileType.SelectedIndex = _imageExportersList.IndexOfKey(_tempReleaseSettings.Images_FileTypeId);
            IDocumentOutputConverter converterImage = Utilities.GetSelectedValue<Guid, IDocumentOutputConverter>(cboImageFileType, _imageExportersList);
            // The setup button is enabled only for a converter that reports IsCustomizable.
            btnImageFileTypeSetup.Enabled = (converterImage != null && converterImage.IsCustomizable);

            // Without any site setting, the URL and credentials are not loaded either, so the form
            // opens with those fields empty.
            if (_tempReleaseSettings.SiteSettings.Count == 0)
            {
                return;
            }

            txtSharePointURL.Text = _tempReleaseSettings.RootURL;
            txtSharePointUsername.Text = _tempReleaseSettings.SharePointUsername;
            // The stored password is decrypted only when the settings mark it as encrypted.
            txtSharePointPassword.Text = _tempReleaseSettings.Encrypted ? Galtarix.VRS.UI.Common.Tools.AesCryptoUtils.DecryptText(_tempReleaseSettings.SharePointPassword) : _tempReleaseSettings.SharePointPassword;
            txtSharePointDomain.Text = _tempReleaseSettings.SharePointDomain;

            SiteDataBackend defaultSite = null;
            // Builds one combo entry per stored site; when several are flagged as default, the
            // last one wins, and with none flagged the selection becomes null.
            foreach (SiteSetting siteSetting in _tempReleaseSettings.SiteSettings)
            {
                SiteDataBackend sdb = new SiteDataBackend()
                {
                    Title = siteSetting.SharePointTitle,
                    URL = siteSetting.SharePointURL,
                    SubURL = siteSetting.SubURL
                };
                listSubSitesUsed.Add(sdb);
                if (siteSetting.IsDefault)
                {
                    defaultSite = sdb;
                }
            }
            cboSubsite.Properties.Items.AddRange(listSubSitesUsed);
            cboSubsite.SelectedItem = defaultSite;

            // Loads the default site's library, file name, content type and mapping into the
            // controls.
            UpdateSiteSettings(_tempReleaseSettings.DefaultSiteSettings);
        }

        /// <summary>
        /// Copies one site's stored values into the controls; a null setting leaves them unchanged.
        /// For the library and the content type the same three cases apply: a cached list shows all
        /// entries with the stored one selected (-1 if it is absent), a lone stored value is shown
        /// as the only entry, and no value disables the combo.
        /// </summary>
        private void UpdateSiteSettings(SiteSetting siteSetting)
        {
            if (siteSetting == null)
            {
                return;
            }

            checkEditDefault.Checked = siteSetting.IsDefault;

            //Update sharepoint folders
            cboSharePointFolder.Properties.Items.Clear();
            if (siteSetting.IsCached)
            {
                cboSharePointFolder.Properties.Items.AddRange(siteSetting.SharepointFolderCache);
                cboSharePointFolder.SelectedIndex = siteSetting.SharepointFolderCache.IndexOf(siteSetting.Images_SharePointFolder);
                cboSharePointFolder.Enabled = true;
            }
            else if (!string.IsNullOrEmpty(siteSetting.Images_SharePointFolder))
            {
                cboSharePointFolder.Properties.Items.Add(siteSetting.Images_SharePointFolder);
                cboSharePointFolder.SelectedIndex = 0;
                // With only the stored folder and no cached list, the combo is enabled only when a
                // root URL is present.
                cboSharePointFolder.Enabled = !string.IsNullOrEmpty(txtSharePointURL.Text);
            }
            else
            {
                cboSharePointFolder.Enabled = false;
            }
            txtDocFileName.Text = siteSetting.DocumentFileName;

            //Update content types
            if (_isInitializing)
            {
                // During initialization the validate button is enabled whatever the content type
                // state is.
                btnContentTypeValidate.Enabled = true;
            }


            cboContentType.Properties.Items.Clear();
            if (siteSetting.IsContentTypeCached)
            {
                cboContentType.Properties.Items.Clear();
                cboContentType.Properties.Items.AddRange(siteSetting.ContentTypeCache);
                // The stored content type is found in the cache by ID, ignoring case.
                cboContentType.SelectedIndex = FindSelectedItemIndex(siteSetting.ContentTypeCache, siteSetting.ContentType);
                cboContentType.Enabled = true;
            }
            else if (!string.IsNullOrEmpty(siteSetting.ContentType.Name))
            {
                cboContentType.Properties.Items.Add(siteSetting.ContentType);
                cboContentType.SelectedIndex = 0;
                cboContentType.Enabled = true;
            }
            else
            {
                cboContentType.Enabled = false;
            }

            // Rebuilds the grid; at initialization _spConnector is null, so the rows come from the
            // stored DocProperties.
            UpdateMappingRows(siteSetting);
        }

        /// <summary>
        /// Fills the file-name popup: general names at the top, then Date and Time submenus, then
        /// an Index submenu with one entry per index field. Each item's Tag is the text that
        /// DefaultNameBarButtonItem_ItemClick inserts into the file name.
        /// </summary>
        private void UpdateDefaultNamesPopupMenu(IList<IIndexField> indexFields)
        {

            foreach (DefaultName name in DefaultName.GeneralValues)
            {
                popupMenu.AddItem(CreateDefaultNameBarButtonItem(name));
            }

            {
                BarSubItem group = new BarSubItem();
                group.Name = group.Caption = DefaultName.DateGroupName;
                group.ClearLinks();
                popupMenu.AddItem(group as BarItem);
                foreach (DefaultName name in DefaultName.DateValues)
                {
                    group.AddItem(CreateDefaultNameBarButtonItem(name));
                }
            }
            {
                BarSubItem group = new BarSubItem();
                group.Caption = DefaultName.TimeGroupName;
                group.ClearLinks();
                popupMenu.AddItem(group as BarItem);
                foreach (DefaultName name in DefaultName.TimeValues)
                {
                    group.AddItem(CreateDefaultNameBarButtonItem(name));
                }
            }

            {
                if (indexFields != null && indexFields.Count > 0)
                {
                    BarSubItem group = new BarSubItem();
                    group.Caption = DefaultName.IndexGroupName;
                    group.ClearLinks();
                    popupMenu.AddItem(group as BarItem);
                    // Numbers are 1-based positions in the caller's list, so the third field gets
                    // number 3.
                    for (int i = 0; i < indexFields.Count; i++)
                    {
                        BarButtonItem item = new BarButtonItem();
                        //  "Index Field X - " + Label
                        item.Caption = DefaultName.IndexValue.DescriptionOf(i + 1) + " - " + indexFields[i].Label;
                        item.Tag = DefaultName.IndexValue.TagOf(i + 1);
                        item.ItemClick += new ItemClickEventHandler(DefaultNameBarButtonItem_ItemClick);
                        group.AddItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the root URL popup with one Index submenu, which is added even when there are no
        /// fields. Only required fields get an entry, and each keeps its position number, so with
        /// fields 1 and 3 required the entries are 1 and 3.
        /// </summary>
        private void UpdateIndexFieldPopupMenu(IList<IIndexField> indexFields)
        {
            BarSubItem group = new BarSubItem();
            group.Caption = DefaultName.IndexGroupName;
            group.ClearLinks();
            popupMenuRootURL.AddItem(group as BarItem);
            if (indexFields != null && indexFields.Count > 0)
            {
                for (int i = 0; i < indexFields.Count; i++)
                {
                    if (indexFields[i].Required)
                    {
                        BarButtonItem item = new BarButtonItem();
                        //  "Index Field X - " + Label
                        item.Caption = DefaultName.IndexValue.DescriptionOf(i + 1) + " - " + indexFields[i].Label;
                        item.Tag = DefaultName.IndexValue.TagOf(i + 1);
                        item.ItemClick += new ItemClickEventHandler(IndexFieldButtonItem_ItemClick);
                        group.AddItem(item);
                    }
                }
            }
        }

        /// <summary>
        /// Create and return a SP release settings object based on this form's current settings
        /// </summary>
        /// <returns>The SPRelease settings object</returns>
        public ReleaseSettings SaveCurrentReleaseSetting()
        {
            // Builds a new settings object from the controls: URL, user name and domain are
            // trimmed, the password is encrypted as typed, and Encrypted is set. The site list
            // receives the same SiteSetting instances held by the working copy.
            ReleaseSettings settings = new ReleaseSettings();

            settings.FormSize = this.Size;
            settings.RootURL = txtSharePointURL.Text.Trim();
            settings.SharePointUsername = txtSharePointUsername.Text.Trim();
            settings.SharePointPassword = Galtarix.VRS.UI.Common.Tools.AesCryptoUtils.EncryptText(txtSharePointPassword.Text);
            settings.Encrypted = true;
            settings.SharePointDomain = txtSharePointDomain.Text.Trim();

            settings.Images_FileTypeId = Galtarix.VRS.UI.Common.Tools.Utilities.GetSelectedKey<Guid, IDocumentOutputConverter>(cboImageFileType, _imageExportersList);
            settings.SiteSettings.AddRange(_tempReleaseSettings.SiteSettings);
            return settings;
        }

        private void ReleaseSetupForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears the items of the bar manager, which both popup menus use.
            RemoveAllCachedItems();
        }
        #endregion
        #region Event methods
        /// <summary>
        /// Event handler for the OK button being clicked.
        /// If the input is valid, then this dialog is closed
        /// </summary>
        /// <param name="sender">The originator of the message.</param>
        /// <param name="e">Event Arguments.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Setting None keeps the dialog open when validation fails, which overrides the OK
            // result the designer gives this button.
            this.DialogResult = (ValidateForm() ? DialogResult.OK : DialogResult.None);
        }

        /// <summary>
        /// Event handler for the default name button being clicked.
        /// This method inserts the default name at the caret position of the document file name
        /// </summary>
        /// <param name="sender">The originator of the message.</param>
        /// <param name="e">Event Arguments.</param>
        private void DefaultNameBarButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Inserts the clicked item's tag at the caret of the file name, and an empty tag
            // clears the whole name. For example, with the text "AB", the caret at 1 and the tag
            // "xyz", the text becomes "AxyzB" and the caret moves to 4.
            if (e == null)
            {
                return;
            }
            string tag = e.Item.Tag as string;
            if (string.IsNullOrEmpty(tag))
            {
                txtDocFileName.Text = string.Empty;
                return;
            }
            int selectionStart = txtDocFileName.SelectionStart;
            txtDocFileName.Text = txtDocFileName.Text.Insert(selectionStart, tag);
            txtDocFileName.Focus();
            txtDocFileName.SelectionStart = selectionStart + tag.Length;
            txtDocFileName.SelectionLength = 0;
            txtDocFileName.ScrollToCaret();
        }
        #endregion

        /// <summary>
        /// Re-evaluates the URL. A valid URL with placeholders and index fields selects multi-site
        /// mode, which enables the subsite picker. A valid URL without them selects single-site
        /// mode. An invalid URL disables both the picker and the default checkbox. Outside
        /// initialization, switching between modes drops all subsites and site settings.
        /// </summary>
        private void txtSharePointURL_EditValueChanged(object sender, EventArgs e)
        {
            IsNeedReconnect = IsSharePointDomainChanged() || IsSharePointPasswordChanged() || IsSharePointUrlChanged() || IsSharePointUserNameChanged();
            btnFolderValidate.Enabled = ValidateRootURL();
            if (ValidateRootURL() && IsUseMultiSite())
            {
                cboSubsite.Enabled = true;
                if (CurrentSiteSetting != null)
                {
                    checkEditDefault.Enabled = !CurrentSiteSetting.IsDefault;
                }
                if (!_isInitializing && _isSingleSite)
                {
                    cboSubsite.Properties.Items.Clear();                    
                    cboSubsite.Text = string.Empty;
                    listSubSitesUsed.Clear();
                    _tempReleaseSettings.SiteSettings.Clear();
                }
                // In multi-site mode, connecting needs at least one subsite to exist.
                btnFolderValidate.Enabled = cboSubsite.Properties.Items.Count > 0;
                _isSingleSite = false;
            }
            else if (ValidateRootURL())
            {
                cboSubsite.Enabled = false;
                checkEditDefault.Enabled = false;
                if (!_isInitializing && !_isSingleSite)
                {
                    cboSubsite.Properties.Items.Clear();
                    cboSubsite.Text = string.Empty;                    
                    listSubSitesUsed.Clear();
                    _tempReleaseSettings.SiteSettings.Clear();
                    btnFolderValidate.Enabled = true;
                }
                _isSingleSite = true;
            }
            else
            {
                cboSubsite.Enabled = false;
                checkEditDefault.Enabled = false;
            }

            // The placeholder menu button requires a URL and at least one required index field.
            btnSetupIndexValue.Enabled = !string.IsNullOrEmpty(txtSharePointURL.Text) && _indexValueDescription.Count > 0;
            // Color.Empty returns the editor to its default text color; red marks an invalid URL.
            txtSharePointURL.ForeColor = ValidateRootURL() ? System.Drawing.Color.Empty : System.Drawing.Color.Red;
            UpdateOutputSample();
            // With no site settings left there is nothing connected to edit, so the dependent
            // controls stay locked.
            if (_tempReleaseSettings.SiteSettings.Count == 0)
            {
                IsNeedReconnect = true;
            }
        }

        /// <summary>
        /// The stored setting for the site in use; it is null until a setting exists for that URL,
        /// which UpdateSharepointFolderList checks before creating one.
        /// </summary>
        private SiteSetting CurrentSiteSetting
        {
            get
            {
                return _tempReleaseSettings.GetSiteSetting(currentSubSiteURL);
            }
        }
        /// <summary>
        /// Uses the selected subsite's URL whenever the subsite combo shows text, and the untrimmed
        /// root URL text otherwise; the cast expects the selected item to be a SiteDataBackend.
        /// </summary>
        private string currentSubSiteURL
        {
            get
            {
                if (!string.IsNullOrEmpty(cboSubsite.Text))
                {
                    return ((SiteDataBackend)cboSubsite.SelectedItem).URL;
                }
                return txtSharePointURL.Text;
            }
        }

        /// <summary>
        /// A reconnect is needed if any of the four connection values differs from the stored one.
        /// The URL, user name and domain are compared trimmed and ignoring case; the password is
        /// compared exactly.
        /// </summary>
        private void txtSharePointUsername_EditValueChanged(object sender, EventArgs e)
        {
            IsNeedReconnect = IsSharePointDomainChanged() || IsSharePointPasswordChanged() || IsSharePointUrlChanged() || IsSharePointUserNameChanged();
        }

        private void txtSharePointPassword_EditValueChanged(object sender, EventArgs e)
        {
            IsNeedReconnect = IsSharePointDomainChanged() || IsSharePointPasswordChanged() || IsSharePointUrlChanged() || IsSharePointUserNameChanged();
        }

        private void txtSharePointDomain_EditValueChanged(object sender, EventArgs e)
        {
            IsNeedReconnect = IsSharePointDomainChanged() || IsSharePointPasswordChanged() || IsSharePointUrlChanged() || IsSharePointUserNameChanged();
        }

        /// <summary>
        /// The subsite list opens only if the current site passes ValidateForm (which shows its
        /// message) or if the list is empty, so the user must finish one site before switching.
        /// </summary>
        private void cboSubsite_QueryPopUp(object sender, CancelEventArgs e)
        {
            if (cboSubsite.Properties.Items.Count != 0 && !ValidateForm())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// In single-site mode the stored site settings are reset through ClearSiteSetting before
        /// the libraries are reloaded.
        /// </summary>
        private void btnFolderValidate_Click(object sender, EventArgs e)
        {
            if (!IsUseMultiSite())
            {
                _tempReleaseSettings.ClearSiteSetting();
            }
            UpdateSharepointFolderList();
        }

        private void cboSharePointFolder_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInitializing || _isSubSiteChanging)
            {
                return;
            }
            // Stores the chosen library, or an empty string when none is selected, then reloads
            // content types without showing an error for a missing stored type.
            CurrentSiteSetting.Images_SharePointFolder = cboSharePointFolder.SelectedIndex >= 0 ? cboSharePointFolder.SelectedItem.ToString() : string.Empty;
            UpdateContentTypeList(false);
            UpdateOutputSample();
        }

        private void btnContentTypeValidate_Click(object sender, EventArgs e)
        {
            // Same reload, but a stored content type that the server no longer offers is reported.
            UpdateContentTypeList(true);
        }

        private void cboContentType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_isInitializing || _isSubSiteChanging)
            {
                return;
            }
            try
            {
                // UpdateMappingRows wraps any failure in an invalid-content-type exception.
                // Catching it here drops the connection, so UpdateContentTypeList reconnects the
                // next time it runs.
                CurrentSiteSetting.ContentType = cboContentType.SelectedIndex >= 0 ? (SiteSetting.Definition)cboContentType.SelectedItem : new SiteSetting.Definition(string.Empty,string.Empty);
                UpdateMappingRows(CurrentSiteSetting);
            }
            catch (Exception ex)
            {
                ShowMessage(ex.Message, MessageBoxIcon.Warning);
                _spConnector = null;
            }
        }

        private void btnSetupIndexValue_Click(object sender, EventArgs e)
        {
            if (popupMenuRootURL == null)
            {
                return;
            }

            // Converts the group's origin to screen coordinates and adds the button's offset
            // inside the group, which puts the popup at the button's top-left corner. For example,
            // a group at (10,100) and a button at (300,20) give the client point (310,120).
            Point p = this.PointToScreen(btnSetupIndexValue.Parent.Location);
            p.Offset(0, 0);
            p.Y += btnSetupIndexValue.Location.Y;
            p.X += btnSetupIndexValue.Location.X;
            popupMenuRootURL.ShowPopup(p);
        }

        private void mappingGrid_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Every cell edit rewrites the whole mapping of the current site from the grid.
            SaveCurrentSiteSetting();
        }

        private void checkEditDefault_CheckedChanged(object sender, EventArgs e)
        {
            if (!_isSubSiteChanging)
            {
                SiteSetting siteSetitng = CurrentSiteSetting;
                _tempReleaseSettings.SetSiteSettingIsDefault(siteSetitng, checkEditDefault.Checked);
                // Once checked, the box is disabled, so the default flag cannot be cleared from
                // here.
                checkEditDefault.Enabled = !checkEditDefault.Checked;
            }
        }

        private void cboSubsite_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The flag makes the folder, content type and checkbox handlers skip storing, and
            // makes UpdateMappingRows use the stored mapping instead of asking the server, while
            // another site's values are loaded.
            _isSubSiteChanging = true;
            UpdateSiteSettings(CurrentSiteSetting);
            if (CurrentSiteSetting != null)
            {
                checkEditDefault.Enabled = !CurrentSiteSetting.IsDefault;
            }
            _isSubSiteChanging = false;
        }

        private void btnAddDocumentFileName_Click(object sender, EventArgs e)
        {
            if (popupMenu == null)
            {
                return;
            }

            Point p = this.PointToScreen(btnAddDocumentFileName.Parent.Location);
            p.Offset(0, 0);
            p.Y += btnAddDocumentFileName.Location.Y;
            p.X += btnAddDocumentFileName.Location.X;
            popupMenu.ShowPopup(p);
        }

        private void txtDocFileName_EditValueChanged(object sender, EventArgs e)
        {
            if (_tempReleaseSettings == null)
            {
                return;
            }
            // The red marking is applied even during initialization; storing the name is skipped
            // then, and also while a reconnect is pending.
            txtDocFileName.ForeColor = DefaultName.IsValid(txtDocFileName.Text) ? System.Drawing.Color.Empty : System.Drawing.Color.Red;
            if (_isInitializing || IsNeedReconnect)
            {
                return;
            }
            CurrentSiteSetting.DocumentFileName = txtDocFileName.Text;
            UpdateOutputSample();
        }

        private void cboSubsite_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Button indexes follow the designer order: 0 opens the list, 1 adds a subsite, 2
            // deletes the current one and 3 clears them all.
            if (e.Button.Index == 1)
            {
                CreateNewSubSite();
            }
            else if (e.Button.Index == 3)
            {
                ClearSubSite();
            }
            else if (e.Button.Index == 2)
            {
                DeleteCurrentSubsite();
            }
            btnFolderValidate.Enabled = cboSubsite.Properties.Items.Count > 0;
            // The default checkbox can be used only while it is unchecked and more than one
            // subsite exists.
            checkEditDefault.Enabled = !checkEditDefault.Checked && cboSubsite.Properties.Items.Count > 1;
        }

        private void cboImageFileType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_tempReleaseSettings == null)
            {
                return;
            }
            if (_isInitializing)
            {
                return;
            }
            // Stores the Id of the chosen converter and enables its setup button only if it is
            // customizable.
            _tempReleaseSettings.Images_FileTypeId = Utilities.GetSelectedKey<Guid, IDocumentOutputConverter>(cboImageFileType, _imageExportersList);
            IDocumentOutputConverter selectedConverter = Utilities.GetSelectedValue<Guid, IDocumentOutputConverter>(cboImageFileType, _imageExportersList);
            btnImageFileTypeSetup.Enabled = (selectedConverter != null && selectedConverter.IsCustomizable);

            UpdateOutputSample();
        }

        /// <summary>
        /// Opens the chosen converter's setup, passing names that describe the current batch.
        /// </summary>
        private void btnImageFileTypeSetup_Click(object sender, EventArgs e)
        {
            String docName = string.Empty;
            String pageName = string.Empty;
            _docOutputConverter = Utilities.GetSelectedValue<Guid, IDocumentOutputConverter>(cboImageFileType, _imageExportersList);
            if (_docOutputConverter != null)
            {
                IDictionary<string, string> documentPageNameList = new Dictionary<string, string>();
                // Extended exporters get the name format, the current document and page numbers,
                // and the document list itself.
                if (_docOutputConverter is IExporterEx)
                {
                    documentPageNameList.Add("document_name_format", Resources.DocumentName);
                    if (!string.IsNullOrEmpty(_currentDocumentNumber))
                    {
                        documentPageNameList.Add("current_document_number", _currentDocumentNumber);
                    }
                    if (!string.IsNullOrEmpty(_currentPageNumber))
                    {
                        documentPageNameList.Add("current_page_number", _currentPageNumber);
                    }

                    (_docOutputConverter as IExporterEx).Setup(documentPageNameList, _documents);
                }
                else
                {
                    // Other converters get a dictionary mapping each page's output file name to
                    // its formatted document name; a document without pages maps its name to
                    // itself. Dictionary.Add throws when two pages share an output file name.
                    if (_documents != null && _documents.Count > 0)
                    {
                        string documentName;
                        foreach (IDocument document in _documents)
                        {
                            documentName = string.Format(Resources.DocumentName, document.Number);
                            // The current document is matched by comparing its number as text. A
                            // page then matches when its 1-based index equals _currentPageNumber
                            // inside that document; for example, document "2" with page "3" yields
                            // the output file name of page 3 of document 2.
                            if (document.Number.ToString() == _currentDocumentNumber)
                            {
                                docName = documentName;
                            }

                            if (document.PageCount > 0)
                            {
                                for (int i = 1; i <= document.PageCount; i++)
                                {
                                    documentPageNameList.Add(document.GetPage(i).OutputFileName, documentName);

                                    if (i.ToString() == _currentPageNumber && docName == documentName)
                                    {
                                        pageName = document.GetPage(i).OutputFileName;
                                    }
                                }
                            }
                            else
                            {
                                documentPageNameList.Add(documentName, documentName);
                            }
                        }
                    }
                    // The current document and page entries are added only when the caller
                    // supplied them; they stay empty strings if no document matched.
                    if (!string.IsNullOrEmpty(_currentDocumentNumber))
                    {
                        documentPageNameList.Add("current_document_name", docName);
                    }
                    if (!string.IsNullOrEmpty(_currentPageNumber))
                    {
                        documentPageNameList.Add("current_page_file_path", pageName);
                    }
                    _docOutputConverter.Setup(documentPageNameList);
                }
                UpdateOutputSample();
            }
        }
        private void UpdateOutputSample()
        {
            // Redraws the sample structure from the working settings for the site in use.
            sampleOutputStructureControl.UpdateUI_UpdateSampleOutputStructure(_tempReleaseSettings, _exporterList, _indexValues, currentSubSiteURL);
        }
        private void UpdateMappingRows(SiteSetting siteSetting)
        {
            // The header column and the value column each get half of the grid width.
            mappingGrid.RowHeaderWidth = mappingGrid.RecordWidth = mappingGrid.Width / 2;
            mappingGrid.Rows.Clear();
            Cursor currCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Lets the wait cursor and the cleared grid repaint before the possibly slow
                // server call.
                Application.DoEvents();
                SortedList<string, Field> list = null;

                SortedList<string, KeyValuePair<string, Field>> list2 = null;
                //Update grid
                if (_spConnector != null && !_isSubSiteChanging)
                {
                    SiteSetting.Definition contentType = siteSetting.ContentType;
                    if (!string.IsNullOrEmpty(contentType.ID))
                    {
                        list = _spConnector.GetContentTypeFields(siteSetting.Images_SharePointFolder, siteSetting.ContentType.ID);
                        list2 = new SortedList<string, KeyValuePair<string, Field>>();
                        siteSetting.DocProperties.Clear();
                        foreach (KeyValuePair<string, Field> pair in list)
                        {
                            list2.Add(pair.Value.DisplayName, pair);
                            siteSetting.DocProperties.Add(pair.Key, new SiteSetting.FieldInfo(pair.Value.Required ? c_RequiredField + pair.Value.DisplayName : pair.Value.DisplayName, string.Empty, pair.Value.Required));
                        }
                    }
                }
                // Without server fields, the rows are built from the stored DocProperties, sorted
                // by display name.
                if (list == null)
                {
                    if (siteSetting.DocProperties != null)
                    {
                        SortedList<string, KeyValuePair<string, SiteSetting.FieldInfo>> sortedFldList = new SortedList<string, KeyValuePair<string, SiteSetting.FieldInfo>>();
                        foreach (KeyValuePair<string, SiteSetting.FieldInfo> scannedPair in siteSetting.DocProperties)
                        {
                            // SortedList.Add throws when two columns share a display name; the
                            // catch below turns that into the invalid-content-type error.
                            sortedFldList.Add(scannedPair.Value.DisplayName, scannedPair);
                        }
                        foreach (KeyValuePair<string, KeyValuePair<string, SiteSetting.FieldInfo>> sFieldPair in sortedFldList)
                        {
                            KeyValuePair<string, SiteSetting.FieldInfo> pair2 = sFieldPair.Value;
                            EditorRow row = new EditorRow();
                            row.Properties.Caption = pair2.Value.IsRequiredField ? c_RequiredField + pair2.Value.DisplayName : pair2.Value.DisplayName;
                            row.Properties.RowEdit = indexFieldCombo;
                            SiteSetting.FieldInfo vals = pair2.Value;
                            if (vals.EclipseValue != null)
                            {
                                // A stored mapping is shown only when it names a current index
                                // field label, so mappings to unknown labels appear blank.
                                if (_indexFields.ContainsKey(pair2.Value.EclipseValue))
                                {
                                    row.Properties.Value = pair2.Value.EclipseValue;
                                }
                            }
                            // The row keeps the column's internal key in Tag, which
                            // SaveCurrentSiteSetting uses as the DocProperties key.
                            row.Tag = pair2.Key;
                            mappingGrid.Rows.Add(row);
                        }
                    }
                }
                else
                {
                    foreach (KeyValuePair<string, KeyValuePair<string, Field>> sPair in list2)
                    {
                        KeyValuePair<string, Field> pair3 = sPair.Value;
                        EditorRow row2 = new EditorRow();
                        row2.Properties.Caption = pair3.Value.Required ? c_RequiredField + pair3.Value.DisplayName : pair3.Value.DisplayName;
                        row2.Properties.RowEdit = indexFieldCombo;
                        row2.Tag = pair3.Key;
                        if (siteSetting.DocProperties != null)
                        {
                            if (siteSetting.DocProperties.ContainsKey(pair3.Key))
                            {
                                SiteSetting.FieldInfo vals2 = siteSetting.DocProperties[pair3.Key];
                                if (vals2.EclipseValue != null)
                                {
                                    if (_indexFields.ContainsKey(siteSetting.DocProperties[pair3.Key].EclipseValue))
                                    {
                                        row2.Properties.Value = siteSetting.DocProperties[pair3.Key].EclipseValue;
                                    }
                                }
                            }
                        }
                        mappingGrid.Rows.Add(row2);
                    }
                }
                // An empty grid stays disabled, which ValidateForm reports as an error.
                mappingGrid.Enabled = mappingGrid.Rows.Count > 0;
            }
            catch
            {
                // Every failure is replaced by one message naming the content type; the original
                // exception text is not kept.
                throw new Exception(string.Format(Resources.Error_InvalidContentType, siteSetting.ContentType.Name));
            }
            finally
            {
                this.Cursor = currCursor;
            }
        }
        /// <summary>
        /// Connects to the site in use and lists its document libraries. On success it stores the
        /// connection values (trimmed, with the password encrypted) into the working copy, so the
        /// change checks compare equal and IsNeedReconnect becomes false. It then rebuilds the
        /// library list and its cache, selects the stored library or the first one, and shows the
        /// stored file name.
        /// </summary>
        private void UpdateSharepointFolderList()
        {
            cboSharePointFolder.Update();
            Application.DoEvents();

            Cursor currCursor = this.Cursor;

            // A failed connect has already shown its message and disabled the dependent controls.
            if (!TryConnectToSharePointServer())
            {
                return;
            }
            _tempReleaseSettings.RootURL = txtSharePointURL.Text.Trim();
            _tempReleaseSettings.SharePointUsername = txtSharePointUsername.Text.Trim();
            _tempReleaseSettings.SharePointDomain = txtSharePointDomain.Text.Trim();
            _tempReleaseSettings.SharePointPassword = Galtarix.VRS.UI.Common.Tools.AesCryptoUtils.EncryptText(txtSharePointPassword.Text);
            _tempReleaseSettings.Encrypted = true;
            IsNeedReconnect = false;
            // The first lookup for a URL creates its site setting, before the cleared folder list
            // stores its empty choice in it.
            if (CurrentSiteSetting == null)
            {
                _tempReleaseSettings.AddSiteSetting(new SiteSetting() { SharePointURL = currentSubSiteURL });
            }
            cboSharePointFolder.Properties.Items.Clear();
            cboSharePointFolder.SelectedIndex = -1;
            if (CurrentSiteSetting.SharepointFolderCache == null)
            {
                CurrentSiteSetting.SharepointFolderCache = new List<string>();
            }
            CurrentSiteSetting.SharepointFolderCache.Clear();

            // The library names (the keys of DocumentLibraries) fill both the combo and the site's
            // cache, and IsCached then makes UpdateSiteSettings show the full list later.
            foreach (KeyValuePair<string, string> pair in _spConnector.DocumentLibraries)
            {
                cboSharePointFolder.Properties.Items.Add(pair.Key);
                CurrentSiteSetting.SharepointFolderCache.Add(pair.Key);
            }
            CurrentSiteSetting.IsCached = true;

            cboSharePointFolder.Enabled = true;
            txtDocFileName.Enabled = true;
            btnAddDocumentFileName.Enabled = true;
            if (!string.IsNullOrEmpty(CurrentSiteSetting.Images_SharePointFolder))
            {
                currCursor = this.Cursor;
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    Application.DoEvents();

                    // A stored name that is a library key is checked through its mapped value; any
                    // other stored text is checked as it is.
                    _spConnector.ValidateFolderTree(_spConnector.DocumentLibraries.ContainsKey(CurrentSiteSetting.Images_SharePointFolder) ?
                        _spConnector.DocumentLibraries[CurrentSiteSetting.Images_SharePointFolder] : CurrentSiteSetting.Images_SharePointFolder, false);

                    cboSharePointFolder.SelectedIndex = cboSharePointFolder.Properties.Items.IndexOf(CurrentSiteSetting.Images_SharePointFolder);
                    // When the stored library is not in the new list, the first library is
                    // selected instead; on a validation error it is shown and the first library is
                    // selected as well.
                    if (cboSharePointFolder.SelectedIndex == -1 && cboSharePointFolder.Properties.Items.Count > 0)
                    {
                        cboSharePointFolder.SelectedIndex = 0;
                    }
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message, MessageBoxIcon.Error);
                    if (cboSharePointFolder.Properties.Items.Count > 0)
                    {
                        cboSharePointFolder.SelectedIndex = 0;
                    }
                }
                finally
                {
                    this.Cursor = currCursor;
                }
            }
            else if (cboSharePointFolder.Properties.Items.Count > 0)
            {
                cboSharePointFolder.SelectedIndex = 0;
            }

            txtDocFileName.Text = CurrentSiteSetting.DocumentFileName;
        }

        /// <summary>
        /// Loads the content types of the selected library into the combo and the site's cache,
        /// then selects one of them. It reconnects first when no connection exists; the return
        /// inside the try still restores the cursor in finally.
        /// </summary>
        private void UpdateContentTypeList(bool showError)
        {
            Cursor currCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                cboContentType.Update();
                Application.DoEvents();
                if (_spConnector == null && !TryConnectToSharePointServer())
                {
                    return;
                }

                try
                {
                    // A library that fails validation disables the library, content type and
                    // mapping controls, so the user must connect again.
                    _spConnector.ValidateFolderTree(_spConnector.DocumentLibraries.ContainsKey(CurrentSiteSetting.Images_SharePointFolder) ?
                        _spConnector.DocumentLibraries[CurrentSiteSetting.Images_SharePointFolder] : CurrentSiteSetting.Images_SharePointFolder, false);
                }
                catch (Exception ex)
                {
                    ShowMessage(ex.Message, MessageBoxIcon.Error);
                    cboContentType.Enabled = false;
                    mappingGrid.Enabled = false;
                    btnContentTypeValidate.Enabled = false;
                    cboSharePointFolder.Enabled = false;
                    return;
                }

                // Types come back as key and value pairs and are re-sorted by value; a repeated
                // value makes SortedList.Add throw into the outer catch.
                SortedList<string, string> contentTypes = _spConnector.GetSiteDocumentContentTypes(CurrentSiteSetting.Images_SharePointFolder);
                SortedList<string, KeyValuePair<string, string>> sortedCTypeList = new SortedList<string, KeyValuePair<string, string>>();
                foreach (KeyValuePair<string, string> pair in contentTypes)
                {
                    sortedCTypeList.Add(pair.Value, pair);
                }
                cboContentType.Properties.Items.Clear();
                cboContentType.SelectedIndex = -1;
                if (CurrentSiteSetting.ContentTypeCache == null)
                {
                    CurrentSiteSetting.ContentTypeCache = new List<SiteSetting.Definition>();
                }
                CurrentSiteSetting.ContentTypeCache.Clear();

                foreach (KeyValuePair<string, KeyValuePair<string, string>> sPair in sortedCTypeList)
                {
                    KeyValuePair<string, string> pair2 = sPair.Value;
                    SiteSetting.Definition contentType = new SiteSetting.Definition(pair2.Key, pair2.Value);
                    cboContentType.Properties.Items.Add(contentType);
                    CurrentSiteSetting.ContentTypeCache.Add(contentType);
                }
                CurrentSiteSetting.IsContentTypeCached = true;

                cboContentType.Enabled = true;
                btnContentTypeValidate.Enabled = true;
                // Selection order: the stored type found by ID, else the first type when none is
                // stored, else the first type after an optional error that the stored type is
                // missing. Changing the selection runs cboContentType_SelectedIndexChanged, which
                // loads the mapping rows.
                int selectedIndex = FindSelectedItemIndex(CurrentSiteSetting.ContentTypeCache, CurrentSiteSetting.ContentType);
                if (selectedIndex >= 0)
                {
                    cboContentType.SelectedIndex = selectedIndex;
                }
                else if (string.IsNullOrEmpty(CurrentSiteSetting.ContentType.Name))
                {
                    if (cboContentType.Properties.Items.Count > 0)
                    {
                        cboContentType.SelectedIndex = 0;
                    }
                }
                else
                {
                    if (showError)
                    {
                        ShowMessage(string.Format(Properties.Resources.Error_InvalidContentType,
                        CurrentSiteSetting.ContentType.Name), System.Windows.Forms.MessageBoxIcon.Error);
                    }
                    if (cboContentType.Properties.Items.Count > 0)
                    {
                        cboContentType.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other failure drops the connection, clears the stored content type and
                // disables the grid.
                ShowMessage(ex.Message, MessageBoxIcon.Warning);
                _spConnector = null;
                CurrentSiteSetting.ContentType = new SiteSetting.Definition(string.Empty, string.Empty);
                mappingGrid.Enabled = false;
            }
            finally
            {
                this.Cursor = currCursor;
            }
        }

        /// <summary>
        /// Check the validity of the input
        /// </summary>
        /// <returns>Returns true if the information entered is valid</returns>
        protected internal bool ValidateForm()
        {
            // Checks run in a fixed order, and the first failure shows its message, focuses the
            // control to fix and returns false. The order is: URL form, pending reconnect, library
            // enabled, content type enabled, grid enabled, library selected, output type selected,
            // file name pattern, then each required column.
            if (!ValidateRootURL())
            {
                ShowMessage(Properties.Resources.Error_InvalidSharePointSite, System.Windows.Forms.MessageBoxIcon.Error);
                txtSharePointURL.Focus();
                return false;
            }
            if (IsNeedReconnect)
            {
                ShowMessage(Properties.Resources.ERROR_SHAREPOINTINFOCHANGED, System.Windows.Forms.MessageBoxIcon.Warning);
                btnFolderValidate.Focus();
                return false;
            }
            if (!cboSharePointFolder.Enabled)
            {
                ShowMessage(Properties.Resources.Error_SharepointLibraryDisabled, System.Windows.Forms.MessageBoxIcon.Error);
                btnFolderValidate.Focus();
                return false;
            }
            if (!cboContentType.Enabled)
            {
                ShowMessage(Properties.Resources.Error_SharepointContentTypeDisabled, MessageBoxIcon.Error);
                btnContentTypeValidate.Focus();
                return false;
            }
            if (!mappingGrid.Enabled)
            {
                ShowMessage(Properties.Resources.Error_MappingGridDisabled, MessageBoxIcon.Error);
                btnContentTypeValidate.Focus();
                return false;
            }
            if (cboSharePointFolder.SelectedIndex == -1)
            {
                ShowMessage(Properties.Resources.Error_InvalidSharePointFolder, System.Windows.Forms.MessageBoxIcon.Warning);
                cboSharePointFolder.Focus();
                return false;
            }
            if (cboImageFileType.SelectedIndex == -1)
            {
                ShowMessage(Properties.Resources.Error_NoOutputFileType, System.Windows.Forms.MessageBoxIcon.Warning);
                cboImageFileType.Focus();
                return false;
            }
            if (string.IsNullOrEmpty(txtDocFileName.Text) || !DefaultName.IsValid(txtDocFileName.Text))
            {
                ShowMessage(Properties.Resources.Error_InvalidOutputFileName, System.Windows.Forms.MessageBoxIcon.Warning);
                txtDocFileName.Focus();
                return false;
            }
            foreach (EditorRow row in mappingGrid.Rows)
            {
                // A required row fails when its value is null, not a string, or empty; the message
                // shows the caption without the prefix.
                if (row.Properties.Caption.StartsWith(c_RequiredField) && string.IsNullOrEmpty(row.Properties.Value as string))
                {
                    ShowMessage(string.Format(Properties.Resources.Error_RequiredColumn, row.Properties.Caption.Substring(c_RequiredField.Length)), MessageBoxIcon.Warning);
                    mappingGrid.Focus();
                    return false;
                }
            }
            return true;
        }

        #region Private methods

        private bool IsSharePointUrlChanged()
        {
            return string.Compare(txtSharePointURL.Text.Trim(), _tempReleaseSettings.RootURL, true) != 0;
        }

        private bool IsSharePointUserNameChanged()
        {
            return string.Compare(txtSharePointUsername.Text.Trim(), _tempReleaseSettings.SharePointUsername, true) != 0;
        }

        private bool IsSharePointPasswordChanged()
        {
            // The stored password is decrypted on each comparison when it is marked as encrypted.
            return string.Compare(txtSharePointPassword.Text, _tempReleaseSettings.Encrypted ? Galtarix.VRS.UI.Common.Tools.AesCryptoUtils.DecryptText(_tempReleaseSettings.SharePointPassword) : _tempReleaseSettings.SharePointPassword) != 0;
        }

        private bool IsSharePointDomainChanged()
        {
            return string.Compare(txtSharePointDomain.Text.Trim(), _tempReleaseSettings.SharePointDomain, true) != 0;
        }

        /// <summary>
        /// Connects to the site in use with the credentials exactly as typed, not trimmed.
        /// Unauthorized, site-not-found and service-unavailable errors show their own text, other
        /// errors show a generic message; every failure is logged, clears the connection and
        /// disables the dependent controls.
        /// </summary>
        private bool TryConnectToSharePointServer()
        {
            Cursor currCursor = this.Cursor;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                _spConnector = ConnectorFactory.CreateConnector(currentSubSiteURL, txtSharePointUsername.Text, txtSharePointPassword.Text, txtSharePointDomain.Text, true);
                _bLastConnectSuccess = true;
                return true;
            }
            catch (Exception ex)
            {
                if (ex is SPUnauthorizeException || ex is SPSiteNotFoundException || ex is SPServiceUnavailableException)
                {
                    ShowMessage(ex.Message, MessageBoxIcon.Error);
                }
                else
                {
                    ShowMessage(Resources.ERROR_CannotConnect, MessageBoxIcon.Error);
                }

                LogManager.GetInstance().Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                // something went wrong
                _spConnector = null;
                cboSharePointFolder.Enabled = false;
                txtDocFileName.Enabled = false;
                btnAddDocumentFileName.Enabled = false;
                cboContentType.Enabled = false;
                btnContentTypeValidate.Enabled = false;
                mappingGrid.Enabled = false;
                _bLastConnectSuccess = false;
                return false;
            }
            finally
            {
                this.Cursor = currCursor;
            }
        }

        /// <summary>
        /// Removes every subsite, its settings and the subsite cache, and locks the dependent
        /// controls.
        /// </summary>
        private void ClearSubSite()
        {
            _tempReleaseSettings.SiteSettings.Clear();
            cboSubsite.Properties.Items.Clear();
            cboSubsite.Text = string.Empty;
            listSubSitesUsed.Clear();
            catchedListSubSites.Clear();
            IsNeedReconnect = true;
        }

        private void DeleteCurrentSubsite()
        {
            SiteSetting siteSetting = CurrentSiteSetting;
            if (siteSetting != null)
            {
                _tempReleaseSettings.RemoveSiteSetting(siteSetting);
                // The removal relies on SiteDataBackend.Equals, because a new instance carrying
                // only the title and URL is passed.
                listSubSitesUsed.Remove(new SiteDataBackend() { Title = siteSetting.SharePointTitle, URL = siteSetting.SharePointURL });
                cboSubsite.Properties.Items.Clear();
                cboSubsite.Properties.Items.AddRange(listSubSitesUsed);
                cboSubsite.SelectedIndex = 0;
                // After a deletion the first remaining subsite is selected; when none remain, a
                // reconnect is required.
                IsNeedReconnect = cboSubsite.Properties.Items.Count == 0;
            }
        }

        /// <summary>
        /// Opens the subsite picker on the root part of the URL and adds the chosen subsite if it
        /// is new. The URL is cut at the first placeholder match when that match does not start at
        /// position 0; for example, a match at position 25 keeps the first 25 characters.
        /// </summary>
        private void CreateNewSubSite()
        {
            String rootURL = txtSharePointURL.Text.Trim();

            Match m = ElementsMask.Match(rootURL);
            if (m.Index > 0)
            {
                rootURL = rootURL.Substring(0, m.Index);
            }

            SetSubSiteForm subSiteURLForm = new SetSubSiteForm()
            {
                RootURL = rootURL,
                UserName = txtSharePointUsername.Text.Trim(),
                Password = txtSharePointPassword.Text.Trim(),
                Domain = txtSharePointDomain.Text.Trim(),
                CatchedListSubSites = catchedListSubSites,
                ListSubSitesUsed = listSubSitesUsed
            };
            // A subsite already in use is ignored, and Contains uses SiteDataBackend.Equals. The
            // first subsite added becomes the default, is selected and has its libraries loaded at
            // once.
            if (subSiteURLForm.ShowDialog() == DialogResult.OK && subSiteURLForm.SelectedSubSite != null && !listSubSitesUsed.Contains(subSiteURLForm.SelectedSubSite))
            {
                listSubSitesUsed.Add(subSiteURLForm.SelectedSubSite);
                SiteSetting sS = new SiteSetting()
                {
                    SharePointURL = subSiteURLForm.SelectedSubSite.URL,
                    SubURL = subSiteURLForm.SelectedSubSite.SubURL,
                    SharePointTitle = subSiteURLForm.SelectedSubSite.Title,
                    IsDefault = _tempReleaseSettings.SiteSettings.Count == 0
                };
                _tempReleaseSettings.SiteSettings.Add(sS);
                cboSubsite.Properties.Items.Add(subSiteURLForm.SelectedSubSite);
                cboSubsite.SelectedItem = subSiteURLForm.SelectedSubSite;
                UpdateSharepointFolderList();
            }
            // The dialog's cache is kept whether or not a subsite was chosen.
            catchedListSubSites = subSiteURLForm.CatchedListSubSites;
        }

        /// <summary>
        /// Drops one trailing slash, requires every placeholder match (lower-cased) to be a known
        /// required field description, removes each match, and then requires the rest to be a
        /// well-formed absolute URI. An empty URL, or any unknown placeholder, fails.
        /// </summary>
        private bool ValidateRootURL()
        {
            String rootURL = txtSharePointURL.Text.Trim();
            if (rootURL.EndsWith("/"))
            {
                rootURL = rootURL.Substring(0, rootURL.Length - 1);
            }
            MatchCollection matches = ElementsMask.Matches(rootURL);
            foreach (Match m in matches)
            {
                if (!_indexValueDescription.Contains(m.ToString().ToLower()))
                {
                    return false;
                }
                rootURL = Regex.Replace(rootURL, m.ToString(), string.Empty);
            }

            return Uri.IsWellFormedUriString(rootURL, UriKind.Absolute);
        }

        private bool IsUseMultiSite()
        {
            if (string.IsNullOrEmpty(txtSharePointURL.Text))
                return false;

            String rootURL = txtSharePointURL.Text.Trim();
            if (rootURL.EndsWith("/"))
            {
                rootURL = rootURL.Substring(0, rootURL.Length - 1);
            }
            MatchCollection matches = ElementsMask.Matches(rootURL);
            // Multi-site needs at least one placeholder in the URL, a URL that validates, and at
            // least one index field.
            return matches.Count == 0 ? false : ValidateRootURL() && IsHaveIndexValue();

        }

        private void UpdateIndexValueDescription()
        {
            // Numbering follows the caller's order of the index fields and starts at 1.
            for (int index = 0; index < _indexFields.Count; index++)
            {
                // The loop bound is the count of _indexFields, which equals the length of
                // _indexFieldOrder because a duplicate label would already have thrown. Only
                // required fields are added, and entries are appended to the existing list.
                if (_indexFieldOrder[index].Required)
                {
                    _indexValueDescription.Add(DefaultName.IndexValue.DescriptionOf(index + 1).ToLower());
                }
            }
        }

        private bool IsHaveIndexValue()
        {
            return _indexFields.Count > 0;
        }

        /// <summary>
        /// Rebuilds the current site's DocProperties from the enabled grid rows: the key comes from
        /// the row's Tag, the display name has the required prefix removed, the value becomes an
        /// empty string when unset, and the required flag is set by that prefix. It returns the
        /// same SiteSetting instance, which must exist.
        /// </summary>
        public SiteSetting SaveCurrentSiteSetting()
        {
            SiteSetting siteSetting = CurrentSiteSetting;
            siteSetting.DocProperties.Clear();
            foreach (EditorRow row in mappingGrid.Rows)
            {
                if (row.Enabled)
                {
                    siteSetting.DocProperties.Add(row.Tag.ToString(), new SiteSetting.FieldInfo(row.Properties.Caption.StartsWith(c_RequiredField) ? row.Properties.Caption.Substring(c_RequiredField.Length) : row.Properties.Caption, row.Properties.Value != null ? row.Properties.Value.ToString() : string.Empty, row.Properties.Caption.StartsWith(c_RequiredField)));
                }
            }
            return siteSetting;
        }
        #endregion

        #region Utilies methods

        /// <summary>
        /// Returns the position of the first entry whose ID equals the selected one ignoring case,
        /// or -1 for a null list or no match.
        /// </summary>
        private static int FindSelectedItemIndex(List<SiteSetting.Definition> contentTypeList, SiteSetting.Definition selectedItem)
        {
            if (contentTypeList == null)
            {
                return -1;
            }
            for (int index = 0; index < contentTypeList.Count; index++)
            {
                if (string.Compare(contentTypeList[index].ID, selectedItem.ID, true) == 0)
                {
                    return index;
                }
            }
            return -1;
        }
        #endregion
        internal void RemoveAllCachedItems()
        {
            // Both popup menus use the same manager, so this removes the items of both.
            popupMenu.Manager.Items.Clear();
        }
        private BarButtonItem CreateDefaultNameBarButtonItem(DefaultName name)
        {
            BarButtonItem item = new BarButtonItem();
            item.Caption = name.Description;
            item.Tag = name.Tag;
            item.ItemClick += new ItemClickEventHandler(DefaultNameBarButtonItem_ItemClick);
            return item;
        }
        void IndexFieldButtonItem_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e == null)
            {
                return;
            }
            string tag = e.Item.Tag as string;
            if (string.IsNullOrEmpty(tag))
            {
                txtSharePointURL.Text = string.Empty;
                txtSharePointURL.Focus();
                return;
            }
            if (txtSharePointURL.Text.EndsWith("/"))
            {
                txtSharePointURL.Text += tag;
            }
            else
            {
                txtSharePointURL.Text += "/" + tag;
            }
            txtSharePointURL.Focus();
            txtSharePointURL.SelectionStart = txtSharePointURL.Text.Length;
            txtSharePointURL.SelectionLength = 0;
            txtSharePointURL.ScrollToCaret();
        }

        public DialogResult ShowMessage(string msg, MessageBoxIcon icon, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton)
        {
            // Every message uses the resource caption and this form as owner.
            String strCaption = Properties.Resources.MessageCaption;
            return XtraMessageBox.Show(this, msg, strCaption, buttons, icon, defaultButton);
        }

        public void ShowMessage(string msg, MessageBoxIcon icon)
        {
            ShowMessage(msg, icon, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Lets Tab leave the grid at its edges: Shift+Tab on the first visible row moves back
        /// within the containing group, and Tab on the last visible row moves forward through the
        /// group's parent. The casts expect the grid to sit in a GroupControl; on other rows, Tab
        /// keeps the grid's own navigation.
        /// </summary>
        private void mappingGrid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Tab)
            {
                return;
            }
            if (e.Shift)
            {
                if (mappingGrid.FocusedRow == mappingGrid.GetFirstVisible())
                {
                    mappingGrid.CloseEditor();
                    ((sender as VGridControl).Parent as GroupControl).SelectNextControl(mappingGrid, false, true, true, true);
                    e.Handled = true;
                }
            }
            else if (mappingGrid.FocusedRow == mappingGrid.GetLastVisible())
            {
                mappingGrid.CloseEditor();
                ((sender as VGridControl).Parent as GroupControl).Parent.SelectNextControl(mappingGrid, true, true, true, true);
                e.Handled = true;
            }
        }
    }
}
