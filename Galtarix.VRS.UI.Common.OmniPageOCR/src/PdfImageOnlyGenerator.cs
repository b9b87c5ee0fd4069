/*
 * Sets up an OmniPage engine session so that pages are written into a PDF as images with no text
 * recognition, then copies the pages of TIFF input files into a single PDF. SetOcrSettings and
 * SetPdfSettings each call the base version first and then set engine options on the session held
 * in m_nSid. GeneratePDF opens the output PDF and walks the input files in order. For each page it
 * loads the page, saves it to the output and frees it, reporting progress as it goes. It stops at
 * the first failure or at a cancellation, closes the output, and then throws ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.OmniPageCSDK.ArgTypes;
using Galtarix.OmniPageCSDK.CAPI;
using Galtarix.VRS.UI.Common.IOCR;
using System.Threading;
namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    internal class PdfImageOnlyGenerator : PdfGeneratorBase
    {
        /// <summary>
        /// Adds no state of its own and passes every argument to the base, which supplies m_nSid,
        /// logging and m_oCancellationToken.
        /// </summary>
        public PdfImageOnlyGenerator(int nSid, EngineFileLogger engineLogger, CancellationToken oCancellationToken) : base(nSid, engineLogger, oCancellationToken)
        {
        }

        /// <summary>
        /// Runs the base setup first, so for any engine option the base also sets, the values
        /// written here are the ones that stay in effect.
        /// </summary>
        public override void SetOcrSettings(List<OCRLanguage> oLanguages, bool bCorrectSkew, String[] strPdfCorrectSkewModes, bool bImageOverText = true, bool bFastMode = false, OCRContentType eOCRContentType = default(OCRContentType), bool bICR = false, bool bMicrCmc7 = false, bool bMicrE138 = false)
        {
            base.SetOcrSettings(oLanguages, bCorrectSkew, strPdfCorrectSkewModes, bImageOverText, bFastMode, eOCRContentType, bICR, bMicrCmc7, bMicrE138);

            // Each engine call overwrites eRecErr, and a failure is only logged. No step here
            // stops the rest of the setup.
            RECERR eRecErr = RECERR.SUCCESS;

            // to speed up OCR decompress image with less accuracy
            eRecErr = RecAPI.kRecSetDecompMethod(m_nSid, IMG_DECOMP.DCM_FAST);
            Log("kRecSetDecompMethod(IMG_DECOMP.DCM_FAST): " + eRecErr.ToString() + ".");

            // disable auto zone
            eRecErr = RecAPI.kRecSetDefaultFillingMethod(m_nSid, FILLINGMETHOD.FM_NO_OCR);
            Log("kRecSetDefaultFillingMethod(FILLINGMETHOD.FM_NO_OCR): " + eRecErr.ToString() + ".");

            // A buffer of 127 entries receives the engine's current language table, but the status
            // of that read is not logged.
            LANG_ENA[] ocrLanguages = new LANG_ENA[127];
            eRecErr = RecAPI.kRecGetLanguages(m_nSid, ocrLanguages);

            // The same page description is also set in SetPdfSettings, so it holds no matter which
            // of the two methods runs last.
            eRecErr = RecAPI.kRecSetPageDescription(m_nSid, PAGEDESCRIPTION.LZ_GRAPHICS_ONE);
            Log("kRecSetPageDescription(PAGEDESCRIPTION.LZ_GRAPHICS_ONE): " + eRecErr.ToString() + ".");

            // disable ocr
            for (var i = 0; i < ocrLanguages.Length; ++i)
            {
                ocrLanguages[i] = 0;
            }

            // Writes back the table after every entry has been cleared to 0, which leaves no
            // recognition language enabled.
            eRecErr = RecAPI.kRecSetLanguages(m_nSid, ocrLanguages);
            Log("kRecSetLanguages(): " + eRecErr.ToString() + ".");

            // setting to specify if the text lines will be combined to words or not
            // Can be 0 (default), or 1. 0 means the text lines will be combined to word
            // 1 is used for image-only PDF to indicate the words will not be combined
            eRecErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.OcrMgr.DisableFullPostProc", 1);
            Log("kRecSetIntSetting(Kernel.OcrMgr.DisableFullPostProc, 1): " + eRecErr.ToString() + "");
        }

        /// <summary>
        /// Repeats the page description, filling-method and decompression settings from
        /// SetOcrSettings, so calling only this method still gives image-only output.
        /// </summary>
        public override void SetPdfSettings(IMF_PDFCOMPATIBILITY ePDFCompatibility, bool bColorFormatUseJ2K = false, int nJPGQuality = 70, bool bBWFormatUseJbig2 = false)
        {
            base.SetPdfSettings(ePDFCompatibility, bColorFormatUseJ2K, nJPGQuality, bBWFormatUseJbig2);

            RECERR eRecErr = RECERR.SUCCESS;

            eRecErr = RecAPI.kRecSetPageDescription(m_nSid, PAGEDESCRIPTION.LZ_GRAPHICS_ONE);
            Log("kRecSetPageDescription(PAGEDESCRIPTION.LZ_GRAPHICS_ONE): " + eRecErr.ToString());

            // disable ocr
            eRecErr = RecAPI.kRecSetDefaultFillingMethod(m_nSid, FILLINGMETHOD.FM_NO_OCR);
            Log("kRecSetDefaultFillingMethod(FILLINGMETHOD.FM_NO_OCR): " + eRecErr.ToString());

            // to speed up OCR decompress image with less accuracy
            eRecErr = RecAPI.kRecSetDecompMethod(m_nSid, IMG_DECOMP.DCM_FAST);
            Log("kRecSetDecompMethod(IMG_DECOMP.DCM_FAST): " + eRecErr.ToString());

            // default
            COMPRESSION_TRADEOFF eCompressionTradeoff = COMPRESSION_TRADEOFF.IMAGE;

            // With J2K set, ColorFormat becomes 1 and the tradeoff becomes QUALITY. Without it,
            // ColorFormat is 0 and the tradeoff stays IMAGE.
            if (bColorFormatUseJ2K == true)
            {
                eRecErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.Imf.PDF.ColorFormat", 1);
                Log("kRecSetIntSetting(Kernel.Imf.PDF.ColorFormat, 1): " + eRecErr.ToString());
                eCompressionTradeoff = COMPRESSION_TRADEOFF.QUALITY;
            }
            else
            {
                eRecErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.Imf.PDF.ColorFormat", 0);
                Log("kRecSetIntSetting(Kernel.Imf.PDF.ColorFormat, 0): " + eRecErr.ToString());
            }

            // default is COMPRESSION_TRADEOFF.IMAGE
            eRecErr = RecAPI.kRecSetCompressionTradeoff(m_nSid, eCompressionTradeoff);
            Log("kRecSetCompressionTradeoff(" + (int)eCompressionTradeoff + "): " + eRecErr.ToString());

            // The JBIG2 flag only chooses between BWFormat 3 (true) and 2 (false).
            if (bBWFormatUseJbig2 == true)
            {
                eRecErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.Imf.PDF.BWFormat", 3);
                Log("kRecSetIntSetting(Kernel.Imf.PDF.BWFormat, 3): " + eRecErr.ToString());
            }
            else
            {
                eRecErr = RecAPI.kRecSetIntSetting(m_nSid, "Kernel.Imf.PDF.BWFormat", 2);
                Log("kRecSetIntSetting(Kernel.Imf.PDF.BWFormat, 2): " + eRecErr.ToString());
            }

            // The compression level is fixed at 5 whatever the arguments are.
            int tradeOffLevel = 5;
            eRecErr = RecAPI.kRecSetCompressionLevel(m_nSid, tradeOffLevel);
            Log("kRecSetCompressionLevel(" + tradeOffLevel + "): " + eRecErr.ToString());

            // Reads the retain-color setting only so it appears in the log; nothing is changed
            // here.
            RETAINCOLOR retainCl;
            eRecErr = RecAPI.kRecGetRetainColor(m_nSid, out retainCl);
            Log("kRecGetRetainColor - retainCl " + (int)retainCl + ": " + eRecErr.ToString());
        }

        /// <summary>
        /// If the output cannot be opened, the else branch throws before any input file is touched.
        /// </summary>
        public override void GeneratePDF(ImageFileInfo[] oArrImages, String strPdfOutput)
        {
            IntPtr pDestPDFImage     = IntPtr.Zero;

            RECERR eRecErr       = RECERR.SUCCESS;
            RECERR eRecErr2      = RECERR.SUCCESS;

            eRecErr = RecAPI.kRecOpenImgFile(strPdfOutput, out pDestPDFImage, FILEOPENMODE.WRITING, IMF_FORMAT.PDF);
            Log("kRecOpenImgFile(" + strPdfOutput + "): " + eRecErr.ToString());

            string sourceImageFile = "";

            if (eRecErr == RECERR.SUCCESS)
            {
                int nIndex = 0;
                // Each Add below is followed straight away by a break out of the file loop, so
                // this list holds at most one name.
                List<String> oErroFiles = new List<string>();
                // The progress total is the number of entries in oArrImages.
                NotifyProgressChanged(nIndex, oArrImages.Length);
                foreach (ImageFileInfo oImgFile in oArrImages)
                { 
                    // Entries with an empty name or a file that does not exist are skipped
                    // silently. They add no error and no progress step.
                    if (!String.IsNullOrEmpty(oImgFile.FileName) && File.Exists(oImgFile.FileName) == true)
                    {
                        IntPtr pSrcImage = IntPtr.Zero;
                        // Every input is opened as TIFF, whatever its file name says.
                        eRecErr = RecAPI.kRecOpenImgFile(oImgFile.FileName, out pSrcImage, FILEOPENMODE.READING, IMF_FORMAT.TIFF);
                        Log("kRecOpenImgFile(" + oImgFile.FileName + "): " + eRecErr.ToString());

                        if (eRecErr == RECERR.SUCCESS)
                        {
                            // The page count comes from ImageFileInfo rather than from the file.
                            // Each load with IMGF_NEXTPAGE moves on to the following page, so the
                            // pages are read in order.
                            int nPageCount = oImgFile.PageCount;

                            for (int i = 0; i < nPageCount; ++i)
                            {
                                IntPtr pImage = IntPtr.Zero;
                                eRecErr = RecAPI.kRecLoadImg(m_nSid, pSrcImage, out pImage, RecAPIConstants.IMGF_NEXTPAGE);
                                Log("kRecLoadImg(Page: " + i + "): " + eRecErr.ToString());

                                if (eRecErr == RECERR.SUCCESS)
                                {
                                    // The save appends the page to the open PDF. The page is freed
                                    // right after, whether or not the save succeeded, and only
                                    // then is the save status checked.
                                    eRecErr = RecAPI.kRecSaveImg(m_nSid, pDestPDFImage, IMF_FORMAT.PDF, pImage, IMAGEINDEX.IALL, true);
                                    Log("kRecSaveImg(Page " + i + "): " + eRecErr.ToString());
                                    eRecErr2 = RecAPI.kRecFreeImg(pImage);
                                    Log("kRecFreeImg(Page: " + i + ")");
                                    if (eRecErr != RECERR.SUCCESS)
                                    {
                                        oErroFiles.Add(oImgFile.FileName);
                                        sourceImageFile = oImgFile.FileName;
                                        break;
                                    }
                                }
                                else
                                {
                                    oErroFiles.Add(oImgFile.FileName);
                                    sourceImageFile = oImgFile.FileName;
                                    break;
                                }
                                // nIndex counts the pages saved across all files. Intermediate
                                // updates are sent only while it is below oArrImages.Length; one
                                // more update follows the whole loop.
                                nIndex++;
                                if (nIndex < oArrImages.Length)
                                {
                                    NotifyProgressChanged(nIndex, oArrImages.Length);
                                }
                            }

                            // close input image
                            eRecErr2 = RecAPI.kRecCloseImgFile(pSrcImage);
                            Log("kRecCloseImgFile(" + oImgFile.FileName + "): " + eRecErr2.ToString());
                            pSrcImage = IntPtr.Zero;

                            if (oErroFiles.Count > 0)
                            {
                                break;
                            }
                        }
                        else
                        {
                            oErroFiles.Add(oImgFile.FileName);
                            sourceImageFile = oImgFile.FileName;
                            break;
                        }

                        // Cancellation is checked only after an existing file has been fully
                        // processed, so a file already started always runs to its end or to its
                        // first error.
                        if (m_oCancellationToken.IsCancellationRequested == true)
                        {
                            break;
                        }
                    }
                }

                // close output image
                eRecErr2 = RecAPI.kRecCloseImgFile(pDestPDFImage);
                Log("kRecCloseImgFile(" + strPdfOutput + "): " + eRecErr2.ToString());
                pDestPDFImage = IntPtr.Zero;

                // The message carries the last eRecErr. When the stop came only from cancellation,
                // that is the status of the last call made, which can be SUCCESS.
                if (oErroFiles.Count > 0 || m_oCancellationToken.IsCancellationRequested == true)
                {
                    String strErrInfo = "<<ERROR>>PDFImageOnly: An error has occured: " + strPdfOutput + ", " + eRecErr + ".";
                    Log(strErrInfo);
                    throw new ApplicationException(strErrInfo);
                }

                // This final report can carry a count larger than the total, because nIndex counts
                // pages while the total counts files.
                NotifyProgressChanged(nIndex, oArrImages.Length);
            }
            else
            {
                // Reached when the output PDF could not be opened for writing; the error from that
                // open call is put into the message.
                sourceImageFile = strPdfOutput;
                String strErrInfo = "<<ERROR>>PDFImageOnly: An error has occured: " + strPdfOutput + ", " + eRecErr + ".";
                Log(strErrInfo);
                throw new ApplicationException(strErrInfo);
            }
        }
    }
}
