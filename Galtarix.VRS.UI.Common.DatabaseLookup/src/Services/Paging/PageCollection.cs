namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Paging
{
    using System;
    using System.Collections.Generic;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Common;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;

    /// <summary>
    /// Represents a collection of <see cref="Page"/> objects.
    /// </summary>
    public class PageCollection : SimplifiedDictionary<int, Page>
    {
        #region PageInserted event
        /// <summary>
        /// Occures when a new page has been added to collection.
        /// </summary>
        public EventHandler<PageInsertedOrRemovedEventArgs> PageInserted;

        /// <summary>
        /// Occures when a new page has been removed from collection.
        /// </summary>
        public EventHandler<PageInsertedOrRemovedEventArgs> PageRemoved; 
        #endregion

        #region PageCollection indexer property
        /// <summary>
        /// Returns the page at the specified index in paging collection.
        /// </summary>
        /// <returns>A <see cref="Page"/> object.</returns>
        public new Page this[int index]
        {
            // The base indexer returns a key/value entry by position, so this reads the page at a
            // position in the collection, not the page with that number.
            get { return base[index].Value; }
        }
        #endregion

        /// <summary>
        /// Returns a <see cref="Page"/> object that reperesent an existing page.
        /// </summary>
        /// <param name="pageNumber">
        /// An <see cref="int"/> value that represents the page's identifier.
        /// </param>
        /// <returns>
        /// Returns a <see cref="Page"/> object with the specified identifier, if the page cannot be 
        /// found null is returned.
        /// </returns>
        public Page GetByNumber(int pageNumber)
        {
            // FindEntry looks up by key, which is the page number, and yields a position or -1;
            // that position is then fed to the positional indexer.
            int indexOfItem = this.FindEntry(pageNumber);
            if (indexOfItem != -1)
            {
                return this[indexOfItem];
            }
            return null;
        }

        /// <summary>
        /// Adds a <see cref="Page"/> object to collection.
        /// </summary>
        /// <param name="page">The page to add to the collection.</param>
        public void Add(Page page)
        {
            if (page != null)
            {
                // The page number is the dictionary key, so two pages with the same number cannot
                // both be held.
                this.Add(page.PageNumber, page);
                // Subscribers such as the provider rebuild the merged view from this event, so it
                // must fire after the page is stored and can be found by number.
                this.RaisePageInsertedOrRemovedEvent(page.PageNumber, false);
            }
        }

        /// <summary>
        /// Removes the page from paging collection.
        /// </summary>
        /// <param name="page">Page to remove from collection.</param>
        /// <returns>
        /// If removal is successfull true is returned; false is otherwise.
        /// </returns>
        public bool Remove(Page page)
        {
            // Removing by page number raises no PageRemoved event, so the merged view is not
            // trimmed for pages removed this way.
            return (page != null && this.Remove(page.PageNumber));
        }

        /// <summary>
        /// Determines whether the specified page is found in page collection.
        /// </summary>
        /// <param name="page">Page to locate in collection.</param>
        /// <returns>
        /// true iff the page is contained in the collection.
        /// </returns>
        public bool Contains(Page page)
        {
            return (page != null && this.ContainsKey(page.PageNumber));
        }

        /// <summary>
        /// Inserts a new page to collection at the specified index.
        /// </summary>
        /// <param name="index">
        /// The index where the new page will be inserted.
        /// </param>
        /// <param name="page">
        /// The page to add to the collection.
        /// </param>
        public void InsertAt(int index, Page page)
        {
            if (page == null)
            {
                return;
            }
            // Pages are kept in positional order so that position 0 is the lowest page and the
            // last position the highest, which the removal handlers rely on.
            this.InsertAt(index, page.PageNumber, page);
            this.RaisePageInsertedOrRemovedEvent(page.PageNumber, false);
        }

        /// <summary>
        /// Inserts a page to be the first item in collection.
        /// </summary>
        /// <param name="page">The page to add.</param>
        public void InsertFirst(Page page)
        {
            this.InsertAt(0, page);
        }

        /// <summary>
        /// Insert a page to be the last item in collection.
        /// </summary>
        /// <param name="page">The page to add.</param>
        public void InsertLast(Page page)
        {
            this.InsertAt(this.Count, page);
        }

        /// <summary>
        /// Removes the first page in collection.
        /// </summary>
        public void RemoveFirst()
        {
            // The number is read before removal because the entry is gone afterwards; the event
            // handler receives only this number.
            int index = this[0].PageNumber;
            this.RemoveAt(0);
            // The event fires after removal, so handlers compare the removed number against the
            // pages that remain.
            this.RaisePageInsertedOrRemovedEvent(index, true);
        }

        /// <summary>
        /// Removes the last page in collection.
        /// </summary>
        public void RemoveLast()
        {
            // Throws on an empty collection, like RemoveFirst; callers only use it when a
            // neighbouring page is present.
            int index = this[this.Count - 1].PageNumber;
            this.RemoveAt(this.Count - 1);
            this.RaisePageInsertedOrRemovedEvent(index, true);
        }

        /// <summary>
        /// Removes a range of pages from collection.
        /// </summary>
        /// <param name="index">
        /// The strat index to start removing.
        /// </param>
        /// <param name="count">
        /// The total items to be removed.
        /// </param>
        public void RemoveRange(int index, int count)
        {
            // The key list is shortened first, so the loop removes the entries alone. No
            // PageRemoved event is raised for pages removed here.
            this._keys.RemoveRange(index, count);
            // Clamps the count so the loop never removes past the end; for example, with Count 5,
            // index 3 and count 4, only 2 removals happen.
            count = Math.Min(this.Count - index, count);
            for (int i = 0; i < count; i++)
            {
                this._entries.RemoveAt(index);
            }
        }

        /// <summary>
        /// Clears the collection and free underline resources.
        /// </summary>
        public void Clear()
        {
            // Each page is disposed before the entries are dropped, so rows held by a page are
            // released even if another reference to the collection survives.
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i] != null && !this[i].IsDisposed)
                {
                    this[i].Dispose();
                }
            }
            base.Clear();
        }

        /// <summary>
        /// Raises PageInserted or PageRemoved events depending on arguments.
        /// </summary>
        /// <param name="pageNumber">
        /// The page identifier
        /// </param>
        /// <param name="removed">
        /// Determines whether a page has been removed on not.
        /// </param>
        private void RaisePageInsertedOrRemovedEvent(int pageNumber, bool removed)
        {
            // PageRemoved and PageInserted share one argument type; the flag alone chooses which
            // event fires.
            if (removed)
            {
                if (this.PageRemoved != null)
                {
                    this.PageRemoved.Invoke(this, new PageInsertedOrRemovedEventArgs(pageNumber));
                }
            }
            else
            {
                if (this.PageInserted != null)
                {
                    this.PageInserted.Invoke(this, new PageInsertedOrRemovedEventArgs(pageNumber));
                }
            }
        }
    }
}
