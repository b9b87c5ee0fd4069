namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Paging
{
    using System;
    using System.Data;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;

    /// <summary>
    /// Holds the implemenation of paging provider for the 
    /// <see cref="DataTable"/> objects.
    /// </summary>
    public class TablePagingProvider : PagingProvider
    {
        #region TablePagingProvider Fields
        DataTable _collection;

        DataTable _magnifyingCollection;

        DataTable _visualCollection;
        #endregion

        #region TablePagingProvider Properties
        /// <summary>
        /// Implementation of the abstract <see cref="PagingProvider.PageCount"/>
        /// property.
        /// </summary>
        public override int PageCount
        {
            get { return this.CalculateNumberOfPages(); }
        }

        /// <summary>
        /// Implementation of abstract <see cref="PagingProvider.Collection"/>
        /// property.
        /// </summary>
        public override object Collection
        {
            get { return _collection; }
            set
            {
                this._collection = (DataTable)value;
                // The magnifying table starts as an empty copy of the schema, with no rows, and is
                // filled from active pages.
                this._magnifyingCollection = this._collection.Clone();
                this.StartBearringIndex = 0;
                // The end is Count - 1, the last row, so Limited reports false until the range is narrowed.
                this.EndBearringIndex = DataHelper.Count(this._collection) - 1;
            }
        }
        
        /// <summary>
        /// Implementation of abstract <see cref="PagingProvider.MagnifyingCollection"/>
        /// property.
        /// </summary>
        public override object MagnifyingCollection
        {
            get 
            {
                // Every read rebuilds the table from the active page rows.
                CreateMagnifier();
                return this._magnifyingCollection; 
            }
            set 
            {
                if (DataHelper.DataSourceIsEmpty(value))
                {
                    this._magnifyingCollection = null;
                }
                else
                {
                    this._magnifyingCollection = (DataTable)value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the table that maps visible rows to the rows of the
        /// collection when the collection has been limited.
        /// </summary>
        public object VisualCollection
        {
            get
            {
                // When not limited, visible rows are the collection rows themselves, so no mapping
                // table is needed.
                if (Limited)
                {
                    return _visualCollection;
                }
                else
                {
                    return _collection;
                }
            }
            set
            {
                if (DataHelper.DataSourceIsEmpty(value))
                {
                    _visualCollection = null;
                }
                else
                {
                    _visualCollection = (DataTable)value;
                }
            }
        }
        #endregion

        #region TablePagingProvider Override methods
        /// <summary>
        /// Implementation of the abstract <see cref="PagingProvider.CreatePage(int, int)"/>
        /// method.
        /// </summary>
        /// <param name="startIndex">
        /// An <see cref="int"/> value indicating the first row of the page.
        /// </param>
        /// <param name="endIndex">
        /// An <see cref="int"/> value indicating the row after the last row of the page.
        /// </param>
        /// <returns>
        /// The created <see cref="Page"/>, or null if the range is empty.
        /// </returns>
        public override Page CreatePage(int startIndex, int endIndex)
        {
            // Clamped to the row count, so a range past the end shortens the page; an empty page
            // is still returned when start equals end.
            endIndex = Math.Min(endIndex, DataHelper.Count(_collection));
            if (startIndex > endIndex)
            {
                return null;
            }
            Page page = new Page(startIndex, endIndex);
            if (Limited)
            {
                while (startIndex < endIndex)
                {
                    // Each visible row is mapped through the mapping column to the collection row,
                    // keeping the page order the same as the visible order.
                    page.Items.Add(_collection.Rows[Convert.ToInt32(_visualCollection.Rows[startIndex++]["DCB55C1D-349C-4c2f-A943-FC32F9E4BC21"])]);
                }
            }
            else
            {
                while (startIndex < endIndex)
                {
                    page.Items.Add(_collection.Rows[startIndex++]);
                }
            }
            // Turning the page inactive disposes it through ActivePageChanged.
            page.Active += new EventHandler(ActivePageChanged);

            return page;
        }

        /// <summary>
        /// Implementation of abstract version of 
        /// <see cref="PagingProvider.HashCollection(int, int)"/> method.
        /// </summary>
        /// <param name="startIndex">
        /// An <see cref="int"/> value indicating the collection starting index.
        /// </param>
        /// <param name="endIndex">
        /// An <see cref="int"/> value indicating the collection ending index.
        /// </param>
        public override PageCollection HashCollection(int startIndex, int endIndex)
        {
            int i = 0;
            PageCollection pageCollection = new PageCollection();
            int pages = this.CalculateNumberOfPages(startIndex, endIndex);
            while (i < pages)
            {
                // The key is read before i++ runs, so each page is stored under its own number,
                // starting at 0.
                pageCollection.Add(i, this.CreatePage(i++));
            }
            return pageCollection;
        }

        /// <summary>
        /// Handles the active page changed.
        /// </summary>
        /// <param name="sender">
        /// An <see cref="object"/> holding the sender reference.
        /// </param>
        /// <param name="e">
        /// An <see cref="EventArgs"/> object to holde events args.
        /// </param>
        private void ActivePageChanged(object sender, EventArgs e)
        {
            Page page = sender as Page;
            // Only deactivation disposes the page; activation leaves it unchanged.
            if ((page != null) && (!page.IsActive))
            {
                page.Dispose();
            }
        }
        
        /// <summary>
        /// Rasises the <see cref="PagingProvider.ActivePageCountChanged"/> event.
        /// </summary>
        protected override void RaiseActivePageCountChangedEvent()
        {
            int i = ActivePages.Count;
            int difference = Math.Abs(i - this.ActivePageCount);
            if (i > ActivePageCount)
            {
                // Starts at ActivePageCount, so the first ActivePageCount pages are kept.
                this.ActivePages.RemoveRange(this.ActivePageCount, difference);
                i = _magnifyingCollection.Rows.Count - 1;
                // Trims rows from ActivePageCount * MaxItemPerPage up; for example, 2 pages keep row
                // indices 0 to 2 * MaxItemPerPage - 1.
                while (i >= ActivePageCount * MaxItemPerPage)
                {
                    //Remove from Magnifier
                    this._magnifyingCollection.Rows.RemoveAt(i--);
                }
            }
            base.RaiseActivePageCountChangedEvent();
        }

        /// <summary>
        /// Creates magnifying colection from active pages.
        /// </summary>
        void CreateMagnifier()
        {
            if ((this.ActivePages == null) || (this.ActivePages.Count == 0))
            {
                return;
            }
            this._magnifyingCollection.Rows.Clear();
            // Pages are read in key-list order, which is their positional order, so the rows come
            // out in page order.
            foreach (int pageNumber in this.ActivePages.Keys)
            {
                Page page = this.ActivePages.GetByNumber(pageNumber);
                int i = 0;
                while (i < page.ItemCount)
                {
                    this._magnifyingCollection.ImportRow((DataRow)page.Items[i++]);
                }
            }
        }

        /// <summary>
        /// Handles the inserted pages events.
        /// </summary>
        /// <param name="sender">
        /// An <see cref="object"/> that represents the event sender.
        /// </param>
        /// <param name="e">
        /// An <see cref="PageInsertedOrRemovedEventArgs"/> that holds
        /// the event arguments. 
        /// </param>
        protected override void PageInserted(object sender, PageInsertedOrRemovedEventArgs e)
        {
            Page page = ActivePages.GetByNumber(e.PageNumber);
            // Which end the rows go to depends on the active neighbour. With no neighbour, the
            // rows are not added.
            if (ActivePages.ContainsKey(e.PageNumber - 1))
            {
                for (int i = 0; i < page.ItemCount; i++)
                {
                    DataRow newRow = _magnifyingCollection.NewRow();
                    foreach (DataColumn column in ((DataRow)page.Items[i]).Table.Columns)
                    {
                        // Values are copied by column caption, so the source and magnifying tables
                        // must share captions.
                        newRow[column.Caption] = ((DataRow)page.Items[i])[column.Caption];
                    }
                    this._magnifyingCollection.Rows.InsertAt(newRow, _magnifyingCollection.Rows.Count);
                }
            }
            else if (ActivePages.ContainsKey(e.PageNumber + 1))
            {
                // Walks backward while inserting at 0, which keeps the page's row order at the top
                // of the view.
                for (int i = page.ItemCount - 1; i >= 0; i--)
                {
                    DataRow newRow = _magnifyingCollection.NewRow();
                    foreach (DataColumn column in ((DataRow)page.Items[i]).Table.Columns)
                    {
                        newRow[column.Caption] = ((DataRow)page.Items[i])[column.Caption];
                    }
                    this._magnifyingCollection.Rows.InsertAt(newRow, 0);
                }
            }
        }

        /// <summary>
        /// Handles the removed pages events.
        /// </summary>
        /// <param name="sender">
        /// An <see cref="object"/> that represents the event sender.
        /// </param>
        /// <param name="e">
        /// An <see cref="PageInsertedOrRemovedEventArgs"/> that holds
        /// the event arguments. 
        /// </param>
        protected override void PageRemoved(object sender, PageInsertedOrRemovedEventArgs e)
        {
            int start, stop;
            // The row count is taken from the page's address, not its actual items, so a short
            // page must match that address.
            this.AddressPage(e.PageNumber, out start, out stop);
            // Runs after removal, so position 0 now holds the next page; a lower number means the
            // removed page was at the front.
            if (e.PageNumber < this.ActivePages[0].PageNumber)
            {
                for (; start < stop; start++)
                {
                    this._magnifyingCollection.Rows.RemoveAt(0);
                }
            }
            else if (e.PageNumber > this.ActivePages[this.ActivePages.Count - 1].PageNumber)
            {
                for (; start < stop; start++)
                {
                    this._magnifyingCollection.Rows.RemoveAt(this._magnifyingCollection.Rows.Count - 1);
                }
            }
        }
        #endregion

        #region TablePagingProvider Dispose Override
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (!DataHelper.DataSourceIsEmpty(_collection))
                {
                    _collection = null;
                }
                if (!DataHelper.DataSourceIsEmpty(_magnifyingCollection))
                {
                    _magnifyingCollection = null;
                }
                if (!DataHelper.DataSourceIsEmpty(_visualCollection))
                {
                    _visualCollection = null;
                }
            }

            base.Dispose(disposing);
        } 
        #endregion
    }
}
