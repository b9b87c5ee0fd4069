namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Paging
{
    using System;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;

    /// <summary>
    /// Represents the abstract implementation of generic IPagingProvider
    /// interface.
    /// </summary>
    public abstract class PagingProvider : IDisposable
    {
        #region PagingProvider Fields
        /// <summary>
        /// Holds the maximum number of items allowed to be contained in 
        /// a single page of the active paging <see cref="_activePages"/> collection
        /// </summary>
        /// <remarks>
        /// Initialized by default to 89.
        /// </remarks>
        int _maxItemPerPage = 89;

        /// <summary>
        /// Holds the active pages provided by controller
        /// </summary>
        PageCollection _activePages = new PageCollection();

        /// <summary>
        /// Holds the active pages count that will currently be visible
        /// </summary>
        int _activePageCount;

        /// <summary>
        /// Holds the value indicating whether the provider has been
        /// disposed or not.
        /// </summary>
        bool _isDisposed;

        /// <summary>
        /// Holds the bearring start index when user wants
        /// to pass only a subset of the larger collection.
        /// </summary>
        protected int _startBearringIndex = -1;

        /// <summary>
        /// Holds the bearring end index when user wants
        /// to pass only a subset of the larger collection.
        /// </summary>
        protected int _endBearringIndex = -1;
        #endregion

        #region PagingProvider Properties
        /// <summary>
        /// Returns or Sets the original object that will be paged.
        /// </summary>
        public abstract object Collection
        {
            get;
            set;
        }

        /// <summary>
        /// Returns or Sets the magnification of collection
        /// </summary>
        public abstract object MagnifyingCollection
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the bearring start index value to represent the start of
        /// subcollection inside the <see cref="Collection"/>.
        /// </summary>
        public int StartBearringIndex
        {
            get { return this._startBearringIndex; }
            set { this._startBearringIndex = value; }
        }

        /// <summary>
        /// Returns the bearring end index value to represent the end of
        /// subcollection inside the <see cref="Collection"/>.
        /// </summary>
        public int EndBearringIndex
        {
            get { return this._endBearringIndex; }
            set { this._endBearringIndex = value; }
        }

        /// <summary>
        /// Returns the total page the <see cref="Collection"/> 
        /// can be devided to.
        /// </summary>
        public abstract int PageCount
        {
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the provider has been
        /// disposed or not.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return _isDisposed;
            }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether the <see cref="Collection"/>
        /// has been limited to bearring collection.
        /// </summary>
        public virtual bool Limited
        {
            get
            {
                // Limited is false only when the bearing range covers rows 0 to Count - 1, as it
                // does right after the Collection setter.
                return !(
                    this._startBearringIndex == 0 &&
                    this._endBearringIndex == DataHelper.Count(this.Collection) - 1);
            }
            set
            {
                // Setting true does nothing; a limit is only applied by assigning both bearing
                // indices.
                if (!value)
                {
                    this._startBearringIndex = 0;
                    this._endBearringIndex = DataHelper.Count(this.Collection) - 1;
                }
            }
        }

        /// <summary>
        /// Provides the collection of the active pages
        /// </summary>
        public PageCollection ActivePages
        {
            get { return _activePages; }
        }

        /// <summary>
        /// Provides the maximum number of items that a single active
        /// <see cref="Page"/> can contain.
        /// </summary>
        public int MaxItemPerPage
        {
            get { return _maxItemPerPage; }
            set { _maxItemPerPage = value; }
        }
        
        /// <summary>
        /// Provides the active pages count in the collection
        /// which is of type <see cref="Page"/>
        /// </summary>
        public int ActivePageCount
        {
            get { return _activePageCount; }
            set
            {
                // The event fires only on a real change; the table provider trims pages inside the
                // raise method.
                if (_activePageCount != value)
                {
                    _activePageCount = value;
                    RaiseActivePageCountChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gets a value indicating the number of items that this <see cref="PagingProvider"/>
        /// is managing.
        /// </summary>
        public virtual int ItemCount
        {
            get
            {
                // Both ends are inclusive; for example, bearing 10 to 99 gives 90 items.
                return (this.EndBearringIndex - this.StartBearringIndex) + 1;
            }
        }
        #endregion

        #region ActivePageCountChanged Event
        /// <summary>
        /// Occures when ActivePageCount have been 
        /// somehow changed.
        /// </summary>
        /// <remarks>
        /// Note that this event is NOT concurrency-safe.
        /// </remarks>
        public EventHandler ActivePageCountChanged;
        #endregion

        #region PagingProvider Constructors
        /// <summary>
        /// Default constructor. Initializez a new instance
        /// </summary>
        public PagingProvider()
        {
            // Subscribing in the base constructor means overridden handlers in derived classes are
            // wired before the derived constructor body runs.
            RegisterEvents();
        }
        #endregion

        #region PagingProvider Virtual Methods
        /// <summary>
        /// Creates a <see cref="Page"/> object using the specified <paramref name="pageNumber"/>
        /// to index the collection.
        /// </summary>
        /// <param name="pageNumber">
        /// An <see cref="int"/> value that represents the page number.
        /// </param>
        /// <returns>
        /// Returns a <see cref="Page"/> that contains the 89 items of the collection.
        /// </returns>
        public virtual Page CreatePage(int pageNumber)
        {
            int startIndex;
            int endIndex;
            // AddressPage gives a start and an end bound; CreatePage(int, int) treats the end as
            // exclusive.
            AddressPage(pageNumber, out startIndex, out endIndex);
            Page page = CreatePage(startIndex, endIndex);
            if (page == null)
            {
                return null;
            }
            // The number is set after creation because the collection keys pages by it and events
            // report it.
            page.PageNumber = pageNumber;
            return page;
        }

        /// <summary>
        /// Hashes whole <see cref="Collection"/> into pages.
        /// </summary>
        public virtual PageCollection HashCollection()
        {
            return HashCollection(0, DataHelper.Count(Collection));
        }

        /// <summary>
        /// Creates a <see cref="Page"/> object using the specified <paramref name="pageNumber"/>
        /// to index the collection.
        /// </summary>
        /// <param name="pageNumber">
        /// An <see cref="int"/> value that represents the page number.
        /// </param>
        /// <param name="startIndex">
        /// An <see cref="int"/> output variable that represents the page start index
        /// </param>
        /// <param name="endIndex">
        /// An <see cref="int"/> output variable that represents the page end index.
        /// </param>
        public virtual void AddressPage(int pageNumber, out int startIndex, out int endIndex)
        {
            // The start is clamped to the bearing end, so a page number past the end yields a
            // short or empty range instead of an out-of-range start.
            startIndex = Math.Min(this.StartBearringIndex + (pageNumber * _maxItemPerPage), this.EndBearringIndex);
            // On the last page the exclusive end may reach EndBearingIndex + 1, so the final row
            // is included.
            if (pageNumber == this.CalculateNumberOfPages(this._startBearringIndex, this._endBearringIndex) - 1)
            {
                endIndex = Math.Min(this.EndBearringIndex + 1, startIndex + _maxItemPerPage);
            }
            else
            {
                // Other pages stop at the full page size; for example, with start 0 and 89 per
                // page the end is 89.
                endIndex = Math.Min(this.EndBearringIndex, startIndex + _maxItemPerPage);
            }
        }
        #endregion

        #region PagingProvider Virtual Methods
        /// <summary>
        /// Calculates the total page number of the original collection.
        /// </summary>
        /// <returns>
        /// <see cref="Collection"/> total pages number.
        /// </returns>
        public int CalculateNumberOfPages()
        {
            return this.CalculateNumberOfPages(0, this.ItemCount);
        }

        /// <summary>
        /// Calculates the total page number of the original collection.
        /// </summary>
        /// <param name="startIndex">
        /// An <see cref="int"/> value that represents the collection starting index.
        /// </param>
        /// <param name="endIndex">
        /// An <see cref="int"/> value that represents the collection ending index.
        /// </param>
        /// <returns>
        /// <see cref="Collection"/> total pages number.
        /// </returns>
        public int CalculateNumberOfPages(int startIndex, int endIndex)
        {
            // The arguments are ignored; the count always comes from ItemCount, the bearing range.
            int rows = this.ItemCount;
            if (rows % _maxItemPerPage == 0)
            {
                return rows / _maxItemPerPage;
            }
            // Ceiling division; for example, 200 rows give 2 full pages plus 1 partial page, which
            // is 3.
            return (rows / _maxItemPerPage) + 1;
        }
        #endregion

        #region PagingProvider Event Methods
        /// <summary>
        /// Raises the <see cref="ActivePageCountChanged"/> event.
        /// </summary>
        protected virtual void RaiseActivePageCountChangedEvent()
        {
            if (this.ActivePageCountChanged != null)
            {
                this.ActivePageCountChanged.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Registers event handlers.
        /// </summary>
        protected void RegisterEvents()
        {
            // The provider listens to its own active-page collection, which keeps the merged view
            // in step with page inserts and removes.
            this._activePages.PageInserted += new EventHandler<PageInsertedOrRemovedEventArgs>(PageInserted);
            this._activePages.PageRemoved += new EventHandler<PageInsertedOrRemovedEventArgs>(PageRemoved);
        }

        /// <summary>
        /// Handles the page inserted events.
        /// </summary>
        /// <param name="sender">
        /// An <see cref="object"/> that holds the reference
        /// to the sender of the events.
        /// </param>
        /// <param name="e">
        /// An <see cref="PageInsertedOrRemovedEventArgs"/> object to hold
        /// the page inserted event details.
        /// </param>
        protected virtual void PageInserted(object sender, PageInsertedOrRemovedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the page removed events.
        /// </summary>
        /// <param name="sender">
        /// An <see cref="object"/> that holds the reference
        /// to the sender of the events.
        /// </param>
        /// <param name="e">
        /// An <see cref="PageInsertedOrRemovedEventArgs"/> object to hold
        /// the page removed event details.
        /// </param>
        protected virtual void PageRemoved(object sender, PageInsertedOrRemovedEventArgs e)
        {
        } 
        #endregion

        #region PagingProvider Abstract Methods
        /// <summary>
        /// Creates a page that contains items reside at the specified indices.
        /// </summary>
        /// <param name="startIndex">
        /// An <see cref="int"/> value indicating the starting index of the 
        /// <see cref="Page"/> in the <see cref="Collection"/>.
        /// </param>
        /// <param name="endIndex">
        /// An <see cref="int"/> value indicating the ending index of the 
        /// <see cref="Page"/> in the <see cref="Collection"/>.
        /// </param>
        /// <returns>
        /// A <see cref="Page"/> containing the created page.
        /// </returns>
        public abstract Page CreatePage(int startIndex, int endIndex);

        /// <summary>
        /// Hashes falls between the specified indices ranges into pages.
        /// </summary>
        /// <param name="startIndex">
        /// An <see cref="int"/> value indicating the collection start index
        /// </param>
        /// <param name="endIndex">
        /// An <see cref="int"/> value indicating the collection end index
        /// </param>
        public abstract PageCollection HashCollection(int startIndex, int endIndex); 
        #endregion

        #region PagingProvider Dispose Methods
        /// <summary>
        /// Disposes the resources used by <see cref="PagingProvider"/>.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Provides the dispose mechanisim that is called internaly by System.GC
        /// or externally by using Dispose method.
        /// </summary>
        /// <param name="disposing">
        /// A <see cref="bool"/> value indicating whether the Dispose method has
        /// been called or System.GC invoked dispose.
        /// </param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._activePages != null)
                {
                    // Clearing the pages disposes each page, so the rows they held are released.
                    this._activePages.Clear();
                }
                // Marked disposed only on an explicit Dispose; the finalizer path leaves the flag
                // false.
                this._isDisposed = true;
            }
        } 
        #endregion
    }
}
