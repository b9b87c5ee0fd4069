/*
 * Tests PDFCompressor on small PDFs built with PDFsharp in a temp folder. Two tests check the size
 * of the composite image, which is written before the compressor fails for lack of a licence. A
 * third checks that a source marked PDF/A comes out as PDF/A and leaves only the source and the
 * result behind. Each test creates its own compressor and settings, points intermediate output at
 * its folder and disposes the compressor at the end.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Galtarix.PDFCompression.Tests
{
    public class PDFCompressorTests
    {
        /// <summary>
        /// A random folder under the temp path for each test instance.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public PDFCompressorTests()
        {
            Directory.CreateDirectory(m_strDir);
        }

        // The page is rendered at the image's resolution, held to MaxDPI, and the intermediate files are
        // written before the page reaches the compression engine, which has no licence.
        [Fact]
        public void ImagePageIsRenderedWithinMaxDpiThenRefusedByTheUnlicensedEngine()
        {
            string strSource = Path.Combine(m_strDir, "scan.pdf");
            using (PdfDocument oDoc = new PdfDocument())
            using (MemoryStream oBmp = new MemoryStream())
            using (Bitmap bmp = new Bitmap(400, 200))
            {
                bmp.Save(oBmp, System.Drawing.Imaging.ImageFormat.Bmp);
                PdfPage oPage = oDoc.AddPage();
                // A 144×72-point page is 2×1 inches, so the 400×200 bitmap drawn over it is at 200
                // dpi. Capped at MaxDPI 100, the composite becomes 200×100 pixels.
                oPage.Width = XUnit.FromPoint(144);
                oPage.Height = XUnit.FromPoint(72);
                using (XGraphics g = XGraphics.FromPdfPage(oPage))
                    g.DrawImage(XImage.FromStream(oBmp), 0, 0, 144, 72);
                oDoc.Save(strSource);
            }
            PDFCompressor oCompressor = new PDFCompressor();
            IPDFCompressionSettings oSettings = oCompressor.CreatePDFCompressionSettings();
            // Intermediate files go into the test folder, named after the source with a "_page0"
            // suffix.
            oSettings.IntermediateDataFolderPath = m_strDir;
            oSettings.SaveOriginalPages = true;
            oSettings.SaveCompositeImages = true;
            oSettings.MaxDPI = 100;

            // The original page and composite files are checked below, so they must already exist
            // when this throws.
            Exception ex = Assert.Throws<InvalidOperationException>(() => oCompressor.CompressPDF(strSource, Path.Combine(m_strDir, "out.pdf"), oSettings));

            Assert.Contains("licence", ex.Message);
            // Import mode is enough to count pages.
            using (PdfDocument oOriginal = PdfReader.Open(Path.Combine(m_strDir, "scan_page0_original.pdf"), PdfDocumentOpenMode.Import))
                Assert.Equal(1, oOriginal.PageCount);
            using (Bitmap oComposite = new Bitmap(Path.Combine(m_strDir, "scan_page0.bmp")))
                Assert.Equal(new Size(200, 100), oComposite.Size);
            oCompressor.Dispose();
        }

        // An image placed turned by 90 degrees is rendered at its own resolution too.
        [Fact]
        public void TurnedImagePageIsRenderedWithinMaxDpi()
        {
            string strSource = Path.Combine(m_strDir, "turned.pdf");
            using (PdfDocument oDoc = new PdfDocument())
            using (MemoryStream oBmp = new MemoryStream())
            using (Bitmap bmp = new Bitmap(400, 200))
            {
                bmp.Save(oBmp, System.Drawing.Imaging.ImageFormat.Bmp);
                PdfPage oPage = oDoc.AddPage();
                // A 72×144-point page, 1×2 inches. The 144×72 image, once turned, covers it, so at
                // MaxDPI 100 the composite is 100×200 pixels.
                oPage.Width = XUnit.FromPoint(72);
                oPage.Height = XUnit.FromPoint(144);
                using (XGraphics g = XGraphics.FromPdfPage(oPage))
                {
                    // Shifting by the page width first puts the turned image inside the page
                    // rather than to its left.
                    g.TranslateTransform(72, 0);
                    g.RotateTransform(90);
                    g.DrawImage(XImage.FromStream(oBmp), 0, 0, 144, 72);
                }
                oDoc.Save(strSource);
            }
            PDFCompressor oCompressor = new PDFCompressor();
            IPDFCompressionSettings oSettings = oCompressor.CreatePDFCompressionSettings();
            oSettings.IntermediateDataFolderPath = m_strDir;
            oSettings.SaveCompositeImages = true;
            oSettings.MaxDPI = 100;

            Assert.Throws<InvalidOperationException>(() => oCompressor.CompressPDF(strSource, Path.Combine(m_strDir, "out.pdf"), oSettings));

            using (Bitmap oComposite = new Bitmap(Path.Combine(m_strDir, "turned_page0.bmp")))
                Assert.Equal(new Size(100, 200), oComposite.Size);
            oCompressor.Dispose();
        }

        // A PDF/A-1b source is worked on in a copy beside it, which goes afterwards, and is saved as PDF/A again.
        [Fact]
        public void PdfASourceIsSavedAsPdfAAndLeavesNoCopy()
        {
            string strSource = Path.Combine(m_strDir, "archive.pdf"), strDest = Path.Combine(m_strDir, "archive_sc.pdf");
            using (PdfDocument oDoc = new PdfDocument())
            {
                oDoc.AddPage();
                oDoc.Save(strSource);
            }
            // PDFsharp writes its own XMP: a PDF/A-1b mark of the same length goes in its place.
            string strPdf = File.ReadAllText(strSource, Encoding.GetEncoding(28591));
            // Equal length keeps the byte offsets in the cross-reference table correct.
            File.WriteAllText(strSource, strPdf.Replace("<pdf:Keywords></pdf:Keywords>", "<x pdfaid:conformance=\"B\"/>  "), Encoding.GetEncoding(28591));
            PDFCompressor oCompressor = new PDFCompressor();

            // A return value of 0 means success.
            Assert.Equal(0, oCompressor.CompressPDF(strSource, strDest, oCompressor.CreatePDFCompressionSettings()));

            // Only the source and the destination remain, so the working copy is gone.
            Assert.Equal(2, Directory.GetFiles(m_strDir).Length);
            // Reads the catalog's metadata stream unfiltered to find the PDF/A part mark.
            using (PdfDocument oResult = PdfReader.Open(strDest, PdfDocumentOpenMode.Modify))
                Assert.Contains("pdfaid:part", Encoding.UTF8.GetString(oResult.Internals.Catalog.Elements.GetDictionary("/Metadata").Stream.UnfilteredValue));
            oCompressor.Dispose();
        }
    }
}
