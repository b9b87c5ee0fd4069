/*
 * Exports a batch page by page through an ordered set of calls from the host. StartRelease runs
 * once, then for each batch StartBatch, for each document StartDocument, Release(IPage) per page
 * and EndDocument, then EndBatch and finally EndRelease. StartRelease picks from the exporters the
 * page converter, the batch header generator and either a per-document or a batch-wide index
 * generator, as the settings choose; later calls reuse them. Per-document state is reset in
 * StartDocument and read by Release and CreateOutputFileName, while the shared release data
 * dictionary gathers the batch name, release path and each page's output file for the generators.
 * A failed result deletes that level's outputs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.AdvancedSinglePageRelease
{
	/// <summary>
	/// Its fields carry state from one ordered call to the next, so one instance serves one release
	/// at a time.
	/// </summary>
	public class AdvancedReleaseScript : IReleaseScript2, IReleaseScript, ICancelable, IProgressSupport
	{
		/// <summary>
		/// Constant value returned by Id, so every instance reports the same identity.
		/// </summary>
		private static readonly Guid m_Id = new Guid("{25A3B41E-43EF-4e92-8120-52282EAA063B}");
		private string m_BatchName;
		private int m_DocumentNumber;
		private string m_BatchHeaderFileName;
		private string m_BatchIndexFileName;
		private string m_DocumentIndexFileName;
		/// <summary>
		/// Per-document index files written in the current batch, each listed once; cleared in
		/// StartBatch.
		/// </summary>
		private readonly List<string> m_DocumentIndexFileNames = new List<string>();
		/// <summary>
		/// Dictionary handed over by the host in StartRelease; this class adds ReleasePath,
		/// BatchName and one PageOutputFileName entry per page to it, and passes it to the index
		/// and header generators.
		/// </summary>
		private IDictionary<string, string> m_ReleaseData;
		private IBatchHeaderGenerator m_BatchHeaderGenerator;
		private IBatchIndexGenerator m_BatchIndexGenerator;
		private IDocumentIndexGenerator m_DocumentIndexGenerator;
		private IPageOutputConverter m_PageOutputConverter;
		/// <summary>
		/// Handle returned by StartIndex, which must be passed back to EndIndex in EndBatch.
		/// </summary>
		private object m_BatchIndexGeneratorHandle;
		private ReleaseSettings m_Settings = new ReleaseSettings();
		/// <summary>
		/// Page files of the current document, kept so EndDocument can delete them when the
		/// document fails.
		/// </summary>
		private readonly List<string> m_PageOutputFileNames = new List<string>();
		private IPageOutputConverter m_TiffOutputConverter;
		/// <summary>
		/// Set per page in Release(IPage): true only for a 1-bit image with the converter whose Id
		/// is id_TIFF; it switches which converter's extension CreateOutputFileName uses.
		/// </summary>
		private bool _isConvertToTiff;
		private int _totalFiles;
		private int _filesDone;
		private bool m_bUseFolderSeparatorFromIndexValue;
		/// <summary>
		/// Index values of the current document, copied once in StartDocument and used in every
		/// page name.
		/// </summary>
		private string[] m_IndexValues;

		public AdvancedReleaseScript()
		{
			AppSettingsManager manager = AppSettingsManager.GetInstance();
			// The flag is copied once here, so later changes to the application settings do not
			// reach this instance.
			m_bUseFolderSeparatorFromIndexValue = manager.UseFolderSeparatorFromIndexValue;
			// The default folders are in their stored form (%Desktop%); a job whose settings were
			// never stored releases with these, so they are kept in UI form as loaded ones are.
			ConvertPathsToUI();
		}
		/// <summary>
		/// Implementation of the <b>IReleaseScript</b> interface property
		/// </summary>
		public Guid Id
		{
			get
			{
				return m_Id;
			}
		}

		/// <summary>
		/// Implementation of the <b>IReleaseScript</b> interface property
		/// </summary>
		public string Name
		{
			get
			{
				return Properties.Resources.ScriptName;
			}
		}
		/// <summary>
		/// Implementation of the <b>IReleaseScript</b> interface property
		/// </summary>
		public string Description
		{
			get
			{
				return Properties.Resources.ScriptDescription;
			}
		}
		/// <summary>
		/// Implementation of the <b>IReleaseScript</b> interface property
		/// </summary>
		public ReleaseMode WorkingMode
		{
			get
			{
				return ReleaseMode.SinglePage;
			}
		}
		/// <summary>
		/// Implementation of the <b>IReleaseScript</b> interface method.
		/// </summary>
		public bool IsSupported(ReleaseMode mode)
		{
			return mode == ReleaseMode.SinglePage;
		}

		public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
		{
			return StartRelease(exporters, indexFields, releaseData, null);
		}

		public object StartRelease(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData, IApplication licenseData)
		{
			m_BatchHeaderGenerator = Utilities.LocateDefaultBatchHeaderGenerator(exporters);
			m_PageOutputConverter = Utilities.Locate<IPageOutputConverter>(exporters, m_Settings.Images_FileTypeId);
			// This converter is found by a fixed id and may be absent; it is only used while
			// _isConvertToTiff is true.
			m_TiffOutputConverter = Utilities.Locate<IPageOutputConverter>(exporters, new Guid("{DE32AE85-FF8D-42e5-A8E7-D8EF23684E27}"));

			// locate the out indexing file
			if (m_Settings.DocumentIndex_PerDocument)
			{
				// Only the generator for the chosen index mode is looked up; the check below does
				// not require the other one.
				m_DocumentIndexGenerator = Utilities.Locate<IDocumentIndexGenerator>(exporters, m_Settings.DocumentIndex_FileTypeId);
			}
			else
			{
				m_BatchIndexGenerator = Utilities.Locate<IBatchIndexGenerator>(exporters, m_Settings.DocumentIndex_FileTypeId);
			}

			if (m_PageOutputConverter == null)
			{
				throw new Exception(Properties.Resources.Error_ConverterNotFound);
			}
			// Fails if the header generator is missing, or if the index generator for the active
			// mode is missing.
			if (m_BatchHeaderGenerator == null || (m_BatchIndexGenerator == null && !m_Settings.DocumentIndex_PerDocument) || (m_DocumentIndexGenerator == null && m_Settings.DocumentIndex_PerDocument))
			{
				throw new Exception(Properties.Resources.Error_IndexGeneratorNotFound);
			}

			m_BatchHeaderGenerator.WorkingMode = ReleaseMode.SinglePage;

			if (m_BatchIndexGenerator != null)
				m_BatchIndexGenerator.WorkingMode = ReleaseMode.SinglePage;

			if (m_DocumentIndexGenerator != null)
				m_DocumentIndexGenerator.WorkingMode = ReleaseMode.SinglePage;

			m_ReleaseData = releaseData;
			// No handle is needed; the state lives in the fields instead.
			return null;
		}

		public object StartBatch(IBatch batch)
		{
			// The images folder is checked per batch, before any file is created for it.
			if (string.IsNullOrEmpty(m_Settings.Images_ReleasePath))
			{
				throw new Exception(Properties.Resources.Error_MissingImagesReleaseFolder);
			}

			m_BatchName = batch.Name;
			// Written before any generator runs, so the header and index templates can read these
			// entries.
			m_ReleaseData["ReleasePath"] = m_Settings.Images_ReleasePath;
			m_ReleaseData["BatchName"] = m_BatchName;

			// prepare the header electronic file
			if (m_Settings.BatchHeader_IsCreated)
			{
				m_BatchHeaderFileName = Utilities.BuildFullBatchHeaderName(m_BatchName, m_Settings); 
				// An existing header file stops the batch rather than being overwritten; unlike
				// the index names, this name is not made unique.
				if (File.Exists(m_BatchHeaderFileName))
				{
					throw new Exception(string.Format(Properties.Resources.Error_FileAlreadyExists, m_BatchHeaderFileName));
				}
			}
			else
			{
				m_BatchHeaderFileName = string.Empty;
			}

			if (!m_Settings.DocumentIndex_PerDocument && m_Settings.DocumentIndex_IsCreated)
			{
				// GetTempFileName creates an empty file; it is deleted so that only the unused
				// name goes to StartIndex.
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

			m_DocumentIndexFileNames.Clear();

			return null;
		}

		public void Release(IDocument doc)
		{
		}
		
		/// <summary>
		/// Builds the page's path from the folder name pattern, batch name, document number, page
		/// number, the page's InputFileName property when it is an IPageEx, and the index values,
		/// then puts it under the release folder with a converter extension and makes it unique.
		/// </summary>
		private string CreateOutputFileName(IPage page)
		{
			// A null page gives page number 0 and no input file name.
			int pageNumber = 0;
			string sFileName = string.Empty;
			if (page != null)
			{
				pageNumber = page.Number;
				if (page is IPageEx)
				{
					IPageEx pageEx = page as IPageEx;
					if (pageEx.Properties != null && pageEx.Properties.ContainsKey("InputFileName"))
					{
						sFileName = pageEx.Properties["InputFileName"];
					}
				}
			}
			string fileName = DefaultName.CalculateDefaultName(m_Settings.DocumentFolderName, m_BatchName, m_DocumentNumber, pageNumber, sFileName, m_IndexValues, this.m_bUseFolderSeparatorFromIndexValue);

			// Leading separators are stripped because Path.Combine returns a rooted second part
			// unchanged; for example "\Doc1\p1" becomes "Doc1\p1" and lands under the release path
			// instead of the drive root.
			while (!string.IsNullOrEmpty(fileName) && (fileName.StartsWith(@"\") || fileName.StartsWith(@"/")))
				fileName = fileName.TrimStart(new char[] { '\\', '\\', '/' });
			
			// In TIFF mode the name gets the TIFF converter's extension, so the uniqueness check
			// below is made against the name the file ends up with after the swap in
			// Release(IPage).
			var finalFileName = Path.Combine(m_Settings.Images_ReleasePath, 
											 Utilities.BuildName(fileName, 
																 !_isConvertToTiff ? m_PageOutputConverter.DefaultExtension : m_TiffOutputConverter.DefaultExtension));

			var folder = Path.GetDirectoryName(finalFileName);
			// The calculated name may hold subfolders, so the folder is created before any file
			// goes into it.
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}

			var uniqueFileName = Utilities.UniqueFileName(finalFileName);

			if (_isConvertToTiff)
			{
				// The TIFF extension is swapped back for the page converter's one, because that
				// converter writes the file; the swap is skipped if the extension is not found
				// past position 0.
				var extensionIndex = uniqueFileName.LastIndexOf(m_TiffOutputConverter.DefaultExtension, StringComparison.CurrentCultureIgnoreCase);
				if (extensionIndex > 0)
				{
					uniqueFileName=uniqueFileName.Substring(0, extensionIndex);
					uniqueFileName=uniqueFileName+m_PageOutputConverter.DefaultExtension;
				}
			}

			return uniqueFileName;
		}

		public object StartDocument(IDocument doc)
		{
			// Resets the TIFF switch so nothing from the previous document carries over.
			_isConvertToTiff = false;

			m_DocumentNumber = doc.Number;
			_totalFiles = doc.PageCount;
			_filesDone = 0;
			// Index values are copied once here, so page naming does not call back into the
			// document for every page.
			m_IndexValues = new string[doc.IndexDataCount];
			for (int i = 0; i < doc.IndexDataCount; i++)
			{
				m_IndexValues[i] = doc.GetIndexDataValue(i); 
			}
			
			// prepare the document electronic index file
			if (m_Settings.DocumentIndex_IsCreated && m_Settings.DocumentIndex_PerDocument)
			{
				// The name uses the batch name, document number and the value of the index field
				// chosen in the settings.
				m_DocumentIndexFileName = Utilities.BuildFullDocumentIndexName(m_BatchName, doc.Number.ToString(), doc.GetIndexDataValue(m_Settings.DocumentIndex_NameUsingIndexField), m_Settings);
				m_DocumentIndexFileName = Utilities.UniqueFileName(m_DocumentIndexFileName);
				if (File.Exists(m_DocumentIndexFileName))
				{
					throw new Exception(string.Format(Properties.Resources.Error_FileAlreadyExists, m_DocumentIndexFileName));
				}
			}
			else
			{
				m_DocumentIndexFileName = string.Empty;
			}

			// Only this document's pages are listed, so a failure deletes just its own files.
			m_PageOutputFileNames.Clear();
			return null;
		}

		/// <summary>
		/// Description copied from IReleaseScript
		/// </summary>
		public void Release(IPage page)
		{
			var id_TIFF = new Guid("{CD232002-0FA5-4d13-BC79-10722434B54A}");

			// Reads the page's current image; every branch sets the flag, so one page's choice
			// never carries to the next.
			if (new ImageInfo(page.OutputFileName).BitsPerSample == 1)
			{
				if (m_PageOutputConverter.Id.Equals(id_TIFF))
				{
					_isConvertToTiff = true;
				}
				else
				{
					_isConvertToTiff = false;
				}
			}
			else
			{
				_isConvertToTiff = false;			
			}

			var outputFileName = CreateOutputFileName(page);
			if (!File.Exists(outputFileName))
			{
				// An empty file is placed at the name before Convert runs.
				Utilities.TryCreateFile(outputFileName);
			}
			m_PageOutputConverter.Convert(page, outputFileName);
			if (_isConvertToTiff)
			{
				string result2 = outputFileName;
				// After conversion the TIFF-extension name is checked; if such a file exists and
				// differs from the name used, it becomes the page's recorded output.
				var extensionIndex = outputFileName.LastIndexOf(m_PageOutputConverter.DefaultExtension, StringComparison.CurrentCultureIgnoreCase);
				if (extensionIndex > 0)
				{
					result2=result2.Substring(0, extensionIndex);
					result2 = result2 + m_TiffOutputConverter.DefaultExtension;
				}
				if(File.Exists(result2) && result2 != outputFileName)
				{
					// The empty file made for the page's name above holds no page.
					File.Delete(outputFileName);
					outputFileName = result2;
				}
			}

			// Recorded so EndDocument can remove it if the document fails.
			m_PageOutputFileNames.Add(outputFileName);

			// The key holds both numbers; document 3, page 2 gives "PageOutputFileName[3][2]".
			m_ReleaseData[string.Format("PageOutputFileName[{0:D}][{1:D}]", m_DocumentNumber, page.Number)] = outputFileName;

			// raise progress event, with updated values
			_filesDone++;
			// With 4 pages, the second page reports (2, 4); the event fires once per page.
			OnProgressChanged(_filesDone, _totalFiles);
		}
		/// <summary>
		/// Implementation of the <b>IReleaseScript</b> interface method.
		/// </summary>
		public void EndDocument(IDocument doc, object handle, ReleaseResult result)
		{
			// Cleared so no TIFF state outlives the document.
			_isConvertToTiff = false;

			// check the result and behave according
			if (result != ReleaseResult.Succeeded)
			{
				// on failure, delete any output file that was created
				foreach (string fileName in m_PageOutputFileNames)
				{
					if (File.Exists(fileName))
					{
						File.Delete(fileName);
					}
				}
			}
			else
			{
				// handle the release
				if (!string.IsNullOrEmpty(m_BatchIndexFileName))
				{
					// Only documents that succeed are appended, so a failed document never appears
					// in the batch index.
					m_BatchIndexGenerator.AppendIndex(doc, m_BatchIndexFileName);
				}
				if (!string.IsNullOrEmpty(m_DocumentIndexFileName))
				{
					// The per-document index name can point into a folder that does not exist yet.
					string folder = Path.GetDirectoryName(m_DocumentIndexFileName);
					if (!Directory.Exists(folder))
					{
						Directory.CreateDirectory(folder);
					}

					m_DocumentIndexGenerator.CreateIndex(doc, m_ReleaseData, m_DocumentIndexFileName);
					// Keeps the list free of duplicates if a name repeats.
					if (!m_DocumentIndexFileNames.Contains(m_DocumentIndexFileName))
					{
						m_DocumentIndexFileNames.Add(m_DocumentIndexFileName);
					}
				}
			}
		}
		/// <summary>
		/// Description copied from IReleaseScript
		/// </summary>
		public void EndBatch(IBatch batch, object handle, ReleaseResult result)
		{
			if (!string.IsNullOrEmpty(m_BatchIndexFileName))
			{
				// EndIndex runs whatever the result, before the temporary file is moved.
				m_BatchIndexGenerator.EndIndex(m_BatchIndexGeneratorHandle, result, m_BatchIndexFileName);
			}

			if (m_Settings.DocumentIndex_IsCreated && !m_Settings.DocumentIndex_PerDocument && File.Exists(m_BatchIndexFileName))
			{
				string tempFilename = m_BatchIndexFileName;

				// The temporary index is moved to its final, unique name; the copy overwrites and
				// the temporary file is then removed.
				m_BatchIndexFileName = Utilities.BuildFullBatchIndexName(m_BatchName, m_Settings);
				m_BatchIndexFileName = Utilities.UniqueFileName(m_BatchIndexFileName);

				// move final file into proper folder
				try
				{
					var outputFolder = Path.GetDirectoryName(m_BatchIndexFileName);
					if (!Directory.Exists(outputFolder))
					{
						Directory.CreateDirectory(outputFolder);
					}

					File.Copy(tempFilename, m_BatchIndexFileName, true);
					File.Delete(tempFilename);
				}
				catch (Exception)
				{
					throw;
				}
			}

			// check the result and behave according
			if (result != ReleaseResult.Succeeded)
			{
				// on failure, delete any output file that was created
				if (File.Exists(m_BatchIndexFileName))
				{
					File.Delete(m_BatchIndexFileName);
				}
				if (!string.IsNullOrEmpty(m_BatchIndexFileName))
				{
					Utilities.DeleteIfEmpty(Path.GetDirectoryName(m_BatchIndexFileName));
				}
			}
			else
			{
				// handle the release
				if (!string.IsNullOrEmpty(m_BatchHeaderFileName))
				{
					// The header is written only on success and last, so it sees every page entry
					// added to the release data during the batch.
					string folder = Path.GetDirectoryName(m_BatchHeaderFileName);
					if (!Directory.Exists(folder))
					{
						Directory.CreateDirectory(folder);
					}

					m_BatchHeaderGenerator.CreateHeader(batch, m_ReleaseData, m_BatchHeaderFileName);
				}
			}
		}

		public void EndRelease(object handle, ReleaseResult result)
		{
			// delete empty directories created by the release process, if any
			if (result != ReleaseResult.Succeeded)
			{
				// On failure only the release folder itself is removed, and only if it is empty.
				Utilities.DeleteIfEmpty(m_Settings.Images_ReleasePath);
			}
		}

		public void SerializeSettings(Stream output)
		{
			// Paths are switched to their stored form just for writing, then back, so the settings
			// in memory stay in UI form.
			ConvertPathsToFile();
			Serialization.Write<ReleaseSettings>(output, m_Settings);
			ConvertPathsToUI();
		}

		public void DeserializeSettings(Stream input)
		{
			try
			{
				// A null result or any read error falls back to default settings;
				// UpdateByOldValues runs in both cases.
				m_Settings = Serialization.Read<ReleaseSettings>(input) ?? new ReleaseSettings();
				ConvertPathsToUI();
			}
			catch
			{
				m_Settings = new ReleaseSettings();
			}

			m_Settings.UpdateByOldValues();
		}

		private void ConvertPathsToFile()
		{
			// The true argument gives the stored form; ConvertPathsToUI passes false to reverse
			// it.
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

		public void Setup(IList<IExporter> exporters, IIndexField[] indexFields, IDictionary<string, string> releaseData)
		{
			// Current document and page numbers come from the release data when present, otherwise
			// empty strings; the settings are replaced only when the dialog returns OK.
			var setupForm = new AdvancedReleaseSetupForm();
			string currentDocumentNumber = string.Empty;
			string currentPageNumber = string.Empty;
			if (releaseData.ContainsKey("CurrentDocumentNumber"))
			{
				currentDocumentNumber = releaseData["CurrentDocumentNumber"];
			}
			if (releaseData.ContainsKey("CurrentPageNumber"))
			{
				currentPageNumber = releaseData["CurrentPageNumber"];
			}

			// When the stored language differs from the current UI culture, the folder name
			// pattern is translated and the language updated, so the dialog shows it in the
			// current language.
			if (!string.IsNullOrEmpty(m_Settings.Language) && m_Settings.Language != System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
			{
				m_Settings.DocumentFolderName = FormatLanguagesManager.GetInstance(DefaultIndexValue.DefaultAvailableValues).ConvertDefaultToCurrentLanguage(m_Settings.DocumentFolderName, m_Settings.Language);
				m_Settings.Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			}

			setupForm.InitializeForm(exporters, indexFields, m_Settings, currentDocumentNumber, currentPageNumber);
			var dialogResult = setupForm.ShowDialog();
			if (dialogResult == DialogResult.OK)
			{
				m_Settings = setupForm.UpdateSettingsByControls();
			}
		}

		public void Setup(IList<IExporter> exporters, IJob job, IDictionary<string, string> releaseData, IApplication licenseData)
		{
			List<IDocument> documentCollection = null;
			string currentDocumentNumber = string.Empty;
			string currentPageNumber = string.Empty;
			if (releaseData.ContainsKey("CurrentBatchName"))
			{
				// Documents are fetched from 1 to DocumentCount; the collection stays null if the
				// batch is missing or empty.
				var currentBatch = job.GetBatch(releaseData["CurrentBatchName"]);
				if (currentBatch != null && currentBatch.DocumentCount > 0)
				{
					documentCollection = new List<IDocument>();
					for (int i = 1; i <= currentBatch.DocumentCount; i++)
					{
						documentCollection.Add(currentBatch.GetDocument(i));
					}
				}
			}
			if (releaseData.ContainsKey("CurrentDocumentNumber"))
			{
				currentDocumentNumber = releaseData["CurrentDocumentNumber"];
			}
			if (releaseData.ContainsKey("CurrentPageNumber"))
			{
				currentPageNumber = releaseData["CurrentPageNumber"];
			}

			if (!string.IsNullOrEmpty(m_Settings.Language) && m_Settings.Language != System.Threading.Thread.CurrentThread.CurrentUICulture.Name)
			{
				m_Settings.DocumentFolderName = FormatLanguagesManager.GetInstance(DefaultIndexValue.DefaultAvailableValues).ConvertDefaultToCurrentLanguage(m_Settings.DocumentFolderName, m_Settings.Language);
				m_Settings.Language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
			}

			// The dialog is disposed when the block ends, whatever the result.
			using (var setupDialog = new AdvancedReleaseSetupForm())
			{
				setupDialog.InitializeForm(exporters, job.IndexFields, m_Settings, documentCollection, currentDocumentNumber, currentPageNumber);
				var dialogResult = setupDialog.ShowDialog();
				if (dialogResult == DialogResult.OK)
				{
					m_Settings = setupDialog.UpdateSettingsByControls();
				}
			}
		}

		public void CustomizeSettings(IList<IExporter> exporters, IJob job, IApplication licenseData)
		{

		}
		/// <summary>
		/// Implementation of the <b>ICancelable</b> interface method.
		/// </summary>
		public void Cancel()
		{
			// Cancellation only reaches the page converter, and only if it supports ICancelable;
			// otherwise nothing happens.
			var cancelableConverter = m_PageOutputConverter as ICancelable;
			if (cancelableConverter != null)
				cancelableConverter.Cancel();
		}

		public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
		/// <summary>
		/// Raised synchronously on the calling thread; with no subscribers nothing happens.
		/// </summary>
		private void OnProgressChanged(int nProcessed, int nTotal)
		{
			if (ProgressChanged != null)
			{
				ProgressChanged(this, new ProgressChangedEventArgs(nProcessed, nTotal));
			}
		}
	}
}
