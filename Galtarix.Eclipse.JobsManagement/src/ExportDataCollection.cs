using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// Contains the list of batches which were selected for export
    /// </summary>
    public class ExportDataCollection
    {
        private Dictionary<string, List<ExportDataItem>> m_JobBatches = new Dictionary<string, List<ExportDataItem>>();
        private List<ExportDataItem> m_SelBatches = new List<ExportDataItem>();
        private Dictionary<string, string> m_JobProfileSnapShots = new Dictionary<string, string>();
        private Dictionary<string, DiskJob> m_latestJobs = new Dictionary<string, DiskJob>();
        
        /// <summary>
        /// List of all jobs. This the the jobs which were selected as well
        /// the job for a batch selected for export
        /// </summary>
        public List<string> JobNames
        {
            get
            {
                lock (m_JobBatches)
                {
                    // A copy of the keys is returned so callers can iterate without holding the
                    // lock.
                    return m_JobBatches.Keys.ToList();
                }
            }
        }

        /// <summary>
        /// List of all Jobs. This List is created on run time and is the latest state of the jobs 
        /// which is present in the system at any moment
        /// </summary>
        public Dictionary<string, DiskJob> Jobs
        {
            get
            {
                lock (m_latestJobs)
                {
                    // The job cache is filled only while it is empty, so after the first read it
                    // keeps the jobs found then; job names added later are not loaded. Jobs that
                    // GetJob returns null for are left out, so callers must check ContainsKey.
                    if (m_latestJobs.Count == 0)
                    {
                        foreach (string jobName in JobNames)
                        {
                            DiskJob job = JobsManager.GetInstance().GetJob(jobName, true);
                            if (job != null)
                            {
                                m_latestJobs.Add(jobName, job);
                            }
                        }
                    }
                }

                // The cached dictionary itself is returned, not a copy, so callers see and share
                // its later state.
                return m_latestJobs;
            }
        }
        
        /// <summary>
        /// Batches which were selected from UI to be exported
        /// </summary>
        public List<ExportDataItem> Items
        {
            get
            {
                lock (m_SelBatches)
                {
                    // The live list is returned; the lock covers only fetching the reference, not
                    // later reads or writes by the caller.
                    return m_SelBatches;
                }
            }
        }

        /// <summary>
        /// Test if the list of batches for export includes one which belongs 
        /// to the current job
        /// </summary>
        public bool ContainsCurrentJobBatch
        {
            get
            {
                lock (m_JobBatches)
                {
                    JobsManager mgr = JobsManager.GetInstance();
                    if (mgr.CurrentJob != null)
                    {
                        if (m_JobBatches.ContainsKey(mgr.CurrentJob.Name))
						{
							return true;
						}
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Test if the list of batches for export includes the current batch
        /// </summary>
        public bool ContainsCurrentBatch
        {
            get
            {
                lock (m_JobBatches)
                {
                    JobsManager mgr = JobsManager.GetInstance();
                    if (mgr.CurrentBatch != null)
                    {
                        string jobName = mgr.CurrentBatch.OfJob.Name;
                        string batchName = mgr.CurrentBatch.Name;

                        // Contains relies on ExportDataItem equality, which compares only job and
                        // batch names, so a fresh item built from the names finds the stored one.
                        if (m_JobBatches.ContainsKey(jobName) && m_JobBatches[jobName].Contains(new ExportDataItem(jobName, batchName)))
						{
							return true;
						}
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Adds a batch/job to the list of export items
        /// </summary>
        /// <param name="item"></param>
        public void AddItem(ExportDataItem item)
        {
            lock (m_JobBatches)
            {
                if (!m_JobBatches.ContainsKey(item.JobName))
                {
                    m_JobBatches.Add(item.JobName, new List<ExportDataItem>());
                    // The snapshot name is generated once per job, so every batch of the same job
                    // shares one snapshot value; later batches reuse it rather than getting a new
                    // one.
                    m_JobProfileSnapShots.Add(item.JobName, Path.GetRandomFileName());
                }
                else
                {
                    //Set the EndSession flag of previous item with same job as false! Will be true
					//only for the last item of the list
					int lastIndex = m_JobBatches[item.JobName].Count - 1;
                    // Moving the flag off the previous tail keeps exactly one EndSession item per
                    // job, the most recently added one. The list is never empty here because a job
                    // key is only created together with its first item.
                    m_JobBatches[item.JobName][lastIndex].EndSession = false;
                }

				//Always set the new item's EndSession flag to true, this will ensure the last item
				// of a job's list is always the end session item
				item.EndSession = true;
                //Assign the snapshot to item!
                item.JobProfileSnapShot = m_JobProfileSnapShots[item.JobName];
                m_JobBatches[item.JobName].Add(item);
            }
            lock (m_SelBatches)
            {
                m_SelBatches.Add(item);
            }
        }

        public void UpdateItemsWithJobExportSettings()
        {
            try
            {
                // Items whose job is not in Jobs get null and keep their current export settings.
                for (int index = 0; index < Items.Count; index++)
                {
                    ExportDataItem item = Items[index];
                    DiskJob job = Jobs.ContainsKey(item.JobName) ? Jobs[item.JobName] : null;
                    item.UpdateItemWithJobExportSettings(job);
                }
            }
            catch (System.Exception ex)
            {
                // Any failure is logged and swallowed, so items processed before the failure keep
                // their updated settings and the rest keep their old ones.
                LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
            }
        }

        public bool IsAnyJobsUsingForegroundExport
        {
            get
            {
                bool resule = false;

                // Only jobs that were resolved into Jobs are checked; an empty collection yields
                // false.
                foreach (var item in Jobs.Values)
                {
                    if (item.Profile.IsBackgroundExport == false)
                    {
                        resule = true;
                        break;
                    }
                }

                return resule;
            }
        }
    }
}
