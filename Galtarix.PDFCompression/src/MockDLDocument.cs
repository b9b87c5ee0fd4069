/*
 * Scans an opened document page by page, descending into Container, Group and Form contents, to
 * report whether any image stream's Filter entry names JPXDecode (JPEG 2000) or JBIG2Decode. Each
 * property runs a fresh scan on every read. The search stops at the first match, and the number of
 * pages scanned is bounded by the inherited PageCount.
 */
using System;
using System.IO;
using Datalogics.PDFL;

namespace Galtarix.PDFCompression
{
    public class MockDLDocument : DLDocument
    {
        public MockDLDocument(string strPDFPath) : base(strPDFPath)
        {
        }
        public Boolean UseJPG2KFilter
        {
            get { return CheckFilter("JPXDecode"); }
        }
        public Boolean UseJBIG2Filter
        {
            get { return CheckFilter("JBIG2Decode"); }
        }
        //--------------------------------------------------------------------------------
        private Boolean CheckFilter(string strFilter)
        {
            Boolean bFilterPresent = false;
            if (IsOpened)
            {
                // PageCount bounds the loop, so changing PageCount changes how many pages are
                // scanned.
                for (int nPage = 0; bFilterPresent == false && nPage < PageCount; nPage++)
                {
                    using (Page oPage = m_oDocument.GetPage(nPage))
                    {
                        for (int nElem = 0; bFilterPresent == false && nElem < oPage.Content.NumElements; nElem++)
                        {
                            bFilterPresent = CheckFilterInElement(oPage.Content.GetElement(nElem), strFilter);
                        }
                    }
                }
            }
            return bFilterPresent;
        }
        private Boolean CheckFilterInElement(Element oElement, string strFilter)
        {
            Boolean bFilterPresent = false;
            // Nested contents are searched depth first. An element that is neither a container nor
            // an image, such as a path or text, yields false.
            if (oElement is Container || oElement is Group || oElement is Form)
            {
                Content oContent = null;
                if (oElement is Container)
                    oContent = (oElement as Container).Content;
                else if (oElement is Group)
                    oContent = (oElement as Group).Content;
                else
                    oContent = (oElement as Form).Content;
                for (int nElement = 0; bFilterPresent == false && nElement < oContent.NumElements; nElement++)
                {
                    bFilterPresent = CheckFilterInElement(oContent.GetElement(nElement), strFilter);
                }
            }
            else if (oElement is Image)
            {
                bFilterPresent = CheckFilterInPDFDict((oElement as Image).Stream.Dict, strFilter);
            }
            return bFilterPresent;
        }
        private Boolean CheckFilterInPDFDict(PDFDict oPdfDict, string strFilter)
        {
            Boolean bFilterPresent = false;
            foreach (PDFObject pdfKey in oPdfDict.Keys)
            {
                if (pdfKey is PDFName)
                {
                    string strKey = (pdfKey as PDFName).Value;
                    // The key match ignores case. Only the Filter entry is inspected, and the loop
                    // stops once it yields a match.
                    if (string.Compare(strKey, "Filter", true) == 0)
                    {
                        bFilterPresent = CheckFilterInPDFObject(oPdfDict.Get(pdfKey as PDFName), strFilter);
                        if (bFilterPresent == true)
                            break;
                    }
                }
            }
            return bFilterPresent;
        }
        private Boolean CheckFilterInPDFObject(PDFObject oPdfObject, string strFilter)
        {
            Boolean bFilterPresent = false;
            // Filter may be a single name or an array of names. Array entries match by a
            // case-insensitive substring search on their string form, found past its first
            // character, while a single name must equal strFilter after trimming, ignoring case.
            if (oPdfObject is PDFArray)
            {
                PDFArray pdfArray = oPdfObject as PDFArray;
                for (int nIdx = 0; bFilterPresent == false && nIdx < pdfArray.Length; nIdx++)
                    bFilterPresent = pdfArray.Get(nIdx).ToString().IndexOf(strFilter, StringComparison.OrdinalIgnoreCase) > 0;
            }
            else if(oPdfObject is PDFName)
            {
                bFilterPresent = string.Compare((oPdfObject as PDFName).Value.Trim(), strFilter, true) == 0;
            }
            return bFilterPresent;
        }
    }
}
