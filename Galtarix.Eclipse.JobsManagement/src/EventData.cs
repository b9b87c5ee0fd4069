/*
 * Event argument types for job, batch, document and page notifications. Each class derives from
 * EventArgs, takes its values in its constructor and exposes them as public readonly fields, so a
 * handler can read but not reassign them. Objects and collections are stored by reference, so
 * their contents can still change after the event is raised. Some types name jobs and batches by
 * string, others pass BatchHeader, DiskJob or DiskBatch objects; no constructor checks its
 * arguments.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Carries job and batch names and an image count for a batch being loaded;
    /// BatchClosingEventArgs below has the same shape for a batch being closed.
    /// </summary>
    public class BatchLoadingEventArgs: EventArgs
    {
        public readonly int Images;
        public readonly string BatchName;
        public readonly string JobName;
        public BatchLoadingEventArgs(string jobName, string batchName, int images)
            : base()
        {
            JobName = jobName;
            BatchName = batchName;
            Images = images;
        }
    }
    public class BatchClosingEventArgs: EventArgs
    {
        public readonly int Images;
        public readonly string BatchName;
        public readonly string JobName;
        public BatchClosingEventArgs(string jobName, string batchName, int images)
            : base()
        {
            JobName = jobName;
            BatchName = batchName;
            Images = images;
        }
    }
    /// <summary>
    /// Identifies the closed batch by its header rather than by name.
    /// </summary>
    public class BatchClosedEventArgs: EventArgs
    {
        public readonly BatchHeader Batch;
        public BatchClosedEventArgs(BatchHeader batch)
            : base()
        {
            Batch = batch;
        }
    }
    public class DocumentThumbnailImagesLoadedSavedEventArgs: EventArgs
    {
        public readonly string BatchName;
        public readonly string JobName;
        public DocumentThumbnailImagesLoadedSavedEventArgs(string jobName, string batchName)
            : base()
        {
            JobName = jobName;
            BatchName = batchName;
        }
    }
    /// <summary>
    /// Holds the created DiskJob object itself, not a copy.
    /// </summary>
    public class JobCreatedEventArgs: EventArgs
    {
        public readonly DiskJob Job; 
        public JobCreatedEventArgs(DiskJob job)
            :base()
        {
            Job = job;
        }
    }
    public class JobDeletedEventArgs: EventArgs
    {
        public readonly string JobName;
        public JobDeletedEventArgs(string jobName)
            : base()
        {
            JobName = jobName;
        }
    }
    /// <summary>
    /// Maps each job header to a list of batch headers; the dictionary is the caller's own
    /// instance.
    /// </summary>
    public class JobsListChangedEventArgs: EventArgs
    {
        public readonly Dictionary<JobHeader, List<BatchHeader>> Jobs;
        public JobsListChangedEventArgs(Dictionary<JobHeader, List<BatchHeader>> jobs)
            : base()
        {
            Jobs = jobs;
        }
    }
    public class BatchCreatedEventArgs : EventArgs
    {
        public readonly DiskBatch Batch;
        public BatchCreatedEventArgs(DiskBatch batch)
            : base()
        {
            Batch = batch;
        }
    }
    /// <summary>
    /// String keys each map to a list of BatchHeader objects, stored by reference like every
    /// collection here.
    /// </summary>
    public class BatchesListChangedEventArgs: EventArgs
    {
        public readonly Dictionary<string, List<BatchHeader>> Batches;
        public BatchesListChangedEventArgs(Dictionary<string, List<BatchHeader>> batches)
            : base()
        {
            Batches = batches;
        }
    }
    /// <summary>
    /// Holds the header before and after the rename, so a handler can match the old entry and
    /// replace it.
    /// </summary>
    public class BatchRenamedEventArgs: EventArgs
    {
        public readonly BatchHeader OldBatch;
        public readonly BatchHeader NewBatch;
        public BatchRenamedEventArgs(BatchHeader oldBatch, BatchHeader newBatch)
            : base()
        {
            OldBatch = oldBatch;
            NewBatch = newBatch;
        }
    }
    public class BatchDeletedEventArgs: EventArgs
    {
        public readonly string BatchName;
        public readonly string JobName;
        public BatchDeletedEventArgs(string jobName, string batchName)
            : base()
        {
            JobName = jobName;
            BatchName = batchName;
        }
    }
    /// <summary>
    /// Reports a refresh in one event: DiskBatch objects that appeared, plus a string-keyed
    /// dictionary of string lists for those removed.
    /// </summary>
    public class BatchesRefreshedEventArgs: EventArgs
    {
        public readonly List<DiskBatch> NewBatches;
        public readonly Dictionary<string, List<string>> DeletedBatches;
        public BatchesRefreshedEventArgs(
            List<DiskBatch> newBatches, Dictionary<string, List<string>> deletedBatches) : base()
        {
            NewBatches = newBatches;
            DeletedBatches = deletedBatches;
        }
    }
    public class BatchStatusChangedEventArgs : EventArgs
    {
        public readonly DiskBatch Batch;
        public BatchStatusChangedEventArgs(DiskBatch batch)
            : base()
        {
            Batch = batch;
        }
    }
    /// <summary>
    /// Documents are identified by int numbers in this and the document events below.
    /// </summary>
    public class DocumentsChangedEventArgs: EventArgs
    {
        public readonly IList<int> DocumentNumbers;
        public DocumentsChangedEventArgs(IList<int> documentNumbers)
            : base()
        {
            DocumentNumbers = documentNumbers;
        }
    }
    /// <summary>
    /// Either document reference may be null when the caller passes null, since nothing is checked.
    /// </summary>
    public class CurrentDocumentChangedEventArgs: EventArgs {
        public readonly DiskDocument PreviousDocument;
        public readonly DiskDocument CurrentDocument;
        public CurrentDocumentChangedEventArgs(DiskDocument previousDocument, DiskDocument currentDocument)
            : base()
        {
            PreviousDocument = previousDocument;
            CurrentDocument = currentDocument;
        }
    }
    /// <summary>
    /// Pairs new document numbers with the int-to-int dictionary passed as renumberedDocs.
    /// </summary>
    public class DocumentsCreatedEventArgs: EventArgs
    {
        public readonly IList<int> NewDocuments;
        public readonly IDictionary<int, int> RenumberedDocuments;
        public DocumentsCreatedEventArgs(IList<int> newDocs, IDictionary<int, int> renumberedDocs)
            : base()
        {
            NewDocuments = newDocs;
            RenumberedDocuments = renumberedDocs;
        }
    }
    /// <summary>
    /// The first constructor argument, named newDocs, is stored as DeletedDocuments.
    /// </summary>
    public class DocumentsDeletedEventArgs : EventArgs
    {
        public readonly IList<int> DeletedDocuments;
        public readonly IDictionary<int, int> RenumberedDocuments;
        public DocumentsDeletedEventArgs(IList<int> newDocs, IDictionary<int, int> renumberedDocs)
            : base()
        {
            DeletedDocuments = newDocs;
            RenumberedDocuments = renumberedDocs;
        }
    }
    public class DocumentsSelectedEventArgs: EventArgs
    {
        public readonly IList<int> DocumentNumbers;
        public DocumentsSelectedEventArgs(IList<int> documentNumbers)
            : base()
        {
            DocumentNumbers = documentNumbers;
        }
    }
    public class DocumentsUnselectedEventArgs : EventArgs
    {
        public readonly IList<int> DocumentNumbers;
        public DocumentsUnselectedEventArgs(IList<int> documentNumbers)
            : base()
        {
            DocumentNumbers = documentNumbers;
        }
    }
    /// <summary>
    /// Int keys each map to a list of ints; PagesDeletedEventArgs uses the same shape.
    /// </summary>
    public class PagesChangedEventArgs : EventArgs
    {
        public readonly IDictionary<int, List<int>> Pages;
        public PagesChangedEventArgs(IDictionary<int, List<int>> pages)
            : base()
        {
            Pages = pages;
        }
    }
    public class PagesDeletedEventArgs : EventArgs
    {
        public readonly IDictionary<int, List<int>> Pages;
        public PagesDeletedEventArgs(IDictionary<int, List<int>> pages)
            : base()
        {
            Pages = pages;
        }
    }


    /// <summary>
    /// Wraps another event's ImageUpdatedEventArgs together with the PageID it belongs to.
    /// </summary>
    public class JobImageUpdatedEventArgs : EventArgs {
        public readonly PageID PageID;
        public readonly ImageUpdatedEventArgs ImageUpdatedEventArgs;

        public JobImageUpdatedEventArgs(PageID pageID, ImageUpdatedEventArgs imageUpdatedEventArgs) {
            this.PageID = pageID;
            this.ImageUpdatedEventArgs = imageUpdatedEventArgs;
        }
    }
}
