namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Paging
{
    using System;

    /// <summary>
    /// Holds the <see cref="PagingController&lt;T&gt;"/> page related changes.
    /// </summary>
    public class PageInsertedOrRemovedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries only the page number; handlers look the page up again, and after a removal it is
        /// no longer there.
        /// </summary>
        int _pageNumber;

        /// <summary>
        /// Returns the page indentifier that fires the event.
        /// </summary>
        public int PageNumber
        {
            get { return _pageNumber; }
        }

        /// <summary>
        /// Initializes the new instance of <see cref="PageInsertedOrRemovedEventArgs"/> class.
        /// </summary>
        /// <param name="pageNumber">
        /// The page identifier that fires the event.
        /// </param>
        public PageInsertedOrRemovedEventArgs(int pageNumber)
        {
            _pageNumber = pageNumber;
        }
    }
}
