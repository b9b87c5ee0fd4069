namespace Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Search
{
    /// <summary>
    /// A searchable view of a collection: its items sorted by key, found by the key's value or
    /// prefix.
    /// </summary>
    public abstract class SearchProvider
    {
        /// <summary>
        /// First and last sorted position (inclusive) whose key equals the value, or, when not
        /// exactly, starts with it; -1 when there is none.
        /// </summary>
        public abstract int Locate(string value, bool exactly, out int lastIndex);

        /// <summary>
        /// The collection's own index of the item at a sorted position.
        /// </summary>
        public abstract int GetItemIndex(int sortedIndex);

        public abstract void Clear();
    }
}
