using System;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.Tools;
using PriteVik.Properties;

namespace PriteVik
{
    /// <summary>
    /// Class that contains restore methods of Scan to Predefined creation for Primary project.
    /// Method defined in this class are called by External Assemblies using reflection.
    /// Changing signatures or names is not allowed.
    /// </summary>
    public class RestoreFacade
    {
        /// <summary>
        /// Restore preset profiles of reference app.
        /// </summary>
        /// <param name="firstLaunch"></param>
        public static void RestorePredefineProfiles(bool firstLaunch)
        {
            // On first launch any failure is swallowed so startup continues without the preset
            // profiles; on a later restore the same failure is rethrown to the caller.
            try
            {
                // Web mode hands the whole restore to the server storage and never touches the
                // local profile files.
                if (Storage.AppMode == AppMode.Web)
                {
                    Storage.GetProfile().RestorePredefineProfiles();
                }
                else
                {
                    // local appmode
                    ScannerProfile.RestorePredefineProfiles(firstLaunch);
                }
            }
            catch (Exception exc)
            {
                if (!firstLaunch)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Restore preset jobs of reference app.
        /// </summary>
        /// <param name="firstLaunch"></param>
        public static void RestorePredefinedJobs(bool firstLaunch)
        {
            // Same rule as for profiles: a failure is hidden only when firstLaunch is true.
            try
            {
                if (Storage.AppMode == AppMode.Web)
                {
                    Storage.GetJob(StorageMode.PROPERTIES).RestorePredefinedJobs();
                }
                else
                {
                    PredefinedJob.RestorePredefinedJobs(firstLaunch);
                }
            }
            catch (Exception exc)
            {
                if (!firstLaunch)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Restore preset job templates of reference app.
        /// </summary>
        /// <param name="firstLaunch"></param>
        public static void RestorePredefinedJobTemplates(bool firstLaunch)
        {
            // Same rule as for profiles: a failure is hidden only when firstLaunch is true.
            try
            {
                if (Storage.AppMode == AppMode.Web)
                {
                    Storage.GetJob(StorageMode.PROPERTIES).RestorePredefinedJobTemplates();
                }
                else
                {
                    JobTemplate.RestorePredefinedJobTemplates(firstLaunch);
                }
            }
            catch (Exception exc)
            {
                if (!firstLaunch)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Check if the specified job name is preset job of reference app.
        /// </summary>
        /// <param name="jobName"></param>
        /// <returns></returns>
        public static bool IsPredefinedJob(String jobName)
        {
            // The match is exact and case-sensitive against the three preset names, and a null
            // jobName throws rather than returning false.
            if (jobName.Equals(PredefinedJob.ScanToDesktop)
             || jobName.Equals(PredefinedJob.ScanToSharePoint)
             || jobName.Equals(PredefinedJob.PatientRecords))
            {
                return true;
            }

            return false;
        }
    }
}
