/*
 * Identifies a document in a batch by its document number. Ordering, equality and hashing all use
 * that one readonly number.
 */
namespace Galtarix.Eclipse.BatchThumbnailViewer
{
    /// <summary>
    /// Unique identifier of document in batch, corresponding to DocNumber.
    /// </summary>
    public class GroupId : System.IComparable<GroupId>, System.IEquatable<GroupId>
    {
        #region members
        private readonly int m_docNumber;
        #endregion

        #region properties
        public int DocNumber { get { return m_docNumber; } }
        #endregion

        #region constructors
        public GroupId(int docNumber)
        {
            m_docNumber = docNumber;
        }
        #endregion

        #region IComparable<GroupId> interface
        /// <summary>
        /// A null argument throws here, and likewise in Equals, because the other instance's field
        /// is read directly.
        /// </summary>
        public int CompareTo(GroupId other) { return this.m_docNumber.CompareTo(other.m_docNumber); }
        #endregion

        #region IEquatable<GroupId> interface
        public bool Equals(GroupId other) { return this.m_docNumber == other.m_docNumber; }

        /// <summary>
        /// Because this hashes only the document number, identifiers that are equal also hash
        /// alike.
        /// </summary>
        public override int GetHashCode() { return m_docNumber.GetHashCode(); }
        #endregion
    }
}
