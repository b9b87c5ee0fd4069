/*
 * Server-side batch workflow calls for one client session. Every public method first validates the
 * caller's connection id, then works through the server's shared connection manager, data manager
 * and batch storage. ProcessBatch moves one batch to the state that follows its current state and
 * export state, under the job's writer lock for that batch path. It saves the header and tells
 * connected clients about the new header. FindNextBatch leaves the choice to the data manager, and
 * the two id methods draw from the global settings manager.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.Server.Instance;
using Galtarix.Eclipse.Server.Utilities;

namespace Galtarix.Eclipse.Server.Services
{
    /// <summary>
    /// The batch workflow of the server: moves a batch on to its next state, finds the next batch
    /// to work on, and hands out job and document ids from the server's shared settings file.
    /// </summary>
    [ErrorHandlingBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession,
        ConcurrencyMode = ConcurrencyMode.Multiple,
        UseSynchronizationContext = false)]
    public class WorkflowService : IWorkflowService
    {
        /// <summary>
        /// Returns the batch's header whether or not a transition happened; oHeader is set only
        /// after a successful transition and drives the update callback in finally.
        /// </summary>
        public BatchHeader ProcessBatch(String connectionID, String jobName, String batchPath)
        {
            JobData oJobData = null;
            BatchHeader oHeader = null;
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                oJobData = m_oDataMan.GetJobData(jobName, false);
                // An unknown job ends the call before any lock is taken, so finally has nothing to
                // release.
                if (oJobData == null)
                {
                    throw ExceptionFactory.CreateException(JobExceptionEnum.NotFoundExists, new Dictionary<JobExceptionParamEnum, Object>
                                                                  {{JobExceptionParamEnum.JobName, jobName}});
                }
                // The lock covers the existence check, the access check, the state change and the
                // save, and it is released in finally.
                oJobData.AcquireBatchWriterLock(batchPath);
                if (!oJobData.BatchExists(batchPath))
                {
                    throw ExceptionFactory.CreateException(BatchExceptionEnum.NotExistsWithName, new Dictionary<BatchExceptionParamEnum, Object>
                        {{BatchExceptionParamEnum.BatchName, System.IO.Path.GetFileName(batchPath)}, {BatchExceptionParamEnum.JobName, jobName}});
                }
                BatchData batch = oJobData.GetBatch(batchPath);
                batch.CheckBatchAccess(m_oConnMan.GetConnection(connectionID).Client, false);

                Exception validationErr;
                // The next state depends on both the workflow state and the export state.
                // ValidateBatchState reports a problem through validationErr instead of throwing,
                // so ProcessBatchToState sees the error and may still move the batch.
                BatchHeaderState nextState = oJobData.CalculateNextBatchHeaderState(batch.Header.State, batch.Header.ExportState);
                oJobData.ValidateBatchState(batchPath, nextState, out validationErr);
                // Only a true result saves the header, refreshes the job's copy, logs the
                // transition and sets oHeader.
                if (oJobData.ProcessBatchToState(batch, nextState, validationErr))
                {
                    // Only the header part of the batch metadata is written, using the default
                    // transaction.
                    m_oStorage.SaveBatchMetaData(jobName, batchPath, batch.Header.ServerStorageStream, BatchMetaData.Header, TransactionInfo.Default);
                    // The job's batch list learns the new state, so FindNextBatch sees it.
                    oJobData.LoadBatch(batchPath, batch.Header);
                    oHeader = batch.Header;
                    LogHelper.LogBatchTransition(m_oConnMan.GetConnection(connectionID).Client.ToString(), jobName, oHeader.BatchName, oHeader.State.ToString());
                }
                // The error is thrown after any save, so a batch can be stored in its new state
                // while the caller gets an exception; because oHeader is set, clients are still
                // notified from finally.
                if (validationErr != null)
                {
                    throw validationErr;
                }
                return batch.Header;
            }
            catch (Exception ex)
            {
                // The bare throw rethrows the same exception with its stack trace after logging
                // it.
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw;
            }
            finally
            {
                if (oJobData != null)
                {
                    oJobData.ReleaseBatchWriterLock(batchPath);
                    // The callback goes out after the lock is released, and only for a batch that
                    // actually changed state.
                    if (oHeader != null)
                    {
                        m_oConnMan.SendCallBack(CallBackType.Update, new BatchCallBackArgs(connectionID, oHeader));
                    }
                }
            }
        }

        public BatchHeader FindNextBatch(String connectionID, FindNextBatchOptions options)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                return m_oDataMan.FindNextBatch(m_oConnMan.GetConnection(connectionID), options);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw;
            }
        }

        /// <summary>
        /// These two calls have no logging wrapper, so any failure in GlobalSettingsManager reaches
        /// the caller unlogged.
        /// </summary>
        public int AcquireJobID(String connectionID)
        {
            m_oConnMan.ValidateConnection(connectionID);
            return GlobalSettingsManager.Instance.AcquireJobID();
        }

        public int AcquireDocumentIDs(String connectionID, int docCount)
        {
            m_oConnMan.ValidateConnection(connectionID);
            return GlobalSettingsManager.Instance.AcquireDocumentIDs(docCount);
        }

        /// <summary>
        /// These initialisers run for each service instance, which with PerSession means once per
        /// client session; all shared state lives in the objects they point to.
        /// </summary>
        private ConnectionManager m_oConnMan = Server.Instance.ConnectionManager;
        private DataManager m_oDataMan = Server.Instance.DataManager;
        private IBatchStorage m_oStorage = Storage.GetBatch(StorageMode.Auto);
    }
}
