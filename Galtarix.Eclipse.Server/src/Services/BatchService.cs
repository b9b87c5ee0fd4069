/*
 * Serves batch operations to clients over WCF. Each public method follows the same sequence. It
 * validates the caller's connection ID, finds the job's in-memory JobData, and takes that batch's
 * reader or writer lock. It then checks that the batch still exists and that the client may access
 * it, calls batch storage, and loads or updates the in-memory batch from the result. Locks are
 * released in finally blocks, and clients are told of a change through
 * ConnectionManager.SendCallBack only after the lock is released. Every failure is logged and
 * rethrown to the caller.
 */
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.Server.Instance;
using Galtarix.Eclipse.Server.Services.Message;
using RemoteStream = Galtarix.Eclipse.Server.Services.Message.RemoteStream;
using Galtarix.Eclipse.Server.Utilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services
{
    /// <summary>
    /// One service object serves a whole client session. ConcurrencyMode.Multiple lets calls within
    /// that session run in parallel, so consistency comes from the JobData reader and writer locks,
    /// not from WCF. IncludeExceptionDetailInFaults sends exception details back to the client
    /// inside faults.
    /// </summary>
    [ErrorHandlingBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession
        , IncludeExceptionDetailInFaults = true
        , ConcurrencyMode = ConcurrencyMode.Multiple
        , UseSynchronizationContext = false)]
    public class BatchService : IBatchService
    {
        /// <summary>
        /// Returns the header of every batch the job holds in memory and skips batches whose header
        /// is null. No batch lock is taken. An unknown job throws from CheckJobExistance, and
        /// ToList hands the caller a new list rather than the job's own collection.
        /// </summary>
        public List<BatchHeader> GetBatchHeaders(String connectionID, String jobName)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                JobData oJobData = CheckJobExistance(jobName);
                var enumResult = from batch in oJobData.Batches
                                 where batch.Header != null
                                 select batch.Header;
                return enumResult.ToList<BatchHeader>();
            }
            catch (Exception ex)
            {
                // Logs at error level and rethrows the same exception object to the caller; every
                // operation below handles failures this way.
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Unlike the other operations, a missing job returns false instead of throwing. The batch
        /// path is built from batchName by JobData.GetBatchPath, and existence is checked while
        /// holding that path's reader lock.
        /// </summary>
        public Boolean BatchExists(String connectionID, String jobName, String batchesPath, String batchName)
        {
            JobData oJobData = null;
            String sBatchPath = String.Empty;
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                oJobData = m_oDataMan.GetJobData(jobName, false);
                if(oJobData == null)return false;
                sBatchPath = oJobData.GetBatchPath(batchName);
                // The reader lock keeps the existence check from interleaving with an operation
                // that holds the writer lock on the same path, such as Rename or Delete.
                oJobData.AcquireBatchReaderLock(sBatchPath);
                return oJobData.BatchExists(sBatchPath);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
            finally
            {
                // oJobData is null only when connection validation threw or the job was not found,
                // and in both cases no lock was taken.
                if (oJobData != null)
                {
                    oJobData.ReleaseBatchReaderLock(sBatchPath);
                }
            }
        }

        /// <summary>
        /// Renames the batch in storage, then in memory, and returns the new batch path. bChanged
        /// is set only after every step succeeds, and it decides two things: which path's lock is
        /// released and whether clients receive a Rename callback.
        /// </summary>
        public String Rename(String connectionID, String jobName, String batchName, String batchPath, String newBatchesPath, String newName)
        {
            JobData oJobData = null;
            String sNewBatchPath = String.Empty;
            Boolean bChanged = false;
            BatchHeader oOldHeader = null;
            BatchHeader oNewHeader = null;

            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                oJobData = CheckJobExistance(jobName);
                // The writer lock is taken before the existence and access checks. This ensures
                // that nothing else holding this lock can remove or rename the batch between
                // checking and acting; the other write operations use the same order.
                oJobData.AcquireBatchWriterLock(batchPath);
                CheckBatchExistance(jobName, batchPath);
                ConnectionInfo oConnection = m_oConnMan.GetConnection(connectionID);
                BatchData batch = oJobData.GetBatch(batchPath);
                batch.CheckBatchAccess(oConnection.Client, false);
                // Copies the header before anything changes, so the callback can report the
                // pre-rename values even if the in-memory header object is later modified.
                oOldHeader = oJobData.GetBatch(batchPath).Header.Clone();
                // Storage decides the new path; the in-memory batch is then renamed by name and
                // looked up again under that returned path.
                sNewBatchPath = m_oStorage.Rename(jobName, batchName, batchPath, newBatchesPath, newName);
                oJobData.RenameBatch(batchName, newName);
                oNewHeader = oJobData.GetBatch(sNewBatchPath).Header;
                bChanged = true;
                return sNewBatchPath;
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
            finally
            {
                // On success the lock is released under sNewBatchPath, where the batch now lives.
                // On any failure sNewBatchPath may still be empty, so the lock is released under
                // the original batchPath.
                if (oJobData != null)
                {
                    if (bChanged)
                    {
                        oJobData.ReleaseBatchWriterLock(sNewBatchPath);
                        m_oConnMan.SendCallBack(CallBackType.Rename, new BatchRenamedCallBackArgs(connectionID, oOldHeader, oNewHeader));
                    }
                    else
                    {
                        oJobData.ReleaseBatchWriterLock(batchPath);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the batch's stored data first. Only when that succeeds is the batch removed from
        /// the job's in-memory batches, and the removed header is then sent to clients in a Delete
        /// callback.
        /// </summary>
        public void Delete(String connectionID, String jobName, String batchPath)
        {
            JobData oJobData = null;
            BatchHeader oHeader = null;
            Boolean bChanged = false;

            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                oJobData = CheckJobExistance(jobName);
                oJobData.AcquireBatchWriterLock(batchPath);
                CheckBatchExistance(jobName, batchPath);
                ConnectionInfo oConnection = m_oConnMan.GetConnection(connectionID);
                BatchData batch = oJobData.GetBatch(batchPath);
                batch.CheckBatchAccess(oConnection.Client, false);
                m_oStorage.Delete(jobName, batchPath);
                bChanged = true;
            }
            catch (Exception e)
            {
                LogHelper.Logger.Log(this, e, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw e;
            }
            finally
            {
                if(oJobData != null)
                {
                    // The lock is released before the in-memory removal. The removal itself runs
                    // only when storage deletion completed, because bChanged is false after any
                    // earlier failure.
                    oJobData.ReleaseBatchWriterLock(batchPath);

                    if (bChanged)
                    {
                        oHeader = oJobData.RemoveBatch(batchPath).Header;
                    }

                    // oHeader stays null when deletion failed, so no callback is sent in that
                    // case.
                    if (oHeader != null)
                    {
                        m_oConnMan.SendCallBack(CallBackType.Delete, new BatchCallBackArgs(connectionID, oHeader));
                    }
                }
            }
        }

        /// <summary>
        /// Returns one kind of batch metadata as a stream, read under the batch reader lock. The
        /// header comes from the in-memory header's FullStream, and every other MetaDataType is
        /// read from storage. request.MetaDataType is cast to BatchMetaData, so the numeric values
        /// clients send must match that enum.
        /// </summary>
        public RemoteStream GetBatchMetaData(BatchMetaDataDownloadRequest request)
        {
            JobData oJobData = null;
            try
            {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                oJobData = CheckJobExistance(request.JobName);
                oJobData.AcquireBatchReaderLock(request.BatchPath);
                CheckBatchExistance(request.JobName, request.BatchPath);
                RemoteStream rs = new RemoteStream();
                if ((BatchMetaData)request.MetaDataType == BatchMetaData.Header)
                {
                    rs.DataStream = m_oDataMan.GetJobData(request.JobName, false).GetBatch(request.BatchPath).Header.FullStream;
                }
                else
                {
                    rs.DataStream = m_oStorage.GetBatchMetaData(request.JobName, request.BatchPath, (BatchMetaData)request.MetaDataType);
                }
                // The client is given the stream's size up front. Whatever stream is returned must
                // support Length, which Stream.Length requires of the stream.
                rs.Length = rs.DataStream.Length;
                return rs;
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
            finally
            {
                if (oJobData != null)
                {
                    oJobData.ReleaseBatchReaderLock(request.BatchPath);
                }
            }
        }

        /// <summary>
        /// Writes one kind of batch metadata to storage under the batch writer lock, as part of the
        /// transaction described by request.Transaction. oHeader is set only when that request
        /// commits the transaction, so clients get an Update callback only on commit.
        /// </summary>
        public void SaveBatchMetaData(BatchMetadataUploadRequest request)
        {
            JobData oJobData = null;
            BatchHeader oHeader = null;
            bool bChangedState = false;

            try
            {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                oJobData = CheckJobExistance(request.JobName);
                oJobData.AcquireBatchWriterLock(request.BatchPath);
                CheckBatchExistance(request.JobName, request.BatchPath);
                ConnectionInfo oConnection = m_oConnMan.GetConnection(request.ConnectionID);
                oJobData.GetBatch(request.BatchPath).CheckBatchAccess(oConnection.Client, false);
                Stream stream = request.DataStream;
                //if saving the header file, we need to check if the HeaderState and status of the file update in the LocalStorage and synch to InMemory Data these two fields
                if ((BatchMetaData)request.MetaDataType == BatchMetaData.Header && oJobData.BatchExists(request.BatchPath))
                {
                    String batchName = System.IO.Path.GetFileName(request.BatchPath);
                    // Parses the upload using the batch name from the last path segment; for
                    // example, a batch path ending in "B001" gives the name "B001".
                    BatchHeader newHeader = BatchHeader.Load(request.JobName, batchName, request.DataStream);
                    BatchHeader oldHeader = oJobData.GetBatch(request.BatchPath).Header;
                    // State is compared before SynchBatchHeader runs, so the comparison is against
                    // the in-memory header as it was before this upload.
                    bChangedState = newHeader.State != oldHeader.State;
                    oldHeader.Status = newHeader.Status;
                    oJobData.SynchBatchHeader(request.BatchPath, newHeader);
                    // Storage receives the header re-serialized through ServerStorageStream, not
                    // the raw upload stream.
                    stream = newHeader.ServerStorageStream;
                }
                m_oStorage.SaveBatchMetaData(request.JobName, request.BatchPath, stream, (BatchMetaData)request.MetaDataType, request.Transaction);

                // Only a commit reloads the batch from storage into memory. That reloaded header
                // is both logged and sent to clients; for other transaction steps oHeader stays
                // null.
                if (request.Transaction.IsCommit)
                {
                    oHeader = oJobData.LoadBatch(request.BatchPath).Header;

                    //Log batch transition
                    if (bChangedState)
                    {
                        // Records the transition using the client's string form and the committed
                        // header's new State.
                        LogHelper.LogBatchTransition(oConnection.Client.ToString(), oHeader.JobName, oHeader.BatchName, oHeader.State.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
            finally
            {
                if (oJobData != null)
                {
                    oJobData.ReleaseBatchWriterLock(request.BatchPath);

                    if (oHeader != null)
                    {
                        m_oConnMan.SendCallBack(CallBackType.Update, new BatchCallBackArgs(request.ConnectionID, oHeader));
                    }
                }                
            }
        }

        /// <summary>
        /// Creates a batch in these steps: storage builds the header, the caller's user and
        /// computer names are stamped on it, the header is saved, and the batch is loaded into
        /// memory under sNewBatchPath. lock(oJobData) serializes New calls on the same job within
        /// this process, while the job writer lock covers only the storage and load steps. The
        /// Create callback is sent after that lock is released.
        /// </summary>
        public BatchHeader New(String connectionID, String jobName, String batchesPath, String batchName)
        {
            JobData oJobData = null;
            // Computed once from batchesPath and batchName. The header is saved and the batch
            // loaded under this path, so it must match where storage created the batch.
            String sNewBatchPath = Paths.GetBatchPath(batchesPath, batchName);
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                ConnectionInfo oConnection = m_oConnMan.GetConnection(connectionID);
                oJobData = CheckJobExistance(jobName);
                BatchHeader newHeader;
                BatchData data;
                lock (oJobData)
                {
                    m_oDataMan.AcquireJobWriterLock(jobName, false);
                    try
                    {
                        newHeader = m_oStorage.New(jobName, batchesPath, batchName);
                        newHeader.Owner = oConnection.Client.UserName;
                        newHeader.Workstation = oConnection.Client.ComputerName;
                        // Setting both IsBegin and IsCommit makes the header save a single-step
                        // transaction.
                        TransactionInfo tInfo = new TransactionInfo()
                        {
                            IsBegin = true,
                            IsCommit = true
                        };
                        m_oStorage.SaveBatchMetaData(jobName, sNewBatchPath, newHeader.StorageStream, BatchMetaData.Header, tInfo);
                        data = oJobData.LoadBatch(sNewBatchPath, newHeader);
                    }
                    finally
                    {
                        m_oDataMan.ReleaseJobWriterLock(jobName, false);
                    }

                    // Passes false in the position where Open passes its bSendMail flag.
                    m_oConnMan.SendCallBack(CallBackType.Create, new BatchCallBackArgs(connectionID, data.Header), false);
                    return data.Header;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Opens a batch for the caller under the writer lock. After the access check, the batch's
        /// current State is validated, and ProcessBatchToState is handed any exception validation
        /// produced. If there is one, it is thrown: the finally block then saves the in-memory
        /// header and sends an Update with the last flag true. Otherwise storage opens the batch
        /// with the caller's user and computer names, and the result is loaded into memory. The
        /// batch is then locked to this connection, and that header is returned and broadcast.
        /// </summary>
        public BatchHeader Open(String connectionID, String jobName, String batchPath)
        {
            JobData oJobData = null;
            BatchHeader oHeader = null;
            Exception exception = null;
            BatchData batch = null;
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                oJobData = CheckJobExistance(jobName);
                oJobData.AcquireBatchWriterLock(batchPath);
                CheckBatchExistance(jobName, batchPath);
                ConnectionInfo oConnection = m_oConnMan.GetConnection(connectionID);
                batch = oJobData.GetBatch(batchPath);
                batch.CheckBatchAccess(oConnection.Client, false);
                oJobData.ValidateBatchState(batchPath, batch.Header.State, out exception);
                // Runs before any validation exception is thrown and receives that exception as
                // its third argument.
                oJobData.ProcessBatchToState(batch, batch.Header.State, exception);
                if (exception != null)
                {
                    throw exception;
                }

                oHeader = m_oStorage.Open(jobName, batchPath, oConnection.Client.UserName, oConnection.Client.ComputerName);
                oJobData.LoadBatch(batchPath, oHeader);
                oHeader = oJobData.LockBatch(oConnection, batchPath).Header;
                return oHeader;
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
            finally
            {
                if (oJobData != null)
                {
                    // exception can only be set by ValidateBatchState, which runs after batch is
                    // assigned. The header is written through ServerStorageStream with
                    // TransactionInfo.Default.
                    if (exception != null)
                    {
                        oHeader = batch.Header;
                        m_oStorage.SaveBatchMetaData(jobName, batchPath, batch.Header.ServerStorageStream,
                                                     BatchMetaData.Header, TransactionInfo.Default);
                    }
                    oJobData.ReleaseBatchWriterLock(batchPath);
                    if (oHeader != null)
                    {
                        // True only on the failed-validation path.
                        Boolean bSendMail = (exception != null);
                        m_oConnMan.SendCallBack(CallBackType.Update, new BatchCallBackArgs(connectionID, oHeader), bSendMail);
                    }
                }
            }
        }

        /// <summary>
        /// Closes the batch in storage and loads the returned header into memory. When bKeepLocked
        /// is false it also unlocks the batch for this connection, and the unlocked header replaces
        /// the returned one both as the result and in the Update callback.
        /// </summary>
        public BatchHeader Close(String connectionID, String jobName, String batchPath, Boolean bKeepLocked)
        {
            JobData oJobData = null;
            BatchHeader oHeader = null;
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                oJobData = CheckJobExistance(jobName);
                oJobData.AcquireBatchWriterLock(batchPath);
                CheckBatchExistance(jobName, batchPath);
                ConnectionInfo oConnection = m_oConnMan.GetConnection(connectionID);
                BatchData batch = oJobData.GetBatch(batchPath);
                batch.CheckBatchAccess(oConnection.Client, false);
                JobData data = m_oDataMan.GetJobData(jobName, false);
                BatchHeader header = data.GetBatch(batchPath).Header;
                oHeader = m_oStorage.Close(jobName, batchPath, bKeepLocked);
                oJobData.LoadBatch(batchPath, oHeader);
                if (!bKeepLocked)
                {
                    oHeader = oJobData.UnLockBatch(connectionID, batchPath).Header;
                }
                return oHeader;
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
            finally
            {
                if (oJobData != null)
                {
                    oJobData.ReleaseBatchWriterLock(batchPath);
                    if (oHeader != null)
                    {
                        m_oConnMan.SendCallBack(CallBackType.Update, new BatchCallBackArgs(connectionID, oHeader));
                    }
                }
            }
        }

        /// <summary>
        /// Restores the batch in storage, then reloads it into memory from storage, so the
        /// broadcast Update header shows the restored state.
        /// </summary>
        public void Restore(String connectionID, String jobName, String batchPath)
        {
            JobData oJobData = null;
            BatchHeader oHeader = null;
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                oJobData = CheckJobExistance(jobName);
                oJobData.AcquireBatchWriterLock(batchPath);
                CheckBatchExistance(jobName, batchPath);
                ConnectionInfo oConnection = m_oConnMan.GetConnection(connectionID);
                oJobData.GetBatch(batchPath).CheckBatchAccess(oConnection.Client, false);
                m_oStorage.Restore(jobName, batchPath);
                oHeader = oJobData.LoadBatch(batchPath).Header;
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
            finally
            {
                if (oJobData != null)
                {
                    oJobData.ReleaseBatchWriterLock(batchPath);
                    if (oHeader != null)
                    {
                        m_oConnMan.SendCallBack(CallBackType.Update, new BatchCallBackArgs(connectionID, oHeader));
                    }
                }
            }
        }

        /// <summary>
        /// Only the connection is checked; there is no job lookup and no batch lock before storage
        /// validates the path and name.
        /// </summary>
        public void ValidateBatchesPath(String connectionID, String jobName, String batchesPath, String batchName)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                m_oStorage.ValidateBatchesPath(jobName, batchesPath, batchName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Same shape as ValidateBatchesPath but delegates to storage's name validation.
        /// </summary>
        public void ValidateBatchName(String connectionID, String jobName, String batchesPath, String batchName)
        {
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                m_oStorage.ValidateBatchName(jobName, batchesPath, batchName);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
        }

        /// <summary>
        /// Synchronizes the batch's stored data under the writer lock and passes checkRawImages
        /// through. The access check here passes true as its second argument, where every other
        /// operation passes false. The storage object is requested again with the same call that
        /// initializes m_oStorage.
        /// </summary>
        public void Cleanup(String connectionID, String jobName, String batchPath, Boolean checkRawImages)
        {
            JobData oJobData = null;
            try
            {
                m_oConnMan.ValidateConnection(connectionID);
                oJobData = CheckJobExistance(jobName);
                oJobData.AcquireBatchWriterLock(batchPath);
                CheckBatchExistance(jobName, batchPath);
                ConnectionInfo oConnection = m_oConnMan.GetConnection(connectionID);
                BatchData batch = oJobData.GetBatch(batchPath);
                batch.CheckBatchAccess(oConnection.Client, true);

                IBatchStorage storage = EclipseStorage.Storage.GetBatch(StorageMode.Normal);
                storage.SyncData(jobName, batchPath, checkRawImages);
            }
            catch (Exception ex)
            {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
                throw ex;
            }
            finally
            {
                if (oJobData != null)
                {
                    oJobData.ReleaseBatchWriterLock(batchPath);
                }
            }
        }

        //Check for Batch's existance
        private void CheckBatchExistance(String jobName, String batchPath)
        {
            // Reads the job data again instead of taking it from the caller. A job removed in the
            // meantime therefore raises the job not-found error before any batch check.
            JobData data = m_oDataMan.GetJobData(jobName, false); ;
            if (data == null)
            {
                throw ExceptionFactory.CreateException(JobExceptionEnum.NotFoundExists, new Dictionary<JobExceptionParamEnum, Object> 
                                                                  {{JobExceptionParamEnum.JobName, jobName}});
            }
            if (!data.BatchExists(batchPath))
            {
                // The error reports only the last segment of batchPath, so a path ending in
                // "Invoices" is reported as batch "Invoices" of jobName.
                String batchName = System.IO.Path.GetFileName(batchPath);
                Dictionary<BatchExceptionParamEnum, Object> oExceptionParams = new Dictionary<BatchExceptionParamEnum, Object>();
                oExceptionParams.Add(BatchExceptionParamEnum.BatchName, batchName);
                oExceptionParams.Add(BatchExceptionParamEnum.JobName, jobName);
                throw ExceptionFactory.CreateException(BatchExceptionEnum.NotExistsWithName, oExceptionParams);
            }
        }

        //Check job existance
        private JobData CheckJobExistance(String jobName)
        {
            // Turns a null lookup into a job not-found exception, so every caller can use the
            // result without its own null check.
            JobData data = m_oDataMan.GetJobData(jobName, false);
            if (data == null)
            {
                throw ExceptionFactory.CreateException(JobExceptionEnum.NotFoundExists, new Dictionary<JobExceptionParamEnum, Object> 
                                                                  {{JobExceptionParamEnum.JobName, jobName}});
            }
            return data;
        }

        /// <summary>
        /// Read from Server.Instance each time a per-session service object is constructed.
        /// </summary>
        private ConnectionManager m_oConnMan = Server.Instance.ConnectionManager;
        private DataManager m_oDataMan = Server.Instance.DataManager;
        /// <summary>
        /// Batch storage in Normal mode, used by every operation except Cleanup, which requests its
        /// own.
        /// </summary>
        private IBatchStorage m_oStorage = global::Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.Normal);
    }
}
