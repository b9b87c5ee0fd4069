/*
 * Runs the engine that OCREngineLoader supplies over pictures written to a fresh temp folder, and
 * checks what it exports and reads. GetInstance returns one shared loader, and the engine's
 * ImageFiles, Settings and Format persist between tests. Each test therefore clears the image list
 * and sets what it needs, and the PDF/A test puts Format back afterwards. The last test reaches
 * the loader's private plug-in check through reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.OCR;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Galtarix.VRS.UI.Common.OCR.Tests
{
    public class OCREngineLoaderTests
    {
        // Export as 039's PDF converter runs it: OCR off keeps every page as an image.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LoadedEngineExportsPagesAndReadsNoTextInAZone(bool bOcrOn)
        {
            IOCREngine engine = OCREngineLoader.GetInstance().GetOCREngine();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string tif = Path.Combine(dir, "p1.tif"), jpg = Path.Combine(dir, "p2.jpg"), pdf = Path.Combine(dir, "out.pdf");
            // A new Bitmap is never drawn on, so both pages carry no text.
            using (Bitmap bmp = new Bitmap(300, 200))
            {
                bmp.Save(tif, ImageFormat.Tiff);
                bmp.Save(jpg, ImageFormat.Jpeg);
            }
            engine.ImageFiles.Clear();
            engine.ImageFiles.AddRange(new[] { tif, jpg });
            // KeepAsImagePages lists zero-based page positions: an empty list means every page is
            // recognized, while 0 and 1 keep both pages as images.
            engine.Settings.KeepAsImagePages = bOcrOn ? new List<int>() : new List<int> { 0, 1 };

            engine.ProcessAndExportPages(pdf, true);

            // The whole image list yields one output file, with one page per input image, TIFF and
            // JPEG alike.
            Assert.Equal(new[] { pdf }, engine.ExportedFiles);
            using (var doc = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                Assert.Equal(2, doc.PageCount);
            // Reading a zone on a blank page yields one empty text and a confidence of 0 for each
            // rectangle.
            OCRResultValues result = engine.ProcessOCRZone(tif, new[] { new Rectangle(10, 10, 100, 40) }, true);
            Assert.Equal(new[] { "" }, result.TextValues);
            Assert.Equal(new[] { 0 }, result.ConfidenceValues);
            Directory.Delete(dir, true);
        }

        // A PDF/A file's cross-reference table gives each object where its "N 0 obj" starts.
        [Fact]
        public void PdfAExportListsEachObjectAtItsStart()
        {
            IOCREngine engine = OCREngineLoader.GetInstance().GetOCREngine();
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string tif = Path.Combine(dir, "p1.tif"), pdf = Path.Combine(dir, "out.pdf");
            using (Bitmap bmp = new Bitmap(300, 200))
                bmp.Save(tif, ImageFormat.Tiff);
            engine.ImageFiles.Clear();
            engine.ImageFiles.Add(tif);
            engine.Settings.KeepAsImagePages = new List<int> { 0 };
            engine.Format = FileExportFormatType.PDFA;

            engine.ProcessAndExportPages(pdf, true);

            // Restoring PDF keeps the shared engine's format from leaking into other tests.
            engine.Format = FileExportFormatType.PDF;
            // Latin-1 maps each byte to one char, so string positions equal the byte offsets that
            // the cross-reference table records.
            string text = File.ReadAllText(pdf, Encoding.GetEncoding(28591));
            // startxref gives the offset of the table. From there, each in-use entry is a
            // ten-digit offset, a five-digit generation and n, so free entries are skipped.
            MatchCollection offsets = Regex.Matches(text.Substring(int.Parse(Regex.Match(text, @"startxref\s+(\d+)").Groups[1].Value)), @"(\d{10}) \d{5} n");
            for (int i = 0; i < offsets.Count; i++)
                Assert.StartsWith((i + 1) + " 0 obj", text.Substring(int.Parse(offsets[i].Groups[1].Value)));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void LoaderAcceptsOnlyAPlugInWithItsOwnKey()
        {
            // VerifyAndLoad is private; Invoke writes its out parameter back into args[2].
            MethodInfo verify = typeof(OCREngineLoader).GetMethod("VerifyAndLoad", BindingFlags.NonPublic | BindingFlags.Instance);
            // The loader's own public key, so only assemblies signed like the loader should pass.
            byte[] key = typeof(OCREngineLoader).Assembly.GetName().GetPublicKey();
            // The plug-in DLL is expected beside the loader assembly in the test output folder.
            string plugIn = Path.Combine(Path.GetDirectoryName(typeof(OCREngineLoader).Assembly.Location), "Galtarix.VRS.UI.Common.OmniPageOcr.dll");

            // The test assembly does contain a factory, OtherKeyFactory, so the refusal turns on
            // the key alone.
            object[] args = { typeof(OtherKeyFactory).Assembly.Location, key, null };
            Assert.False((bool)verify.Invoke(OCREngineLoader.GetInstance(), args));
            Assert.Null(args[2]);

            args = new object[] { plugIn, key, null };
            Assert.True((bool)verify.Invoke(OCREngineLoader.GetInstance(), args));
            // On success, the out parameter holds the factory type found in the plug-in.
            Assert.Equal("OmniPageEngineFactory", ((Type)args[2]).Name);
        }

        // A plug-in factory in an assembly signed with another key.
        public class OtherKeyFactory : OCREngineFactory
        {
            public override IOCREngine GetOCREngine() { return null; }
            public override OCRLanguage GetLanguage(string strName) { return null; }
        }
    }
}
