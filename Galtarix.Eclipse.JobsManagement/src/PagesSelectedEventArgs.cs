using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Arguments for the PagesSelected event.
    /// </summary>
    public class PagesSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// Readonly only fixes the reference; handlers can still add or remove entries in the
        /// dictionary and its lists.
        /// </summary>
        public readonly IDictionary<int, List<int>> Pages;

        /// <summary>
        /// Creates pages selected event args.
        /// </summary>
        /// <param name="pages">The key is the document number, the value is a list of page numbers.</param>
        public PagesSelectedEventArgs(IDictionary<int, List<int>> pages)
        {
            // The caller's dictionary is stored as given, so later changes by the caller are
            // visible to handlers.
            Pages = pages;
        }
    }
}
