/*
 * Keeps in memory every job and every template loaded from database storage, plus a DataTable of
 * the batches of all non-template jobs that is used to pick the next batch to work on. Jobs and
 * templates sit in separate case-insensitive dictionaries, each guarded by its own reader-writer
 * lock, and both are chosen through the same isTemplate flag. Rows of the batch table are written
 * only by handlers of each job's batch events. They are also deleted when a job is reloaded or
 * removed. FindNextBatch filters that table oldest first, then checks the live JobData before
 * optionally locking the batch. A separate map records which connection IDs have opened each job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galtarix.Eclipse.DataContract;
using System.ServiceModel;
using System.ServiceModel.Description;
using Galtarix.Eclipse.EclipseStorage;
using System.ServiceModel.Dispatcher;
using Galtarix.Eclipse.Server.Utilities;
using System.Data;
using System.Collections.Specialized;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage.Shared;

namespace Galtarix.Eclipse.Server.Instance
{
    internal class DataManager
    {
        // The data managed by this class
        private Dictionary<string, JobData> m_oJobDataList;
        /// <summary>
        /// Templates are kept apart from jobs and are never subscribed to batch events, so their
        /// batches never enter the batch table.
        /// </summary>
        private Dictionary<string, JobData> m_oJobTemplateDataList;
        /// <summary>
        /// Maps a job name to the connection IDs that opened it. OpenJob adds without checking, so
        /// one ID can appear several times.
        /// </summary>
        private Dictionary<string, List<string>> m_oJobActiveConnections;

        // Applied locking to the job information
        private ReaderWriterLockLight m_JobDataListLock = new ReaderWriterLockLight();
        /// <summary>
        /// Each dictionary has its own lock, picked by GetJobDataListLock with the same isTemplate
        /// flag that picks the dictionary.
        /// </summary>
        private ReaderWriterLockLight m_JobTemplateDataListLock = new ReaderWriterLockLight();
        private ReaderWriterLockLight m_JobActiveConnectionsLock = new ReaderWriterLockLight();

        // Store all batches in a temporary table
        private DataTable m_tblAllBatches = new DataTable("Batches");
        // Applied locking to the temporary table for batches
        private ReaderWriterLockLight m_BatchesTableLock = new ReaderWriterLockLight();

        // Constants for the table of temporary batches
        private const string c_strBATCH_COL_PATH = "PATH";
        private const string c_strBATCH_COL_CREATION_DATE = "CREATION_DATE";
        private const string c_strBATCH_COL_JOB = "JOB";
        private const string c_strBATCH_COL_STATE = "STATE";
        private const string c_strBATCH_COL_OWNER = "OWNER";
        private const string c_strBATCH_COL_OPENED = "OPENED";
        private const string c_strBATCH_COL_LOCKED = "LOCKED";
        /// <summary>
        /// Connection ID holding the batch's lock; it is an empty string when a batch is added or
        /// unlocked.
        /// </summary>
        private const string c_strBATCH_COL_LOCKED_BY_CONN = "LOCKED_BY_CONN";

        #region Constructor
        /// <summary>
        /// Builds the batch table before loading, because loading non-template jobs attaches
        /// handlers that write rows into it. Jobs load before templates, and a job that fails to
        /// load is logged and left out.
        /// </summary>
        public DataManager()
        {
            // Keys compare case-insensitively, so "JobA" and "joba" name one entry in each
            // dictionary.
            m_oJobDataList = new Dictionary<string, JobData>(StringComparer.InvariantCultureIgnoreCase);
            m_oJobTemplateDataList = new Dictionary<string, JobData>(StringComparer.InvariantCultureIgnoreCase);
            m_oJobActiveConnections = new Dictionary<string, List<string>>(StringComparer.InvariantCultureIgnoreCase);

            // Create a temporary table for all the batches in all the jobs
            CreateBatchesLookupTable();

            // Load all the jobs in the application
            LoadJobDataList(false);

            // Load all the templates in the application
            LoadJobDataList(true);
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Adds a job or template under the list's writer lock, or reloads it in place if the name
        /// is already present. The existing JobData object is kept, so its event subscriptions stay
        /// attached. An exception from the load propagates after the lock is released.
        /// </summary>
        public void LoadJobData(string jobName, bool isTemplate)
        {
            try
            {
                GetJobDataListLock(isTemplate).AcquireWriterLock();

                JobData oJobData;

                if (this.JobExists(jobName, isTemplate))
                {
                    oJobData = GetJobDataList(isTemplate)[jobName];
                    // Remove all batches from the temporary table
                    if (!isTemplate)
                    {
                        // This runs inside the job-list writer lock, so the lock order is job
                        // list, then batch table, as in FindNextBatch.
                        this.RemoveBatchLookupEntries(jobName);
                    }
                    // In this case DB integration gets updated through the Load()
                    oJobData.LoadJobData(jobName, isTemplate, !isTemplate);
                }
                else
                {
                    oJobData = new JobData(jobName, isTemplate);
                    // Only non-template jobs feed the batch table; RemoveJobData detaches the same
                    // five handlers.
                    if (!isTemplate)
                    {
                        // Sign up for the job events, so that we can monitor changes to batches.
                        oJobData.BatchAdded += new EventHandler<BatchEventArgs>(job_BatchAdded);
                        oJobData.BatchDeleted += new EventHandler<BatchEventArgs>(job_BatchDeleted);
                        oJobData.BatchUpdated += new EventHandler<BatchUpdatedEventArgs>(job_BatchUpdated);
                        oJobData.BatchLocked += new EventHandler<BatchLockedChangedEventArgs>(job_BatchLocked);
                        oJobData.BatchUnlocked += new EventHandler<BatchLockedChangedEventArgs>(job_BatchUnlocked);
                    }
                    // Add would throw on a duplicate key, which JobExists has ruled out under the
                    // same writer lock.
                    GetJobDataList(isTemplate).Add(jobName, oJobData);
                }
            }
            finally { GetJobDataListLock(isTemplate).ReleaseWriterLock(); }
        }

        /// <summary>
        /// Returns null instead of throwing when the name is missing: the indexer's
        /// KeyNotFoundException is caught and logged as an error.
        /// </summary>
        public JobData GetJobData(string jobName, bool isTemplate)
        {
            JobData oJobData = null;
            try
            {
                this.GetJobDataListLock(isTemplate).AcquireReaderLock();
                oJobData = GetJobDataList(isTemplate)[jobName];
            }
            catch (Exception e)
            {
                LogHelper.Logger.Log(this, e, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
            }
            finally { this.GetJobDataListLock(isTemplate).ReleaseReaderLock(); }

            return oJobData;
        }

        /// <summary>
        /// An unknown name throws KeyNotFoundException, after the finally block releases the lock.
        /// </summary>
        public void RemoveJobData(string jobName, bool isTemplate)
        {
            try
            {
                GetJobDataListLock(isTemplate).AcquireWriterLock();
                JobData oJobData = GetJobDataList(isTemplate)[jobName];
                if (!isTemplate)
                {
                    // Sign off to the events
                    oJobData.BatchAdded -= new EventHandler<BatchEventArgs>(job_BatchAdded);
                    oJobData.BatchDeleted -= new EventHandler<BatchEventArgs>(job_BatchDeleted);
                    oJobData.BatchUpdated -= new EventHandler<BatchUpdatedEventArgs>(job_BatchUpdated);
                    oJobData.BatchLocked -= new EventHandler<BatchLockedChangedEventArgs>(job_BatchLocked);
                    oJobData.BatchUnlocked -= new EventHandler<BatchLockedChangedEventArgs>(job_BatchUnlocked);
                }

                // Remove all batches from the look up table
                if (!isTemplate)
                {
                    this.RemoveBatchLookupEntries(jobName);
                }
                GetJobDataList(isTemplate).Remove(jobName);
            }
            finally { GetJobDataListLock(isTemplate).ReleaseWriterLock(); }
        }

        /// <summary>
        /// Works on non-template jobs only. The entry is re-keyed and the header's JobName updated.
        /// An unknown name throws KeyNotFoundException. This method does not touch the batch table,
        /// whose rows carry the job name in JOB.
        /// </summary>
        public void RenameJobData(string jobName, string jobNewName)
        {
            try
            {
                GetJobDataListLock(false).AcquireWriterLock();
                JobData oJobData = GetJobDataList(false)[jobName];
                GetJobDataList(false).Remove(jobName);
                oJobData.Header.JobName = jobNewName;
                GetJobDataList(false).Add(jobNewName, oJobData);
            }
            finally { GetJobDataListLock(false).ReleaseWriterLock(); }
        }

        /// <summary>
        /// Returns a new list of the keys, so callers can enumerate it after the reader lock is
        /// released.
        /// </summary>
        public List<string> GetJobNames(bool isTemplate)
        {
            try
            {
                GetJobDataListLock(isTemplate).AcquireReaderLock();
                return GetJobDataList(isTemplate).Keys.ToList();
            }
            finally { GetJobDataListLock(isTemplate).ReleaseReaderLock(); }
        }

        /// <summary>
        /// Reads the dictionary without taking its lock; LoadJobData calls it while already holding
        /// the writer lock.
        /// </summary>
        public bool JobExists(string jobName, bool isTemplate)
        {
            return GetJobDataList(isTemplate).ContainsKey(jobName);
        }

        public void OpenJob(string jobName, string connectionID)
        {
            try
            {
                this.m_JobActiveConnectionsLock.AcquireWriterLock();
                if (!m_oJobActiveConnections.ContainsKey(jobName))
                {
                    // A job's list is created on the first open and never removed, even when it
                    // becomes empty.
                    m_oJobActiveConnections.Add(jobName, new List<string>());
                }

                m_oJobActiveConnections[jobName].Add(connectionID);
            }
            finally { this.m_JobActiveConnectionsLock.ReleaseWriterLock(); }
        }

        /// <summary>
        /// An unknown job or connection is ignored; List.Remove drops only the first matching ID.
        /// </summary>
        public void CloseJob(string jobName, string connectionID)
        {
            try
            {
                this.m_JobActiveConnectionsLock.AcquireWriterLock();
                if (m_oJobActiveConnections.ContainsKey(jobName) &&
                    m_oJobActiveConnections[jobName].Contains(connectionID))
                {
                    m_oJobActiveConnections[jobName].Remove(connectionID);
                }
            }
            finally { this.m_JobActiveConnectionsLock.ReleaseWriterLock(); }
        }

        public List<string> GetJobActiveConnections(string jobName)
        {
            try
            {
                this.m_JobActiveConnectionsLock.AcquireReaderLock();

                if (m_oJobActiveConnections.ContainsKey(jobName))
                {
                    // Hands back the stored list itself, not a copy, so later OpenJob and CloseJob
                    // calls change what the caller holds.
                    return m_oJobActiveConnections[jobName];
                }
                else
                {
                    // An unknown job yields a fresh empty list that is not stored.
                    return new List<string>();
                }
            }
            finally { this.m_JobActiveConnectionsLock.ReleaseReaderLock(); }
        }

        /// <summary>
        /// Removes the connection from every job's list, one occurrence per list. A failure in one
        /// list is swallowed so the rest are still processed.
        /// </summary>
        public void RemoveJobActiveConnection(string connectionID)
        {
            try
            {
                this.m_JobActiveConnectionsLock.AcquireWriterLock();

                foreach (List<string> currentList in m_oJobActiveConnections.Values)
                {
                    try
                    {
                        if (currentList.Contains(connectionID))
                        {
                            currentList.Remove(connectionID);
                        }
                    }
                    catch { } // Don't care for reading exceptions
                }
            }
            finally { this.m_JobActiveConnectionsLock.ReleaseWriterLock(); }
        }

        /// <summary>
        /// Returns the oldest matching batch header. It returns null when options, its States or
        /// any match is missing. The table narrows the candidates, and each one is then checked
        /// against the live JobData, since a row only holds what the last event wrote. With
        /// options.Lock set, the batch is locked for conn in a second step, after the table locks
        /// are released.
        /// </summary>
        public BatchHeader FindNextBatch(ConnectionInfo conn, FindNextBatchOptions options)
        {
            BatchHeader oBatchHeader = null;

            if (options == null || options.States == null || options.States.Count == 0)
            {
                return oBatchHeader;
            }

            string strQuery = this.BuildFindNextBatchQuery(conn, options);
            string strFoundBatchPath = string.Empty;

            // Verify all batches in the found job
            JobData oJobData = null;

            // A writer lock, because setting RowFilter changes the table's shared DefaultView. The job
            // list is locked first, in the order LoadJobData and RemoveJobData take the two locks.
            GetJobDataListLock(false).AcquireReaderLock();
            this.m_BatchesTableLock.AcquireWriterLock();
            try
            {
                m_tblAllBatches.DefaultView.RowFilter = strQuery;

                // The view is sorted by CREATION_DATE ascending, so x = 0 is the oldest row
                // passing the filter.
                for (int x = 0; x < m_tblAllBatches.DefaultView.Count; x++)
                {
                    string strJobName = m_tblAllBatches.DefaultView[x][DataManager.c_strBATCH_COL_JOB].ToString();
                    strFoundBatchPath = m_tblAllBatches.DefaultView[x][DataManager.c_strBATCH_COL_PATH].ToString();

                    if (JobExists(strJobName, false))
                    {
                        oJobData = GetJobData(strJobName, false);
                        if (oJobData != null && oJobData.BatchExists(strFoundBatchPath))
                        {
                            BatchHeader oFoundBatchHeader = oJobData.GetBatch(strFoundBatchPath).Header;
                            // Locked is checked again on the header itself, not only through the
                            // LOCKED column the filter used.
                            if (oFoundBatchHeader != null && !oFoundBatchHeader.Locked)
                            {
                                // now check license!
                                if (!options.AllUsers || 
                                    oFoundBatchHeader.IsAccessible(options.LicenseLevel, conn.Client.UserName))
                                {
                                    // When AllUsers is true, the query has no owner clause, so
                                    // access is checked per batch with IsAccessible. Otherwise the
                                    // OWNER clause already limited rows to the caller's or unowned
                                    // batches.
                                    oBatchHeader = oFoundBatchHeader;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure during the scan is logged and leaves the result null, since the header
                // is only set right before the loop breaks.
                LogHelper.Logger.Log(this, exc, Galtarix.VRS.UI.Common.Tools.LogLevel2.Error);
            }
            finally
            {
                this.m_BatchesTableLock.ReleaseWriterLock();
                GetJobDataListLock(false).ReleaseReaderLock();
            }

            // If there is a batch to be returned and we have to lock the batch
            // additional verifications should be made in order to make sure we can lock the batch (no one else can use it)
            if (oBatchHeader != null && options.Lock && oJobData != null)
            {
                // The batch's own writer lock is taken and Locked is re-checked, because another
                // caller may have locked the same batch between the release of the table locks and
                // this point.
                oJobData.AcquireBatchWriterLock(strFoundBatchPath);
                try
                {
                    if (oBatchHeader.Locked)
                    {
                        // Someone used this batch the moment right before this
                        oBatchHeader = null;
                    }
                    else
                    {
                        //Lock the batch
                        oBatchHeader = oJobData.LockBatch(conn, strFoundBatchPath).Header;
                    }
                }
                catch // In case there is something wrong with the batch it will not be locked
                {
                    oBatchHeader = null;
                }
                finally
                {
                    oJobData.ReleaseBatchWriterLock(strFoundBatchPath);
                }
            }

            // Without options.Lock, the returned batch stays unlocked, so a later search can
            // return it again.
            return oBatchHeader;
        }

        /// <summary>
        /// Scans only non-template jobs, over a copy of the values, and reports the first match in
        /// the dictionary's enumeration order. strFirstJobName stays empty when nothing matches.
        /// </summary>
        public bool IsReleaseScriptInUse(Guid scriptID, out string strFirstJobName)
        {
            strFirstJobName = string.Empty;
            try
            {
                // Iterate through all jobs and search if any of them uses the release script with the guid
                GetJobDataListLock(false).AcquireReaderLock();
                List<JobData> jobData = GetJobDataList(false).Values.ToList();
                foreach (JobData currentJobData in jobData)
                {
                    if (currentJobData.Profile.CurrentReleaseScriptId.Equals(scriptID))
                    {
                        strFirstJobName = currentJobData.Header.JobName;
                        return true;
                    }
                }
            }
            finally { GetJobDataListLock(false).ReleaseReaderLock(); }

            return false;
        }

        /// <summary>
        /// The four job-lock helpers do nothing when the job is missing, so a release is skipped if
        /// the job was removed after the acquire. Each acquire needs the matching release on the
        /// same name and flag.
        /// </summary>
        public void AcquireJobReaderLock(string jobName, bool isTemplate)
        {
            if (this.JobExists(jobName, isTemplate))
            {
                this.GetJobData(jobName, isTemplate).JobLock.AcquireReaderLock();
            }
        }

        public void AcquireJobWriterLock(string jobName, bool isTemplate)
        {
            if (this.JobExists(jobName, isTemplate))
            {
                this.GetJobData(jobName, isTemplate).JobLock.AcquireWriterLock();
            }
        }

        public void ReleaseJobReaderLock(string jobName, bool isTemplate)
        {
            if (this.JobExists(jobName, isTemplate))
            {
                this.GetJobData(jobName, isTemplate).JobLock.ReleaseReaderLock();
            }
        }

        public void ReleaseJobWriterLock(string jobName, bool isTemplate)
        {
            if (this.JobExists(jobName, isTemplate))
            {
                this.GetJobData(jobName, isTemplate).JobLock.ReleaseWriterLock();
            }
        }
        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Must receive the same flag as GetJobDataList, or a dictionary would be read under the
        /// other dictionary's lock.
        /// </summary>
        private ReaderWriterLockLight GetJobDataListLock(bool isTemplate)
        {
            if (isTemplate)
            {
                return m_JobTemplateDataListLock;
            }
            else
            {
                return m_JobDataListLock;
            }
        }

        private Dictionary<string, JobData> GetJobDataList(bool isTemplate)
        {
            if (isTemplate)
            {
                return m_oJobTemplateDataList;
            }
            else
            {
                return m_oJobDataList;
            }
        }

        /// <summary>
        /// Job names come from database storage. One job's failure is logged as a warning and the
        /// loop moves on. A failure fetching the names loads nothing.
        /// </summary>
        private void LoadJobDataList(bool isTemplate)
        {
            try
            {
                string[] arrJobNames = EclipseStorage.Storage.GetJob(StorageMode.DataBaseMode).GetJobNames(isTemplate).ToArray();

                foreach (string strJobName in arrJobNames)
                {
                    try
                    {
                        this.LoadJobData(strJobName, isTemplate);
                    }
                    catch (Exception oExc)
                    {
                        LogHelper.Logger.Log(this, oExc, Galtarix.VRS.UI.Common.Tools.LogLevel2.Warning);
                    }
                }
            }
            catch (Exception oExc)
            {
                LogHelper.Logger.Log(this, oExc, Galtarix.VRS.UI.Common.Tools.LogLevel2.Warning);
            }
        }

        /// <summary>
        /// Builds a query string according to the passed parameters
        /// </summary>
        /// <param name="conn">Connection information, used to filter batches searches based on user level</param>
        /// <param name="options">Options for finding the next batch</param>
        /// <returns>Query string</returns>
        private string BuildFindNextBatchQuery(ConnectionInfo conn, FindNextBatchOptions options)
        {
            // Filter all batches first by LOCKED and JOB
            string strQuery = string.Empty;

            string strJobName = options.JobName;
            if (!string.IsNullOrEmpty(strJobName))
            {
                strJobName = NormalizeQueryStringValue(strJobName);
                // Example: JobName O'Neil gives LOCKED = false AND JOB ='O''Neil'. With AllUsers
                // false and user bob, AND (OWNER = 'bob'  OR OWNER = '' ) is appended. States with
                // values 3 and 5 then add AND (STATE = 3 OR STATE = 5).
                strQuery = DataManager.c_strBATCH_COL_LOCKED + " = false AND " +
                    DataManager.c_strBATCH_COL_JOB + " ='" + strJobName + "'";
            }
            else
            {
                strQuery = DataManager.c_strBATCH_COL_LOCKED + " = false";
            }

            // Check if the data can be acquired from the user or not
            if (!options.AllUsers)
            {
                strQuery = strQuery + " AND (" + DataManager.c_strBATCH_COL_OWNER + " = '" +
                    NormalizeQueryStringValue(conn.Client.UserName) + "'  OR " +
                    DataManager.c_strBATCH_COL_OWNER + " = '' ) ";
            }

            // Add States 
            if (!options.States.Contains(BatchHeaderState.READY))
            {
                // When READY is among the states, no state clause is added at all, so rows of any
                // state pass the filter.
                strQuery += " AND (";
                // Add all the accepted states
                for (int x = 0; x < options.States.Count; x++)
                {
                    // Each state is written as its integer value, joined with OR; a single state
                    // gives AND (STATE = n).
                    strQuery += DataManager.c_strBATCH_COL_STATE + " = " + (int)options.States[x];
                    if (x < options.States.Count - 1)
                    {
                        strQuery += " OR ";
                    }
                }
                strQuery += ")";
            }

            return strQuery;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted literal of a DataColumn
        /// expression. A null value throws NullReferenceException.
        /// </summary>
        private static string NormalizeQueryStringValue(string value)
        {
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Column order matters: job_BatchAdded and job_BatchUpdated pass values by position in
        /// exactly this order.
        /// </summary>
        private void CreateBatchesLookupTable()
        {
            this.m_BatchesTableLock.AcquireWriterLock();
            try
            {
                this.m_tblAllBatches.Columns.Add(new DataColumn(DataManager.c_strBATCH_COL_CREATION_DATE, typeof(DateTime)));
                this.m_tblAllBatches.Columns.Add(new DataColumn(DataManager.c_strBATCH_COL_JOB, typeof(string)));
                this.m_tblAllBatches.Columns.Add(new DataColumn(DataManager.c_strBATCH_COL_STATE, typeof(BatchHeaderState)));
                this.m_tblAllBatches.Columns.Add(new DataColumn(DataManager.c_strBATCH_COL_OWNER, typeof(string)));
                this.m_tblAllBatches.Columns.Add(new DataColumn(DataManager.c_strBATCH_COL_OPENED, typeof(bool)));
                this.m_tblAllBatches.Columns.Add(new DataColumn(DataManager.c_strBATCH_COL_LOCKED, typeof(bool)));
                this.m_tblAllBatches.Columns.Add(new DataColumn(DataManager.c_strBATCH_COL_LOCKED_BY_CONN, typeof(string)));
                this.m_tblAllBatches.Columns.Add(new DataColumn(DataManager.c_strBATCH_COL_PATH, typeof(string)));

                // PATH is the primary key, so Rows.Find looks batches up by path, and adding a
                // second row with the same path throws ConstraintException.
                this.m_tblAllBatches.PrimaryKey = new DataColumn[] { this.m_tblAllBatches.Columns[DataManager.c_strBATCH_COL_PATH] };
                this.m_tblAllBatches.DefaultView.Sort = DataManager.c_strBATCH_COL_CREATION_DATE + " ASC"; // In this way later we can find the next batch easier
            }
            finally { this.m_BatchesTableLock.ReleaseWriterLock(); }
        }

        /// <summary>
        /// Called with the job-list writer lock held. Once the rows are deleted, Select and the
        /// default view no longer return them, because both show only current rows.
        /// </summary>
        private void RemoveBatchLookupEntries(string jobName)
        {
            string strJobName = NormalizeQueryStringValue(jobName);
            this.m_BatchesTableLock.AcquireWriterLock();
            try
            {
                DataRow[] foundRows = this.m_tblAllBatches.Select(DataManager.c_strBATCH_COL_JOB + " ='" + strJobName + "'");

                foreach (DataRow row in foundRows)
                {
                    row.Delete();
                }
            }
            finally { this.m_BatchesTableLock.ReleaseWriterLock(); }
        }

        /// <summary>
        /// Maps batch path to job name for each row locked by the given connection. A null ID is
        /// treated as empty, which matches every row whose LOCKED_BY_CONN is empty, such as batches
        /// never locked or since unlocked. A reader lock is enough here because Select does not
        /// touch the shared DefaultView.
        /// </summary>
        public NameValueCollection GetLockedBatches(string connectionID)
        {
            NameValueCollection oLockedBatches = new NameValueCollection();
            this.m_BatchesTableLock.AcquireReaderLock();
            try
            {
                DataRow[] foundRows = this.m_tblAllBatches.Select(DataManager.c_strBATCH_COL_LOCKED_BY_CONN + " ='" + NormalizeQueryStringValue(connectionID ?? string.Empty) + "'");

                foreach (DataRow row in foundRows)
                {
                    oLockedBatches.Add(row[DataManager.c_strBATCH_COL_PATH].ToString(), row[DataManager.c_strBATCH_COL_JOB].ToString());
                }
            }
            finally { this.m_BatchesTableLock.ReleaseReaderLock(); }

            return oLockedBatches;
        }

        /// <summary>
        /// The handlers run on whatever thread raises the job's event and take the table's writer
        /// lock; a path with no row is ignored. Locking also records the owner, which the OWNER
        /// clause of later searches filters on.
        /// </summary>
        void job_BatchLocked(object sender, BatchLockedChangedEventArgs e)
        {
            this.m_BatchesTableLock.AcquireWriterLock();
            try
            {
                DataRow oRow = this.m_tblAllBatches.Rows.Find(e.BatchPath);
                if (oRow != null)
                {
                    oRow[DataManager.c_strBATCH_COL_LOCKED] = e.Batch.Locked;
                    oRow[DataManager.c_strBATCH_COL_LOCKED_BY_CONN] = e.ConnectionID;
                    oRow[DataManager.c_strBATCH_COL_OWNER] = e.Batch.Owner;
                }
            }
            finally { this.m_BatchesTableLock.ReleaseWriterLock(); }
        }

        /// <summary>
        /// Clears the connection ID but leaves OWNER as it was set when the batch was locked.
        /// </summary>
        void job_BatchUnlocked(object sender, BatchLockedChangedEventArgs e)
        {
            this.m_BatchesTableLock.AcquireWriterLock();
            try
            {
                DataRow oRow = this.m_tblAllBatches.Rows.Find(e.BatchPath);
                if (oRow != null)
                {
                    oRow[DataManager.c_strBATCH_COL_LOCKED] = e.Batch.Locked;
                    oRow[DataManager.c_strBATCH_COL_LOCKED_BY_CONN] = string.Empty;
                }
            }
            finally { this.m_BatchesTableLock.ReleaseWriterLock(); }
        }

        /// <summary>
        /// The row is found by the old path and rewritten whole, so a renamed batch gets its new
        /// PATH key. Only LOCKED_BY_CONN is carried over from the old row.
        /// </summary>
        void job_BatchUpdated(object sender, BatchUpdatedEventArgs e)
        {
            this.m_BatchesTableLock.AcquireWriterLock();
            try
            {
                DataRow oRow = this.m_tblAllBatches.Rows.Find(e.OldBatchPath);
                if (oRow != null)
                {
                    oRow.ItemArray = new object[] { e.Batch.CreationDateTime, e.Batch.JobName, e.Batch.State, 
                                                    e.Batch.Owner, e.Batch.Opened, e.Batch.Locked, 
                                                    oRow[DataManager.c_strBATCH_COL_LOCKED_BY_CONN], e.BatchPath};
                }
            }
            finally { this.m_BatchesTableLock.ReleaseWriterLock(); }
        }

        /// <summary>
        /// Unlike RemoveBatchLookupEntries, Rows.Remove takes the row out of the table at once.
        /// </summary>
        void job_BatchDeleted(object sender, BatchEventArgs e)
        {
            this.m_BatchesTableLock.AcquireWriterLock();
            try
            {
                DataRow oRow = this.m_tblAllBatches.Rows.Find(e.BatchPath);
                if (oRow != null)
                {
                    this.m_tblAllBatches.Rows.Remove(oRow);
                }
            }
            finally { this.m_BatchesTableLock.ReleaseWriterLock(); }
        }

        /// <summary>
        /// Each new row starts with an empty LOCKED_BY_CONN, whatever the batch's Locked value. A
        /// path already in the table makes Rows.Add throw ConstraintException back to the event
        /// raiser.
        /// </summary>
        void job_BatchAdded(object sender, BatchEventArgs e)
        {
            this.m_BatchesTableLock.AcquireWriterLock();
            try
            {
                this.m_tblAllBatches.Rows.Add(new object[] { e.Batch.CreationDateTime, e.Batch.JobName, e.Batch.State, 
                                                e.Batch.Owner, e.Batch.Opened, e.Batch.Locked, string.Empty, e.BatchPath});
            }
            finally { this.m_BatchesTableLock.ReleaseWriterLock(); }
        }
        #endregion Private Methods
    }
}
