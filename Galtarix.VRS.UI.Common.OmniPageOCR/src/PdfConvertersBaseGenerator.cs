/*
 * Drives a named OmniPage output converter to turn scanned image files into a PDF; derived classes
 * supply only the converter name. SetPdfSettings selects that converter as the session's output
 * format and sets its compression, JPEG quality, brightness and color quality options, most of
 * them keyed by the converter-name prefix. GeneratePDF uses the same session id from the base
 * class: it opens each image file, loads, recognizes and inserts its pages into one document,
 * converts that document to the output path and closes it. Failures to open a file, load a page or
 * convert become ApplicationException only after the document is closed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

using Galtarix.OmniPageCSDK.ArgTypes;
using Galtarix.OmniPageCSDK.CAPI;
using Galtarix.VRS.UI.Common.IOCR;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    abstract internal class PdfConvertersBaseGenerator : PdfGeneratorBase
    {
        /// <summary>
        /// Converter name given by the derived class; it is passed to RecSetOutputFormat and used
        /// as the prefix of each per-converter setting key, e.g.
        /// "Converters.Text.PDF.ColorQuality".
        /// </summary>
        readonly string m_strConverterName = string.Empty;

        public PdfConvertersBaseGenerator(string strConverterName, int nSid, EngineFileLogger engineLogger, CancellationToken oCancellationToken)
            : base(nSid, engineLogger, oCancellationToken)
        {
            m_strConverterName = strConverterName;
        }

        public override void SetOcrSettings(List<OCRLanguage> oLanguages, bool bCorrectSkew, string[] strPdfCorrectSkewModes, bool bImageOverText = true,
            bool bFastMode = false, OCRContentType eOCRContentType = OCRContentType.OCRContentType_Normal, bool bICR = false, bool bMicrCmc7 = false, bool bMicrE138 = false)
        {
            base.SetOcrSettings(oLanguages, bCorrectSkew, strPdfCorrectSkewModes, bImageOverText, bFastMode, eOCRContentType, bICR, bMicrCmc7, bMicrE138);
        }

        /// <summary>
        /// Applies the base PDF settings first, then the converter-specific ones; every SDK result
        /// is only logged, so a failing call neither stops the remaining settings nor raises an
        /// exception.
        /// </summary>
        public override void SetPdfSettings(IMF_PDFCOMPATIBILITY ePDFCompatibility, bool bColorFormatUseJ2K = false, int nJPGQuality = 70, bool bBWFormatUseJbig2 = false)
        {
            base.SetPdfSettings(ePDFCompatibility, bColorFormatUseJ2K, nJPGQuality, bBWFormatUseJbig2);
            RECERR nErr = RECERR.RCE_OK;
            nErr = RecAPIPlus.RecSetOutputFormat(m_nSid, m_strConverterName);
            Log(string.Format("RecSetOutputFormat({0}): {1}", m_strConverterName, nErr));

            COMPRESSION_TRADEOFF nCompressionTradeoff = COMPRESSION_TRADEOFF.COMPTRADEOFF_SIZE;
            // J2K on gives UseJPEG2000 = 1 with a quality tradeoff; off gives UseJPEG2000 = 0 and
            // keeps the size tradeoff set above.
            if (bColorFormatUseJ2K)
            {
                //There is not a string constant in SDK to choose Jbig2 or J2K, so use this
                nErr = RecAPI.kRecSetIntSetting(m_nSid, m_strConverterName + ".Compression.UseJPEG2000", 1);
                Log(string.Format("kRecSetIntSetting({0}.Compression.UseJPEG2000, 1): {1}", m_strConverterName, nErr));
                nCompressionTradeoff = COMPRESSION_TRADEOFF.COMPTRADEOFF_QUALITY;
            }
            else
            {
                //There is not a string constant in SDK to choose Jbig2 or J2K, so use this
                nErr = RecAPI.kRecSetIntSetting(m_nSid, m_strConverterName + ".Compression.UseJPEG2000", 0);
                Log(string.Format("kRecSetIntSetting({0}.Compression.UseJPEG2000, 0): {1}", m_strConverterName, nErr));
            }

            nErr = RecAPI.kRecSetCompressionTradeoff(m_nSid, nCompressionTradeoff);
            Log(string.Format("kRecSetCompressionTradeoff({0}): {1}", (int)nCompressionTradeoff, nErr));

            int nCompressionLevel = 5; // = MIN_QUALITY  = 5
            IntPtr pCmpCntrlClass = IntPtr.Zero;
            // Any JPG quality from 1 to 100 switches the level to 0 and is applied to the session;
            // e.g. the default 70 gives level 0, while 0 or 150 leave level 5 and the session's
            // JPG quality untouched.
            if (nJPGQuality > 0 && nJPGQuality <= 100)
            {
                nCompressionLevel = 0; // = MAX_QUALITY = 0

                int nOldQuality = 0;
                // The old quality is read only to be logged; it is not restored afterwards.
                nErr = RecAPI.kRecGetJPGQuality(m_nSid, out nOldQuality);
                Log(string.Format("kRecGetJPGQuality({0}): {1}", nOldQuality, nErr));

                nErr = RecAPI.kRecSetJPGQuality(m_nSid, nJPGQuality);
                Log(string.Format("kRecSetJPGQuality({0}): {1}", nJPGQuality, nErr));

                int nOldBrightness = 0;
                nErr = RecAPI.kRecGetImgBrightness(m_nSid, out nOldBrightness);
                Log(string.Format("kRecGetImgBrightness()pBrightness = {0}: {1}", nOldBrightness, nErr));

                // Brightness is raised by 20 only when the current value is in 1..50, e.g. 30
                // becomes 50 and 50 becomes 70, while 0 or 60 stay as they are; this runs only for
                // a quality in 1..100.
                if (0 < nOldBrightness && nOldBrightness <= 50)
                {
                    nOldBrightness = nOldBrightness + 20;
                    nErr = RecAPI.kRecSetImgBrightness(m_nSid, nOldBrightness);
                    Log(string.Format("kRecSetImgBrightness({0}): {1}", nOldBrightness, nErr));
                }
            }
            // Set in both cases, so an out-of-range quality still writes level 5 explicitly.
            nErr = RecAPI.kRecSetCompressionLevel(m_nSid, nCompressionLevel);
            Log(string.Format("kRecSetCompressionLevel({0})", nCompressionLevel, nErr));

            RETAINCOLOR retainColor = new RETAINCOLOR();
            // The retain-color value is read only for logging; nothing here changes it.
            nErr = RecAPI.kRecGetRetainColor(m_nSid, out retainColor);
            Log(string.Format("kRecGetRetainColor: {0}; {1}", (int)retainColor, nErr));

            // rawColorQuality = 0 - Low
            // rawColorQuality = 1 - Medium
            // rawColorQuality = 2 - High
            TColorQValues rawColorQuality = TColorQValues.QUALITY_MEDIUM;
            // The initial MEDIUM is always overwritten: below 60 gives LOW, 60..99 MEDIUM,
            // anything else HIGH, e.g. 70 is MEDIUM and 100 or 150 is HIGH. A value such as 0
            // falls to LOW even though it skipped the JPG branch above.
            if (nJPGQuality < 60)
                rawColorQuality = TColorQValues.QUALITY_LOW;
            else if (60 <= nJPGQuality && nJPGQuality < 100)
                rawColorQuality = TColorQValues.QUALITY_MEDIUM;
            else
                rawColorQuality = TColorQValues.QUALITY_HIGH;
            nErr = RecAPI.kRecSetIntSetting(m_nSid, m_strConverterName + ".ColorQuality", (int)rawColorQuality);
            Log(string.Format("kRecSetIntSetting({0}.ColorQuality, {1}): {2}", m_strConverterName, (int)rawColorQuality, nErr));

            // Exactly one of JBIG2 and Flate is enabled for black-and-white images: JBIG2 when
            // requested, otherwise Flate.
            if (bBWFormatUseJbig2)
            {
                nErr = RecAPI.kRecSetIntSetting(m_nSid, m_strConverterName + ".Compression.UseJBIG2", 1);
                Log(string.Format("kRecSetIntSetting(" + m_strConverterName + ".Compression.UseJBIG2, 1): {0}", nErr));
                nErr = RecAPI.kRecSetIntSetting(m_nSid, m_strConverterName + ".Compression.UseFlate", 0);
                Log(string.Format("kRecSetIntSetting(" + m_strConverterName + ".Compression.UseFlate, 0): {0}", nErr));
            }
            else
            {
                nErr = RecAPI.kRecSetIntSetting(m_nSid, m_strConverterName + ".Compression.UseJBIG2", 0);
                Log(string.Format("kRecSetIntSetting(" + m_strConverterName + ".Compression.UseJBIG2, 0): {0}", nErr));
                nErr = RecAPI.kRecSetIntSetting(m_nSid, m_strConverterName + ".Compression.UseFlate", 1);
                Log(string.Format("kRecSetIntSetting(" + m_strConverterName + ".Compression.UseFlate, 1): {0}", nErr));
            }

        }

        /// <summary>
        /// Builds one document from the pages of the image files in array order, recognizes each
        /// page, converts the document to strPdfOutput with the converter chosen in SetPdfSettings
        /// and closes it; failures are recorded so the document is still converted and closed
        /// before any exception is thrown.
        /// </summary>
        public override void GeneratePDF(ImageFileInfo[] oArrImages, string strPdfOutput)
        {
            RECERR nErr = RECERR.RCE_OK;
            RECERR nErrCode = RECERR.RCE_OK;
            IntPtr pDOC = IntPtr.Zero;
            int nProccessedPagesCount = 0;
            string strFailedImage = string.Empty;
            List<string> oErrors = new List<string>();
            // Create output document
            nErr = RecAPIPlus.RecCreateDoc(m_nSid, string.Empty, out pDOC);
            Log(string.Format("RecCreateDoc(): {0}", nErr));
            // If the document cannot be created, nothing is processed and the else branch throws
            // with the output path.
            if (nErr == RECERR.RCE_OK)
            {
                // Initial progress report: 0 processed out of the number of image files.
                NotifyProgressChanged(nProccessedPagesCount, oArrImages.Length);
                // Process all images
                foreach (var imageFileInfo in oArrImages)
                {
                    // Proceeds only when the name is non-empty and the file exists; other entries
                    // are skipped without being recorded as errors and without a progress report.
                    if (!(string.IsNullOrEmpty(imageFileInfo.FileName) || !File.Exists(imageFileInfo.FileName)))
                    {
                        IntPtr pIMG = IntPtr.Zero;
                        // Open image file
                        nErr = RecAPI.kRecOpenImgFile(imageFileInfo.FileName, out pIMG);
                        Log(string.Format("kRecOpenImgFile({0}): {1}", imageFileInfo.FileName, nErr));
                        if (nErr == RECERR.RCE_OK)
                        {
                            // The caller's PageCount decides how many pages are loaded;
                            // IMGF_NEXTPAGE makes each kRecLoadImg call take the following page,
                            // so a count of 0 opens and closes the file without inserting
                            // anything.
                            int iPagesCount = imageFileInfo.PageCount;
                            // Process all pages of image file
                            for (int i = 0; i < iPagesCount; i++)
                            {
                                IntPtr pPAGE = IntPtr.Zero;
                                // Load page
                                nErr = RecAPI.kRecLoadImg(m_nSid, pIMG, out pPAGE, RecAPIConstants.IMGF_NEXTPAGE);
                                Log(string.Format("kRecLoadImg(Page {0}): {1}", i, nErr));

                                if (nErr == RECERR.RCE_OK)
                                {
                                    // Recognize page
                                    nErr = RecAPI.kRecRecognize(m_nSid, pPAGE);
                                    Log(string.Format("kRecRecognize(Page: {0}): {1}", i, nErr));

                                    // Insert page into document
                                    nErrCode = RecAPIPlus.RecInsertPage(m_nSid, pDOC, pPAGE, -1);
                                    Log(string.Format("RecInsertPage(Page: {0}): {1}", i, nErrCode));
                                    nProccessedPagesCount++;
                                }
                                else
                                {
                                    // A page that fails to load marks the file as failed and
                                    // leaves the page loop; pages already inserted from it stay in
                                    // the document.
                                    strFailedImage = imageFileInfo.FileName;
                                    oErrors.Add(imageFileInfo.FileName);
                                    break;
                                }
                            }
                            // Close image file
                            nErr = RecAPI.kRecCloseImgFile(pIMG);
                            Log(string.Format("kRecCloseImgFile({0}): {1}", imageFileInfo.FileName, nErr));
                            pIMG = IntPtr.Zero;

                            // Any recorded failure stops processing of all later files.
                            if (oErrors.Count > 0)
                            {
                                break;
                            }
                            else
                            {
                                // Cancellation is checked only between files; breaking here is not
                                // an error, so the pages processed so far are still converted and
                                // no exception is thrown.
                                if (m_oCancellationToken.IsCancellationRequested) break;

                                // Compares pages processed with the number of files, e.g. 3 pages
                                // from 2 files means no intermediate report is sent.
                                if (nProccessedPagesCount < oArrImages.Length)
                                    NotifyProgressChanged(nProccessedPagesCount, oArrImages.Length);
                            }


                        }
                        else
                        {
                            // A file that cannot be opened stops the whole loop and is reported as
                            // the failed image.
                            strFailedImage = imageFileInfo.FileName;
                            oErrors.Add(imageFileInfo.FileName);
                            break;
                        }
                    }
                }
                // Convert document to PDF
                nErr = RecAPIPlus.RecConvert2Doc(m_nSid, pDOC, strPdfOutput);
                Log(string.Format("RecConvert2Doc(strPdfOutput: {0}): {1}", strPdfOutput, nErr));
                // Kept because nErr is reused by RecCloseDoc; closing first means the document is
                // closed before either exception below.
                RECERR nConvertErr = nErr;

                nErr = RecAPIPlus.RecCloseDoc(m_nSid, pDOC);
                Log(string.Format("RecCloseDoc() : {0}", nErr));
                pDOC = IntPtr.Zero;

                // Image failures take precedence over a conversion failure; the message names the
                // file that failed.
                if (oErrors.Count > 0)
                {
                    var strErrorMessage = string.Format("An error has occured: {0}", strFailedImage);
                    Log(strErrorMessage);
                    throw new ApplicationException(strErrorMessage);
                }

                if (nConvertErr != RECERR.RCE_OK)
                {
                    var strErrorMessage = string.Format("An error has occured: {0}", strPdfOutput);
                    Log(strErrorMessage);
                    throw new ApplicationException(strErrorMessage);
                }

                // Notify current progress
                NotifyProgressChanged(nProccessedPagesCount, oArrImages.Length);
            }
            else
            {
                // Reached only when RecCreateDoc did not return RCE_OK.
                var strErrorMessage = string.Format("An error has occured: {0}", strPdfOutput);
                Log(strErrorMessage);
                throw new ApplicationException(strErrorMessage);
            }
        }
    }
}
