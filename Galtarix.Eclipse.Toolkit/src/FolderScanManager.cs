/*
 * Binds a set of UI setting controllers to a FolderScan object, so a user can edit which folder
 * and files are scanned and how, then validate and commit the result. Assigning FolderScan loads
 * either the object itself (AutoCommit on) or a clone of it into a local working copy, and fills
 * every controller from that copy. Each controller's change handler then writes its value back
 * into the same local copy. CheckSetFolder and CheckSetFile validate folder and file entries; on
 * failure they show a message box and move focus to the field at fault. CommitChanges runs those
 * checks and, when the copy is a clone, copies it onto the shared object.
 */
namespace Galtarix.Eclipse.Toolkit
{
    #region Using directives

    using System;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    using Galtarix.Eclipse.Toolkit.Controllers;
    using Galtarix.Eclipse.Toolkit.Pages;

    #endregion

    // Implements a control group manager for maintaining and interacting with folder scan settings.
    public class FolderScanManager : ControllerGroupManager
    {
        // Events.
        public event EventHandler<ErrorArgs> Error;

        // Settings.
        public ToggleSetting Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }
        public StringSetting FolderPath
        {
            get { return m_FolderPath; }
        }
        public ButtonController BrowseFolders
        {
            get { return m_BrowseFolders; }
        }
        public ButtonController Reset
        {
            get { return m_Reset; }
        }
        public StringSetting FileName
        {
            get { return m_FileName; }
        }
        public ButtonController BrowseFiles
        {
            get { return m_BrowseFiles; }
        }
        public FlagsSetting<ImageFileTypes> FileTypes
        {
            get { return m_FileTypes; }
        }
        public Setting<Regex> FilePassThroughRegex
        {
            get { return m_FilePassThroughRegex; }
        }
        public DiscreteSetting<FileOrdering> Ordering
        {
            get { return m_Ordering; }
        }
        public ToggleSetting NewSheetPerFile
        {
            get { return m_NewSheetPerFile; }
        }
        public ToggleSetting DeleteFiles
        {
            get { return m_DeleteFiles; }
        }
        public ToggleSetting WaitForFiles
        {
            get { return m_WaitForFiles; }
        }
        public ToggleSetting StopOnError
        {
            get { return m_StopOnError; }
        }
        public ButtonController Commit
        {
            get { return m_Commit; }
        }

        /// <summary>
        /// The setter reloads every controller from the new object, so AutoCommit must already hold
        /// its final value before this is assigned.
        /// </summary>
        public FolderScan FolderScan
        {
            get { return m_FolderScan; }
            set
            {
                m_FolderScan = value;
                LoadFolderScan();
            }
        }
        public Control ParentControl
        {
            get { return m_ParentControl; }
            set { m_ParentControl = value; }
        }
        /// <summary>
        /// The getter reads only FileName, but the setter enables or disables FileName and
        /// BrowseFiles together. When it is false, CheckSetFile accepts anything and CommitChanges
        /// skips the file check.
        /// </summary>
        public bool FileNameEnabled
        {
            get { return m_FileName.Enabled; }
            set
            {
                DoInAction(delegate
                {
                    FileName.Enabled = value;
                    BrowseFiles.Enabled = value;
                });
            }
        }
        /// <summary>
        /// When true, LoadFolderScan edits the shared FolderScan directly instead of a clone, and
        /// CommitChanges has nothing left to copy.
        /// </summary>
        public bool AutoCommit
        {
            get { return m_AutoCommit; }
            set { m_AutoCommit = value; }
        }

        /// <summary>
        /// The field initializers have already created every controller, so the properties used
        /// here return live objects. Each controller is paired with the handler that pushes its
        /// changes into the local folder scan.
        /// </summary>
        public FolderScanManager()
        {
            AddController(Active, ActiveAction);
            AddController(FolderPath, FolderPathAction);
            AddController(BrowseFolders, BrowseFoldersAction);
            AddController(Reset, ResetAction);
            AddController(FileName, FileNameAction);
            AddController(BrowseFiles, BrowseFilesAction);
            AddController(FileTypes, ImageFileTypesAction);
            AddController(FilePassThroughRegex, FilePassThroughRegexAction);
            AddController(Ordering, OrderingAction);
            AddController(NewSheetPerFile, NewSheetPerFileAction);
            AddController(DeleteFiles, DeleteImagesAction);
            AddController(WaitForFiles, WaitForFilesAction);
            AddController(StopOnError, StopOnErrorAction);
            AddController(Commit, CommitAction);

            Active.Description = Resources.ActiveTooltip;
            FolderPath.Description = Resources.FolderPath;
            BrowseFolders.Description = Resources.BrowseFolders;
            Reset.Description = Resources.Reset;
            FileName.Description = Resources.FileName;
            BrowseFiles.Description = Resources.BrowseFiles;
            FileTypes.Description = Resources.FileTypes;
            FilePassThroughRegex.Description = Resources.FilePassThroughRegex;
            Ordering.Description = Resources.Ordering;
            NewSheetPerFile.Description = Resources.NewSheetPerFile;
            DeleteFiles.Description = Resources.DeleteFiles;
            WaitForFiles.Description = Resources.WaitForFiles;
            StopOnError.Description = Resources.StopOnError;
            Commit.Description = Resources.Commit;

            // Used as the owner of the folder and file browser dialogs.
            m_ParentControl = ToolkitManager.CurrentControl;
        }

        /// <summary>
        /// Copies the toggle into the local scan only when the value actually changed, not on other
        /// kinds of change notification.
        /// </summary>
        public void ActiveAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                m_LocalFolderScan.Active = Active.Value;
            }
        }
        /// <summary>
        /// The flag passed to CheckSetFolder is true only for an external change, and only then is
        /// the folder checked and reloaded. Otherwise it returns true at once, and FileName is
        /// simply refreshed from the local scan's current file name.
        /// </summary>
        private void FolderPathAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                if (CheckSetFolder(e.Changes.IsExternal(ChangeFlags.Value)))
                {
                    FileName.Value = m_LocalFolderScan.FileName;
                }
            }
        }
        /// <summary>
        /// A change that is not external is accepted without checks and is not stored in the local
        /// scan.
        /// </summary>
        private void FileNameAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                CheckSetFile(e.Changes.IsExternal(ChangeFlags.Value));
            }
        }
        private void BrowseFoldersAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                // Seeds the dialog with the trimmed text the user typed, so it opens at that
                // location.
                m_LocalFolderScan.SelectedFolderPath = FolderPath.Value.Trim();
                DialogResult dialogResult = m_LocalFolderScan.ShowFolderBrowserDialog(ParentControl);
                if (dialogResult == DialogResult.OK)
                {
                    FolderPath.Value = m_LocalFolderScan.SelectedFolderPath;
                    // Validated with check set to true, so a bad selection raises the same error
                    // boxes as typed input and leaves FileName unchanged.
                    if (CheckSetFolder(true))
                    {
                        FileName.Value = m_LocalFolderScan.FileName;
                    }
                }
            }
        }
        private void ResetAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                // After the reset the local scan chooses its own file, and FileName is refreshed
                // to show it.
                m_LocalFolderScan.Reset();
                FileName.Value = m_LocalFolderScan.FileName;
            }
        }
        private void BrowseFilesAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                string folderPath = m_LocalFolderScan.FolderPath;
                m_LocalFolderScan.SelectedFolderPath = folderPath;
                string selectedFile = FileName.Value.Trim();
                // An empty file name gives an empty selection instead of the bare folder path. For
                // example, folder "C:\in" with name "a.tif" seeds "C:\in\a.tif".
                m_LocalFolderScan.SelectedFilePath = ((selectedFile == String.Empty) ? "" : Path.Combine(folderPath, selectedFile));
                // The dialog gets the current type flags, and on OK may hand back a different set,
                // which is written back to FileTypes.
                m_LocalFolderScan.SelectedFileTypes = FileTypes.Value;
                DialogResult dialogResult = m_LocalFolderScan.ShowFileBrowserDialog(ParentControl);
                if (dialogResult == DialogResult.OK)
                {
                    string newFilePath = m_LocalFolderScan.SelectedFilePath;
                    FileTypes.Value = m_LocalFolderScan.SelectedFileTypes;
                    // The folder is set and checked before the file name, because CheckSetFile's
                    // existence check only runs when FolderPathValid confirms that this folder is
                    // the local scan's current folder.
                    FolderPath.Value = Path.GetDirectoryName(newFilePath);
                    CheckSetFolder(true);
                    FileName.Value = Path.GetFileName(newFilePath);
                    CheckSetFile(true);
                }
            }
        }
        private void ImageFileTypesAction(object sender, ChangedEventArgs e)
        {
            // The inequality test makes an assignment that matches the local scan a no-op, so
            // FileName is not overwritten by the scan's chosen file.
            if (e.Changes.ValueChanged && m_LocalFolderScan.ImageFileTypes != FileTypes.Value)
            {
                m_LocalFolderScan.ImageFileTypes = FileTypes.Value;
                FileName.Value = m_LocalFolderScan.FileName;
            }
        }
        private void FilePassThroughRegexAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                m_LocalFolderScan.FilePassThroughRegex = FilePassThroughRegex.Value;
            }
        }
        private void OrderingAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                // A new ordering can change which file the scan picks first, so FileName is
                // refreshed to match.
                m_LocalFolderScan.FileOrdering = Ordering.Value;
                FileName.Value = m_LocalFolderScan.FileName;
            }
        }
        private void NewSheetPerFileAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                m_LocalFolderScan.NewSheetPerFile = NewSheetPerFile.Value;
            }
        }
        private void DeleteImagesAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                m_LocalFolderScan.DeleteFiles = DeleteFiles.Value;
            }
        }
        private void WaitForFilesAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                m_LocalFolderScan.WaitForFiles = WaitForFiles.Value;
            }
        }
        private void StopOnErrorAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.ValueChanged)
            {
                m_LocalFolderScan.StopOnError = StopOnError.Value;
            }
        }
        private void CommitAction(object sender, ChangedEventArgs e)
        {
            if (e.Changes.Pushed)
            {
                CommitChanges();
            }
        }
        /// <summary>
        /// After the base handling, Reset stays disabled while the local scan already reports
        /// itself as reset.
        /// </summary>
        protected override void CommonMemberAction(Object sender, ChangedEventArgs e)
        {
            base.CommonMemberAction(sender, e);
            Reset.Enabled = !m_LocalFolderScan.IsReset;
        }

        // Validates the local settings and, when AutoCommit is turned off, copies them to the folder scan object.
        // On a validation failure an error message is shown and nothing is committed.
        private void CommitChanges()
        {
            // Cleared first, so any early return below leaves the commit marked as failed.
            m_Committed = false;
            // An empty flag set means no file type is selected. The user is warned and focus moves
            // to the type selector.
            if ((int)FileTypes.Value == 0)
            {
                ToolkitMessageBox.Show(
                    Resources.FolderScan_CommitChangesWarning,
                    Resources.FolderScan_CommitChangesWarningCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                FileTypes.Focus();
                return;
            }
            if (!CheckSetFolder(true))
            {
                return;
            }
            // The file is checked only when the file name field is enabled, and with the external
            // flag forced to true so a real check is done.
            if (FileName.Enabled && !CheckSetFile(true))
            {
                return;
            }
            // With AutoCommit on, the local scan is the shared object itself, so there is nothing
            // to copy.
            if (!AutoCommit)
            {
                m_LocalFolderScan.CopyTo(FolderScan);
            }
            m_Committed = true;
        }

        // Loads local folder scan state.
        private void LoadFolderScan()
        {
            // Held while the object is read or cloned, and while the controllers are filled from
            // it.
            lock (FolderScan.Lock)
            {
                m_LocalFolderScan = (AutoCommit ? FolderScan : FolderScan.Clone());
                try
                {
                    // Any exception from Refresh is discarded, so the controllers are still filled
                    // from whatever state the scan object holds.
                    m_LocalFolderScan.Refresh();
                }
                catch (System.Exception)
                {
                }
                // All controller values are assigned inside a single Transaction call rather than
                // one at a time.
                Transaction(delegate
                {
                    Active.Value = m_LocalFolderScan.Active;
                    FolderPath.Value = m_LocalFolderScan.FolderPath;
                    FileName.Value = m_LocalFolderScan.FileName;
                    FileTypes.Value = m_LocalFolderScan.ImageFileTypes;
                    FilePassThroughRegex.Value = m_LocalFolderScan.FilePassThroughRegex;
                    Ordering.Value = m_LocalFolderScan.FileOrdering;
                    NewSheetPerFile.Value = m_LocalFolderScan.NewSheetPerFile;
                    DeleteFiles.Value = m_LocalFolderScan.DeleteFiles;
                    WaitForFiles.Value = m_LocalFolderScan.WaitForFiles;
                    StopOnError.Value = m_LocalFolderScan.StopOnError;
                });
            }
        }
        // Gets the first file in the folderscan object's Image File Info List.
        private string GetFirstFile()
        {
            // Returns the name of the first entry in the local scan's file list, or an empty
            // string when the list is empty.
            if (m_LocalFolderScan.FileInfoList.Count > 0)
            {
                return m_LocalFolderScan.FileInfoList[0].Name;
            }
            return "";
        }

        // Sets the folder and reports an error on failure.
        // Check = true validates the folder and pops up error messages in the UI.
        private bool CheckSetFolder(bool check)
        {
            // A null value is treated as empty, so the empty-path error below covers it as well.
            string pathname = ((FolderPath.Value != null) ? FolderPath.Value.Trim() : "");
            // With check false the method returns true at once and leaves the local scan's folder
            // untouched.
            if (check) // Perform a thorough check.
            {
                if (String.IsNullOrEmpty(pathname))
                {
                    ToolkitMessageBox.Show(
                      Resources.SpecifyFolderpathError,
                      Resources.NoFolderSpecifiedCaption,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Error);
                    FolderPath.Focus();
                    return false;
                }
                try
                {
                    // Changes a clone and assigns it back only after Refresh succeeds, so a
                    // failing path never replaces the local scan's current folder.
                    FolderContents folderContents = m_LocalFolderScan.Folder.Clone();
                    folderContents.Pathname = pathname;
                    folderContents.Refresh();
                    m_LocalFolderScan.Folder = folderContents;
                }
                catch (PathTooLongException x)
                {
                    ToolkitMessageBox.Show(
                        x.Message,
                        Resources.FolderScan_FolderPathTooLongCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    FolderPath.Focus();
                    return false;
                }
                catch (UnauthorizedAccessException x)
                {
                    ToolkitMessageBox.Show(
                        x.Message,
                        Resources.FolderScan_FolderAccessDeniedCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    FolderPath.Focus();
                    return false;
                }
                catch (DirectoryNotFoundException)
                {
                    // With a subscriber, the status is passed on through ReportError and the Error
                    // event; with none, a message box naming the path is shown instead.
                    if (Error != null)
                    {
                        ReportError(-134);
                    }
                    else
                    {
                        ToolkitMessageBox.Show(
                            String.Format(Resources.FolderScan_FolderNotFoundError, pathname),
                            Resources.FolderScan_FolderNotFoundCaption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    }
                    FolderPath.Focus();
                    return false;
                }
                catch (IOException x)
                {
                    ToolkitMessageBox.Show(
                        x.Message,
                        Resources.FolderScan_FolderNameInvalidCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    FolderPath.Focus();
                    return false;
                }
                catch (ArgumentException x)
                {
                    ToolkitMessageBox.Show(
                        x.Message,
                        Resources.FolderScan_FolderNameInvalidCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    FolderPath.Focus();
                    return false;
                }
                catch (Exception x)
                {
                    ToolkitMessageBox.Show(
                        x.Message,
                        Resources.FolderScan_FolderNameInvalidCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    FolderPath.Focus();
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// True only when the trimmed text equals the local scan's folder and that directory exists
        /// on disk. For example, text " C:\in " against a local folder "C:\in" that exists gives
        /// true.
        /// </summary>
        private bool FolderPathValid()
        {
            return FolderPath.Value.Trim() == m_LocalFolderScan.FolderPath
                && Directory.Exists(m_LocalFolderScan.FolderPath);
        }
        private bool CheckSetFile(bool external)
        {
            if (!FileName.Enabled)
            {
                return true;
            }
            if (!external)
            {
                return true;
            }
            // An empty name skips every check below and is stored on the local scan as an empty
            // string.
            string fileName = ((FileName.Value != null) ? FileName.Value.Trim() : "");
            if (!String.IsNullOrEmpty(fileName))
            {
                // Only a bare name is accepted: "sub\a.tif" or "C:a.tif" is rejected, because the
                // folder has to come from FolderPath.
                if (fileName.IndexOfAny(new[] { '\\', '/', ':' }) >= 0)
                {
                    ToolkitMessageBox.Show(
                        String.Format(Resources.FolderScan_FileNameRequiredError, fileName),
                        Resources.FolderScan_FileNameRequiredCaption,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    FileName.Focus();
                    return false;
                }
                // When the folder is not yet the accepted one, the existence check is skipped and
                // only the extension is checked.
                if (FolderPathValid())
                {
                    string filepath = Path.Combine(m_LocalFolderScan.FolderPath, fileName);
                    if (!File.Exists(filepath))
                    {
                        ToolkitMessageBox.Show(
                            String.Format(Resources.FolderScan_FileNotFoundError, fileName, m_LocalFolderScan.FolderPath),
                            Resources.FolderScan_FileNotFoundCaption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        FileName.Focus();
                        return false;
                    }
                }
                if (!CheckExtension(fileName))
                {
                    FileName.Focus();
                    return false;
                }
            }
            // Reached only after the name passes every check, or when it is empty.
            m_LocalFolderScan.FileName = fileName;
            return true;
        }
        // Called from CheckSetFile()
        private bool CheckExtension(string filePath)
        {
            // The extension is lowered and its dot removed before the lookup: "scan.TIF" gives
            // ".TIF", then "tif". A name with no extension gives "", which must be a key of the
            // map to pass.
            string extension = Path.GetExtension(filePath);
            if (extension == null)
            {
                extension = "";
            }
            if (extension.Length > 0)
            {
                extension = extension.Remove(0, 1).ToLower();
            }
            if (!FolderScan.ImageFileTypeForExtension.ContainsKey(extension))
            {
                ToolkitMessageBox.Show(
                    String.Format(Resources.FolderScan_UnsupportedFileTypeError, FileName.Value),
                    Resources.FolderScan_UnsupportedFileTypeCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            ImageFileTypes ft = FolderScan.ImageFileTypeForExtension[extension];
            // The extension is known, but its type is not among the selected flags, so the user is
            // asked whether to add it.
            if ((FileTypes.Value & ft) == 0)
            {
                DialogResult d = ToolkitMessageBox.Show(
                    String.Format(Resources.FolderScan_ImageTypeError, ft.ToString()),
                    Resources.FolderScan_ImageTypeCaption,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                if (d == DialogResult.Yes)
                {
                    // The name is saved before the flags change, because ImageFileTypesAction,
                    // when triggered, replaces FileName with the scan's chosen file. Restoring it
                    // afterwards keeps the user's entry.
                    string fileName = FileName.Value;
                    FileTypes.Value |= ft;
                    m_LocalFolderScan.ImageFileTypes = FileTypes.Value;
                    FileName.Value = fileName;
                    m_LocalFolderScan.FileName = fileName;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Turns the status into text through ToolkitManager, then raises Error if it has a
        /// subscriber, or shows a message box if not.
        /// </summary>
        private void ReportError(int nStatus)
        {
            string errorText = ToolkitManager.StatusToErrorText(nStatus);
            if (Error != null)
            {
                Error.Invoke(this, new ErrorArgs(nStatus, errorText));
            }
            else
            {
                ToolkitMessageBox.Show(
                    errorText,
                    Resources.FolderScan_ErrorCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        private FolderScan m_FolderScan;
        /// <summary>
        /// The working copy that every handler edits: the same object as m_FolderScan when
        /// AutoCommit is on, otherwise a clone that CommitChanges copies back.
        /// </summary>
        private FolderScan m_LocalFolderScan;
        private Control m_ParentControl;

        private ToggleSetting m_Active = new ToggleSetting(true);
        private StringSetting m_FolderPath = new StringSetting(String.Empty);
        private ButtonController m_BrowseFolders = new ButtonController();
        private ButtonController m_Reset = new ButtonController();
        private StringSetting m_FileName = new StringSetting(String.Empty);
        private ButtonController m_BrowseFiles = new ButtonController();
        /// <summary>
        /// By default TIF, PDF, JPG and BMP are selected, so the first commit passes the
        /// empty-flags check.
        /// </summary>
        private FlagsSetting<ImageFileTypes> m_FileTypes = new FlagsSetting<ImageFileTypes>(ImageFileTypes.TIF | ImageFileTypes.PDF | ImageFileTypes.JPG | ImageFileTypes.BMP);
        private Setting<Regex> m_FilePassThroughRegex = new Setting<Regex>(new Regex("^$"));
        private DiscreteSetting<FileOrdering> m_Ordering = new EnumSetting<FileOrdering>(FileOrdering.Alphabetical);
        private ToggleSetting m_NewSheetPerFile = new ToggleSetting(false);
        private ToggleSetting m_DeleteFiles = new ToggleSetting(false);
        private ToggleSetting m_WaitForFiles = new ToggleSetting(false);
        private ToggleSetting m_StopOnError = new ToggleSetting(false);
        private ButtonController m_Commit = new ButtonController();

        /// <summary>
        /// Defaults to true, so edits go straight to the assigned FolderScan unless this is turned
        /// off before FolderScan is set.
        /// </summary>
        private bool m_AutoCommit = true;

        /// <summary>
        /// Protected so derived classes can see whether the last CommitChanges call completed every
        /// check.
        /// </summary>
        protected bool m_Committed = true;
    }

    // FolderChangedArgs holds the information about the cause of a FolderChanged event.
    public class FolderChangedArgs : EventArgs
    {
        /// <summary>
        /// Stores only the cause; DeletedFileName stays null unless the code raising the event sets
        /// it.
        /// </summary>
        public FolderChangedArgs(FolderChange folderChange)
        {
            FolderChange = folderChange;
        }

        public FolderChange FolderChange;
        /// <summary>
        /// Set separately from the constructor, and only relevant to changes that involve a deleted
        /// file.
        /// </summary>
        public string DeletedFileName;
    }
}
