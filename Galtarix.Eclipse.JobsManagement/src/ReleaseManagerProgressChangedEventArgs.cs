/*
 * Reports release progress for one export item: its job and batch names, and the documents and
 * pages released so far. The constructor hands the percentage and the page count to the base
 * progress arguments, so the page count is stored both there and in PagesReleased.
 */
using Galtarix.Eclipse.Base;

namespace Galtarix.Eclipse.JobsManagement
{
    public class ReleaseManagerProgressChangedEventArgs : ProgressChangedEventArgs
    {
        #region Fields
        private int _pagesReleased;
        private int _docsReleased;

        public readonly ExportDataItem ExportItem;
        #endregion

        #region Properties
        /// <summary>
        /// These read through ExportItem, so an instance built with a null item throws
        /// NullReferenceException here rather than in the constructor.
        /// </summary>
        public string JobName { get { return ExportItem.JobName; } }
        public string BatchName { get { return ExportItem.BatchName; } }

        public int PagesReleased
        {
            get { return _pagesReleased; }

            private set { _pagesReleased = value; }
        }

        public int DocsReleased
        {
            get { return _docsReleased; }
            private set { _docsReleased = value; }
        }
        #endregion

        #region Constructors
        public ReleaseManagerProgressChangedEventArgs(ExportDataItem item, int docsDone, int pagesDone, double percent)
            : base(percent, pagesDone)
        {
            ExportItem = item;
            DocsReleased = docsDone;
            PagesReleased = pagesDone;
        }
        #endregion
    }
}
