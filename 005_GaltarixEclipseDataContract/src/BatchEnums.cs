using System;
using System.Runtime.Serialization;

namespace Galtarix.Eclipse.DataContract
{
    public enum BatchHeaderState
    {
        Scan = 0,
        Index,
        Export,
        Exported,
        /// <summary>
        /// IsAccessible lets any owner's Index or Export licence open a batch in this state.
        /// </summary>
        Error,
        All
    }

    public enum BatchExportState
    {
        None = 0,
        Queued,
        Succeeded,
        Failed
    }

    public enum BatchStatusType
    {
        Text = 0,
        Code
    }

    public enum CallBackType
    {
        BatchCreated = 0,
        BatchUpdated,
        BatchRenamed,
        BatchDeleted
    }

    /// <summary>
    /// BatchStatus stores these as numbers in text, so reordering members changes the meaning of
    /// statuses already written.
    /// </summary>
    public enum BatchStatusCode
    {
        EXPORT_SCHEDULED = 0,
        EXPORTING,
        EXPORT_CANCELLING,
        EXPORT_COMPLETED,
        EXPORT_FAILED,
        INDEX_CONSISTENCY_FAILED,
        INDEX_VALIDATION_FAILED,
    }
}
