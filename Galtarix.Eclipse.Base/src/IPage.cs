using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Base
{
    /// <summary>
    /// Number is the physical page inside the batch, while SheetNumber is a separate counter, so
    /// the two must not be swapped.
    /// </summary>
    public interface IPage
        // Represents the page - minimum set of properties
    {
        // Physical (image embedded inside the batch and not phantom) page number
        int Number { get; }

        // Returns the corresponding SVC number (not physica) associated with this pages
        int SheetNumber { get; }

        // Returns the output file name associated with this file
        // it is retrived from VrsPage.ImageFilename
        string OutputFileName { get; }

        // Date and time when the page has been created
        DateTime CreationDateTime { get; }
    }

    /// <summary>
    /// Reading Properties can slow processing, so ask for IPageEx only when page properties are
    /// really needed.
    /// </summary>
    public interface IPageEx:IPage
        // Use this interface for the debugging puroposes or when you need ndividual page's properties
        //
        // These checks may negatively impact the processing speed
    {
        // Returns all the VRS properties associated with the individual page
        IDictionary<string, string> Properties { get;}
    }
}
