namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Indexing
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Common;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Services.Paging;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;

    /// <summary>
    /// Indexing implementation for <see cref="DataTable"/>.
    /// </summary>
    public class DBIndexingProvider : IndexingProvider
    {
        public static IndexingProvider Instance()
        {
            return new DBIndexingProvider();
        }

        /// <summary>
        /// Limits the maximum index level to the longest value of the column.
        /// </summary>
        /// <param name="table">
        /// An <see cref="object"/> which will be casted to <see cref="DataTable"/>
        /// </param>
        /// <param name="column">
        /// The name of the indexed column.
        /// </param>
        public override void CalculateMaxIndexLevel(object table, string column)
        {
            base.CalculateMaxIndexLevel(table, column);
            int dataLength = DataHelper.MaxDataLength((DataTable)table, column);
            // Caps the level at the longest value, so a column whose longest value is 4 characters
            // never indexes past level 4.
            _maxIndexLevel = (dataLength > _maxIndexLevel) ? _maxIndexLevel : dataLength;
        }

        /// <summary>
        /// Indexes the specification for <see cref="DataTable"/> are as flow:
        /// start index can not be less than zero and end index must be 
        /// less than the row counts of the table. At least the first property 
        /// name should actually correspond to a column of the table.
        /// </summary>
        /// <param name="collectionObject">
        /// An <see cref="object"/> which will be casted to <see cref="DataTable"/>
        /// </param>
        /// <param name="indexLevel">
        /// Current index level.
        /// </param>
        /// <param name="startIndex">
        /// An <see cref="int"/> value indicating the collection start index.
        /// </param>
        /// <param name="stopIndex">
        /// An <see cref="int"/> value indicating the collection stop index
        /// </param>
        /// <param name="properties">
        /// Collection of property names where property[0] is the property base.
        /// </param>
        protected override void PerformIndexing(object collectionObject, int indexLevel, int startIndex, int stopIndex, params string[] properties)
        {
            Dictionary<string, int[]> currentIndexCollection = new Dictionary<string, int[]>();
            string currentProperty = properties[0];
            DataTable table = (DataTable)collectionObject;
            string tempKey = string.Empty;

            // a single item at index zero only gets its first character indexed
            if ((startIndex == stopIndex) && (startIndex == 0))
            {
                object val = table.Rows[startIndex][currentProperty];
                string text = (val != DBNull.Value) ? val.ToString() : string.Empty;
                if (!string.IsNullOrEmpty(text))
                {
                    tempKey = text.Substring(0, 1);
                    currentIndexCollection.Add(tempKey, new int[2]);
                    if (_indexes.Count == 0)
                    {
                        _indexes.Insert(0, currentIndexCollection);
                    }
                }
                return;
            }
            string val1;

            //Step 1: Find the first item long enough for the current level
            while (startIndex <= stopIndex)
            {
                // DBNull becomes an empty string here, so such rows are shorter than every level
                // and are skipped.
                val1 = table.Rows[startIndex][currentProperty].ToString();
                if (val1.Length >= indexLevel)
                {
                    tempKey = val1.Substring(0, indexLevel);
                    currentIndexCollection.Add(tempKey, new int[] { startIndex, startIndex });
                    break;
                }
                startIndex++;
            }

            // No row in the range is long enough for this level, so nothing is indexed.
            if (startIndex > stopIndex)
            {
                return;
            }

            //Step 2: Extract unmatched items
            string temp;
            while (startIndex < stopIndex)
            {
                // Increments before reading, so stopIndex itself is read; the range is inclusive.
                startIndex++;
                val1 = table.Rows[startIndex][currentProperty].ToString();
                if (val1.Length >= indexLevel)
                {
                    temp = val1.Substring(0, indexLevel);
                    if (!tempKey.Equals(temp))
                    {
                        tempKey = temp;
                        if (!currentIndexCollection.ContainsKey(tempKey))
                        {
                            currentIndexCollection.Add(tempKey, new int[] { startIndex, startIndex });
                        }
                        else
                        {
                            // A prefix seen again after a gap widens its range to cover that gap;
                            // the rows are expected to be sorted.
                            currentIndexCollection[tempKey][1] = startIndex;
                        }

                    }
                    else
                    {
                        currentIndexCollection[tempKey][1] = startIndex;
                    }
                }
            }

            //Step 3: Create Indexes
            if (currentIndexCollection.Count > 0)
            {
                //index has been created before go ahead and add the rest
                if (this._indexes.Count > (indexLevel - 1))
                {
                    foreach (string indexKey in currentIndexCollection.Keys)
                    {
                        if (!this._indexes[indexLevel - 1].ContainsKey(indexKey))
                        {
                            this._indexes[indexLevel - 1].Add(indexKey, currentIndexCollection[indexKey]);
                        }
                    }
                }
                else
                {
                    this._indexes.Insert(indexLevel - 1, currentIndexCollection);
                }
            }

            //Step 4: Recurse
            foreach (string indexItem in currentIndexCollection.Keys)
            {
                // Recurse only for prefixes that still cover too large a share of rows and are
                // below the level cap.
                if (indexItem.Length < this._maxIndexLevel && !this.ValidateRatio(indexItem))
                {
                    this.PerformIndexing(table, indexItem.Length + 1, this.GetStartIndex(indexItem), this.GetStopIndex(indexItem), properties[0]);
                }
            }
        }

        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
