namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Paging
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a single page in paging mechanisim.
    /// </summary>
    public class Page : IDisposable
    {
        #region Page Fields
        int _startIndex;

        int _endIndex;

        bool _isActive;

        bool _isDisposed;

        int _pageNumber;

        int _relativeActiveItem = -1;

        /// <summary>
        /// Holds the actual page items
        /// </summary>
        List<object> _items;
        #endregion

        #region Page Properties
        /// <summary>
        /// Gets the first index of a page in the paging provider collection.
        /// </summary>
        public int StartIndex
        {
            get { return _startIndex; }
        }

        /// <summary>
        /// Gets the last index of a page in the paging provider collection.
        /// </summary>
        public int EndIndex
        {
            get { return _endIndex; }
        }

        /// <summary>
        /// Gets or sets a <see cref="bool"/> value indicating whether the
        /// page will be indexed with PagingController's mechanism.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                bool activityHasBeenChanged = _isActive;
                _isActive = value;
                // The event fires when the page was inactive before or is now inactive. Setting
                // true on an already active page raises nothing.
                if (!activityHasBeenChanged || !_isActive)
                {
                    RaiseActivePageChangedEvent();
                }
            }
        }

        /// <summary>
        /// Gets or sets the relative active item identifier inside the page.
        /// The value will depend on the database indentifier.
        /// </summary>
        public int RelativeActiveItem
        {
            get { return _relativeActiveItem; }
            set { _relativeActiveItem = value; }
        }

        /// <summary>
        /// Gets or sets the collection that holds the
        /// items of the page.
        /// </summary>
        public List<object> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        /// Gets the total item numbers (89 in most cases) of a single
        /// page in the paging mechanisim.
        /// </summary>
        public int ItemCount
        {
            get { return _items.Count; }
        }

        /// <summary>
        /// Gets or sets a numeric value that indicates the page 
        /// database indenfier.
        /// </summary>
        public int PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        /// <summary>
        /// Sets or gets a value indicating whether the page has
        /// been disposed or not.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return this._isDisposed;
            }
            set
            {
                this._isDisposed = value;
            }
        } 
        #endregion

        #region Page Constructors
        /// <summary>
        /// Default constructor that initializes Items.
        /// </summary>
        public Page()
        {
            _items = new List<object>();
        }

        /// <summary>
        /// Initializes a new page managing implementation.
        /// </summary>
        public Page(int startIndex, int endIndex) :
            this()
        {
            _startIndex = startIndex;
            _endIndex = endIndex;
        }
        #endregion

        #region Page Overrides and Event Mehods
        public override int GetHashCode()
        {
            // Equals is based on PageNumber but the hash is by reference, so equal pages can hash
            // differently in hashed collections.
            return base.GetHashCode();
        }

        /// <summary>
        /// Determines whether the page corresponds to the other object
        /// </summary>
        public override bool Equals(object obj)
        {
            return ((obj != null) && (obj is Page) && (((Page)obj).PageNumber == this.PageNumber));
        }

        /// <summary>
        /// Activates or deactivates the page.
        /// </summary>
        void RaiseActivePageChangedEvent()
        {
            if (Active != null)
            {
                Active(this, EventArgs.Empty);
            }
        }
        #endregion

        /// <summary>
        /// This event indicates that the value for <see cref="IsActive"/> property
        /// has changed.
        /// </summary>
        public EventHandler Active;

        /// <summary>
        /// This event indicates that the value for <see cref="RelativeActiveItem"/> property
        /// has changed.
        /// </summary>
        public EventHandler RelativeActiveItemChanged;

        #region Page Dispose Implementation
        /// <summary>
        /// Disposes the resources used by the <see cref="Page"/> object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Provides the concret mechanism for disposing resources used by 
        /// <see cref="Page"/> object.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing)
                {
                    if (_items != null)
                    {
                        _items.Clear();
                    }
                    // After dispose, Items is null and ItemCount throws.
                    _items = null;
                }

                _isDisposed = true;
            }
        } 
        #endregion
    }
}
