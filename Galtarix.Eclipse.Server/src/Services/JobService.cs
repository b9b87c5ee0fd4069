/*
 * Handles remote requests to create, open, close, rename and delete jobs and job templates, and to
 * read and write their metadata, validation scripts and zonal samples. Every public method first
 * validates the caller's connection through the shared connection manager and, on any failure,
 * logs the exception and rethrows it. Most methods then check that the job exists in the data
 * manager, take that job's reader or writer lock from the data manager inside a try block, and
 * call the job storage. The data manager's job data is then reloaded or removed, and the lock is
 * released in a finally block using the same name and template flag. Creating a job that the data
 * manager does not yet know about is serialized on a private lock object, and the two
 * predefined-restore methods are serialized on the instance itself.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Server.Instance;
using Galtarix.Eclipse.Server.Services.Message;
using RemoteStream = Galtarix.Eclipse.Server.Services.Message.RemoteStream;
using Galtarix.Eclipse.Server.Utilities;
using PriteVik;
namespace Galtarix.Eclipse.Server.Services {
    [ErrorHandlingBehavior]
    public class JobService : IJobService {
        /// <summary>
        /// Taken from the shared server instance, so job locks and job data seen here are the same
        /// ones every other user of that instance sees.
        /// </summary>
        private ConnectionManager m_oConnMan = Server.Instance.ConnectionManager;
        private DataManager m_oDataMan = Server.Instance.DataManager;
        /// <summary>
        /// All disk-level job operations go through this storage object, created once per service
        /// instance with StorageMode.Net.
        /// </summary>
        private IJobStorage m_oStorage = Storage.GetJob(StorageMode.Net);
        /// <summary>
        /// Guards the check-then-create sequence for jobs the data manager does not yet know about,
        /// in NewJobFromTemplate and the three Save methods that can create a job; being an
        /// instance field, it only serializes calls made on the same service instance.
        /// </summary>
        private object m_oNewJobLock = new object();
        /// <summary>
        /// Registers the connection with an existing non-template job while holding that job's
        /// writer lock. RenameJob, DeleteJob and RestorePredefinedJobs check active connections
        /// under the same writer lock, so an open cannot slip in between their check and their
        /// change.
        /// </summary>
        public void OpenJob(string connectionID, string jobName) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                CheckJobExistance(jobName, false);
                m_oDataMan.AcquireJobWriterLock(jobName, false);
                m_oDataMan.OpenJob(jobName, connectionID);
                // Logged only after the data manager's OpenJob returns, so failed opens appear
                // only in the exception log.
                LogHelper.LogOpenJob(m_oConnMan.GetConnection(connectionID).Client.ToString(), jobName);
            } catch (System.Exception exception) {
                // The same exception object is rethrown after logging, so the caller receives the
                // original error type.
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            } finally {
                m_oDataMan.ReleaseJobWriterLock(jobName, false);
            }
        }
        /// <summary>
        /// Unlike OpenJob, no job lock is taken here; only the existence check runs before the data
        /// manager drops the connection from the job.
        /// </summary>
        public void CloseJob(string connectionID, string jobName) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                CheckJobExistance(jobName, false);
                m_oDataMan.CloseJob(jobName, connectionID);
                LogHelper.LogCloseJob(m_oConnMan.GetConnection(connectionID).Client.ToString(), jobName);
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// Replaces the three predefined jobs in storage and reloads them. lock(this) keeps two
        /// restore calls on this instance from overlapping, and all three writer locks are taken
        /// before any connection check, so nothing can open one of these jobs between the checks
        /// and the restore.
        /// </summary>
        public void RestorePredefinedJobs(string connectionID) {
            lock (this) {
                try {
                    m_oConnMan.ValidateConnection(connectionID);
                    m_oDataMan.AcquireJobWriterLock(PredefinedJob.PatientRecords, false);
                    m_oDataMan.AcquireJobWriterLock(PredefinedJob.ScanToDesktop, false);
                    m_oDataMan.AcquireJobWriterLock(PredefinedJob.ScanToSharePoint, false);
                    // Checks run in a fixed order and the first busy job stops the restore. For
                    // example, if only ScanToDesktop has an active connection, the second check
                    // throws with BCName set to ScanToDesktop and storage is left untouched.
                    if (m_oDataMan.GetJobActiveConnections(PredefinedJob.PatientRecords).Count > 0)
                        throw ExceptionFactory.CreateException(PredefinedExceptionEnum.BatchClassRestoreNotPermittedGeneric, new Dictionary<PredefinedExceptionParamEnum, object>() { { PredefinedExceptionParamEnum.BCName, PredefinedJob.PatientRecords } });
                    if (m_oDataMan.GetJobActiveConnections(PredefinedJob.ScanToDesktop).Count > 0)
                        throw ExceptionFactory.CreateException(PredefinedExceptionEnum.BatchClassRestoreNotPermittedGeneric, new Dictionary<PredefinedExceptionParamEnum, object>() { { PredefinedExceptionParamEnum.BCName, PredefinedJob.ScanToDesktop } });
                    if (m_oDataMan.GetJobActiveConnections(PredefinedJob.ScanToSharePoint).Count > 0)
                        throw ExceptionFactory.CreateException(PredefinedExceptionEnum.BatchClassRestoreNotPermittedGeneric, new Dictionary<PredefinedExceptionParamEnum, object>() { { PredefinedExceptionParamEnum.BCName, PredefinedJob.ScanToSharePoint } });
                    RestoreFacade.RestorePredefinedJobs(false);
                    // Each job is reloaded after storage has been rewritten, so the data manager's
                    // copy matches what the restore produced.
                    m_oDataMan.LoadJobData(PredefinedJob.PatientRecords, false);
                    m_oDataMan.LoadJobData(PredefinedJob.ScanToDesktop, false);
                    m_oDataMan.LoadJobData(PredefinedJob.ScanToSharePoint, false);
                } catch (System.Exception exception) {
                    LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                    throw exception;
                } finally {
                    // All three locks are released even when a connection check throws, which
                    // happens before the restore starts.
                    m_oDataMan.ReleaseJobWriterLock(PredefinedJob.PatientRecords, false);
                    m_oDataMan.ReleaseJobWriterLock(PredefinedJob.ScanToDesktop, false);
                    m_oDataMan.ReleaseJobWriterLock(PredefinedJob.ScanToSharePoint, false);
                }
            }
        }
        /// <summary>
        /// Same pattern as RestorePredefinedJobs for four templates, with the template flag true on
        /// every lock and load. No active-connection check is made, because OpenJob only registers
        /// connections against non-template jobs.
        /// </summary>
        public void RestorePredefinedJobTemplates(string connectionID) {
            lock (this) {
                try {
                    m_oConnMan.ValidateConnection(connectionID);
                    m_oDataMan.AcquireJobWriterLock(JobTemplate.BarCodeIndexing, true);
                    m_oDataMan.AcquireJobWriterLock(JobTemplate.Basic, true);
                    m_oDataMan.AcquireJobWriterLock(JobTemplate.ManualIndexingFromImage, true);
                    m_oDataMan.AcquireJobWriterLock(JobTemplate.ScanToSharePoint, true);
                    RestoreFacade.RestorePredefinedJobTemplates(false);
                    m_oDataMan.LoadJobData(JobTemplate.BarCodeIndexing, true);
                    m_oDataMan.LoadJobData(JobTemplate.Basic, true);
                    m_oDataMan.LoadJobData(JobTemplate.ManualIndexingFromImage, true);
                    m_oDataMan.LoadJobData(JobTemplate.ScanToSharePoint, true);
                } catch (System.Exception exception) {
                    LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                    throw exception;
                } finally {
                    m_oDataMan.ReleaseJobWriterLock(JobTemplate.BarCodeIndexing, true);
                    m_oDataMan.ReleaseJobWriterLock(JobTemplate.Basic, true);
                    m_oDataMan.ReleaseJobWriterLock(JobTemplate.ManualIndexingFromImage, true);
                    m_oDataMan.ReleaseJobWriterLock(JobTemplate.ScanToSharePoint, true);
                }
            }
        }
        /// <summary>
        /// A plain pass-through to storage with no job check or lock.
        /// </summary>
        public string GetJobsBatchesRootPath(string connectionID) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                return m_oStorage.GetJobsBatchesRootPath();
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// Only proposes a name. Nothing is reserved, so two callers can receive the same proposal.
        /// </summary>
        public string GetPossibleNewJobName(string connectionID) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                return m_oStorage.GetPossibleNewJobName();
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// Produces the next batch name for a job and, when the job's own counter was used,
        /// advances that counter in the stored header. The header's NextBatchName is the default
        /// counter. A caller's proposal replaces it only when its Name part differs from the
        /// counter's (trimmed, ignoring case) or when the parts match and its BigNumber is larger.
        /// </summary>
        public string GetPossibleNewBatchName(string connectionID, string jobName, string proposedBatchName) {
            IncrementalName possibleName = null;
            JobData onlineJob = null;
            // Starts true and turns false only when the caller's proposal is used, which is the
            // signal for the finally block to leave the stored counter alone.
            bool needToUpdateInDb = true;
            try {
                m_oConnMan.ValidateConnection(connectionID);
                CheckJobExistance(jobName, false);
                // The writer lock covers reading the counter, computing the name and saving the
                // advanced header, so two concurrent callers cannot both take the same counter
                // value.
                m_oDataMan.AcquireJobWriterLock(jobName, false);
                onlineJob = m_oDataMan.GetJobData(jobName, false);
                IncrementalName nextbatchname = new IncrementalName(onlineJob.Header.NextBatchName);
                if (!string.IsNullOrEmpty(proposedBatchName)) {
                    IncrementalName batchNameFinal = new IncrementalName(proposedBatchName);
                    bool isSameIncrement = batchNameFinal.Name.Trim().Equals(nextbatchname.Name.Trim(), System.StringComparison.InvariantCultureIgnoreCase);
                    // Example: with a stored counter of Name "Batch" and BigNumber 5, a proposal
                    // "batch" with 3 keeps the stored counter, which is then advanced and saved. A
                    // proposal with 7, or with Name "Scan", is used as given and the header is
                    // left unchanged.
                    if (!isSameIncrement || (isSameIncrement && batchNameFinal.BigNumber > nextbatchname.BigNumber)) {
                        nextbatchname = batchNameFinal;
                        needToUpdateInDb = false;
                    }
                }
                // The job's GetPossibleNewBatchName derives the final name from the chosen
                // counter, and that result, not the counter itself, is what gets advanced below.
                possibleName = onlineJob.GetPossibleNewBatchName(nextbatchname);
                // The returned string is taken before the finally block runs, so the Increase
                // there changes only the value saved to the header, not the name the caller
                // receives.
                return possibleName.FullName;
            } catch (System.Exception ex) {
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw ex;
            } finally {
                // The null checks skip the save when validation, the existence check or the job
                // lookup failed early. When the counter was used, the header gets the increment of
                // the name just returned and is saved while the writer lock is still held.
                if (needToUpdateInDb && null != possibleName && null!=onlineJob) {
                    possibleName.Increase();
                    onlineJob.Header.NextBatchName = possibleName.FullName;
                    SaveJobHeader(onlineJob);
                }
                m_oDataMan.ReleaseJobWriterLock(jobName, false);
            }
        }
        /// <summary>
        /// The inner try/finally releases the writer lock before the outer catch logs, so logging
        /// never runs while the job is locked. The existence check happens before the lock is
        /// taken.
        /// </summary>
        public void RemoveJobBatchesPath(string connectionID, string jobName, string jobBatchesPath) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                CheckJobExistance(jobName, false);
                try {
                    m_oDataMan.AcquireJobWriterLock(jobName, false);
                    m_oStorage.RemoveJobBatchesPath(jobName, jobBatchesPath);
                } finally {
                    m_oDataMan.ReleaseJobWriterLock(jobName, false);
                }
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        public List<string> GetJobNames(string connectionID, bool isTemplate) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                // Answered by the data manager's list of loaded jobs, not by scanning storage.
                return m_oDataMan.GetJobNames(isTemplate);
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        public bool JobExists(string connectionID, string jobName, bool isTemplate) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                // Reports the data manager's view. A job present in storage but never loaded into
                // the data manager reports false here.
                return m_oDataMan.JobExists(jobName, isTemplate);
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        public bool IsJobEmpty(string connectionID, string jobBatchesPath) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                // Emptiness is judged by storage from the batches path alone. No job name is
                // checked and no lock is taken.
                return m_oStorage.IsJobEmpty(jobBatchesPath);
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// Copies a template into a new job and loads it. The template's reader lock keeps the
        /// template from being rewritten during the copy. The create and load run under
        /// m_oNewJobLock, so this cannot interleave with the Save methods that also create jobs.
        /// </summary>
        public void NewJobFromTemplate(string connectionID, string jobName, string templateName) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                try {
                    CheckJobExistance(templateName, true);
                    m_oDataMan.AcquireJobReaderLock(templateName, true);
                    lock (m_oNewJobLock) {
                        m_oStorage.NewJobFromTemplate(jobName, templateName);
                        // Loading right after creation makes the new job visible to JobExists and
                        // GetJobNames before the lock is released.
                        m_oDataMan.LoadJobData(jobName, false);
                    }
                    LogHelper.LogPublishJob(m_oConnMan.GetConnection(connectionID).Client.ToString(), jobName, templateName);
                } finally {
                    m_oDataMan.ReleaseJobReaderLock(templateName, true);
                }
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// Returns one kind of job metadata as a stream, chosen by the integer MetaDataType, while
        /// holding the job's reader lock. Length is filled from the stream, so the stream that is
        /// returned must report its length.
        /// </summary>
        public RemoteStream GetJobMetaData(JobMetaDataDownloadRequest request) {
            try {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                CheckJobExistance(request.JobName, request.IsTemplate);
                m_oDataMan.AcquireJobReaderLock(request.JobName, request.IsTemplate);
                RemoteStream result = new RemoteStream();
                // Header requests are served from the data manager's loaded JobData, not from
                // storage. RefreshCounts runs first so the serialized header carries current
                // counts.
                if (request.MetaDataType == (int)JobMetaData.Header) {
                    JobData headerJobData = m_oDataMan.GetJobData(request.JobName, request.IsTemplate);
                    headerJobData.RefreshCounts();
                    result.DataStream = headerJobData.Header.GetStream(false);
                } else {
                    JobMetaDataArgs metaDataArgs = new JobMetaDataArgs(request.JobName, request.IsTemplate);
                    // Every other metadata type is read from storage, with the requesting client's
                    // computer name and the script id passed along in the arguments.
                    metaDataArgs.WorkStation = m_oConnMan.GetConnection(request.ConnectionID).Client.ComputerName;
                    metaDataArgs.Type = (JobMetaData)request.MetaDataType;
                    metaDataArgs.ScriptID = request.ScriptID;
                    result.DataStream = m_oStorage.GetJobMetaData(metaDataArgs);
                }
                result.Length = result.DataStream.Length;
                return result;
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            } finally {
                m_oDataMan.ReleaseJobReaderLock(request.JobName, request.IsTemplate);
            }
        }
        /// <summary>
        /// Saves uploaded metadata, creating the job if the data manager does not know it yet, or
        /// rewriting it under the writer lock if it does. HandWrittenZones uploads are handled
        /// quietly: they never create a job, never reload job data and are never logged as a
        /// publish.
        /// </summary>
        public void SaveJobMetaData(JobMetadataUploadRequest request) {
            try {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                JobMetaDataArgs metaDataArgs = new JobMetaDataArgs(request.JobName, request.IsTemplate);
                metaDataArgs.WorkStation = m_oConnMan.GetConnection(request.ConnectionID).Client.ComputerName;
                metaDataArgs.Type = (JobMetaData)request.MetaDataFlags;
                metaDataArgs.ScriptID = request.ScriptID;
                // This is an exact equality on the integer, so the skip applies only when the
                // value is HandWrittenZones alone.
                bool doSkipWorkflowEvent = request.MetaDataFlags == (int)JobMetaData.HandWrittenZones;
                if (!m_oDataMan.JobExists(request.JobName, request.IsTemplate)) {
                    if (doSkipWorkflowEvent)
                        return;
                    lock (m_oNewJobLock) {
                        // Second existence check under the lock. Another request may have created
                        // the job between the first check and acquiring m_oNewJobLock, and in that
                        // case this request fails with JobAlreadyExists instead of overwriting it.
                        if (m_oDataMan.JobExists(request.JobName, request.IsTemplate))
                            throw ExceptionFactory.CreateException(JobExceptionEnum.JobAlreadyExists, new Dictionary<JobExceptionParamEnum, object>() { { JobExceptionParamEnum.JobName, request.JobName } });
                        m_oStorage.SaveJobMetaData(metaDataArgs, request.DataStream);
                        m_oDataMan.LoadJobData(request.JobName, request.IsTemplate);
                    }
                } else {
                    // The JobData reference is fetched before the writer lock. The reload in
                    // finally runs even when the save throws, so the data manager re-reads
                    // whatever storage now holds.
                    JobData jobData = m_oDataMan.GetJobData(request.JobName, request.IsTemplate);
                    try {
                        m_oDataMan.AcquireJobWriterLock(request.JobName, request.IsTemplate);
                        m_oStorage.SaveJobMetaData(metaDataArgs, request.DataStream);
                    } finally {
                        // Skipped for HandWrittenZones, so after such an upload the data manager
                        // keeps the job data it had before.
                        if (!doSkipWorkflowEvent) {
                            jobData.LoadJobData(request.JobName, request.IsTemplate, false);
                            jobData.RefreshCounts();
                        }
                        m_oDataMan.ReleaseJobWriterLock(request.JobName, request.IsTemplate);
                    }

                }
                if (!doSkipWorkflowEvent) {
                    // Logged for both the create and update paths, but only after the save and
                    // reload have completed.
                    LogHelper.LogPublishJob(m_oConnMan.GetConnection(request.ConnectionID).Client.ToString(), request.JobName, request.IsTemplate);                    
                }
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// The existence check uses the same template flag as the path lookup, so asking for a
        /// template path of a non-template job fails with JobNotFound.
        /// </summary>
        public string GetJobPath(string connectionID, string jobName, bool isTemplate) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                CheckJobExistance(jobName, isTemplate);
                return m_oStorage.GetJobPath(jobName, isTemplate);
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// Renames an empty, unopened non-template job in storage and in the data manager.
        /// Existence is checked again after the writer lock is taken, so a job removed in between
        /// makes the call return without error or change.
        /// </summary>
        public void RenameJob(string connectionID, string jobName, string jobBatchesPath, string newJobName) {
            bool oldJobIsUsed = false;
            try {
                m_oConnMan.ValidateConnection(connectionID);
                CheckJobExistance(jobName, false);
                m_oDataMan.AcquireJobWriterLock(jobName, false);
                if (m_oDataMan.JobExists(jobName, false)) {
                    // A job whose batches path still holds content cannot be renamed.
                    if (!m_oStorage.IsJobEmpty(jobBatchesPath))
                        throw ExceptionFactory.CreateException(JobExceptionEnum.RenameNonEmptyJob);
                    // Checked under the writer lock that OpenJob also takes, so no connection can
                    // open the job after this check passes.
                    if (m_oDataMan.GetJobActiveConnections(jobName).Count > 0)
                        throw ExceptionFactory.CreateException(JobExceptionEnum.RenameActiveJob);
                    m_oStorage.RenameJob(jobName, jobBatchesPath, newJobName);
                    // oldJobIsUsed turns true only after RenameJobData returns, and from then on
                    // the finally block releases the lock under newJobName. If storage renamed the
                    // job but RenameJobData threw, release still uses the old name.
                    m_oDataMan.RenameJobData(jobName, newJobName);
                    oldJobIsUsed = true;
                    LogHelper.LogRenameJob(m_oConnMan.GetConnection(connectionID).Client.ToString(), jobName, newJobName);
                }
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            } finally {
                if (oldJobIsUsed)
                    m_oDataMan.ReleaseJobWriterLock(newJobName, false);
                else
                    m_oDataMan.ReleaseJobWriterLock(jobName, false);
            }
        }
        /// <summary>
        /// The lock and the cache removal here both use the namespace given by the template
        /// flag.
        /// </summary>
        public void DeleteJob(string connectionID, string jobName, string jobBatchesPath, bool template) {
            // oldJobIsUsed is set only after storage has deleted the job. In that case the finally
            // block first releases the writer lock and then removes the job's data from the data
            // manager. A job that disappeared between the check and the lock is left alone without
            // error. Active connections are checked only for non-template jobs.
            bool oldJobIsUsed = false;
            try {
                m_oConnMan.ValidateConnection(connectionID);
                CheckJobExistance(jobName, template);
                m_oDataMan.AcquireJobWriterLock(jobName, template);
                if (m_oDataMan.JobExists(jobName, template)) {
                    if (!m_oStorage.IsJobEmpty(jobBatchesPath))
                        throw ExceptionFactory.CreateException(JobExceptionEnum.DeleteNonEmptyJob);
                    if (!template && m_oDataMan.GetJobActiveConnections(jobName).Count > 0)
                        throw ExceptionFactory.CreateException(JobExceptionEnum.DeleteActiveJob);
                    m_oStorage.DeleteJob(jobName, jobBatchesPath, template);
                    oldJobIsUsed = true;
                    LogHelper.LogDeleteJob(m_oConnMan.GetConnection(connectionID).Client.ToString(), jobName, template);
                }
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            } finally {
                m_oDataMan.ReleaseJobWriterLock(jobName, template);
                if (oldJobIsUsed)
                    m_oDataMan.RemoveJobData(jobName, template);
            }
        }
        /// <summary>
        /// Deletes only the job's profile through storage. The batches path is not checked for
        /// emptiness and the job stays in the data manager. Active connections block the call for
        /// non-template jobs only.
        /// </summary>
        public void DeleteJobProfile(string connectionID, string jobName, bool isTemplate) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                CheckJobExistance(jobName, isTemplate);
                m_oDataMan.AcquireJobWriterLock(jobName, isTemplate);
                if (m_oDataMan.JobExists(jobName, isTemplate)) {
                    if (!isTemplate && m_oDataMan.GetJobActiveConnections(jobName).Count > 0)
                        throw ExceptionFactory.CreateException(JobExceptionEnum.DeleteActiveJob);
                    m_oStorage.DeleteJobProfile(jobName, isTemplate);
                }
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            } finally {
                m_oDataMan.ReleaseJobWriterLock(jobName, isTemplate);
            }
        }
        public void ValidateJobName(string connectionID, string jobsBatchesPath, string jobName, bool isTemplate) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                // Pure pass-through. Any error storage raises for the name reaches the caller
                // after logging.
                m_oStorage.ValidateJobName(jobsBatchesPath, jobName, isTemplate);
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        public void VerifyRenameJob(string connectionID, string newName, string jobsBatchesPath) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                // Pass-through to storage with no lock. Checking a name here does not reserve it.
                m_oStorage.VerifyRenameJob(newName, jobsBatchesPath);
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// Reads a validation script through the same storage call as the non-header branch of
        /// GetJobMetaData, under the job's reader lock, with the script chosen by ScriptID and
        /// MetaDataType.
        /// </summary>
        public RemoteStream GetValidationScript(ValidationScriptMetaDataDownloadRequest request) {
            try {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                CheckJobExistance(request.JobName, request.IsTemplate);
                m_oDataMan.AcquireJobReaderLock(request.JobName, request.IsTemplate);
                RemoteStream result = new RemoteStream();
                JobMetaDataArgs metaDataArgs = new JobMetaDataArgs(request.JobName, request.IsTemplate);
                metaDataArgs.WorkStation = m_oConnMan.GetConnection(request.ConnectionID).Client.ComputerName;
                metaDataArgs.Type = (JobMetaData)request.MetaDataType;
                metaDataArgs.ScriptID = request.ScriptID;
                result.DataStream = m_oStorage.GetJobMetaData(metaDataArgs);
                result.Length = result.DataStream.Length;
                return result;
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            } finally {
                m_oDataMan.ReleaseJobReaderLock(request.JobName, request.IsTemplate);
            }
        }
        /// <summary>
        /// Same create-or-update pattern as SaveJobMetaData, but with no HandWrittenZones case. The
        /// job data is always reloaded and counts refreshed after an update, even if the save
        /// threw, and no publish is logged.
        /// </summary>
        public void SaveValidationScript(ValidationScriptMetadataUploadRequest request) {
            try {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                JobMetaDataArgs metaDataArgs = new JobMetaDataArgs(request.JobName, request.IsTemplate);
                metaDataArgs.WorkStation = m_oConnMan.GetConnection(request.ConnectionID).Client.ComputerName;
                metaDataArgs.Type = (JobMetaData)request.MetaDataFlags;
                metaDataArgs.ScriptID = request.ScriptID;
                if (!m_oDataMan.JobExists(request.JobName, request.IsTemplate)) {
                    lock (m_oNewJobLock) {
                        // Double-checked creation under m_oNewJobLock, as in SaveJobMetaData.
                        if (m_oDataMan.JobExists(request.JobName, request.IsTemplate))
                            throw ExceptionFactory.CreateException(JobExceptionEnum.JobAlreadyExists, new Dictionary<JobExceptionParamEnum, object>() { { JobExceptionParamEnum.JobName, request.JobName } });
                        m_oStorage.SaveJobMetaData(metaDataArgs, request.DataStream);
                        m_oDataMan.LoadJobData(request.JobName, request.IsTemplate);
                    }
                } else {
                    JobData jobData = m_oDataMan.GetJobData(request.JobName, request.IsTemplate);
                    try {
                        m_oDataMan.AcquireJobWriterLock(request.JobName, request.IsTemplate);
                        m_oStorage.SaveJobMetaData(metaDataArgs, request.DataStream);
                    } finally {
                        jobData.LoadJobData(request.JobName, request.IsTemplate, false);
                        jobData.RefreshCounts();
                        m_oDataMan.ReleaseJobWriterLock(request.JobName, request.IsTemplate);
                    }
                }
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// The script's existence is confirmed before the writer lock, and the job's existence
        /// after it. If the job has gone in between, the call returns without deleting anything.
        /// The job itself is not checked with CheckJobExistance beforehand.
        /// </summary>
        public void DeleteValidationScript(string connectionID, string jobName, bool isTemplate, string scriptID) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                CheckValidationScriptExistance(connectionID, jobName, isTemplate, scriptID);
                m_oDataMan.AcquireJobWriterLock(jobName, isTemplate);
                if (m_oDataMan.JobExists(jobName, isTemplate)) {
                    m_oStorage.DeleteValidationScript(jobName, isTemplate, scriptID);
                }
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            } finally {
                m_oDataMan.ReleaseJobWriterLock(jobName, isTemplate);
            }
        }
        public bool ValidationScriptExists(string connectionID, string jobName, bool isTemplate, string scriptID) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                // Asks storage directly. Neither the job's existence nor any lock is checked.
                return m_oStorage.ValidationScriptExists(jobName, isTemplate, scriptID);
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        public string GetScriptPath(string connectionID, string jobName, bool isTemplate, string scriptID) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                // Returns whatever path storage computes for the script id. No lock is taken and
                // the script is not checked for existence.
                return m_oStorage.GetScriptPath(jobName, isTemplate, scriptID);
            } catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// Shared precondition for most methods: throws JobNotFound carrying the job name when the
        /// data manager does not list the job in the given namespace.
        /// </summary>
        private void CheckJobExistance(string jobName, bool isTemplate) {
            if (!m_oDataMan.JobExists(jobName, isTemplate))
                throw ExceptionFactory.CreateException(JobExceptionEnum.JobNotFound, new Dictionary<JobExceptionParamEnum, object> { { JobExceptionParamEnum.JobName, jobName } });
        }
        /// <summary>
        /// Goes through the public ValidationScriptExists, so the connection is validated a second
        /// time. A missing script raises NoScriptFound, which the calling method logs.
        /// </summary>
        private void CheckValidationScriptExistance(string connectionID, string jobName, bool isTemplate, string scriptID) {
            if (!ValidationScriptExists(connectionID, jobName, isTemplate, scriptID))
                throw ExceptionFactory.CreateException(ValidationScriptExceptionEnum.NoScriptFound);
        }
        /// <summary>
        /// Writes a job's header back to storage as a single combined stream holding one item keyed
        /// by the Header type, always in the non-template namespace. Its only caller,
        /// GetPossibleNewBatchName, already holds the job's writer lock.
        /// </summary>
        private void SaveJobHeader(JobData job) {
            Dictionary<int, StreamItem> streams = new Dictionary<int, StreamItem>();
            StreamItem headerStreamItem = new StreamItem() {
                Type = (int)JobMetaData.Header,
                StreamData = job.Header.GetStream(true)
            };
            streams.Add(headerStreamItem.Type, headerStreamItem);
            JobMetaDataArgs args = new JobMetaDataArgs(job.Header.JobName, false);
            args.Type = JobMetaData.Header;
            try {
                // The combined stream is disposed by the using block, and the header's own stream
                // is closed in finally even when the save throws.
                using (System.IO.Stream headerStream = streams.CombineToStream()) {
                    m_oStorage.SaveJobMetaData(args, headerStream);
                }
            } finally {
                headerStreamItem.StreamData.Close();
            }
        }

        /// <summary>
        /// Returns the named zonal sample from storage under the job's reader lock. Length is taken
        /// from the returned stream, so a sample that storage cannot open surfaces as an exception,
        /// which is logged and rethrown.
        /// </summary>
        public RemoteStream GetJobZonalSample(ZonalSampleMetadataDownloadRequest request) {
            try {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                CheckJobExistance(request.JobName, request.IsTemplate);
                m_oDataMan.AcquireJobReaderLock(request.JobName, request.IsTemplate);
                RemoteStream result = new RemoteStream();
                JobMetaDataArgs metaDataArgs = new JobMetaDataArgs(request.JobName, request.IsTemplate);
                metaDataArgs.WorkStation = m_oConnMan.GetConnection(request.ConnectionID).Client.ComputerName;
                metaDataArgs.Type = (JobMetaData)Galtarix.Eclipse.EclipseStorage.JobMetaData.ZonalSample;
                result.DataStream = m_oStorage.GetJobZonalSample(request.JobName, request.IsTemplate, request.ZonalSampleName);
                result.Length = result.DataStream.Length;
                return result;
            }
            catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
            finally {
                m_oDataMan.ReleaseJobReaderLock(request.JobName, request.IsTemplate);
            }
        }
        /// <summary>
        /// Same create-or-update pattern as SaveJobMetaData for a named zonal sample:
        /// double-checked creation under m_oNewJobLock for an unknown job, otherwise a write under
        /// the writer lock followed by a reload and count refresh.
        /// </summary>
        public void SaveJobZonalSample(ZonalSampleMetadataUploadRequest request) {
            try {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                JobMetaDataArgs metaDataArgs = new JobMetaDataArgs(request.JobName, request.IsTemplate);
                metaDataArgs.WorkStation = m_oConnMan.GetConnection(request.ConnectionID).Client.ComputerName;
                metaDataArgs.Type = (JobMetaData)Galtarix.Eclipse.EclipseStorage.JobMetaData.ZonalSample;
                if (!m_oDataMan.JobExists(request.JobName, request.IsTemplate)) {
                    lock (m_oNewJobLock) {
                        if (m_oDataMan.JobExists(request.JobName, request.IsTemplate))
                            throw ExceptionFactory.CreateException(JobExceptionEnum.JobAlreadyExists, new Dictionary<JobExceptionParamEnum, object>() { { JobExceptionParamEnum.JobName, request.JobName } });
                        m_oStorage.SaveJobZonalSample(request.JobName, request.IsTemplate, request.ZonalSampleName, request.DataStream);
                        m_oDataMan.LoadJobData(request.JobName, request.IsTemplate);
                    }
                }
                else {
                    JobData jobData = m_oDataMan.GetJobData(request.JobName, request.IsTemplate);
                    try {
                        m_oDataMan.AcquireJobWriterLock(request.JobName, request.IsTemplate);
                        m_oStorage.SaveJobZonalSample(request.JobName, request.IsTemplate, request.ZonalSampleName, request.DataStream);
                    }
                    finally {
                        jobData.LoadJobData(request.JobName, request.IsTemplate, false);
                        jobData.RefreshCounts();
                        m_oDataMan.ReleaseJobWriterLock(request.JobName, request.IsTemplate);
                    }
                }
            }
            catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
        }
        /// <summary>
        /// No existence check runs before the writer lock. Existence is tested only under it, and a
        /// missing job makes the call a silent no-op.
        /// </summary>
        public void DeleteJobZonalSample(string connectionID, string jobName, bool isTemplate, string jobZonalSampleName) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                m_oDataMan.AcquireJobWriterLock(jobName, isTemplate);
                if (m_oDataMan.JobExists(jobName, isTemplate)) {
                    m_oStorage.DeleteJobZonalSample(jobName, isTemplate, jobZonalSampleName);
                }
            }
            catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
            finally {
                m_oDataMan.ReleaseJobWriterLock(jobName, isTemplate);
            }
        }
        /// <summary>
        /// Removes every zonal sample of the job in one storage call, under the same lock and
        /// existence rules as DeleteJobZonalSample.
        /// </summary>
        public void DeleteJobZonalSamples(string connectionID, string jobName, bool isTemplate) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                m_oDataMan.AcquireJobWriterLock(jobName, isTemplate);
                if (m_oDataMan.JobExists(jobName, isTemplate)) {
                    m_oStorage.DeleteJobZonalSamples(jobName, isTemplate);
                }
            }
            catch (System.Exception exception) {
                LogHelper.Logger.Log(this, exception, Galtarix.VRS.UI.Common.Tools.LogLevel2.Exceptions);
                throw exception;
            }
            finally {
                m_oDataMan.ReleaseJobWriterLock(jobName, isTemplate);
            }
        }
    }
}
