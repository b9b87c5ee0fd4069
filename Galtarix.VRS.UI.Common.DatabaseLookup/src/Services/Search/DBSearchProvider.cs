namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Search
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Search;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Services.Indexing;

    /// <summary>
    /// Search over a <see cref="DataTable"/>: <see cref="Table"/> holds the rows' key values in
    /// ordinal order, each with the index of its row in the source table (the visual order of
    /// the lookup list), and a <see cref="DBIndexingProvider"/> keeps the ranges of their
    /// prefixes.
    /// </summary>
    public class DBSearchProvider : SearchProvider
    {
        /// <summary>
        /// Column of <see cref="Table"/> holding the row index in the source table.
        /// </summary>
        public const string ROW_INDEX_COLUMN = "DCB55C1D-349C-4c2f-A943-FC32F9E4BC21";

        private const string KEY_COLUMN = "Key";

        private DataTable _table;
        private IndexingProvider _indexing;
        private bool _ignoreCase;

        public DataTable Table
        {
            get { return _table; }
        }

        public DBSearchProvider(DataTable source, string column, bool ignoreCase)
        {
            _ignoreCase = ignoreCase;
            List<KeyValuePair<string, int>> keys = new List<KeyValuePair<string, int>>();
            for (int i = 0; i < source.Rows.Count; i++)
            {
                keys.Add(new KeyValuePair<string, int>(ToKey(source.Rows[i][column].ToString()), i));
            }
            keys.Sort((a, b) => a.Key == b.Key ? a.Value - b.Value : string.CompareOrdinal(a.Key, b.Key));

            _table = new DataTable(source.TableName);
            _table.Columns.Add(KEY_COLUMN, typeof(string));
            _table.Columns.Add(ROW_INDEX_COLUMN, typeof(int));
            foreach (KeyValuePair<string, int> key in keys)
            {
                _table.Rows.Add(key.Key, key.Value);
            }
            _indexing = DBIndexingProvider.Instance();
            if (_table.Rows.Count > 0)
            {
                _indexing.PerformIndexing(_table, KEY_COLUMN);
            }
        }

        public override int Locate(string value, bool exactly, out int lastIndex)
        {
            lastIndex = -1;
            string key = ToKey(value ?? string.Empty);
            int start = 0;
            int stop = _table.Rows.Count - 1;
            // The range of the longest indexed prefix of the value holds every key that equals
            // or starts with it; a prefix missing at every level matches nothing.
            for (int length = Math.Min(key.Length, _indexing.IndexLevel); length > 0; length--)
            {
                start = _indexing.GetStartIndex(key.Substring(0, length));
                if (start != -1)
                {
                    stop = _indexing.GetStopIndex(key.Substring(0, length));
                    break;
                }
                if (length == 1)
                {
                    return -1;
                }
            }

            int first = -1;
            for (int i = start; i <= stop; i++)
            {
                string rowKey = (string)_table.Rows[i][KEY_COLUMN];
                if (exactly ? rowKey == key : rowKey.StartsWith(key, StringComparison.Ordinal))
                {
                    if (first == -1)
                    {
                        first = i;
                    }
                    lastIndex = i;
                }
                else if (first != -1)
                {
                    break;
                }
            }
            return first;
        }

        public override int GetItemIndex(int sortedIndex)
        {
            return (int)_table.Rows[sortedIndex][ROW_INDEX_COLUMN];
        }

        public override void Clear()
        {
            // Left empty: every later search finds nothing.
            _table.Clear();
            _indexing.Dispose();
            _indexing = DBIndexingProvider.Instance();
        }

        private string ToKey(string value)
        {
            return _ignoreCase ? value.ToLowerInvariant() : value;
        }
    }
}
