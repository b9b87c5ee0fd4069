/*
 * Represents one scanned page held on disk inside a document and batch. Its data lives in a
 * PageInfo, and its output, master and thumbnail images map to paths in per-job, per-batch image
 * storage. The scanning constructor and Rescan save the images under a name built from the page
 * sequence number, refresh the thumbnail database and turn detected barcodes into BarCodeResult
 * entries; InitAfterDeserialize rebuilds the same paths for a page loaded back, and
 * DeinitAfterSerialize drops the document link and page data. The constructor, Rescan, Clone,
 * CorrectFileNames and DeleteImages do their file work under SyncRoot, a per-instance lock that
 * GetSyncRoot finds through the Page.Tag back link set by the Page setter. The batch path and job
 * name are also kept as cleanup tags, so DeleteImages can still reach the files once no document
 * is attached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using NotImplementedException = System.NotImplementedException;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Galtarix.VRS.UI.Common.JobBaseManager;
using Image = Galtarix.Eclipse.Toolkit.Pages.Image;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Page object that can be used across remoting boundaries (MarshalByRefObject). Page data is
    /// kept in PageInfo, while the thumbnail buffer, mark flag, lock object and cleanup tags live
    /// only on the instance.
    /// </summary>
    public class DiskPage: MarshalByRefObject, Base.IPageEx, EclipseModule.Page
    {
        public static readonly string DefaultSeparator = ";";
        /// <summary>
        /// Characters ExtractBarCodes splits a barcode value on (newline, carriage return, tab,
        /// semicolon), so one detected barcode can yield several fields.
        /// </summary>
        private static readonly char[] Separators = new char[] { '\n', '\r', '\t', ';' };
        /// <summary>
        /// Starts as an empty PageInfo so the scanning constructor can fill Properties and numbers
        /// straight away; the other internal constructor replaces it.
        /// </summary>
        private PageInfo _pageInfo = new PageInfo();

        /// <summary>
        /// Back link to the owning document. OfBatch dereferences it, so it must be non-null before
        /// any batch path or job name is read; DeinitAfterSerialize and Clone leave it null.
        /// </summary>
        private DiskDocument _ofDocument;

        private byte[] m_ThumbnailBuffer;
        private bool m_Marked;

        public PageInfo PageInfo {
            get { return _pageInfo; }
            set { _pageInfo = value; }
        }
        public DiskDocument OfDocument {
            get { return _ofDocument; } 
            internal set { _ofDocument = value; }
        }
        public DiskBatch OfBatch {
            get { return _ofDocument.OfBatch; }
        }
        /// <summary>
        /// Batch path and job name recorded whenever the page is saved or loaded. They are kept
        /// apart from the document link so DeleteImages can still find the page's files after the
        /// page has been detached or cloned.
        /// </summary>
        private string _CleanupTagBatchPath = string.Empty;
        internal string CleanupTagBatchPath {
            get { return _CleanupTagBatchPath; }
            set { _CleanupTagBatchPath = value; }
        }
        internal string CleanupTagJobName { get; set; }

        /// <summary>
        /// Number that Paths.PageFileName turns into the base name of the page's files; changing it
        /// renames nothing, CorrectFileNames is what brings files in line with it.
        /// </summary>
        internal int PageSeqNumber { get { return PageInfo.PageSeqNumber; } set { PageInfo.PageSeqNumber = value; } }
        public string OutputFileName { 
            get {
                return PageInfo.OutputFileName; 
            }
        }
        public int SheetNumber { 
            get { 
                return PageInfo.Page.SheetNumber;
            } 
            set { 
                PageInfo.Page.SheetNumber = value; 
            } 
        }
        public int Number {
            get { return PageInfo.Number; }
            set { PageInfo.Number = value; }
        }
        public bool Selected { 
            get {
                return PageInfo.Selected; 
            } 
            set {
                PageInfo.Selected = value; 
            } 
        }
        public Size OutputImageSize { 
            get {
                return PageInfo.Page.OutputImage.SizeInPixels; 
            } 
        }
        public ColorMode OutputImageColorMode {
            get {
                return PageInfo.Page.OutputImage.ColorMode;
            }
        }
        public ColorMode MasterImageColorMode {
            get {
                return PageInfo.Page.MasterImage.ColorMode;
            }
        }
        public byte[] ThumbnailBuffer {
            get {
                return m_ThumbnailBuffer; 
            }
            set { 
                m_ThumbnailBuffer = value; 
            } 
        }
        public DateTime CreationDateTime { 
            get {
                return PageInfo.CreationDateTime;
            } 
            set {
                PageInfo.CreationDateTime = value; 
            } 
        }
        public bool Marked { get { return m_Marked; } set { m_Marked = value; } }
        public bool IsCropped { 
            get { 
                return PageInfo.IsCropped; 
            } 
            set { 
                PageInfo.IsCropped = value; 
            } 
        }
        /// <summary>
        /// Setting a Page also sets its Tag to this object, which GetSyncRoot relies on to find the
        /// owning DiskPage; a null value just clears PageInfo.Page.
        /// </summary>
        public Page Page {
            get { 
                return PageInfo.Page; 
            } 
            set {
                PageInfo.Page = value;
                if (PageInfo.Page != null) { PageInfo.Page.Tag = this; } 
            } 
        }
        public string ScanProfile { 
            get {
                return PageInfo.ScanProfile;
            } 
        }
        public IDictionary<string, string> Properties {
            get { return PageInfo.Properties; }
        }
        /// <summary>
        /// Wraps whatever list PageInfo.BarCodes holds at the time of the call; if ExtractBarCodes
        /// later replaces that list, an earlier wrapper keeps showing the old one.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<BarCodeResult> BarCodes
        {
            get {
                return PageInfo.BarCodes.AsReadOnly();
            }
        }

        private object m_syncRoot = new object();
        public object SyncRoot { get { return m_syncRoot; } }
        /// <summary>
        /// Returns the lock object of the DiskPage found in page.Tag. For a null page, or one whose
        /// Tag is not a DiskPage, it returns the SyncRoot of a new DiskPage, a fresh object that no
        /// other caller shares.
        /// </summary>
        public static object GetSyncRoot(Page page)
        {
            DiskPage dp = null;
            if (page != null && page.Tag is DiskPage)
                dp = page.Tag as DiskPage;

            if (dp == null)
                return new DiskPage().SyncRoot;
            else
                return dp.SyncRoot;
        }

        public DiskPage() { }

        /// <summary>
        /// Wraps an existing PageInfo without saving any file; passing its Page back through the
        /// Page setter restores the Tag back link.
        /// </summary>
        internal DiskPage(DiskDocument document, PageInfo pageInfo) {
            _ofDocument = document;
            PageInfo = pageInfo;
            Page = this.PageInfo.Page;
        }
        /// <summary>
        /// Re-attaches a deserialized page to its document and points its output, master and
        /// thumbnail images at the paths storage gives for the current job name, batch path and
        /// sequence number. Each saved flag is read before Filename is set and written back after,
        /// so it ends as it was whatever the setter does to it.
        /// </summary>
        internal void InitAfterDeserialize(DiskDocument document, IFormatter formatter, Stream stream) {
            _ofDocument = document;
            IImageStorage storage = Storage.GetImage(StorageMode.KeepOnDisk);
            var pn = OfBatch.Header.JobName;
            var pb = OfBatch.BatchPath;
            var pf = Paths.PageFileName(PageInfo.PageSeqNumber);
            PageInfo.OutputFileName = storage.GetPageImagePath(pn, pb, pf, PageMetaData.Output);
            var saveFlag = PageInfo.Page.OutputImage.IsSaved;
            PageInfo.Page.OutputImage.Filename = PageInfo.OutputFileName;
            PageInfo.Page.OutputImage.IsSaved = saveFlag;
            // Master and thumbnail images are optional; only those present get a new path.
            if (PageInfo.Page.MasterImage != null) {
                saveFlag = PageInfo.Page.MasterImage.IsSaved;
                PageInfo.Page.MasterImage.Filename = storage.GetPageImagePath(pn, pb, pf, PageMetaData.Master);
                PageInfo.Page.MasterImage.IsSaved = saveFlag;
            }
            if (Page.ThumbnailImage != null) {
                saveFlag = Page.ThumbnailImage.IsSaved;
                Page.ThumbnailImage.Filename = storage.GetPageImagePath(pn, pb, pf, PageMetaData.Thumbnail);
                Page.ThumbnailImage.IsSaved = saveFlag;
            }
            // Tags are refreshed here so DeleteImages works even if the document link is cleared
            // later.
            CleanupTagBatchPath = OfBatch.BatchPath;
            CleanupTagJobName = OfBatch.Header.JobName;
        }
        /// <summary>
        /// Detaches the page after it has been written out: it clears the document link, thumbnail
        /// buffer, barcodes and VRS data, calls DeleteData on the Page and removes it. Afterwards
        /// OfBatch and members that read PageInfo.Page throw NullReferenceException until a Page is
        /// set again; the cleanup tags stay.
        /// </summary>
        public void DeinitAfterSerialize() {
            _ofDocument = null;
            ThumbnailBuffer = null;
            PageInfo.BarCodes.Clear();
            if (PageInfo.Page != null) {
                PageInfo.Page.VrsResults = null;
                PageInfo.Page.VrsCmdSettings = null;
                PageInfo.Page.OriginalVrsCmdSettings = null;
                PageInfo.Page.DeleteData();
                PageInfo.Page = null;
            }
        }
        /// <summary>
        /// Adds a newly scanned page. It records numbers, scan profile and creation time, then
        /// under the page lock saves the output image into the batch's storage under the name from
        /// the sequence number. The master is saved only when it exists and saveMasterImage is
        /// Always. It then refreshes the thumbnail database and sets the thumbnail path as saved.
        /// The document must be assigned before the lock block because every path is built from
        /// OfBatch.
        /// </summary>
        internal DiskPage(DiskDocument document, Page page, int pageNumber, int pageSeqNumber, SaveMasterImage saveMasterImage, List<BarcodeDetected> barcodes, string scanProfile) {
            // The InputFileName property holds the input file's name without folder or extension,
            // e.g. in/p001.tif gives p001; a null or empty path is stored as it is.
            var _pageInputFilePath = page.InputFilePath;
            if (!string.IsNullOrEmpty(_pageInputFilePath))
                _pageInputFilePath = System.IO.Path.GetFileNameWithoutExtension(_pageInputFilePath);
            PageInfo.Properties.Add("InputFileName", _pageInputFilePath);
            PageInfo.Number = pageNumber;
            PageInfo.PageSeqNumber = pageSeqNumber;
            _ofDocument = document;
            Page = page;
            PageInfo.CreationDateTime = DateTime.Now;
            PageInfo.ScanProfile = scanProfile;
            lock (this.SyncRoot) {
                IImageStorage storage = Storage.GetImage(StorageMode.KeepOnDisk);
                // Saved flag is captured before the file name changes and restored afterwards, so
                // moving the image into storage leaves it unchanged.
                var saveFlag = PageInfo.Page.OutputImage.IsSaved;
                var isColorOrGray = PageInfo.Page.MasterImage != null && saveMasterImage == SaveMasterImage.Always;
                PageInfo.OutputFileName = storage.SavePageImage(
                    PageInfo.Page.OutputImage.Filename, OfBatch.OfJob.Name, OfBatch.BatchPath,
                    Paths.PageFileName(PageInfo.PageSeqNumber), false, PageMetaData.Output);
                PageInfo.Page.OutputImage.Filename = PageInfo.OutputFileName;
                PageInfo.Page.OutputImage.IsSaved = saveFlag;

                if (isColorOrGray) {
                    saveFlag = PageInfo.Page.MasterImage.IsSaved;
                    PageInfo.Page.MasterImage.Filename = storage.SavePageImage(
                        PageInfo.Page.MasterImage.Filename, OfBatch.OfJob.Name, OfBatch.BatchPath,
                        Paths.PageFileName(PageInfo.PageSeqNumber), false, PageMetaData.Master);
                    PageInfo.Page.MasterImage.IsSaved = saveFlag;
                }
                // The thumbnail database is refreshed after the output and master images have been
                // stored; only then is the thumbnail's path taken from storage and flagged as
                // saved.
                ThumbDbManager.Instance.RefreshThumbnail(this);

                Page.ThumbnailImage.Filename = storage.GetPageImagePath(
                    OfBatch.Header.JobName, OfBatch.BatchPath,
                    Paths.PageFileName(PageInfo.PageSeqNumber), PageMetaData.Thumbnail);
                page.ThumbnailImage.IsSaved = true;
            }
            // Runs outside the lock; here barcodes is a List<BarcodeDetected>, so its values are
            // parsed into fields.
            ExtractBarCodes(barcodes);
            CleanupTagBatchPath = OfBatch.BatchPath;
            CleanupTagJobName = OfBatch.Header.JobName;
        }
        /// <summary>
        /// Replaces this page's image with a new scan while keeping the object. The output image is
        /// saved under the name from pageSeqNumber, and PageInfo.OutputFileName is updated in every
        /// case. Only with overwrite true are the Page's own output and master file names pointed
        /// at storage and the master saved. The thumbnail is refreshed and its path set either way.
        /// barcodes may be a ready IList&lt;BarCodeResult&gt; or a List&lt;BarcodeDetected&gt;.
        /// </summary>
        internal void Rescan(
            Page page, int pageSeqNumber, SaveMasterImage saveMasterImage, object barcodes, string scanProfile,
            bool overwrite) {
            PageInfo.PageSeqNumber = pageSeqNumber;

            Page = page;
            PageInfo.ScanProfile = scanProfile;
            lock (this.SyncRoot) {
                #region output file name
                var pageFileName = Paths.PageFileName(PageInfo.PageSeqNumber);
                var outPath = Storage.GetImage(StorageMode.KeepOnDisk).GetPageImagePath(OfBatch.Header.JobName,
                    OfBatch.BatchPath, pageFileName, PageMetaData.Output);

                PageInfo.OutputFileName = Storage.GetImage(StorageMode.KeepOnDisk).SavePageImage(
                        PageInfo.Page.OutputImage.Filename, OfBatch.OfJob.Name, OfBatch.BatchPath, pageFileName, false, PageMetaData.Output);
                #endregion

                // Without overwrite, the Page's output image keeps its previous file name even
                // though OutputFileName now names the stored copy.
                if (overwrite) {
                    var saveFlag = PageInfo.Page.OutputImage.IsSaved;
                    var isColorOrGray = PageInfo.Page.MasterImage != null && saveMasterImage == SaveMasterImage.Always;
                    PageInfo.Page.OutputImage.Filename = PageInfo.OutputFileName;
                    PageInfo.Page.OutputImage.IsSaved = saveFlag;
                    if (isColorOrGray) {
                        saveFlag = PageInfo.Page.MasterImage.IsSaved;
                        PageInfo.Page.MasterImage.Filename = Storage.GetImage(StorageMode.KeepOnDisk).SavePageImage(
                            PageInfo.Page.MasterImage.Filename, OfBatch.OfJob.Name, OfBatch.BatchPath, Paths.PageFileName(PageInfo.PageSeqNumber), false, PageMetaData.Master);

                        PageInfo.Page.MasterImage.IsSaved = saveFlag;
                    }
                }
                ThumbDbManager.Instance.RefreshThumbnail(this);
                page.ThumbnailImage.Filename = Storage.GetImage(StorageMode.KeepOnDisk).GetPageImagePath(
                    OfBatch.Header.JobName, OfBatch.BatchPath, Paths.PageFileName(PageInfo.PageSeqNumber),
                    PageMetaData.Thumbnail);
                page.ThumbnailImage.IsSaved = true;
            }
            ExtractBarCodes(barcodes);
            CleanupTagBatchPath = OfBatch.BatchPath;
            CleanupTagJobName = OfBatch.Header.JobName;
        }
        /// <summary>
        /// Fills PageInfo.BarCodes. An IList&lt;BarCodeResult&gt; is copied into a new list.
        /// Otherwise the list is cleared and, for a List&lt;BarcodeDetected&gt;, each non-empty
        /// value is split into fields that all carry the index of their barcode. Null or any other
        /// type leaves the list empty.
        /// </summary>
        private void ExtractBarCodes(object data) {
            if (data is IList<BarCodeResult>) {
                this.PageInfo.BarCodes = new List<BarCodeResult>(data as IList<BarCodeResult>);
            } else {
                this.PageInfo.BarCodes.Clear();

                if (data == null || !(data is List<BarcodeDetected>)) { return; }

                var barcodeDetected = data as List<BarcodeDetected>;

                if (barcodeDetected.Count <= 0) { return; }

                for (int i = 0; i < barcodeDetected.Count; i++) {
                    if (!string.IsNullOrEmpty(barcodeDetected[i].Value)) {
                        // CRLF is folded to CR first so a Windows line break gives one split
                        // instead of an empty field: "A\r\nB;C" becomes "A\rB;C" and yields A, B
                        // and C. Adjacent separators, as in "A;;B", still yield an empty field.
                        string[] tempFileds2 = barcodeDetected[i].Value.Replace("\r\n", "\r").Split(Separators);
                        var type = barcodeDetected[i].BarcodeType;
                        foreach (string tempVal in tempFileds2) {
                            PageInfo.BarCodes.Add(new BarCodeResult(i, tempVal, type));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Color change, rotation and auto-rotation are passed to the JobsManager singleton along
        /// with this page.
        /// </summary>
        internal bool SetOutputColor(ColorMode newColorMode) {
            return JobsManager.GetInstance().SetOutputColor(this, newColorMode);
        }
        internal void RotatePage(CorrectionsSettingsID rotateAngle) {
            JobsManager.GetInstance().Rotate(this, rotateAngle);
        }

        internal VrsCorrectionData AutoRotatePage() {
            return JobsManager.GetInstance().AutoRotate(this, null);
        }


        /// <summary>
        /// Makes a detached copy. The clone has no document and sequence number 0, is not selected,
        /// keeps the crop state and barcodes, and gets a negated sheet number (sheet 3 becomes -3).
        /// Its output, master and thumbnail images are copied to random names in their own folders.
        /// The cleanup tags are copied, so DeleteImages on the clone calls Storage.DeletePageImages
        /// with the source's job and batch.
        /// </summary>
        internal DiskPage Clone() {
            DiskPage page = new DiskPage();
            lock (this.SyncRoot) {
                // OfDocument is tested first because OfBatch dereferences it.
                if (this.OfDocument != null && this.OfBatch != null) {
                    var imageStorage = Storage.GetImage(StorageMode.KeepOnDisk);
                    imageStorage.GetPageImage(this.OfBatch.Header.JobName, this.OfBatch.BatchPath, Path.GetFileName(this.PageInfo.OutputFileName), PageMetaData.Output);

                    if (this.PageInfo.Page.MasterImage != null) {

                        imageStorage.GetPageImage(this.OfBatch.Header.JobName, this.OfBatch.BatchPath, Path.GetFileName(this.PageInfo.Page.MasterImage.Filename), PageMetaData.Master);
                    }
                    imageStorage.GetPageImage(this.OfBatch.Header.JobName, this.OfBatch.BatchPath, Path.GetFileName(this.PageInfo.OutputFileName), PageMetaData.Thumbnail);
                }

                page._ofDocument = null;
                page.PageInfo.Number = Number;
                page.PageInfo.PageSeqNumber = 0;
                page.PageInfo.Selected = false;
                page.PageInfo.IsCropped = this.PageInfo.IsCropped;
                page.Page = this.PageInfo.Page.Clone();

                if (this.PageInfo.IsCropped) {
                    page.Page.OutputImage.SizeInPixels = this.Page.OutputImage.SizeInPixels; // update the image size
                }

                page.PageInfo.CreationDateTime = DateTime.Now;
                page.PageInfo.Page.SheetNumber = -SheetNumber;
                page.PageInfo.Page.OutputImage.Copy(CreateRandomFileName(page.PageInfo.Page.OutputImage));
                // OutputFileName is read back from the image after Copy, so it follows the name
                // the copy was given.
                page.PageInfo.OutputFileName = page.PageInfo.Page.OutputImage.Filename;
                page.PageInfo.BarCodes = new List<BarCodeResult>(this.PageInfo.BarCodes);
                if (page.PageInfo.Page.MasterImage != null) {
                    page.PageInfo.Page.MasterImage.Copy(CreateRandomFileName(page.PageInfo.Page.MasterImage));
                }

                if (page.PageInfo.Page.ThumbnailImage != null) {
                    page.PageInfo.Page.ThumbnailImage.Copy(CreateRandomFileName(page.PageInfo.Page.ThumbnailImage));
                }
            }
            page.CleanupTagBatchPath = CleanupTagBatchPath;
            page.CleanupTagJobName = CleanupTagJobName;
            return page;
        }

        /// <summary>
        /// Moves the page's files under the name for the current sequence number. Nothing happens
        /// unless the output file exists and its name does not already end with that name, ignoring
        /// case. Then the output, master and thumbnail are saved again under it with the flag true,
        /// the latter two only if their files exist. E.g. a page renumbered from sequence 5 to 3
        /// still has files named for 5, so they are saved under the name for 3.
        /// </summary>
        internal void CorrectFileNames() {
            lock (this.SyncRoot) {
                var flag = PageInfo.Page.MasterImage != null;
                var saveFlag = PageInfo.Page.OutputImage.IsSaved;
                var storage = Storage.GetImage(StorageMode.KeepOnDisk);
                var pageName = Paths.PageFileName(PageInfo.PageSeqNumber);
                // Check if file with expected name exists and if it's not already the same, then save this old file with new name
                if (File.Exists(PageInfo.Page.OutputImage.Filename) && !PageInfo.Page.OutputImage.Filename.EndsWith(pageName, StringComparison.InvariantCultureIgnoreCase))
                {
                    PageInfo.OutputFileName = storage.SavePageImage(
                        PageInfo.Page.OutputImage.Filename, OfBatch.OfJob.Name, OfBatch.BatchPath, pageName, true, PageMetaData.Output);
                    PageInfo.Page.OutputImage.Filename = PageInfo.OutputFileName;
                    PageInfo.Page.OutputImage.IsSaved = saveFlag;
                    if (flag && File.Exists(PageInfo.Page.MasterImage.Filename))
                    {
                        saveFlag = PageInfo.Page.MasterImage.IsSaved;
                        PageInfo.Page.MasterImage.Filename = storage.SavePageImage(
                            PageInfo.Page.MasterImage.Filename, OfBatch.OfJob.Name, OfBatch.BatchPath, pageName, true, PageMetaData.Master);

                        PageInfo.Page.MasterImage.IsSaved = saveFlag;
                    }

                    if (File.Exists(PageInfo.Page.ThumbnailImage.Filename))
                    {
                        saveFlag = PageInfo.Page.ThumbnailImage.IsSaved;
                        PageInfo.Page.ThumbnailImage.Filename = storage.SavePageImage(
                            PageInfo.Page.ThumbnailImage.Filename, OfBatch.OfJob.Name, OfBatch.BatchPath, pageName, true, PageMetaData.Thumbnail);
                        PageInfo.Page.ThumbnailImage.IsSaved = saveFlag;
                    }

                }
            }
        }
        /// <summary>
        /// Builds a path in the same folder as the image with a name from Path.GetRandomFileName,
        /// an 8.3-style random name; a null image gives an empty string.
        /// </summary>
        private static string CreateRandomFileName(Image theImage) {
            if (theImage == null) {
                return string.Empty;
            }

            var dirPath = Path.GetDirectoryName(theImage.Filename);
            var randomFileName = Path.GetRandomFileName();
            return Path.Combine(dirPath, randomFileName);
        }

        /// <summary>
        /// Deletes through storage with the document's job and batch when attached, otherwise with
        /// the cleanup tags. Only when the cleanup batch path is also empty does it drop each
        /// image's data and delete its file directly if the file exists.
        /// </summary>
        public void DeleteImages()
        {
          lock (this.SyncRoot) {
            if (this.OfDocument != null && this.OfBatch != null)
              Storage.DeletePageImages(
                  this.PageInfo.Page, this.OfBatch.OfJob.Name, this.OfBatch.BatchPath);
            else if (!string.IsNullOrEmpty(CleanupTagBatchPath))
              Storage.DeletePageImages(this.PageInfo.Page, CleanupTagJobName, CleanupTagBatchPath);
            else
              foreach (Image image in this.PageInfo.Page.Images)
              {
                image.DeleteData();
                if (File.Exists(image.Pathname))
                  image.DeleteFile();
              }
          }
        }

        /// <summary>
        /// Rebuilds the page's entry in the thumbnail database, then discards the thumbnail
        /// ImageUtility holds for the output file name; it returns true in every case.
        /// </summary>
        public bool RefreshThumbnail() {
            ThumbDbManager.Instance.RefreshThumbnail(this);
            ImageUtility.DiscardThumbnail(this.PageInfo.OutputFileName);
            return true;
        }

        /// <summary>
        /// Gets the thumbnail of this page.
        /// </summary>
        /// <param name="thumbnailSize">The requested thumbnail canvas size</param>
        /// <returns>The thumbnail image, or null if no thumbnail buffer is available</returns>
        public Bitmap GetThumbnail(int thumbnailSize) {
            // The buffer comes from the thumbnail database, not from the ThumbnailBuffer property.
            byte[] buffer = ThumbDbManager.Instance.GetThumbnailBuffer(this);
            if (buffer == null)
                return null;
            return ImageUtility.QueryThumbnail(buffer, this.PageInfo.OutputFileName, thumbnailSize);
        }
        #region IPage Members


        EclipseModule.Document EclipseModule.Page.Document {
            get { throw new NotImplementedException(); }
        }

        string EclipseModule.Page.CustomStorageString(ref string strName) {
            throw new NotImplementedException();
        }

        string EclipseModule.Page.EndorsingString {
            get { throw new NotImplementedException(); }
        }

        string EclipseModule.Page.Extension {
            get { throw new NotImplementedException(); }
        }

        string EclipseModule.Page.FileName {
            get { throw new NotImplementedException(); }
        }

        int EclipseModule.Page.ID {
            get { throw new NotImplementedException(); }
        }

        string EclipseModule.Page.ImageAddress {
            get { throw new NotImplementedException(); }
        }

        int EclipseModule.Page.ImportOrderNumber {
            get { throw new NotImplementedException(); }
        }

        string EclipseModule.Page.Note {
            get {
                throw new NotImplementedException();
            }
            set {
                throw new NotImplementedException();
            }
        }

        int EclipseModule.Page.OrderNumber {
            get { throw new NotImplementedException(); }
        }

        string EclipseModule.Page.OriginalFileName {
            get {
                throw new NotImplementedException();
            }
            set {
                throw new NotImplementedException();
            }
        }

        int EclipseModule.Page.RegistrationConfidence {
            get { throw new NotImplementedException(); }
        }

        bool EclipseModule.Page.Rejected {
            get {
                throw new NotImplementedException();
            }
            set {
                throw new NotImplementedException();
            }
        }

        int EclipseModule.Page.RollNumber {
            get { throw new NotImplementedException(); }
        }

        void EclipseModule.Page.MoveToDocument(ref EclipseModule.Document oDocument, ref EclipseModule.Page oNextPage) {
            throw new NotImplementedException();
        }

        void EclipseModule.Page.MoveToLoose(ref EclipseModule.Page oNextPage) {
            throw new NotImplementedException();
        }



        #endregion

        /// <summary>
        /// Returning null gives this remoted object no lease, so .NET Remoting never expires it on
        /// lease timeout.
        /// </summary>
        public override object InitializeLifetimeService() {
            return null;
        }


    }
}
