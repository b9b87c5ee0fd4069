using System;

namespace Galtarix.Eclipse.JobsManagement
{
    [Serializable]
    public class ExportDataItem : IEquatable<ExportDataItem>
    {
        public ExportDataItem(string job, string batch)
        {
            JobName = job;
            BatchName = batch;
        }
        public string JobName;
        public string BatchName;
        public string JobProfileSnapShot;
        /// <summary>
        /// Indicates that this batch is the last batch selected to be exported sequentially from the 
        /// export list!
        /// </summary>
        public bool EndSession;

        public bool DeleteAfterExport;
        public bool CreateNewBatchAfterExport;
        public ExportType ExportType;
        public void UpdateItemWithJobExportSettings(DiskJob diskJob)
        {
            // With a null job the existing ExportType and after-export flags are left unchanged.
            if (diskJob != null)
            {
                // Anything other than true, including a nullable false or null, maps to Foreground.
                ExportType = diskJob.Profile.IsBackgroundExport == true ? ExportType.Background : ExportType.Foreground;
                DeleteAfterExport = diskJob.Profile.IsDeleteBatchAfterExport;
                CreateNewBatchAfterExport = diskJob.Profile.IsCreateBatchAfterExport;
            }
        }

        #region IEquatable<ExportDataItem> Members
        /// <summary>
        /// Equality uses only JobName and BatchName; snapshot, EndSession and export settings are
        /// ignored, so two items for the same batch match whatever their flags.
        /// </summary>
        bool IEquatable<ExportDataItem>.Equals(ExportDataItem other)
        {
            if (other == null)
                return false;
            return JobName == other.JobName &&
                BatchName == other.BatchName; 
        }

        #endregion
    }
}
