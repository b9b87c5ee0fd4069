/*
 * Turns a list of image files into one output document through an OCR engine, optionally running
 * each exported piece through a remote compression object. The single-file Convert only wraps its
 * input in an array for the private batch Convert, which fetches the shared engine, applies the
 * export and OCR settings, and creates a random temporary directory. It then exports the inputs in
 * batches of imagesPerPDF, each through ConvertUseOCR into a tick-named temp file. Each piece may
 * be compressed, then is appended to the output or copied over it. Failures surface as
 * ConvertFailedException, and the temp directory is removed in a finally block with retries.
 */
using Galtarix.VRS.UI.Common.PDFSettings.Properties;
using Galtarix.VRS.UI.Common.Tools;
using EvvoNor.IPDFCompressionRemoteObject;
using System;
using System.IO;
using System.Threading;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.OCR;
using System.Collections;

namespace Galtarix.VRS.UI.Common.PDFSettings
{
    class EVRSUsage
    {
        public void Convert(string inputFileName, string outputFileName, PDFExportSettings Settings, bool bPDF)
        {
            this.Convert(new string[] { inputFileName }, outputFileName, Settings, bPDF);
        }

        /// <summary>
        /// The engine is reused across loop iterations, so its image list is cleared and refilled
        /// on every call rather than added to.
        /// </summary>
        private void ConvertUseOCR(string[] inputFileNames, string outputFileName, bool isOrcOn, IOCREngine engine)
        {
            Utilities.CreateOutputDir(outputFileName);

            engine.ImageFiles.Clear();
            engine.ImageFiles.AddRange(new ArrayList(inputFileNames));
            // A fresh engine may have no Settings; creating one here keeps the KeepAsImagePages
            // assignment below from dereferencing null.
            if (engine.Settings == null)
            {
                engine.Settings = new DocumentProperties();
            }
            // A new list replaces any earlier one, so page choices never carry over from a
            // previous batch.
            engine.Settings.KeepAsImagePages = new System.Collections.Generic.List<int>();
            // With OCR off, every page index is marked to stay an image; for two images the list
            // becomes {0, 1}, and with OCR on it stays empty.
            if (!isOrcOn)
            {
                for (int i = 0; i < engine.ImageFiles.Count; i++)
                {
                    engine.Settings.KeepAsImagePages.Add(i);
                }
            }

            engine.ProcessAndExportPages(outputFileName, true);
        }


        private void Convert(string[] inputFileNames, string outputFileName, PDFExportSettings settings, bool bPDF)
        {
            // Holds ProcessedPages from the last remote call, where a negative value signals
            // failure.
            int count = 0;

            bool isOrcOn = settings.SupportOCR;

            // Without an engine the method returns quietly, writing nothing and raising no error.
            IOCREngine engine = OCREngineLoader.GetInstance().GetOCREngine();
            if (engine == null)
            {
                return;
            }
            if (engine.Settings == null)
            {
                engine.Settings = new DocumentProperties();
            }
            // PDF settings are applied here, and OCR settings are applied later at the start of
            // the try block.
            Utilities.SetPDFSettings(settings, bPDF, engine);

            EvvoNor.IPDFCompressionRemoteObject.IPDFRemoteObject pdfRemoteObject = EvvoNor.IPDFCompressionRemoteObject.Utilities.GetPDFRemoteObject();

            // One image per exported piece: three inputs give three iterations with imageCount 1,
            // and since 3 > 1 each piece is appended to the output.
            int imagesPerPDF = 1;

            string tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());

            try
            {
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                // The short form is taken only after the directory exists.
                tempPath = Galtarix.VRS.UI.Common.Tools.Utilities.ToShortPathName(tempPath);

                string outputDir = Utilities.CreateOutputDir(outputFileName);
                string outputName = Path.GetFileName(outputFileName);
                // The output path is rebuilt from the short form of its directory plus the
                // unchanged file name, joined with a backslash.
                outputFileName = Galtarix.VRS.UI.Common.Tools.Utilities.ToShortPathName(outputDir) + "\\" + outputName;

                int index = 0;

                Utilities.SetOCRSettings(settings, engine);

                while (index < inputFileNames.Length)
                {
                    // Each temp piece is named from the current tick count and keeps the output's
                    // extension, for example "123.pdf".
                    string tempOutputFileName = DateTime.Now.Ticks.ToString() + Path.GetExtension(outputFileName);
                    tempOutputFileName = System.IO.Path.Combine(tempPath, tempOutputFileName);

                    int imageCount = imagesPerPDF;
                    // Clamps the last batch: with five inputs, a batch size of 2 and index 4,
                    // imageCount becomes 1.
                    if ((index + imageCount) > inputFileNames.Length)
                    {
                        imageCount = inputFileNames.Length - index;
                    }

                    string[] images = new string[imageCount];
                    Array.ConstrainedCopy(inputFileNames, index, images, 0, imageCount);

                    try
                    {
                        this.ConvertUseOCR(images, tempOutputFileName, isOrcOn, engine);
                    }
                    catch (Exception ex)
                    {
                        // Any engine failure is rethrown with the first image of the batch, code
                        // -9999 and the original message text.
                        throw new ConvertFailedException(images[0], outputFileName, -9999, ex.Message);
                    }
                    finally
                    {
                        images = null;
                    }

                    if (settings.SupportSuperCompression)
                    {
                        // The compressed copy sits beside the temp piece with an "_sc" suffix, so
                        // "123.pdf" becomes "123_sc.pdf".
                        string tempCompOutputFileName = Path.GetFileNameWithoutExtension(tempOutputFileName) + "_sc" + Path.GetExtension(tempOutputFileName);
                        tempCompOutputFileName = System.IO.Path.Combine(tempPath, tempCompOutputFileName);

                        PDFRemoteObjectResponse ret = pdfRemoteObject.CompressPDF(tempOutputFileName, tempCompOutputFileName, Utilities.Convert(pdfRemoteObject, settings));
                        count = ret.ProcessedPages;
                        // A negative count aborts, a positive count replaces the temp piece with
                        // the compressed one, and zero discards the compressed file and keeps the
                        // uncompressed one; delete failures are ignored.
                        if (count < 0)
                        {
                            throw new ConvertFailedException(inputFileNames[index], outputFileName, count, ret.ErrorMessage);
                        }
                        else if (count > 0)
                        {
                            try
                            {
                                File.Delete(tempOutputFileName);
                            }
                            catch { }
                            tempOutputFileName = tempCompOutputFileName;
                        }
                        else
                        {
                            try
                            {
                                File.Delete(tempCompOutputFileName);
                            }
                            catch { }
                        }
                    }

                    // With several inputs each piece is appended to the output through the remote
                    // object; a single input is simply copied over the output, overwriting it.
                    if (inputFileNames.Length > imagesPerPDF)
                    {
                        PDFRemoteObjectResponse ret = pdfRemoteObject.AppendPDF(tempOutputFileName, outputFileName);
                        count = ret.ProcessedPages;
                        if (count < 0)
                        {
                            throw new ConvertFailedException(tempOutputFileName, outputFileName, count, ret.ErrorMessage);
                        }
                    }
                    else
                    {
                        System.IO.File.Copy(tempOutputFileName, outputFileName, true);
                    }

                    index += imageCount;

                    // Failure to delete the piece is ignored, since the finally block removes the
                    // whole temp directory.
                    try
                    {
                        File.Delete(tempOutputFileName);
                    }
                    catch { }
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Retries deletion while the directory still exists, sleeping 500 ms after each
                // failure, and gives up after the third failed attempt (tryCount 0, 1, 2).
                int tryCount = 0;
                while (System.IO.Directory.Exists(tempPath) && tryCount <= 2)
                {
                    try
                    {
                        Galtarix.VRS.UI.Common.Tools.Utilities.DeleteDirectory(tempPath);
                    }
                    catch (Exception)
                    {
                        Thread.Sleep(500);
                        ++tryCount;
                    }
                }
            }
        }

        /// <summary>
        /// Carries the input file, output file, error code (-9999 for engine failures, otherwise a
        /// negative ProcessedPages) and message for a failed conversion.
        /// </summary>
        class ConvertFailedException : Exception
        {
            public readonly string InputFile;
            public readonly string OutputFile;
            public readonly int ErrorCode;
            public readonly string ErrorMessage;

            public ConvertFailedException(string inputFile, string outputFile, int errorCode, string errorMessage)
            {
                this.InputFile = inputFile;
                this.OutputFile = outputFile;
                this.ErrorCode = errorCode;
                this.ErrorMessage = errorMessage;
            }
            public override string Message
            {
                get
                {
                    // The resource format receives its four arguments in the order input, output,
                    // code and message.
                    return string.Format(Properties.Resources.ConversionFailed, new object[] { this.InputFile, this.OutputFile, this.ErrorCode, this.ErrorMessage });
                }
            }
        }
    }
}
