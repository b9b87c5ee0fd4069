/*
 * Fetches each page's output image into storage before release, and only in ScanProcessing mode;
 * in any other mode all three overloads do nothing. The batch overload calls the document
 * overload, which calls the page overload. The caller sets the public CancelPreparingOutputImages
 * field to stop a document's loop between pages; this class never resets it.
 */
using System.IO;
using Galtarix.Eclipse;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.VRS.UI.Common;
using Galtarix.VRS.UI.Common.Tools.Exceptions;

namespace Galtarix.Eclipse.JobsManagement
{
	/// <summary>
	/// Contains helpful wrappers for export.
	/// </summary>
	public class BatchExportHelper
	{
		#region Public Methods
		public bool CancelPreparingOutputImages = false;
		public void PrepareOutputImages(DiskBatch batch)
		{
			if (Storage.AppMode == Galtarix.Eclipse.EclipseStorage.AppMode.ScanProcessing)
			{
				foreach (DiskDocument doc in batch.Documents)
				{
					PrepareOutputImages(doc, batch.BatchPath);
				}
			}
		}

		public void PrepareOutputImages(DiskDocument doc, string batchPath)
		{
			if (Storage.AppMode == Galtarix.Eclipse.EclipseStorage.AppMode.ScanProcessing)
			{
				foreach (DiskPage page in doc.Pages)
				{
					if (CancelPreparingOutputImages)
						break;

					PrepareOutputImages(page, batchPath);
				}
			}
		}

		public void PrepareOutputImages(DiskPage page, string batchPath)
		{
			if (Storage.AppMode == Galtarix.Eclipse.EclipseStorage.AppMode.ScanProcessing)
			{
				// Locking on the page's SyncRoot serializes image fetches for that page with other
				// code that locks the same object.
				lock (page.SyncRoot)
				{
					// In case the job is renamed while the release is in progress.
					Storage.GetImage(StorageMode.Auto).GetPageImage(page.OfBatch.OfJob.Name, batchPath, Path.GetFileName(page.OutputFileName), PageMetaData.Default);
				}
			}
		}
		#endregion
	}
}
