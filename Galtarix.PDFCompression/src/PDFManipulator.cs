/*
 * Wraps one open DLDocument for page-level editing and for reading out composite images one page
 * at a time. OpenPDF creates the document and ClosePDF disposes it. Every other method does
 * nothing, or returns 0 or -1, while no document is open. A page cursor shared with
 * GetNextCompositeImage lets repeated calls walk forward through the pages.
 */
using System;
using Datalogics;

namespace Galtarix.PDFCompression
{
    internal class PDFManipulator : IPDFManipulator
    {
        #region Members
        private DLDocument m_oDLDocument = null;
        /// <summary>
        /// This is the index of the next page GetNextCompositeImage will try. Only OpenPDF and
        /// ClosePDF reset it to 0. The replace, insert and remove methods leave it unchanged even
        /// when the page count shifts.
        /// </summary>
        private int m_nCurrentPage = 0;
        #endregion

        #region IPDFManipulator Members

        public bool OpenPDF(string strPDFPath)
        {
            // Opening a second file first disposes the current document, so only one DLDocument is
            // held at a time.
            if (m_oDLDocument != null)
            {
                ClosePDF();
            }

            m_oDLDocument = new DLDocument(strPDFPath);

            m_nCurrentPage = 0;

            return m_oDLDocument != null;
        }

        public void ClosePDF()
        {
            if (m_oDLDocument != null)
            {
                m_oDLDocument.Dispose();
                m_oDLDocument = null;

                m_nCurrentPage = 0;
            }
        }

        public void Save()
        {
            if (m_oDLDocument != null)
            {
                m_oDLDocument.Save();
            }
        }

        public void SaveTo(string strPDFPath)
        {
            if (m_oDLDocument != null)
            {
                // A null or empty path makes this call do nothing instead of saving.
                if (!String.IsNullOrEmpty(strPDFPath))
                {
                    m_oDLDocument.Save(strPDFPath);
                }
            }
        }

        /// <summary>
        /// Tries pages from the cursor onward and returns the first page whose composite image is
        /// generated, or -1 once the pages run out. The cursor moves past failed pages as well. For
        /// example, on a 5-page document with the cursor at 0, if page 0 fails and page 1 succeeds,
        /// the call returns 1 and leaves the cursor at 2.
        /// </summary>
        public int GetNextCompositeImage(string strOutputPath, bool bBitmapPagesOnly)
        {
            int nCurPage = -1;
            if (m_oDLDocument != null)
            {
                while (m_nCurrentPage < m_oDLDocument.PageCount && nCurPage < 0)
                {
                    // The size limit 7000 and the DPI 600 are literals. They equal the defaults of
                    // MaxCompositeImageSize and MaxDPI but are not read from any settings object.
                    if (m_oDLDocument.GenerateCompositeImage(m_nCurrentPage, null, null, strOutputPath, 7000, 600, bBitmapPagesOnly) == true)
                    {
                        nCurPage = m_nCurrentPage;
                    }

                    m_nCurrentPage++;
                }
            }
            return nCurPage;
        }

        public int ReplacePages(int[] oPageIndices, string strPdfFilePath)
        {
            int[] oReplacedPages = null;

            if (m_oDLDocument != null)
            {
                oReplacedPages = m_oDLDocument.ReplacePages(oPageIndices, strPdfFilePath);
            }

            // A null result, whether from the library or from having no document open, counts as 0
            // pages replaced.
            if (oReplacedPages != null)
            {
                return oReplacedPages.Length;
            }

            return 0;
        }

        public int InsertPages(int nInsertAfterPageIndex, string strPdfFilePath, int nStartPageIndex, int nNumPages)
        {
            int nNumPagesInserted = 0;

            // insert into the PDF
            if (m_oDLDocument != null)
            {
                nNumPagesInserted = m_oDLDocument.InsertPages(nInsertAfterPageIndex, strPdfFilePath, nStartPageIndex, nNumPages);
            }

            return nNumPagesInserted;
        }

        public int RemovePages(int nStartPageIndex, int nNumPages)
        {
            int nNumPagesRemoved = 0;

            if (m_oDLDocument != null)
            {
                nNumPagesRemoved = m_oDLDocument.RemovePages(nStartPageIndex, nNumPages);
            }

            return nNumPagesRemoved;
        }

        #endregion
    }
}
