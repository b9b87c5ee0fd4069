/*
 * Carries the document and page numbers of a double-clicked page to PageDblClickEvent subscribers
 * as public fields.
 */
using System;

namespace Galtarix.VRS.UI.Common.Tools
{
    public class PageDblClickEventArgs : EventArgs
    {
        public int m_nDocumentNumber;
        public int m_nPageNumber;

        public PageDblClickEventArgs(int nDocumentNumber, int nPageNumber)
        {
            m_nDocumentNumber = nDocumentNumber;
            m_nPageNumber = nPageNumber;
        }
    }
}
