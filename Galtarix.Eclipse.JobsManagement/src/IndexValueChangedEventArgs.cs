using System;

namespace Galtarix.Eclipse.JobsManagement
{
    public class IndexValueChangedEventArgs : EventArgs
    {
        Guid _indexFieldID;

        /// <summary>
        /// Gets or sets the ID of the index field.
        /// </summary>
        /// <value>The index field ID.</value>
        public Guid IndexFieldID
        {
            get { return _indexFieldID; }
            // Private setter keeps the ID fixed after construction, so every handler reads the
            // same field.
            private set { _indexFieldID = value; }
        }

        /// <summary>
        /// Guid.Empty is accepted without any check.
        /// </summary>
        public IndexValueChangedEventArgs(Guid indexFieldID)
        {
            IndexFieldID = indexFieldID;
        }
    }
}
