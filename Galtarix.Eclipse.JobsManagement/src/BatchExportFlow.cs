/*
 * Exports one batch through a release script. It checks that the batch is ready, loads the script
 * settings and starts image storage. It then drives the script through StartRelease, StartBatch, a
 * per-document release, EndBatch and EndRelease. Each document goes to ExportMultiPage or
 * ExportSinglePage, chosen by the script's working mode. Those two methods share the counters and
 * result state with Export through ref parameters, and a true return stops the document loop. A
 * failure at any nesting level sets releaseResult to Failed, stores the fault on the returned
 * result and puts the exception in releaseErr. Nested finally blocks still run the End calls,
 * terminate storage and raise the stopped notification.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Storage;
using Galtarix.VRS.UI.Common;
using Galtarix.VRS.UI.Common.Tools.Exceptions;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Main exporting subsystem.
    /// Based on JobsManager to expose methods relevant only to releasing.
    /// </summary>
    public class BatchExportFlow
    {
        public BatchExportFlow()
        { }

        public RemoteExportResult Export(DiskJob job,
            DiskBatch TheBatch,
            IReleaseScript TheScript,
            List<IReleaseScript> scriptList,
            List<IExporter> TheExporters,
            EclipseLicenseLevel licenseLevel,
            ExportLicenseData ExportLicenseData,
            IDictionary<string, string> TheReleaseData,
            ExportDataItem exportDataItem,
            BatchExportHelper batchExportHelper,
            IBatchExport iBatchExport,
            ref Exception releaseErr,
            ref ReleaseResult releaseResult)
        {
            // The result starts as InProgress. The switch after the loop overwrites it, or any of
            // the catch blocks does.
            RemoteExportResult exportResult = new RemoteExportResult(exportDataItem, new RemoteExportTaskStatus(ExportResult.InProgress));

            // This flag is true when the script raises its own progress events. ExportMultiPage
            // raises percentage events only when it is false, while ExportSinglePage raises them
            // only when it is true.
            bool isProgressSupport = false;

            int totalDocs = 0, totalPages = 0, docsDone = 0, pagesDone = 0;
            double totalPercentDone, currentDocPercentage;

            // Storage is terminated only when Initialize returned. A failure in the readiness
            // check or in the settings step therefore leaves storage untouched.
            bool bImageAccessStarted = false;
            try
            {
                // An exception here reaches the outermost catch and is reported as a failed export
                // before storage or the script is used.
                JobsManager.IsBatchReadyToBeExported(TheBatch, job, licenseLevel);

                if (TheScript is IProgressSupport)
                {
                    isProgressSupport = true;
                    ((IProgressSupport)TheScript).ProgressChanged += iBatchExport.ReleaseScriptProgressChanged;
                }
                JobsManager.DeserializeScriptSettings(TheScript, TheExporters, job.CurrentReleaseScriptData);

                // StartRelease receives the index fields as a separate array typed as the
                // interface.
                var iIndexFields = new IIndexField[job.IndexFields.Length];
                job.IndexFields.CopyTo(iIndexFields, 0);

                // For an IReleaseScript2 the mode is read again after StartRelease, so any change
                // made during customization or start is the one that is used.
                ReleaseMode workingMode = TheScript.WorkingMode;

                ImageStorage.Initialize();
                bImageAccessStarted = true;

                iBatchExport.OnReleaseBatchStarted(exportDataItem, TheBatch);

                // This stays null if StartRelease throws, and EndRelease in the finally block then
                // receives null.
                object releaseState = null;
                try
                {
                    if (TheScript is IReleaseScript2)
                    {
                        ((IReleaseScript2)TheScript).CustomizeSettings(TheExporters, TheBatch.OfJob, ExportLicenseData);
                        releaseState = ((IReleaseScript2)TheScript).StartRelease(TheExporters, iIndexFields, TheReleaseData, ExportLicenseData);
                        workingMode = TheScript.WorkingMode;
                    }
                    else
                    {
                        releaseState = TheScript.StartRelease(TheExporters, iIndexFields, TheReleaseData);
                    }

                    // Computed once for the batch. It decides whether the compression process
                    // memory check runs before documents or pages.
                    bool isPDF_Or_PDFAImageTypeSelected = RemotePDFCompressionProcess.IsPDF_Or_PDFAImageTypeSelected(JobsManager.IsReleaseScriptKCEC(TheScript.Id), job);
                    object batchState = null;
                    try
                    {
                        batchState = TheScript.StartBatch(TheBatch);

                        if (JobsManager.IsReleaseScriptKCEC(TheScript.Id))
                        {
                            //  Update the batch XML even in case where DocumentSeparation is absent but HierarchyObjects created.
                            JobsManager.AssignDocumentIDs(TheBatch);
                        }

                        // reset export event status
                        iBatchExport.OnExportAsyncStarted(this, new ExportAsyncCompletedEventArgs(exportDataItem, new RemoteExportTaskStatus(ExportResult.Started)));

                        // The totals come from the batch. docsDone and pagesDone carry running
                        // progress across documents through the ref parameters.
                        docsDone = 0; pagesDone = 0; totalDocs = TheBatch.DocumentCount; totalPages = TheBatch.PageCount; totalPercentDone = 0.0f; currentDocPercentage = 0.0f;
                        for (int i = 0; i < TheBatch.Documents.Count; i++)
                        {
                            DiskDocument doc = TheBatch.Documents[i];
                            // A stop request is polled before each document, so the next document
                            // is never started once a stop is seen. The result becomes Cancelled.
                            if (iBatchExport.IsStopCurrentBatchExport())
                            {
                                releaseResult = ReleaseResult.Cancelled;
                                break;
                            }

                            // The flag is set only for documents that have pages. The finally
                            // block further down clears it for every document, so the first sheet
                            // is hidden only while the release runs.
                            if (job.Profile.DeleteFirstPageWhenReleasing && doc.PageCount > 0)
                            {
                                doc.IsTemporaryDeleteFirstSheet = true;
                            }

                            // This document's share of the batch pages, for example 5 of 20 gives
                            // 0.25. ExportSinglePage adds it to totalPercentDone. With zero total
                            // pages the double division gives NaN or infinity rather than
                            // throwing.
                            currentDocPercentage = ((double)doc.PageCount / totalPages);
                            if (workingMode == ReleaseMode.MultiPage)
                            {
                                // The memory check runs on every Nth document index, for example
                                // with N = 10 on documents 0, 10 and 20. If N is 0 the modulo
                                // throws DivideByZeroException, which the inner catch reports as a
                                // failure.
                                if (isPDF_Or_PDFAImageTypeSelected && i % AppSettingsManager.GetInstance().NumberOfDocsOrPagesCheckedForCompressionProcess == 0)
                                {
                                    RemotePDFCompressionProcess.HandleProcessMemoryExeeding(AppSettingsManager.GetInstance().MaximumPDFCompressionProcessMemory);
                                }

                                // A true return means the document ended the export. The break
                                // skips OnDocumentReleased for that document.
                                if (this.ExportMultiPage(
                                        doc,
                                        TheBatch,
                                        TheScript,
                                        exportDataItem,
                                        batchExportHelper,
                                        isProgressSupport,
                                        iBatchExport,
                                        ref totalDocs,
                                        ref totalPages,
                                        ref docsDone,
                                        ref pagesDone,
                                        ref currentDocPercentage,
                                        ref totalPercentDone,
                                        ref releaseErr,
                                        ref releaseResult,
                                        ref exportResult))
                                    break;
                            }
                            else
                            {
                                if (this.ExportSinglePage(
                                        doc,
                                        TheBatch,
                                        TheScript,
                                        exportDataItem,
                                        batchExportHelper,
                                        isProgressSupport,
                                        iBatchExport,
                                        isPDF_Or_PDFAImageTypeSelected,
                                        ref totalDocs,
                                        ref totalPages,
                                        ref docsDone,
                                        ref pagesDone,
                                        ref currentDocPercentage,
                                        ref totalPercentDone,
                                        ref releaseErr,
                                        ref releaseResult,
                                        ref exportResult))
                                    break;
                            }

                            // Reports one document with its page count, together with the running
                            // totals that the export method updated.
                            iBatchExport.OnDocumentReleased(exportDataItem, TheBatch, 1, doc.PageCount, docsDone, pagesDone);

                            // Polling again after the document lets a stop that arrived during its
                            // release take effect before the next document.
                            if (iBatchExport.IsStopCurrentBatchExport())
                            {
                                releaseResult = ReleaseResult.Cancelled;
                                break;
                            }
                        }
                        // releaseResult is never set to Succeeded here. It keeps the caller's
                        // value unless a cancel or failure changed it, and any value other than
                        // Failed or Cancelled maps to Succeeded.
                        switch (releaseResult)
                        {
                            case ReleaseResult.Succeeded:
                                exportResult.RemoteExportTaskStatus.ExportResult = ExportResult.Succeeded;
                                break;
                            case ReleaseResult.Failed:
                                exportResult.RemoteExportTaskStatus.ExportResult = ExportResult.Failed;
                                break;
                            case ReleaseResult.Cancelled:
                                exportResult.RemoteExportTaskStatus.ExportResult = ExportResult.Cancelled;
                                break;
                            default:
                                exportResult.RemoteExportTaskStatus.ExportResult = ExportResult.Succeeded;
                                break;
                        }
                    }
                    catch (Exception exd)
                    {
                        // Setting the result here matters because the finally block that follows
                        // passes it to EndBatch. The script then learns the batch failed.
                        releaseResult = ReleaseResult.Failed;
                        exportResult.RemoteExportTaskStatus.ExportResult = ExportResult.Failed;
                        exportResult.RemoteExportTaskStatus.Error = FaultData.CreateFaultData(exd);

                        releaseErr = exd;
                    }
                    finally
                    {
                        // The flag is reset on every document, including those the loop never
                        // reached.
                        foreach (DiskDocument doc in TheBatch.Documents)
                        {
                            doc.IsTemporaryDeleteFirstSheet = false;
                        }

                        // EndBatch gets the final outcome: Cancelled, Failed or the value the
                        // caller passed in. An exception thrown here reaches the catch below.
                        TheScript.EndBatch(TheBatch, batchState, releaseResult);
                    }
                }
                catch (Exception exb)
                {
                    // This catches failures from CustomizeSettings, StartRelease, the PDF type
                    // check and EndBatch. EndRelease then receives Failed.
                    releaseResult = ReleaseResult.Failed;
                    exportResult.RemoteExportTaskStatus.ExportResult = ExportResult.Failed;
                    exportResult.RemoteExportTaskStatus.Error = FaultData.CreateFaultData(exb);

                    releaseErr = exb;
                }
                finally
                {
                    if (TheScript != null)
                    {
                        // Runs whenever the release phase was entered, whatever its outcome, so
                        // the script can close what StartRelease opened.
                        TheScript.EndRelease(releaseState, releaseResult);
                    }
                }
            }
            catch (Exception ex)
            {
                // This covers the readiness check, settings deserialization, storage
                // initialization, the started notification and an exception from EndRelease.
                releaseResult = ReleaseResult.Failed;
                exportResult.RemoteExportTaskStatus.ExportResult = ExportResult.Failed;
                exportResult.RemoteExportTaskStatus.Error = FaultData.CreateFaultData(ex);

                releaseErr = ex;
            }
            finally
            {
                if (bImageAccessStarted)
                {
                    ImageStorage.Terminate();
                }

                // Raised on every path with the final result and the error, so listeners see the
                // end of each batch they saw start.
                iBatchExport.OnReleaseBatchStopped(exportDataItem, TheBatch, releaseResult, releaseErr);

                if (TheScript != null)
                {
                    if (TheScript is IProgressSupport)
                    {
                        ((IProgressSupport)TheScript).ProgressChanged -= iBatchExport.ReleaseScriptProgressChanged;
                    }
                }
            }

            return exportResult;
        }

        /// <summary>
        /// Releases one document page by page, wrapped in StartDocument and EndDocument. It returns
        /// true only when an exception other than a cancellation occurs, which makes Export stop
        /// the batch.
        /// </summary>
        public bool ExportSinglePage(
            DiskDocument doc,
            DiskBatch TheBatch,
            IReleaseScript TheScript,
            ExportDataItem exportDataItem,
            BatchExportHelper batchExportHelper,
            bool isProgressSupport,
            IBatchExport iBatchExport,
            bool handleProcessMemoryExeedingRequired,
            ref int totalDocs,
            ref int totalPages,
            ref int docsDone,
            ref int pagesDone,
            ref double currentDocPercentage,
            ref double totalPercentDone,
            ref Exception releaseErr,
            ref ReleaseResult releaseResult,
            ref RemoteExportResult exportResult)
        {
            bool isToExit = false;

            object docState = null;
            // Counts the pages released in this document. Starting at 0 makes the memory check run
            // before the first page.
            int pagesReadInOneTime = 0;
            try
            {
                docState = TheScript.StartDocument(doc);
                for (int j = 1; j <= doc.PageCount; j++)
                {
                    // With N = 5 the check runs before pages 1, 6 and 11 of the document.
                    if (handleProcessMemoryExeedingRequired && pagesReadInOneTime % AppSettingsManager.GetInstance().NumberOfDocsOrPagesCheckedForCompressionProcess == 0)
                    {
                        RemotePDFCompressionProcess.HandleProcessMemoryExeeding(AppSettingsManager.GetInstance().MaximumPDFCompressionProcessMemory);
                    }

                    var page = doc.GetPage(j);
                    // The page image is fetched into storage before the script releases the page.
                    batchExportHelper.PrepareOutputImages(page, TheBatch.BatchPath);

                    TheScript.Release(page);
                    pagesReadInOneTime++;

                    // The fraction counts earlier documents' pages plus this document's pages so
                    // far. For example, 8 done plus 2 here out of 20 gives 0.5.
                    if (isProgressSupport)
                        iBatchExport.OnPercentageProcessed(this, new PercentageProcessedEventArgs(exportDataItem, TheBatch.DocumentCount, TheBatch.PageCount, docsDone, pagesDone + pagesReadInOneTime, (double)(pagesDone + pagesReadInOneTime) / totalPages));

                    // This ends only the current document with Cancelled, and isToExit stays
                    // false. Whether the batch goes on depends on the IsStopCurrentBatchExport
                    // check in Export.
                    if (iBatchExport.IsStopDocumentExport())
                    {
                        releaseResult = ReleaseResult.Cancelled;
                        break;
                    }
                }
            }
            catch (ConvertCancelledException)
            {
                // A conversion cancel marks the result Cancelled without recording an error, and
                // the method returns false.
                releaseResult = ReleaseResult.Cancelled;
            }
            catch (Exception ex)
            {
                releaseResult = ReleaseResult.Failed;
                exportResult.RemoteExportTaskStatus.ExportResult = ExportResult.Failed;
                exportResult.RemoteExportTaskStatus.Error = FaultData.CreateFaultData(ex);

                releaseErr = ex;

                isToExit = true;
            }
            finally
            {
                // EndDocument always runs; docState is null if StartDocument threw.
                TheScript.EndDocument(doc, docState, releaseResult);

                // pagesDone advances by the whole document even after a partial release, which
                // keeps later progress aligned with document boundaries.
                pagesDone += doc.PageCount;
                totalPercentDone += currentDocPercentage;
            }

            // This is reached after a caught exception too. An exception from EndDocument skips it
            // and propagates to Export.
            docsDone++;

            return isToExit;
        }

        /// <summary>
        /// Releases a whole document in one Release call, then updates the counters, capped at the
        /// batch totals. It returns true on a failure other than cancellation, or when a batch stop
        /// is seen after the images are prepared.
        /// </summary>
        public bool ExportMultiPage(
            DiskDocument doc,
            DiskBatch TheBatch,
            IReleaseScript TheScript,
            ExportDataItem exportDataItem,
            BatchExportHelper batchExportHelper,
            bool isProgressSupport,
            IBatchExport iBatchExport,
            ref int totalDocs,
            ref int totalPages,
            ref int docsDone,
            ref int pagesDone,
            ref double currentDocPercentage,
            ref double totalPercentDone,
            ref Exception releaseErr,
            ref ReleaseResult releaseResult,
            ref RemoteExportResult exportResult)
        {
            bool isToExit = false;
            try
            {
                // Prepares every page image of the document; CancelPreparingOutputImages can cut
                // this short.
                batchExportHelper.PrepareOutputImages(doc, TheBatch.BatchPath);

                // A stop seen at this point marks the result Cancelled and makes the method return
                // true, so Export leaves its document loop.
                if (iBatchExport.IsStopCurrentBatchExport())
                {
                    releaseResult = ReleaseResult.Cancelled;

                    isToExit = true;
                }

                TheScript.Release(doc);

                docsDone++;

                // The caps keep progress from going past the batch totals.
                if (docsDone > TheBatch.DocumentCount)
                    docsDone = TheBatch.DocumentCount;

                pagesDone += doc.PageCount;

                if (pagesDone > TheBatch.PageCount)
                    pagesDone = TheBatch.PageCount;

                // Unlike ExportSinglePage, this replaces the fraction instead of adding to it, for
                // example 12 of 48 pages gives 0.25.
                totalPercentDone = (double)pagesDone / totalPages;

                if (!isProgressSupport)
                    iBatchExport.OnPercentageProcessed(this, new PercentageProcessedEventArgs(exportDataItem, TheBatch.DocumentCount, TheBatch.PageCount, docsDone, pagesDone, totalPercentDone));
            }
            catch (ConvertCancelledException)
            {
                // A conversion cancel skips the counter updates and returns false.
                releaseResult = ReleaseResult.Cancelled;
            }
            catch (Exception ex)
            {
                releaseResult = ReleaseResult.Failed;
                exportResult.RemoteExportTaskStatus.ExportResult = ExportResult.Failed;
                exportResult.RemoteExportTaskStatus.Error = FaultData.CreateFaultData(ex);

                releaseErr = ex;
                isToExit = true;
            }

            return isToExit;
        }
    }
}
