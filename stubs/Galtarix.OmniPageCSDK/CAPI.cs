// Stand-in for the OCR engine SDK's C API wrapper: loads and saves page images (PDF output through PDFsharp: each page at its own depth, valid Flate streams, PDF/A where the session asks for it) and recognises no text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Galtarix.OmniPageCSDK.ArgTypes;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Galtarix.OmniPageCSDK.CAPI
{
    public static class RecAPIConstants
    {
        public const int IMGF_NEXTPAGE = -1;
    }

    public static class RecAPI
    {
        // An open image file: the frames of an input, or the PDF being written.
        class ImgFile
        {
            public string Path;
            public Image Image;
            public int Next;
            public PdfDocument Output;
        }

        static readonly object sm_oLock = new object();
        static readonly Dictionary<string, int> sm_oSettings = new Dictionary<string, int>();
        static readonly Dictionary<int, LANG_ENA[]> sm_oLanguages = new Dictionary<int, LANG_ENA[]>();
        static int sm_nNextSid;

        internal static IntPtr Wrap(object o)
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(o));
        }

        internal static T Unwrap<T>(IntPtr h) where T : class
        {
            return h == IntPtr.Zero ? null : GCHandle.FromIntPtr(h).Target as T;
        }

        internal static void Free(IntPtr h)
        {
            GCHandle.FromIntPtr(h).Free();
        }

        static RECERR Try(Action a)
        {
            try { a(); return RECERR.OK; }
            catch (Exception) { return RECERR.API_ERR; }
        }

        static RECERR Set(int sid, string strName, int nValue)
        {
            lock (sm_oLock) { sm_oSettings[sid + ":" + strName] = nValue; }
            return RECERR.OK;
        }

        static int Get(int sid, string strName)
        {
            int n;
            lock (sm_oLock) { sm_oSettings.TryGetValue(sid + ":" + strName, out n); }
            return n;
        }

        static Image OpenImage(string strFile)
        {
            // Read into memory so the file is not held open.
            return Image.FromStream(new MemoryStream(File.ReadAllBytes(strFile)));
        }

        static Bitmap Frame(Image oImage, int nPage)
        {
            if (nPage >= oImage.GetFrameCount(FrameDimension.Page))
                throw new ArgumentOutOfRangeException("nPage");
            oImage.SelectActiveFrame(FrameDimension.Page, nPage);
            Bitmap oBmp = new Bitmap(oImage);
            if (oImage.HorizontalResolution > 0 && oImage.VerticalResolution > 0)
                oBmp.SetResolution(oImage.HorizontalResolution, oImage.VerticalResolution);
            return oBmp;
        }

        // A new PDF; PDF/A where the session asks for it. PDFsharp's own Flate streams lack the
        // Adler-32 check on .NET Framework, so it compresses none: the pages' streams are written here.
        static PdfDocument NewPdf(int nSid)
        {
            PdfDocument oDoc = new PdfDocument();
            oDoc.Options.CompressContentStreams = false;
            if (AsksPdfA(nSid))
                oDoc.SetPdfA();
            return oDoc;
        }

        static bool AsksPdfA(int nSid)
        {
            return Get(nSid, "Kernel.Imf.PDF.Compatibility") == (int)IMF_PDFCOMPATIBILITY.PDF_COMPATIBILITY_PDFA;
        }

        // A Flate stream in zlib form: header, deflate data, Adler-32 of the data.
        static byte[] Zlib(byte[] data)
        {
            MemoryStream ms = new MemoryStream();
            ms.WriteByte(0x78);
            ms.WriteByte(0x9C);
            using (DeflateStream z = new DeflateStream(ms, CompressionMode.Compress, true))
                z.Write(data, 0, data.Length);
            uint a = 1, b = 0;
            foreach (byte c in data)
            {
                a = (a + c) % 65521;
                b = (b + a) % 65521;
            }
            uint adler = b << 16 | a;
            foreach (int nShift in new[] { 24, 16, 8, 0 })
                ms.WriteByte((byte)(adler >> nShift));
            return ms.ToArray();
        }

        // Adds one page holding the image at its own depth: 1 bit where every pixel is black or
        // white, 8 bits of grey where every pixel is grey, else 8 bits a colour; sized from its
        // resolution (200 dpi where the file has none).
        internal static void AddPage(PdfDocument oDoc, Bitmap oBmp)
        {
            double dDpiX = oBmp.HorizontalResolution > 1 ? oBmp.HorizontalResolution : 200;
            double dDpiY = oBmp.VerticalResolution > 1 ? oBmp.VerticalResolution : 200;
            PdfPage oPage = oDoc.AddPage();
            oPage.Width = XUnit.FromPoint(oBmp.Width * 72 / dDpiX);
            oPage.Height = XUnit.FromPoint(oBmp.Height * 72 / dDpiY);
            int w = oBmp.Width, h = oBmp.Height;
            byte[] bgra = new byte[w * h * 4];
            using (Bitmap b32 = oBmp.Clone(new Rectangle(0, 0, w, h), PixelFormat.Format32bppArgb))
            {
                BitmapData bd = b32.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < h; y++)
                    Marshal.Copy(bd.Scan0 + y * bd.Stride, bgra, y * w * 4, w * 4);
                b32.UnlockBits(bd);
            }
            bool bGrey = true, bBiTonal = true;
            for (int i = 0; i < bgra.Length && bGrey; i += 4)
            {
                bGrey = bgra[i] == bgra[i + 1] && bgra[i] == bgra[i + 2];
                bBiTonal &= bgra[i] == 0 || bgra[i] == 255;
            }
            bBiTonal &= bGrey;
            int nRow = bBiTonal ? (w + 7) / 8 : bGrey ? w : w * 3;
            byte[] data = new byte[nRow * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    int s = (y * w + x) * 4;
                    if (bBiTonal)
                        data[y * nRow + x / 8] |= (byte)(bgra[s] == 0 ? 0 : 0x80 >> (x % 8));
                    else if (bGrey)
                        data[y * nRow + x] = bgra[s];
                    else
                    {
                        data[y * nRow + x * 3] = bgra[s + 2];
                        data[y * nRow + x * 3 + 1] = bgra[s + 1];
                        data[y * nRow + x * 3 + 2] = bgra[s];
                    }
                }
            PdfDictionary oImage = new PdfDictionary(oDoc);
            oDoc.Internals.AddObject(oImage);
            oImage.Elements.SetName("/Type", "/XObject");
            oImage.Elements.SetName("/Subtype", "/Image");
            oImage.Elements.SetInteger("/Width", w);
            oImage.Elements.SetInteger("/Height", h);
            oImage.Elements.SetInteger("/BitsPerComponent", bBiTonal ? 1 : 8);
            oImage.Elements.SetName("/ColorSpace", bGrey ? "/DeviceGray" : "/DeviceRGB");
            oImage.Elements.SetName("/Filter", "/FlateDecode");
            oImage.CreateStream(Zlib(data));
            PdfDictionary oXObjects = new PdfDictionary(oDoc);
            oXObjects.Elements["/Im0"] = oImage.Reference;
            oPage.Resources.Elements["/XObject"] = oXObjects;
            oPage.Contents.AppendContent().CreateStream(Encoding.ASCII.GetBytes(string.Format(CultureInfo.InvariantCulture,
                "q {0} 0 0 {1} 0 0 cm /Im0 Do Q", oPage.Width.Point, oPage.Height.Point)));
        }

        // PDFsharp writes PDF/A's colour profile, as it saves, as a Flate stream without its
        // Adler-32 check: the saved file gets the profile's stream again, and its cross-reference
        // table the offsets that follow.
        static void Save(PdfDocument oDoc, string strFile)
        {
            MemoryStream ms = new MemoryStream();
            oDoc.Save(ms, false);
            string pdf = Encoding.GetEncoding(28591).GetString(ms.ToArray());
            if (oDoc.IsPdfA)
            {
                PdfDictionary oIntent = (PdfDictionary)oDoc.Internals.Catalog.Elements.GetArray("/OutputIntents").Elements.GetObject(0);
                int nObject = oIntent.Elements.GetReference("/DestOutputProfile").ObjectNumber;
                int nAt = pdf.IndexOf("\n" + nObject + " 0 obj", StringComparison.Ordinal);
                Match oLength = new Regex(@"/Length (\d+)").Match(pdf, nAt);
                int nStart = pdf.IndexOf("stream\n", oLength.Index, StringComparison.Ordinal) + 7;
                byte[] icc;
                using (MemoryStream oIcc = new MemoryStream())
                {
                    typeof(PdfDocument).Assembly.GetManifestResourceStream("PdfSharp.Resources.sRGB2014.icc").CopyTo(oIcc);
                    icc = Zlib(oIcc.ToArray());
                }
                string strData = Encoding.GetEncoding(28591).GetString(icc);
                pdf = pdf.Substring(0, oLength.Index) + "/Length " + icc.Length + pdf.Substring(oLength.Index + oLength.Length, nStart - oLength.Index - oLength.Length)
                    + strData + pdf.Substring(nStart + int.Parse(oLength.Groups[1].Value));
                int nShift = strData.Length - int.Parse(oLength.Groups[1].Value) + icc.Length.ToString().Length - oLength.Groups[1].Length;
                pdf = new Regex(@"(?<=\n)(\d{10})(?= \d{5} n)|(?<=startxref\n)(\d+)").Replace(pdf, m =>
                {
                    long n = long.Parse(m.Value);
                    return (n > oLength.Index ? n + nShift : n).ToString(m.Length == 10 && m.Groups[1].Success ? "D10" : "D");
                });
            }
            File.WriteAllBytes(strFile, Encoding.GetEncoding(28591).GetBytes(pdf));
        }

        // Writes the pages to strFile, after the pages it already holds.
        internal static void AppendPdf(int nSid, string strFile, IEnumerable<Bitmap> oPages)
        {
            PdfDocument oDoc = NewPdf(nSid);
            if (File.Exists(strFile))
            {
                using (PdfDocument oOld = PdfReader.Open(strFile, PdfDocumentOpenMode.Import))
                {
                    foreach (PdfPage p in oOld.Pages)
                        oDoc.AddPage(p);
                }
            }
            foreach (Bitmap oBmp in oPages)
                AddPage(oDoc, oBmp);
            Save(oDoc, strFile);
        }

        /// <summary>
        /// Does nothing and always returns OK; no engine is loaded, so nothing here can fail at
        /// start-up.
        /// </summary>
        public static RECERR kRecInit(string strCompany, string strProduct) { return RECERR.OK; }

        public static RECERR kRecQuit() { return RECERR.OK; }

        public static RECERR kRecCreateSettingsCollection(out int nSid)
        {
            lock (sm_oLock) { nSid = ++sm_nNextSid; }
            return RECERR.OK;
        }

        public static RECERR kRecDeleteSettingsCollection(int nSid)
        {
            lock (sm_oLock) { sm_oLanguages.Remove(nSid); }
            return RECERR.OK;
        }

        public static RECERR kRecGetImgFilePageCount(string strFile, out int nPages)
        {
            int n = 0;
            RECERR e = Try(() => { using (Image i = OpenImage(strFile)) n = i.GetFrameCount(FrameDimension.Page); });
            nPages = n;
            return e;
        }

        public static RECERR kRecOpenImgFile(string strFile, out IntPtr hFile)
        {
            return kRecOpenImgFile(strFile, out hFile, FILEOPENMODE.READING, IMF_FORMAT.TIFF);
        }

        /// <summary>
        /// The format argument is ignored. A handle opened for writing always collects a PDF, which
        /// is written to disk only in kRecCloseImgFile, and reading accepts whatever image file
        /// System.Drawing can open, whereas the engine reads and writes the format it is given.
        /// </summary>
        public static RECERR kRecOpenImgFile(string strFile, out IntPtr hFile, FILEOPENMODE eMode, IMF_FORMAT eFormat)
        {
            hFile = IntPtr.Zero;
            ImgFile f = new ImgFile { Path = strFile };
            try
            {
                if (eMode == FILEOPENMODE.WRITING)
                    f.Output = NewPdf(0);
                else
                    f.Image = OpenImage(strFile);
            }
            catch (Exception)
            {
                return RECERR.API_ERR;
            }
            hFile = Wrap(f);
            return RECERR.OK;
        }

        public static RECERR kRecCloseImgFile(IntPtr hFile)
        {
            ImgFile f = Unwrap<ImgFile>(hFile);
            if (f == null)
                return RECERR.API_ERR;
            Free(hFile);
            return Try(() =>
            {
                if (f.Image != null)
                    f.Image.Dispose();
                if (f.Output != null)
                    Save(f.Output, f.Path);
            });
        }

        public static RECERR kRecLoadImg(int nSid, IntPtr hFile, out IntPtr hPage, int nPage)
        {
            hPage = IntPtr.Zero;
            ImgFile f = Unwrap<ImgFile>(hFile);
            if (f == null || f.Image == null)
                return RECERR.API_ERR;
            Bitmap oBmp = null;
            RECERR e = Try(() => oBmp = Frame(f.Image, nPage == RecAPIConstants.IMGF_NEXTPAGE ? f.Next : nPage));
            if (e == RECERR.OK)
            {
                f.Next = (nPage == RecAPIConstants.IMGF_NEXTPAGE ? f.Next : nPage) + 1;
                hPage = Wrap(oBmp);
            }
            return e;
        }

        public static RECERR kRecLoadImgF(int nSid, string strFile, out IntPtr hPage, int nPage)
        {
            hPage = IntPtr.Zero;
            Bitmap oBmp = null;
            RECERR e = Try(() => { using (Image i = OpenImage(strFile)) oBmp = Frame(i, nPage); });
            if (e == RECERR.OK)
                hPage = Wrap(oBmp);
            return e;
        }

        /// <summary>
        /// eFormat, eIndex and bAppend are ignored. The page is always added as a PDF page to the
        /// handle's document in memory, and the file on disk changes only when the handle is
        /// closed.
        /// </summary>
        public static RECERR kRecSaveImg(int nSid, IntPtr hFile, IMF_FORMAT eFormat, IntPtr hPage, IMAGEINDEX eIndex, bool bAppend)
        {
            ImgFile f = Unwrap<ImgFile>(hFile);
            Bitmap oBmp = Unwrap<Bitmap>(hPage);
            if (f == null || f.Output == null || oBmp == null)
                return RECERR.API_ERR;
            return Try(() =>
            {
                if (f.Output.PageCount == 0 && AsksPdfA(nSid))
                    f.Output.SetPdfA();
                AddPage(f.Output, oBmp);
            });
        }

        public static RECERR kRecFreeImg(IntPtr hPage)
        {
            Bitmap oBmp = Unwrap<Bitmap>(hPage);
            if (oBmp == null)
                return RECERR.API_ERR;
            oBmp.Dispose();
            Free(hPage);
            return RECERR.OK;
        }

        /// <summary>
        /// Writes only the page images as a PDF, after the pages an existing file already holds,
        /// whatever output format the session sets. There is no text layer, since kRecRecognize
        /// here recognises nothing.
        /// </summary>
        public static RECERR kRecConvert2DTXT(int nSid, IntPtr[] hPages, string strFile)
        {
            List<Bitmap> oPages = new List<Bitmap>();
            foreach (IntPtr h in hPages)
            {
                Bitmap oBmp = Unwrap<Bitmap>(h);
                if (oBmp != null)
                    oPages.Add(oBmp);
            }
            return Try(() => AppendPdf(nSid, strFile, oPages));
        }

        // Recognition finds no text: there is no recognition engine here.
        public static RECERR kRecRecognize(int nSid, IntPtr hPage) { return hPage == IntPtr.Zero ? RECERR.API_ERR : RECERR.OK; }

        /// <summary>
        /// Always gives an empty array for a non-zero handle, where the engine returns the letters
        /// found by the last recognition.
        /// </summary>
        public static RECERR kRecGetLetters(IntPtr hPage, IMAGEINDEX eIndex, out LETTER[] oLetters)
        {
            oLetters = new LETTER[0];
            return hPage == IntPtr.Zero ? RECERR.API_ERR : RECERR.OK;
        }

        /// <summary>
        /// These three do nothing, so preprocessing never deskews or rotates an image here, and
        /// there is no recognition data or zones to free or delete.
        /// </summary>
        public static RECERR kRecPreprocessImg(int nSid, IntPtr hPage) { return RECERR.OK; }
        public static RECERR kRecFreeRecognitionData(IntPtr hPage) { return RECERR.OK; }
        public static RECERR kRecDeleteAllZones(IntPtr hPage) { return RECERR.OK; }

        public static RECERR kRecGetLanguages(int nSid, LANG_ENA[] oLangs)
        {
            LANG_ENA[] oSet;
            lock (sm_oLock)
            {
                if (sm_oLanguages.TryGetValue(nSid, out oSet))
                    Array.Copy(oSet, oLangs, Math.Min(oSet.Length, oLangs.Length));
            }
            return RECERR.OK;
        }

        public static RECERR kRecSetLanguages(int nSid, LANG_ENA[] oLangs)
        {
            lock (sm_oLock) { sm_oLanguages[nSid] = (LANG_ENA[])oLangs.Clone(); }
            return RECERR.OK;
        }

        public static RECERR kRecSetIntSetting(int nSid, string strSetting, int nValue) { return Set(nSid, strSetting, nValue); }
        public static RECERR kRecSetJPGQuality(int nSid, int nQuality) { return Set(nSid, "JPGQuality", nQuality); }
        public static RECERR kRecGetJPGQuality(int nSid, out int nQuality) { nQuality = Get(nSid, "JPGQuality"); return RECERR.OK; }
        public static RECERR kRecSetImgBrightness(int nSid, int nBrightness) { return Set(nSid, "Brightness", nBrightness); }
        public static RECERR kRecGetImgBrightness(int nSid, out int nBrightness) { nBrightness = Get(nSid, "Brightness"); return RECERR.OK; }
        /// <summary>
        /// Always RC_AUTO, whatever the session has set.
        /// </summary>
        public static RECERR kRecGetRetainColor(int nSid, out RETAINCOLOR eRetain) { eRetain = RETAINCOLOR.RC_AUTO; return RECERR.OK; }

        public static RECERR kRecSetDefaults(int nSid)
        {
            lock (sm_oLock)
            {
                foreach (string k in new List<string>(sm_oSettings.Keys))
                    if (k.StartsWith(nSid + ":"))
                        sm_oSettings.Remove(k);
            }
            return RECERR.OK;
        }

        // Settings the stand-in has no use for: accepted and left.
        public static RECERR kRecSetCodePage(int nSid, string strCodePage) { return RECERR.OK; }
        public static RECERR kRecSetCompressionLevel(int nSid, int nLevel) { return RECERR.OK; }
        public static RECERR kRecSetCompressionTradeoff(int nSid, COMPRESSION_TRADEOFF eTradeoff) { return RECERR.OK; }
        public static RECERR kRecSetDTXTFormat(int nSid, DTXTOUTPUTFORMATS eFormat) { return RECERR.OK; }
        public static RECERR kRecSetDecompMethod(int nSid, IMG_DECOMP eMethod) { return RECERR.OK; }
        public static RECERR kRecSetDefaultFillingMethod(int nSid, FILLINGMETHOD eMethod) { return RECERR.OK; }
        public static RECERR kRecSetDefaultRecognitionModule(int nSid, RECOGNITIONMODULE eModule) { return RECERR.OK; }
        public static RECERR kRecSetImgDeskew(int nSid, IMG_DESKEW eDeskew) { return RECERR.OK; }
        public static RECERR kRecSetImgRotation(int nSid, IMG_ROTATE eRotate) { return RECERR.OK; }
        public static RECERR kRecSetPageDescription(int nSid, PAGEDESCRIPTION ePageDesc) { return RECERR.OK; }
        public static RECERR kRecSetPreserveOriginalImg(int nSid, bool bPreserve) { return RECERR.OK; }
        public static RECERR kRecSetRMTradeoff(int nSid, RMTRADEOFF eTradeoff) { return RECERR.OK; }
    }

    public static class RecAPIPlus
    {
        public static RECERR RecCreateDoc(int nSid, string strTemplate, out IntPtr hDoc)
        {
            hDoc = RecAPI.Wrap(new List<IntPtr>());
            return RECERR.OK;
        }

        // The document takes the page over: it is freed when the document is closed.
        public static RECERR RecInsertPage(int nSid, IntPtr hDoc, IntPtr hPage, int nPos)
        {
            List<IntPtr> oDoc = RecAPI.Unwrap<List<IntPtr>>(hDoc);
            if (oDoc == null || RecAPI.Unwrap<Bitmap>(hPage) == null)
                return RECERR.API_ERR;
            oDoc.Insert(nPos < 0 || nPos > oDoc.Count ? oDoc.Count : nPos, hPage);
            return RECERR.OK;
        }

        /// <summary>
        /// The format is ignored: RecConvert2Doc always writes an image-only PDF through
        /// kRecConvert2DTXT.
        /// </summary>
        public static RECERR RecSetOutputFormat(int nSid, string strFormat) { return RECERR.OK; }

        public static RECERR RecConvert2Doc(int nSid, IntPtr hDoc, string strFile)
        {
            List<IntPtr> oDoc = RecAPI.Unwrap<List<IntPtr>>(hDoc);
            if (oDoc == null)
                return RECERR.API_ERR;
            if (File.Exists(strFile))
                File.Delete(strFile);
            return RecAPI.kRecConvert2DTXT(nSid, oDoc.ToArray(), strFile);
        }

        public static RECERR RecCloseDoc(int nSid, IntPtr hDoc)
        {
            List<IntPtr> oDoc = RecAPI.Unwrap<List<IntPtr>>(hDoc);
            if (oDoc == null)
                return RECERR.API_ERR;
            foreach (IntPtr h in oDoc)
                RecAPI.kRecFreeImg(h);
            RecAPI.Free(hDoc);
            return RECERR.OK;
        }
    }
}
