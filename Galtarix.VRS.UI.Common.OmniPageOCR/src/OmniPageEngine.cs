/*
 * Drives one OmniPage SDK session: the constructor starts the engine and creates a settings
 * collection whose handle every later call passes, and Dispose releases both.
 * ProcessAndExportPages reads the page counts of ImageFiles, picks a PDF generator from Settings
 * and the config, applies PDF then OCR settings and writes one output file. ProcessOCRZone cuts
 * each rectangle out of a bitmap into a temporary PNG and recognises it letter by letter. Both run
 * under one lock, so simultaneous calls, including the Async variants queued on the thread pool,
 * run one after another; the Async variants report through AsyncOperationCompleted instead of
 * returning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Galtarix.OmniPageCSDK.ArgTypes;
using Galtarix.OmniPageCSDK.CAPI;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.IOCR.Exceptions;
using Galtarix.VRS.UI.Common.IOCR.OCREventArgs;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    /// <summary>
    /// The OmniPage OCR engine: one engine session that exports image files to PDF through the
    /// PDF generators and reads zones of a page.
    /// </summary>
    internal class OmniPageEngine : IOCREngine
    {
        #region Fields

        private readonly OmniPageConfig m_oConfig;
        private readonly EngineFileLogger m_oLogger = EngineFileLogger.GetInstance();
        // One SDK session is not shared by two operations at a time.
        private readonly object m_oLock = new object();
        /// <summary>
        /// Handle of the settings collection made in the constructor; every generator and
        /// recognition call gets it, and it is valid only until Dispose.
        /// </summary>
        private int m_nSid;
        private bool m_bDisposed;
        /// <summary>
        /// Replaced at the start of each export, so Cancel and CancellationPending refer to the
        /// operation last started; generators receive its token.
        /// </summary>
        private CancellationTokenSource m_oCancellation = new CancellationTokenSource();

        private ArrayList m_oImageFiles = new ArrayList();
        private DocumentProperties m_oSettings = new DocumentProperties();
        private FileExportFormatType m_eFormat = FileExportFormatType.PDF;
        /// <summary>
        /// Filled by ProcessAndExportPages only after GeneratePDF returns, so an export that throws
        /// leaves it empty.
        /// </summary>
        private readonly List<string> m_oExportedFiles = new List<string>();

        #endregion

        #region Events

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event EventHandler<AsyncOperCompletedEventArgs> AsyncOperationCompleted;

        #endregion

        #region Constructor

        public OmniPageEngine(OmniPageConfig oConfig)
        {
            m_oConfig = oConfig;
            // Initialisation must succeed before a settings collection can be made; either failure
            // throws LoadEngineException carrying the SDK error name, so no half-built engine is
            // returned.
            RECERR eErr = RecAPI.kRecInit("Galtarix", "Galtarix Express 3.3");
            m_oLogger.AppendLog(string.Format("kRecInit(): {0}", eErr));
            if (eErr == RECERR.OK)
            {
                eErr = RecAPI.kRecCreateSettingsCollection(out m_nSid);
                m_oLogger.AppendLog(string.Format("kRecCreateSettingsCollection(): {0}", eErr));
            }
            if (eErr != RECERR.OK)
            {
                throw new LoadEngineException(eErr.ToString());
            }
        }

        #endregion

        #region Properties

        public EngineConfig EngineConfig
        {
            get { return m_oConfig; }
        }

        public OCRCapabilities Capabilities
        {
            // A new capabilities object is made on every read.
            get { return new OmniPageCapabilities(); }
        }

        public ArrayList ImageFiles
        {
            get { return m_oImageFiles; }
            set { m_oImageFiles = value; }
        }

        public DocumentProperties Settings
        {
            get { return m_oSettings; }
            set { m_oSettings = value; }
        }

        public bool CancellationPending
        {
            get { return m_oCancellation.IsCancellationRequested; }
        }

        public FileExportFormatType Format
        {
            get { return m_eFormat; }
            set { m_eFormat = value; }
        }

        public bool ExportToMultiFiles { get; set; }

        public List<string> ExportedFiles
        {
            get { return m_oExportedFiles; }
        }

        public bool MultiProcessing { get; set; }

        #endregion

        #region Methods

        public void Cancel()
        {
            m_oCancellation.Cancel();
        }

        /// <summary>
        /// Writes all image files into one PDF. Pages that are all kept as images give an
        /// image-only PDF; otherwise pages are recognised and written with their text, through the
        /// OneTouch converters or, with that API off, through DTxt.
        /// </summary>
        public void ProcessAndExportPages(string fileName, bool bLoadImages)
        {
            lock (m_oLock)
            {
                CheckDisposed();
                // A fresh token source for each run clears a cancellation left over from an
                // earlier run.
                m_oCancellation = new CancellationTokenSource();
                m_oExportedFiles.Clear();

                // File order is kept, so index i in the generator's input is the i-th entry of
                // ImageFiles, which CreateGenerator relies on.
                ImageFileInfo[] oImages = GetImageFileInfos();
                using (PdfGeneratorBase oGenerator = CreateGenerator(oImages.Length))
                {
                    // Generator progress is passed on with the engine, not the generator, as
                    // sender.
                    oGenerator.ProgressChanged += delegate(object sender, ProgressChangedEventArgs e)
                    {
                        if (ProgressChanged != null)
                            ProgressChanged(this, e);
                    };
                    ApplySettings(oGenerator);
                    // DTxt adds each fragment to the output, so an earlier file must go first.
                    if (File.Exists(fileName))
                        File.Delete(fileName);
                    oGenerator.GeneratePDF(oImages, fileName);
                }
                m_oExportedFiles.Add(fileName);
            }
        }

        public void ProcessAndExportPagesAsync(string fileName, bool bLoadImages)
        {
            RunAsync(delegate { ProcessAndExportPages(fileName, bLoadImages); return null; });
        }

        /// <summary>
        /// Reads each zone cut out of the image; clip also preprocesses it (deskew, cleaning).
        /// Returns one text and one confidence (0 to 100, 0 when nothing is read) per zone.
        /// </summary>
        public OCRResultValues ProcessOCRZone(Bitmap bmp, Rectangle[] zones, bool clip)
        {
            lock (m_oLock)
            {
                CheckDisposed();
                // This generator exists only to call SetOcrSettings on the session m_nSid that
                // RecognizeZone uses next, and its token is never cancelled. The arguments turn
                // skew correction off, give no skew modes and set image-over-text to true. The
                // generator is disposed before any zone is read.
                using (PdfGeneratorBase oSettings = new ConvertersPdfSubtGenerator(m_nSid, m_oLogger, CancellationToken.None))
                {
                    oSettings.SetOcrSettings(m_oSettings.Languages, false, null, true, m_oSettings.FastMode, m_oSettings.OCRContent,
                        m_oSettings.ICR, m_oSettings.MICR_CMC7, m_oSettings.MICR_E13B);
                }
                // Results are parallel arrays in zone order; an empty zones array gives two empty
                // arrays.
                string[] arrTexts = new string[zones.Length];
                int[] arrConfidences = new int[zones.Length];
                for (int i = 0; i < zones.Length; i++)
                {
                    RecognizeZone(bmp, zones[i], clip, out arrTexts[i], out arrConfidences[i]);
                }
                return new OCRResultValues(arrTexts, arrConfidences);
            }
        }

        public OCRResultValues ProcessOCRZone(string fileName, Rectangle[] zones, bool clip)
        {
            // The bitmap loaded from the file lives only for this synchronous call.
            using (Bitmap bmp = new Bitmap(fileName))
            {
                return ProcessOCRZone(bmp, zones, clip);
            }
        }

        public void ProcessOCRZoneAsync(Bitmap bmp, Rectangle[] zones, bool clip)
        {
            // The caller may dispose its bitmap as soon as this returns.
            Bitmap oCopy = new Bitmap(bmp);
            // The worker owns the copy and disposes it once recognition ends or throws.
            RunAsync(delegate { using (oCopy) return ProcessOCRZone(oCopy, zones, clip); });
        }

        public void ProcessOCRZoneAsync(string fileName, Rectangle[] zones, bool clip)
        {
            RunAsync(delegate { return ProcessOCRZone(fileName, zones, clip); });
        }

        public void Dispose()
        {
            // Taking the lock makes Dispose wait for a running operation; the flag makes a second
            // call do nothing and makes later operations throw EngineNotLoadedException.
            lock (m_oLock)
            {
                if (!m_bDisposed)
                {
                    m_bDisposed = true;
                    // The settings collection is deleted before the engine quits, the reverse of
                    // the constructor's order.
                    RecAPI.kRecDeleteSettingsCollection(m_nSid);
                    RecAPI.kRecQuit();
                }
            }
        }

        #endregion

        #region Helpers

        private void CheckDisposed()
        {
            if (m_bDisposed)
                throw new EngineNotLoadedException();
        }

        private void RunAsync(Func<object> oWork)
        {
            // Exceptions from the work are caught, so the pool thread does not end with an
            // unhandled exception. They reach subscribers through the completion event together
            // with the result, which is null for exports. Handlers run on the pool thread.
            ThreadPool.QueueUserWorkItem(delegate
            {
                Exception oError = null;
                object oResult = null;
                try
                {
                    oResult = oWork();
                }
                catch (Exception ex)
                {
                    oError = ex;
                }
                // CancellationPending is read after the work ends, from whichever token source is
                // current at that moment.
                if (AsyncOperationCompleted != null)
                    AsyncOperationCompleted(this, new AsyncOperCompletedEventArgs(oError, CancellationPending, oResult));
            });
        }

        /// <summary>
        /// Page counts of the image files. A missing file gets no pages and the generators skip it;
        /// a file the engine cannot read throws.
        /// </summary>
        private ImageFileInfo[] GetImageFileInfos()
        {
            List<ImageFileInfo> oInfos = new List<ImageFileInfo>();
            foreach (object oFile in m_oImageFiles)
            {
                // Entries of the untyped list are turned into paths with Convert.ToString.
                string strFile = Convert.ToString(oFile);
                bool bExist = false, bReadable = false;
                Utilities.GetFileSize(strFile, ref bExist, ref bReadable);
                int nPages = 0;
                if (bExist)
                {
                    // Only existing files are asked for a page count; an error from the SDK throws
                    // LoadImageException naming the file.
                    RECERR eErr = RecAPI.kRecGetImgFilePageCount(strFile, out nPages);
                    m_oLogger.AppendLog(string.Format("kRecGetImgFilePageCount({0}): {1}, {2}", strFile, nPages, eErr));
                    if (eErr != RECERR.OK)
                        throw new LoadImageException(strFile, eErr.ToString());
                }
                oInfos.Add(new ImageFileInfo(strFile, nPages, string.Empty));
            }
            return oInfos.ToArray();
        }

        private PdfGeneratorBase CreateGenerator(int nFiles)
        {
            // Image-only output needs KeepAsImagePages to hold every file index from 0 to nFiles -
            // 1. With nFiles 3, the set {0, 1, 2} gives the image-only generator, while {0, 2}
            // fails at i = 1 and ends the loop. A non-null set with no files also gives
            // image-only.
            bool bImageOnly = m_oSettings.KeepAsImagePages != null;
            for (int i = 0; bImageOnly && i < nFiles; i++)
            {
                bImageOnly = m_oSettings.KeepAsImagePages.Contains(i);
            }

            if (bImageOnly)
                return new PdfImageOnlyGenerator(m_nSid, m_oLogger, m_oCancellation.Token);
            // When text is recognised, DTxt is used if the OneTouch API is off. Otherwise the
            // image-over-text converter is used when ImageOverText is set, and
            // ConvertersPdfSubtGenerator in every other case.
            if (!m_oConfig.UseOneTouchOcrApi)
                return new DtxtPdfImageOnTextGenerator(m_nSid, m_oLogger, m_oCancellation.Token);
            if (m_oSettings.ImageOverText)
                return new ConvertersPdfImageOnTextGenerator(m_nSid, m_oLogger, m_oCancellation.Token);
            return new ConvertersPdfSubtGenerator(m_nSid, m_oLogger, m_oCancellation.Token);
        }

        /// <summary>
        /// PDF settings first, as they reset the session to its defaults, then the OCR settings.
        /// </summary>
        private void ApplySettings(PdfGeneratorBase oGenerator)
        {
            // PDF/A compatibility is requested only when exporting as PDFA with a compliance other
            // than PCM_None; every other case lets the SDK choose automatically.
            IMF_PDFCOMPATIBILITY eCompatibility = m_eFormat == FileExportFormatType.PDFA && m_oSettings.Compliance != ComplianceModeEnum.PCM_None
                ? IMF_PDFCOMPATIBILITY.PDF_COMPATIBILITY_PDFA : IMF_PDFCOMPATIBILITY.PDF_COMPATIBILITY_AUTO;
            // Both JBIG2 variants, lossy and lossless, set the same flag; colour pictures use J2K
            // only when CPF_J2K is chosen.
            bool bBWJbig2 = m_oSettings.BwPictureFormat == BwPictureFormatsEnum.BWPF_JBIG2 || m_oSettings.BwPictureFormat == BwPictureFormatsEnum.BWPF_JBIG2Lossless;
            oGenerator.SetPdfSettings(eCompatibility, m_oSettings.ColorPictureFormat == ColorPictureFormatsEnum.CPF_J2K,
                m_oSettings.JpegQualityForExportPDF, bBWJbig2);
            oGenerator.SetOcrSettings(m_oSettings.Languages, m_oConfig.PDFCorrectSkew, m_oConfig.PDFCorrectSkewModes, m_oSettings.ImageOverText,
                m_oSettings.FastMode, m_oSettings.OCRContent, m_oSettings.ICR, m_oSettings.MICR_CMC7, m_oSettings.MICR_E13B);
        }

        private void RecognizeZone(Bitmap bmp, Rectangle oZone, bool bClip, out string strText, out int nConfidence)
        {
            strText = string.Empty;
            nConfidence = 0;
            // The zone is clipped to the bitmap: on a 100x100 image, a 20x10 zone at (90, 0)
            // becomes 10x10. A zone wholly outside leaves empty text and confidence 0 without
            // calling the SDK.
            Rectangle oRect = Rectangle.Intersect(oZone, new Rectangle(Point.Empty, bmp.Size));
            if (oRect.Width <= 0 || oRect.Height <= 0)
                return;

            // The cut-out goes through a temporary PNG file because the SDK call used here loads
            // pages from files; the finally block frees the page and deletes the file whichever
            // step fails.
            string strZoneFile = Path.GetTempFileName();
            IntPtr hPage = IntPtr.Zero;
            try
            {
                using (Bitmap oZoneBmp = new Bitmap(oRect.Width, oRect.Height))
                {
                    using (Graphics g = Graphics.FromImage(oZoneBmp))
                    {
                        g.DrawImage(bmp, new Rectangle(Point.Empty, oRect.Size), oRect, GraphicsUnit.Pixel);
                    }
                    oZoneBmp.Save(strZoneFile, ImageFormat.Png);
                }
                RECERR eErr = RecAPI.kRecLoadImgF(m_nSid, strZoneFile, out hPage, 0);
                // Each SDK step runs only if the one before returned OK, so the first error is the
                // one logged and thrown as RecognitionException; preprocessing runs only when clip
                // is set.
                if (eErr == RECERR.OK && bClip)
                    eErr = RecAPI.kRecPreprocessImg(m_nSid, hPage);
                if (eErr == RECERR.OK)
                    eErr = RecAPI.kRecRecognize(m_nSid, hPage);
                LETTER[] arrLetters = new LETTER[0];
                if (eErr == RECERR.OK)
                    eErr = RecAPI.kRecGetLetters(hPage, IMAGEINDEX.II_CURRENT, out arrLetters);
                m_oLogger.AppendLog(string.Format("Zone {0}: {1}", oZone, eErr));
                if (eErr != RECERR.OK)
                    throw new RecognitionException(eErr.ToString());

                char[] arrChars = new char[arrLetters.Length];
                int nErrSum = 0;
                for (int i = 0; i < arrLetters.Length; i++)
                {
                    arrChars[i] = arrLetters[i].code;
                    nErrSum += arrLetters[i].err;
                }
                strText = new string(arrChars);
                // Confidence is 100 minus the mean err of the letters, in integer arithmetic. Four
                // letters with err 10, 20, 0 and 10 sum to 40, the mean is 10 and the confidence
                // is 90. No letters gives 0 rather than a division by zero.
                nConfidence = arrLetters.Length == 0 ? 0 : 100 - nErrSum / arrLetters.Length;
            }
            finally
            {
                // hPage stays IntPtr.Zero when loading fails, so only a loaded page is freed.
                if (hPage != IntPtr.Zero)
                    RecAPI.kRecFreeImg(hPage);
                File.Delete(strZoneFile);
            }
        }

        #endregion
    }
}
