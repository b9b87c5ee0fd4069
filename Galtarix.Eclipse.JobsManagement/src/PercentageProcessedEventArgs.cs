namespace Galtarix.Eclipse.JobsManagement
{
    using System;

    /// <summary>
    /// Represents the percentage-processed event arguments.
    /// </summary>
    // Event arguments for export percentage processed events
    public class PercentageProcessedEventArgs : EventArgs
    {
        /// <summary>
        /// An export data item.
        /// </summary>
        public readonly ExportDataItem ExportItem;

        /// <summary>
        /// The number of used documents.
        /// </summary>
        public readonly int DocumentCount;

        /// <summary>
        /// The number of pages.
        /// </summary>
        public readonly int PageCount;

        /// <summary>
        /// The number of released documents.
        /// </summary>
        public readonly int ReleasedDocumentCount;

        /// <summary>
        /// The number of released pages.
        /// </summary>
        public readonly int ReleasedPageCount;

        /// <summary>
        /// A percentage.
        /// </summary>
        public readonly double Percent;

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        /// <param name="item">An export data item.</param>
        /// <param name="docCount">The number of used documents.</param>
        /// <param name="pageCount">The number of used pages.</param>
        /// <param name="releasedDocCount">The number of document released.</param>
        /// <param name="releasedPageCount">The number of pages released.</param>
        /// <param name="percent">The percentage.</param>
        public PercentageProcessedEventArgs(ExportDataItem item, int docCount, int pageCount, int releasedDocCount, int releasedPageCount, double percent)
        {
            ExportItem = item;
            DocumentCount = docCount;
            PageCount = pageCount;
            ReleasedDocumentCount = releasedDocCount;
            ReleasedPageCount = releasedPageCount;
            Percent = percent;
        }
    }
}
