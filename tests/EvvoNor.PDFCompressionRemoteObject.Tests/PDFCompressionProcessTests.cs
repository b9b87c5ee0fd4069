/*
 * Starts the compression host as its own process and reaches its remote object over an IPC client
 * channel. The test PDFs are built with PdfSharp in a random temporary folder that each test
 * instance creates and never deletes. The first test waits until the host answers, then checks the
 * default settings, compressing a page with text and no image, compressing a page with an image,
 * and appending. The second test checks that the host exits by itself once the process whose id it
 * was given has ended.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Text;
using EvvoNor.IPDFCompressionRemoteObject;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using RemoteUtilities = EvvoNor.IPDFCompressionRemoteObject.Utilities;

namespace EvvoNor.PDFCompressionRemoteObject.Tests
{
    public class PDFCompressionProcessTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder and the two
        /// tests never share files.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public PDFCompressionProcessTests()
        {
            Directory.CreateDirectory(m_strDir);
        }

        // Starts the host as RemotePDFCompressionProcess.Start (032) does.
        private static Process StartHost(string strPortName, string strObjectURI, int nCallerId)
        {
            // The host executable is looked up in a Compression folder beside the assembly that
            // holds PDFRemoteObject. Its arguments are the port name, the object URI, the caller's
            // process id and a trailing 0, joined by spaces, so none of them may contain a space.
            string strHost = Path.Combine(Path.GetDirectoryName(typeof(PDFRemoteObject).Assembly.Location), @"Compression\EvvoNor.PDFCompressionProcess.exe");
            return Process.Start(strHost, strPortName + " " + strObjectURI + " " + nCallerId + " 0");
        }

        private string MakePdf(string strName, bool bImage)
        {
            string strPath = Path.Combine(m_strDir, strName);
            // Builds a one-page PDF. With bImage, a blank 120 by 160 bitmap is stretched over the
            // whole page. Without it, the page holds only text, so it has no image.
            using (PdfDocument oDoc = new PdfDocument())
            {
                PdfPage oPage = oDoc.AddPage();
                if (bImage)
                {
                    using (MemoryStream oBmp = new MemoryStream())
                    using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(120, 160))
                    {
                        // The bitmap is written as BMP into memory so that XImage.FromStream can
                        // read it back while the stream is still open.
                        bmp.Save(oBmp, System.Drawing.Imaging.ImageFormat.Bmp);
                        using (XGraphics g = XGraphics.FromPdfPage(oPage))
                            g.DrawImage(XImage.FromStream(oBmp), 0, 0, oPage.Width.Point, oPage.Height.Point);
                    }
                }
                else
                {
                    // The Helvetica Type1 font is declared by hand in the page resources under the
                    // name /F1, which is the name the Tf operator in the content stream refers to.
                    PdfDictionary oFont = new PdfDictionary(oDoc);
                    oFont.Elements["/Type"] = new PdfName("/Font");
                    oFont.Elements["/Subtype"] = new PdfName("/Type1");
                    oFont.Elements["/BaseFont"] = new PdfName("/Helvetica");
                    PdfDictionary oFonts = new PdfDictionary(oDoc);
                    oFonts.Elements["/F1"] = oFont;
                    oPage.Resources.Elements["/Font"] = oFonts;
                    // In this content stream, BT and ET bracket a text object, Tf selects /F1 at
                    // 24 points, Td moves to (72, 700) and Tj draws the string.
                    oPage.Contents.CreateSingleContent().Stream.Value = Encoding.ASCII.GetBytes("BT /F1 24 Tf 72 700 Td (Text only) Tj ET");
                }
                oDoc.Save(strPath);
            }
            return strPath;
        }

        private static int PageCount(string strPath)
        {
            // Import mode is enough here because the file is only opened to count its pages.
            using (PdfDocument oDoc = PdfReader.Open(strPath, PdfDocumentOpenMode.Import))
                return oDoc.PageCount;
        }

        [Fact]
        public void CallerStartsTheHostAndCompressesAndAppendsOverIpc()
        {
            // Registering a second channel under the same name throws, so the client channel is
            // registered only if none named "ipc client" exists yet in this application domain.
            if (ChannelServices.GetChannel("ipc client") == null)
                ChannelServices.RegisterChannel(new IpcClientChannel(), false);
            using (Process oHost = StartHost(RemoteUtilities.EvvoNorPDFCompressionProcessGuid, RemoteUtilities.EvvoNorIPDFCompressionRemoteObjectGuid, Process.GetCurrentProcess().Id))
            {
                try
                {
                    IPDFRemoteObject oRemote = RemoteUtilities.GetPDFRemoteObject();
                    PDFCompressionRemoteSettingsResponse oDefaults = null;
                    // The host needs time before it listens. Each failed call sleeps 250 ms while
                    // i is 0 to 39, which is about 10 seconds in all. When i is 40 the filter is
                    // false, so the 41st failure ends the test with that exception.
                    for (int i = 0; oDefaults == null; i++)
                    {
                        try { oDefaults = oRemote.CreatePDFCompressionDefaultSettings(); }
                        catch (Exception) when (i < 40) { System.Threading.Thread.Sleep(250); }
                    }
                    Assert.Equal(0, oDefaults.ErrorCode);
                    Assert.Equal(3, oDefaults.PDFCompressionRemoteSettings.PictureQuality);

                    // A page with no image has nothing to compress: a valid copy, 0 pages changed.
                    string strText = MakePdf("text.pdf", false), strTextOut = Path.Combine(m_strDir, "text_sc.pdf");
                    PDFRemoteObjectResponse oResponse = oRemote.CompressPDF(strText, strTextOut, oDefaults.PDFCompressionRemoteSettings);
                    Assert.Equal(0, oResponse.ErrorCode);
                    Assert.Equal(0, oResponse.ProcessedPages);
                    Assert.Equal(1, PageCount(strTextOut));

                    // An image page reaches the compression engine, which has no licence.
                    string strImage = MakePdf("image.pdf", true);
                    // Only the response is checked, not the output file.
                    oResponse = oRemote.CompressPDF(strImage, Path.Combine(m_strDir, "image_sc.pdf"), oDefaults.PDFCompressionRemoteSettings);
                    Assert.Equal(-1, oResponse.ErrorCode);
                    Assert.Equal(-1, oResponse.ProcessedPages);
                    Assert.Contains("licence", oResponse.ErrorMessage);

                    // Append: a missing destination becomes a copy of the source, an existing one gets its pages at the end.
                    string strAll = Path.Combine(m_strDir, "all.pdf");
                    Assert.Equal(0, oRemote.AppendPDF(strImage, strAll).ErrorCode);
                    Assert.Equal(0, oRemote.AppendPDF(strText, strAll).ErrorCode);
                    // One page from image.pdf plus one page from text.pdf gives 2 pages.
                    Assert.Equal(2, PageCount(strAll));
                    Assert.Equal(-1, oRemote.AppendPDF(Path.Combine(m_strDir, "missing.pdf"), strAll).ErrorCode);
                }
                finally
                {
                    // Disposing a Process only releases its handle, so the host is killed
                    // explicitly to stop it outliving the test, whether the test passes or fails.
                    oHost.Kill();
                }
            }
        }

        [Fact]
        public void HostEndsWithItsCaller()
        {
            // The caller is a "sleep 1" process, which ends after about a second. The host is
            // given its id together with port and object names that no client uses. The host must
            // then exit with code 0 within 20 seconds.
            using (Process oCaller = Process.Start("sleep", "1"))
            using (Process oHost = StartHost("pdfcompression-test-port", "test-object", oCaller.Id))
            {
                Assert.True(oHost.WaitForExit(20000));
                Assert.Equal(0, oHost.ExitCode);
            }
        }
    }
}
