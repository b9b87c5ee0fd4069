using System;
using System.IO;
using System.Collections.Generic;

using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseStorage.Transaction;

using Utilities = Galtarix.VRS.UI.Common.Tools.Utilities;
using EclipseUtilities = Galtarix.Eclipse.Tools.EclipseUtilities;
using Galtarix.VRS.UI.Common.Tools;
using System.Linq;

namespace Galtarix.Eclipse.EclipseStorage.Local
{
    /// <summary>
    /// Job access.
    /// </summary>
    class JobStorage : IJobStorage
    {
        private BatchStorage _batchStorage;
        private StorageInfo _info;
        #region IJobStorage public methods
        
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="inf"></param>
        public JobStorage(BatchStorage batchStorage, StorageInfo inf)
        {
            _batchStorage = batchStorage;
            _info = inf;
        }

        /// <summary>
        /// Open a job - do nothing for offline
        /// </summary>
        /// <param name="jobName"></param>
        public void OpenJob(string jobName)
        {
        }
        
        /// <summary>
        /// Close job - do nothing for offline 
        /// </summary>
        /// <param name="jobName"></param>
        public void CloseJob(string jobName)
        {
        }

        /// <summary>
        /// Get jobs-batches local root path name
        /// </summary>
        /// <returns></returns>
        public string GetJobsBatchesRootPath()
        {
            return (this._info.JobsBatchesRootPath);
        }

        /// <summary>
        /// Get a unique possible new job name
        /// </summary>
        /// <returns></returns>
        public string GetPossibleNewJobName()
        {
            // First try default name
            String result = JobHeader.DefaultJobName;
            // Numbering starts at 2, so the default name is tried first, then "<default> (2)",
            // "<default> (3)" and so on until no job profile exists under that name. Only regular
            // jobs are checked, not templates.
            for (int i = 2; JobExists(result, false); i++)
            {
                result = String.Format("{0} ({1})", JobHeader.DefaultJobName, i);
            }
            return result;
        }
        /// <summary>
        /// Get a unique possible new batch name
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="batchName"></param>
        /// <returns></returns>
        public string GetPossibleNewBatchName(string jobName, string batchName)
        {
            // The name is returned as given; no check against existing batches is made here.
            return batchName;
        }

        /// <summary>
        /// Remove job batches path
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="jobBatchesPath"></param>
        public void RemoveJobBatchesPath(string jobName, string jobBatchesPath)
        {
            // Both the emptiness check and the path below call Paths.JobBatchesPath; an empty
            // result means there is nothing to remove, so the method returns without touching the
            // disk.
            if (string.Empty != Paths.JobBatchesPath(jobBatchesPath, jobName))
            {
                string fullPath = Paths.JobBatchesPath(jobBatchesPath, jobName); // Full path
                // A full path of three characters or fewer is a drive root such as "C:\", so
                // deletion is refused with an error.
                if (3 >= fullPath.Length)
                {
                    // We are about to delete a critical directory
                    throw ExceptionFactory.CreateException(GeneralExceptionEnum.GENERAL_ERROR_DELETING_DIR, new Dictionary<GeneralExceptionParamEnum, object>() {
                        { GeneralExceptionParamEnum.TARGET, fullPath }});
                }

                // The folder is removed only when it has no files and no subfolders; a folder that
                // still holds batches or any other content is left in place.
                if (Directory.Exists(fullPath) && ((0 == Directory.GetFiles(fullPath, "*.*").GetLength(0)) &&
                     (0 == Directory.GetDirectories(fullPath, "*.*").GetLength(0))))
                {
                    // Remove empty directories
                    Utilities.DeleteDirectory(fullPath);
                }
            }
        }

        /// <summary>
        /// Get all jobs names
        /// </summary>
        /// <returns></returns>
        public List<string> GetJobNames(bool isTemplate)
        {
            string jobsPath = this.GetJobsPath(isTemplate);
            // Create first defaults on client workstation
            Directory.CreateDirectory(jobsPath);

            // Pending rollbacks are handled for every folder before any folder is checked for
            // validity, because a rollback can restore or remove the metadata that the second pass
            // tests.
            foreach (string dir in Directory.GetDirectories(jobsPath))
            {
                //Handle if there are any rollback pending
                HandleUncomittedTransactions(dir);
            }

            List<string> jobNames = new List<string>();
            // Only folders holding all three metadata files (header, profile and scan settings)
            // are counted as jobs; partial folders are skipped silently.
            foreach(string dir in Directory.GetDirectories(jobsPath))
            {
                if(this.IsJobMetaDataValid(dir))
                { jobNames.Add(Path.GetFileName(dir)); }
            }

            return jobNames;
        }

        /// <summary>
        /// Check if a job exists
        /// </summary>
        /// <param name="jobName"></param>
        /// <returns></returns>
        public bool JobExists(string jobName, bool isTemplate)
        {
            // A job exists when its profile file is present; a folder without a profile does not
            // count as a job.
            return File.Exists(Paths.JobProfileFullName(GetJobsPath(isTemplate), jobName));
        }

        /// <summary>
        /// Create a job from the job template
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="templateName">Template name</param>
        public void NewJobFromTemplate(string jobName, string templateName)
        {
            // Only regular jobs are checked for a name clash, because the copy below always
            // targets the jobs folder.
            if (JobExists(jobName, false))
            {
                throw ExceptionFactory.CreateException(JobExceptionEnum.JOB_EXISTS, new Dictionary<JobExceptionParamEnum, object>() {
                        { JobExceptionParamEnum.JOB_NAME, jobName } });

            }
            // The folders must exist before the transaction begins, since the transaction is
            // rooted at this job path.
            string jobLocalPath = Paths.JobPath(this._info.JobsPath, jobName);

            // Create all the required directories
            InitJobPaths(jobLocalPath);

            JobUpdateTransaction transaction = new JobUpdateTransaction(jobLocalPath);
            transaction.Begin();

            try
            {
                // Header, profile and scan settings are copied in this order. If any copy fails,
                // including when a target file already exists, the rollback undoes the copies
                // already made.
                File.Copy(Paths.JobHeaderFullName(this._info.JobTemplatesPath, templateName), Paths.JobHeaderFullName(this._info.JobsPath, jobName));
                File.Copy(Paths.JobProfileFullName(this._info.JobTemplatesPath, templateName), Paths.JobProfileFullName(this._info.JobsPath, jobName));
                File.Copy(Paths.JobScanSettingsFullName(this._info.JobTemplatesPath, templateName), Paths.JobScanSettingsFullName(this._info.JobsPath, jobName));
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                // Writing "throw e" resets the stack trace to this line.
                throw e;
            }
        }

        /// <summary>
        /// Get job meta data stream.
        /// </summary>
        /// <param name="args">Arguments</param>
        /// <returns>Stream cointeining meta data (profile, header, or scan settings)</returns>
        public Stream GetJobMetaData(JobMetaDataArgs args)
        {
            // Live job data is read, not a snapshot, so an unfinished update transaction is rolled
            // back first; otherwise a half-written file could be returned.
            if (string.IsNullOrEmpty(args.SnapShot))
            {
                // Cleanup job
                string jobPath = GetJobPath(args.JobName, args.IsTemplate);
                JobUpdateTransaction transaction = new JobUpdateTransaction(jobPath);
                if (transaction.CanRollback)
                {
                    transaction.Rollback();
                }
            }

            // Get the full file name
            string jobDataPath = GetJobDataPath(args.JobName, args.IsTemplate, args.SnapShot);
            string fileName = JobMetaDataFile(jobDataPath, args.ScriptID, args.WorkStation, args.Type);

            // A missing session file means the workstation has no session yet, so an empty stream
            // is returned instead of an error. The same happens when no workstation is given,
            // because the file name is then empty.
            if (args.Type == JobMetaData.JobSession && !File.Exists(fileName))
            {
                return Stream.Null;
            }
            // Open the file and create the return stream
            using (Stream inputStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // The file is copied into memory so the file handle is released before returning;
                // the caller owns the returned stream and it starts at position 0.
                MemoryStream outputStream = new MemoryStream();
                inputStream.CopyTo(outputStream);
                outputStream.Seek(0, SeekOrigin.Begin);

                return outputStream;
            }
        }

        /// <summary>
        /// Save job meta data stream. If job does not exist create it.
        /// </summary>
        /// <param name="args">Arguments</param>
        /// <param name="jobData">Stream data to save</param>
        public void SaveJobMetaData(JobMetaDataArgs args, Stream jobData)
        {
           
            string jobsPath = JobsPath(args.IsTemplate);
            string jobPath = GetJobPath(args.JobName, args.IsTemplate);

            InitJobPaths(jobPath);
            
            // One incoming stream is split into several items, one per metadata type, and each
            // item is written to its own file.
            var streams = jobData.SplitStreams();
            var jobTransaction = new JobUpdateTransaction(jobPath);
            
            try
            {
                // Any transaction left over from an earlier failed save is resolved before a new
                // backup is taken.
                HandleUncomittedTransactions(jobPath);
                jobTransaction.Begin();

                string jobDataPath = GetJobDataPath(args.JobName, args.IsTemplate, args.SnapShot);
                bool fDiskIsFull = false;
                foreach (var item in streams.Values)
                {
                    // A validation script item is written only when a script ID is given; without
                    // one it is skipped. Items of every other type are always written.
                    if ( ((JobMetaData)item.Type != JobMetaData.ValidationScript) ||
                        ( ((JobMetaData)item.Type == JobMetaData.ValidationScript) && (!string.IsNullOrEmpty(args.ScriptID)) ) )
                    {
                        string fileName = JobMetaDataFile(jobDataPath, args.ScriptID, args.WorkStation, (JobMetaData)item.Type);
                        try
                        {
                            // Items with zero length are skipped, so the file on disk keeps its
                            // previous content.
                            if (item.StreamData.Length > 0)
                            {
                                item.StreamData.SaveStreamToFile(fileName, true);
                                FileInfo info = new FileInfo(fileName);
                                // When the written file is shorter than the source, the write is
                                // treated as disk full; the security update is skipped and the
                                // whole save is rolled back below.
                                if (info.Length != item.StreamData.Length)
                                {
                                    fDiskIsFull = true;
                                }
                                else
                                {
                                    Utilities.UpdateSecurityFile(fileName);
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure while writing a validation script is reported as a script
                            // save error carrying the original message; any other failure is
                            // rethrown unchanged.
                            if ((JobMetaData)item.Type == JobMetaData.ValidationScript)
                            {
                                throw ExceptionFactory.CreateException(ValidationScriptExceptionEnum.VALIDATION_SCRIPT_FILE_SAVE_ERROR, new Dictionary<ValidationScriptExceptionParamEnum, object>() {
                                    { ValidationScriptExceptionParamEnum.EXTENDED_INFO, e.Message } });
                            }
                            throw;
                        }
                    }
                }
                if (fDiskIsFull)
                {
                    // When the disk is full, the rollback restores the previous files and the
                    // method returns without an exception.
                    jobTransaction.Rollback();
                }
                else
                {
                    jobTransaction.Commit();
                }
            }
            catch (Exception)
            {
                jobTransaction.Rollback();
                throw;
            }
            finally
            {
                // Release resources
                foreach (StreamItem item in streams.Values)
                {
                    // The split streams are always closed, whether the save succeeded or failed.
                    item.StreamData.Close();
                }
            }
        }

        /// <summary>
        /// Get job validation script stream
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="scriptID"></param>
        /// <returns></returns>
        public Stream GetValidationScript(string jobName, bool isTemplate, string scriptID)
        {
            // The script ID does not affect the folder; scripts sit in the job data folder, named
            // by their ID.
            string scriptPath = GetScriptPath(jobName, isTemplate, scriptID);

            string scriptFileName = Paths.ScriptCABFullName(scriptPath, scriptID);

            // Open the file and create the return stream
            using (Stream inputStream = new FileStream(scriptFileName, FileMode.Open, FileAccess.Read))
            {
                MemoryStream outputStream = new MemoryStream();
                inputStream.CopyTo(outputStream);
                outputStream.Seek(0, SeekOrigin.Begin);

                return outputStream;
            }
        }

        /// <summary>
        /// Save job validation script
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="isTemplate"></param>
        /// <param name="scriptID"></param>
        /// <param name="scriptData"></param>
        public void SaveValidationScript(string jobName, bool isTemplate, string scriptID, Stream scriptData)
        {
            string scriptPath = GetScriptPath(jobName, isTemplate, scriptID);
            try
            {
                if (!Directory.Exists(scriptPath))
                {
                    Directory.CreateDirectory(scriptPath);
                }

                string scriptFileName = Paths.ScriptCABFullName(scriptPath, scriptID);

                // The file is saved without comparing its size afterwards, unlike SaveJobMetaData.
                scriptData.SaveStreamToFile(scriptFileName, false); // No compare

                Utilities.UpdateSecurityFile(scriptFileName);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {  // Release resources
                // The caller's stream is closed here whether or not the save succeeded.
                scriptData.Close();
            }
        }
        
        /// <summary>
        /// Delete script
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="isTemplate"></param>
        /// <param name="scriptID"></param>
        public void DeleteValidationScript(string jobName, bool isTemplate, string scriptID)
        {
            try
            {
                string scriptPath = GetScriptPath(jobName, isTemplate, scriptID);
                File.Delete(Paths.ScriptCABFullName(scriptPath, scriptID));
            }
            catch (Exception e)
            {
                // Delete failures are only logged at debug level, so deleting a missing script
                // does not throw.
                LogManager.GetInstance().Log(this, e, LogLevel2.DEBUG);
            }
        }

        /// <summary>
        /// Check if script exists
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="isTemplate"></param>
        /// <param name="scriptID"></param>
        /// <returns></returns>
        public bool ValidationScriptExists(string jobName, bool isTemplate, string scriptID)
        {
            try
            {
                string scriptPath = GetScriptPath(jobName, isTemplate, scriptID);

                if (File.Exists(Paths.ScriptCABFullName(scriptPath, scriptID)))
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any error, such as an invalid path, makes this report false instead of throwing.
                LogManager.GetInstance().Log(this, e, LogLevel2.DEBUG);
            }
            return false;
        }

        /// <summary>
        /// Is job empty in "EclipseStorage_BatchesPath" path
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <returns>true - no batches in job, false - there is at least one batch in job</returns>
        public bool IsJobEmpty(string jobBatchesPath)
        {
            // Check if we job exists first
            if (!Directory.Exists(jobBatchesPath)) // Jobs does not exist yet -> no batches
                return (true);

            // A subfolder counts as a batch only when it has a batch profile; empty or stray
            // folders do not make the job non-empty.
            string[] subDirs = Directory.GetDirectories(jobBatchesPath);
            foreach (string batchName in subDirs)
            {
                // Check for existence of a batch profile in the batch path
                if (this._batchStorage.BatchMetaDataExists(batchName, BatchMetaData.BatchProfile))
                {
                    return (false);
                }
            }

            return (true);
        }

        /// <summary>
        /// Validates job name.
        /// Throws appropriate exception otherwise
        /// </summary>
        /// <param name="jobsBatchesPath">Name of jobs batches path</param>
        /// <param name="jobName">Name of job to validate</param>
        /// <param name="isTemplate">Is validating a job template or a regular job</param>
        public void ValidateJobName(string jobsBatchesPath, string jobName, bool isTemplate)
        {
            #region Check job name
            if (null == jobName)
            {
                throw ExceptionFactory.CreateException(JobExceptionEnum.JOB_NAME_INCORRECT);
            }
            if (string.Empty == jobName)
            {
                throw ExceptionFactory.CreateException(JobExceptionEnum.JOB_EMPTY_NAME);
            }
            // Characters not allowed in file names are rejected first, and the offending character
            // is reported in the exception.
            int index = jobName.IndexOfAny(Path.GetInvalidFileNameChars());
            if (-1 != index)  // Found restricted file name character
            {
                throw ExceptionFactory.CreateException(JobExceptionEnum.JOB_CONTAINS_NOT_FILE_NAME_CHAR
                    , new Dictionary<JobExceptionParamEnum, object>() {
                    { JobExceptionParamEnum.JOB_NAME, jobName }
                    , { JobExceptionParamEnum.CHARACTER, jobName[index] } } );
            }
            #endregion

            EclipseUtilities.ValidateFileName(jobName);

            string path = GetJobsPath(isTemplate);
            
            string jobFullPath = Paths.JobPath(path, jobName);
            
            //Compute folder name lengths
            string jobDataFolder = Paths.JobDataPath(jobFullPath);
            
            // This builds a session name zero-padded to the longest station name, for example
            // "0000" if the maximum is 4, so the length check below covers the worst case.
            string sessionName = String.Format(
                                String.Format("{{0:D{0}}}", Paths.MaximumStationName)
                                , 0);

            if(!string.IsNullOrEmpty(path))
            {
                // The longest session file path and the longest path each kind of transaction may
                // create must all stay under MaxPath, so later writes cannot fail part way
                // through.
                if (Utilities.MaxPath <= Paths.JobSessionFullName(jobDataFolder, sessionName).Length
                    || Utilities.MaxPath <= JobUpdateTransaction.GetTransactionMaxPath(jobFullPath)
                    || Utilities.MaxPath <= JobRenameTransaction.GetTransactionMaxPath(jobFullPath)
                    || Utilities.MaxPath <= JobDeleteTransaction.GetTransactionMaxPath(jobFullPath))
                {
                    throw ExceptionFactory.CreateException(JobExceptionEnum.JOB_MAX_PATH);
                }
            }
            
            if (!string.IsNullOrEmpty(jobsBatchesPath))
            {
                // The batches folder for this job is checked with the default batch name as the
                // probe name.
                string jobBatchesFullPath = Paths.JobBatchesPath(Paths.JobsBatchesPath(jobsBatchesPath), jobName);
                
                //Pass jobBatchesFullPath as batchesPath because there maybe more than one batch inside the
                //jobBatchesFullPath folder
                this._batchStorage.ValidateBatchesPath(
                    jobName,
                    jobBatchesFullPath,
                    BatchHeader.DefaultBatchName);
            }
        }

        /// <summary>
        /// Create job snapshot
        /// </summary>
        /// <param name="args">Arguments</param>
        /// <param name="jobData">Stream data to snapshot</param>
        public void CreateJobSnapshot(JobMetaDataArgs args, Stream jobData)
        {
            // The snapshot path depends only on the snapshot name; the job name is not part of it.
            string path = Paths.JobSnapshotsPath(args.SnapShot);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                // Security settings are applied to the folder only when this call creates it.
                Utilities.UpdateSecurityFile(path);
            }

            var streams = jobData.SplitStreams();
            try
            {
                foreach (StreamItem item in streams.Values)
                {
                    var fileName = JobMetaDataFile(path, args.ScriptID, args.WorkStation, (JobMetaData)item.Type);
                    // Snapshot files are written directly, with no transaction and no size check.
                    item.StreamData.SaveStreamToFile(fileName, false);
                    Utilities.UpdateSecurityFile(fileName);
                }
            }
            finally
            {
                // Release resources
                foreach (StreamItem item in streams.Values)
                {
                    item.StreamData.Close();
                }
            }
        }

        /// <summary>
        /// Check if job snapshot exists
        /// </summary>
        /// <param name="jobName">Name of the job</param>
        /// <param name="snapName">Shapshot name</param>
        /// <returns>true - if snapshot exists, false - otherwise</returns>
        public bool JobSnapshotExists(string jobName, string snapName)
        {
            string path = Paths.JobSnapshotsPath(snapName);

            return Directory.Exists(path);
        }

        /// <summary>
        /// Delete job snapshot
        /// </summary>
        /// <param name="jobName">Name of the job</param>
        /// <param name="snapName">Shapshot name</param>
        public void DeleteJobSnapshot(string jobName, string snapName)
        {
            try
            {
                var path = Paths.JobSnapshotsPath(snapName);
                Utilities.DeleteDirectory(path);
            }
            catch (Exception e)
            {
                LogManager.GetInstance().Log(this, e, LogLevel2.DEBUG);
            }
        }

        /// <summary>
        /// Verify is job can be renamed. 
        /// Should be executed prior for BatchRename operation 
        /// (if we do offline transactions it will be executed within transaction)
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="jobBatchesPath">Job batches path</param>
        /// <param name="newName">New job name</param>
        public void VerifyRenameJob(string newName, string jobsBatchesPath)
        {
            string newJobPath = Paths.JobPath(this._info.JobsPath, newName); //<JobsPath>\<Job Name>
            string newJobBatchesPath = Paths.JobBatchesPath(jobsBatchesPath, newName); //<JobsBatchesPath>\<Job Name>
            
            this._batchStorage.ValidateBatchesPath(
                newName,
                newJobBatchesPath,
                BatchHeader.DefaultBatchName);

            // The rename is refused if either the job folder or the batches folder for the new
            // name already exists.
            if (true == Directory.Exists(newJobPath) || true == Directory.Exists(newJobBatchesPath))
            {
                throw ExceptionFactory.CreateException(JobExceptionEnum.JOB_EXISTS, new Dictionary<JobExceptionParamEnum, object>() {
                        { JobExceptionParamEnum.JOB_NAME, newName } });
            }
        }

        /// <summary>
        /// Rename a job.
        /// For offline - rename inside a transaction.
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="newName">New job name</param>
        public void RenameJob(string jobName, string jobBatchesPath, string newJobName)
        {
            // Validation runs before the transaction, so a bad name throws before anything is
            // moved.
            VerifyRenameJob(newJobName, jobBatchesPath);

            //and start transaction
            JobRenameTransaction renameTransaction = new JobRenameTransaction(jobName, jobBatchesPath, newJobName);
            
            try
            {
                renameTransaction.Begin();
                // The rename work is done between Begin and Commit; any failure in either step
                // rolls the rename back.
                renameTransaction.Commit();
            }
            catch (Exception e)
            {
                renameTransaction.Rollback();
                throw e;
            }
        }

        public void DeleteJobProfile(string jobName, bool isTemplate)
        {
            string path = JobsPath(isTemplate);
            string jobPath = Path.Combine(path, jobName);

            // The folder is deleted directly with no transaction and no root-path guard, unlike
            // DeleteJob.
            Utilities.DeleteDirectory(jobPath);
        }
        /// <summary>
        /// Delete job and all batches
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="jobBatchesPath"></param>
        public void DeleteJob(string jobName, string jobBatchesPath, bool template)
        {
            string path = JobsPath(template);
            // Three characters or fewer is a drive root, so deletion is refused.
            if (3 >= path.Length)
            {
                // We are about to delete critical directory
                throw ExceptionFactory.CreateException(GeneralExceptionEnum.GENERAL_ERROR_DELETING_DIR
                    , new Dictionary<GeneralExceptionParamEnum, object>() {
                        { GeneralExceptionParamEnum.TARGET, path }});
            }

            if (!template)
            {
                // Templates have no batches, so only regular jobs have their batches path checked.
                if (3 >= jobBatchesPath.Length)
                {
                    // We are about to delete critical directory
                    throw ExceptionFactory.CreateException(GeneralExceptionEnum.GENERAL_ERROR_DELETING_DIR
                        , new Dictionary<GeneralExceptionParamEnum, object>() {{ GeneralExceptionParamEnum.TARGET, jobBatchesPath }});
                }
            }

            JobDeleteTransaction jobDeleteTransaction = new JobDeleteTransaction(jobName, jobBatchesPath, template);

            try
            {
                jobDeleteTransaction.Begin();
                jobDeleteTransaction.Commit();
            }
            catch (Exception e)
            {
                jobDeleteTransaction.Rollback();
                throw e;
            }
        }

        public string GetJobPath(string jobName, bool isTemplate)
        {
            // This formats the path with a backslash, while GetScriptPath and GetJobDataPath use
            // Paths.JobPath; changing the job folder layout means updating both.
            return string.Format(@"{0}\{1}", JobsPath(isTemplate), jobName);
        }

        /// <summary>
        /// Get Script path
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="scriptID"></param>
        /// <returns></returns>
        public string GetScriptPath(string jobName, bool isTemplate, string scriptID)
        {
            string jobPath = JobsPath(isTemplate);
            return Paths.JobDataPath(Paths.JobPath(jobPath, jobName));
        }

        /// <summary>
        /// Restore predefined jobs and templates.
        /// Do nothing in Standalone mode
        /// </summary>
        public void RestorePredefinedJobs()
        {
        }

        /// <summary>
        /// Restore predefined jobs templates.
        /// </summary>
        public void RestorePredefinedJobTemplates()
        {
        }
        #endregion

        #region Private methods 
        private string JobsPath(bool isTemplates)
        {
            if (!isTemplates)
            {
                return this._info.JobsPath;
            }
            return this._info.JobTemplatesPath;
        }
        private string GetJobsPath(bool isTemplate)
        {
            if (!isTemplate)
            {
                return this._info.JobsPath;
            }
            else
            {
                return this._info.JobTemplatesPath;
            }
        }

        /// <summary>
        /// Get full name for job meta data from path, script id.
        /// </summary>
        /// <param name="jobDataPath"></param>
        /// <param name="scriptID"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        private string JobMetaDataFile(string jobDataPath, string scriptID, string workstation, JobMetaData type)
        {
            string fileName;

            switch (type)
            {
                case JobMetaData.JobHeader: // Get job header
                    fileName = Paths.JobHeaderFullName(jobDataPath);
                    break;

                case JobMetaData.JobProfile: // Get job profile
                    fileName = Paths.JobProfileFullName(jobDataPath);
                    break;

                case JobMetaData.ScanSettings: // Get job scan settings
                    fileName = Paths.JobScanSettingsFullName(jobDataPath);
                    break;

                case JobMetaData.JobSession: // Get job session
                    // A session file needs a workstation; without one the name is empty.
                    fileName = !string.IsNullOrEmpty(workstation) 
                        ? Paths.JobSessionFullName(jobDataPath, workstation) 
                        : string.Empty;
                    break;

                case JobMetaData.ValidationScript: // Get validation script
                    fileName = Paths.ScriptCABFullName(jobDataPath, scriptID);
                    break;

                // Unknown types give an empty name; callers that open this name will then fail.
                default: 
                    fileName = string.Empty;
                    break;
            }
            return fileName;
        }

        /// <summary>
        /// Create job paths.
        /// </summary>
        /// <param name="jobPath"></param>
        private void InitJobPaths(string jobPath)
        {
            try
            {
                Directory.CreateDirectory(Paths.JobDataPath(jobPath));
            }
            catch (Exception e)
            {
                // File system errors are wrapped in an EclipseExceptionEx carrying the message and
                // the inner exception; other exceptions are rethrown unchanged.
                if (e is UnauthorizedAccessException || e is DirectoryNotFoundException || e is IOException)
                {
                    throw new EclipseExceptionEx(e.Message, e.InnerException);
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// IsJobMetaDataValid
        /// </summary>
        /// <param name="jobPath"></param>
        /// <returns></returns>
        private bool IsJobMetaDataValid(string jobPath)
        {
            return
                File.Exists(JobMetaDataFile(Paths.JobDataPath(jobPath), string.Empty, string.Empty, JobMetaData.JobHeader)) &&
                File.Exists(JobMetaDataFile(Paths.JobDataPath(jobPath), string.Empty, string.Empty, JobMetaData.JobProfile)) &&
                File.Exists(JobMetaDataFile(Paths.JobDataPath(jobPath), string.Empty, string.Empty, JobMetaData.ScanSettings));
        }

        /// <summary>
        /// Get job data path.
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="snapShot"></param>
        /// <returns></returns>
        private string GetJobDataPath(string jobName, bool isTemplate, string snapShot)
        {
            // A snapshot name takes priority, and the job name and template flag are then ignored.
            if (!string.IsNullOrEmpty(snapShot))
            {
                return Paths.JobSnapshotsPath(snapShot);
            }
            else
            {
                string jobsPath = JobsPath(isTemplate);
                return Paths.JobDataPath(Paths.JobPath(jobsPath, jobName));
            }
        }

        /// <summary>
        /// Get job zonal samples path
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="isTemplate"></param>
        /// <returns></returns>
        private string GetJobZonalSamplesPath(string jobName, bool isTemplate)
        {
            string jobsPath = JobsPath(isTemplate);
            return Paths.JobZonalSamplesPath(Paths.JobPath(jobsPath, jobName));
        }

        /// <summary>
        /// Handle jobs uncommited transactions.
        /// </summary>
        /// <param name="jobPath"></param>
        private void HandleUncomittedTransactions(string jobPath)
        {
            JobUpdateTransaction transaction = new JobUpdateTransaction(jobPath);
            //0.Is there any transaction to handle
            if (transaction.BackupExists) //we have non-commited transaction
            {
                if (transaction.IsBackupValid)
                    transaction.Rollback();
                else
                    transaction.Cleanup();
            }

            //1.Handle Job Rename transactions, if any
            JobRenameTransaction renameTransaction = JobRenameTransaction.Load(Path.GetFileName(jobPath));
            if (null != renameTransaction)
            {
                renameTransaction.Rollback();
            }

            //2.Handle Job Delete transactions, if any
            JobDeleteTransaction deleteTransaction = JobDeleteTransaction.Load(Path.GetFileName(jobPath));
            if (null != deleteTransaction)
            {
                deleteTransaction.Rollback();
            }
        }
        /// <summary>
        /// Get Job sample zone definition stream
        /// </summary>
        /// <param name="jobName">Name of job</param>
        /// <param name="isTemplate">Is template or job</param>
        /// <param name="jobZonalSampleName">Name of jzs file</param>
        /// <returns>Document Sample stream</returns>
        public Stream GetJobZonalSample(string jobName, bool isTemplate, string jobZonalSampleName)
        {
            try
            {
                string jobZonalSamplesPath = GetJobZonalSamplesPath(jobName, isTemplate);
                // A missing folder or file, or any read error, gives an empty stream.
                if (System.IO.Directory.Exists(jobZonalSamplesPath))
                {
                    string zonalSampleFile = System.IO.Path.Combine(jobZonalSamplesPath, jobZonalSampleName);
                    if (System.IO.File.Exists(zonalSampleFile))
                    {
                        // Open the file and create the return stream
                        using (Stream inputStream = new FileStream(zonalSampleFile, FileMode.Open, FileAccess.Read))
                        {
                            MemoryStream outputStream = new MemoryStream();
                            inputStream.CopyTo(outputStream);
                            outputStream.Seek(0, SeekOrigin.Begin);

                            return outputStream;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.GetInstance().Log(this, e, LogLevel2.INFO);
            }
            return Stream.Null;
        }

        /// <summary>
        /// Save Job zonal sample
        /// </summary>
        /// <param name="jobName">Name of job</param>
        /// <param name="isTemplate">Is template or job</param>
        /// <param name="docSampleName">Name of jzs file</param>
        /// <param name="jobZonalSampleStream">jzs stream</param>
        public void SaveJobZonalSample(string jobName, bool isTemplate, string jobZonalSampleName,
            Stream jobZonalSampleStream)
        {
            string jobZonalSamplesPath = GetJobZonalSamplesPath(jobName, isTemplate);
            if (!System.IO.Directory.Exists(jobZonalSamplesPath))
            {
                System.IO.Directory.CreateDirectory(jobZonalSamplesPath);
            }

            string zonalSampleFile = System.IO.Path.Combine(jobZonalSamplesPath, jobZonalSampleName);

            try
            {
                jobZonalSampleStream.SaveStreamToFile(zonalSampleFile, false);
                Utilities.UpdateSecurityFile(zonalSampleFile);
            }
            catch (Exception e)
            {
                // Save errors are only logged, so the caller is not told when a save fails.
                LogManager.GetInstance().Log(this, e, LogLevel2.INFO);
            }
            finally
            {
                jobZonalSampleStream.Close();
            }
        }

        /// <summary>
        /// Delete Job zonal Sample
        /// </summary>
        /// <param name="jobName">Name of job</param>
        /// <param name="isTemplate">Is template or job</param>
        /// <param name="jobZonalSampleName">Name of jzs file</param>
        public void DeleteJobZonalSample(string jobName, bool isTemplate, string jobZonalSampleName)
        {
            try
            {
                string jobZonalSamplesPath = GetJobZonalSamplesPath(jobName, isTemplate);
                string zonalSampleFile = System.IO.Path.Combine(jobZonalSamplesPath, jobZonalSampleName);
                if (System.IO.File.Exists(zonalSampleFile))
                {
                    System.IO.File.Delete(zonalSampleFile);
                }
            }
            catch (Exception e)
            {
                LogManager.GetInstance().Log(this, e, LogLevel2.INFO);
            }
        }

        /// <summary>
        /// Delete all Job zonal Samples of a job
        /// </summary>
        /// <param name="jobName">Name of job</param>
        /// <param name="isTemplate">Is template or job</param>
        public void DeleteJobZonalSamples(string jobName, bool isTemplate)
        {
            try
            {
                string jobZonalSamplesPath = GetJobZonalSamplesPath(jobName, isTemplate);
                if (System.IO.Directory.Exists(jobZonalSamplesPath))
                {
                    string[] zonalSampleFiles = System.IO.Directory.GetFiles(jobZonalSamplesPath);
                    foreach (var zonalSampleFile in zonalSampleFiles)
                    {
                        try
                        {
                            // Each file is deleted on its own, so one locked file does not stop
                            // the rest.
                            System.IO.File.Delete(zonalSampleFile);
                        }
                        catch
                        {
                            // ignore
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogManager.GetInstance().Log(this, e, LogLevel2.INFO);
            }
        }

        #endregion

    }
}
