using System;
using System.Linq;
using Galtarix.ReleaseLib;
using System.Windows.Forms;
using System.Xml.Serialization;
using Galtarix.Eclipse.Base;

namespace Galtarix.Eclipse.JobsManagement
{
  /// <summary>
  /// Result of export operation.
  /// </summary>
  public enum ExportResult
  {
    /// <summary>
    /// Job queued.
    /// </summary>
    Queued = 0,

    /// <summary>
    /// Job started, no status information reported
    /// </summary>
    Started = 1,

    /// <summary>
    /// Job in progress.
    /// </summary>
    InProgress = 2,

    /// <summary>
    /// Job succeeded.
    /// </summary>
    Succeeded = 3,

    /// <summary>
    /// Job failed.
    /// </summary>
    Failed = 4,

    /// <summary>
    /// Job in cancellation request state.
    /// </summary>
    Cancelling = 5,

    /// <summary>
    /// Job cancelled.
    /// </summary>
    Cancelled = 6
  }

  /// <summary>
  /// How an export is run, as opposed to the ExportResult states above.
  /// </summary>
  public enum ExportType
  {
    /// <summary>
    /// Values are set explicitly, so moving members leaves each number the same.
    /// </summary>
    Foreground = 0,
    Background = 1,
    AutoExport = 2
  }

    /// <summary>
    /// Tells listeners which single index-field setting changed, so they can react to that one and
    /// skip the rest.
    /// </summary>
    public enum IndexFieldSettingChangedType
    {
        /// <summary>
        /// CurrentIndexChanged is set apart from the members after it, each of which names one
        /// setting.
        /// </summary>
        CurrentIndexChanged = 0,
        ReadOnly = 1,
        ShowInDocTitle = 2,
        Label = 3,
        DefaultValue = 4,
        Format = 5,
        OnPage = 6,
        MinimumLength = 7,
        Sticky = 8,
        Require = 9,    
        Offset = 10,
        Zone = 11,
        ZoomScale = 12,
        AvailableValues = 13,
        /// <summary>
        /// FieldType = 14 is the highest value. New kinds added after it leave the existing numbers
        /// unchanged.
        /// </summary>
        FieldType = 14
    }

    /// <summary>
    /// Interface defines entry points for batch exports
    /// </summary>
    public interface IBatchExport
    {
        /// <summary>
        /// This method to update progress for release script
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ReleaseScriptProgressChanged(Object sender, ProgressChangedEventArgs e);

        /// <summary>
        /// Event handler for Async Export completing
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="args">Event arguments</param>
        void OnExportAsyncStarted(object sender, ExportAsyncCompletedEventArgs args);

        /// <summary>
        /// Basic implementation of PercentageProcessedHandler.
        /// Updates the job status display.
        /// </summary>
        /// <param name="sender">Object raising the event</param>
        /// <param name="args">Event Arguments</param>
        void OnPercentageProcessed(object sender, PercentageProcessedEventArgs args);

        /// <summary>
        /// Method called when document is successfully released
        /// </summary>
        /// <param name="item">default implementation will abort export.  Override to customize</param>
        /// <param name="theBatch">The batch being exported</param>
        /// <param name="docCount">Total Document Count</param>
        /// <param name="pageCount">Total Page Count</param>
        /// <param name="releasedDoc">Released Document Count</param>
        /// <param name="releasedPage">Released Page Count</param>
        void OnDocumentReleased(ExportDataItem item, DiskBatch theBatch, int docCount, int pageCount, int releasedDoc, int releasedPage);

        /// <summary>
        /// Method called when export of the batch is starting
        /// </summary>
        /// <param name="item">default implementation will abort export.  Override to customize</param>
        /// <param name="theBatch">The batch being exported</param>
        void OnReleaseBatchStarted(ExportDataItem item, DiskBatch theBatch);

        /// <summary>
        /// Method called when export has stopped on a particular batch
        /// </summary>
        /// <param name="item">default implementation will abort export.  Override to customize</param>
        /// <param name="theBatch">The batch being exported</param>
        /// <param name="result">The results from the release process</param>
        /// <param name="oExportErr">The exception that caused this</param>
        void OnReleaseBatchStopped(ExportDataItem item, DiskBatch theBatch, ReleaseResult result, Exception oExportErr);

        /// <summary>
        /// Updates progress to the database for the MENU_ITEM_BACKGROUND_EXECUTE
        /// </summary>
        /// <param name="docsDone">Current # of Exported Documents</param>
        /// <param name="pagesDone">Current # of Exported Pages</param>
        /// <param name="totalDocs">Total # of Exported Documents</param>
        /// <param name="totalPages">Total # of Exported Pages</param>
        /// <param name="currentDocPercentage">The percentage of current document export</param>
        /// <param name="totalPercentDone">The percentage of exporting all documents</param>
        void UpdateReleaseScriptProgress(int docsDone, int pagesDone, int totalDocs, 
                                                                                int totalPages, double currentDocPercentage,
                                                                                double totalPercentDone);

                /// <summary>
        /// This method gets called when the batch export needs to be cancelled.  Override to properly handle other ways.
        /// </summary>
        /// <returns>returns true if stop is requested</returns>
        bool IsStopCurrentBatchExport();

        /// <summary>
        /// This method gets called when the batch export needs to be cancelled.  Override to properly handle other ways.
        /// </summary>
        /// <returns>returns true if stop is requested</returns>
        bool IsStopDocumentExport();
    }

}
