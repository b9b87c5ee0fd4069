/*
 * Builds in memory the ImportSession object tree that the classes in ImportSession.cs map to XML,
 * using one shared connector instance. CreateInstance must run before GetInstance. The arrays it
 * makes start with empty slots for the caller to fill. A batch gets slots for its documents, which
 * take CreateXMLAIDocumentSettings results. Each finished batch is appended with
 * AddXMLAIBatchSettings, which swaps in a larger session.
 */
using Galtarix.VRS.UI.Common.Tools;
using System;

namespace Galtarix.Eclipse.AscentCaptureRelease
{
	public class AscentCaptureConnector
	{
		/// <summary>
		/// Null until the first CreateInstance call; later calls keep this same object.
		/// </summary>
		private static AscentCaptureConnector m_ascentCaptureConnector = null;

		#region public methods	
		public static void CreateInstance()
		{
			if (m_ascentCaptureConnector == null)
			{
				m_ascentCaptureConnector = new AscentCaptureConnector();
			}
		}

		public static AscentCaptureConnector GetInstance()
		{
			if (m_ascentCaptureConnector == null)
			{
				// Reached when GetInstance runs before any CreateInstance.
				throw new Exception(Galtarix.Eclipse.AscentCaptureRelease.Properties.Resources.Error_NotInitialized);
			}
			return m_ascentCaptureConnector;
		}
		#endregion

		#region

		// NOTE: Connector will encapsulate methods to CREATE/INSTALL batches to AC. Currently, this connector uses
		// XMLAI/XML Auto Import mechanism to make a Batch using XML file.
		// In order to provide lower-batch-size firest, we are to support textmode, rather than binary mode.
		protected internal ImportSession CreateXMLAIImportSessionSettings(int batchCount)
		{
			ImportSession toSettings = new ImportSession();
			toSettings.DeleteBatchOnError = "1"; // Delete Batch on Error
			// Holds batchCount null slots: 0 gives an empty array, and a negative count throws
			// OverflowException.
			toSettings.Batches = new ImportSessionBatchesBatch[batchCount];
			return toSettings;
		}

		/// <summary>
		/// Grows the array by one on each call. With 2 batches, tmp gets 3 slots: slots 0 and 1 are
		/// copied and the new batch lands in slot 2. Batches must not be null. Only Batches is
		/// carried over, so other attributes set on the old session are not in the replacement
		/// handed back through ref.
		/// </summary>
		protected internal void AddXMLAIBatchSettings(ImportSessionBatchesBatch currentBatchSettings, ref ImportSession toImportSessionSettings)
		{
			ImportSession tmp = CreateXMLAIImportSessionSettings(toImportSessionSettings.Batches.Length + 1);
			for (int i = 0; i < toImportSessionSettings.Batches.Length; i++) tmp.Batches.SetValue(toImportSessionSettings.Batches[i], i);
			tmp.Batches.SetValue(currentBatchSettings, toImportSessionSettings.Batches.Length);
			toImportSessionSettings = tmp;
		}

		protected internal ImportSessionBatchesBatch CreateXMLAIBatchSettings(string batchName, string batchClassName, int documentCount)
		{
			ImportSessionBatchesBatch settings = new ImportSessionBatchesBatch();
			settings.Name = batchName;
			settings.BatchClassName = batchClassName;
			// Slots start null for the caller to fill.
			settings.Documents = new ImportSessionBatchesBatchDocumentsDocument[documentCount];
			return settings;
		}

		protected internal ImportSessionBatchesBatchDocumentsDocument CreateXMLAIDocumentSettings(Galtarix.Eclipse.Base.IDocument document, string fullImageFileName, ReleaseSettings settings)
		{
			ImportSessionBatchesBatchDocumentsDocument temp = new ImportSessionBatchesBatchDocumentsDocument();
			temp = new ImportSessionBatchesBatchDocumentsDocument();

			// Option 1 uses a fixed name. Option 2 reads the document's index data under the
			// DocumentFormTypeUsedAsIndexField key, with null mapped to empty. Any other value,
			// including the default 0, leaves FormTypeName null.
			if (settings.DocumentFormTypeOption == 1)
			{
				temp.FormTypeName = settings.DocumentFormTypeSpecifiedName;
			}
			else if (settings.DocumentFormTypeOption == 2)
			{
				temp.FormTypeName = document.GetIndexDataValue(settings.DocumentFormTypeUsedAsIndexField) == null ? string.Empty : document.GetIndexDataValue(settings.DocumentFormTypeUsedAsIndexField);
			}

			// Every document gets exactly one page, pointing at the given image file.
			temp.Pages = new ImportSessionBatchesBatchDocumentsDocumentPagesPage[1];
			temp.Pages[0] = new ImportSessionBatchesBatchDocumentsDocumentPagesPage();

			temp.Pages[0].ImportFileName = fullImageFileName;

			// Getting the Index Data...
			if (document.IndexDataCount > 0)
			{
				// One entry per index data item, in the same order, with the label as the name.
				// With no items IndexFields stays null.
				temp.IndexFields = new ImportSessionBatchesBatchDocumentsDocumentIndexFieldsIndexField[document.IndexDataCount];
				for (int i = 0; i < document.IndexDataCount; i++)
				{
					ImportSessionBatchesBatchDocumentsDocumentIndexFieldsIndexField indexField = new ImportSessionBatchesBatchDocumentsDocumentIndexFieldsIndexField();
					indexField.Name = document.GetIndexDataLabel(i);
					indexField.Value = document.GetIndexDataValue(i) == null ? string.Empty : document.GetIndexDataValue(i);
					temp.IndexFields.SetValue(indexField, i);
				}
			}
			return temp;
		}
		#endregion
	}
}
