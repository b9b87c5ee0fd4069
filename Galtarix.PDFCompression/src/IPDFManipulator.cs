using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Galtarix.PDFCompression
{
    /// <summary>
    /// COM contract for page-level edits on one open document; the GUID and member order are fixed
    /// for existing clients.
    /// </summary>
    [Guid("49DB95D5-3797-41D9-8F7C-E7083CC65776")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IPDFManipulator
    {
        /// <summary>
        /// Opening a second file closes the current one first; the page cursor for
        /// GetNextCompositeImage restarts at page 0.
        /// </summary>
        bool OpenPDF(string strPDFPath);
        void ClosePDF();
        void Save();
        /// <summary>
        /// Save the currently opened PDF to a different file path
        /// </summary>
        void SaveTo(string strPDFPath);
        /// <summary>
        /// Returns the index of the next page whose composite image was written, or -1 once the
        /// pages are exhausted or nothing is open. Each call advances past the pages it examined,
        /// so pages are never revisited until the PDF is reopened.
        /// </summary>
        int GetNextCompositeImage(string strOutputPath, bool bBitmapPagesOnly);

        /// <summary>
        /// This function takes the current list of PDF and replaces pages specified by oPageIndices (in order) with the pages from the file at the location in strPdfFilePath
        /// Example: 
        /// The PDFManipulator is opened on a document, which contains 8 pages (0 through 7).
        /// The function is then called ReplacePages([0, 3, 5], "0-1-2.pdf");
        /// On returning from this function, the document which PDFManipulator has open will have 8 pages, where pages 0, 3, and 5 are pages 0, 1, and 2 of the PDF at the location "0-1-2.pdf"
        /// </summary>
        /// <returns>The number of pages that replaced.  0 means none replaced and indicates failure</returns>
        int ReplacePages(int[] oPageIndices, string strPdfFilePath);
        /// <summary>
        /// This function will compress the pages from [nStartPageIndex, nStartPageIndex + nNumPages - 1] of the PDF at strPdfFilePath and insert them into the current
        /// m_oDLDocument as pages [nInsertAfterPageIndex+1, nInsertAfterPageIndex+nNumPages]
        /// Example:
        /// The PDFManipulator is opened on a document, which contains 8 pages (0 through 7).
        /// The function is then called InsertPages(4, "0-1-2.pdf", 2, 1);
        /// On returning from this function, the document which PDFManipulator has open will have 9 pages, where page 5 is page 2 of the PDF at the location "0-1-2.pdf"
        /// </summary>
        /// <returns>The number of pages inserted.  0 means none inserted and indicates failure</returns>
        int InsertPages(int nInsertAfterPageIndex, string strPdfFilePath, int nStartPageIndex, int nNumPages);
        /// <summary>
        /// This function removes the pages nStartPageIndex through nStartPageIndex + nNumPages - 1 from the PDF that the PDFManipulator has open.
        /// The PDF opened has to have more than 1 page also (since not all PDF readers can handle a PDF with no pages, we require the caller to block this from happening).
        /// </summary>
        /// <returns>The number of pages deleted.  0 means none deleted and indicates failure</returns>
        int RemovePages(int nStartPageIndex, int nNumPages);
    }
}
