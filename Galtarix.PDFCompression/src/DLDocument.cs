/*
 * Wraps a Datalogics PDFL document for a compression workflow. It can render one page to a BMP
 * composite image, swap a page's images for those of a smaller one-page PDF, and insert, replace
 * or delete pages before saving. Opening reads security, PDF/A conformance, page count and
 * linearization into fields that later page-range checks and save flags rely on. If the open
 * fails, the document stays null and IsOpened is false; the page and save operations then return
 * false, zero or an empty array, or do nothing. The image helpers recurse through Container, Group
 * and Form contents to find, measure or remove elements by kind.
 */
using System;
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Imaging;
using Datalogics.PDFL;
using Image = Datalogics.PDFL.Image;
using Path = Datalogics.PDFL.Path;

namespace Galtarix.PDFCompression
{
    //--------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------
    public class DLDocument : IDisposable
    {
        #region Class Initialisation
        //--------------------------------------------------------------------------------
        public DLDocument(string strPDFPath)
        {
            // Any exception from opening or from Initialize is swallowed and m_oDocument is set to
            // null, so callers learn of the failure through IsOpened rather than through a throw.
            try
            {
                m_oDocument = new Datalogics.PDFL.Document(strPDFPath);
                // Initialize has to run after the document is opened because it caches the page
                // count, PDF/A flags and linearization that later calls use.
                Initialize();
            }
            catch
            {
                m_oDocument = null;
            }
        }
        //--------------------------------------------------------------------------------
        public DLDocument(MemoryStream oMemStream)
        {
            try
            {
                // Mirrors the path constructor: a failure here also leaves IsOpened false instead
                // of throwing.
                m_oDocument = new Datalogics.PDFL.Document(oMemStream);
                Initialize();
            }
            catch
            {
                m_oDocument = null;
            }
        }
        //--------------------------------------------------------------------------------
        public void Dispose()
        {
            // The null check covers a constructor that failed to open its source; the document is
            // closed before it is disposed.
            if (m_oDocument != null)
            {
                m_oDocument.Close();
                m_oDocument.Dispose();
            }
        }
        #endregion
        //--------------------------------------------------------------------------------
        protected Document m_oDocument;

        //--------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------
        #region Image Handling Functions
        //--------------------------------------------------------------------------------
        // Extracts a composite page image from the document and store it on the HDD.
        public bool GenerateCompositeImage(int nPage, Stream outStream, string strOriginalPagePath, string strCompositeImagePath, int nMaxBitmapSize, int nMaxDPI, bool bBitmapPagesOnly = false)
        {
            // Stays false unless a bitmap is actually written; the empty catch at the end also
            // turns any exception into a false result.
            bool bSuccess = false;
            try
            {
                // m_nPageCount is the count cached at open time, or a value set through PageCount;
                // it is not reread from the document here.
                if (IsOpened && nPage >= 0 && nPage < m_nPageCount)
                {
                    using (Page oPage = m_oDocument.GetPage(nPage))
                    {
                        using (Content oContent = oPage.Content)
                        {
                            // When a path is given, the untouched page is first saved alone as a
                            // one-page PDF with the source's minor version, before any content is
                            // stripped below.
                            if (!string.IsNullOrEmpty(strOriginalPagePath))
                            {
                                using (Document oNewDoc = new Document())
                                {
                                    // Index -1 places the copied page at the start of the new,
                                    // empty document.
                                    oNewDoc.InsertPages(-1, m_oDocument, nPage, 1, Datalogics.PDFL.PageInsertFlags.All);
                                    oNewDoc.MinorVersion = m_oDocument.MinorVersion;
                                    oNewDoc.Save(Datalogics.PDFL.SaveFlags.Full, strOriginalPagePath);
                                    oNewDoc.Close();
                                }
                            }
                            // There are two modes. With bBitmapPagesOnly, the page is rendered
                            // only when no text element exists at any depth, and its content is
                            // left intact. Otherwise, every element that is not an image, path or
                            // nesting container is stripped first, so the render shows only images
                            // and vector paths.
                            bool bIsBitmapPage = true;
                            if (bBitmapPagesOnly == true)
                                bIsBitmapPage = (bool)!HasTextElement(oContent);
                            else
                            {
                                RemoveNonImageObjects(oContent);
                                // Writes the stripped content back to the page so GetBitmap
                                // renders the reduced page; this changes the page in the open
                                // document, not in a copy.
                                oPage.UpdateContent();
                            }

                            if (bIsBitmapPage == true)
                            {
                                bool bIsBitonal = true;
                                bool bIsGray = true;
                                Tuple<int, int> maxDpi = new Tuple<int, int>(0, 0);
                                // Both flags start true and can only be cleared, so a page with no
                                // images or paths keeps both true. maxDpi starts at zero and ends
                                // as the largest resolution found on each axis.
                                GetImageParams(oContent, ref maxDpi, ref bIsGray, ref bIsBitonal);
                                {
                                    // Limit DPI to a user defined maximum.
                                    if (maxDpi.Item1 > nMaxDPI)
                                    {
                                        // Each axis is capped on its own. Example: 600 × 300 DPI
                                        // with nMaxDPI 400 becomes 400 × 300.
                                        maxDpi = new Tuple<int, int>(nMaxDPI, maxDpi.Item2);
                                    }
                                    if (maxDpi.Item2 > nMaxDPI)
                                    {
                                        maxDpi = new Tuple<int, int>(maxDpi.Item1, nMaxDPI);
                                    }
                                    // Ensure largest image side doesn't exceed the maximum bitmap size.
                                    int nW = (int)(oPage.CropBox.Width / 72.0 * maxDpi.Item1);
                                    int nH = (int)(oPage.CropBox.Height / 72.0 * maxDpi.Item2);
                                    if (nW > nMaxBitmapSize || nH > nMaxBitmapSize)
                                    {
                                        float fResizeW = ((float)nW) / ((float)nMaxBitmapSize);
                                        float fResizeH = ((float)nH) / ((float)nMaxBitmapSize);
                                        // Dividing both axes by the larger factor keeps the aspect
                                        // ratio and brings the longer side within the limit.
                                        float fResize = Math.Max(fResizeW, fResizeH);
                                        maxDpi = new Tuple<int, int>((int)(maxDpi.Item1 / fResize), (int)(maxDpi.Item2 / fResize));
                                    }

                                    // Generate bitmap.
                                    using (PageImageParams oDLPageImgParams = new PageImageParams())
                                    {
                                        oDLPageImgParams.HorizontalResolution = maxDpi.Item1;
                                        oDLPageImgParams.VerticalResolution = maxDpi.Item2;
                                        // Gray or bitonal content is rendered in DeviceGray;
                                        // otherwise the default color space of PageImageParams is
                                        // kept.
                                        if (bIsGray == true || bIsBitonal == true)
                                            oDLPageImgParams.ImageColorSpace = ColorSpace.DeviceGray;
                                        // A zero DPI on either axis, as when no image or path was
                                        // found, skips rendering and leaves the result false.
                                        if (maxDpi.Item1 > 0 && maxDpi.Item2 > 0)
                                        {
                                            using (Bitmap bmp = oPage.GetBitmap(oPage.CropBox, oDLPageImgParams))
                                            {
                                                // Bitonal content is rendered in gray and then
                                                // cloned into a 1-bit indexed bitmap, which shrinks
                                                // the saved BMP.
                                                if (bIsBitonal == true)
                                                {
                                                    System.Drawing.Rectangle rect = new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height);
                                                    using (Bitmap bmp1Bpp = bmp.Clone(rect, PixelFormat.Format1bppIndexed))
                                                    {
                                                        bmp1Bpp.SetResolution(bmp1Bpp.HorizontalResolution, bmp1Bpp.VerticalResolution);
                                                        bSuccess = SaveBitmap(outStream, strCompositeImagePath, bmp1Bpp);
                                                    }
                                                }
                                                else
                                                    bSuccess = SaveBitmap(outStream, strCompositeImagePath, bmp);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return bSuccess;
        }
        //--------------------------------------------------------------------------------
        private bool SaveBitmap(Stream outStream, string strCompositeImagePath, Bitmap bmp)
        {
            // Writes a BMP to the stream, the file, or both. The result is true if the stream was
            // written; when no stream was given, it is true if the file exists after saving.
            bool bSuccess = false;
            if (outStream != null)
            {
                bmp.Save(outStream, ImageFormat.Bmp);
                bSuccess = true;
            }
            if (!string.IsNullOrEmpty(strCompositeImagePath))
            {
                // The file is written even when the stream has already been written.
                bmp.Save(strCompositeImagePath, ImageFormat.Bmp);
                if (bSuccess == false && File.Exists(strCompositeImagePath))
                    bSuccess = true;
            }
            return bSuccess;
        }
        //--------------------------------------------------------------------------------
        // Replace all images in one page of the document with all images found in the 
        // single page pointed to by the PDF path
        public bool ReplaceImages(int nPage, Stream sourcePDFStream, bool bTextUnderImage)
        {
            // Returns true only when the replacement happened, which requires the source page's
            // images to take fewer bytes than this page's.
            bool bApplied = false;
            if (IsOpened && nPage >= 0 && nPage < m_nPageCount)
            {
                using (Page oPage = m_oDocument.GetPage(nPage))
                {
                    using (Content oContent = oPage.Content)
                    {
                        // Compute image sizes without using the PDFL API method 
                        // because it doesn't take the PDF filter into account.
                        int nOriginalSize = ComputeImagesSize(oContent);

                        // Only the first page of the source PDF is used; any other pages in it are
                        // ignored.
                        using (Document srcDoc = new Document(sourcePDFStream))
                        {
                            using (Page srcPage = srcDoc.GetPage(0))
                            {
                                using (Content srcContent = srcPage.Content)
                                {
                                    int nNewSize = ComputeImagesSize(srcContent);
                                    // Equal or larger source sizes leave the page untouched and
                                    // return false, so the total measured by ComputeImagesSize
                                    // never grows through this call.
                                    if (nNewSize < nOriginalSize)
                                    {
                                        // Remove images in the current page.
                                        RemoveImages(oContent);
                                        // Copy images from source page at the begining of the current page 
                                        // so that they are below the remaining text.
                                        CopyImages(srcContent, oContent, bTextUnderImage);
                                        // Update page content.
                                        oPage.UpdateContent();
                                        bApplied = true;
                                    }
                                }
                            }
                            // The source document is closed before it is disposed by the using
                            // block.
                            srcDoc.Close();
                        }
                    }
                }
            }
            return bApplied;
        }
        //--------------------------------------------------------------------------------
        // Copy source content to the beginning of destination content
        private void CopyImages(Content srcContent, Content destContent, bool bTextUnderImage)
        {
            // Backup objects.
            List<Element> elems = new List<Element>();
            // When bTextUnderImage is false, every existing element is moved out first, so the
            // source elements come first and are painted beneath the restored ones. When it is
            // true, the existing elements stay and the source elements are appended after them, so
            // they are painted on top.
            if (bTextUnderImage == false)
            {
                // Always takes index 0 until the content is empty, so elems keeps the original
                // drawing order.
                while (destContent.NumElements > 0)
                {
                    elems.Add(destContent.GetElement(0));
                    destContent.RemoveElement(0);
                }
            }
            // Copy objects at the beginning of destination page.
            for (int idx = 0; idx < srcContent.NumElements; idx++)
            {
                using (Element elem = srcContent.GetElement(idx))
                {
                    // Each source element is disposed right after it is added to the destination.
                    destContent.AddElement(elem);
                }
            }
            // Restore objects.
            foreach(Element p in elems)
            {
                // The saved elements are re-added after the source elements, in their original
                // order, then disposed.
                destContent.AddElement(p);
                p.Dispose();
            }
        }
        //--------------------------------------------------------------------------------
        // Recursive search for images or bitonal paths inside the specified content and gets the instrinsec resolution.
        private void GetImageParams(Content content, ref Tuple<int, int> maxDpi, ref bool bIsGray, ref bool bIsBitonal)
        {
            // dpi holds the resolution of the most recent image or path. It is passed by ref into
            // nested contents, which raise it to their own maximum, and after each handled element
            // it is folded into maxDpi axis by axis.
            Tuple<int, int> dpi = new Tuple<int, int>(0, 0);
            for (int idx = 0; idx < content.NumElements; idx++)
            {
                using (Element elem = content.GetElement(idx))
                {
                    if (elem is Image)
                    {
                        Image img = elem as Image;
                        // Any image not in DeviceGray clears the gray flag, and any image whose
                        // bits per component is not 1 clears the bitonal flag; neither flag is
                        // ever set back to true.
                        if (img.ColorSpace.Name != ColorSpace.DeviceGray.Name)
                            bIsGray = false;
                        if (img.BitsPerComponent != 1)
                            bIsBitonal = false;
                        Tuple<int, int> imgDpi = GetImageDpi(elem as Image);
                        dpi = imgDpi;
                    }
                    else if (elem is Path)
                    {
                        Path path = elem as Path;
                        // A path that is not gray clears both the gray and the bitonal flag, so a
                        // page of gray paths with only 1-bit images still counts as bitonal.
                        if (path.GraphicState.FillColor.Space.Name != ColorSpace.DeviceGray.Name ||
                            path.GraphicState.StrokeColor.Space.Name != ColorSpace.DeviceGray.Name)
                        {
                            bIsGray = false;
                            bIsBitonal = false;
                        }
                        // Vector paths are given a fixed resolution of 200 DPI.
                        dpi = new Tuple<int, int>(200, 200);
                    }
                    else if (elem is Container)
                    {
                        using (Content cont = (elem as Container).Content)
                        {
                            GetImageParams(cont, ref dpi, ref bIsGray, ref bIsBitonal);
                        }
                    }
                    else if (elem is Group)
                    {
                        using (Content group = (elem as Group).Content)
                        {
                            GetImageParams(group, ref dpi, ref bIsGray, ref bIsBitonal);
                        }
                    }
                    else if (elem is Form)
                    {
                        using (Content form = (elem as Form).Content)
                        {
                            GetImageParams(form, ref dpi, ref bIsGray, ref bIsBitonal);
                        }
                    }
                    else
                        continue;
                    // Text and other unhandled element kinds skip this step through continue, so
                    // they never raise maxDpi.
                    maxDpi = new Tuple<int, int>(Math.Max(maxDpi.Item1, dpi.Item1), Math.Max(maxDpi.Item2, dpi.Item2));
                }
            }
        }
        //--------------------------------------------------------------------------------
        private Tuple<int, int> GetImageDpi(Image img)
        {
            // The lengths of the matrix vectors (A, B) and (C, D) give the image's placed width and
            // height in points, whatever its rotation or flip. Example: an image
            // 2480 pixels wide placed across 595.2 pt gives 2480*72/595.2, which rounds to 300
            // DPI.
            double imgDimX = img.Width * 72.0;
            double imgDimY = img.Height * 72.0;
            double dpiX = imgDimX / Math.Sqrt(img.Matrix.A * img.Matrix.A + img.Matrix.B * img.Matrix.B);
            double dpiY = imgDimY / Math.Sqrt(img.Matrix.C * img.Matrix.C + img.Matrix.D * img.Matrix.D);
            return new Tuple<int, int>((int)Math.Round(dpiX), (int)Math.Round(dpiY));
        }
        //--------------------------------------------------------------------------------
        // Removes all text and drawing elements
        private void RemoveNonImageObjects(Content content)
        {
            // Keeps Image and Path elements and the nesting containers, and drops every other
            // element kind at every depth.
            RemoveObjects(content, false);
        }
        //--------------------------------------------------------------------------------
        // Removes all image and vector elements
        private void RemoveImages(Content content)
        {
            // Drops Image and Path elements at every depth and keeps text and every other kind;
            // the container elements themselves are kept.
            RemoveObjects(content, true);
        }
        //--------------------------------------------------------------------------------
        // Compute total size of all images.
        private int ComputeImagesSize(Content oContent)
        {
            // Adds the Stream.Length of every image element found at any depth. Paths and text add
            // nothing, and an image reached through several containers is counted each time it is
            // reached.
            int nSize = 0;
            for (int nElemID = 0; nElemID < oContent.NumElements; nElemID++)
            {
                using (Element oElem = oContent.GetElement(nElemID))
                {
                    if (oElem is Image)
                    {
                        Image oImage = oElem as Image;
                        nSize += oImage.Stream.Length;
                    }
                    else if (oElem is Container)
                    {
                        using (Content oSubContent = (oElem as Container).Content)
                        {
                            nSize += ComputeImagesSize(oSubContent);
                        }
                    }
                    else if (oElem is Group)
                    {
                        using (Content oSubContent = (oElem as Group).Content)
                        {
                            nSize += ComputeImagesSize(oSubContent);
                        }
                    }
                    else if (oElem is Form)
                    {
                        using (Content oSubContent = (oElem as Form).Content)
                        {
                            nSize += ComputeImagesSize(oSubContent);
                        }
                    }
                }
            }
            return nSize;
        }
        //--------------------------------------------------------------------------------
        private void RemoveObjects(Content oContent, bool bRemoveImage)
        {
            // Indices are collected first and removed afterwards from the highest to the lowest,
            // so that a removal does not shift the indices still waiting to be removed. Nested
            // contents are handled by recursion before their parent's removals.
            List<int> objectsToRemove = new List<int>();
            for (int nElemID = 0; nElemID < oContent.NumElements; nElemID++)
            {
                using (Element oElem = oContent.GetElement(nElemID))
                {
                    // In image mode, Image and Path elements are the targets. Containers are
                    // recursed into in both modes and are never removed themselves, and any other
                    // kind is removed only in non-image mode.
                    if (oElem is Image || oElem is Path)
                    {
                        if (bRemoveImage == true)
                            objectsToRemove.Add(nElemID);
                    }
                    else if (oElem is Container)
                    {
                        using (Content oSubContent = (oElem as Container).Content)
                        {
                            RemoveObjects(oSubContent, bRemoveImage);
                        }
                    }
                    else if (oElem is Group)
                    {
                        using (Content oSubContent = (oElem as Group).Content)
                        {
                            RemoveObjects(oSubContent, bRemoveImage);
                        }
                    }
                    else if (oElem is Form)
                    {
                        using (Content oSubContent = (oElem as Form).Content)
                        {
                            RemoveObjects(oSubContent, bRemoveImage);
                        }
                    }
                    else if (bRemoveImage == false)
                        objectsToRemove.Add(nElemID);
                }
            }
            // Remove selected objects.
            for (int objID = objectsToRemove.Count - 1; objID >= 0; objID--)
            {
                using (Element oElem = oContent.GetElement(objID))
                {
                    oContent.RemoveElement(objectsToRemove[objID]);
                }
            }
        }
        //--------------------------------------------------------------------------------
        // Recursive search for text element inside the specified content
        private bool HasTextElement(Content content)
        {
            bool bHasTextElement = false;
            // The loop stops at the first text element. The result of a nested search is assigned
            // directly, so a true found inside a container also ends the loop.
            for (int idx = 0; idx < content.NumElements && bHasTextElement == false; idx++)
            {
                using (Element elem = content.GetElement(idx))
                {
                    if (elem is Text)
                        bHasTextElement = true;
                    else if (elem is Container)
                    {
                        using (Content cont = (elem as Container).Content)
                        {
                            bHasTextElement = HasTextElement(cont);
                        }
                    }
                    else if (elem is Group)
                    {
                        using (Content group = (elem as Group).Content)
                        {
                            bHasTextElement = HasTextElement(group);
                        }
                    }
                    else if (elem is Form)
                    {
                        using (Content form = (elem as Form).Content)
                        {
                            bHasTextElement = HasTextElement(form);
                        }
                    }
                }
            }
            return bHasTextElement;
        }

        //--------------------------------------------------------------------------------
        #endregion
        //--------------------------------------------------------------------------------
        #region Common Document Functions
        //--------------------------------------------------------------------------------
        public void CopySettings(DLDocument oDLDocument)
        {
            // Copies the minor version and the PDF/A flags from another wrapper, so that
            // Save(string) converts to PDF/A when the source was conformance B. The linearization
            // flags and the page count are not copied.
            m_oDocument.MinorVersion = oDLDocument.m_oDocument.MinorVersion;
            m_bIsPDFA = oDLDocument.IsPDFA;
            m_bIsPDFAConformanceB = oDLDocument.m_bIsPDFAConformanceB;
        }
        //--------------------------------------------------------------------------------
        public void Save()
        {
            if (IsOpened)
            {
                m_oDocument.Save(GenerateSaveFlags());
            }
        }
        //--------------------------------------------------------------------------------
        public void Save(string strPath)
        {
            if (IsOpened)
            {
                try
                {
                    // Only documents flagged PDF/A conformance B are converted on save. They are
                    // cloned as RGB PDF/A-1b, and the conversion aborts if XFA is present.
                    // Documents flagged A or U, and all others, are saved as they are.
                    if (m_bIsPDFA == true && m_bIsPDFAConformanceB == true)
                    {
                        PDFAConvertParams cParams = new PDFAConvertParams();
                        cParams.AbortIfXFAIsPresent = true;
                        PDFAConvertResult result = m_oDocument.CloneAsPDFADocument(PDFAConvertType.RGB1b, cParams);
                        using (Document resultDoc = result.PDFADocument)
                        {
                            // Only the Linearized bit is taken from GenerateSaveFlags; the
                            // remaining flags come from the conversion result.
                            SaveFlags saveFlags = (result.PDFASaveFlags | (GenerateSaveFlags() & Datalogics.PDFL.SaveFlags.Linearized));
                            resultDoc.Save(saveFlags, strPath);
                            resultDoc.Close();
                        }
                    }
                    else
                        m_oDocument.Save(GenerateSaveFlags(), strPath);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }
        //--------------------------------------------------------------------------------
        public void Save(MemoryStream oMemStream)
        {
            if (IsOpened)
            {
                m_oDocument.Save(GenerateSaveFlags(), oMemStream);
            }
        }
        //--------------------------------------------------------------------------------
        public int[] ReplacePages(int[] oPageIndicesToBeReplaced, string strFilePath)
        {
            // The i-th listed index is replaced with page i of the source, and entries past the
            // source's page count are skipped. Example: indices {4, 7, 9} with a two-page source
            // replace pages 4 and 7 and return {4, 7}.
            List<int> oAppliedIndices = new List<int>();
            // IsPDF checks only the file extension; the file's contents are not inspected before
            // PDFL opens it.
            if (IsOpened && string.IsNullOrEmpty(strFilePath) == false && File.Exists(strFilePath) && IsPDF(strFilePath) == true)
            {
                using (Document pdfSrcDoc = new Document(strFilePath))
                {
                    for (int idx = 0; idx < oPageIndicesToBeReplaced.Length; idx++)
                    {
                        if (idx < pdfSrcDoc.NumPages)
                        {
                            m_oDocument.ReplacePages(oPageIndicesToBeReplaced[idx], pdfSrcDoc, idx, 1, true);
                            oAppliedIndices.Add(oPageIndicesToBeReplaced[idx]);
                        }
                    }
                    pdfSrcDoc.Close();
                }
            }
            return oAppliedIndices.ToArray();
        }
        //--------------------------------------------------------------------------------
        public int InsertPages(int nInsertAfterPageIndex, string strFilePath, int nStartPageIndex, int nNumPages)
        {
            int nInsertedPages = 0;
            // A count of 0 inserts every page from nStartPageIndex onward through
            // Document.AllPages, and the returned count is then the source's total page count. A
            // negative count inserts nothing.
            if (IsOpened && string.IsNullOrEmpty(strFilePath) == false && File.Exists(strFilePath) && IsPDF(strFilePath) == true && nNumPages >= 0)
            {
                using (Document pdfSrcDoc = new Document(strFilePath))
                {
                    if (nNumPages > 0)
                    {
                        m_oDocument.InsertPages(nInsertAfterPageIndex, pdfSrcDoc, nStartPageIndex, nNumPages, Datalogics.PDFL.PageInsertFlags.All);
                        nInsertedPages = nNumPages;
                    }
                    else
                    {
                        m_oDocument.InsertPages(nInsertAfterPageIndex, pdfSrcDoc, nStartPageIndex, Document.AllPages, Datalogics.PDFL.PageInsertFlags.All);
                        nInsertedPages = pdfSrcDoc.NumPages;
                    }
                    // Each call overwrites this flag with the latest source's linearization;
                    // GenerateSaveFlags adds Linearized when either this flag or the original's is
                    // set. m_nPageCount is not updated here.
                    m_bInsertedLinearizedDocument = pdfSrcDoc.IsLinearized;
                    pdfSrcDoc.Close();
                }
            }
            return nInsertedPages;
        }
        //--------------------------------------------------------------------------------
        public int RemovePages(int nStartPageInt, int nNumPages)
        {
            int nDeletedPages = 0;
            if (IsOpened && nNumPages >= 0)
            {
                int nLastPageIndex = m_oDocument.NumPages - 1;
                // The end index is clamped to the last page, and a count of 0 deletes through the
                // end. Example: 10 pages, start 8, count 5 gives an end of min(12, 9) = 9,
                // deleting pages 8 and 9 and returning 2.
                int nEndPage = nNumPages > 0 ? Math.Min(nStartPageInt + nNumPages - 1, nLastPageIndex) : nLastPageIndex;
                m_oDocument.DeletePages(nStartPageInt, nEndPage);
                nDeletedPages = nEndPage - nStartPageInt + 1;
            }
            return nDeletedPages;
        }
        #endregion
        //--------------------------------------------------------------------------------
        public bool IsOpened
        {
            // False only when the constructor failed to open the source.
            get { return m_oDocument != null; }
        }
        //--------------------------------------------------------------------------------
        public bool IsPDFA
        {
            get { return m_bIsPDFA; }
            // The setter overrides the flag read from XMP. Conversion in Save(string) also needs
            // m_bIsPDFAConformanceB, which only Initialize and CopySettings set.
            set { m_bIsPDFA = value; }
        }
        //--------------------------------------------------------------------------------
        public int PageCount
        {
            get { return m_nPageCount; }
            // The setter replaces the count cached at open, which bounds page indices in
            // GenerateCompositeImage, ReplaceImages and the derived filter scan.
            set { m_nPageCount = value; }
        }

        #region Private Members

        #region Member Variables
        /// <summary>
        /// Both PDF/A flags come from the XMP metadata at open time; conformance B alone triggers
        /// conversion when saving to a path.
        /// </summary>
        private bool m_bIsPDFA;
        private bool m_bIsPDFAConformanceB;
        private int m_nPageCount;
        /// <summary>
        /// Together with m_bInsertedLinearizedDocument, this decides whether saves add the
        /// Linearized flag.
        /// </summary>
        private bool m_bIsLinearized;
        private bool m_bInsertedLinearizedDocument;
        #endregion

        //--------------------------------------------------------------------------------
        //--------------------------------------------------------------------------------
        #region Private Functions
        //--------------------------------------------------------------------------------
        private void Initialize()
        {
            if (m_oDocument != null)
            {
                // When the unsecure permission request is granted, the document's security is
                // removed before any other work.
                bool bOwner = m_oDocument.PermRequest("", PermissionRequestOperation.Unsecure);
                if (bOwner == true)
                    m_oDocument.Unsecure();
                if (m_oDocument.XMPMetadata != null)
                {
                    // Detection is a plain substring match on the XMP text, so only the attribute
                    // form with a double-quoted A, B or U value is recognised.
                    m_bIsPDFAConformanceB = m_oDocument.XMPMetadata.Contains("pdfaid:conformance=\"B\"");
                    m_bIsPDFA = m_oDocument.XMPMetadata.Contains("pdfaid:conformance=\"A\"") ||
                        m_bIsPDFAConformanceB || m_oDocument.XMPMetadata.Contains("pdfaid:conformance=\"U\"");
                }
                // Cached once here; later insertions and deletions do not update it.
                m_nPageCount = m_oDocument.NumPages;
                m_bIsLinearized = m_oDocument.IsLinearized;
            }
        }
        #endregion
        //--------------------------------------------------------------------------------
        private bool IsPDF(string strPath)
        {
            string strExtension = System.IO.Path.GetExtension(strPath);
            // The comparison ignores case and surrounding whitespace; a path with no extension
            // does not count as a PDF.
            return string.Compare(strExtension.Trim(), ".pdf", true) == 0;
        }
        //--------------------------------------------------------------------------------
        private SaveFlags GenerateSaveFlags()
        {
            // Full is always set, with Linearized added when the original document or the most
            // recently inserted one was linearized.
            SaveFlags oSaveFlags = (m_bIsLinearized == true || m_bInsertedLinearizedDocument == true) ? Datalogics.PDFL.SaveFlags.Full | Datalogics.PDFL.SaveFlags.Linearized :
                Datalogics.PDFL.SaveFlags.Full;
            return oSaveFlags;
        }
        #endregion
    }
}
