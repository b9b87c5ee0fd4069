namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Search
{
    using System.Data;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Search;

    /// <summary>
    /// Finds the rows of a lookup table by their index value, through the table's search
    /// provider.
    /// </summary>
    public class SearchController
    {
        private SearchProvider _searchProvider;

        public static SearchController Instance()
        {
            return new SearchController();
        }

        public SearchProvider SearchProvider
        {
            get { return _searchProvider; }
        }

        /// <summary>
        /// Indexes the table's rows on the column; ignoreCase makes every search case-insensitive.
        /// </summary>
        public void InitDBSearch(DataTable table, string column, bool ignoreCase)
        {
            Clear();
            _searchProvider = new DBSearchProvider(table, column, ignoreCase);
        }

        public void Clear()
        {
            if (_searchProvider != null)
            {
                _searchProvider.Clear();
            }
        }

        /// <summary>
        /// First and last visual (sorted) position of the rows that equal the value, or when not
        /// exactly, start with it; -1 when there is none.
        /// </summary>
        public int LocateVisualIndex(string value, bool exactly, out int lastIndex)
        {
            lastIndex = -1;
            return _searchProvider == null ? -1 : _searchProvider.Locate(value, exactly, out lastIndex);
        }

        /// <summary>
        /// Row index of the first row whose index value equals the value, or -1.
        /// </summary>
        public int SearchExactly(string value)
        {
            return Search(value, true);
        }

        /// <summary>
        /// Row index of the first row (in visual order) whose index value starts with the value,
        /// or -1.
        /// </summary>
        public int SearchStartsWith(string value)
        {
            return Search(value, false);
        }

        private int Search(string value, bool exactly)
        {
            int lastIndex;
            int index = LocateVisualIndex(value, exactly, out lastIndex);
            return index == -1 ? -1 : _searchProvider.GetItemIndex(index);
        }
    }
}
