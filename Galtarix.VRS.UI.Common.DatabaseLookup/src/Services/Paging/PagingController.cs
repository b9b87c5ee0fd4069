namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Paging
{
    using System;
    using System.Data;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Services.Search;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;

    /// <summary>
    /// Defines the data paging controller object that
    /// allows tables and arrays to be used in vertial scrolling
    /// bars without the tables and arrays to be loaded into memory.
    /// </summary>
    /// <typeparam name="T">
    /// Must be a ref type.
    /// </typeparam>
    public class PagingController<T> where T : class
    {
        #region PagingController Constants
        /// <summary>
        /// Indicates the maximum items to be contained in a page 
        /// added to Active paging collection
        /// </summary>
        private const int MAX_ITEMS_PER_PAGE = 89;
        #endregion

        #region PagingController Fields
        /// <summary>
        /// Holds the paging engine reference
        /// </summary>
        PagingProvider _provider;

        /// <summary>
        /// Holds the magnifier object reference
        /// </summary>
        T _magnifier;

        /// <summary>
        /// Holds the maximum active pages allowed
        /// </summary>
        int _activePageCount;

        /// <summary>
        /// Stored only to derive _activePageCount; nothing else reads it.
        /// </summary>
        int _visibleItemCount; 
        #endregion

        #region PagingController Properties
        /// <summary>
        /// Returns the <see cref="PagingProvider"/> related 
        /// to <see cref="PagingController&lt;T&gt;"/>
        /// </summary>
        public PagingProvider Provider
        {
            get { return _provider; }
        }

        /// <summary>
        /// Gets or Sets the magnifier object.
        /// </summary>
        public T Magnifier
        {
            // Each controller holds its own magnifier.
            get { return _magnifier; }
            set { _magnifier = value; }
        }
        
        /// <summary>
        /// Gets or Sets the total Visual Data abstraction.
        /// </summary>
        public int VisibleItemCount
        {
            get { return _visibleItemCount; }
            set
            {
                _visibleItemCount = value;
                // Integer division, so fewer than 89 visible items gives 0 active pages; for
                // example, 200 items give 200 / 89 = 2.
                _activePageCount = _visibleItemCount / MAX_ITEMS_PER_PAGE;
            }
        }
        #endregion

        #region PagingController Methods
        /// <summary>
        /// Private constructor for lazy instancing
        /// may not be used outside the class
        /// </summary>
        private PagingController()
        {

        }

        /// <summary>
        /// Ensures that the <see cref="PagingController&lt;T&gt;"/> object
        /// is cleared before collection or paging provider 
        /// is disposed.
        /// </summary>
        ~PagingController()
        {
            // Finalizers run on the GC thread in any order, so the provider may already be
            // finalized when this runs.
            Clear();
        }

        /// <summary>
        /// Finds the page of the specified visual item, it performs a search in
        /// active pages in order to determine whether that item is contained 
        /// by any of them, if not the it creates the page containing the item.
        /// </summary>
        /// <param name="itemIndex">
        /// An <see cref="int"/> value indicating the desired item index.
        /// </param>
        public void VerifyItem(int itemIndex)
        {
            // This is only correct when pages hold MAX_ITEMS_PER_PAGE items counted from the start
            // of the range.
            int pageNumber = CalculatePageNumber(itemIndex);
            // A new page is linked in beside the active page it borders; a page with no active
            // neighbour replaces the active pages.
            if (!Provider.ActivePages.ContainsKey(pageNumber))
            {
                Page page = CreatePageFromItem(itemIndex);
                // The lower neighbour is active, so the page is appended; its rows go to the end
                // of the merged view through the PageInserted handler.
                if (Provider.ActivePages.ContainsKey(pageNumber - 1))
                {
                    Provider.ActivePages.InsertLast(page);
                }
                else if (Provider.ActivePages.ContainsKey(pageNumber + 1))
                {
                    Provider.ActivePages.InsertFirst(page);
                }
                else
                {
                    // None active yet, or a jump: the merged view is rebuilt from this page when
                    // it is next read.
                    Provider.ActivePages.Clear();
                    Provider.ActivePages.InsertLast(page);
                }
            }
        }

        /// <summary>
        /// Verifies the top and the bottom pages regarding the active page number and the
        /// pages range that is to be verified.
        /// </summary>
        /// <param name="topIndex">
        /// An <see cref="int"/> value indicating the index of the first item in the range.
        /// </param>
        /// <param name="bottomIndex">
        /// An <see cref="int"/> value indicating the index of the last item in the range.
        /// </param>
        public void VerifyItem(int topIndex, int bottomIndex)
        {
            // Both ends are mapped to pages so that scrolling in either direction adds at most one
            // page per call.
            int startPage = CalculatePageNumber(topIndex);
            int stopPage = CalculatePageNumber(bottomIndex);

            if (!Provider.ActivePages.ContainsKey(startPage))
            {
                Page page = Provider.CreatePage(startPage);
                // InsertFirst raises PageInserted, and the handler prepends the rows only when the
                // page after this one is already active.
                Provider.ActivePages.InsertFirst(page);
                // Removing the page after the bottom keeps the window the same size while
                // scrolling up.
                if (Provider.ActivePages.ContainsKey(stopPage + 1))
                {
                    Provider.ActivePages.RemoveLast();
                }
            }
            else if (!Provider.ActivePages.ContainsKey(stopPage))
            {
                Page page = Provider.CreatePage(stopPage);
                Provider.ActivePages.InsertLast(page);
                // Removing the page before the top keeps the window the same size while scrolling
                // down.
                if (Provider.ActivePages.ContainsKey(startPage - 1))
                {
                    Provider.ActivePages.RemoveFirst();
                }
            }
        }

        /// <summary>
        /// Sets the page that contains the item to active or inactive.
        /// </summary>
        /// <param name="pageNumber">
        /// An <see cref="int"/> database indentifier that identifies 
        /// the page number.
        /// </param>
        /// <param name="active">
        /// An <see cref="bool"/> value indicating whether the page will be 
        /// acting as active page.
        /// </param>
        public void SetActive(int pageNumber, bool active)
        {
        }
        #endregion

        #region Bearring Methods
        /// <summary>
        /// Limits the <see cref="PagingProvider.Collection"/>.
        /// </summary>
        /// <param name="startIndex">
        /// An <see cref="int"/> value that represents the position where
        /// the bearring collection will start.
        /// </param>
        /// <param name="endIndex">
        /// An <see cref="int"/> value that represents the position where
        /// the bearring collection will end.
        /// </param>
        /// <remarks>
        /// After invoking this method, the <see cref="PagingProvider"/> will
        /// correctly find out whether the <see cref="PagingProvider.Collection"/>
        /// has been limited, before returning OriginalItem or RelativeItem.
        /// </remarks>
        public void LimitCollection(int startIndex, int endIndex)
        {
            // -1 is the sentinel for no limit; Limited = false resets the bearing range to the
            // whole collection.
            if (startIndex == -1)
            {
                this.Provider.Limited = false;
            }
            else
            {
                // Setting both bearing indices makes Limited true unless they span exactly the
                // whole collection.
                this.Provider.StartBearringIndex = startIndex;
                this.Provider.EndBearringIndex = endIndex; 
            }
        }
        #endregion

        #region Static Factory Methods
        /// <summary>
        /// Initialize an instance of <see cref="PagingController&lt;T&gt;"/> 
        /// with the specified collection.
        /// </summary>
        /// <param name="collection">
        /// A collection that provides the paging mechanism
        /// the source to paging.
        /// </param>
        /// <returns>A reference to the new instance of <see cref="PagingController&lt;T&gt;"/>.</returns>
        public static PagingController<T> Init(T collection)
        {
            // The controller is created before the empty check, so an empty source returns null
            // and the instance is discarded.
            PagingController<T> controller = new PagingController<T>();

            if (DataHelper.DataSourceIsEmpty(collection))
            {
                return null;
            }
            // Only table sources get a provider; anything else leaves _provider null and Init
            // returns null.
            if (collection is DataTable || collection is TableObject)
            {
                controller._provider = new TablePagingProvider();
                if (collection is TableObject)
                {
                    TableObject obj = collection as TableObject;
                    // When a search engine is used, the visual table maps visible rows to data
                    // rows and Collection is set from obj.Data. Otherwise Collection stays unset.
                    if (obj.RequireSearchEngine)
                    {
                        ((TablePagingProvider)controller._provider).VisualCollection = ((DBSearchProvider)obj.SearchController.SearchProvider).Table;
                        controller._provider.Collection = obj.Data;
                    }
                    // The clone has search disabled so the magnifier does not build its own search
                    // engine.
                    controller.Magnifier = obj.Clone() as T;
                    (controller.Magnifier as TableObject).RequireSearchEngine = false;
                }
                else
                {
                    //no visual collection therfore no magnifier
                }
            }

            if (controller._provider == null)
            {
                return null; 
            }

            // The provider's page size must equal MAX_ITEMS_PER_PAGE, because the controller
            // computes page numbers with its own constant.
            controller._provider.MaxItemPerPage = MAX_ITEMS_PER_PAGE;
            return controller;
        }

        /// <summary>
        /// Creates the magnifier object from magnifying collection.
        /// </summary>
        public void CreateMagnifier()
        {
            // The 'is' test already rejects null, so the later null check never changes the
            // result.
            if ((this._provider != null) &&
                (this._magnifier is TableObject) &&
                (this._magnifier != null))
            {
                (this._magnifier as TableObject).Data = (DataTable)this._provider.MagnifyingCollection;
            }
        }

        /// <summary>
        /// Creates the page that contains the specified item number
        /// and expands the relative page.
        /// </summary>
        /// <param name="pageNumber">
        /// An <see cref="int"/> value indicating the page number.
        /// </param>
        /// <remarks>
        /// Preview and optimize page cash before invoking this method
        /// </remarks>
        public void CreateMagnifier(int pageNumber)
        {
            // The page is put first before the merged view is read, so the view includes it.
            Page page = _provider.CreatePage(pageNumber);
            _provider.ActivePages.InsertFirst(page);
            CreateMagnifier();
        }
        #endregion

        #region Util Methods
        /// <summary>
        /// Creates a new page containing the specified item in pagin
        /// provider.
        /// </summary>
        /// <param name="itemIndex">
        /// An <see cref="int"/> value that indicates the index of item to be 
        /// searched.
        /// </param>
        /// <returns>
        /// Returns a <see cref="Page"/> representing the page that contains the 
        /// item with the specified index.
        /// </returns>
        private Page CreatePageFromItem(int itemIndex)
        {
            if (_provider == null)
            {
                return null;
            }
            int pageNumber = this.CalculatePageNumber(itemIndex);
            return _provider.CreatePage(pageNumber);
        }

        /// <summary>
        /// Calculates the pages number from item index.
        /// </summary>
        /// <param name="itemIndex">
        /// An <see cref="int"/> value that indicates the index of item to be 
        /// searched.
        /// </param>
        /// <returns>
        /// Returns an <see cref="int"/> value that represents the page number
        /// where item is contained.
        /// </returns>
        private int CalculatePageNumber(int itemIndex)
        {
            // For example, item 200 falls in page 200 / 89 = 2, at offset 200 - 178 = 22.
            return (itemIndex / MAX_ITEMS_PER_PAGE);
        }
        #endregion
        
        #region Control Verificator
        /// <summary>
        /// Sets a database indentifier that identifies the specified item 
        /// in <see cref="PagingController&lt;T&gt;"/> as relative item.
        /// </summary>
        /// <param name="itemIndex">
        /// An <see cref="int"/> value indicating the index of the original
        /// item in <see cref="PagingController&lt;T&gt;"/>.
        /// </param>
        /// <param name="pageNumber">
        /// A <see cref="int"/> output variable holding the page number that 
        /// contains the relative item.
        /// </param>
        /// <returns>
        /// Returns an <see cref="int"/> value representing the index
        /// of relative item. If no such item exists -1 is returned.
        /// </returns>
        /// <remarks>
        /// If <see cref="PagingProvider.Collection"/> has been limited
        /// the <paramref name="itemIndex"/> value will be the new index of relative item
        /// in <see cref="PagingProvider.Collection"/>.
        /// </remarks>
        public int GetRelativeItemIndex(int itemIndex, out int pageNumber)
        {
            if (Provider.Limited)
            {
                DataTable visualData;
                int index;
                // The mapping column exists only on the visual table of a TableObject source, so
                // other source types report not found.
                if (_provider != null && typeof(T) == typeof(TableObject))
                {
                    visualData = (DataTable)((TablePagingProvider)Provider).VisualCollection;
                    // Linear scan over the bearing range, inclusive at both ends, comparing each
                    // row's mapped original index with itemIndex.
                    for (index = Provider.StartBearringIndex; index <= Provider.EndBearringIndex; index++)
                    {
                        if (Convert.ToInt32(visualData.Rows[index]["DCB55C1D-349C-4c2f-A943-FC32F9E4BC21"]) == itemIndex)
                        {
                            // The page is counted from the bearing start, so relative positions
                            // start at 0 for the first row of the subset.
                            pageNumber = CalculatePageNumber(index - this.Provider.StartBearringIndex);
                            // For example, a match 100 rows after the bearing start gives page 1
                            // and offset 100 - 89 = 11.
                            return (index - Provider.StartBearringIndex) - (pageNumber * MAX_ITEMS_PER_PAGE);
                        }
                    }
                }
                pageNumber = 0;
                return -1;
            }
            pageNumber = CalculatePageNumber(itemIndex);
            return (itemIndex - (pageNumber * MAX_ITEMS_PER_PAGE));
        }

        /// <summary>
        /// Returns a database indentifier that identifies the specified item 
        /// in <see cref="PagingController&lt;T&gt;"/> as original item.
        /// </summary>
        /// <param name="itemIndex">
        /// An <see cref="int"/> value indicating the index of the item 
        /// in <see cref="PagingController&lt;T&gt;"/>.
        /// </param>
        /// <param name="pageNumber">
        /// An <see cref="int"/> value indicating the page number.
        /// </param>
        /// <returns>
        /// Returns an <see cref="int"/> value representing the database 
        /// identifier that identifies the item. If no item can be found 
        /// -1 is returned.
        /// </returns>
        /// <remarks>
        /// If <see cref="PagingProvider.Collection"/> has been limited
        /// the <paramref name="itemIndex"/> must be the new relative index of  
        /// the item in the subcollection.
        /// </remarks>
        public int GetAbsoluteItemIndex(int itemIndex, int pageNumber)
        {
            // Adds the bearing start even when unlimited; that start is 0 unless a limit was set.
            int itemViewIndex = (pageNumber * MAX_ITEMS_PER_PAGE) + itemIndex + this.Provider.StartBearringIndex;
            // When limited, the visible position is mapped back to an original row through the
            // mapping column.
            if (_provider.Limited)
            {
                if (_provider != null && typeof(T) == typeof(TableObject))
                {
                    return Convert.ToInt32(((DataTable)((TablePagingProvider)Provider).VisualCollection).Rows[itemViewIndex]["DCB55C1D-349C-4c2f-A943-FC32F9E4BC21"]);
                }
                return -1;
            }
            return itemViewIndex;
        }
        #endregion

        /// <summary>
        /// Clears the current state controller & disposes underline temporary resources.
        /// </summary>
        /// <remarks>
        /// <see cref="PagingController&lt;T&gt;"/> should be cleared before any underline
        /// resourse are disposed i.e. the paging provider and generally
        /// before application exits.
        /// </remarks>
        public void Clear()
        {
            // After Clear the provider is null, so later calls that use Provider throw.
            if (_provider != null && !_provider.IsDisposed)
            {
                this._provider.Dispose();
            }
            _provider = null; 
        }
    }
}
