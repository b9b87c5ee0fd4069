/*
 * Compresses a PDF page by page. Each source page's images are rendered into one bitmap by
 * DLDocument.GenerateCompositeImage, ImageCompressor turns that bitmap into a one-page compressed
 * PDF, and DLDocument.ReplaceImages swaps that page's images into the matching destination page
 * when they are smaller. The path-based and stream-based CompressPDF overloads both open a source
 * and a destination DLDocument, delegate to the private overload, save the result, and report 0
 * when the output is not smaller than the input. Each instance holds a reference on the shared PDF
 * library from construction until Dispose, and a static counter names intermediate files for
 * stream runs.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Galtarix.Evrs;

namespace Galtarix.PDFCompression
{
    /// <summary>
    /// The class is exposed to COM under a fixed ProgId and class id, and with
    /// ClassInterfaceType.None, COM clients reach it only through IPDFCompressor.
    /// </summary>
    [ComVisible(true)]
    [ProgId("Galtarix.PDFCompression")]
    [Guid("022D19E1-7B8E-4242-9C6D-D8C38C882399")]
    [ClassInterface(ClassInterfaceType.None)]
    public class PDFCompressor : IPDFCompressor
    {
        /// <summary>
        /// The m_oDLLibrary field initializer runs before this body, so the PDF library already
        /// exists when the compressor is set up.
        /// </summary>
        public PDFCompressor()
        {
            m_oCompressor = new ImageCompressor();
            // The compressor is initialized once and then reused for every page of every document
            // this instance compresses.
            m_oCompressor.Init("YOUR_LICENSE_KEY");
        }
        //--------------------------------------------------------------------------------
        public IPDFCompressionSettings CreatePDFCompressionSettings()
        {
            return new PDFCompressionSettings();
        }
        //--------------------------------------------------------------------------------
        public void Dispose()
        {
            // This releases only this instance's reference, and the library is terminated when the
            // last DLLibrary reference is disposed.
            m_oDLLibrary.Dispose();
        }
        //--------------------------------------------------------------------------------
        public int CompressPDF(string strSourcePDFPath, string strDestPDFPath, IPDFCompressionSettings oPDFCompressionSettings)
        {
            // The path stays empty unless the source is PDF/A, so the finally block deletes
            // nothing for ordinary sources.
            string strTempPDFCopy = "";
            int nModifiedPagesCount = 0;
            try
            {
                // If the source cannot be opened, IsOpened is false, but the copy below is still
                // made and nothing is compressed or saved.
                using (DLDocument oDLSourcePDF = new DLDocument(strSourcePDFPath))
                {
                    string strDestPath = strDestPDFPath;
                    // A PDF/A source is copied to a temporary file beside it and edited from
                    // there, and only the saved result is written to the destination path. The
                    // temporary copy is deleted in the finally block.
                    if (oDLSourcePDF.IsPDFA == true)
                    {
                        string strFileName = Guid.NewGuid().ToString("N") + ".pdf";
                        strTempPDFCopy = Path.Combine(Path.GetDirectoryName(strSourcePDFPath), strFileName);
                        strDestPath = strTempPDFCopy;
                    }
                    // For a non-PDF/A source, the copy goes straight to the destination path,
                    // which is then opened, edited and saved over itself. The final true allows an
                    // existing file to be overwritten.
                    File.Copy(strSourcePDFPath, strDestPath, true);
                    using (DLDocument oDLDestPDF = new DLDocument(strDestPath))
                    {
                        if (oDLSourcePDF.IsOpened && oDLDestPDF.IsOpened)
                        {
                            // The source path is the seed, so intermediate file names begin with
                            // the source file's name.
                            nModifiedPagesCount = CompressPDF(oDLSourcePDF, oDLDestPDF, oPDFCompressionSettings, strSourcePDFPath);
                            // The output is saved to the destination path in every case, including
                            // when no page was changed.
                            oDLDestPDF.Save(strDestPDFPath);
                        }
                    }
                    // Only a run that replaced at least one page is checked against the source
                    // file's size.
                    if (nModifiedPagesCount > 0)
                    {
                        FileInfo oSourceFileInfo = new FileInfo(strSourcePDFPath);
                        FileInfo oDestFileInfo = new FileInfo(strDestPDFPath);
                        // If the output is not smaller than the input, 0 is reported even though
                        // the file has already been written.
                        if (oDestFileInfo.Length >= oSourceFileInfo.Length)
                            nModifiedPagesCount = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The temporary PDF/A copy is removed whether compression succeeded or threw.
                if (!string.IsNullOrEmpty(strTempPDFCopy) && File.Exists(strTempPDFCopy))
                    File.Delete(strTempPDFCopy);
            }
            return nModifiedPagesCount;
        }
        //--------------------------------------------------------------------------------
        static ulong m_ulNumCompressedDocs = 0;
        //--------------------------------------------------------------------------------
        public int CompressPDF(MemoryStream oSourceStream, MemoryStream oDestStream, IPDFCompressionSettings oPDFCompressionSettings)
        {
            // The destination stream must already hold a readable PDF, because it is opened as the
            // document to edit and then saved back into the same stream.
            int nModifiedPagesCount = 0;
            using (DLDocument oDLSourcePDF = new DLDocument(oSourceStream))
            {
                using (DLDocument oDLDestPDF = new DLDocument(oDestStream))
                {
                    if (oDLSourcePDF.IsOpened && oDLDestPDF.IsOpened)
                    {
                        // The counter is static and shared by all instances. It gives each
                        // stream-based run a distinct name for its intermediate files.
                        ++m_ulNumCompressedDocs;
                        nModifiedPagesCount = CompressPDF(oDLSourcePDF, oDLDestPDF, oPDFCompressionSettings, m_ulNumCompressedDocs.ToString());
                        oDLDestPDF.Save(oDestStream);
                    }
                }
            }
            // The lengths are compared after both documents are disposed. Example: a 500000-byte
            // source that yields a 520000-byte result reports 0 even though pages were replaced.
            if (nModifiedPagesCount > 0 && oDestStream.Length >= oSourceStream.Length)
                nModifiedPagesCount = 0;
            return nModifiedPagesCount;
        }
        //--------------------------------------------------------------------------------
        public IPDFManipulator CreatePDFManipulator()
        {
            return new PDFManipulator();
        }
        //--------------------------------------------------------------------------------
        private int CompressPDF(DLDocument oSourcePDF, DLDocument oDestPDF, IPDFCompressionSettings oPDFCompressionSettings, string strSeedPath)
        {
            // The count returned is the number of destination pages whose images were actually
            // replaced.
            int nModifiedPagesCount = 0;
            string strOutputFolder = oPDFCompressionSettings.IntermediateDataFolderPath;
            // Without an existing output folder, all intermediate-file options are turned off.
            // This changes the caller's settings object.
            if (string.IsNullOrEmpty(strOutputFolder) || Directory.Exists(strOutputFolder) == false)
            {
                oPDFCompressionSettings.SaveOriginalPages = false;
                oPDFCompressionSettings.SaveCompositeImages = false;
                oPDFCompressionSettings.SaveCompressedPages = false;
            }
            // Pages are counted from the source as it was opened, and page nPage of the source is
            // matched to page nPage of the destination, so both must have the same page layout.
            for (int nPage = 0; nPage < oSourcePDF.PageCount; nPage++)
            {
                using (MemoryStream outStream = new MemoryStream())
                {
                    string strOriginalPagePath = "";
                    string strCompositeImagePath = "";
                    string strCompressedPagePath = "";
                    if (oPDFCompressionSettings.SaveOriginalPages || oPDFCompressionSettings.SaveCompositeImages || oPDFCompressionSettings.SaveCompressedPages)
                    {
                        // Example: seed report.pdf, page 2 and folder tmp give tmp/report_page2,
                        // which becomes tmp/report_page2_original.pdf, tmp/report_page2.bmp and
                        // tmp/report_page2_compressed.pdf. A stream run with seed 5 gives 5_page2.
                        string strTempPath = GenerateTempPath(strSeedPath, nPage, strOutputFolder);
                        if (oPDFCompressionSettings.SaveOriginalPages)
                            strOriginalPagePath = strTempPath + "_original.pdf";
                        if (oPDFCompressionSettings.SaveCompositeImages)
                            strCompositeImagePath = strTempPath + ".bmp";
                        if (oPDFCompressionSettings.SaveCompressedPages)
                            strCompressedPagePath = strTempPath + "_compressed.pdf";
                    }
                    // Text is stripped only from the in-memory source page. A page with no image
                    // or path resolution returns false and is left unchanged in the destination.
                    if (oSourcePDF.GenerateCompositeImage(nPage, outStream, strOriginalPagePath, strCompositeImagePath, oPDFCompressionSettings.MaxCompositeImageSize, oPDFCompressionSettings.MaxDPI))
                    {
                        // All options come from the caller's settings except PdfA, which follows
                        // the source document.
                        CompressionSettings oCompSettings = new CompressionSettings();
                        oCompSettings.PictureDetection = oPDFCompressionSettings.PictureDetection;
                        oCompSettings.PictureQuality = oPDFCompressionSettings.PictureQuality;
                        oCompSettings.BackgroundQuality = oPDFCompressionSettings.BackgroundQuality;
                        oCompSettings.Sensitivity = oPDFCompressionSettings.Sensitivity;
                        oCompSettings.PdfA = oSourcePDF.IsPDFA;
                        oCompSettings.WhiteBalance = oPDFCompressionSettings.WhiteBalance;
                        oCompSettings.Jbig2Quality = oPDFCompressionSettings.Jbig2Quality;
                        oCompSettings.Jbig2Weight = oPDFCompressionSettings.Jbig2Weight;
                        oCompSettings.UseJbig2 = oPDFCompressionSettings.UseJbig2;
                        oCompSettings.UseJp2ForLr = oPDFCompressionSettings.UseJp2ForLr;
                        oCompSettings.UseJp2ForPictures = oPDFCompressionSettings.UseJp2ForPictures;

                        // ToArray returns only the bytes written to the stream, without the
                        // unused capacity of its internal buffer.
                        byte[] arrayToBe = m_oCompressor.ConvertImageStreamToCompressedPdfStream(outStream.ToArray(), oCompSettings);

                        // The byte array is wrapped without copying, and the stream is expected to
                        // hold a one-page PDF.
                        using (MemoryStream compressedStream = new MemoryStream(arrayToBe))
                        {
                            if (string.IsNullOrEmpty(strCompressedPagePath) == false)
                            {
                                // Saving through DLDocument means a compressed page marked as
                                // PDF/A conformance B is converted again as PDF/A-1b before it is
                                // written.
                                using (DLDocument oDLTempPDF = new DLDocument(compressedStream))
                                {
                                    if (oDLTempPDF.IsOpened)
                                        oDLTempPDF.Save(strCompressedPagePath);
                                }
                            }
                            // The same stream is read again here. When the compressed page was
                            // saved above, it was opened from this stream first.
                            if (oDestPDF.ReplaceImages(nPage, compressedStream, oPDFCompressionSettings.TextUnderImage))
                                ++nModifiedPagesCount;
                        }
                    }
                }
            }
            // The PDF/A and version settings are copied after all pages are processed, so that the
            // later save to a path can convert the result to PDF/A again.
            oDestPDF.CopySettings(oSourcePDF);
            return nModifiedPagesCount;
        }
        //--------------------------------------------------------------------------------
        private string GenerateTempPath(string strSeedPath, int nPage, string strOutputFolder)
        {
            string strTempPath = "";
            // An empty path is returned when the folder is missing, and then every suffixed name
            // is just the suffix itself.
            if (Directory.Exists(strOutputFolder))
                strTempPath = Path.Combine(strOutputFolder, Path.GetFileNameWithoutExtension(strSeedPath) + "_page" + nPage);
            return strTempPath;
        }

        /// <summary>
        /// Each instance adds one reference to the shared library as soon as it is constructed.
        /// </summary>
        private DLLibrary m_oDLLibrary = new DLLibrary();
        private ImageCompressor m_oCompressor;
    }
}
