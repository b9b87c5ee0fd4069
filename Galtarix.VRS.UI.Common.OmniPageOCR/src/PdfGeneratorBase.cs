/*
 * Provides the shared base for PDF generators that drive the recognition engine through one
 * session id. A caller builds a derived generator and applies SetPdfSettings and SetOcrSettings to
 * push output and recognition options into that session. It then calls GeneratePDF, which derived
 * classes implement and which can report progress through NotifyProgressChanged. SetOcrSettings
 * ends by handing off to a private routine that picks languages, page layout flags, filling
 * method, recognition module and speed trade-off, so later calls there can overwrite the filling
 * method chosen first. Engine call results are written through Log, which tags each line with the
 * calling file, line and member.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Runtime.CompilerServices;
using Galtarix.OmniPageCSDK.ArgTypes;
using Galtarix.OmniPageCSDK.CAPI;
using Galtarix.VRS.UI.Common.IOCR;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    /// <summary>
    /// Holds the engine session id and cancellation token for derived generators and owns the
    /// progress deduplication state; it holds no resources of its own, so disposal here only
    /// records that it happened.
    /// </summary>
    abstract class PdfGeneratorBase : IDisposable
    {
        #region IDisposable Implementation

        /// <summary>
        /// Follows the standard dispose pattern: the explicit path runs Dispose(true) and then
        /// suppresses finalization, so the finalizer's Dispose(false) only runs for objects that
        /// were never disposed explicitly.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~PdfGeneratorBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Overrides in derived classes can release their own resources and then call this version;
        /// here it only sets m_bDisposed, and repeated calls change nothing further.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_bDisposed)
            {
                m_bDisposed = true;
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Engine session id, passed as the first argument to every RecAPI call in this class.
        /// </summary>
        protected readonly int m_nSid;
        /// <summary>
        /// Stored for derived classes; nothing in this class reads it.
        /// </summary>
        protected readonly CancellationToken m_oCancellationToken;
        private bool m_bDisposed;

        /// <summary>
        /// May be null, in which case Log writes nothing.
        /// </summary>
        private readonly EngineFileLogger m_EngineLogger;

        /// <summary>
        /// Last progress value raised; it starts at 0, so a first report of 0 never raises the
        /// event.
        /// </summary>
        private int m_nLastNotified; 

        #endregion

        #region Events

        public delegate void ProgressChangedEventHandler(object sender, Galtarix.VRS.UI.Common.IOCR.OCREventArgs.ProgressChangedEventArgs e);

        /// <summary>
        /// Raised from NotifyProgressChanged with a percentage and the raw progress count.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        #endregion
        
        #region Constructor

        /// <summary>
        /// base class
        /// </summary>
        /// <param name="nSid"></param>
        protected PdfGeneratorBase(int nSid, EngineFileLogger engineLogger, CancellationToken oCancellationToken)
        {
            m_nSid = nSid;
            m_EngineLogger = engineLogger;
            m_oCancellationToken = oCancellationToken;
            m_nLastNotified = 0;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Derived classes implement the conversion of the given images into a PDF written to
        /// strPdfOutput, working in the session m_nSid that the settings methods configure.
        /// </summary>
        public abstract void GeneratePDF(ImageFileInfo[] oArrImages, string strPdfOutput);

        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises ProgressChanged only when nProgress differs from the last value raised, so
        /// repeated reports of the same step are dropped. The percentage is computed in double:
        /// nProgress 3 of nTotal 12 gives 25.0. An nTotal of 0 does not throw, since double
        /// division yields infinity or NaN instead.
        /// </summary>
        protected void NotifyProgressChanged(int nProgress, int nTotal)
        {
            if (ProgressChanged != null && m_nLastNotified != nProgress)
            {
                ProgressChanged(this, new IOCR.OCREventArgs.ProgressChangedEventArgs((100 * (double)nProgress) / nTotal, nProgress));
                
                // Updated only after a raise, so while nothing is subscribed the deduplication
                // state stays where it was.
                m_nLastNotified = nProgress;
            }
        }
        #endregion

        #region Protected Virtual Methods

        /// <summary>
        /// Applies PDF output settings to the session in a fixed order and logs each engine result;
        /// an error code is only logged and never stops the sequence or turns into an exception.
        /// </summary>
        public virtual void SetPdfSettings(IMF_PDFCOMPATIBILITY ePDFCompatibility, bool bColorFormatUseJ2K = false, int nJPGQuality = 70, bool bBWFormatUseJbig2 = false)
        {
            RECERR nErr = RECERR.OK;

            // kRecSetDefaults runs first, so the specific values set below are applied after it
            // and are not replaced by it.
            nErr = RecAPI.kRecSetDefaults(m_nSid);
            nErr = RecAPI.kRecSetCodePage(m_nSid, "Unicode");
            Log(string.Format("kRecSetCodePage(Unicode): {0}", nErr));

            Log(string.Format("kRecSetDefaults(), Engine returned: {0}", nErr));

            // The compatibility enum is passed as its integer value.
            nErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.Imf.PDF.Compatibility", (Int32)ePDFCompatibility);
            Log(string.Format("kRecSetIntSetting(Kernel.Imf.PDF.Compatibility, {0}), Engine returned: {1}", ePDFCompatibility, nErr));

            COMPRESSION_TRADEOFF nComprTradeoff = COMPRESSION_TRADEOFF.COMPR_TO_BALANCED;
            nErr = RecAPI.kRecSetCompressionTradeoff(m_nSid, nComprTradeoff);
            Log(string.Format("kRecSetCompressionTradeoff({0}), Engine returned: {1}", nComprTradeoff, nErr));

            nErr = RecAPI.kRecSetPreserveOriginalImg(m_nSid, true);
            Log(string.Format("kRecSetPreserveOriginalImg(true), Engine returned: {0}", nErr));

            int nCompressionLevel = 0;
            nErr = RecAPI.kRecSetCompressionLevel(m_nSid, nCompressionLevel);
            Log(string.Format("kRecSetCompressionLevel({0}), Engine returned: {1}", nCompressionLevel, nErr));

            // Raises the accepted image size to 32000 pixels on each axis.
            nErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.Img.Max.Pix.X", 32000);
            Log(string.Format("kRecSetIntSetting(Kernel.Img.Max.Pix.X), Engine returned: {0}", nErr));

            nErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.Img.Max.Pix.Y", 32000);
            Log(string.Format("kRecSetIntSetting(Kernel.Img.Max.Pix.Y), Engine returned: {0}", nErr));
        }

        /// <summary>
        /// Sets deskew and rotation from bCorrectSkew, then delegates the remaining recognition
        /// settings. The filling method is set to omnifont first, and the delegated routine
        /// replaces it when bICR, bMicrCmc7 or bMicrE138 is set.
        /// </summary>
        public virtual void SetOcrSettings(List<OCRLanguage> oLanguages,
                                           bool bCorrectSkew,
                                           string[] strPdfCorrectSkewModes,
                                           bool bImageOverText = true,
                                           bool bFastMode = false, 
                                           Galtarix.VRS.UI.Common.IOCR.OCRContentType eOCRContentType = Galtarix.VRS.UI.Common.IOCR.OCRContentType.Text, 
                                           bool bICR = false, 
                                           bool bMicrCmc7 = false, 
                                           bool bMicrE138 = false)
        {
            RECERR nErr = RECERR.OK;

            nErr = RecAPI.kRecSetDefaultFillingMethod(m_nSid, FILLINGMETHOD.FM_OMNIFONT);
            Log(string.Format("kRecSetDefaultFillingMethod(FILLINGMETHOD.FM_OMNIFONT): {0}", nErr));

            if (bCorrectSkew)
            {
                // Correct Skew
                bool bDefined = false;
                // Modes are tried in array order, and the first one that parses to an IMG_DESKEW
                // member is applied. For example "auto" becomes "DSK_auto", which parses
                // case-insensitively to DSK_AUTO. A mode that fails to parse throws; the exception
                // is caught and the next mode is tried.
                if (strPdfCorrectSkewModes != null && strPdfCorrectSkewModes.Length > 0)
                {
                    foreach (var mode in strPdfCorrectSkewModes)
                    {
                        string modeString = String.Format("DSK_{0}", mode);
                        modeString = modeString.Trim();
                        try
                        {
                            IMG_DESKEW deskewMode = (IMG_DESKEW)System.Enum.Parse(typeof(IMG_DESKEW), modeString, true);
                            if (System.Enum.IsDefined(typeof(IMG_DESKEW), deskewMode))
                            {
                                nErr = RecAPI.kRecSetImgDeskew(m_nSid, deskewMode);
                                Log(string.Format("kRecSetImgDeskew({0}): {1}", deskewMode, nErr));
                                bDefined = true;
                                break;
                            }
                        }
                        catch (Exception)
                        {
                            //ignore
                        }
                    }
                }
                // Falls back to automatic deskew when the list is null, is empty, or none of its
                // entries parsed.
                if (!bDefined)
                {
                    nErr = RecAPI.kRecSetImgDeskew(m_nSid, IMG_DESKEW.DSK_AUTO);
                    Log(string.Format("kRecSetImgDeskew(IMG_DESKEW.DSK_2D): {0}", nErr));
                }

                // Automatic rotation goes with skew correction; the else branch turns off both
                // deskew and rotation.
                nErr = RecAPI.kRecSetImgRotation(m_nSid, IMG_ROTATE.ROT_AUTO);
                Log(string.Format("kRecSetImgRotation(IMG_ROTATE.ROT_AUTO): {0}", nErr));
            }
            else
            {
                // Do not correct skew
                nErr = RecAPI.kRecSetImgDeskew(m_nSid, IMG_DESKEW.DSK_NO);
                Log(string.Format("kRecSetImgDeskew(IMG_DESKEW.DSK_NO): {0}", nErr));

                // Do not Auto Rotate
                nErr = RecAPI.kRecSetImgRotation(m_nSid, IMG_ROTATE.ROT_NO);
                Log(string.Format("kRecSetImgRotation(IMG_ROTATE.ROT_NO): {0}", nErr));

                // Preserve page size, rotation, and skew angle of output
                nErr = RecAPI.kRecSetPreserveOriginalImg(m_nSid, true);
                Log(string.Format("kRecSetPreserveOriginalImg(true): {0}", nErr));
            }
            SetRecognitionSettings_v21(oLanguages, bImageOverText, true, bFastMode, eOCRContentType, bICR, bMicrCmc7, bMicrE138);
        }

        /// <summary>
        /// Configures languages, page analysis and the recognition engine. Branch precedence is
        /// bICR, then bMicrCmc7, then bMicrE138, then bFastMode; when none is set, only the
        /// accurate-engine flag is raised.
        /// </summary>
        private void SetRecognitionSettings_v21(List<OCRLanguage> oLanguages, bool bImageOverText, bool bExporting, bool bFastMode,
                                        Galtarix.VRS.UI.Common.IOCR.OCRContentType eOCRContentType, bool bICR, bool bMicrCmc7, bool bMicrE138)
        {
            bool bSup0W0r = true;
            bool bAsianMode = false;

            RECERR nErr = RECERR.OK;
            LANG_ENA[] LangEnabled = new LANG_ENA[127];
            // Reads the session's current language table into LangEnabled, so languages already
            // enabled there stay enabled; the loop below only adds entries.
            nErr = RecAPI.kRecGetLanguages(m_nSid, LangEnabled);

            // With a null list the table is only read and logged, never written back to the
            // session.
            if (oLanguages != null)
            {
                // go over all languages and activate all that are supported
                Log("Applying user selected languages...");
                foreach (OCRLanguage OcrLang in oLanguages)
                {
                    LANGUAGES CurLang = OmniPageCapabilities.GetLanguageEnumFromName(OcrLang.InternalName);
                    // Indexes by the enum's integer value, so each LANGUAGES value used must fall
                    // below the array's 127 slots.
                    LangEnabled[(int)CurLang] = LANG_ENA.LANG_ENABLED;
                    Log(string.Format("Lang[{0}]=LANG_ENA.LANG_ENABLED", CurLang.ToString()));
                }
                Log("Applied user selected languages.");

                // An empty list enables English before the table is written back.
                if (oLanguages.Count == 0)
                {
                    LangEnabled[(int)LANGUAGES.LANG_ENG] = LANG_ENA.LANG_ENABLED;
                }

                nErr = RecAPI.kRecSetLanguages(m_nSid, LangEnabled);
                Log(string.Format("kRecSetLanguages(): {0}", nErr));
            }

            // Log selected languages
            int nLangNum = 0;
            bool bIsAsian = false;
            // nLangNum tracks the array index and is cast back to LANGUAGES for the log text.
            foreach (LANG_ENA enaLang in LangEnabled)
            {
                LANGUAGES CurLang = (LANGUAGES)nLangNum;
                if (enaLang == LANG_ENA.LANG_ENABLED)
                {
                    Log(string.Format("Lang[{0}]=LANG_ENA.LANG_ENABLED", CurLang));
                }
                nLangNum++;
            }

            // check DBCS support
            if (LangEnabled[(int)LANGUAGES.LANG_CHNTRAD] == LANG_ENA.LANG_ENABLED ||
                 LangEnabled[(int)LANGUAGES.LANG_CHNSIMP] == LANG_ENA.LANG_ENABLED ||
                 LangEnabled[(int)LANGUAGES.LANG_JAPANESE] == LANG_ENA.LANG_ENABLED ||
                 LangEnabled[(int)LANGUAGES.LANG_KOREAN] == LANG_ENA.LANG_ENABLED)
            {
                // Any enabled Chinese, Japanese or Korean entry marks the set as Asian, and that
                // only matters in the fast-mode branch below.
                bIsAsian = true;
            }
            Log(string.Format("isAsian: {0}", bIsAsian));

            // Set Trade off to Accurate
            nErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.OcrMgr.TradeOff.Preproc", (int)RMTRADEOFF.TO_ACCURATE);
            Log(string.Format("kRecSetIntSetting(Kernel.OcrMgr.TradeOff.Preproc, RMTRADEOFF.TO_ACCURATE): {0}", nErr));

            nErr = RecAPI.kRecSetDecompMethod(m_nSid, IMG_DECOMP.DCM_STANDARD);
            Log(string.Format("kRecSetDecompMethod(sid, IMG_DECOMP.DCM_STANDARD): {0}", nErr));

            // With bAsianMode false and bSup0W0r true as assigned above, the flags sent are auto
            // zones, clean inverse and compress image, plus PG_SUP_OW.
            PAGEDESCRIPTION lPDFlags = PAGEDESCRIPTION.PG_AUTO_ZONES | PAGEDESCRIPTION.PG_CLEAN_INVERSE | PAGEDESCRIPTION.PG_COMPRESS_IMAGE;

            if (bAsianMode)
            {
                lPDFlags = PAGEDESCRIPTION.PG_AUTO_ZONES_DBCS | PAGEDESCRIPTION.PG_CLEAN_INVERSE_DBCS | PAGEDESCRIPTION.PG_COMPRESS_IMAGE;
            }

            if (bSup0W0r)
            {
                lPDFlags |= PAGEDESCRIPTION.PG_SUP_OW;
            }

            nErr = RecAPI.kRecSetPageDescription(m_nSid, lPDFlags);
            Log(string.Format("kRecSetPageDescription(sid, IMG_DECOMP.DCM_STANDARD): {0}", nErr));

            nErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.OcrMgr.DisableFullPostProc", 0);
            Log(string.Format("kRecSetIntSetting(sid, Kernel.OcrMgr.DisableFullPostProc, 0): {0}", nErr));

            // Speed perfomance related issues.  - No longer used as of V16
            bool bPreferFastEngine = false;
            bool bPreferAccurateEngine = false;
 

            // Default trade-off. Only the fast-mode branch changes it: TO_FAST when an Asian
            // language is enabled, TO_BALANCED otherwise.
            RMTRADEOFF RmTradeOff = RMTRADEOFF.TO_ACCURATE;

            // ICR uses the handprint filling method; Handwritten content selects RM_HNR, and any
            // other content type selects RM_RER.
            if (bICR)
            {
                // ICR
                nErr = RecAPI.kRecSetDefaultFillingMethod(m_nSid, FILLINGMETHOD.FM_HANDPRINT);
                Log(string.Format("kRecSetDefaultFillingMethod(FILLINGMETHOD.FM_HANDPRINT): {0}", nErr));

                if (eOCRContentType == Galtarix.VRS.UI.Common.IOCR.OCRContentType.Handwritten)
                {
                    nErr = RecAPI.kRecSetDefaultRecognitionModule(m_nSid, RECOGNITIONMODULE.RM_HNR);   // ICR - Handwritten
                    Log(string.Format("kRecSetDefaultRecognitionModule(RECOGNITIONMODULE.RM_HNR): {0}", nErr));
                }
                else
                {
                    nErr = RecAPI.kRecSetDefaultRecognitionModule(m_nSid, RECOGNITIONMODULE.RM_RER);   // ICR - Rhbm
                    Log(string.Format("kRecSetDefaultRecognitionModule(RECOGNITIONMODULE.RM_RER): {0}", nErr));
                }
            }
            else if (bMicrCmc7)
            {
                // MICR CMC-7
                nErr = RecAPI.kRecSetDefaultFillingMethod(m_nSid, FILLINGMETHOD.FM_CMC7);    // Find only MICR rectangles (using FM_CMC7)
                Log(string.Format("kRecSetDefaultFillingMethod(FILLINGMETHOD.FM_CMC7): {0}", nErr));

                nErr = RecAPI.kRecSetDefaultRecognitionModule(m_nSid, RECOGNITIONMODULE.RM_MAT);     // Recognize CMC-7 (using RM_MAT)
                Log(string.Format("kRecSetDefaultRecognitionModule(RECOGNITIONMODULE.RM_MAT): {0}", nErr));
            }
            else if (bMicrE138)
            {
                // MICR E-13B
                nErr = RecAPI.kRecSetDefaultFillingMethod(m_nSid, FILLINGMETHOD.FM_MICR);        // Find only MICR rectangles (use FM_MICR)
                Log(string.Format("kRecSetDefaultFillingMethod(FILLINGMETHOD.FM_MICR): {0}", nErr));

                nErr = RecAPI.kRecSetDefaultRecognitionModule(m_nSid, RECOGNITIONMODULE.RM_MAT);     // Recognize MICR (use RM_MAT)
                Log(string.Format("kRecSetDefaultRecognitionModule(RECOGNITIONMODULE.RM_MAT): {0}", nErr));
            }
            else if (bFastMode)
            {
                // The Asian path keeps PreferFastEngine at 0 and only lowers the trade-off, while
                // the other path raises PreferFastEngine and uses a balanced trade-off.
                if (bIsAsian)
                {
                    // Set Canny Cruise to speed up recognition
                    RmTradeOff = RMTRADEOFF.TO_FAST;
                }
                else
                {
                    // Use the Omni engine
                    bPreferFastEngine = true;
                    RmTradeOff = RMTRADEOFF.TO_BALANCED;

                }
            }
            else
            {
                // Reached when no mode flag is set; the trade-off stays TO_ACCURATE.
                bPreferAccurateEngine = true;
            }

            // Set OCR Engine
            // 0: Use FastDeviated or CannyCruse
            // 1: Use Omni engine
            nErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.OcrMgr.PreferFastEngine", (bPreferFastEngine ? 1 : 0));
            // Each flag is written as 1 or 0, so PreferFastEngine is 1 only for non-Asian fast
            // mode and PreferAccurateEngine is 1 only in the default branch.
            Log(string.Format("kRecSetIntSetting(sid, Kernel.OcrMgr.PreferFastEngine, {0}): {1}", (bPreferFastEngine ? 1 : 0), nErr));

            //Since V16, ACP has been deprecated.  This setting is no longer used
            nErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.OcrMgr.PreferAccurateEngine",
                                           (bPreferAccurateEngine ? 1 : 0));
            Log(string.Format("kRecSetIntSetting(sid, Kernel.OcrMgr.PreferAccurateEngine, {0}): {1}", (bPreferAccurateEngine ? 1 : 0), nErr));

            // The trade-off is applied last, after both engine preference flags.
            nErr = RecAPI.kRecSetRMTradeoff(m_nSid, RmTradeOff);
            Log(string.Format("kRecSetRMTradeoff(sid, {0}): {1}", RmTradeOff, nErr));
        }
        #endregion

        /// <summary>
        /// The caller info attributes fill in file path, member name and line at each call site, so
        /// callers pass only the message. Everything after the last backslash is kept and every
        /// ".cs" is removed, so a path ending in \src\PdfGeneratorBase.cs becomes PdfGeneratorBase.
        /// </summary>
        protected void Log(string strToLog, [CallerFilePath] string sourceFilePath = "", [CallerMemberName] string memberName = "", [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (m_EngineLogger != null)
            {
                var fileBaseName = sourceFilePath;
                if (!string.IsNullOrEmpty(fileBaseName))
                {
                    int index = fileBaseName.LastIndexOf("\\");
                    if (index > -1)
                    {
                        fileBaseName = fileBaseName.Substring(index + 1);
                    }
                }
                fileBaseName = fileBaseName.Replace(".cs", "");

                string logString = string.Format("[{0}, ({1,4:0000}), {2}]: {3}", fileBaseName, sourceLineNumber, memberName, strToLog);
                m_EngineLogger.AppendLog(logString);
            }
        }
    }
}
