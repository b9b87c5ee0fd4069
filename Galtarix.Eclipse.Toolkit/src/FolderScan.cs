/*
 * Tracks a folder of image files as a scan source. It keeps a filtered, sorted file list through a
 * FolderContents, remembers a position in that list, and imports one file at a time into
 * single-page images that callers take page by page. A caller runs Start, then loops on More,
 * GetCurrentImage and Advance, and CheckFileDone moves on once every page of the current file has
 * been taken, optionally deleting the file. The position survives refreshes through a bookmark
 * (the file last reached and whether it was finished), which FindBookmarkInfo re-locates after
 * each refresh and Serialize and Deserialize persist. All state is guarded by one static lock, and
 * setting changes reset and refresh unless a Transaction defers the refresh to its end.
 */
namespace Galtarix.Eclipse.Toolkit
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Windows.Forms;

    using Galtarix.Eclipse.Toolkit.ImageSources;
    using Galtarix.Eclipse.Toolkit.Pages;
    using Galtarix.Eclipse.Toolkit.Storage;
    using ZalnoNo;

    public class FolderScan : ISerialize
    {
        #region Fields

                /// <summary>
                /// Static, so every FolderScan instance locks the same object; GetCurrentImage
                /// releases it for a while when it waits on a file.
                /// </summary>
                private static object  m_Lock  =  new object() ;


        private class ImportThreadResult
        {
            public int RetVal;
            public List<Image> ResultOfImport;

            public ImportThreadResult(int retVal, List<Image> resultOfImport)
            {
                RetVal = retVal;
                ResultOfImport = resultOfImport;
            }
        }

        /// <summary>
        /// A Last Write Time / File Name Comparer for sorting a <see cref="List{FileInfo}"/>
        /// </summary>
        private class FileComparer : IComparer<FileInfo>
        {
            private FileOrdering m_FileOrdering;
            private SortOrder m_SortOrder;

            public FileComparer(FileOrdering fileOrdering, SortOrder sortOrder)
            {
                m_FileOrdering = fileOrdering;
                m_SortOrder = sortOrder;
            }

            /// <summary>
            /// Compares FileInfo objects to order a list of FileInfo objects
            /// </summary>
            /// <param name="x">Object of FileInfo Type</param>
            /// <param name="y">Object of FileInfo Type</param>
            /// <returns>
            /// Value &#60; 0, if x is less than y.
            /// Value = 0, if x equals y
            /// Value &#62; 0, if x is greater than y
            /// </returns>
            public int Compare(FileInfo x, FileInfo y)
            {
                int nCompare = 0;

                if (m_FileOrdering == FileOrdering.Chronological)
                {
                    nCompare = DateTime.Compare(x.LastWriteTime, y.LastWriteTime);
                }
                if (m_FileOrdering == FileOrdering.Alphabetical || nCompare == 0)
                {
                    nCompare = StrCmpLogicalW(x.Name, y.Name);
                }

                if (m_SortOrder == SortOrder.Descending)
                {
                    nCompare = -nCompare;
                }

                return (nCompare);
            }

        }

        /// <summary>
        /// Signature of the work passed to Transaction; Deserialize supplies an anonymous method of
        /// this type.
        /// </summary>
        public delegate void Action();
        private delegate int GetCurrentImageDelegate();
        /// <summary>
        /// Lets the dialog methods re-issue themselves through ToolkitManager.Invoke with the same
        /// owner argument.
        /// </summary>
        private delegate DialogResult ShowDialogDelegate(IWin32Window owner);

        /// <summary>
        /// Default type mask, covering every type that has extensions listed in
        /// GetImageFileExtensions.
        /// </summary>
        private const ImageFileTypes c_AllFileTypes = 
            ImageFileTypes.TIF | ImageFileTypes.PDF | ImageFileTypes.JPG | ImageFileTypes.BMP;

        /// <summary>
        /// Windows natural string comparison: runs of digits compare by numeric value, so
        /// "page2.tif" sorts before "page10.tif". FileComparisonMethod uses it for names.
        /// </summary>
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        private static extern int StrCmpLogicalW(String x, String y);

        /// <summary>
        /// Source of each instance's m_FolderScanId; the constructor hands out 0, 1, 2 and so on in
        /// creation order.
        /// </summary>
        private static int                  m_NextFolderScanId = 0;

        /// <summary>
        /// Matches an extension, with its dot and in any case, that FileOkHandler accepts, e.g.
        /// ".TIFF" or ".jpeg"; it lists the same extensions as GetImageFileExtensions.
        /// </summary>
        private static Regex                c_FileExtensionsRegex = 
            new Regex(@"(\.tif$)|(\.tiff$)|(\.pdf$)|(\.jpg$)|(\.jpeg$)|(\.bmp$)", RegexOptions.IgnoreCase);
        
        /// <summary>
        /// Maps each type flag to its extensions without dots. It is declared before
        /// ImageFileTypeForExtension because static initializers run in text order and
        /// GetImageFileTypeForExtension reads this dictionary.
        /// </summary>
        public static Dictionary<ImageFileTypes, List<string>> ImageFileExtensions = GetImageFileExtensions();

        /// <summary>
        /// Reverse map from a lower-case extension without a dot to its type, e.g. "jpeg" to JPG;
        /// FileOkHandler looks extensions up here.
        /// </summary>
        public static Dictionary<string, ImageFileTypes> ImageFileTypeForExtension = GetImageFileTypeForExtension();

        /// <summary>
        /// Holds the path, the file list and its name-to-index dictionary; the constructor hooks
        /// its filter and sort to this instance's methods.
        /// </summary>
        private FolderContents              m_Folder = new FolderContents();
        /// <summary>
        /// Four-digit prefix of this instance's temp import folders, which keeps the folders of
        /// different instances apart.
        /// </summary>
        private int                         m_FolderScanId;
        private bool                        m_Active = true;
        /// <summary>
        /// Position in FileInfoList, from 0 to FileInfoList.Count, where Count means every listed
        /// file has been passed.
        /// </summary>
        private int                         m_FileInfoIndex;
        private ImageFileTypes              m_ImageFileTypes = c_AllFileTypes;
        /// <summary>
        /// Built from m_ImageFileTypes and rebuilt by the ImageFileTypes setter; FilterMethod keeps
        /// the names it matches.
        /// </summary>
        private Regex                       m_FileTypesRegex = GetFileTypesRegex(c_AllFileTypes);
        /// <summary>
        /// "^$" matches only an empty name, so by default no file is passed through; matching files
        /// skip import in GetCurrentImage.
        /// </summary>
        private Regex                       m_FilePassThroughRegex = new Regex("^$");
        private FileOrdering                m_FileOrdering;
        private SortOrder                   m_SortOrder = SortOrder.Ascending;
        private bool                        m_DuplexImages = true;
        private bool                        m_NewSheetPerFile;
        private bool                        m_ShowWarningMessage = true;
        private bool                        m_WaitForFiles;
        private bool                        m_DeleteFiles;
        private bool                        m_StopOnError;
        private string                      m_TempFolder;
        private string                      m_ScannerName = string.Empty;
        private string                      m_DefaultScannerName = "FolderScan";
        private Page                        m_FrontPage;
        private String                      m_SelectedFilePath;
        private String                      m_SelectedFolderPath;
        private ImageFileTypes              m_SelectedFileTypes;
        /// <summary>
        /// The file last reached; FindBookmarkInfo uses it to find the position again after the
        /// list is refreshed. Null means reset, which starts at the first file.
        /// </summary>
        private FileInfo                    m_BookmarkInfo;
        /// <summary>
        /// False while the bookmarked file itself is still to be processed. True once it is
        /// finished or skipped, so the position goes after it.
        /// </summary>
        private bool                        m_BookmarkPassed;
        private FileInfo                    m_ImportedFileInfo;
        /// <summary>
        /// Pages of m_ImportedFileInfo. Null whenever no file is imported, which GetCurrentImage,
        /// Advance and CheckFileDone all test.
        /// </summary>
        private List<Image>                 m_ImportedImages;
        /// <summary>
        /// 1-based index into m_ImportedImages of the page the caller takes next.
        /// </summary>
        private int                         m_PageNumber = 1;
        private Page.Type                   m_PageType = Page.Type.Front;
        private VrsCmdSettings              m_VrsCmdSettings;
        private bool                        m_Stopped;
        private Object                      m_Tag;
        /// <summary>
        /// Depth of nested Transaction calls; while it is above zero, Refresh does nothing.
        /// </summary>
        private int                         m_TransactionCount;
        /// <summary>
        /// Set while DoRefresh runs, so a Refresh reached again from within it returns at once. One
        /// example is a FolderChanged handler on the same thread.
        /// </summary>
        private bool                        m_Refreshing;
        /// <summary>
        /// One-entry list holding a null image. It becomes the pages of a passed-through file, so
        /// that file counts as one page with no Image.
        /// </summary>
        private List<Image>                 c_EmptyImage = new List<Image>(new Image[1]);
        
        #endregion

        #region Constructors

        /// <summary>
        /// Assigns the next instance id and wires the folder's filter and sort comparison to this
        /// instance, so later changes to the settings take effect through these delegates.
        /// </summary>
        public FolderScan()
        {
            m_FolderScanId = m_NextFolderScanId;
            m_NextFolderScanId++;
            Folder.Pathname = string.Empty;
            Folder.Filter = new FolderContents.FilterPredicate(FilterMethod);
            Folder.FileComparison = new Comparison<FileInfo>(FileComparisonMethod);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raised after the list is refreshed, the position changes or a file is deleted;
        /// RaiseFolderChanged decides which thread runs the handlers.
        /// </summary>
        public event EventHandler<FolderChangedArgs> FolderChanged;

        /// <summary>
        /// Exposes the shared static lock so a caller can hold it across several calls.
        /// </summary>
        public static object Lock
        {
            get { return m_Lock; }
           
        }
        public bool Active
        {
            get { return m_Active; }
            set { m_Active = value; }
        }

        public FolderContents Folder
        {
            get { return m_Folder; }

            // Swaps in a different, non-null FolderContents. A replacement with the same path
            // keeps the position and import, while a new path resets the position and scanner name
            // and then refreshes.
            set
            {
                lock (Lock)
                {
                    if (m_Folder != value && value != null)
                    {
                        bool folderChanged = m_Folder.Pathname != value.Pathname;

                        m_Folder = value;

                        if (folderChanged)
                        {
                            this.Reset();
                        }
                        if(folderChanged)
                        {
                            this.Refresh();
                        }
                    }
                }
            }
        }

        public string FolderPath
        {
            get { return Folder.Pathname; }
            // A changed path clears the position, bookmark and any import, then reloads the list
            // through Refresh, so the scan starts at the first file of the new folder.
            set
            {
                lock (m_Lock)
                {
                    if (value != Folder.Pathname)
                    {
                        this.Reset();
                        Folder.Pathname = value;
                        this.Refresh();
                    }
                }
            }
        }
        public ImageFileTypes ImageFileTypes
        {
            get { return m_ImageFileTypes; }
            // A new mask rebuilds the filter regex, marks the folder's filter as changed and hands
            // it the mask, then resets the position and refreshes. The pass-through, ordering and
            // sort setters below follow the same sequence.
            set
            {
                lock (m_Lock)
                {
                    if (m_ImageFileTypes != value)
                    {
                        m_ImageFileTypes = value;
                        m_FileTypesRegex = GetFileTypesRegex(ImageFileTypes);
                        Folder.FilterChanged = true;
                        Folder.ImageFileTypes = value;
                        this.Reset();
                        this.Refresh();
                    }
                }
            }
        }

        public Regex FilePassThroughRegex
        {
            get { return m_FilePassThroughRegex; }
            // Compares by pattern text, so a Regex with the same pattern but different options is
            // not applied.
            set
            {
                lock (m_Lock)
                {
                    if (m_FilePassThroughRegex.ToString() != value.ToString())
                    {
                        m_FilePassThroughRegex = value;
                        Folder.FilterChanged = true;
                        Folder.FilePassThroughRegex = value;
                        this.Reset();
                        this.Refresh();
                    }
                }
            }
        }

        public FileOrdering FileOrdering
        {
            get { return m_FileOrdering; }
            // Flags the folder's comparison as changed because FileComparisonMethod reads
            // m_FileOrdering, then resets the position to the first file and refreshes.
            set
            {
                lock (m_Lock)
                {
                    if (m_FileOrdering != value)
                    {
                        m_FileOrdering = value;
                        Folder.FileComparisonChanged = true;
                        this.Reset();
                        this.Refresh();
                    }
                }
            }
        }

        public SortOrder SortOrder
        {
            get { return m_SortOrder; }
            // Reversing the direction also restarts at the first file, since the bookmark is
            // cleared by Reset.
            set
            {
                lock (m_Lock)
                {
                    if (m_SortOrder != value)
                    {
                        m_SortOrder = value;
                        Folder.FileComparisonChanged = true;
                        this.Reset();
                        this.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new delegate over FileComparisonMethod on each call. It always reads the
        /// current ordering and direction, not those in effect when the delegate was taken.
        /// </summary>
        public Comparison<FileInfo> FileComparison
        {
            get { return new Comparison<FileInfo>(FileComparisonMethod); }
        }

        public bool WaitForFiles
        {
            get { return m_WaitForFiles; }
            set { m_WaitForFiles = value; }
        }

        public VrsCmdSettings VrsCmdSettings
        {
            get { return m_VrsCmdSettings; }
            set { m_VrsCmdSettings = value; }
        }

        public bool StopOnError
        {
            get { return m_StopOnError; }
            set { m_StopOnError = value; }
        }

        /// <summary>
        /// Set by Stop and by WaitForExclusiveAccess when the user cancels a folder prompt; cleared
        /// by Start.
        /// </summary>
        public bool Stopped
        {
            get { return m_Stopped; }
            set { m_Stopped = value; }
        }

        public Object Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        /// <summary>
        /// The paths are gathered under the lock, so the array matches one state of the list even
        /// while another thread refreshes it.
        /// </summary>
        public String[] FilePaths
        {
            get
            {
                lock (m_Lock)
                {
                    int count = FileInfoList.Count;
                    String[] paths = new String[count];
                    for (int i = 0; i < count; i++)
                    {
                        paths[i] = Folder.FileInfoList[i].FullName;
                    }
                    return paths;
                }
            }
        }

        public List<FileInfo> FileInfoList
        {
            get { return Folder.FileInfoList; }
        }

        /// <summary>
        /// Maps file names to their index in FileInfoList; GetCurrentImage and CheckFileDone use it
        /// to check whether a file is still listed.
        /// </summary>
        public Dictionary<string, int> FileIndexDictionary
        {
            get { return Folder.FileIndexDictionary; }
        }

        public int FileInfoIndex
        {
            get { return m_FileInfoIndex; }
            // Out-of-range values are ignored. Count is allowed and means past the end. Only a
            // real file becomes the bookmark, marked not passed, so a later refresh lands on that
            // file again.
            private set
            {
                lock (Lock)
                {
                    if (value < 0 || value > FileInfoList.Count)
                        return;

                    m_FileInfoIndex = value;

                    if (m_FileInfoIndex < FileInfoList.Count)
                    {
                        m_BookmarkInfo = FileInfoList[m_FileInfoIndex];
                        m_BookmarkPassed = false;
                    }
                    RaiseFolderChanged(new FolderChangedArgs(FolderChange.FileInfoIndex));
                }
            }
        }

        public bool IsReset
        {
            // True after Reset or Deserialize with no bookmark; Start and FileReset leave the
            // bookmark in place.
            get { return m_BookmarkInfo == null; }
        }

        public int FileCount
        {
            get { return FileInfoList.Count; }
        }

        public FileInfo FileInfo
        {
            // When the position is past the end this returns null, FileName returns an empty
            // string and FilePath returns null.
            get
            {
                lock (m_Lock)
                {
                    return FileInfoIndex < FileInfoList.Count ? FileInfoList[FileInfoIndex] : null;
                }
            }
        }

        public String FileName
        {
            get
            {
                lock (m_Lock)
                {
                    return FileInfoIndex < FileInfoList.Count ? FileInfoList[FileInfoIndex].Name : "";
                }
            }
            // Looks the name up in the folder and moves there; an empty name or a name not in the
            // list leaves the position unchanged.
            set
            {
                lock (m_Lock)
                {
                    if (string.IsNullOrEmpty(value))
                        return;

                    int fileInfoIndex = Folder.IndexOf(value);
                    if (fileInfoIndex >= 0)
                    {
                        FileInfoIndex = fileInfoIndex;
                    }
                }
            }
        }

        public String FilePath
        {
            get
            {
                lock (m_Lock)
                {
                    return FileInfoIndex < FileInfoList.Count ? FileInfoList[FileInfoIndex].FullName : null;
                }
            }

            // Only a path whose directory string equals Folder.Pathname exactly is accepted; its
            // file name part is then handed to FileName.
            set
            {
                lock (m_Lock)
                {
                    if (string.IsNullOrEmpty(value) ||
                        Path.GetDirectoryName(value) != Folder.Pathname)
                        return;

                    FileName = Path.GetFileName(value);
                }
            }
        }

        /// <summary>
        /// ImportedFilePath, PageCount and Image read the current import and throw while none
        /// exists, so use them only after GetCurrentImage has set one. Image is indexed by the
        /// 1-based PageNumber and is null for a passed-through file.
        /// </summary>
        public string ImportedFilePath
        {
            get { return m_ImportedFileInfo.FullName; }
        }

        public int PageCount
        {
            get { return m_ImportedImages.Count; }
        }

        public Image Image
        {
            get { return m_ImportedImages[PageNumber - 1]; }
        }

        public int PageNumber
        {
            get { return m_PageNumber; }
        }

        /// <summary>
        /// Side of the current page; Advance alternates it when duplexing, and GetCurrentImage sets
        /// Front at the start of some files.
        /// </summary>
        public Page.Type PageType
        {
            get { return m_PageType; }
            set { m_PageType = value; }
        }

        public bool DuplexImages
        {
            get { return m_DuplexImages; }
            set { m_DuplexImages = value; }
        }

        public bool NewSheetPerFile
        {
            get { return m_NewSheetPerFile; }
            set { m_NewSheetPerFile = value; }
        }

        public bool DeleteFiles
        {
            get { return m_DeleteFiles; }
            set { m_DeleteFiles = value; }
        }

        /// <summary>
        /// Set by CheckForScannerName each time Reset runs.
        /// </summary>
        public string ScannerName
        {
            get { return m_ScannerName; }
        }

        public string DefaultScannerName
        {
            get { return m_DefaultScannerName; }
            set { m_DefaultScannerName = value; }
        }

        public bool ShowWarningMessage
        {
            get { return m_ShowWarningMessage; }
            set { m_ShowWarningMessage = value; }
        }
        public String SelectedFolderPath
        {
            get { return m_SelectedFolderPath; }
            set { m_SelectedFolderPath = value; }
        }

        public String SelectedFilePath
        {
            get { return m_SelectedFilePath; }
            set { m_SelectedFilePath = value; }
        }

        public ImageFileTypes SelectedFileTypes
        {
            get { return m_SelectedFileTypes; }
            set { m_SelectedFileTypes = value; }
        }

        public Page FrontPage
        {
            get { return m_FrontPage; }
            set { m_FrontPage = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns a clone of this instance.
        /// </summary>
        public FolderScan Clone()
        {
            // MemberwiseClone copies every field, including the FolderChanged subscribers and
            // m_FolderScanId, and shares referenced objects such as the image list. Only the
            // folder is replaced, through the Folder setter, which resets and refreshes the copy
            // only if the cloned pathname differs.
            FolderScan folderScan = (FolderScan)MemberwiseClone();
            folderScan.Folder = Folder.Clone();
            return folderScan;
        }

        /// <summary>
        /// Copys parameters from this FolderScan componement to a supplied componement.
        /// </summary>
        /// <param name="folderScan">The FolderScan object to copy to</param>
        public void CopyTo(FolderScan folderScan)
        {
            // Assigns fields directly and bypasses the setters, so the target is neither reset nor
            // refreshed. Unlike Clone, the target shares this instance's FolderContents object,
            // while keeping its own id and event subscribers.
            folderScan.m_Folder = this.m_Folder;
            folderScan.m_FileInfoIndex = this.m_FileInfoIndex;
            folderScan.m_ImageFileTypes = this.m_ImageFileTypes;
            folderScan.m_FileTypesRegex = this.m_FileTypesRegex;
            folderScan.m_FilePassThroughRegex = this.m_FilePassThroughRegex;
            folderScan.m_FileOrdering = this.m_FileOrdering;
            folderScan.m_SortOrder = this.m_SortOrder;
            folderScan.m_Active = this.m_Active;
            folderScan.m_DuplexImages = this.m_DuplexImages;
            folderScan.m_NewSheetPerFile = this.m_NewSheetPerFile;
            folderScan.m_ShowWarningMessage = this.m_ShowWarningMessage;
            folderScan.m_WaitForFiles = this.m_WaitForFiles;
            folderScan.m_DeleteFiles = this.m_DeleteFiles;
            folderScan.m_StopOnError = this.m_StopOnError;
            folderScan.m_TempFolder = this.m_TempFolder;
            folderScan.m_ScannerName = this.m_ScannerName;
            folderScan.m_DefaultScannerName = this.m_DefaultScannerName;
            folderScan.m_FrontPage = this.m_FrontPage;
            folderScan.m_SelectedFilePath = this.m_SelectedFilePath;
            folderScan.m_SelectedFolderPath = this.m_SelectedFolderPath;
            folderScan.m_SelectedFileTypes = this.m_SelectedFileTypes;
            folderScan.m_BookmarkInfo = this.m_BookmarkInfo;
            folderScan.m_BookmarkPassed = this.m_BookmarkPassed;
            folderScan.m_ImportedFileInfo = this.m_ImportedFileInfo;
            folderScan.m_ImportedImages = this.m_ImportedImages;
            folderScan.m_PageNumber = this.m_PageNumber;
            folderScan.m_PageType = this.m_PageType;
            folderScan.m_VrsCmdSettings = this.m_VrsCmdSettings;
            folderScan.m_Stopped = this.m_Stopped;
            folderScan.m_Tag = this.m_Tag;
            folderScan.m_TransactionCount = this.m_TransactionCount;
            folderScan.m_Refreshing = this.m_Refreshing;
        }

        /// <summary>
        /// Adds a FileInfo for a specified file to the <see cref="FileInfoList"/> maintaining order.
        /// Returns this.FileInfoIndex if an item with the specified name is already in the list.
        /// </summary>
        /// <param name="fileName">The name of the file to add.</param>
        /// <returns>The index of the FileInfo to the item just added.</returns>
        public int Add(String fileName)
        {
            lock (Lock)
            {
                return Folder.Add(fileName);
            }
        }

        /// <summary>
        /// Adds FileInfo to the <see cref="FileInfoList"/> maintaining order.
        /// Returns this.FileInfoIndex if there is an item with the specified name is already in the list.
        /// </summary>
        /// <param name="fileInfo">The fileInfo to add.</param>
        /// <returns>The index of the FileInfo to the item just added.</returns>
        public int Add(FileInfo fileInfo)
        {
            lock (Lock)
            {
                return Folder.Add(fileInfo);
            }
        }

        /// <summary>
        /// Deletes the specified file from disk and removes it from the folder contents.
        /// </summary>
        /// <param name="fileName">The name of the file to delete.</param>
        public void Delete(String fileName)
        {
            lock (Lock)
            {
                // A negative index means the name is not listed, so nothing is deleted and no
                // event is raised.
                int fileInfoIndex = Folder.IndexOf(fileName);
                if (fileInfoIndex < 0)
                    return;

                FileInfo fileInfo = FileInfoList[fileInfoIndex];
                // If the disk delete fails for access or I/O reasons, the entry stays listed and
                // no event is raised.
                try
                {
                    fileInfo.Delete();
                }
                catch (UnauthorizedAccessException) { return; }
                catch (IOException) { return; }

                Folder.RemoveAt(fileInfoIndex);
                // Keeps the position on the same file: with the current index at 3, removing index
                // 1 moves it to 2. Deleting the current file leaves the index, so it then names
                // the following file. The field is written directly, which leaves the bookmark
                // alone and raises no FileInfoIndex event.
                if(fileInfoIndex < FileInfoIndex)
                {
                    m_FileInfoIndex--;
                }

                FolderChangedArgs folderChangedArgs = new FolderChangedArgs(FolderChange.Deletion);
                folderChangedArgs.DeletedFileName = fileName;
                RaiseFolderChanged(folderChangedArgs);
            }
        }

        /// <summary>
        /// Updates the FolderScan object
        /// </summary>
        /// <returns>The status value returned from the update.</returns>
        public int Start()
        {
            lock (m_Lock)
            {
                // Drops any half-taken import but keeps the bookmark, clears Stopped, then reloads
                // the list so the scan resumes from the bookmarked file.
                FileReset();
                m_Stopped = false;
                return (Refresh());
            }
        }

        /// <summary>
        /// Stops the FolderScan object
        /// </summary>
        public void Stop()
        {
            lock (m_Lock)
            {
                // Drops the import but keeps the bookmark, so a later Start resumes where this
                // left off.
                FileReset();
                m_Stopped = true;
            }
        }

        /// <summary>
        /// Gets the various images from <see cref="Image"/> with <see cref="PageNumber"/>
        /// </summary>
        /// <returns>The status value returned from the getting of the current image.</returns>
        public int GetCurrentImage()
        {
            int result = 0;
            lock (m_Lock)
            {
                // Each pass either leaves with pages ready or with a status, or moves to another
                // file and tries again.
                while (true)
                {
                    CheckFileDone(); // may advance to the next file

                    if (m_ImportedImages != null)
                        break;

                    // The position is past the end, so there is nothing left to import.
                    if (FileInfoIndex >= FileInfoList.Count)
                    {
                        result = -37; // no files to import
                        break;
                    }
                    m_PageNumber = 1;

                    FileInfo fileInfo = FileInfoList[FileInfoIndex];

                    // The lock is released while waiting for exclusive access and checking disk
                    // space, which can take seconds or show a message box. Other threads may
                    // refresh or change the list meanwhile, so the file is checked again once the
                    // lock is back.
                    Monitor.Exit(m_Lock);
                    result = WaitForExclusiveAccess(fileInfo.FullName);
                    if (result == 0)
                    {
                        result = Utils.SufficientDiskSpace(fileInfo.Length, fileInfo.FullName);
                    }
                    Monitor.Enter(m_Lock);

                    // If the file left the list during the wait, nothing below runs and the loop
                    // starts over from whatever the current position now names.
                    if (FileIndexDictionary.ContainsKey(fileInfo.Name))
                    {
                        // When waiting for files and this is the last one listed, the list is
                        // reloaded now so files that arrived later become visible.
                        if (WaitForFiles && FileInfoIndex == FileInfoList.Count - 1)
                        {
                            this.Refresh(); // check for new files
                        }
                        // A pass-through file is never imported. If the access checks failed it is
                        // marked passed and skipped; otherwise it becomes a one-page import with a
                        // null Image on a front page.
                        if (m_FilePassThroughRegex != null && m_FilePassThroughRegex.IsMatch(fileInfo.Name))
                        {
                            if (result != 0)
                            {
                                m_BookmarkPassed = true;
                                FileInfoIndex++;
                                continue;
                            }

                            m_ImportedFileInfo = fileInfo;
                            m_ImportedImages = c_EmptyImage;
                            m_PageType = Page.Type.Front;
                            break; // pass the file through using the current scan parameters.
                        }

                        // For example, instance 7 importing "scan.pdf" uses a folder
                        // "0007_scan.pdf" under TempImageFolder. Any leftover folder of that name
                        // is deleted first so that no earlier pages remain.
                        m_TempFolder = Path.Combine(ToolkitManager.TempImageFolder, m_FolderScanId.ToString("d4") + "_" + fileInfo.Name);
                        Utils.DeleteDirectory(m_TempFolder);

                        m_ImportedFileInfo = fileInfo;
                        Directory.CreateDirectory(m_TempFolder);

                        // Imports only when the access and disk-space checks passed; the import
                        // fills m_ImportedImages with one image per page.
                        if (result == 0)
                        {
                            result = ImageImport.ImportOneFile2SingleTiffs(fileInfo.FullName, m_TempFolder, out m_ImportedImages);
                        }

                        // On any failure, the pages become a single copy of DefaultOutputImage.tif
                        // from the application folder, saved as DefaultImage in the temp folder,
                        // and the nonzero status is returned with it.
                        if (result != 0)
                        {
                            String defaultOutputImagePath = Path.Combine(Application.StartupPath, "DefaultOutputImage.tif");
                            String imagePath = Path.Combine(m_TempFolder, "DefaultImage");
                            File.Copy(defaultOutputImagePath, imagePath, true);
                            Image defaultImage = new Image(imagePath);
                            m_ImportedImages = new List<Image> { defaultImage };
                            break;
                        }

                        // A file of at most one page with NewSheetPerFile off keeps the current
                        // PageType, so it can fill the back of the previous sheet. With one page,
                        // the next pass finds the import set and breaks. With zero pages,
                        // PageNumber 1 exceeds the count, so CheckFileDone finishes the file and
                        // moves on. Other files start on a front page.
                        if ((m_ImportedImages.Count <= 1) && !NewSheetPerFile)
                            continue;

                        m_PageType = Page.Type.Front;
                    }
                }
                
                // A page that is colour at 600 DPI or more is replaced in the list by a copy of
                // DefaultOutputImage.tif and the call returns -67. The null test skips
                // passed-through files.
                if ((result == 0) && 
                    (Image != null) &&
                    (Image.ColorMode == ColorMode.Color) && 
                    (Image.DPI >= 600))
                {
                    String colorOutputImagePath = Path.Combine(Application.StartupPath, "DefaultOutputImage.tif");
                    String colorImagePath = Path.Combine(m_TempFolder, "DefaultImage");
                    File.Copy(colorOutputImagePath, colorImagePath, true);
                    Image colorDefaultImage = new Image(colorImagePath);
                    m_ImportedImages[PageNumber - 1] = colorDefaultImage;
                        
                    result = -67;
                }
            }
            return result;
        }

        /// <summary>
        /// Advances the PageCounter and PageType
        /// </summary>
        public void Advance()
        {
            lock (m_Lock)
            {
                // Moves to the next page. With DuplexImages the side alternates Front, Back,
                // Front; without it the side stays Front. CheckFileDone then ends the file if that
                // was its last page. Nothing happens while no file is imported.
                if (m_ImportedImages != null)
                {
                    m_PageNumber++;
                    PageType = DuplexImages && PageType == Page.Type.Front ? Page.Type.Back : Page.Type.Front;
                    CheckFileDone();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether images are available
        /// </summary>
        public bool More
        {
            get
            {
                lock (m_Lock)
                {
                    // Finishes an exhausted import first, so More turns false as soon as the last
                    // page of the last file has been advanced past.
                    CheckFileDone();
                    return FileInfoIndex < FileInfoList.Count;
                }
            }
        }

        /// <summary>
        /// Moves on to the next file once all pages of the imported file have been taken.
        /// </summary>
        private void CheckFileDone()
        {
            lock (Lock)
            {
                // The file is done once PageNumber is past its last page, e.g. page 4 of a 3-page
                // file.
                if ((m_ImportedImages != null) && (m_PageNumber > m_ImportedImages.Count))
                {
                    // The finished file becomes the bookmark, marked passed, so a refresh
                    // re-locates to the file after it.
                    m_BookmarkInfo = m_ImportedFileInfo;
                    m_BookmarkPassed = true;
                    // After a multi-page file the next file starts on a front page; a single-page
                    // file leaves the side as Advance set it.
                    if (m_ImportedImages.Count > 1)
                    {
                        m_PageType = Page.Type.Front;
                    }

                    int fileInfoIndex;
                    // The file is found again by name because the list may have changed since the
                    // import; if it is gone, the position is left as it is.
                    if (FileIndexDictionary.TryGetValue(m_ImportedFileInfo.Name, out fileInfoIndex))
                    {
                        // With DeleteFiles the file is deleted and its entry removed, which shifts
                        // later entries down by one while FileInfoIndex stays as it is. If the
                        // delete fails, the error is logged and the position steps past the file
                        // instead.
                        if (m_DeleteFiles)
                        {
                            try
                            {
                                FileInfoList[fileInfoIndex].Delete();
                                Folder.RemoveAt(fileInfoIndex);
                            }
                            catch (Exception e)
                            {
                                FileInfoIndex = fileInfoIndex + 1;
                                ToolkitManager.LogAppend(e);
                            }
                        }
                        else
                        {
                            FileInfoIndex = fileInfoIndex + 1;
                        }
                    }
                    // Clears the import so the next GetCurrentImage imports the file at the new
                    // position.
                    FileDone();
                }
            }
        }

        /// <summary>
        /// Resets the FolderScan object
        /// </summary>
        public void Reset()
        {
            lock (m_Lock)
            {
                // Unlike Start and FileReset, this also forgets the bookmark and re-reads the
                // scanner name, so after the next refresh the scan begins at the first file.
                FileReset();
                CheckForScannerName();
                m_BookmarkInfo = null;
                m_BookmarkPassed = false;
                m_FileInfoIndex = 0;
            }
        }

        /// <summary>
        /// Resets images
        /// </summary>
        public void FileReset()
        {
            lock (m_Lock)
            {
                // Besides dropping the import, the next page starts as a front and the stored
                // front page is cleared.
                FileDone();
                PageType = Page.Type.Front;
                m_FrontPage = null;
            }
        }

        /// <summary>
        /// Resets <see cref="PageNumber"/>
        /// </summary>
        public void FileDone()
        {
            lock (m_Lock)
            {
                m_ImportedFileInfo = null;
                m_ImportedImages = null;
                m_PageNumber = 1;
            }
        }

        /// <summary>
        /// Runs several setting changes as one unit: each setter's Refresh returns 0 without work
        /// while the count is above zero, and a single Refresh follows at the end. Nested calls
        /// refresh only when the outermost one finishes. If the action throws, the count is still
        /// restored, but no Refresh runs and the exception propagates.
        /// </summary>
        public int Transaction(Action action)
        {
            lock (Lock)
            {
                m_TransactionCount++;
                try
                {
                    action();
                }
                finally
                {
                    m_TransactionCount--;
                }
                return Refresh();
            }
        }

        /// <summary>
        /// Refreshes <see cref="Folder"/> if not syncronously refreshed by a transaction
        /// </summary>
        /// <returns>VRS Exception code, 0 if successful</returns>
        public int Refresh()
        {
            lock (Lock)
            {
                if (m_TransactionCount > 0)
                    return 0;

                // Guards against re-entry on the same thread, since the lock itself is re-entrant.
                if (m_Refreshing)
                    return 0;

                try
                {
                    m_Refreshing = true;
                    return DoRefresh();
                }
                finally
                {
                    m_Refreshing = false;
                }
            }
        }

        private int DoRefresh()
        {
            int result = 0;
            bool refreshed = false;

            // With no folder path set, this returns 0 without touching the folder.
            if (string.IsNullOrEmpty(FolderPath))
                return 0;

            try
            {
                // Drive and permission failures return at once and leave the position as it was. A
                // missing directory still counts as refreshed, so the bookmark is re-located and
                // listeners are notified while -135 is returned.
                refreshed = Folder.Refresh();
            }
            catch (DriveNotFoundException)
            {
                return -135; //#define VRS_ERR_DIRECTORY_MISSING         (-135L)
            }
            catch (SecurityException)
            {
                return -3; // import source path permissions error
            }
            catch (UnauthorizedAccessException)
            {
                return -3; // import source path permissions error
            }
            catch (DirectoryNotFoundException)
            {
                result = -135; //#define VRS_ERR_DIRECTORY_MISSING         (-135L)
                refreshed = true;
            }

            // Runs only when Folder.Refresh returned true or the directory was missing.
            if (refreshed)
            {
                FindBookmarkInfo();
                RaiseFolderChanged(new FolderChangedArgs(FolderChange.FileInfoList));
            }
            return result;
        }

        private void FindBookmarkInfo()
        {
            lock (m_Lock)
            {
                // With no bookmark, the position goes to the first file.
                if (m_BookmarkInfo == null)
                {
                    m_FileInfoIndex = 0;
                    return;
                }
                // Finds the first file that sorts at or after the bookmark when it is not passed,
                // or strictly after it when it is passed. With natural ascending names a1, a2, a10
                // and bookmark a2, that is index 1 if not passed and index 2 (a10) if passed. The
                // bookmark need not still be listed, since only its sort position is compared.
                int index = FileInfoList.FindIndex(delegate(FileInfo file)
                {
                    int compareResult = FileComparison(file, m_BookmarkInfo);
                    if (!m_BookmarkPassed)
                    {
                        return (compareResult >= 0);
                    }
                    else
                    {
                        return (compareResult > 0);
                    }
                });


                // No file sorts after the bookmark, so the position stays past the end until new
                // files arrive.
                if (index < 0)
                {
                    m_FileInfoIndex = FileInfoList.Count;
                }
                else
                {
                    m_FileInfoIndex = index;
                }
            }
        }

        public DialogResult ShowSetupDialog()
        {
            // Seeds the selection fields from the current folder and file so the dialog opens on
            // them; the dialog result is returned and nothing else is applied here.
            SelectedFolderPath = FolderPath;
            SelectedFilePath = FilePath;

            FolderScanDialogManager folderScanDialogManager = new FolderScanDialogManager(ScannerSource.FolderScan);
            Form folderScanForm = ToolkitManager.CreateFolderScanDialog(folderScanDialogManager);

            return folderScanForm.ShowDialog(ToolkitManager.CurrentControl);
        }

        public DialogResult ShowFolderBrowserDialog(IWin32Window owner)
        {
            // Off the UI thread, the call is re-issued through ToolkitManager.Invoke with the same
            // owner and its result is returned.
            if (ToolkitManager.InvokeRequired)
            {
                return (DialogResult)ToolkitManager.Invoke(new ShowDialogDelegate(ShowFolderBrowserDialog), owner);
            }

            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = string.Format(Resources.FolderScanBrowseCaption, "FolderScan");
            folderBrowserDialog.ShowNewFolderButton = true;
            folderBrowserDialog.SelectedPath = SelectedFolderPath;
            // A null owner falls back to ToolkitManager.CurrentControl when there is one.
            if (owner == null && ToolkitManager.CurrentControl != null)
                owner = ToolkitManager.CurrentControl;
            DialogResult result = folderBrowserDialog.ShowDialog(owner);
			
            // Only OK stores the chosen folder, in SelectedFolderPath; FolderPath itself is not
            // changed.
            if (result == DialogResult.OK)
            {
                SelectedFolderPath = folderBrowserDialog.SelectedPath;
            }
			
            return result;
        }

        public DialogResult ShowFileBrowserDialog(IWin32Window owner)
        {
            // Same UI-thread rule as ShowFolderBrowserDialog.
            if (ToolkitManager.InvokeRequired)
            {
                return (DialogResult)ToolkitManager.Invoke(new ShowDialogDelegate(ShowFileBrowserDialog), owner);
            }

            OpenFileDialog openFileDialog = new OpenFileDialog();
            // FileOkHandler can reject the chosen file before the dialog closes.
            openFileDialog.FileOk += FileOkHandler;
            openFileDialog.Title = string.Format(Resources.FolderScanBrowseCaption, "FolderScan");

            ImageFileTypes allFileTypes = (ImageFileTypes.TIF | ImageFileTypes.PDF |
                                           ImageFileTypes.JPG | ImageFileTypes.BMP);

            string selectedFileTypesFilter = string.Empty;

            // A "selected" entry is placed first only when the selection is a proper, non-empty
            // subset, so FilterIndex 1 shows it; otherwise the first entry covers all image types.
            if ((SelectedFileTypes != allFileTypes) && (SelectedFileTypes != ImageFileTypes.None))
            {
                selectedFileTypesFilter = GetFileFilter(Resources.SelectedLabel, SelectedFileTypes) + "|";
            }

            // Each filter is a description|pattern pair, e.g. "tif files:
            // (*.tif;*.tiff)|*.tif;*.tiff". The pairs are joined by '|' and end with an all-files
            // entry.
            openFileDialog.Filter = selectedFileTypesFilter +
                                      GetFileFilter(Resources.ImageLabel, allFileTypes) + "|" +
                                      GetFileFilter("tif", ImageFileTypes.TIF) + "|" +
                                      GetFileFilter("pdf", ImageFileTypes.PDF) + "|" +
                                      GetFileFilter("jpeg", ImageFileTypes.JPG) + "|" +
                                      GetFileFilter("bmp", ImageFileTypes.BMP) + "|" +
                                      Resources.AllFilesLabel + " (*.*)|*.*";

            openFileDialog.FilterIndex = 1;
            openFileDialog.CheckPathExists = true;
            openFileDialog.CheckFileExists = true;
            openFileDialog.Multiselect = false;
            openFileDialog.InitialDirectory = SelectedFolderPath;
            openFileDialog.FileName = SelectedFilePath;
            if (owner == null && ToolkitManager.CurrentControl != null)
                owner = ToolkitManager.CurrentControl;

            DialogResult result = openFileDialog.ShowDialog(owner);

            // Only OK stores the chosen file, in SelectedFilePath.
            if (result == DialogResult.OK)
            {
                SelectedFilePath = openFileDialog.FileName;
            }
			
            return result;
        }

        private void CheckForScannerName()
        {
            // Starts from DefaultScannerName, then prefers the trimmed text of ScannerName.txt in
            // the folder, or of SourceName.txt if the first is absent. An IOException while
            // reading keeps the default.
            m_ScannerName = DefaultScannerName;

            if (string.IsNullOrEmpty(FolderPath))
                return;

            string scannerNamePathname = Path.Combine(FolderPath, "ScannerName.txt");
            if (!File.Exists(scannerNamePathname))
            {
                scannerNamePathname = Path.Combine(FolderPath, "SourceName.txt");
                if (!File.Exists(scannerNamePathname))
                {
                    scannerNamePathname = null;
                }
            }

            if (scannerNamePathname != null)
            {
                try
                {
                    m_ScannerName = File.ReadAllText(scannerNamePathname).Trim();
                }
                catch (IOException) { }
            }
        }

        /// <summary>
        /// Folder filter: a name passes if its extension is one of the selected types or if it
        /// matches the pass-through pattern.
        /// </summary>
        private bool FilterMethod(string fileName )
        {
            return m_FileTypesRegex.IsMatch(fileName) ||
                    (m_FilePassThroughRegex != null && m_FilePassThroughRegex.IsMatch(fileName));
        }

        /// <summary>
        /// Same rule with caller-supplied patterns, usable without an instance.
        /// </summary>
        public static bool Filter(String fileName, Regex fileTypesRegex, Regex filePassThroughRegex)
        {
            return fileTypesRegex.IsMatch(fileName) || (filePassThroughRegex != null && filePassThroughRegex.IsMatch(fileName));
        }

        /// <summary>
        /// Chronological compares last write times and falls back to natural name order on a tie;
        /// Alphabetical uses names only. Descending negates the result, so "b" sorts before "a".
        /// The fields are read on every call, so changing FileOrdering or SortOrder changes the
        /// next sort.
        /// </summary>
        private int FileComparisonMethod(FileInfo x, FileInfo y)
        {
            int nCompare = 0;

            if (m_FileOrdering == FileOrdering.Chronological)
            {
                nCompare = DateTime.Compare(x.LastWriteTime, y.LastWriteTime);
            }

            if (m_FileOrdering ==FileOrdering.Alphabetical || nCompare == 0)
            {
                nCompare = FolderScan.StrCmpLogicalW(x.Name, y.Name);
            }

            if (m_SortOrder == SortOrder.Descending)
            {
                nCompare = -nCompare;
            }

            return nCompare;
        }

        private int WaitForExclusiveAccess(String path)
        {
            // The timeout comes from a configuration value, with ToolkitManager.FileAccessTimeout
            // as the default, and counts attempts spaced one second apart.
            const string cnstFileAccessTimeoutRegistry = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\VRS Server";
            int fileAccessTimeout = 0;
            ZalnoNo.KCIOConfigParam.GetConfigParamInt(cnstFileAccessTimeoutRegistry, "FileAccessTimeout", out fileAccessTimeout, ToolkitManager.FileAccessTimeout);
            // For example, a timeout of 3 means attempts 1 and 2 fail quietly with a one-second
            // sleep each, and a failure on attempt 3 prompts the user. After Retry, each further
            // failure prompts at once. A timeout of 0 or 1 prompts on the first failure.
            int attempts = 1;

            while (true)
            {
                FileStream fs = null;
                String directoryPath = Path.GetDirectoryName(path);

                try
                {
                    //  Check for a clean open of the file, i.e. directory and file present, access permissions OK, drives OK
                    //  Close the file stream and return success
                    fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None);
                    // With FileShare.None the open succeeds only while no other handle holds the
                    // file. The finally block closes the probe stream before the success is
                    // returned.
                    return 0; //  success
                }
                catch (FileNotFoundException)
                {
                    // A missing file returns -135 at once, without retry or prompt. It is caught
                    // ahead of the general handler even though FileNotFoundException is an
                    // IOException.
                    return -135; //#define VRS_ERR_DIRECTORY_MISSING         (-135L)
                }
                catch (Exception exception)
                {
                    if (attempts < fileAccessTimeout)
                    {
                        Thread.Sleep(1000);
                    }
                    else
                    {
                        // Directory, drive and security failures concern the folder: Cancel sets
                        // Stopped and returns -37. DirectoryNotFoundException is also an
                        // IOException, so it has to be tested before the file branch.
                        if (exception is DirectoryNotFoundException || 
                            exception is DriveNotFoundException ||
                            exception is SecurityException)
                        {
                            if (ToolkitMessageBox.Show(
                                    String.Format(Resources.FolderAccessFailed, exception.Message, Environment.NewLine),
                                    String.Format(Resources.FolderAccessFailedCaption, ToolkitManager.ApplicationName),
                                    MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning)
                                == DialogResult.Cancel)
                            {
                                Stopped = true;
                                return -37;
                            }
                        }
                        else if (exception is UnauthorizedAccessException || exception is IOException)
                        {
                            // Other I/O and access failures concern the file: Cancel returns -12
                            // for this file only. Retry in either prompt loops back for another
                            // attempt.
                            if (ToolkitMessageBox.Show(
                                    String.Format(Resources.FileAccessFailed, exception.Message, Environment.NewLine),
                                    String.Format(Resources.FileAccessFailedCaption, ToolkitManager.ApplicationName),
                                    MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning)
                                == DialogResult.Cancel)
                            { 
                                return -12; // Skip this file, return error
                            }
                        }
                        else
                        {
                            // unexpected exception.... let enclosing try block throw up unknown exception
                            throw;
                        }
                    }
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }

                attempts++;
            }
        }

        private void FileOkHandler(object sender, CancelEventArgs e)
        {
            String path = ((OpenFileDialog)sender).FileName;
            String extension = Path.GetExtension(path);

            // The extension, with its dot, must be a supported one and the file must load as an
            // Image; otherwise a message is shown and the dialog stays open.
            e.Cancel = !c_FileExtensionsRegex.IsMatch(extension);
            if (!e.Cancel)
            {
                try
                {
                    Image fileImage = new Image(path);
                }
                catch (StorageException)
                {
                    e.Cancel = true;
                }
            }

            if (e.Cancel)
            {
                ToolkitMessageBox.Show(String.Format(Resources.UnsupportedImageFormat, path), Resources.UnsupportedImageFormatCaption);
                return;
            }

            // For example, ".JPEG" loses its dot and its case to become "jpeg", which maps to JPG.
            ImageFileTypes fileType = ImageFileTypeForExtension[extension.Remove(0, 1).ToLower()];

            // A file of a type outside SelectedFileTypes is accepted only if the user agrees to
            // add that type to the selection.
            if ((fileType & SelectedFileTypes) == 0)
            {
                if (ToolkitMessageBox.Show(String.Format(Resources.ImageTypeNotSelected, fileType.ToString()),
                    Resources.ImageTypeNotSelectedCaption, MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    SelectedFileTypes |= fileType;
                }
                else
                {
                    e.Cancel = true;
                }
            }
        }

        private static Dictionary<ImageFileTypes, List<string>> GetImageFileExtensions()
        {
            // Extensions are stored in lower case without dots; None gets an empty list.
            Dictionary<ImageFileTypes, List<String>> imageFileExtensions = new Dictionary<ImageFileTypes, List<String>>();
            imageFileExtensions[ImageFileTypes.None] = new List<string>();
            imageFileExtensions[ImageFileTypes.TIF] = new List<String> { "tif", "tiff" };
            imageFileExtensions[ImageFileTypes.PDF] = new List<String> { "pdf" };
            imageFileExtensions[ImageFileTypes.JPG] = new List<String> { "jpg", "jpeg" };
            imageFileExtensions[ImageFileTypes.BMP] = new List<String> { "bmp" };

            return imageFileExtensions;
        }

        private static Dictionary<string, ImageFileTypes> GetImageFileTypeForExtension()
        {
            Dictionary<string, ImageFileTypes> imageFileTypeForExtension = new Dictionary<string, ImageFileTypes>();
            // Walks every ImageFileTypes value and registers each of its extensions; values with
            // no entry are skipped.
            foreach (ImageFileTypes fileType in Enum.GetValues(typeof(ImageFileTypes)))
            {
                if (ImageFileExtensions.ContainsKey(fileType))
                {
                    List<string> fileExtensions = ImageFileExtensions[fileType];
                    foreach (string fileExtension in fileExtensions)
                    {
                        imageFileTypeForExtension[fileExtension] = fileType;
                    }
                }
            }

            return imageFileTypeForExtension;
        }

        public static Regex GetFileTypesRegex(ImageFileTypes imageFileTypes)
        {
            string pattern = string.Empty;

            // For example, TIF | JPG gives (\.tif$)|(\.tiff$)|(\.jpg$)|(\.jpeg$), matched
            // case-insensitively against the end of a file name.
            foreach (ImageFileTypes fileType in Enum.GetValues(typeof(ImageFileTypes)))
            {
                if ((fileType & imageFileTypes) != 0)
                {
                    List<string> fileExtensions = ImageFileExtensions[fileType];
                    foreach (string fileExtension in fileExtensions)
                    {
                        if (pattern != string.Empty)
                        {
                            pattern += "|";
                        }
                        pattern += @"(\." + fileExtension + @"$)";
                    }
                }
            }

            // An empty mask yields "^$", which matches only an empty name, so no file passes the
            // type filter.
            if (pattern == string.Empty)
            {
                pattern = "^$";
            }

            return new Regex(pattern, RegexOptions.IgnoreCase);
        }

        private string GetFileFilter(string title, ImageFileTypes imageFileTypes)
        {
            // Builds one description|pattern pair for an OpenFileDialog filter from the type's
            // extensions.
            string filter = GetFileTypesExtensions(imageFileTypes);
            return (title + " files: (" + filter + ")|" + filter);
        }

        public static string GetFileTypesExtensions(ImageFileTypes imageFileTypes)
        {
            string extensions = string.Empty;

            // Same walk as GetFileTypesRegex, but it produces wildcard patterns: TIF gives
            // "*.tif;*.tiff" and an empty mask gives an empty string.
            foreach (ImageFileTypes fileType in Enum.GetValues(typeof(ImageFileTypes)))
            {
                if ((fileType & imageFileTypes) != 0)
                {
                    List<string> fileExtensions = ImageFileExtensions[fileType];
                    foreach (string fileExtension in fileExtensions)
                    {
                        if (extensions != string.Empty)
                        {
                            extensions += ";";
                        }
                        extensions += "*." + fileExtension;
                    }
                }
            }
            return extensions;
        }

        private void RaiseFolderChanged(FolderChangedArgs e)
        {
            // When ToolkitManager reports InvokeRequired, the event goes to
            // ToolkitManager.BeginInvoke and is not run here. Otherwise the handlers run on this
            // thread, inside any lock the caller holds.
            if (FolderChanged != null)
            {
                if (ToolkitManager.InvokeRequired)
                {
                    ToolkitManager.BeginInvoke(FolderChanged, this, e);
                    return;
                }

                FolderChanged(this, e);
            }
        }
        #endregion

        #region ISerialize Implementation

        public int ClassVersion
        {
            // Passed back to Deserialize as classVersion, which does not use it.
            get { return 1; }
        }

        public void Serialize(Serializer serializer)
        {
            serializer.Write("DeleteFiles", m_DeleteFiles);
            serializer.Write("DuplexImages", m_DuplexImages);
            serializer.Write("FileOrdering", m_FileOrdering);
            // A null path is stored as an empty string.
            serializer.Write("FolderPath", Folder.Pathname != null ? Folder.Pathname : string.Empty);
            if (m_BookmarkInfo != null)
            {
                try
                {
                    // LastWriteTime is read before anything is written. If it throws an
                    // IOException, no name is written without its time, and the empty pair is
                    // written instead.
                    DateTime lastWriteTime = m_BookmarkInfo.LastWriteTime;
                    serializer.Write("BookmarkName", m_BookmarkInfo.Name);
                    serializer.Write("BookmarkLastWriteTime", lastWriteTime);
                }
                catch (IOException)
                {
                    serializer.Write("BookmarkName", string.Empty);
                    serializer.Write("BookmarkLastWriteTime", DateTime.MinValue);
                }
            }
            else
            {
                serializer.Write("BookmarkName", string.Empty);
                serializer.Write("BookmarkLastWriteTime", DateTime.MinValue);
            }

            serializer.Write("BookmarkPassed", m_BookmarkPassed);
            serializer.Write("DefaultScannerName", m_DefaultScannerName);
            serializer.Write("SortOrder", m_SortOrder);
            serializer.Write("StopOnError", m_StopOnError);
            serializer.Write("WaitForFiles", m_WaitForFiles);
            serializer.Write("ImageFileTypes", m_ImageFileTypes);
            serializer.Write("Active", m_Active);
            serializer.Write("VrsCmdSettings", m_VrsCmdSettings);
            // Only the pattern text is stored; Deserialize rebuilds the regex with IgnoreCase.
            serializer.Write("FilePassThrough", m_FilePassThroughRegex.ToString());
            serializer.Write("NewSheetPerFile", m_NewSheetPerFile);
            serializer.Write("ShowWarningMessage", m_ShowWarningMessage);
        }

        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            // Runs inside a Transaction, so the setters below, each of which resets and refreshes,
            // lead to a single Refresh at the end. That refresh positions from the bookmark, which
            // is set last.
            Transaction(delegate()
            {
                DeleteFiles = deserializer.Read<bool>("DeleteFiles");
                DuplexImages = deserializer.Read<bool>("DuplexImages");
                FileOrdering = deserializer.Read<FileOrdering>("FileOrdering");
                string folderPath = deserializer.Read<string>("FolderPath");
                // A stored folder that is empty or no longer exists is replaced by
                // ToolkitManager.FolderScanFolderPath.
                if (!string.IsNullOrEmpty(folderPath) && Directory.Exists(folderPath))
                {
                    FolderPath = folderPath;
                }
                else
                {
                    FolderPath = ToolkitManager.FolderScanFolderPath;
                }

                // The bookmark values are held in locals until all the setters have run.
                string bookmarkName = deserializer.Read<string>("BookmarkName");
                DateTime bookmarkLastWriteTime = deserializer.Read<DateTime>("BookmarkLastWriteTime");
                bool bookmarkPassed = deserializer.Read<bool>("BookmarkPassed");
                DefaultScannerName = deserializer.Read<string>("DefaultScannerName");
                SortOrder = deserializer.Read<SortOrder>("SortOrder");
                StopOnError = deserializer.Read<bool>("StopOnError");
                WaitForFiles = deserializer.Read<bool>("WaitForFiles");
                ImageFileTypes = deserializer.Read<ImageFileTypes>("ImageFileTypes");
                Active = deserializer.Read<bool>("Active");
                VrsCmdSettings = deserializer.Read<VrsCmdSettings>("VrsCmdSettings");
                String filePassThrough = deserializer.Read<string>("FilePassThrough");
                FilePassThroughRegex = new Regex(filePassThrough, RegexOptions.IgnoreCase);
                NewSheetPerFile = deserializer.Read<bool>("NewSheetPerFile");
                ShowWarningMessage = deserializer.Read<bool>("ShowWarningMessage");

                // An empty name means no bookmark, so the closing Refresh starts at the first
                // file.
                if( bookmarkName == string.Empty)
                {
                    m_BookmarkInfo = null;
                    return;
                }
                

                // An empty file with the bookmark's name is created in the temp image folder. This
                // gives a FileInfo carrying that name and the stored write time, which
                // FileComparisonMethod can compare with the listed files.
                string bookmarkNamePathname = Path.Combine(ToolkitManager.TempImageFolder, bookmarkName);

                String folderName = Path.GetDirectoryName(bookmarkNamePathname);
                if (!Directory.Exists(folderName))
                {
                    Directory.CreateDirectory(folderName);
                }

                FileStream bookmarkNameFileStream = File.Create(bookmarkNamePathname);
                bookmarkNameFileStream.Close();
                m_BookmarkInfo = new FileInfo(bookmarkNamePathname);
                // It is set after the settings are read (their setters reset the bookmark), and
                // the transaction's closing Refresh then places the position from it.
                m_BookmarkInfo.LastWriteTime = bookmarkLastWriteTime;
                // Restores whether the bookmarked file was finished, which decides whether
                // FindBookmarkInfo places the position on it or after it.
                m_BookmarkPassed = bookmarkPassed;


            });
        }
        #endregion
    }
}
