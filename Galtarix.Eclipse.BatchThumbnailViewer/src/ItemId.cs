/*
 * Identifies an image by page and sheet number. Equality and hashing use both numbers, but
 * ordering compares only the page number.
 */
namespace Galtarix.Eclipse.BatchThumbnailViewer
{
    /// <summary>
    /// Unique identifier of individual image in document.
    /// </summary>
    public class ItemId : System.IComparable<ItemId>, System.IEquatable<ItemId>
    {
        #region members
        private readonly int m_pageNumber;
        private readonly int m_sheetNumber;
        #endregion

        #region properties
        public int PageNumber { get { return m_pageNumber; } }
        public int SheetNumber { get { return m_sheetNumber; } }
        #endregion

        #region constructors
        public ItemId(int pageNumber, int sheetNumber)
        {
            m_pageNumber = pageNumber;
            m_sheetNumber = sheetNumber;
        }
        #endregion

        #region IComparable<ItemId> interface
        /// <summary>
        /// Two items on the same page with different sheets compare as zero, yet Equals reports
        /// them unequal.
        /// </summary>
        public int CompareTo(ItemId other) { return this.m_pageNumber.CompareTo(other.m_pageNumber); }
        #endregion

        #region IEquatable<ItemId> interface
        public bool Equals(ItemId other)
        {
            return this.m_pageNumber == other.m_pageNumber
                && this.m_sheetNumber == other.m_sheetNumber;
        }

        public override int GetHashCode()
        {
            // For example, page 2 and sheet 1 give 794 ^ 1 = 795. The unchecked block lets the
            // multiplication wrap instead of throwing in a checked build.
            unchecked { return (m_pageNumber * 397) ^ m_sheetNumber; }
        }
        #endregion
    }
}
