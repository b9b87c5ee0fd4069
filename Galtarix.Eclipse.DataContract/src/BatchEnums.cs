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
        All,

        // Names other parts use for the states above.
        Unsubmitted = Scan,
        Scanned = Scan,
        Indexed = Index,
        Validated = Export,
        PendingExport = Export,
        Released = Export,
        ScanDone = Export,
        /// <summary>
        /// The server gives this state only to a validated batch whose export failed.
        /// </summary>
        Exporting = Error,
        Faulted = Error,
        Any = All,
        READY = All
    }

    public enum BatchExportState
    {
        None = 0,
        Queued,
        Succeeded,
        Failed,

        // Names other parts use for the states above.
        Unknown = None,
        Ready = None,
        Successful = Succeeded,
        Done = Succeeded,
        Error = Failed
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
        BatchDeleted,

        // Names other parts use for the events above.
        Create = BatchCreated,
        NewBatchCreated = BatchCreated,
        Update = BatchUpdated,
        BatchDataChanged = BatchUpdated,
        Rename = BatchRenamed,
        BatchRenaming = BatchRenamed,
        Delete = BatchDeleted,
        BatchDelete = BatchDeleted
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

        // Names other parts use for the codes above.
        Queued = EXPORT_SCHEDULED,
        Exporting = EXPORTING,
        Cancelling = EXPORT_CANCELLING,
        Exported = EXPORT_COMPLETED,
        Faulted = EXPORT_FAILED,
        IndexInconsistent = INDEX_CONSISTENCY_FAILED,
        IndexUnacceptable = INDEX_VALIDATION_FAILED,
    }
}
