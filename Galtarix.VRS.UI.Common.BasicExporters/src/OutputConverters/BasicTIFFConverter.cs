using System;
using System.IO;
using System.Collections.Generic;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common.BasicExporters.Properties;
using Galtarix.VRS.UI.Common.Tools;
using ToolsUtilities = Galtarix.VRS.UI.Common.Tools.Utilities;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    /// <summary>
    /// Shared single-page, whole-document and append TIFF conversion; subclasses choose only the
    /// compression and the identity strings.
    /// </summary>
    public abstract class BasicTIFFConverter
    {

        #region Abstract Properties
        public abstract Guid Id
        {
            get;
        }

        public abstract string Name
        {
            get;
        }

        public abstract string Description
        {
            get;
        }

        public abstract string DefaultExtension
        {
            get;
        }
        /// <summary>
        /// Compression passed to every conversion call this class makes.
        /// </summary>
        public abstract CompressionFormat ImageFormat
        {
            get;
        }
        #endregion
        #region IExporter Members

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
        /// <summary>
        /// Append the given page image to the document defined by the document file name.  
        /// The input page format could differ from destination one
        /// </summary>
        /// <param name="pageFileName">Page name</param>
        /// <param name="documentFileName">Document name</param>
        public void Append(string pageFileName, string documentFileName)
        {
            // Appending converts the existing document together with the new page; the existing
            // file becomes the first input in the protected Convert method.
            Convert(documentFileName, new string[] { pageFileName }, OutputType.MultiPageTIFF, ImageFormat);
        }
        #endregion
        #region IDocumentOutputConverter Members
        /// <summary>
        /// Document pages are numbered from 1, so page i goes into slot i - 1.
        /// </summary>
        public void Convert(IDocument doc, string outputFileName)
        {
            string[] pages = new string[doc.PageCount];
            for (int i = 1; i <= doc.PageCount; i++)
                pages[i - 1] = doc.GetPage(i).OutputFileName;
            // If the output file already exists, its pages are merged in front of this document's
            // pages rather than being replaced.
            Convert(outputFileName, pages, OutputType.MultiPageTIFF, ImageFormat);

            // Report progress
            OnProgressChanged(100, doc.PageCount);
        }
        #endregion

        #region IPageOutputConverter Members
        public void Convert(IPage page, string outputFileName)
        {
            // Single-page output, though an existing file at outputFileName is still merged in as
            // the first input.
            Convert(outputFileName, new string[] { page.OutputFileName }, OutputType.SinglePageTIFF, ImageFormat);

            // Report progress
            OnProgressChanged(100, 1);
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Copy source image(s) and existent result file into temporary directory. Converts files and copies 
        /// result to the designated output directory. Deletes all temporary files and folders.
        /// </summary>
        protected void Convert(string outputFileName, string[] inputFileNames, OutputType outputType, CompressionFormat imageFormat)
        {
            // Create temp directory for temp images
            string tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The folder name is random, so it is new for each call and the temp files of
            // different conversions cannot collide.
            if (!Directory.Exists(tempDir))
                Directory.CreateDirectory(tempDir);
            lock (ImageStorage.Lock)
            {
                try
                {
                    // Copy source files to temp directory if there is no file with the same name to prevent overwriting during release
                    for (int i = 0; i < inputFileNames.Length; i++)
                    {
                        string tmpCopiedFileName = Path.Combine(tempDir, Path.GetFileName(inputFileNames[i]));
                        // Input files are copied under their own names, or under a random name
                        // with the same extension when that name is already taken.
                        while (File.Exists(tmpCopiedFileName))
                            tmpCopiedFileName = Path.Combine(tempDir, Path.GetRandomFileName() + Path.GetExtension(inputFileNames[i]));
                        File.Copy(inputFileNames[i], tmpCopiedFileName);
                        // Overwrites the caller's array entries with the temp paths.
                        inputFileNames[i] = ToolsUtilities.ToShortPathName(tmpCopiedFileName);
                    }

                    // Check for existent result file and include it into file list
                    if (File.Exists(outputFileName))
                    {
                        // Copy result document to temp directory and update inputFileNames
                        string ext = Path.GetExtension(outputFileName);
                        // A random name keeps the existing document from clashing with an input
                        // copy of the same name.
                        string tmpFile = Path.Combine(tempDir, Path.GetRandomFileName() + ext);

                        // Make sure the file does not exist already
                        while (File.Exists(tmpFile))
                            tmpFile = Path.Combine(tempDir, Path.GetRandomFileName() + ext);

                        File.Copy(outputFileName, tmpFile);

                        string[] newFileNames = new string[inputFileNames.Length + 1];
                        // The existing document goes first so its pages stay ahead of the new ones
                        // in the result.
                        newFileNames[0] = ToolsUtilities.ToShortPathName(tmpFile);
                        for (int i = 0; i < inputFileNames.Length; i++)
                            newFileNames[i + 1] = inputFileNames[i];
                        inputFileNames = newFileNames;
                    }

                    string outputDir = Path.Combine(tempDir, "Output");
                    if (!Directory.Exists(outputDir))
                        Directory.CreateDirectory(outputDir);

                    // Convert files to temp directory
                    outputDir = ToolsUtilities.ToShortPathName(outputDir);
                    int numPagesMoved;
                    string convertedPageFileName;
                    // Status 0 with no output name still counts as a failure.
                    int ret = ImageStorage.ConvertToOutputWithCompr(inputFileNames, outputDir, outputType,
                        0, Rotation.None, out numPagesMoved, out convertedPageFileName, imageFormat);
                    if (ret == 0 && !string.IsNullOrEmpty(convertedPageFileName))
                    {
                        // Replace output page file with converted page
                        convertedPageFileName = Path.Combine(outputDir, convertedPageFileName);
                        // Replaces the original output file, which was already copied in as an
                        // input.
                        ToolsUtilities.MoveFile(convertedPageFileName, outputFileName);
                    }
                    else
                    {
                        throw new Exception(string.Format(Resources.FileCreationFailed,
                            outputFileName, ret, ToolkitManager.StatusToErrorText(ret)));
                    }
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
        /// The second value is the page count, or 1 for a single page.
        /// </summary>
        private void OnProgressChanged(double percent, int totalFiles)
        {
            if (ProgressChanged != null)
                ProgressChanged.Invoke(this, new ProgressChangedEventArgs(percent, totalFiles));
        }
        #endregion

    }
}
