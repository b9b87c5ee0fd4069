using System;
using System.IO;
using System.Collections.Generic;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Storage;
using ToolsUtilities = Galtarix.VRS.UI.Common.Tools.Utilities;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    /// <summary>
    /// Writes colour and grey-scale pages as JPEG and 1-bit pages as TIFF, changing the output
    /// extension to match.
    /// </summary>
    public class BasicJPEGConverter : IPageOutputConverter, IProgressSupport
    {
        private static readonly Guid ClassId = new Guid("{CD232002-0FA5-4d13-BC79-10722434B54A}");

        #region IPageOutputConverter Members

        public Guid Id
        {
            get { return BasicJPEGConverter.ClassId; }
        }

        public string Name
        {
            get { return Resources.Name_JPEG; }
        }

        public string Description
        {
            get { return Resources.Description_JPEG; }
        }

        public string DefaultExtension
        {
            get { return Resources.DefaultExtension_JPEG; }
        }

        /// <summary>
        /// Serializes settings to stream for cloning of the converter
        /// </summary>
        /// <param name="output">Output stream</param>
        public void SerializeSettings(Stream output)
        {
        }

        /// <summary>
        /// Deserializes settings from stream for cloning of the converter
        /// </summary>
        /// <param name="input">Input stream</param>
        public void DeserializeSettings(Stream input)
        {
        }

        /// <summary>
        /// Setups converter with VRS processing release data
        /// </summary>
        /// <param name="releaseData">Release script parameters</param>
        public void Setup(IDictionary<string, string> releaseData)
        {
        }

        /// <summary>
        /// Indicates weather converter have a customizing user interface.
        /// </summary>
        public bool IsCustomizable
        {
            get { return false; }
        }

        public void Convert(IPage page, string outputFileName)
        {
            // Create temp directory for temp images
            string tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            
            if (!Directory.Exists(tempDir))
                Directory.CreateDirectory(tempDir);

            lock (ImageStorage.Lock)
            {
                try
                {
                    // Copy source file to temp directoryif there is no file with the same name to prevent 
                    // overwriting during release
                    string sourceFileName = Path.Combine(tempDir, Path.GetFileName(page.OutputFileName));
                    File.Copy(page.OutputFileName, sourceFileName);

                    OutputType outType = OutputType.JPEG;
                    // One bit per sample marks a bi-tonal page, which is written as TIFF rather
                    // than JPEG.
                    if ((new ImageInfo(sourceFileName)).BitsPerSample == 1)
                    {
                        outType = OutputType.SinglePageTIFF;
                        // Verify is bitonc image need to change output file extension to tiff
                        int i = outputFileName.LastIndexOf(DefaultExtension, StringComparison.CurrentCultureIgnoreCase);
                        // A match at position 0 is not replaced, so a name that is only the
                        // extension keeps it.
                        if (i > 0)
                        {
                            outputFileName = outputFileName.Substring(0, i);
                            // The TIFF converter's extension, the one the single-page release script
                            // keeps the page's name unique with and records.
                            outputFileName += Resources.DefaultExtension_TIFF;
                        }
                        // Remove existing file with the tiff output name
                        if (File.Exists(outputFileName))
                            File.Delete(outputFileName);
                    }

                    string[] inputFileNames = new string[1];
                    inputFileNames[0] = ToolsUtilities.ToShortPathName(sourceFileName);

                    string outputDir = Path.Combine(tempDir, "Output");
                    if (!Directory.Exists(outputDir))
                        Directory.CreateDirectory(outputDir);

                    // Convert file to temp directory
                    outputDir = ToolsUtilities.ToShortPathName(outputDir);
                    int numPagesMoved;
                    string convertedPageFileName;
                    int ret = ImageStorage.ConvertToOutput(inputFileNames, outputDir, outType,
                        0, Rotation.None, out numPagesMoved, out convertedPageFileName);
                    if (ret == 0 && !string.IsNullOrEmpty(convertedPageFileName))
                    {
                        // Replace output page file with converted page
                        convertedPageFileName = Path.Combine(outputDir, convertedPageFileName);
                        ToolsUtilities.MoveFile(convertedPageFileName, outputFileName);
                    }
                    else
                    {
                        // Reports the name after any switch to .tif, so the message shows the path
                        // that was actually attempted.
                        throw new Exception(string.Format(Resources.FileCreationFailed, outputFileName, ret, ToolkitManager.StatusToErrorText(ret)));
                    }

                    // Report progress
                    OnProgressChanged(100, 1);
                }
                finally
                {
                    // Cleanup temp directory
                    ToolsUtilities.DeleteDirectory(tempDir);
                }

            }
        }

        #endregion

        #region IProgressSupport
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        private void OnProgressChanged(double percent, int nProcessed)
        {
            if (ProgressChanged != null)
                ProgressChanged.Invoke(this, new ProgressChangedEventArgs(percent, nProcessed));
        }
        #endregion
    }
}
