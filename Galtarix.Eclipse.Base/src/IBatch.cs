using System;

namespace Galtarix.Eclipse.Base
{
    /// <summary>
    /// Holds only what every exporter needs. Statistics live in IBatchEx, so code that takes IBatch
    /// also works with batches that lack them.
    /// </summary>
    public interface IBatch
        // This interface contains basic information about batch instance
    {
        // Returns batch name. 
        // Is typically represented by folder name as this is the way it occurs while scanning.
        string Name { get; }

        // Returns date and time when this batch was created
        DateTime CreationDateTime { get; }

        // Returns total number of documents contained in this batch
        // Documents are numbered via this counter
        int DocumentCount { get; }

        // Returns the first document number
        // Although it is not guaranteed these two methods returns 1 and DocumentCount 
        // respectively
        int FirstDocumentNumber { get; }
        /// <summary>
        /// Loop from FirstDocumentNumber to LastDocumentNumber rather than from 1 to DocumentCount,
        /// because the range is not guaranteed to start at 1.
        /// </summary>
        int LastDocumentNumber { get; }

        // Returns document instance by its number
        IDocument GetDocument(int docNumber);

        // returns number of indexed fields stored in this batch
        int IndexFieldCount { get; }

        // Returns a specific index field definition identified by its position
        IIndexField GetIndexField(int position);
    }

    /// <summary>
    /// Only processes that need statistics should ask for this interface; index generators accept
    /// plain IBatch.
    /// </summary>
    public interface IBatchEx : IBatch
        // This interface contains additional statistical information about batch content
        // Should be used by the reports, scripts etc... 
        // Processes that may require this information only
        // You could use two of the different methds to create export index processes
        // one of which will be using BatchIndexGenerator and will accept only IBatch
        // interface
    {
        // Returns number of pages deleted by VRS in this batch
        int VRSDeletedPagesCount
        {
            get;
        }
        // Returns number of pages deleted manually by operator throug VRS
        int ManuallyDeletedPagesCount
        {
            get;
        }

        // Returns number of color images contaied in this batch
        int ColorImagesCount
        {
            get;
        }

        // Returns number of bitonal (black and white) images contained (physically) in this batch
        int BitonalImagesCount
        {
            get;
        }

        // Returns number of grayscale images contained in this batch
        int GrayscaleImagesCount
        {
            get;
        }

        // Returns total number of pages contained in this batch
        int TotalPagesCount
        {
            get;
        }

        // Returns total number of images contained in this batch
        int TotalImagesCount
        {
            // Page and image totals are separate counters, and nothing here requires them to match
            // each other or the sum of the colour counts.
            get;
        }
    }
}
