using System;
using System.IO;

using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.Toolkit;

using Utilities = Galtarix.VRS.UI.Common.Tools.Utilities;

namespace Galtarix.Eclipse.EclipseStorage.Shared
{
    /// <summary>
    /// The on-disk layout of the storage:
    /// <code>
    /// Jobs\&lt;job&gt;\D\Job.JobHeader, Job.JobProfile, Job.ScanSettings, &lt;station&gt;.JobSession, &lt;script&gt;.cab
    /// Jobs\&lt;job&gt;\ZonalSamples\
    /// Batches\&lt;job&gt;\&lt;batch&gt;\D\Batch.BatchHeader, Batch.BatchProfile, Batch.DocumentsProfile, Batch.ThumbnailsProfile
    /// Batches\&lt;job&gt;\&lt;batch&gt;\Output, Master, Thumbnail\00000001.tif
    /// Scanners\Profiles\&lt;scanner&gt;\&lt;profile&gt;.ScannerProfile, Scanner.ScannerCapabilities
    /// Snapshots\&lt;snapshot&gt;\
    /// </code>
    /// </summary>
    public static class Paths
    {
        private const string c_DataFolder = "D";
        private const string c_BatchesFolder = "Batches";
        private const string c_SnapshotsFolder = "Snapshots";
        private const string c_ZonalSamplesFolder = "ZonalSamples";
        private const string c_OutputFolder = "Output";
        private const string c_MasterFolder = "Master";
        private const string c_ThumbnailFolder = "Thumbnail";

        private const string c_JobHeaderFile = "Job.JobHeader";
        private const string c_JobProfileFile = "Job.JobProfile";
        private const string c_JobScanSettingsFile = "Job.ScanSettings";
        private const string c_JobSessionExtension = ".JobSession";
        private const string c_ScriptCABExtension = ".cab";

        private const string c_BatchHeaderFile = "Batch.BatchHeader";
        private const string c_BatchProfileFile = "Batch.BatchProfile";
        private const string c_BatchDocumentsProfileFile = "Batch.DocumentsProfile";
        private const string c_ThumbnailsProfileFile = "Batch.ThumbnailsProfile";

        private const string c_ScanProfileExtension = ".ScannerProfile";
        private const string c_ScannerCapabilitiesFile = "Scanner.ScannerCapabilities";
        private const string c_ExportConnectorsFile = "ExportConnectors.dat";
        private const string c_GlobalSettingsFile = "GlobalSettings.dat";

        /// <summary>
        /// Page images are named by their sequence number in eight digits.
        /// </summary>
        private const string c_PageFileNameFormat = "{0:D8}.tif";

        /// <summary>
        /// The highest sequence number that PageFileName can write in its eight digits.
        /// </summary>
        public const int MaximumPageSeqNumber = 99999999;

        /// <summary>
        /// Longest station (computer) name that names a job session file.
        /// </summary>
        public const int MaximumStationName = 15;

        #region Jobs

        public static string JobPath(string jobsPath, string jobName)
        {
            return Path.Combine(jobsPath, jobName);
        }

        public static string JobDataPath(string jobPath)
        {
            return Path.Combine(jobPath, c_DataFolder);
        }

        public static string JobZonalSamplesPath(string jobPath)
        {
            return Path.Combine(jobPath, c_ZonalSamplesFolder);
        }

        /// <summary>
        /// Snapshots belong to no job: they sit under the storage root, beside the jobs, and
        /// outlive the process that made them (a later export reads them).
        /// </summary>
        public static string JobSnapshotsPath(string snapName)
        {
            return Path.Combine(Storage.StorageInfo.JobsBatchesRootPath, c_SnapshotsFolder, snapName);
        }

        public static string JobHeaderFullName(string jobDataPath)
        {
            return Path.Combine(jobDataPath, c_JobHeaderFile);
        }

        public static string JobHeaderFullName(string jobsPath, string jobName)
        {
            return JobHeaderFullName(JobDataPath(JobPath(jobsPath, jobName)));
        }

        public static string JobProfileFullName(string jobDataPath)
        {
            return Path.Combine(jobDataPath, c_JobProfileFile);
        }

        public static string JobProfileFullName(string jobsPath, string jobName)
        {
            return JobProfileFullName(JobDataPath(JobPath(jobsPath, jobName)));
        }

        public static string JobScanSettingsFullName(string jobDataPath)
        {
            return Path.Combine(jobDataPath, c_JobScanSettingsFile);
        }

        public static string JobScanSettingsFullName(string jobsPath, string jobName)
        {
            return JobScanSettingsFullName(JobDataPath(JobPath(jobsPath, jobName)));
        }

        public static string JobSessionFullName(string jobDataPath, string stationName)
        {
            return Path.Combine(jobDataPath, stationName + c_JobSessionExtension);
        }

        public static string ScriptCABFullName(string scriptPath, string scriptID)
        {
            return Path.Combine(scriptPath, scriptID + c_ScriptCABExtension);
        }

        #endregion

        #region Batches

        /// <summary>
        /// The folder that holds the batches folders of every job.
        /// </summary>
        public static string JobsBatchesPath(string jobsBatchesRootPath)
        {
            return Path.Combine(jobsBatchesRootPath, c_BatchesFolder);
        }

        /// <summary>
        /// The folder of one job's batches; empty when either part is missing, so no caller
        /// takes the jobs batches folder itself for a job's own.
        /// </summary>
        public static string JobBatchesPath(string jobsBatchesPath, string jobName)
        {
            if (string.IsNullOrEmpty(jobsBatchesPath) || string.IsNullOrEmpty(jobName))
            {
                return string.Empty;
            }
            return Path.Combine(jobsBatchesPath, jobName);
        }

        public static string GetBatchPath(string jobBatchesPath, string batchName)
        {
            return Path.Combine(jobBatchesPath, batchName);
        }

        public static string BatchDataPath(string batchPath)
        {
            return Path.Combine(batchPath, c_DataFolder);
        }

        public static string BatchOutputPath(string batchPath)
        {
            return Path.Combine(batchPath, c_OutputFolder);
        }

        public static string BatchMasterPath(string batchPath)
        {
            return Path.Combine(batchPath, c_MasterFolder);
        }

        public static string BatchThumbnailPath(string batchPath)
        {
            return Path.Combine(batchPath, c_ThumbnailFolder);
        }

        public static string BatchHeaderFullName(string batchDataPath)
        {
            return Path.Combine(batchDataPath, c_BatchHeaderFile);
        }

        public static string BatchProfileFullName(string batchDataPath)
        {
            return Path.Combine(batchDataPath, c_BatchProfileFile);
        }

        public static string BatchDocumentsProfileFullName(string batchDataPath)
        {
            return Path.Combine(batchDataPath, c_BatchDocumentsProfileFile);
        }

        public static string ThumbnailsProfileFullName(string batchDataPath)
        {
            return Path.Combine(batchDataPath, c_ThumbnailsProfileFile);
        }

        #endregion

        #region Pages

        public static string PageFileName(int pageSeqNumber)
        {
            return string.Format(c_PageFileNameFormat, pageSeqNumber);
        }

        /// <summary>
        /// The image of a page in the batch folder of its kind: master, output, or else thumbnail.
        /// </summary>
        public static string PageImagePath(string batchPath, string imageName, PageMetaData type, ShortPathConversion conversion)
        {
            string folder;
            if (type == PageMetaData.Master)
            {
                folder = BatchMasterPath(batchPath);
            }
            else if (type == PageMetaData.Output)
            {
                folder = BatchOutputPath(batchPath);
            }
            else
            {
                folder = BatchThumbnailPath(batchPath);
            }
            return PageFilePath(folder, imageName, conversion);
        }

        /// <summary>
        /// On gives the short form for the native imaging code, Off the path as it is, Auto the
        /// short form only when the path is too long to be used as it is.
        /// </summary>
        public static string PageFilePath(string folder, string imageName, ShortPathConversion conversion)
        {
            string path = Path.Combine(folder, imageName);
            if (conversion == ShortPathConversion.On
                || (conversion == ShortPathConversion.Auto && path.Length >= Utilities.MaxPath))
            {
                return Utilities.ToShortPathName(path);
            }
            return path;
        }

        /// <summary>
        /// Refuses an output folder in which the page with the highest sequence number would not
        /// fit in MaxPath.
        /// </summary>
        public static void ValidatePageOutputPath(string batchOutputPath)
        {
            if (Path.Combine(batchOutputPath, PageFileName(MaximumPageSeqNumber)).Length >= Utilities.MaxPath)
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_PathTooLong);
            }
        }

        #endregion

        #region Scan profiles

        public static string GetScanProfilePath(string scannerName, string profilesPath)
        {
            return Path.Combine(profilesPath, Utils.ConvertScannerNameToDirectoryName(scannerName));
        }

        public static string GetScanProfileFullFileName(string scanProfileName, string scannerName, string profilesPath)
        {
            return Path.Combine(GetScanProfilePath(scannerName, profilesPath), scanProfileName + c_ScanProfileExtension);
        }

        public static string GetScannerCapabilitiesFullFileName(string scannerName, string profilesPath)
        {
            return Path.Combine(GetScanProfilePath(scannerName, profilesPath), c_ScannerCapabilitiesFile);
        }

        /// <summary>
        /// A scanner's folder is named after the scanner; only characters that a folder name
        /// cannot hold were replaced, and those are not restored.
        /// </summary>
        public static string ConvertDirectoryNameToScannerName(string directoryName)
        {
            return directoryName;
        }

        #endregion

        #region Application files

        /// <summary>
        /// Role, application profile and access control names are file names (App.AppProfile).
        /// </summary>
        public static string GetRoleFullFileName(string roleName, string rolesPath)
        {
            return Path.Combine(rolesPath, roleName);
        }

        public static string GetAppProfileFullFileName(string appProfileName, string appProfilePath)
        {
            return Path.Combine(appProfilePath, appProfileName);
        }

        public static string GetAccessControlFullFileName(string accessControlName, string accessControlPath)
        {
            return Path.Combine(accessControlPath, accessControlName);
        }

        public static string ExportConnectorsFilePath(string jobsBatchesRootPath)
        {
            return Path.Combine(jobsBatchesRootPath, c_ExportConnectorsFile);
        }

        public static string GlobalSettingsFilePath(string jobsBatchesRootPath)
        {
            return Path.Combine(jobsBatchesRootPath, c_GlobalSettingsFile);
        }

        #endregion
    }
}
