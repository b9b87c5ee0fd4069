/*
 * Implements the job storage interface mostly by forwarding each call to the remote job service
 * reached through a connection. Each remote call is wrapped in an ActionContext delegate and run
 * by ActionExecutor.Execute. Return values are captured by the closure: the delegate assigns a
 * local variable, and the method returns that variable once Execute comes back. Snapshot
 * operations, and reading a job profile snapshot, go to a local job storage instead of the
 * service. Upload methods set a PreRetryAction that rewinds the stream, so a repeated attempt
 * sends the data from the start.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Galtarix.Eclipse.EclipseStorage.Remote.Action;

namespace Galtarix.Eclipse.EclipseStorage.Remote
{
    /// <summary>
    /// Holds no state of its own beyond the connection and the local storage given to the
    /// constructor, so every call goes to one of those two.
    /// </summary>
    class JobStorageProxy : IJobStorage
    {
        /// <summary>
        /// Supplies both the service proxy and the identifier sent with every remote call; it is
        /// not checked for null here.
        /// </summary>
        private Connection _conn;
        /// <summary>
        /// Reads _conn.ID on every access, so each remote call sends the connection's current ID
        /// rather than one cached at construction.
        /// </summary>
        string ConnectionID { get { return _conn.ID; } }
        
        /// <summary>
        /// Used only for the snapshot methods and for GetJobMetaData when a profile snapshot is
        /// requested.
        /// </summary>
        Local.JobStorage _localJobStorage;

        public JobStorageProxy(Connection conn, Local.JobStorage localStorage)
        {
            _conn = conn;
            _localJobStorage = localStorage;
        }

        #region IJobStorage Members

        public void OpenJob(string jobName)
        {
            // The delegate is only built here; the service call happens when
            // ActionExecutor.Execute invokes it.
            ActionContext actionContext = new ActionContext(delegate { _conn.JobService.OpenJob(ConnectionID, jobName); });
            // The job name is put on the context's Target when the call concerns one job;
            // connection-wide calls such as GetJobsBatchesRootPath leave Target unset.
            actionContext.Target = new ActionTarget(jobName);
            ActionExecutor.Execute(actionContext);
        }
        public void CloseJob(string jobName)
        {
            ActionContext actionContext = new ActionContext(delegate { _conn.JobService.CloseJob(ConnectionID, jobName); });
            actionContext.Target = new ActionTarget(jobName);
            ActionExecutor.Execute(actionContext);
        }
        public String GetJobsBatchesRootPath()
        {
            // Default result: if the delegate never assigns ret, for example because the service
            // call threw first, the caller gets an empty string.
            string ret = string.Empty;
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        ret = _conn.JobService.GetJobsBatchesRootPath(ConnectionID);
                    }
                );
            // ret is read as soon as Execute returns, so the value is whatever the delegate last
            // assigned.
            ActionExecutor.Execute(actionContext);
            return ret;
        }
        
        public String GetPossibleNewJobName()
        {
            // Same capture pattern as GetJobsBatchesRootPath: empty string unless the delegate
            // stores the service's answer.
            string ret = string.Empty;
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        ret = _conn.JobService.GetPossibleNewJobName(ConnectionID);
                    }
                );
            ActionExecutor.Execute(actionContext);
            return ret;
        }

        public string GetPossibleNewBatchName(string jobName, string batchName)
        {
            string ret = string.Empty;
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        ret = _conn.JobService.GetPossibleNewBatchName(ConnectionID, jobName, batchName);
                    }
                );
            // Unlike the two methods above, this call names a job, so that job is recorded as the
            // Target.
            actionContext.Target = new ActionTarget(jobName);
            ActionExecutor.Execute(actionContext);
            return ret;
        }

        public void RemoveJobBatchesPath(string jobName, string jobBatchesPath)
        {
            ActionContext actionContext = new ActionContext(delegate { _conn.JobService.RemoveJobBatchesPath(ConnectionID, jobName, jobBatchesPath); });
            actionContext.Target = new ActionTarget(jobName);
            ActionExecutor.Execute(actionContext);
        }
        public List<String> GetJobNames(bool isTemplate)
        {
            // Starts as null so that the check on return can tell whether the delegate produced a
            // list.
            List<string> ret = null;
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        // Copies the service result into a new List; a null result from the
                        // service would make this constructor throw ArgumentNullException inside
                        // the delegate.
                        ret = new List<string>(_conn.JobService.GetJobNames(ConnectionID, isTemplate));
                    }
                );
            ActionExecutor.Execute(actionContext);
            // Callers never receive null: if the delegate did not assign ret, an empty list is
            // returned instead.
            return ret ?? new List<string>();
        }
        public bool JobExists(string jobName, bool isTemplate)
        {
            // Returns false unless the delegate stores the service's answer.
            bool ret = false;
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        ret = _conn.JobService.JobExists(ConnectionID, jobName, isTemplate);
                    }
                );
            actionContext.Target = new ActionTarget(jobName);
            // The template flag is carried on the Target alongside the job name, matching the
            // isTemplate value sent to the service.
            actionContext.Target.IsJobTemplate = isTemplate;
            ActionExecutor.Execute(actionContext);
            return ret;
        }
        public void NewJobFromTemplate(string jobName, string templateName)
        {
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        // No Target is set for this call, although it takes a job name.
                        _conn.JobService.NewJobFromTemplate(ConnectionID, jobName, templateName);
                    }
                );
            ActionExecutor.Execute(actionContext);
        }
        
        public Stream GetJobMetaData(JobMetaDataArgs args)
        {
            // Stream.Null is the default, so a caller gets an empty stream if neither branch
            // assigns a real one.
            Stream retStream = Stream.Null;
            // Reading snapshot at server side is not supported. 
            // Please read snapshot through local job storage.
            if (args.Type == JobMetaData.JobProfile && !string.IsNullOrEmpty(args.SnapShot))
            {
                // Example: Type JobProfile with SnapShot "snap1" is read locally; Type JobProfile
                // with an empty SnapShot, or any other Type, goes to the service.
                retStream = _localJobStorage.GetJobMetaData(args);
            }
            else
            {
                ActionContext actionContext = new ActionContext(
                    delegate
                    {
                        // The out argument writes straight into the captured retStream, which is
                        // then returned; the metadata type is sent as its integer value.
                        _conn.JobService.GetJobMetaData(ConnectionID, args.IsTemplate, args.JobName, (int)args.Type, args.ScriptID, out retStream);
                    });
                actionContext.Target = new ActionTarget(args.JobName);
                actionContext.Target.IsJobTemplate = args.IsTemplate;
                ActionExecutor.Execute(actionContext);
            }

            return retStream;
        }
        public void SaveJobMetaData(JobMetaDataArgs args, Stream jobData)
        {
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        // jobData.Length is sent ahead of the data, which needs a seekable stream.
                        // This method does not close jobData, so the caller keeps ownership of it.
                        _conn.JobService.SaveJobMetaData(ConnectionID, args.IsTemplate, args.JobName, jobData.Length, (int)args.Type, args.ScriptID, jobData);
                    }
                );
            actionContext.Target = new ActionTarget(args.JobName);
            actionContext.Target.IsJobTemplate = args.IsTemplate;
            // Without the rewind, a repeated upload would start where the failed attempt stopped
            // and send only the rest of the stream.
            actionContext.PreRetryAction = delegate
            {
                try
                {
                    if (jobData != null)
                    {
                        jobData.Seek(0, SeekOrigin.Begin);
                    }
                }
                catch { }
            };
            ActionExecutor.Execute(actionContext);
        }
        /// <summary>
        /// Takes a batches path rather than a job name, so no Target is set.
        /// </summary>
        public bool IsJobEmpty(string jobBatchesPath)
        {
            bool ret = false;
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        ret = _conn.JobService.IsJobEmpty(ConnectionID, jobBatchesPath);
                    }
                );
            ActionExecutor.Execute(actionContext);
            return ret;
        }
        public void ValidateJobName(string jobsBatchesPath, string jobName, bool isTemplate)
        {
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        _conn.JobService.ValidateJobName(ConnectionID, jobsBatchesPath, jobName, isTemplate);
                    }
                );
            actionContext.Target = new ActionTarget(jobName);
            actionContext.Target.IsJobTemplate = isTemplate;
            ActionExecutor.Execute(actionContext);
        }
        public void CreateJobSnapshot(JobMetaDataArgs args, Stream jobData)
        {
            // Snapshot creation, lookup and deletion all stay local; none of the three reaches the
            // remote service.
            _localJobStorage.CreateJobSnapshot(args, jobData);
        }
        public bool JobSnapshotExists(string jobName, string snapName)
        {
            return _localJobStorage.JobSnapshotExists(jobName, snapName);
        }
        public void DeleteJobSnapshot(string jobName, string snapName)
        {
            _localJobStorage.DeleteJobSnapshot(jobName, snapName);
        }
        /// <summary>
        /// Validates a proposed new name against the batches path; no Target is set because no
        /// existing job name is passed.
        /// </summary>
        public void VerifyRenameJob(String newName, String jobsBatchesPath)
        {
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        _conn.JobService.VerifyRenameJob(ConnectionID, newName, jobsBatchesPath);
                    }
                );
            ActionExecutor.Execute(actionContext);
        }
        public void RenameJob(string jobName, string jobBatchesPath, string newJobName)
        {
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        _conn.JobService.RenameJob(ConnectionID, jobName, jobBatchesPath, newJobName);
                    }
                );
            // The Target is the current job name, not newJobName.
            actionContext.Target = new ActionTarget(jobName);
            ActionExecutor.Execute(actionContext);
        }
        public void DeleteJobProfile(string jobName, bool isTemplate)
        {
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        _conn.JobService.DeleteJobProfile(ConnectionID, jobName, isTemplate);
                    }
                );
            actionContext.Target = new ActionTarget(jobName);
            // The template flag is recorded on the Target, as in the other methods that take
            // isTemplate.
            actionContext.Target.IsJobTemplate = isTemplate;
            ActionExecutor.Execute(actionContext);
        }
        public void DeleteJob(string jobName, string jobBatchesPath, bool template)
        {
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        _conn.JobService.DeleteJob(ConnectionID, jobName, jobBatchesPath, template);
                    }
                );
            actionContext.Target = new ActionTarget(jobName);
            actionContext.Target.IsJobTemplate = template;
            ActionExecutor.Execute(actionContext);
        }

        public string GetJobPath(string jobName, bool isTemplate)
        {
            // Empty string unless the delegate stores the path the service returns.
            string ret = string.Empty;
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        ret = _conn.JobService.GetJobPath(ConnectionID, jobName, isTemplate);
                    }
                );
            actionContext.Target = new ActionTarget(jobName);
            actionContext.Target.IsJobTemplate = isTemplate;
            ActionExecutor.Execute(actionContext);
            return ret;
        }

        public void RestorePredefinedJobs()
        {
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        // Connection-wide restore with no Target; the template variant below
                        // follows the same pattern.
                        _conn.JobService.RestorePredefinedJobs(ConnectionID);
                    }
                );
            ActionExecutor.Execute(actionContext);
        }
        public void RestorePredefinedJobTemplates()
        {
            ActionContext actionContext = new ActionContext
                (
                    delegate
                    {
                        _conn.JobService.RestorePredefinedJobTemplates(ConnectionID);
                    }
                );
            ActionExecutor.Execute(actionContext);
        }

        public Stream GetValidationScript(string jobName, bool isTemplate, string scriptID)
        {
            // A new empty MemoryStream is the default here, where GetJobMetaData uses Stream.Null.
            // It is replaced when the service assigns the out parameter.
            Stream retStream = new MemoryStream();
            ActionContext actionContext = new ActionContext(
                delegate
                {
                    // Fetches the script as metadata of type ValidationScriptFile, sent as its
                    // integer value, together with scriptID.
                    _conn.JobService.GetValidationScript(ConnectionID, isTemplate, jobName, (int)JobMetaData.ValidationScriptFile, scriptID, out retStream);
                });
            actionContext.Target = new ActionTarget(jobName);
            actionContext.Target.IsJobTemplate = isTemplate;
            ActionExecutor.Execute(actionContext);
            return retStream;
        }
        public void SaveValidationScript(string jobName, bool isTemplate, string scriptID, Stream scriptData)
        {
            // The finally block closes scriptData whether the upload succeeds or throws, so this
            // method takes ownership of the stream and callers must not use it afterwards.
            try
            {
                ActionContext actionContext = new ActionContext(
                    delegate
                    {
                        // As in SaveJobMetaData, the Length is read on each attempt and sent ahead
                        // of the stream data.
                        _conn.JobService.SaveValidationScript(ConnectionID, isTemplate, jobName, scriptData.Length, (int)JobMetaData.ValidationScriptFile, scriptID, scriptData);
                    });
                actionContext.Target = new ActionTarget(jobName);
                actionContext.Target.IsJobTemplate = isTemplate;
                // Rewinds the script stream before a repeated attempt so the whole script is sent
                // again.
                actionContext.PreRetryAction = delegate
                {
                    try
                    {
                        if (scriptData != null)
                        {
                            scriptData.Seek(0, SeekOrigin.Begin);
                        }
                    }
                    catch { }
                };
                ActionExecutor.Execute(actionContext);
            }
            finally
            {
                if (scriptData != null)
                {
                    // Runs after Execute has finished, retries included, so the stream stays open
                    // for every attempt.
                    scriptData.Close();
                }
            }
        }
        public void DeleteValidationScript(string jobName, bool isTemplate, string scriptID)
        {
            ActionContext actionContext = new ActionContext(
            delegate
            {
                _conn.JobService.DeleteValidationScript(ConnectionID, jobName, isTemplate, scriptID);
            });
            actionContext.Target = new ActionTarget(jobName);
            actionContext.Target.IsJobTemplate = isTemplate;
            ActionExecutor.Execute(actionContext);
        }
        public string GetScriptPath(string jobName, bool isTemplate, string scriptID)
        {
            // Empty string unless the service returns a path.
            string ret = string.Empty;
            ActionContext actionContext = new ActionContext(delegate
            {
                ret = _conn.JobService.GetScriptPath(ConnectionID, jobName, isTemplate, scriptID);
            });
            // Only the job name goes on the Target here; isTemplate is passed to the service but
            // not set on the Target.
            actionContext.Target = new ActionTarget(jobName);
            ActionExecutor.Execute(actionContext);
            return ret;
        }
        public bool ValidationScriptExists(string jobName, bool isTemplate, string scriptID)
        {
            // Returns false unless the delegate stores the service's answer.
            bool ret = false;
            ActionContext actionContext = new ActionContext(delegate
            {
                ret = _conn.JobService.ValidationScriptExists(ConnectionID, jobName, isTemplate, scriptID);
            });
            actionContext.Target = new ActionTarget(jobName);
            actionContext.Target.IsJobTemplate = isTemplate;
            ActionExecutor.Execute(actionContext);
            return ret;
        }

        public Stream GetJobZonalSample(string jobName, bool isTemplate, string jobZonalSampleName)
        {
            // Same default as GetValidationScript: an empty MemoryStream unless the service
            // assigns the out parameter.
            Stream retStream = new MemoryStream();
            ActionContext actionContext = new ActionContext(
                delegate
                {
                    _conn.JobService.GetJobZonalSample(ConnectionID, isTemplate, jobName, jobZonalSampleName, out retStream);
                });
            actionContext.Target = new ActionTarget(jobName);
            actionContext.Target.IsJobTemplate = isTemplate;
            ActionExecutor.Execute(actionContext);
            return retStream;
        }
        public void SaveJobZonalSample(string jobName, bool isTemplate, string jobZonalSampleName, Stream jobZonalSampleStream)
        {
            // Like SaveValidationScript, this closes the sample stream in every case, so ownership
            // passes to this method.
            try
            {
                ActionContext actionContext = new ActionContext(
                    delegate
                    {
                        // The sample name is sent between the length and the data.
                        _conn.JobService.SaveJobZonalSample(ConnectionID, isTemplate, jobName, jobZonalSampleStream.Length, jobZonalSampleName, jobZonalSampleStream);
                    });
                actionContext.Target = new ActionTarget(jobName);
                actionContext.Target.IsJobTemplate = isTemplate;
                // Rewinds the sample stream so a repeated attempt uploads it from the start; Seek
                // errors are ignored.
                actionContext.PreRetryAction = delegate
                {
                    try
                    {
                        if (jobZonalSampleStream != null)
                        {
                            jobZonalSampleStream.Seek(0, SeekOrigin.Begin);
                        }
                    }
                    catch { }
                };
                ActionExecutor.Execute(actionContext);
            }
            finally
            {
                if (jobZonalSampleStream != null)
                {
                    jobZonalSampleStream.Close();
                }
            }
        }
        public void DeleteJobZonalSample(string jobName, bool isTemplate, string jobZonalSampleName)
        {
            ActionContext actionContext = new ActionContext(
            delegate
            {
                // Removes one named sample; DeleteJobZonalSamples below removes all samples of the
                // job in a single call.
                _conn.JobService.DeleteJobZonalSample(ConnectionID, jobName, isTemplate, jobZonalSampleName);
            });
            actionContext.Target = new ActionTarget(jobName);
            actionContext.Target.IsJobTemplate = isTemplate;
            ActionExecutor.Execute(actionContext);
        }
        public void DeleteJobZonalSamples(string jobName, bool isTemplate)
        {
            ActionContext actionContext = new ActionContext(
            delegate
            {
                // Takes no sample name and is sent as one service call with the job's Target.
                _conn.JobService.DeleteJobZonalSamples(ConnectionID, jobName, isTemplate);
            });
            actionContext.Target = new ActionTarget(jobName);
            actionContext.Target.IsJobTemplate = isTemplate;
            ActionExecutor.Execute(actionContext);
        }
        #endregion


    }
}
