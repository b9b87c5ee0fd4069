/*
 * Restores three preset jobs on disk, and rebuilds them when asked to. Two jobs are cloned from
 * stored templates. The third, Patient Records, is built field by field with index fields, scan
 * settings and release settings. On first launch, RestorePredefinedJobs creates each job only if
 * its job directory is missing, and it swallows failures per job so the remaining jobs are still
 * tried. Otherwise it deletes all three jobs, recreates them, and rethrows any failure as
 * ERROR_ON_DEFAULT_JOB_CREATION. Each creator saves its job with one batch whose name ends in 001
 * and sets the next batch name to end in 002.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using FormatString = Galtarix.Eclipse.EclipseTools.FormatString;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.Toolkit;
using PriteVik.Properties;

namespace PriteVik
{
    /// <summary>
    /// Class used to restore preset jobs of reference app.
    /// Methods defined in this class are not necessarily called via reflection.
    /// </summary>
    public class PredefinedJob
    {
        /// <summary>
        /// These names serve as job names, as keys for the job and batches paths, and as the values
        /// RestoreFacade.IsPredefinedJob compares against. They are mutable statics, so changing
        /// one at runtime leaves any directory saved under the old name unrecognized.
        /// </summary>
        public static string ScanToDesktop = "Scan to Desktop";
        public static string ScanToSharePoint = "Scan to SharePoint";
        public static string PatientRecords = "Patient Records";

        /// <summary>
        /// Restore all preset jobs or some of them of reference app.
        /// </summary>
        /// <param name="firstLaunch"></param>
        public static void RestorePredefinedJobs(bool firstLaunch)
        {
            // restore only preset jobs that do not already exist
            if (firstLaunch)
            {
                // The job directory's existence is the only test of whether a preset job exists.
                // Each job is checked separately, so a single missing job is recreated without
                // touching the others.
                String jobPath = EclipseToolsManager.GetJobPath(ScanToDesktop);
                if (!Directory.Exists(jobPath))
                {
                    // the batches directory might exist from a previous installation
                    try
                    {
                        // Leftover batches are removed before the job is recreated, and any error
                        // here is ignored so that creation still proceeds.
                        Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(ScanToDesktop));
                    }
                    catch (Exception exc)
                    {
                    }

                    // On failure, both the job and batches directories are removed and the
                    // exception is not rethrown, so first launch continues with the next job.
                    try
                    {
                        CreateScanToDesktop(AppSettingsManager.GetInstance().JobTemplatesPath);
                    }
                    catch (Exception e)
                    {
                        // don't allow to have a corrupted job
                        Utilities.DeleteDirectory(EclipseToolsManager.GetJobPath(ScanToDesktop));
                        Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(ScanToDesktop));
                    }
                }

                jobPath = EclipseToolsManager.GetJobPath(ScanToSharePoint);
                if (!Directory.Exists(jobPath))
                {
                    // the batches directory might exist from a previous installation
                    try
                    {
                        Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(ScanToSharePoint));
                    }
                    catch (Exception exc)
                    {
                    }

                    try
                    {
                        CreateScanToSharePoint(AppSettingsManager.GetInstance().JobTemplatesPath);
                    }
                    catch (Exception e)
                    {
                        // don't allow to have a corrupted job
                        Utilities.DeleteDirectory(EclipseToolsManager.GetJobPath(ScanToSharePoint));
                        Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(ScanToSharePoint));
                    }
                }

                // Same pattern as the two jobs above, except that the global EclipseToolsManager
                // restore also runs inside this try block.
                jobPath = EclipseToolsManager.GetJobPath(PatientRecords);
                if (!Directory.Exists(jobPath))
                {
                    // the batches directory might exist from a previous installation
                    try
                    {
                        Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(PatientRecords));
                    }
                    catch (Exception exc)
                    {
                    }

                    try
                    {
                        CreatePatientRecords();

                        // This call sits after CreatePatientRecords in the same try block, so it
                        // runs only when that creation succeeded. If it throws, the Patient
                        // Records directories are removed as well.
                        EclipseToolsManager.RestorePredefinedJobs(true);
                    }
                    catch (Exception e)
                    {
                        // don't allow to have a corrupted job
                        Utilities.DeleteDirectory(EclipseToolsManager.GetJobPath(PatientRecords));
                        Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(PatientRecords));
                    }
                }
            }
            else
            {
                // delete all preset jobs
                try
                {
                    // All six directories are deleted in sequence. The first failure skips the
                    // remaining deletions and is reported as a job-creation error.
                    Utilities.DeleteDirectory(EclipseToolsManager.GetJobPath(ScanToDesktop));
                    Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(ScanToDesktop));
                    Utilities.DeleteDirectory(EclipseToolsManager.GetJobPath(ScanToSharePoint));
                    Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(ScanToSharePoint));
                    Utilities.DeleteDirectory(EclipseToolsManager.GetJobPath(PatientRecords));
                    Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(PatientRecords));
                }
                catch (Exception exc)
                {
                    // Only the original message is carried over, under ADVANCED_INFORMATION.
                    throw ExceptionFactory.CreateException(PredefinedExceptionEnum.ERROR_ON_DEFAULT_JOB_CREATION,
                         new Dictionary<PredefinedExceptionParamEnum, object>
                         {
                            { PredefinedExceptionParamEnum.ADVANCED_INFORMATION, exc.Message },
                         });
                }

                // create new preset jobs
                try
                {
                    // The jobs are created in this order. If any step fails, all three jobs are
                    // deleted, including any already created, so that a partial set is not left
                    // behind. The error is then rethrown.
                    CreateScanToDesktop(AppSettingsManager.GetInstance().JobTemplatesPath);
                    CreateScanToSharePoint(AppSettingsManager.GetInstance().JobTemplatesPath);
                    CreatePatientRecords();

                    EclipseToolsManager.RestorePredefinedJobs(true);
                }
                catch (Exception exc)
                {
                    // don't allow to have a corrupted job
                    Utilities.DeleteDirectory(EclipseToolsManager.GetJobPath(ScanToDesktop));
                    Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(ScanToDesktop));
                    Utilities.DeleteDirectory(EclipseToolsManager.GetJobPath(ScanToSharePoint));
                    Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(ScanToSharePoint));
                    Utilities.DeleteDirectory(EclipseToolsManager.GetJobPath(PatientRecords));
                    Utilities.DeleteDirectory(EclipseToolsManager.GetBatchesPath(PatientRecords));

                    throw ExceptionFactory.CreateException(PredefinedExceptionEnum.ERROR_ON_DEFAULT_JOB_CREATION,
                         new Dictionary<PredefinedExceptionParamEnum, object>
                         {
                            { PredefinedExceptionParamEnum.ADVANCED_INFORMATION, exc.Message },
                         });
                }
            }
        }

        /// <summary>
        /// Loads the manual-indexing template, clones it under the Scan to Desktop name, and saves
        /// it with a first batch. The templateJobPath argument is not read.
        /// </summary>
        private static void CreateScanToDesktop(string templateJobPath)
        {
            string jobName = PredefinedJob.ScanToDesktop;
            string templateName = JobTemplate.ManualIndexingFromImage;
            string batchName = String.Format("{0}001", Resources.DefaultBatchName);
            
            DiskJob template = DiskJob.Load(templateName, true, null, true);

            DiskJob job = DiskJob.FromTemplate(jobName, template);
            DiskBatch batch = new DiskBatch(job, Paths.JobBatchesPath(job.Header.JobsBatchesPath, job.Name), batchName);
            // The new batch is recorded as the last one opened, and the next batch name skips to
            // 002 so it does not collide with the batch created here. Save comes last so that all
            // these changes are written under jobName.
            job.Session.LastBatchOpened = batch.Name;
            job.Header.NextBatchName = String.Format("{0}002", Resources.DefaultBatchName);
            job.AddBatch(batch);
            job.Save(jobName, false);
        }

        /// <summary>
        /// Identical to CreateScanToDesktop except that the source template is the SharePoint one.
        /// </summary>
        private static void CreateScanToSharePoint(string templateJobPath)
        {
            string jobName = PredefinedJob.ScanToSharePoint;
            string templateName = JobTemplate.ScanToSharePoint;
            string batchName = String.Format("{0}001", Resources.DefaultBatchName);
            
            DiskJob template = DiskJob.Load(templateName, true, null, true);

            DiskJob job = DiskJob.FromTemplate(jobName, template);
            DiskBatch batch = new DiskBatch(job, Paths.JobBatchesPath(job.Header.JobsBatchesPath, job.Name), batchName);
            job.Session.LastBatchOpened = batch.Name;
            job.Header.NextBatchName = String.Format("{0}002", Resources.DefaultBatchName);
            job.AddBatch(batch);
            job.Save(jobName, false);
        }

        /// <summary>
        /// Builds the job from nothing under the application data path instead of from a template.
        /// Settings are filled in first, and one Save at the end writes everything together.
        /// </summary>
        private static void CreatePatientRecords()
        {
            string jobName = PatientRecords;
            string batchName = String.Format("{0}001", Resources.DefaultBatchName);

            DiskJob job = new DiskJob(AppSettingsManager.GetInstance().AppDataPath, jobName, false);
            job.UserName = string.Empty;
            // The counters start at zero. The single batch is added through AddBatch further down.
            job.BatchCount = 0;
            job.DocumentCount = 0;
            job.PageCount = 0;
            
            // Index Fields

            // The job hands out a copy of its fields, so the fields are made before they are set.
            job.IndexFields = new IndexField[3] { new IndexField(), new IndexField(), new IndexField() };

            // Each default combines placeholder strings in braces, and field 1 joins two of them
            // with a space. Field 0 is the only field that is not sticky.
            job.IndexFields[0].Label = "Department";
            job.IndexFields[0].SetDefault(@"{Barcode 1}");
            job.IndexFields[0].ShowInDocTitle = true;
            job.IndexFields[1].Label = "Name";
            job.IndexFields[1].SetDefault(@"{Barcode 2} {Barcode 3}");
            job.IndexFields[1].ShowInDocTitle = true;
            job.IndexFields[1].Sticky = true;
            job.IndexFields[2].Label = "Birth Date";
            job.IndexFields[2].SetDefault(@"{Barcode 4}");
            job.IndexFields[2].ShowInDocTitle = true;
            job.IndexFields[2].Sticky = true;
            // The literal @"""-""" is the three-character string "-" with its quotes. Inserting it
            // between the year, month and day samples gives a format with a quoted hyphen as the
            // separator.
            job.IndexFields[2].Format = FormatString.YearLong.Sample + @"""-""" + 
                                        FormatString.Month.Sample + @"""-""" +
                                        FormatString.Day.Sample;

            // Scan Settings

            JobSettings jobSettings = new JobSettings();
            // The job settings ask for the default job settings to be applied and carry an empty
            // folder-scan setup.
            jobSettings.LoadActionList.Add(new LoadAction(LoadActionID.ApplyDefaultJobsSettings));
            jobSettings.FolderScan = new FolderScan();

            EScanSettingsManager settingsMgr = new EScanSettingsManager();
            string scanProfilesPath = AppSettingsManager.GetInstance().ScanProfilesPath;
            // The manager is bound to the scan manager singleton and the profiles path before any
            // settings pass through it.
            settingsMgr.Initialize(EclipseScanManager.GetInstance(), scanProfilesPath);

            List<LoadAction> loadActionList = new List<LoadAction>();
            // The scan settings start from the Default predefined profile for the template's
            // scanner.
            loadActionList.Add(new LoadAction(LoadActionID.ApplyPredefineScanProfile, PredefineScanProfileID.Default));

            ScanSettings scanSettings = new ScanSettings(JobTemplate.ScannerName, loadActionList);
            jobSettings.AddScanSettings(scanSettings);

            settingsMgr.SetCurrentJobSettings(jobSettings);

            settingsMgr.CheckToRefreshJobSettings();

            foreach (ScanSettings ss in jobSettings.ScanSettingsList.Values)
            {
                settingsMgr.SetCurrentScanSettings(ss);
                settingsMgr.CheckToRefreshScanSettings();
            }

            // Separation mode, auto-orientation and grayscale output are set through the manager.
            // The predefined Color profile is then loaded for the same scanner, and the job
            // settings are refreshed once more before they are attached to the job.
            settingsMgr.SetValue(ScanSettingsID.DocumentSeparationMode, DocumentSeparationMode.DoubleFeedOrJam);
            settingsMgr.SetValue(ScanSettingsID.AutoOrientation, true);
            settingsMgr.SetValue(ScanSettingsID.EOutputColorMode, ColorMode.Grayscale);
            settingsMgr.LoadScanProfile(EScanSettingsManager.GetPredefineScanProfileName(PredefineScanProfileID.Color), JobTemplate.ScannerName);
            settingsMgr.CheckToRefreshJobSettings();

            job.Settings.ScanSettings = jobSettings;

            // Release Settings            

            ReleaseSettings releaseSettings = new ReleaseSettings();
            // In web mode, images are released to a path that contains a %Desktop% token. In other
            // modes, the path is an empty string.
            bool isWebAppMode = Storage.AppMode == AppMode.Web;
            releaseSettings.Images_ReleasePath = isWebAppMode ? "%Desktop%\\My Scanned Documents" : String.Empty;
            releaseSettings.Images_FileTypeId = JobTemplate.BasicPDFConverterClassId;
            // The document file name places a folder named after the batch before the two index
            // values, which are joined by " - ".
            releaseSettings.DocumentFileName = @"{Batch Name}\{IndexValue2} - {IndexValue1}";
            using (MemoryStream stream = new MemoryStream())
            {
	            Serialization.Write(stream, releaseSettings); 
                job.GetReleaseScriptData(JobTemplate.MultiPagesExportScriptId).Settings = global::System.Text.Encoding.UTF8.GetString(stream.ToArray());
                stream.Close();
            }
            job.Profile.CurrentReleaseScriptId = JobTemplate.MultiPagesExportScriptId;

            // The viewers manager is loaded from this job's working mode and viewer state before
            // the batch is created.
            EclipseViewersManager.GetInstance().Load(job.Session.CurrentWorkingMode, job.Session.ViewersState);

            // Predefined Batch

            DiskBatch batch = new DiskBatch(job, Paths.JobBatchesPath(job.Header.JobsBatchesPath, job.Name), batchName);
            job.Session.LastBatchOpened = batch.Name;
            job.Header.NextBatchName = String.Format("{0}002", Resources.DefaultBatchName);
            job.AddBatch(batch);
            job.Save(jobName, false);
        }
    }
}
