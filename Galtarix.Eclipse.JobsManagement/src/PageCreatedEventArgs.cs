using System;
using System.Drawing;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Arguments for the PageCreated event.
    /// </summary>
    public class PageCreatedEventArgs : EventArgs
    {
        /// <summary>
        /// Fields are readonly, so handlers see values fixed at construction, but the referenced
        /// page and bitmap objects themselves stay mutable.
        /// </summary>
        public readonly int DocumentNumber;
        public readonly DiskPage Page;
        /// <summary>
        /// The bitmap is passed by reference; nothing here disposes it.
        /// </summary>
        public readonly Bitmap Thumbnail;

        /// <summary>
        /// Creates page created event args.
        /// </summary>
        /// <param name="documentNumber">The document number.</param>
        /// <param name="page">The page.</param>
        /// <param name="thumbnail">The thumbnail.</param>
        public PageCreatedEventArgs(int documentNumber, DiskPage page, Bitmap thumbnail)
        {
            DocumentNumber = documentNumber;
            Page = page;
            Thumbnail = thumbnail;
        }
    }
}
