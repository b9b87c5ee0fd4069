namespace Galtarix.VRS.UI.Common.DatabaseLookup.Services.Indexing
{
    using System;
    using System.Collections.Generic;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Services.Paging;
    using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;

    public abstract class IndexingProvider : IDisposable
    {
        #region IndexiningProvider Fields
        protected List<Dictionary<string, int[]>> _indexes =
            new List<Dictionary<string, int[]>>();

        protected int _maxIndexLevel = 6;

        protected int _totalItemCount;

        protected double _maxItemMatchingRatio;

        protected bool _disposed;
        #endregion

        #region IndexingProvider Properties
        public List<Dictionary<string, int[]>> Indexes
        {
            get { return this._indexes; }
        }

        public double MatchingRatio
        {
            get { return this._maxItemMatchingRatio; }
        }

        public int MaxIndexLevel
        {
            get { return _maxIndexLevel; }
            set { _maxIndexLevel = value; }
        }

        /// <summary>
        /// Gets the total inndex level for this provider.
        /// </summary>
        public int IndexLevel
        {
            get { return this._indexes.Count; }
        }

        /// <summary>
        /// Gets a value indicating whether the provider has been
        /// disposed or not.
        /// </summary>
        public bool IsDisposed
        {
            get
            {
                return _disposed;
            }
        }
        #endregion

        #region IndexingProvider Custom Methods
        protected virtual void DecideMatchingRatio()
        {
            // Larger tables get a smaller allowed share, so prefix ranges are refined further; for
            // example, 20000 rows stop refining below 600 rows.
            if (this._totalItemCount <= 1500)
            {
                this._maxItemMatchingRatio = 1;
            }
            else if (this._totalItemCount <= 5000)
            {
                this._maxItemMatchingRatio = 0.3;
            }
            else if (this._totalItemCount <= 10000)
            {
                this._maxItemMatchingRatio = 0.15;
            }
            else if (this._totalItemCount <= 50000)
            {
                this._maxItemMatchingRatio = 0.03;
            }
            else if (this._totalItemCount <= 100000)
            {
                this._maxItemMatchingRatio = 0.015;
            }
            else if (this._totalItemCount <= 200000)
            {
                this._maxItemMatchingRatio = 0.0075;
            }
            else
            {
                this._maxItemMatchingRatio = 0.005;
            }
        }

        protected virtual bool ValidateRatio(string indexItem)
        {
            int start = this.GetStartIndex(indexItem);
            int end = this.GetStopIndex(indexItem);
            // Inclusive count; for example, a range of 0 to 99 in 1000 rows is 0.1, which is not
            // below a ratio of 0.1.
            return ((end >= 0) && ((Convert.ToDouble(end + 1 - start) / (double)this._totalItemCount) < this._maxItemMatchingRatio));
        }

        public virtual int GetStartIndex(string indexItem)
        {
            int length = indexItem.Length;
            if (this._indexes.Count < length)
            {
                return -1;
            }
            if (this._indexes[length - 1].ContainsKey(indexItem))
            {
                return this._indexes[length - 1][indexItem][0];
            }
            return -1;
        }

        public virtual int GetStopIndex(string indexItem)
        {
            int length = indexItem.Length;
            if (this._indexes.Count < length)
            {
                return -1;
            }
            if (this._indexes[length - 1].ContainsKey(indexItem))
            {
                return this._indexes[length - 1][indexItem][1];
            }
            // An unknown prefix at a level that exists falls back to the last row, while its start
            // is -1.
            return _totalItemCount - 1;
        }
        #endregion

        #region IndexingProvider Abstract Methods
        /// <summary>
        /// Performs indexing on given collection for given indexing context.
        /// </summary>
        /// <param name="collectionObject">
        /// Some collection i.e. DataSet, XmlDocument,...
        /// </param>
        /// <param name="properties">
        /// A set of properties with explicit order that are used in indexing.
        /// If <paramref name="collectionObject"/> is instance of XmlDocument 
        /// the property array should not be null contain at least one property.
        /// </param>
        public virtual void PerformIndexing(object collectionObject, params string[] properties)
        {
            this.PerformIndexing(collectionObject, 0, DataHelper.Count(collectionObject) - 1, properties);
        }

        public virtual void PerformIndexing(object collectionObject, int startIndex, int stopIndex, params string[] properties)
        {
            // Runs before the null checks, so a null properties array throws
            // NullReferenceException rather than ArgumentNullException.
            CalculateMaxIndexLevel(collectionObject, properties[0]);
            if (properties == null || properties.Length == 0)
            {
                throw new ArgumentNullException("properties");
            }
            if (DataHelper.DataSourceIsEmpty(collectionObject))
            {
                throw new ArgumentNullException("collectionObject");
            }
            // The ratio is measured against the whole collection, not only the requested range.
            this._totalItemCount = DataHelper.Count(collectionObject);
            this.DecideMatchingRatio();
            this.PerformIndexing(collectionObject, 1, startIndex, stopIndex, properties);
        }

        /// <summary>
        /// Indexes the given range of the collection at the given index level.
        /// </summary>
        /// <param name="collectionObject">
        /// The collection to index.
        /// </param>
        /// <param name="indexLevel">
        /// Current index level.
        /// </param>
        /// <param name="startIndex">
        /// An <see cref="int"/> value indicating the collection start index.
        /// </param>
        /// <param name="stopIndex">
        /// An <see cref="int"/> value indicating the collection stop index.
        /// </param>
        /// <param name="properties">
        /// Collection of property names where property[0] is the property base.
        /// </param>
        protected abstract void PerformIndexing(object collectionObject, int indexLevel, int startIndex, int stopIndex, params string[] properties);

        public virtual void CalculateMaxIndexLevel(object collectionObject, string property)
        {
            if (string.IsNullOrEmpty(property))
            {
                throw new ArgumentNullException("property");
            }
            if (DataHelper.DataSourceIsEmpty(collectionObject))
            {
                throw new ArgumentNullException("collectionObject");
            }
        }
        #endregion

        #region IndexingProvider Dispose Methods
        public virtual void Dispose()
        {
            //nothing to do here
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed & disposing)
            {
                if (_indexes != null)
                {
                    this._indexes.Clear();
                }
                _indexes = null;
                _disposed = true;
            }
        } 
        #endregion
    }
}
