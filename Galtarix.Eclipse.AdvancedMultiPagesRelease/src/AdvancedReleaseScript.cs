using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.AdvancedMultiPagesRelease.Properties;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.AdvancedMultiPagesRelease
{
    /// <summary>
    /// Write job in hard drive
    /// </summary>
    public class AdvancedReleaseScript : IReleaseScript2, IProgressSupport, ICancelable
    {
        /// <summary>
        /// The release identifier
        /// </summary>
        private static readonly Guid m_Id = new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}");

        /// <summary>
        /// The batch header file name
        /// </summary>
        private string m_BatchHeaderFileName;

        /// <summary>
        /// The batch index file name
        /// </summary>
        private string m_BatchIndexFileName;

        /// <summary>
        /// The batch name
        /// </summary>
        private string m_BatchName;

        /// <summary>
        /// The document index file names
        /// </summary>
        private readonly List<string> m_DocumentIndexFileNames = new List<string>();

        /// <summary>
        /// The document output file names
        /// </summary>
        private readonly List<string> m_DocumentOutputFileNames = new List<string>();

        /// <summary>
        /// The release data
        /// </summary>
        private IDictionary<string, string> m_ReleaseData;

        /// <summary>
        /// The settings object
        /// </summary>
        private ReleaseSettings m_Settings = new ReleaseSettings();

        /// <summary>
        /// The batch header generator
        /// </summary>
        private IBatchHeaderGenerator m_BatchHeaderGenerator;

        /// <summary>
        /// The batch index generator
        /// </summary>
        private IBatchIndexGenerator m_BatchIndexGenerator;
        /// <summary>
        /// The batch index generator handle
        /// </summary>
        private object m_BatchIndexGeneratorHandle;

        /// <summary>
        /// The document index generator
        /// </summary>
        private IDocumentIndexGenerator m_DocumentIndexGenerator;

        /// <summary>
        /// The document output converter
        /// </summary>
        private IDocumentOutputConverter m_DocumentOutputConverter;


        private bool m_bUseFolderSeparatorFromIndexValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="AdvancedReleaseScript"/> class.
        /// </summary>
        public AdvancedReleaseScript()
        {
            AppSettingsManager appSettings = AppSettingsManager.GetInstance();
            // Read once at construction and passed to the name pattern for every document.
            m_bUseFolderSeparatorFromIndexValue = appSettings.UseFolderSeparatorFromIndexValue;
            // The default folders are in their stored form (%Desktop%); a job whose settings were
            // never stored releases with these, so they are kept in UI form as loaded ones are.
            ConvertPathsToUI();
        }

        #region IReleaseScript Members

        /// <summary>
        /// Gets the unique identifier of the script.
        /// </summary>
        /// <value>The script id.</value>
        public Guid Id
        {
            get { return m_Id; }
        }

        /// <summary>
        /// Gets the user-friendly name of the script.
        /// </summary>
        /// <value>The script name.</value>
        public string Name
        {
            get
            {
                return Resources.ScriptName;
            }
        }

        /// <summary>
        /// Gets the description of the release script.
        /// </summary>
        /// <value>The script description.</value>
        public string Description
        {
            get
            {
                return Resources.ScriptDescription;
            }
        }

        /// <summary>
        /// Gets the release mode that the script currently supports.
        /// </summary>
        /// <value>The work mode.</value>
        public ReleaseMode WorkingMode
        {
            get
            {
                return ReleaseMode.MultiPage;
            }
        }

        /// <summary>
        /// Verifies if the script supports the given release mode.
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <returns>true, if the script supports the given release mode; otherwise, false.</returns>
        public bool IsSupported(ReleaseMode mode)
        {
            return mode == ReleaseMode.MultiPage;
        }

        /// <summary>
        /// Notifies the script that a release cycle/transaction/operation has been started.
        /// </summary>
        /// <param name="exporters">The exporters.</param>
        /// <param name="indexFields">The index fields.</param>
        /// <param name="releaseData">The release data.</param>
        /// <returns>A user-defined object to hold information about the release transaction.</returns>
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            return StartRelease(exporters, indexFields, releaseData, null);
        }

        /// <summary>
        /// Notifies the script that a release cycle/transaction/operation has been started.
        /// </summary>
        /// <param name="exporters">The exporters.</param>
        /// <param name="indexFields">The index fields.</param>
        /// <param name="releaseData">The release data.</param>
        /// <param name="licenseData">The license data.</param>
        /// <returns>A user-defined object to hold information about the release transaction.</returns>
        public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData)
        {

            m_BatchHeaderGenerator = Utilities.LocateDefaultBatchHeaderGenerator(exporters);
            m_DocumentOutputConverter = Utilities.Locate<IDocumentOutputConverter>(exporters, m_Settings.Images_FileTypeId);
            // Converter progress is relayed through this script's own ProgressChanged event.
            // EndRelease removes the subscription.
            if (m_DocumentOutputConverter is IProgressSupport)
            {
                ((IProgressSupport)m_DocumentOutputConverter).ProgressChanged += ConverterProgressChanged;
            }

            // Only the generator for the configured index mode is located, so the other stays
            // null. Release and EndBatch branch on the same setting and touch only the located
            // one.
            if (m_Settings.DocumentIndex_PerDocument)
            {
                m_DocumentIndexGenerator = Utilities.Locate<IDocumentIndexGenerator>(exporters, m_Settings.DocumentIndex_FileTypeId);
            }
            else
            {
                m_BatchIndexGenerator = Utilities.Locate<IBatchIndexGenerator>(exporters, m_Settings.DocumentIndex_FileTypeId);
            }

            if (m_DocumentOutputConverter == null)
            {
                throw new Exception(Resources.Error_ConverterNotFound);
            }

            // The batch header generator is required even when no header is configured. The index
            // generator is required only for the chosen mode.
            if ((m_BatchHeaderGenerator == null)
                || ((m_BatchIndexGenerator == null) && !m_Settings.DocumentIndex_PerDocument)
                || ((m_DocumentIndexGenerator == null) && m_Settings.DocumentIndex_PerDocument))
            {
                throw new Exception(Resources.Error_IndexGeneratorNotFound);
            }

            m_BatchHeaderGenerator.WorkingMode = ReleaseMode.MultiPage;
            if (m_BatchIndexGenerator != null)
            {
                m_BatchIndexGenerator.WorkingMode = ReleaseMode.MultiPage;
            }
            if (m_DocumentIndexGenerator != null)
            {
                m_DocumentIndexGenerator.WorkingMode = ReleaseMode.MultiPage;
            }

            m_ReleaseData = releaseData;
            // All transaction state is kept in fields rather than in the returned handle. EndBatch
            // and EndRelease ignore their handle arguments.
            return null;
        }

        /// <summary>
        /// Notifies the script that a batch object has been received, and to serve as a central cache for the export transaction.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <returns>A user-defined object to hold information about the batch transaction.</returns>
        public object StartBatch(IBatch batch)
        {
            // Every output path is derived from this folder, including the containment check in
            // IsInsideFolder.
            if (string.IsNullOrEmpty(m_Settings.Images_ReleasePath))
            {
                throw new Exception(Resources.Error_MissingImagesReleaseFolder);
            }

            m_BatchName = batch.Name;

            // These keys are shared with the index and header generators through m_ReleaseData.
            m_ReleaseData["ReleasePath"] = m_Settings.Images_ReleasePath;
            m_ReleaseData["BatchName"] = m_BatchName;

            if (m_Settings.BatchHeader_IsCreated)
            {
                m_BatchHeaderFileName = Utilities.BuildFullBatchHeaderName(m_BatchName, m_Settings);
                // The header is written only at the end of the batch. Checking for an existing
                // file here fails the batch before any document is written.
                if (File.Exists(m_BatchHeaderFileName))
                {
                    throw new Exception(string.Format(Resources.Error_FileAlreadyExists, m_BatchHeaderFileName));
                }
            }
            else
            {
                m_BatchHeaderFileName = string.Empty;
            }

            if (m_Settings.DocumentIndex_IsCreated && !m_Settings.DocumentIndex_PerDocument)
            {
                // GetTempFileName creates an empty file. It is deleted so the generator starts
                // without an existing file. The batch index is written to this temporary path
                // during the batch and moved to its final name only in EndBatch.
                m_BatchIndexFileName = Path.GetTempFileName();
                if (File.Exists(m_BatchIndexFileName))
                {
                    File.Delete(m_BatchIndexFileName);
                }

                m_BatchIndexGeneratorHandle = m_BatchIndexGenerator.StartIndex(batch, m_ReleaseData, m_BatchIndexFileName);
            }
            else
            {
                m_BatchIndexFileName = string.Empty;
            }

            // Cleared per batch so failure cleanup touches only files written for the current
            // batch.
            m_DocumentIndexFileNames.Clear();
            m_DocumentOutputFileNames.Clear();
            return null;
        }

        /// <summary>
        /// Releases the specified document as specified by the user - for the situation where the script was the default script of the batch.
        /// </summary>
        /// <param name="doc">The document.</param>
        public void Release(IDocument doc)
        {
            // Index values are copied in field order 0..count-1 for the name pattern.
            var strIndexData = new string[doc.IndexDataCount];
            for (int iIndex = 0; iIndex < doc.IndexDataCount; iIndex++)
            {
                strIndexData[iIndex] = doc.GetIndexDataValue(iIndex);
            }

            string strFullName = string.Empty;
            bool bIsPageEx = false;

            // Pages are numbered from 1. The first page's "InputFileName" property, when present,
            // feeds the name pattern.
            IPage firstPage = doc.GetPage(1);
            if (firstPage != null)
            {
                try
                {
                    // A direct cast throws InvalidCastException for pages that are not IPageEx.
                    // The empty catch then leaves bIsPageEx false and strFullName empty.
                    var pageEx = (IPageEx)firstPage;
                    bIsPageEx = pageEx != null;
                }
                catch
                {
                }

                if (bIsPageEx && (firstPage as IPageEx).Properties.ContainsKey("InputFileName"))
                {
                    strFullName = (firstPage as IPageEx).Properties["InputFileName"];
                }
            }

            string fileName =
                DefaultName.CalculateDefaultName(
                    m_Settings.DocumentFileName,
                    m_BatchName,
                    doc.Number,
                    strFullName,
                    strIndexData, m_bUseFolderSeparatorFromIndexValue)
                + "." + m_DocumentOutputConverter.DefaultExtension;
            // Leading separators are removed because Path.Combine returns the second part
            // unchanged when it is rooted. Without this, "\A\doc.pdf" would discard the release
            // path. The loop repeats until no leading '\' or '/' remains.
            while (!string.IsNullOrEmpty(fileName) && (fileName.StartsWith(@"\") || fileName.StartsWith(@"/")))
            {
                fileName = fileName.TrimStart(new[] { '\\', '\\', '/' });
            }

            string outputFileName = string.Empty;
            // An output path is built only when there is a source file name or at least one page.
            // Otherwise outputFileName stays empty, and that empty value is still published below.
            if (!string.IsNullOrEmpty(strFullName) || doc.PageCount != 0)
            {
                // Both name checks run before any folder or file is created, so a rejected name
                // leaves nothing on disk.
                outputFileName = Utilities.UniqueFileName(Path.Combine(m_Settings.Images_ReleasePath, fileName));
                if (Utilities.IsContainsInvalidChars(outputFileName))
                {
                    throw new Exception(string.Format(Resources.Error_InvalidDocumentFileName, m_BatchHeaderFileName));
                }

                if (!IsInsideFolder(m_Settings.Images_ReleasePath, outputFileName))
                {
                    throw new Exception(string.Format(Resources.Error_InvalidDocumentFileName, m_BatchHeaderFileName));
                }

                //in case of file name containing folders its task to ensure the directory exists
                var dir = Path.GetDirectoryName(outputFileName);
                // CreateDirectory creates every missing intermediate folder, which the name
                // pattern may introduce.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                //in case of file name like c:\somefolder1\somefolder2\abc...txt all folders SHOULD be created before the file. 
                //It is Script responsibility because Converter has no knowledge of the real release folder 
                //and concept of filename in it
                Utilities.TryCreateFile(outputFileName);
            }

            // One key per document number, e.g. document 3 gives "DocumentOutputFileName[3]". It
            // is set before CreateIndex so the per-document index generator, which receives
            // m_ReleaseData, can see it.
            m_ReleaseData[string.Format("DocumentOutputFileName[{0:D}]", doc.Number)] = outputFileName;

            // Only converted files are tracked. EndBatch deletes files from this list on failure.
            if (doc.PageCount > 0)
            {
                m_DocumentOutputConverter.Convert(doc, outputFileName);
                m_DocumentOutputFileNames.Add(outputFileName);
            }

            if (this.m_Settings.DocumentIndex_IsCreated)
            {
                if (this.m_Settings.DocumentIndex_PerDocument)
                {
                    // The index name can use the value of the index field selected in
                    // DocumentIndex_NameUsingIndexField.
                    string strDocumentIndexName = Utilities.
                        BuildFullDocumentIndexName(
                        m_BatchName,
                        doc.Number.ToString(),
                        doc.GetIndexDataValue(m_Settings.DocumentIndex_NameUsingIndexField),
                        m_Settings);

                    strDocumentIndexName = Utilities.UniqueFileName(strDocumentIndexName);

                    if (m_Settings.DocumentIndex_PerDocument && File.Exists(strDocumentIndexName))
                    {
                        throw new Exception(string.Format(Resources.Error_FileAlreadyExists, strDocumentIndexName));
                    }
                     
                    //Create the directory for the index , in case the index name contains folders 
                    var dir = Path.GetDirectoryName(strDocumentIndexName);
                    if (!Directory.Exists(dir))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    this.m_DocumentIndexGenerator.CreateIndex(doc, this.m_ReleaseData, strDocumentIndexName);
                    // Keeps each index path once in the cleanup list.
                    if (!m_DocumentIndexFileNames.Contains(strDocumentIndexName))
                    {
                        m_DocumentIndexFileNames.Add(strDocumentIndexName);
                    }
                }
                else
                {
                    this.m_BatchIndexGenerator.AppendIndex(doc, m_BatchIndexFileName);
                }
            }
        }

        /// <summary>
        /// Notifies the script that a document object has been received, and to serve as a central cache for the export transaction.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <returns>A user-defined object to hold information about the document transaction.</returns>
        public object StartDocument(IDocument doc)
        {
            return null;
        }

        /// <summary>
        /// Releases the specified page as specified by the user - for the situation where the script was the default script of the batch.
        /// </summary>
        /// <param name="page">The page.</param>
        public void Release(IPage page)
        {
        }

        /// <summary>
        /// Notifies the script that the exporting of a document has been completed.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="handle">Document transaction handle.</param>
        /// <param name="result">The result.</param>
        public void EndDocument(IDocument doc, object handle, ReleaseResult result)
        {
        }

        /// <summary>
        /// Notifies the script that the exporting of a batch has been completed.
        /// </summary>
        /// <param name="batch">The batch.</param>
        /// <param name="handle">Batch transaction handle.</param>
        /// <param name="result">The result.</param>
        public void EndBatch(IBatch batch, object handle, ReleaseResult result)
        {
            // EndIndex runs before the move below, so the generator has finished writing the
            // temporary file when it is copied.
            if (!string.IsNullOrEmpty(m_BatchIndexFileName))
            {
                m_BatchIndexGenerator.EndIndex(m_BatchIndexGeneratorHandle, result, m_BatchIndexFileName);
            }

            // Moves the temporary batch index to its final name by copying with overwrite and then
            // deleting the source. From here m_BatchIndexFileName holds the final path, so the
            // failure branch below deletes the final file. If the generator wrote nothing, no move
            // happens.
            if (m_Settings.DocumentIndex_IsCreated && !m_Settings.DocumentIndex_PerDocument && File.Exists(m_BatchIndexFileName))
            {
                string strFileNameOld = m_BatchIndexFileName;
                m_BatchIndexFileName = Utilities.BuildFullBatchIndexName(m_BatchName, m_Settings);
                m_BatchIndexFileName = Utilities.UniqueFileName(m_BatchIndexFileName);
                try
                {
                    string strDirectory = Path.GetDirectoryName(m_BatchIndexFileName);
                    if (!Directory.Exists(strDirectory))
                    {
                        Directory.CreateDirectory(strDirectory);
                    }

                    File.Copy(strFileNameOld, m_BatchIndexFileName, true);
                    File.Delete(strFileNameOld);
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // On failure, outputs of this batch are removed: batch index, per-document indexes,
            // then converted documents. The batch header needs no cleanup because it is only
            // written in the success branch.
            if (result != ReleaseResult.Succeeded)
            {
                if (File.Exists(m_BatchIndexFileName))
                {
                    File.Delete(m_BatchIndexFileName);
                }

                foreach (string fileName in m_DocumentIndexFileNames)
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }

                foreach (string fileName in m_DocumentOutputFileNames)
                {
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }
                }

                // Only the folder of the batch index is passed to DeleteIfEmpty here. The release
                // folder itself is handled in EndRelease.
                if (!string.IsNullOrEmpty(m_BatchIndexFileName))
                {
                    Utilities.DeleteIfEmpty(Path.GetDirectoryName(m_BatchIndexFileName));
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(m_BatchHeaderFileName))
                {
                    string strDirectory = Path.GetDirectoryName(m_BatchHeaderFileName);
                    if (!Directory.Exists(strDirectory))
                    {
                        Directory.CreateDirectory(strDirectory);
                    }

                    m_BatchHeaderGenerator.CreateHeader(batch, m_ReleaseData, m_BatchHeaderFileName);
                }
            }
        }

        /// <summary>
        /// Notifies the script that a release transaction has been completed. 
        /// Should release all memory references used by the script in this release transaction.
        /// </summary>
        /// <param name="handle">Release transaction handle.</param>
        /// <param name="result">The result.</param>
        public void EndRelease(object handle, ReleaseResult result)
        {
            // On failure the release folder is passed to DeleteIfEmpty.
            if (result != ReleaseResult.Succeeded)
            {
                Utilities.DeleteIfEmpty(m_Settings.Images_ReleasePath);
            }
            
            // Unsubscribing stops later converter progress events from reaching this script.
            if (m_DocumentOutputConverter is IProgressSupport)
            {
                ((IProgressSupport)m_DocumentOutputConverter).ProgressChanged -= ConverterProgressChanged;
            }
        }

        /// <summary>
        /// Serializes the script's internal settings to a file.
        /// </summary>
        /// <param name="output">The output.</param>
        public void SerializeSettings(Stream output)
        {
            // Paths are converted to their stored form only while writing, then converted back so
            // the in-memory settings stay in UI form.
            ConvertPathsToFile();
            Serialization.Write(output, this.m_Settings);
            ConvertPathsToUI();
        }

        /// <summary>
        /// Deserialize the script's internal settings from a file.
        /// </summary>
        /// <param name="input">The input.</param>
        public void DeserializeSettings(Stream input)
        {
            try
            {
                // A null result or any exception while reading or converting falls back to default
                // settings.
                m_Settings = Serialization.Read<ReleaseSettings>(input) ?? new ReleaseSettings();
                ConvertPathsToUI();
            }
            catch
            {
                m_Settings = new ReleaseSettings();
            }
        }

        /// <summary>
        /// True only when the path lies strictly below baseFolder. The folder itself fails, because
        /// it lacks the appended separator.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // Trailing separator is appended so a sibling folder with the same prefix does not
            // pass. For example, base "C:\Out" becomes "C:\Out\", so "C:\Output\a.pdf" is rejected
            // while "C:\Out\sub\a.pdf" is accepted. GetFullPath resolves ".." first, so
            // "C:\Out\..\a.pdf" becomes "C:\a.pdf" and is rejected. The comparison ignores case,
            // as Windows paths do.
            string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void ConvertPathsToFile()
        {
            m_Settings.Images_ReleasePath = Utilities.ConvertRoot(true, m_Settings.Images_ReleasePath);
            m_Settings.BatchHeader_CustomFolderName = Utilities.ConvertRoot(true, m_Settings.BatchHeader_CustomFolderName);
            m_Settings.DocumentIndex_CustomFolderName = Utilities.ConvertRoot(true, m_Settings.DocumentIndex_CustomFolderName);
        }

        private void ConvertPathsToUI()
        {
            m_Settings.Images_ReleasePath = Utilities.ConvertRoot(false, m_Settings.Images_ReleasePath);
            m_Settings.BatchHeader_CustomFolderName = Utilities.ConvertRoot(false, m_Settings.BatchHeader_CustomFolderName);
            m_Settings.DocumentIndex_CustomFolderName = Utilities.ConvertRoot(false, m_Settings.DocumentIndex_CustomFolderName);
        }
        
        /// <summary>
        /// Customizes the settings without knowledge of any specific jobs.
        /// </summary>
        /// <param name="exporters">The exporters.</param>
        /// <param name="indexFields">The index fields.</param>
        /// <param name="releaseData">The release data.</param>
        public void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
        {
            string strDocumentNumber = string.Empty;
            string strPageNumber = string.Empty;
            var form = new AdvancedReleaseSetupForm();
            if (releaseData.ContainsKey("CurrentDocumentNumber"))
            {
                strDocumentNumber = releaseData["CurrentDocumentNumber"];
            }

            if (releaseData.ContainsKey("CurrentPageNumber"))
            {
                strPageNumber = releaseData["CurrentPageNumber"];
            }

            // When the saved language differs from the current UI culture, the name pattern is
            // converted to the current language and the language is updated. This change stays in
            // m_Settings even if the dialog is cancelled.
            if (!string.IsNullOrEmpty(m_Settings.Language) && m_Settings.Language != System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                m_Settings.DocumentFileName =
                    FormatLanguagesManager
                    .GetInstance(DefaultIndexValue.DefaultAvailableValues)
                    .ConvertDefaultToCurrentLanguage(m_Settings.DocumentFileName, m_Settings.Language);

                m_Settings.Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }

            form.InitializeForm(exporters, indexFields, m_Settings, strDocumentNumber, strPageNumber);
            DialogResult result = form.ShowDialog();
            if (result != DialogResult.OK)
            {
                return;
            }

            // Settings are replaced only when the dialog returns OK.
            m_Settings = form.UpdateSettingsByControls();
        }

        /// <summary>
        /// Customizes the settings with the given job serving as a context.
        /// </summary>
        /// <param name="exporters">The exporters.</param>
        /// <param name="job">The job.</param>
        /// <param name="releaseData">The release data.</param>
        /// <param name="licenseData">The license data.</param>
        public void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
        {
            List<IDocument> docCollection = null;
            string strDocumentNumber = string.Empty;
            string strPageNumber = string.Empty;

            if (releaseData.ContainsKey("CurrentBatchName"))
            {
                // Documents of the current batch, numbered from 1, are handed to the form.
                // docCollection stays null when there is no batch name, no such batch, or no
                // documents.
                IBatch batch = job.GetBatch(releaseData["CurrentBatchName"]);
                if (batch != null && batch.DocumentCount > 0)
                {
                    docCollection = new List<IDocument>();
                    for (int i = 1; i <= batch.DocumentCount; i++)
                    {
                        docCollection.Add(batch.GetDocument(i));
                    }
                }
            }

            if (releaseData.ContainsKey("CurrentDocumentNumber"))
            {
                strDocumentNumber = releaseData["CurrentDocumentNumber"];
            }

            if (releaseData.ContainsKey("CurrentPageNumber"))
            {
                strPageNumber = releaseData["CurrentPageNumber"];
            }

            // Same language conversion as in the job-less Setup.
            if (!string.IsNullOrEmpty(m_Settings.Language) && m_Settings.Language != System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
            {
                m_Settings.DocumentFileName =
                    FormatLanguagesManager
                    .GetInstance(DefaultIndexValue.DefaultAvailableValues)
                    .ConvertDefaultToCurrentLanguage(m_Settings.DocumentFileName, m_Settings.Language);

                m_Settings.Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            }

            using (var form = new AdvancedReleaseSetupForm())
            {
                form.InitializeForm(exporters, job.IndexFields, m_Settings, docCollection, strDocumentNumber, strPageNumber);
                DialogResult result = form.ShowDialog();
                if (result != DialogResult.OK)
                {
                    return;
                }

                m_Settings = form.UpdateSettingsByControls();
            }
        }

        /// <summary>
        /// Customizes the settings without knowledge of any specific jobs.
        /// </summary>
        /// <param name="exporters">The exporters.</param>
        /// <param name="job">The job.</param>
        /// <param name="licenseData">The license data.</param>
        public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData)
        {
        }

        #endregion

        #region IProgressSupport Implementation

        /// <summary>
        /// Occurs when the converter wants to report its progress.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        /// <summary>
        /// This handler is invoked when converter reports its progress.
        /// </summary>
        /// <param name="sender">event source</param>
        /// <param name="e">data for handled event</param>
        private void ConverterProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, e);
            }
        }
        #endregion

        #region ICancelable Implementation

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        public void Cancel()
        {
            // A null converter fails the type test, so Cancel does nothing before StartRelease or
            // for converters that do not support cancelling.
            if (m_DocumentOutputConverter is ICancelable)
            {
                ((ICancelable)m_DocumentOutputConverter).Cancel();
            }
        }

        #endregion
    }
}
