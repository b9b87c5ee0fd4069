using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.ScannerSetting;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Common;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
using Galtarix.VRS.UI.Common.Tools;
using Page = Galtarix.Eclipse.Toolkit.Pages.Page;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// One document of a disk batch, reached across remoting: its DocumentInfo (number, index
    /// values, zones, cached barcodes) and its ordered pages. Page numbers are 1-based positions
    /// in the document and are given again after every change of the page list.
    /// </summary>
    public class DiskDocument : MarshalByRefObject, IDocument, EclipseModule.Document
    {
        private DocumentInfo _documentInfo;
        private DiskBatch _ofBatch;
        private ObservableList<DiskPage> _pages = new ObservableList<DiskPage>();
        private bool _pagesCollectionChanged;
        private bool _marked;

        public DocumentInfo DocumentInfo
        {
            get { return _documentInfo; }
        }

        public DiskBatch OfBatch
        {
            get { return _ofBatch; }
            internal set { _ofBatch = value; }
        }

        public int Number
        {
            get { return _documentInfo.Number; }
            set
            {
                _documentInfo.Number = value;
                _documentInfo.Name = value.ToString();
            }
        }

        public DateTime CreationDateTime
        {
            get { return _documentInfo.CreationDateTime; }
        }

        public bool Selected
        {
            get { return _documentInfo.Selected; }
            set { _documentInfo.Selected = value; }
        }

        public bool Marked
        {
            get { return _marked; }
            set { _marked = value; }
        }

        /// <summary>
        /// Set by any insert, delete or move of pages; DiskBatch.Changed reads and resets it.
        /// </summary>
        public bool PagesCollectionChanged
        {
            get { return _pagesCollectionChanged; }
            set { _pagesCollectionChanged = value; }
        }

        /// <summary>
        /// While set (only during an export with "delete first page when releasing"), PageCount and
        /// GetPage leave out the pages of the document's first sheet.
        /// </summary>
        public bool IsTemporaryDeleteFirstSheet { get; set; }

        public ReadOnlyCollection<DiskPage> Pages
        {
            get { return _pages.AsReadOnly(); }
        }

        public int PageCount
        {
            get { return ExportedPages().Count; }
        }

        public SimplifiedDictionary<string, string> OdbcIndexValues
        {
            get { return _documentInfo.OdbcIndexValues; }
            set { _documentInfo.OdbcIndexValues = value; }
        }

        /// <summary>
        /// The index fields of the document's job, as the validation scripts see them.
        /// </summary>
        public EclipseModule.IndexFields IndexFields
        {
            get { return OfBatch.OfJob.EclipseModuleIndexFields; }
        }

        public DiskDocument(DiskBatch batch, int documentNumber)
        {
            _ofBatch = batch;
            _documentInfo = new DocumentInfo();
            _documentInfo.CreationDateTime = DateTime.Now;
            Number = documentNumber;
            _pages.CollectionChanged += Pages_CollectionChanged;
        }

        /// <summary>
        /// Wraps a loaded DocumentInfo; its pages become DiskPages of this document.
        /// </summary>
        public DiskDocument(DiskBatch batch, DocumentInfo documentInfo)
        {
            _ofBatch = batch;
            _documentInfo = documentInfo;
            foreach (PageInfo pageInfo in documentInfo.Pages)
                _pages.Add(new DiskPage(this, pageInfo));
            _pages.CollectionChanged += Pages_CollectionChanged;
        }

        private void Pages_CollectionChanged(object sender, EventArgs e)
        {
            _pagesCollectionChanged = true;
        }

        #region Pages

        private List<DiskPage> ExportedPages()
        {
            if (!IsTemporaryDeleteFirstSheet || _pages.Count == 0)
                return _pages;
            int firstSheet = _pages[0].SheetNumber;
            return _pages.Where(p => p.SheetNumber != firstSheet).ToList();
        }

        /// <summary>
        /// Page numbers are 1-based; a number out of range gives null.
        /// </summary>
        public DiskPage GetPage(int pageNumber)
        {
            List<DiskPage> pages = ExportedPages();
            return (pageNumber > 0 && pageNumber <= pages.Count) ? pages[pageNumber - 1] : null;
        }

        public List<PageInfo> GetPagesInfo(IList<DiskPage> pages)
        {
            return pages.Select(p => p.PageInfo).ToList();
        }

        private void RenumberPages()
        {
            for (int i = 0; i < _pages.Count; i++)
                _pages[i].PageInfo.Number = i + 1;
            _pagesCollectionChanged = true;
        }

        public static void ValidatePageNumber(int pageNumber)
        {
            if (pageNumber < 1)
                throw ExceptionFactory.CreateException(ImageExceptionEnum.PageNumberTooSmallException,
                  new Dictionary<ImageExceptionParamEnum, object> { { ImageExceptionParamEnum.MinimumPageNumber, 1 } });
        }

        public static void ValidatePageCount(int pageCount)
        {
        }

        /// <summary>
        /// Creates the page of a new scan at the end of the document.
        /// </summary>
        internal DiskPage AppendPage(Page page, int pageSeqNumber, SaveMasterImage saveMasterImage, List<BarcodeDetected> barcodes, string scanProfile)
        {
            return InsertPage(_pages.Count + 1, page, pageSeqNumber, saveMasterImage, barcodes, scanProfile);
        }

        /// <summary>
        /// Adds an existing page without taking it from its own document, for a document that is
        /// only written out (save selected pages as a file).
        /// </summary>
        internal void AppendPage(DiskPage page)
        {
            _pages.Add(page);
        }

        /// <summary>
        /// Creates the page of a new scan so that it becomes page number position.
        /// </summary>
        internal DiskPage InsertPage(int position, Page page, int pageSeqNumber, SaveMasterImage saveMasterImage, List<BarcodeDetected> barcodes, string scanProfile)
        {
            ValidatePageNumber(position);
            int index = Math.Min(position, _pages.Count + 1) - 1;
            DiskPage diskPage = new DiskPage(this, page, index + 1, pageSeqNumber, saveMasterImage, barcodes, scanProfile);
            _pages.Insert(index, diskPage);
            RenumberPages();
            return diskPage;
        }

        /// <summary>
        /// Inserts the pages as one block after page number after (0 puts them first).
        /// </summary>
        internal void InsertPages(List<DiskPage> pages, int after)
        {
            int index = Math.Max(0, Math.Min(after, _pages.Count));
            foreach (DiskPage page in pages)
                page.OfDocument = this;
            _pages.InsertRange(index, pages);
            RenumberPages();
        }

        /// <summary>
        /// Removes the pages with the given numbers, the highest position first, and returns them
        /// in the order asked for; they keep their numbers, so UndeletePages can put them back.
        /// </summary>
        internal List<DiskPage> DeletePages(List<int> pageNumbers)
        {
            List<DiskPage> deleted = new List<DiskPage>();
            foreach (int pageNumber in pageNumbers)
            {
                DiskPage page = GetPage(pageNumber);
                if (page != null && !deleted.Contains(page))
                    deleted.Add(page);
            }
            foreach (DiskPage page in deleted.OrderByDescending(p => p.Number))
                _pages.Remove(page);
            RenumberPages();
            return deleted;
        }

        /// <summary>
        /// Removes count pages from page number first on.
        /// </summary>
        internal List<DiskPage> DeletePages(int first, int count)
        {
            List<int> pageNumbers = new List<int>();
            for (int i = 0; i < count; i++)
                pageNumbers.Add(first + i);
            return DeletePages(pageNumbers);
        }

        /// <summary>
        /// Puts deleted pages back at the numbers they hold, the lowest first.
        /// </summary>
        internal void UndeletePages(List<DiskPage> pages)
        {
            foreach (DiskPage page in pages.OrderBy(p => p.Number))
            {
                page.OfDocument = this;
                _pages.Insert(Math.Max(0, Math.Min(page.Number - 1, _pages.Count)), page);
            }
            RenumberPages();
        }

        internal List<DiskPage> CopyPages(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, List<int> pageNumbers)
        {
            WaitingDialogInfo waitingInfo = NewWaitingInfo();
            List<DiskPage> copiedPages = new List<DiskPage>();
            foreach (int pageNumber in pageNumbers)
            {
                DiskPage page = GetPage(pageNumber);
                if (page == null)
                    continue;
                if (!ReportProgress(actionCallBack, waitingInfo))
                    break;
                copiedPages.Add(page.Clone());
            }
            return copiedPages;
        }

        /// <summary>
        /// Makes a detached copy: own index data and copies of every page with new files.
        /// </summary>
        internal DiskDocument Clone(JobsManager.ActionCallBack<ICallbackResult> actionCallBack)
        {
            DocumentInfo info = (DocumentInfo)_documentInfo.Clone();
            info.Pages = new List<PageInfo>();
            info.IndexValues = new SortedList<Guid, IndexValueData>();
            foreach (KeyValuePair<Guid, IndexValueData> pair in _documentInfo.IndexValues)
                info.IndexValues.Add(pair.Key, pair.Value.Clone());
            info.AutoIndexedValues = new SortedList<Guid, string>(_documentInfo.AutoIndexedValues);
            info.CachedBarCodes = new SortedList<PositionOnPage, CachedBarCode>(_documentInfo.CachedBarCodes);
            info.InvalidIndexFields = new Dictionary<Guid, string>(_documentInfo.InvalidIndexFields ?? new Dictionary<Guid, string>());
            info.CustomStorageStrings = new Dictionary<string, string>(_documentInfo.CustomStorageStrings ?? new Dictionary<string, string>());
            info.IndexFieldUpdatedOCROnPage = new Dictionary<Guid, int>(_documentInfo.IndexFieldUpdatedOCROnPage ?? new Dictionary<Guid, int>());
            info.Selected = false;

            DiskDocument doc = new DiskDocument(_ofBatch, info);
            doc._pages.AddRange(CopyPages(actionCallBack, AllPages()));
            foreach (DiskPage page in doc._pages)
                page.OfDocument = doc;
            return doc;
        }

        /// <summary>
        /// Deletes the images of every page and empties the document.
        /// </summary>
        public void Delete()
        {
            foreach (DiskPage page in _pages)
                page.DeleteImages();
            _pages.Clear();
        }

        /// <summary>
        /// Moves the pages of the given documents, in document number order, into this one, and
        /// returns how many pages each document gave; SplitTo with the same map undoes it.
        /// </summary>
        internal SortedList<int, int> MergeFrom(SortedList<int, DiskDocument> documents)
        {
            SortedList<int, int> pageMap = new SortedList<int, int>();
            List<DiskPage> merged = new List<DiskPage>();
            if (!documents.ContainsValue(this))
            {
                pageMap.Add(Number, _pages.Count);
                merged.AddRange(_pages);
            }
            foreach (KeyValuePair<int, DiskDocument> pair in documents)
            {
                pageMap[pair.Key] = pair.Value._pages.Count;
                merged.AddRange(pair.Value._pages);
                if (pair.Value != this)
                {
                    pair.Value._pages.Clear();
                    pair.Value.RenumberPages();
                }
            }
            _pages.Clear();
            InsertPages(merged, 0);
            return pageMap;
        }

        /// <summary>
        /// Hands the pages out in order: the first pageMap[key] pages to documents[key] (or keeps
        /// them when the key is this document's number), then the next, and so on.
        /// </summary>
        internal void SplitTo(SortedList<int, int> pageMap, SortedList<int, DiskDocument> documents)
        {
            List<DiskPage> all = new List<DiskPage>(_pages);
            _pages.Clear();
            int index = 0;
            foreach (KeyValuePair<int, int> pair in pageMap)
            {
                DiskDocument target;
                if (!documents.TryGetValue(pair.Key, out target))
                    target = (pair.Key == Number) ? this : null;
                int count = Math.Max(0, Math.Min(pair.Value, all.Count - index));
                if (target != null)
                    target.InsertPages(all.GetRange(index, count), target._pages.Count);
                index += count;
            }
            if (index < all.Count)
                InsertPages(all.GetRange(index, all.Count - index), _pages.Count);
            RenumberPages();
        }

        /// <summary>
        /// Swaps the order of the two sides of each given sheet; returns the sheets swapped.
        /// </summary>
        internal List<int> SwapPageSides(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, List<int> sheets)
        {
            WaitingDialogInfo waitingInfo = NewWaitingInfo();
            List<int> swapped = new List<int>();
            foreach (int sheet in sheets)
            {
                List<DiskPage> sides = _pages.Where(p => p.SheetNumber == sheet).ToList();
                if (sides.Count < 2)
                    continue;
                if (!ReportProgress(actionCallBack, waitingInfo))
                    break;
                int first = _pages.IndexOf(sides[0]);
                int second = _pages.IndexOf(sides[1]);
                _pages[first] = sides[1];
                _pages[second] = sides[0];
                swapped.Add(sheet);
            }
            if (swapped.Count > 0)
                RenumberPages();
            return swapped;
        }

        internal List<int> RotatePages(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, List<int> pageNumbers, CorrectionsSettingsID rotateAngle)
        {
            WaitingDialogInfo waitingInfo = NewWaitingInfo();
            List<int> rotated = new List<int>();
            foreach (int pageNumber in pageNumbers)
            {
                DiskPage page = GetPage(pageNumber);
                if (page == null)
                    continue;
                if (!ReportProgress(actionCallBack, waitingInfo))
                    break;
                page.RotatePage(rotateAngle);
                rotated.Add(pageNumber);
            }
            return rotated;
        }

        /// <summary>
        /// Returns, for each page turned, the correction data that undo sets back.
        /// </summary>
        internal List<KeyValuePair<int, VrsCorrectionData>> AutoRotatePages(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, List<KeyValuePair<int, VrsCorrectionData>> pages)
        {
            WaitingDialogInfo waitingInfo = NewWaitingInfo();
            List<KeyValuePair<int, VrsCorrectionData>> rotated = new List<KeyValuePair<int, VrsCorrectionData>>();
            foreach (KeyValuePair<int, VrsCorrectionData> pair in pages)
            {
                DiskPage page = GetPage(pair.Key);
                if (page == null)
                    continue;
                if (!ReportProgress(actionCallBack, waitingInfo))
                    break;
                rotated.Add(new KeyValuePair<int, VrsCorrectionData>(pair.Key, page.AutoRotatePage()));
            }
            return rotated;
        }

        /// <summary>
        /// Returns the pages whose colour changed, grouped by the colour they had before.
        /// </summary>
        internal SortedList<ColorMode, List<int>> SetOutputColor(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, List<int> pageNumbers, ColorMode newColorMode)
        {
            WaitingDialogInfo waitingInfo = NewWaitingInfo();
            SortedList<ColorMode, List<int>> changed = new SortedList<ColorMode, List<int>>();
            foreach (int pageNumber in pageNumbers)
            {
                DiskPage page = GetPage(pageNumber);
                if (page == null)
                    continue;
                if (!ReportProgress(actionCallBack, waitingInfo))
                    break;
                ColorMode oldColorMode = page.OutputImageColorMode;
                if (page.SetOutputColor(newColorMode))
                {
                    if (!changed.ContainsKey(oldColorMode))
                        changed.Add(oldColorMode, new List<int>());
                    changed[oldColorMode].Add(pageNumber);
                }
            }
            return changed;
        }

        /// <summary>
        /// The output colours the page can take: those its master image (or, without one, its
        /// output image) can give.
        /// </summary>
        internal List<ColorMode> GetAvailableColors(int pageNumber)
        {
            List<ColorMode> colors = new List<ColorMode>();
            DiskPage page = GetPage(pageNumber);
            if (page == null || page.Page == null)
                return colors;
            ColorMode source = page.Page.MasterImage != null ? page.MasterImageColorMode : page.OutputImageColorMode;
            foreach (ColorMode color in new ColorMode[] { ColorMode.BW, ColorMode.Grayscale, ColorMode.Color })
            {
                if (Toolkit.Utils.IsAvailableFromColor(color, source))
                    colors.Add(color);
            }
            return colors;
        }

        internal ColorMode GetSelectedColor(int pageNumber)
        {
            DiskPage page = GetPage(pageNumber);
            return (page != null && page.Page != null) ? page.OutputImageColorMode : ColorMode.None;
        }

        /// <summary>
        /// The last front page (isFront) or back page of the document; a page is a back page
        /// when the page before it has its sheet number.
        /// </summary>
        public DiskPage GetLastPage(bool isFront)
        {
            for (int i = _pages.Count - 1; i >= 0; i--)
            {
                bool isBack = i > 0 && _pages[i - 1].SheetNumber == _pages[i].SheetNumber;
                if (isBack != isFront)
                    return _pages[i];
            }
            return null;
        }

        /// <summary>
        /// The number of the first page on the sheet of the given page.
        /// </summary>
        public int GetFirstPageFrom(DiskPage page)
        {
            DiskPage first = _pages.FirstOrDefault(p => p.SheetNumber == page.SheetNumber);
            return first != null ? first.Number : page.Number;
        }

        /// <summary>
        /// How many sheets pages 1 to pageNumber cover.
        /// </summary>
        public int SheetCount(int pageNumber)
        {
            return _pages.Where(p => p.Number <= pageNumber).Select(p => p.SheetNumber).Distinct().Count();
        }

        public int GetInvalidImageCount()
        {
            return _pages.Count(p => p.Page != null && p.Page.Status != Page.StatusType.Valid);
        }

        public List<int> AllPages()
        {
            return _pages.Select(p => p.Number).ToList();
        }

        public List<int> SelectedPages()
        {
            return _pages.Where(p => p.Selected).Select(p => p.Number).ToList();
        }

        /// <summary>
        /// The first page of each sheet that has a selected page.
        /// </summary>
        public List<int> FirstPagesOfSelectedSheets()
        {
            return _pages.Where(p => p.Selected).Select(p => GetFirstPageFrom(p)).Distinct().OrderBy(n => n).ToList();
        }

        /// <summary>
        /// Returns how many pages changed their selection.
        /// </summary>
        internal int SelectPages(List<int> pageNumbers, bool select)
        {
            int count = 0;
            foreach (int pageNumber in pageNumbers.Distinct())
            {
                DiskPage page = GetPage(pageNumber);
                if (page != null && page.Selected != select)
                {
                    page.Selected = select;
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Selects the other sides of every sheet with a selected page; returns the pages newly
        /// selected.
        /// </summary>
        internal List<int> SelectWholeSheets()
        {
            HashSet<int> sheets = new HashSet<int>(_pages.Where(p => p.Selected).Select(p => p.SheetNumber));
            List<int> selected = new List<int>();
            foreach (DiskPage page in _pages)
            {
                if (!page.Selected && sheets.Contains(page.SheetNumber))
                {
                    page.Selected = true;
                    selected.Add(page.Number);
                }
            }
            return selected;
        }

        internal void SelectAllPages(bool select)
        {
            foreach (DiskPage page in _pages)
                page.Selected = select;
        }

        public Bitmap GetThumbnail(int pageNumber, int thumbnailSize)
        {
            DiskPage page = GetPage(pageNumber);
            return page != null ? page.GetThumbnail(thumbnailSize) : null;
        }

        internal bool RefreshPageThumbnail(int pageNumber)
        {
            DiskPage page = GetPage(pageNumber);
            return page != null && page.RefreshThumbnail();
        }

        internal void RefreshAllThumbnails()
        {
            foreach (DiskPage page in _pages)
                page.RefreshThumbnail();
        }

        internal void InitAfterDeserialize(DiskBatch batch, IFormatter formatter, Stream stream)
        {
            _ofBatch = batch;
            foreach (DiskPage page in _pages)
                page.InitAfterDeserialize(this, formatter, stream);
        }

        public void DeinitAfterSerialize()
        {
            foreach (DiskPage page in _pages)
                page.DeinitAfterSerialize();
            _ofBatch = null;
        }

        private static WaitingDialogInfo NewWaitingInfo()
        {
            return new WaitingDialogInfo(string.Empty, string.Empty, 0, null, string.Empty, null, null, null);
        }

        /// <summary>
        /// Counts one more item done and asks the callback whether to go on.
        /// </summary>
        private static bool ReportProgress(JobsManager.ActionCallBack<ICallbackResult> actionCallBack, WaitingDialogInfo waitingInfo)
        {
            waitingInfo.TotalItemsProcessedOfCurrentTask++;
            return actionCallBack == null || actionCallBack.Invoke(waitingInfo);
        }

        #endregion

        #region Index values

        private IndexField GetIndexField(Guid id)
        {
            return (_ofBatch != null && _ofBatch.OfJob != null) ? _ofBatch.OfJob.GetIndexField(id) : null;
        }

        private IndexField[] JobIndexFields
        {
            get { return (_ofBatch != null && _ofBatch.OfJob != null) ? _ofBatch.OfJob.IndexFields : new IndexField[0]; }
        }

        private IndexValueData GetOrAddIndexValueData(Guid id)
        {
            IndexValueData data;
            if (!_documentInfo.IndexValues.TryGetValue(id, out data))
            {
                data = new IndexValueData(id);
                _documentInfo.IndexValues.Add(id, data);
            }
            return data;
        }

        /// <summary>
        /// The value entered for the field (Value is null when none was entered).
        /// </summary>
        public IndexValueData GetINDEXEDValueData(Guid id)
        {
            IndexValueData data;
            return _documentInfo.IndexValues.TryGetValue(id, out data) ? data : new IndexValueData(id);
        }

        /// <summary>
        /// The value the field has: the entered one, else the automatic one (worked out from the
        /// field's default when not yet known).
        /// </summary>
        public IndexValueData GetIndexValueData(Guid id)
        {
            IndexValueData data = GetINDEXEDValueData(id);
            if (data.Value != null)
                return data;
            string autoValue;
            if (_documentInfo.AutoIndexedValues.TryGetValue(id, out autoValue))
            {
                IndexValueData autoData = data.Clone();
                autoData.Value = autoValue;
                return autoData;
            }
            return CanAutoIndex(id) ? GetAutoIndexValueData(id) : data;
        }

        public bool CanAutoIndex(Guid id)
        {
            IndexField field = GetIndexField(id);
            return field != null && !string.IsNullOrEmpty(field.Default);
        }

        /// <summary>
        /// Works out the field's default for this document and keeps it as its automatic value.
        /// </summary>
        public IndexValueData GetAutoIndexValueData(Guid id)
        {
            IndexValueData data = GetINDEXEDValueData(id).Clone();
            IndexField field = GetIndexField(id);
            if (field == null)
                return data;
            List<int> missingBarcodes;
            string value = field.CalculateDefaultValue(this, out missingBarcodes);
            SetAutoIndexValueData(id, value);
            data.Value = value;
            return data;
        }

        public void SetAutoIndexValueData(Guid id, string value)
        {
            _documentInfo.AutoIndexedValues[id] = value;
        }

        public void ClearAutoIndexValues()
        {
            _documentInfo.AutoIndexedValues.Clear();
        }

        /// <summary>
        /// Drops the barcode values kept from the previous document for sticky defaults.
        /// </summary>
        public void ClearCachedValues()
        {
            _documentInfo.CachedBarCodes.Clear();
        }

        public void SetAllAutoIndexValues()
        {
            SetAllAutoIndexValues(true);
        }

        /// <summary>
        /// Gives an automatic value to every field with a default and no entered value; with
        /// recalculate false, values already worked out are kept.
        /// </summary>
        public void SetAllAutoIndexValues(bool recalculate)
        {
            foreach (IndexField field in JobIndexFields)
            {
                if (GetINDEXEDValueData(field.Id).Value != null || !CanAutoIndex(field.Id))
                    continue;
                if (recalculate || !_documentInfo.AutoIndexedValues.ContainsKey(field.Id))
                    GetAutoIndexValueData(field.Id);
            }
        }

        /// <summary>
        /// Drops values, zones and errors of fields the job no longer has.
        /// </summary>
        public void RemoveUnusedIndexValues()
        {
            HashSet<Guid> ids = new HashSet<Guid>(JobIndexFields.Select(f => f.Id));
            foreach (Guid id in _documentInfo.IndexValues.Keys.Where(k => !ids.Contains(k)).ToList())
                _documentInfo.IndexValues.Remove(id);
            foreach (Guid id in _documentInfo.AutoIndexedValues.Keys.Where(k => !ids.Contains(k)).ToList())
                _documentInfo.AutoIndexedValues.Remove(id);
            if (_documentInfo.InvalidIndexFields != null)
            {
                foreach (Guid id in _documentInfo.InvalidIndexFields.Keys.Where(k => !ids.Contains(k)).ToList())
                    _documentInfo.InvalidIndexFields.Remove(id);
            }
        }

        /// <summary>
        /// Stores an entered value. With validate the value must pass the field's rules (else it
        /// throws and nothing changes); with updateDbLookup a database lookup field fetches its row
        /// and fills the fields that refer to it.
        /// </summary>
        public void SetIndexValue(Guid id, string value, int confidence, bool validate, bool updateDbLookup)
        {
            IndexField field = GetIndexField(id);
            if (validate && field != null)
                field.ValidateValue(value);

            IndexValueData data = GetOrAddIndexValueData(id);
            data.Value = value;
            data.Confidence = confidence;
            data.ErrorMessage = null;
            if (_documentInfo.InvalidIndexFields != null)
                _documentInfo.InvalidIndexFields.Remove(id);
            _documentInfo.LastIndexedField = id;

            if (updateDbLookup)
                ValidateMatchingRowValue(id, value, validate);
        }

        /// <summary>
        /// For a database lookup field, checks that the value has a row (throwing when asked) and
        /// takes that row's columns as the document's lookup values.
        /// </summary>
        public void ValidateMatchingRowValue(Guid id, string value, bool throwException)
        {
            IndexField field = GetIndexField(id);
            if (field == null || field.FieldType != IndexFieldInfo.Type.DatabaseLookup || string.IsNullOrEmpty(value))
                return;
            if (!field.CheckMatchingRowValue(value, throwException))
                return;

            DataSourceObject dataSource = field.DataSource;
            if (dataSource == null || dataSource.ActiveTable == null)
                return;
            if (DataHelper.DataSourceIsEmpty(dataSource))
            {
                TableObject table = new TableObject();
                table.Data = DataHelper.GetExistedFieldDataTable(value, dataSource);
                if (table.Data == null)
                    return;
                OdbcIndexValues = table.ExtractRowValue(0);
            }
            else
            {
                OdbcIndexValues = dataSource.ActiveTable.ExtractRowValue(dataSource.ActiveTable.FindItemExaclty(value));
            }
            UpdateRelatedDbIndexFields();
        }

        /// <summary>
        /// Gives the fields whose default names lookup columns their value from the document's
        /// lookup values.
        /// </summary>
        public void UpdateRelatedDbIndexFields()
        {
            if (_ofBatch == null || _ofBatch.OfJob == null)
                return;
            foreach (IndexField field in JobIndexFields)
            {
                if (!field.HasDbReference(_ofBatch.OfJob.DefaultIndexValue.Odbc))
                    continue;
                List<int> missingBarcodes;
                GetOrAddIndexValueData(field.Id).Value = field.CalculateDefaultValue(this, out missingBarcodes);
            }
        }

        public int GetConfidenceValue(Guid id)
        {
            return GetINDEXEDValueData(id).Confidence;
        }

        public void SetConfidenceValue(Guid id, int confidence)
        {
            GetOrAddIndexValueData(id).Confidence = confidence;
        }

        /// <summary>
        /// The date and time the document's first page was scanned.
        /// </summary>
        public DateTime ScanDateTime()
        {
            return _pages.Count > 0 ? _pages[0].CreationDateTime : CreationDateTime;
        }

        /// <summary>
        /// The imprinter (endorser) text printed on a page. The toolkit's scanned pages carry no
        /// imprinter text, so there is none to give.
        /// </summary>
        public string GetImprintedValue(int pageNumber)
        {
            return string.Empty;
        }

        #endregion

        #region Validation

        private bool IsIndexValueValid(IndexField field, bool allowNull, bool isOnExport)
        {
            string value = GetIndexValueData(field.Id).Value;
            if (value == null && !allowNull)
                return true;
            return field.CheckValue(value, isOnExport, false);
        }

        /// <summary>
        /// The first field, in the job's order, whose value breaks its rules; Guid.Empty when all
        /// pass. With allowNull false a field that has no value at all is not checked yet.
        /// </summary>
        public Guid GetFirstIndexingFailureId(bool allowNull)
        {
            IndexField field = JobIndexFields.FirstOrDefault(f => !IsIndexValueValid(f, allowNull, false));
            return field != null ? field.Id : Guid.Empty;
        }

        public Guid GetFirstIndexingFailureIdForExport(bool allowNull)
        {
            IndexField field = JobIndexFields.FirstOrDefault(f => !IsIndexValueValid(f, allowNull, true));
            return field != null ? field.Id : Guid.Empty;
        }

        public Guid GetNextIndexingFailureId(Guid currentId, bool allowNull)
        {
            IndexField field = JobIndexFields.SkipWhile(f => f.Id != currentId).Skip(1).FirstOrDefault(f => !IsIndexValueValid(f, allowNull, false));
            return field != null ? field.Id : Guid.Empty;
        }

        public Guid GetPreviousIndexingFailureId(Guid currentId, bool allowNull)
        {
            IndexField field = JobIndexFields.TakeWhile(f => f.Id != currentId).LastOrDefault(f => !IsIndexValueValid(f, allowNull, false));
            return field != null ? field.Id : Guid.Empty;
        }

        /// <summary>
        /// Checks every field and records the errors: per field, and the first one as the
        /// document's error message and invalid field.
        /// </summary>
        public void ValidateIndexFields()
        {
            _documentInfo.InvalidIndexFields = new Dictionary<Guid, string>();
            _documentInfo.ErrorMessage = null;
            _documentInfo.InvalidIndexFieldId = Guid.Empty;
            foreach (IndexField field in JobIndexFields)
            {
                try
                {
                    field.CheckValue(GetIndexValueData(field.Id).Value, true);
                }
                catch (Exception ex)
                {
                    _documentInfo.InvalidIndexFields[field.Id] = ex.Message;
                    IndexValueData data;
                    if (_documentInfo.IndexValues.TryGetValue(field.Id, out data))
                        data.ErrorMessage = ex.Message;
                    if (_documentInfo.ErrorMessage == null)
                    {
                        _documentInfo.ErrorMessage = ex.Message;
                        _documentInfo.InvalidIndexFieldId = field.Id;
                    }
                }
            }
        }

        #endregion

        #region Barcodes

        /// <summary>
        /// Barcode number index (from 1) on page onPage; 0 gives all its barcode values joined.
        /// A value cached from the previous document comes first.
        /// </summary>
        public string GetBarCodeValue(int index, int onPage)
        {
            CachedBarCode cached;
            if (_documentInfo.CachedBarCodes.TryGetValue(new PositionOnPage(index, onPage), out cached))
                return cached.Value;
            DiskPage page = GetPage(onPage);
            if (page == null)
                return string.Empty;
            if (index == 0)
                return string.Join(DiskPage.DefaultSeparator, page.BarCodes.Select(b => b.Value).ToArray());
            return (index <= page.BarCodes.Count) ? page.BarCodes[index - 1].Value : string.Empty;
        }

        public string GetBarCodeTypeName(int index, int onPage)
        {
            BarcodeTypeFlags type = GetBarCode(index, onPage).Type;
            return type == BarcodeTypeFlags.None ? string.Empty : type.ToString();
        }

        public CachedBarCode GetBarCode(int index, int onPage)
        {
            CachedBarCode cached;
            if (_documentInfo.CachedBarCodes.TryGetValue(new PositionOnPage(index, onPage), out cached))
                return cached;
            DiskPage page = GetPage(onPage);
            BarcodeTypeFlags type = (page != null && index > 0 && index <= page.BarCodes.Count) ? page.BarCodes[index - 1].BarcodeType : BarcodeTypeFlags.None;
            return new CachedBarCode(index, onPage, GetBarCodeValue(index, onPage), type);
        }

        public void SetCachedBarCode(PositionOnPage position, CachedBarCode barCode)
        {
            _documentInfo.CachedBarCodes[position] = barCode;
        }

        #endregion

        #region Zones

        /// <summary>
        /// The field's zone on this document, or null when none was set.
        /// </summary>
        public OCRZoneInfo GetIndexValueZone(Guid id)
        {
            IndexValueData data;
            return _documentInfo.IndexValues.TryGetValue(id, out data) ? data.ZoneInfo : null;
        }

        public Rectangle GetIndexAdjustedZone(Guid id)
        {
            OCRZoneInfo zoneInfo = GetIndexValueZone(id);
            return zoneInfo != null ? zoneInfo.Zone : Rectangle.Empty;
        }

        /// <summary>
        /// Sets the field's zone as placed on this document's page; it starts unprocessed and
        /// remembers the page image and scan time it was placed on.
        /// </summary>
        public void SetIndexAdjustedZone(Guid id, Guid zoneId, Rectangle zone, bool clip, List<string> languages)
        {
            OCRZoneInfo zoneInfo = new OCRZoneInfo(zoneId, zone, clip);
            zoneInfo.Languages = languages != null ? new List<string>(languages) : new List<string>();
            IndexField field = GetIndexField(id);
            DiskPage page = field != null ? GetPage(field.OnPage) : null;
            if (page != null)
            {
                zoneInfo.Image = page.OutputFileName;
                zoneInfo.CreationDateTime = page.CreationDateTime;
            }
            GetOrAddIndexValueData(id).ZoneInfo = zoneInfo;
        }

        public void MarkZoneProcessed(Guid id, bool processed)
        {
            OCRZoneInfo zoneInfo = GetIndexValueZone(id);
            if (zoneInfo != null)
                zoneInfo.Processed = processed;
        }

        public void RemoveIndexValueZone(Guid id)
        {
            IndexValueData data;
            if (_documentInfo.IndexValues.TryGetValue(id, out data))
                data.ZoneInfo = new OCRZoneInfo();
        }

        /// <summary>
        /// True when the field is marked for a new OCR (its page changed) and this document has not
        /// been read on that page yet.
        /// </summary>
        public bool CheckIndexFieldRequiredOCR(Guid id)
        {
            IndexField field = GetIndexField(id);
            if (field == null || !field.RequiredUpdateOCR)
                return false;
            int page;
            return _documentInfo.IndexFieldUpdatedOCROnPage == null
                || !_documentInfo.IndexFieldUpdatedOCROnPage.TryGetValue(id, out page) || page != field.OnPage;
        }

        public void UpdateIndexFieldRequireOCROnPage(Guid id)
        {
            IndexField field = GetIndexField(id);
            if (field == null)
                return;
            if (_documentInfo.IndexFieldUpdatedOCROnPage == null)
                _documentInfo.IndexFieldUpdatedOCROnPage = new Dictionary<Guid, int>();
            _documentInfo.IndexFieldUpdatedOCROnPage[id] = field.OnPage;
        }

        #endregion

        #region IDocument Members

        IPage IDocument.GetPage(int pageNumber)
        {
            return GetPage(pageNumber);
        }

        public int IndexDataCount
        {
            get { return JobIndexFields.Length; }
        }

        public Guid GetIndexDataId(int position)
        {
            return JobIndexFields[position].Id;
        }

        public string GetIndexDataLabel(int position)
        {
            return JobIndexFields[position].Label;
        }

        public string GetIndexDataValue(int position)
        {
            return GetIndexValueData(GetIndexDataId(position)).Value;
        }

        public string GetIndexDataValue(string label)
        {
            IndexField field = JobIndexFields.FirstOrDefault(f => f.Label == label);
            return field != null ? GetIndexValueData(field.Id).Value : null;
        }

        #endregion

        #region Galtarix.EclipseModule.Document

        string EclipseModule.Document.ClassName
        {
            get { return (OfBatch != null && OfBatch.OfJob != null) ? OfBatch.OfJob.Name : string.Empty; }
        }

        int EclipseModule.Document.IndexFieldCount
        {
            get { return IndexDataCount; }
        }

        EclipseModule.Batch EclipseModule.Document.Batch
        {
            get { return OfBatch; }
        }

        int EclipseModule.Document.PageCount
        {
            get { return PageCount; }
        }

        EclipseModule.IndexField EclipseModule.Document.ActiveIndexField
        {
            get { throw new Exception("Not supported."); }
        }

        EclipseModule.Page EclipseModule.Document.ActivePage
        {
            get { throw new Exception("Not supported."); }
        }

        object EclipseModule.Document.AsnReleaseScripts
        {
            get { throw new Exception("Not supported."); }
        }

        int EclipseModule.Document.ClassID
        {
            get { throw new Exception("Not supported."); }
        }

        object EclipseModule.Document.CustomProperties
        {
            get { throw new Exception("Not supported."); }
        }

        int EclipseModule.Document.CustomPropertyCount
        {
            get { throw new Exception("Not supported."); }
        }

        object EclipseModule.Document.Folder
        {
            get { throw new Exception("Not supported."); }
        }

        int EclipseModule.Document.FormIDConfidence
        {
            get { throw new Exception("Not supported."); }
        }

        int EclipseModule.Document.FormIDDifference
        {
            get { throw new Exception("Not supported."); }
        }

        string EclipseModule.Document.FormName
        {
            get { throw new Exception("Not supported."); }
        }

        int EclipseModule.Document.ID
        {
            get { throw new Exception("Not supported."); }
        }

        int EclipseModule.Document.OrderNumber
        {
            get { throw new Exception("Not supported."); }
        }

        object EclipseModule.Document.Pages
        {
            get { throw new Exception("Not supported."); }
        }

        object EclipseModule.Document.Tables
        {
            get { throw new Exception("Not supported."); }
        }

        int EclipseModule.Document.UniqueID
        {
            get { throw new Exception("Not supported."); }
        }

        object EclipseModule.Document.ApiInterface
        {
            get { throw new Exception("Not supported."); }
            set { throw new Exception("Not supported."); }
        }

        bool EclipseModule.Document.AutoIndexed
        {
            get { throw new Exception("Not supported."); }
            set { throw new Exception("Not supported."); }
        }

        string EclipseModule.Document.CustomStorageString(ref string strName)
        {
            throw new Exception("Not supported.");
        }

        object EclipseModule.Document.FormType
        {
            get { throw new Exception("Not supported."); }
            set { throw new Exception("Not supported."); }
        }

        string EclipseModule.Document.Note
        {
            get { throw new Exception("Not supported."); }
            set { throw new Exception("Not supported."); }
        }

        bool EclipseModule.Document.Rejected
        {
            get { throw new Exception("Not supported."); }
            set { throw new Exception("Not supported."); }
        }

        bool EclipseModule.Document.Validated
        {
            get { throw new Exception("Not supported."); }
            set { throw new Exception("Not supported."); }
        }

        bool EclipseModule.Document.Verified
        {
            get { throw new Exception("Not supported."); }
            set { throw new Exception("Not supported."); }
        }

        void EclipseModule.Document.MoveToBatch(ref EclipseModule.Document oNextDocument)
        {
            throw new Exception("Not supported.");
        }

        void EclipseModule.Document.MoveToFolder(ref object oFolder, ref EclipseModule.Document oNextDocument)
        {
            throw new Exception("Not supported.");
        }

        string EclipseModule.Document.RunValidationPlugin(string strName, string strParam)
        {
            throw new Exception("Not supported.");
        }

        #endregion

        /// <summary>
        /// Returning null keeps this remoted object alive for as long as the process runs.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
