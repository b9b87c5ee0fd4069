using System;

namespace Galtarix.Eclipse.JobsManagement
{
    public class IndexFieldSettingChangedEventArgs : EventArgs
    {
        IndexFieldSettingChangedType _changedType;
        /// <summary>
        /// Gets or sets the type of the attribute.
        /// </summary>
        /// <value>The type of the attribute.</value>
        public IndexFieldSettingChangedType ChangedType
        {
            get { return _changedType; }
            // Private setter means the change type is set once in the constructor and cannot
            // change between handlers.
            private set { _changedType = value; }
        }

        /// <summary>
        /// Any value of the enum type is stored, including values that match no named member.
        /// </summary>
        public IndexFieldSettingChangedEventArgs(IndexFieldSettingChangedType changedType)
        {
            ChangedType = changedType;
        }
    }
}
