using System;
using System.IO;
using System.Collections.Generic;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;
using Galtarix.VRS.UI.Common.Tools;
using ToolsUtilities = Galtarix.VRS.UI.Common.Tools.Utilities;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    /// <summary>
    /// Converts one page image to BMP through a temporary copy, so the release's own page file is
    /// never written in place.
    /// </summary>
    public class BasicBMPConverter : IPageOutputConverter, IProgressSupport
    {
        /// <summary>
        /// Fixed identity of this converter; changing it would stop saved release settings from
        /// finding it.
        /// </summary>
        private static readonly Guid ClassId = new Guid("{9C284E8E-F292-4f2b-A822-A0593A3E7C08}");

        #region IPageOutputConverter Members

        public Guid Id
        {
            get { return BasicBMPConverter.ClassId; }
        }

        public string Name
        {
            get { return Resources.Name_BMP; }
        }

        public string Description
        {
            get { return Resources.Description_BMP; }
        }

        public string DefaultExtension
        {
            get { return Resources.DefaultExtension_BMP; }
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

            // The folder name is random, so it is new for each call and the temp files of
            // different conversions cannot collide.
            if (!Directory.Exists(tempDir))
                Directory.CreateDirectory(tempDir);

            // All conversion calls share one process-wide lock on the image storage, so
            // conversions run one at a time.
            lock (ImageStorage.Lock)
            {
                try
                {
                    // Copy source file to temp directoryif there is no file with the same name to prevent 
                    // overwriting during release
                    string sourceFileName = Path.Combine(tempDir, Path.GetFileName(page.OutputFileName));
                    // If the copy throws, the finally block still removes the temp folder.
                    File.Copy(page.OutputFileName, sourceFileName);

                    string[] inputFileNames = new string[1];
                    // The short (8.3) path form is passed to the conversion call, which keeps long
                    // or unusual names out of the native path arguments.
                    inputFileNames[0] = ToolsUtilities.ToShortPathName(sourceFileName);

                    string outputDir = Path.Combine(tempDir, "Output");

                    if (!Directory.Exists(outputDir))
                        Directory.CreateDirectory(outputDir);

                    // Convert file to temp directory
                    outputDir = ToolsUtilities.ToShortPathName(outputDir);
                    int numPagesMoved;
                    string convertedPageFileName;
                    int ret = ImageStorage.ConvertToOutput(inputFileNames, outputDir, OutputType.BMP,
                        0, Rotation.None, out numPagesMoved, out convertedPageFileName);
                    // The call counts as failed if it returns a nonzero status or gives no output
                    // name, even when the status is 0.
                    if (ret == 0 && !string.IsNullOrEmpty(convertedPageFileName))
                    {
                        // Replace output page file with converted page
                        convertedPageFileName = Path.Combine(outputDir, convertedPageFileName);
                        // The result is moved from the temp output folder to the caller's path.
                        ToolsUtilities.MoveFile(convertedPageFileName, outputFileName);
                    }
                    else
                    {
                        // Status 0 with an empty output name reaches here as well, and then
                        // reports code 0.
                        throw new Exception(string.Format(Resources.FileCreationFailed, outputFileName,
                            ret, ToolkitManager.StatusToErrorText(ret)));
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
        /// <summary>
        /// Checks for subscribers first because raising an event with no subscribers would throw.
        /// </summary>
        private void OnProgressChanged(double percent, int nProcessed)
        {
            if (ProgressChanged != null)
                ProgressChanged.Invoke(this, new ProgressChangedEventArgs(percent, nProcessed));
        }
        #endregion

    }
}
