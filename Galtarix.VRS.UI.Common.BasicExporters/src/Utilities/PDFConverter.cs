/*
 * Converts page image files into one PDF or PDF/A file. The shared OCR engine renders the pages,
 * an optional remote super-compression pass shrinks the result, and the finished file is copied to
 * the requested output path. The public Convert overloads only collect short path names from a
 * document or page and call the private Convert. That method prepares engine settings, a randomly
 * named temp folder and the output folder, then calls ConvertUseOCR. Engine progress is forwarded
 * through ProgressChanged, and Cancel sets a flag checked between steps; a cancellation surfaces
 * as ConvertCancelledException and sets IsCancelled.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.IO;

using EvvoNor.IPDFCompressionRemoteObject;
using Galtarix.VRS.UI.Common.Tools.Exceptions;
using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.PDFSettings;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.OCR;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;
using Galtarix.Eclipse.Base;
using PDFSettingsUtilities = Galtarix.VRS.UI.Common.PDFSettings.Utilities;
using ToolsUtilities = Galtarix.VRS.UI.Common.Tools.Utilities;
using RemoteObjectUtilities = EvvoNor.IPDFCompressionRemoteObject.Utilities;

namespace Galtarix.VRS.UI.Common.BasicExporters.Utilities
{
    /// <summary>
    /// Per-run state, such as the stop flag and the OCR-in-progress flag, lives in fields that each
    /// Convert call resets and that Cancel reads.
    /// </summary>
    class PDFConverter : IDisposable, IProgressSupport, ICancelable
    {
        public PDFConverter()
        {
        }
        
        #region IDisposable Members

        /// <summary>
        /// Holds no resources to release; the finalizer calls it as well, so anything added here
        /// also runs during finalization.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion

        #region Destructor

        ~PDFConverter()
        {
            Dispose();
        }
        #endregion

        /// <summary>
        /// ocr the given image files into one output file
        /// </summary>
        /// <param name="inputFileNames"></param>
        /// <param name="outputFileName"></param>
        /// <param name="isOrcOn"></param>
        private void ConvertUseOCR(String[] inputFileNames, String outputFileName, bool isOrcOn)
        {
            // The engine comes from a shared loader; with no engine available, the method returns
            // without writing outputFileName and without an error.
            IOCREngine ocrEngine = OCREngineLoader.GetInstance().GetOCREngine();
            if (ocrEngine == null) //no ocr engine here
                return;
            // Set before any engine work so that Cancel knows to forward the request to the
            // engine; the finally block clears it.
            _isDoingOCR = true;
            
            try
            {
                //register event handler for OCR progress
                ocrEngine.ProgressChanged += Engine_ProgressChanged;
                // Creates the folder of outputFileName before the engine writes there.
                PDFSettingsUtilities.CreateOutputDir(outputFileName);
                _nFilesToOCR = inputFileNames.Length;

                // The engine instance is shared, so its image list is cleared first; otherwise
                // files from an earlier run would be processed again.
                ocrEngine.ImageFiles.Clear();
                ocrEngine.ImageFiles.AddRange(new ArrayList(inputFileNames));

                if (ocrEngine.Settings == null)
                {
                    ocrEngine.Settings = new DocumentProperties();
                   
                }
                // KeepAsImagePages is replaced with a fresh list on every call, so page choices
                // from a previous run do not carry over.
                ocrEngine.Settings.KeepAsImagePages = new List<int>();
                // With OCR off, every page index from 0 to Count - 1 is listed, for example 0, 1
                // and 2 for three images.
                if (!isOrcOn)
                {
                    List<int> keepImgPages = new List<int>();
                    for (int count = 0; count < ocrEngine.ImageFiles.Count; count++)
                    {
                        keepImgPages.Add(count);
                    }
                    ocrEngine.Settings.KeepAsImagePages.AddRange(keepImgPages);
                }

                ocrEngine.ProcessAndExportPages(outputFileName, true);
            }
            finally
            {
                //unregister event handler for OCR progress
                ocrEngine.ProgressChanged -= Engine_ProgressChanged;
                _isDoingOCR = false;
            }
        }

        /// <summary>
        /// Relays the engine's percentage and finished-file count to this converter's own
        /// ProgressChanged subscribers.
        /// </summary>
        private void Engine_ProgressChanged(object sender, Galtarix.VRS.UI.Common.IOCR.OCREventArgs.ProgressChangedEventArgs e)
        {
            OnProgressChanged(e.Percentage, e.FilesDone);
        }

        private bool m_stopConvert;
        /// <summary>
        /// Write-only; setting it to true makes the running conversion stop at its next check, like
        /// Cancel but without cancelling the engine.
        /// </summary>
        public bool StopConvert
        {
            set { m_stopConvert = value; }
        }

        /// <param name="doc">
        /// document need convert
        /// </param>
        /// <param name="outputFileName">
        /// result file
        /// </param>
        /// <param name="Settings">
        /// convert settings
        /// </param>
        /// <param name="bPDF">
        /// true if convert to pdf
        /// false if convert to pdfa
        /// </param>
        public void Convert(IDocument doc, String outputFileName, PDFExportSettings Settings, bool bPDF)
        {
            // Page numbers are 1-based: page i's output file goes to slot i - 1 after
            // ToShortPathName, so the input order is the page order.
            String[] fileNames = new String[doc.PageCount];
            for (Int32 i = 1; i <= doc.PageCount; i++)
            {
                fileNames[i - 1] = ToolsUtilities.ToShortPathName(doc.GetPage(i).OutputFileName);
            }
            Convert(fileNames, outputFileName, Settings, bPDF);
        }

        /// <summary>
        /// Same flow as the document overload, for a single page.
        /// </summary>
        public void Convert(IPage page, String outputFileName, PDFExportSettings Settings, bool bPDF)
        {
            String[] fileNames = new String[1];
            fileNames[0] = ToolsUtilities.ToShortPathName(page.OutputFileName);
            Convert(fileNames, outputFileName, Settings, bPDF);
        }

        /// <param name="inputFileNames">
        /// images need convert
        /// </param>
        /// <param name="outputFileName">
        /// result pdf file
        /// </param>
        /// <param name="settings">
        /// convert settings
        /// </param>
        /// <param name="bPDF">
        /// true if convert to pdf
        /// false if convert to pdfa
        /// </param>
        private void Convert(String[] inputFileNames, String outputFileName, PDFExportSettings settings, bool bPDF)
        {
            // DONE holds the page count reported by super-compression; it stays 0 when compression
            // is off.
            Int32 DONE = 0;
            String actionInfo = string.Empty;
            bool supportOcr = settings.SupportOCR;
            // Both flags are reset at the start, so each run begins uncancelled.
            m_stopConvert = false;
            IsCancelled = false;
            // As in ConvertUseOCR, a missing engine ends the run silently, with no output and no
            // exception.
            IOCREngine ocrEngine = OCREngineLoader.GetInstance().GetOCREngine();
            if (ocrEngine == null) //no ocr engine here
                return;
            
            if (ocrEngine.Settings == null)
            {
                ocrEngine.Settings = new DocumentProperties();
            }
            // The PDF settings are applied to the engine once, before any page is processed.
            PDFSettingsUtilities.SetPDFSettings(settings, bPDF, ocrEngine);

            IPDFRemoteObject pdfRO = RemoteObjectUtilities.GetPDFRemoteObject();
            // A fresh randomly named folder under the system temp path holds the intermediate
            // files; the finally block removes it.
            String tempFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {

                if (!Directory.Exists(tempFolder))
                    Directory.CreateDirectory(tempFolder);
                tempFolder = ToolsUtilities.ToShortPathName(tempFolder);

                //if output path is not existing we create them
                String outputDir = PDFSettingsUtilities.CreateOutputDir(outputFileName);

                String fileName = Path.GetFileName(outputFileName);
                // The output path is rebuilt from the short form of its folder plus the unchanged
                // file name.
                outputFileName = ToolsUtilities.ToShortPathName(outputDir) + "\\" + fileName;

                int startIndex = 0;
                _currentFile = 0;
                _totalFiles = inputFileNames.Length;
                PDFSettingsUtilities.SetOCRSettings(settings, ocrEngine);
                // numPages below is the full input length, so starting from startIndex 0 the body
                // runs once for a non-empty array; an empty array skips the loop and leaves no
                // output file.
                while (startIndex < inputFileNames.Length)
                {
                    if (m_stopConvert)
                    {
                        throw new ConvertCancelledException(outputFileName);
                    }

                    // The temp name is the current tick count with the output's extension, so 123
                    // and .pdf give 123.pdf in the temp folder.
                    string pdfFileName = DateTime.Now.Ticks.ToString() + Path.GetExtension(outputFileName);
                    pdfFileName = Path.Combine(tempFolder, pdfFileName);

                    //OCR
                    int numPages = inputFileNames.Length;
                    String[] imageFiles = new String[numPages];
                    Array.ConstrainedCopy(inputFileNames, startIndex, imageFiles, 0, numPages);
                    try
                    {
                        try
                        {
                            var ocrInfo = inputFileNames[0];
                            if (numPages > 1)
                            {
                                // This is a log label only: three images give "Image 0 - 2", and a
                                // single image uses its file name.
                                ocrInfo = string.Format("Image {0} - {1}", startIndex, (startIndex + numPages) - 1);
                            }
                            actionInfo = GetActionInfo("OCR", ocrInfo, pdfFileName);
                            // OCR writes to the temp file, not to the final path.
                            ConvertUseOCR(imageFiles, pdfFileName, supportOcr);
                        }
                        catch (Exception e)
                        {
                            // Any OCR error is rethrown as ConvertFailedException with code -9999
                            // and the original message; the original exception is not attached as
                            // an inner exception.
                            throw new ConvertFailedException(outputFileName, -9999, e.Message);
                        }
                    }
                    finally
                    {
                        imageFiles = null;
                    }

                    //PDF compression
                    if (settings.SupportSuperCompression)
                    {
                        // The stop flag is checked again before the remote compression call.
                        if (m_stopConvert)
                        {
                            throw new ConvertCancelledException(outputFileName);
                        }
                        // The compressed copy sits next to the OCR result with an _sc suffix, so
                        // 123.pdf becomes 123_sc.pdf.
                        String compressFileName = Path.GetFileNameWithoutExtension(pdfFileName) + "_sc" + Path.GetExtension(pdfFileName);
                        compressFileName = Path.Combine(tempFolder, compressFileName);
                        actionInfo = GetActionInfo("Super-compress", pdfFileName, compressFileName);
                        PDFRemoteObjectResponse remResponse = pdfRO.CompressPDF(pdfFileName, compressFileName, PDFSettingsUtilities.Convert(pdfRO, settings));

                        // ProcessedPages decides the outcome: a negative value fails the run with
                        // the remote error message, a positive value replaces the OCR file with
                        // the compressed one, and 0 discards the compressed file and keeps the OCR
                        // file.
                        DONE = remResponse.ProcessedPages;
                        if (DONE < 0)
                        {
                            throw new ConvertFailedException(outputFileName, DONE, remResponse.ErrorMessage);
                        }

                        if (DONE > 0)
                        {
                            try
                            {
                                // Failures to delete a temp file are ignored; the folder cleanup
                                // in the finally block removes what is left.
                                File.Delete(pdfFileName);
                            }
                            catch
                            {
                            }

                            pdfFileName = compressFileName;
                        }
                        else
                        {
                            try
                            {
                                File.Delete(compressFileName);
                            }
                            catch
                            {
                            }
                        }
                    }
                    // This is the last stop check before the result overwrites any existing file
                    // at the output path.
                    if (m_stopConvert)
                    {
                        throw new ConvertCancelledException(outputFileName);
                    }
                    //move temp result to user's folder
                    File.Copy(pdfFileName, outputFileName, true);
                    if (DONE < 0)
                    {
                        throw new ConvertFailedException(outputFileName, DONE, StatusToErrorText(DONE));
                    }

                    startIndex += numPages;

                    // _currentFile advances to the number of inputs processed so far.
                    _currentFile = startIndex;
                    //delete temp pdf files
                    try
                    {
                        File.Delete(pdfFileName);
                    }
                    catch
                    {
                    }
                }

                return;
            }
            catch (Exception e)
            {
                // Real failures are logged with the last action and the current memory use; a
                // cancellation is not logged but sets IsCancelled. In both cases the original
                // exception is rethrown with its stack intact.
                if (!(e is ConvertCancelledException))
                {
                    LogManager.GetInstance().Log(this, e, LogLevel2.Error);
                    LogExtraInfo(actionInfo);
                }
                else
                {
                    IsCancelled = true;
                }
                throw;
            }
            finally
            {
                // retry several time before deleting folder, there are some cases that we cannot delete the folder immediately.
                var retryValue = 0;
                // Makes up to three delete attempts, each failure logged and followed by a 500 ms
                // pause; if the third attempt fails, retryValue reaches 3 and the folder is left
                // behind.
                while (Directory.Exists(tempFolder) && retryValue <= 2)
                {
                    try
                    {
                        ToolsUtilities.DeleteDirectory(tempFolder);
                    }
                    catch (Exception ex)
                    {
                        var msgInfo = string.Format("Convert: Cannot delete folder {0}. Retry value: {1}. Exception: {2}", tempFolder, retryValue, ex.Message);
                        LogManager.GetInstance().Log(this, msgInfo, LogLevel2.Warn);
                        System.Threading.Thread.Sleep(500);
                        retryValue++;
                    }
                }
            }
        }

        private void LogExtraInfo(string actionInfo)
        {
            // PrivateMemorySize64 is formatted with n, giving group separators and two decimals,
            // such as 1,048,576.00.
            var info = string.Format("{0} Memory Usage: {1:n} bytes.", actionInfo, Process.GetCurrentProcess().PrivateMemorySize64);
            LogManager.GetInstance().Log(this, info, LogLevel2.Warn);
        }

        private string GetActionInfo(string action, string input, string output)
        {
            return string.Format("Action: {0}. Input: {1}. Output: {2}.", action, input, output);
        }

        #region IProgressSupport Members

        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// Raises ProgressChanged only when it has a subscriber.
        /// </summary>
        private void OnProgressChanged(Double percent, Int32 filesDone)
        {
            if (this.ProgressChanged != null)
                this.ProgressChanged(this, new ProgressChangedEventArgs(percent, filesDone));
        }

        #endregion

        #region ICancelable Members
        private bool _isDoingOCR;//true when doing ocr

        private int _nFilesToOCR;//how many files will be ocred
        /// <summary>
        /// Convert sets these to the input count and the processed count.
        /// </summary>
        private int _totalFiles;
        private int _currentFile;

        /// <summary>
        /// Sets the stop flag checked between conversion steps. The engine itself is cancelled only
        /// while ConvertUseOCR is running, and only if the loader returns an engine.
        /// </summary>
        public void Cancel()
        {
            m_stopConvert = true;
            if (_isDoingOCR)
            {
                IOCREngine engine = OCREngineLoader.GetInstance().GetOCREngine();
                if (engine != null)
                {
                    engine.Cancel();
                }
            }
        }

        private bool _isCancelled;
        /// <summary>
        /// True only after a ConvertCancelledException has passed through Convert; reset to false
        /// at the start of each run.
        /// </summary>
        public bool IsCancelled
        {
            get { return _isCancelled; }
            private set
            {
                _isCancelled = value;
            }
        }
        #endregion

        /// <summary>
        /// Maps a status code to its resource text; 0 and any code not listed both return the
        /// success text.
        /// </summary>
        private String StatusToErrorText(int errorCode)
        {
            switch (errorCode)
            {
                case CIPARCERROR.CIPARC_IP_SUCCESS:
                    return Resources.CIPARC_IP_SUCCESS;
                case CIPARCERROR.CIPARC_IP_MEMORY_ALLOC_ERROR:
                    return Resources.CIPARC_IP_MEMORY_ALLOC_ERROR;
                case CIPARCERROR.CIPARC_IP_FILE_OPEN_ERROR:
                    return Resources.CIPARC_IP_FILE_OPEN_ERROR;
                case CIPARCERROR.CIPARC_IP_BAD_DPI_ERROR:
                    return Resources.CIPARC_IP_BAD_DPI_ERROR;
                case CIPARCERROR.CIPARC_IP_BAD_WIDTH_HEIGHT_ERROR:
                    return Resources.CIPARC_IP_BAD_WIDTH_HEIGHT_ERROR;
                case CIPARCERROR.CIPARC_IP_BAD_LINEWIDTH_ERROR:
                    return Resources.CIPARC_IP_BAD_LINEWIDTH_ERROR;
                case CIPARCERROR.CIPARC_IP_BAD_CHANNEL_ERROR:
                    return Resources.CIPARC_IP_BAD_CHANNEL_ERROR;
                case CIPARCERROR.CIPARC_IPL_ERROR:
                    return Resources.CIPARC_IPL_ERROR;
                case CIPARCERROR.CIPARC_IP_FILE_READ_ERROR:
                    return Resources.CIPARC_IP_FILE_READ_ERROR;
                case CIPARCERROR.CIPARC_IP_IMAGE_PARAM_ERROR:
                    return Resources.CIPARC_IP_IMAGE_PARAM_ERROR;
                case CIPARCERROR.CIPARC_IP_IMAGE_PROCESSING_ERROR:
                    return Resources.CIPARC_IP_IMAGE_PROCESSING_ERROR;
                case CIPARCERROR.CIPARC_IP_IMAGE_WRITE_ERROR:
                    return Resources.CIPARC_IP_IMAGE_WRITE_ERROR;
                case CIPARCERROR.CIPARC_INCONSISTENT_BW_TRANSITIONS_ERROR:
                    return Resources.CIPARC_INCONSISTENT_BW_TRANSITIONS_ERROR;
                case CIPARCERROR.CIPARC_IP_MMX_PROCESSING_ERROR:
                    return Resources.CIPARC_IP_MMX_PROCESSING_ERROR;
                case CIPARCERROR.CIPARC_IP_TIME_OUT_ERROR:
                    return Resources.CIPARC_IP_TIME_OUT_ERROR;
                case CIPARCERROR.CIPARC_IP_LICENSING_FAILURE:
                    return Resources.CIPARC_IP_LICENSING_FAILURE;
                default:
                    return Resources.CIPARC_IP_SUCCESS;
            }
        }
        

        #region Internal Classes
        /// <summary>
        /// Status codes matched by StatusToErrorText, where 0 is success and each error is
        /// negative.
        /// </summary>
        private class CIPARCERROR
        {
            public const Int32 CIPARC_IP_SUCCESS = 0;			//Success

            public const Int32 CIPARC_IP_MEMORY_ALLOC_ERROR = -1;	//Memory Allocation failure
            public const Int32 CIPARC_IP_FILE_OPEN_ERROR = -2;	//Cannot open an input file
            public const Int32 CIPARC_IP_BAD_DPI_ERROR = -3;			//Missing resolution or bad resolution in DPI source image
            public const Int32 CIPARC_IP_BAD_WIDTH_HEIGHT_ERROR = -4;	//Missing or illegal width/height value in source image file
            public const Int32 CIPARC_IP_BAD_LINEWIDTH_ERROR = -5;	//Missing or illegal line width value in source image file
            public const Int32 CIPARC_IP_BAD_CHANNEL_ERROR = -6;		//Bad color/gray channel ID in source image file
            public const Int32 CIPARC_IPL_ERROR = -7;			//Codec error
            public const Int32 CIPARC_IP_FILE_READ_ERROR = -8;		//Error reading input file
            public const Int32 CIPARC_IP_IMAGE_PARAM_ERROR = -9;		//Illegal image parameter
            public const Int32 CIPARC_IP_IMAGE_PROCESSING_ERROR = -10;	//Image processing error
            public const Int32 CIPARC_IP_IMAGE_WRITE_ERROR = -11;		//Error writing image to target file
            public const Int32 CIPARC_INCONSISTENT_BW_TRANSITIONS_ERROR = -66;		//One or more images possesses inconsistent bw transitions
            public const Int32 CIPARC_IP_MMX_PROCESSING_ERROR = -99;		//MMX image processing error
            public const Int32 CIPARC_IP_TIME_OUT_ERROR = -999;		//Image Processing did not complete before time-out
            public const Int32 CIPARC_IP_LICENSING_FAILURE = -1000;		//Unauthorized call
        }

        /// <summary>
        /// Thrown by Convert for OCR failures, with code -9999, and for negative super-compression
        /// results, with the remote status as the code.
        /// </summary>
        public class ConvertFailedException : Exception
        {
            public readonly String OutputFile;
            public readonly Int32 ErrorCode;
            public readonly String ErrorMessage;

            public ConvertFailedException(String outputFile, Int32 errorCode, String errorMessage)
            {
                OutputFile = outputFile;
                ErrorCode = errorCode;
                ErrorMessage = errorMessage;
            }

            /// <summary>
            /// The base constructor gets no message, so this override builds it from the
            /// FileCreationFailed resource, passing the output file, code and error text as
            /// arguments 0, 1 and 2.
            /// </summary>
            public override String Message
            {
                get
                {
                    return String.Format(Resources.FileCreationFailed, OutputFile, ErrorCode, ErrorMessage);
                }
            }
        }
        #endregion
    }
}
