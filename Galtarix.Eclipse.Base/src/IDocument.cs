using System;

namespace Galtarix.Eclipse.Base
{
    public interface IDocument
    {
        // Returns the document number within the batch
        int Number { get;}

        // Returns date and time when this document was created
        DateTime CreationDateTime { get;}

        // returns number of pages contained in this document
        int PageCount { get;}

        // returns number of index data contained in this document
        int IndexDataCount { get;}

        // Returns page from this documment
        IPage GetPage(int pageNumber);

        // Returns indexing data identification details for
        // indexing data identified by its position inside index information array
        Guid GetIndexDataId(int position);
        /// <summary>
        /// Use one position for id, label and value so that all three describe the same index
        /// entry. Valid positions come from IndexDataCount.
        /// </summary>
        string GetIndexDataLabel (int position);
        /// <summary>
        /// Prefer this positional lookup inside loops, because the lookup by label below can be
        /// slow.
        /// </summary>
        string GetIndexDataValue (int position);

        // Returns indexing data value associated with the indexing data identified
        // by its data label. This one is potentially slow if you search 
        // data by label very often! Use the position to get the values
        // with maximum speed
        // only lebel data (not OCR and OMR)
        string GetIndexDataValue (string label);
    }
}
