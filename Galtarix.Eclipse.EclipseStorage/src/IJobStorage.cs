using System;
using System.Collections.Generic;
using System.IO;

using Galtarix.Eclipse.DataContract;

namespace Galtarix.Eclipse.EclipseStorage
{
	/// <summary>
	/// Translate action value based on the storage enabled/disabled and the request action and where execco stored.
	/// </summary>
	public interface IJobStorage
	{
		#region Methods - Open/Close Job

		/// <summary>
		/// Opens the job profile from the specified job name and make sure that it is created in the session.
		/// </summary>
		/// <param name="jobName">Job name</param>
		void OpenJob(string jobName);
		
		/// <summary>
		/// Closes the job profile that already exists in the current session.
		/// </summary>
		/// <param name="jobName">Job name</param>
		void CloseJob(string jobName);

        /// <summary>
        /// This function returns the root folder where all the batches of different Jobs are stored.
        /// It is TempFolder\Batches in case of Standalone or Client\Server(connects to a remote storage)
        /// degree of installation is being used as distribution type.
        /// This checks for availability of this folder also on the machine and create one, if not found.
        /// </summary>
        /// <returns>PathName has been retrieved</returns>
        string GetJobsBatchesRootPath();

		/// <summary>
		/// Get possible job name.
		/// </summary>
		/// <returns>A unique possible job name.</returns>
		string GetPossibleNewJobName();
		
		/// <summary>
		/// Generates a possible batchName for a given jobName.
		/// </summary>
		/// <param name="jobName">JobName</param>
		/// <param name="batchName">Generated BatchName</param>
		/// <returns>Generated BatchName</returns>
		string GetPossibleNewBatchName(string jobName, string batchName);
		
		#endregion
		
		#region Methods - Job

		/// <summary>
		/// Removes a Job's associated sub-folders/files whereever all the Batches associated with this Job are stored.
		/// This also removes the Job's root containing job-name folder, if it gets empty.
        /// This will be used as part of deleting a Job, only after all the Job's batches are successfully deleted.
		/// </summary>
		/// <param name="jobBatchesPath">Job root folder, which holds all the job-name sub-folders for all its batches</param>
		/// <param name="jobName">the Job Name whose batches are supposed to be deleted</param>
        void RemoveJobBatchesPath(string jobName, string jobBatchesPath);

		/// <summary>
		/// Returns all job names having its "Template" respectively depending upon input boolean parameter value.
		/// 
		/// If boolean parameter is true: 
		/// ==========================
		/// Parses through "\ScanJobs\Profiles\ScanJobs" branch and only gets all the Folder names having a ".g_sj" extension.
		/// with this make an array of all possible Template names found and return this array to the caller.
		/// 
		/// If boolean parameter is false:
		/// ===========================
		/// Parses through "\ScanJobs\Profiles\ScanJobs" branch and only gets all the Folder names having a ".sj_d" extension.
		/// with this make an array of all possible job names found and return this array to the caller.
        /// </summary>
        /// <param name="isTemplate">Wether or not to retrieve Template Names or regular Job names.</param>
        /// <returns>Array of either Job or Template names, depending on the input paraemeter</returns>
        List<string> GetJobNames(bool isTemplate);

        /// <summary>
        /// Verifies physical existence of  the combined Physical Folder Path made for Job Templates or regular Jobs, depending upon the "Template" boolean value passed
        /// concatenated with the Job Name that is passed.
        /// </summary>
        /// <param name="jobName">Job Name given, required to make a exact structural path to this Job.</param>
		/// <param name="isTemplate">IsTemplate value, which is used to build a link of Template or regular Job to a Job name.</param>
        /// <returns>Existence of true/false</returns>
		bool JobExists(string jobName, bool isTemplate);
		
		/// <summary>
		/// Returns in "OUT" parameter, whether or not all the sub-folders under the "jobBatchesPath" are empty.
		/// Compares number of folders under the "jobBatchesPath" that are empty vs. the total sub-folders under the "jobBatchesPath" value.
		/// If 2 found to be equal., then return value is True else False.
		/// </summary>
		/// <param name="jobBatchesPath">One of the jobBatchesPath, whose free or non-empty nature needs to be retrieved.</param>
		/// <returns>True OR False</returns>
		bool IsJobEmpty(string jobBatchesPath); 

		/// <summary>
		/// makes a new-job from an existing Job-Template, where those sub-directory structures need to be created which were present in the old profile but missing in the new one.
		/// Five new directories are built, 
		/// 1) \ScanJobs\Profiles\ScanJobs to hold all the different Job names
		/// 2) for each Job name, where \ScanJobs\Profiles\ScanJobs\ is the entire PhysicalPath to generate a unique, \ScanJobs\Profiles\ScanJobs\<Job Name>
		/// 3) for each Job name, where \ScanJobs\Profiles\ScanJobs\<Job Name> is the entire PhysicalPath to generate a unique, Profile of .sj_p
		/// 4) Wit respect to "Batches", for each Job name hold, where \ScanJobs\Profiles\ScanJobs\<Job Name> is the entire PhysicalPath to generate a unique, \ScanJobs\Profiles\ScanJobs\<Job Name>\Batches
		/// 5) Under \ScanJobs\Profiles\ScanJobs\<Job Name>\Batches folder, each batch name will have a separate file generated with all the batch sessions and related data. This folder will have that many number of sub-folders can be created for different batches.
		/// The "batches" sub-folder's part will be available in the jobPath parameter itself.
		/// </summary>
		/// <param name="jobName">Job name to create this new-job.</param>
		/// <param name="templateName">Job-Template name to be used to refer to the already available a Job-Profile of the new-job.</param>
		void NewJobFromTemplate(string jobName, string templateName);
		
          /// <summary>
        /// Retrieves a Job's meta data for a specific/or all the meta parts depending upon the Dependency class's property settings.
        /// The list of all the Job's meta data parts are:
        /// 1. Job Header
        /// 2. Job Profile
        /// 3. Job Session
        /// 4. ScanSettings
        ///
        /// Dependency class's properties has default as TRUE. If any of these need not be saved, explicitly these properties should be made False.
        /// </summary>
        /// <param name="args">Job whose data is being considered.</param>
        /// <returns>Stream holding the requested meta data.</returns>
        Stream GetJobMetaData(JobMetaDataArgs args);

        /// <summary>
        /// Saves a Job's meta data for a specific/or all the meta parts depending upon the Dependency class's property settings.
        /// The list of all the Job's meta data parts are:
        /// 1. Job Header
        /// 2. Job Profile
        /// 3. Job Session
        /// 4. ScanSettings
        /// 
        /// Apart from the above job's meta data, the function also saves the Job's batch meta data for its batch containing:
        /// 1. Master TIFF image
        /// 2. OutPut image
        /// 3. TXT file
        /// 4. Thumbnail image
        /// 
        /// Dependency class's properties has default as TRUE. If any of these need not be saved, explicitly these properties should be made False.
        /// </summary>
        /// <param name="args">Job whose data is being considered.</param>
        /// <param name="jobData">Data to be saved.</param>
        void SaveJobMetaData(JobMetaDataArgs args, Stream jobData);

        /// <summary>
        /// Retrieves a Job's Validation Script from the DataBase.
        /// </summary>
        /// <param name="jobName">Job Name whose Validation Script needs to be retrieved.</param>
        /// <param name="isTemplate">Whether or not requested Job is a Template.</param>
        /// <returns></returns>
        Stream GetValidationScript(string jobName, bool isTemplate, string scriptID);

        /// <summary>
        /// Saves a Job's Validation Script to the DataBase.
        /// </summary>
        /// <param name="jobName">Name of the Job whose Validation Script needs to be saved.</param>
        /// <param name="isTemplate">Whether or not requested Job is a Template.</param>
        void SaveValidationScript(string jobName, bool isTemplate, string scriptID, Stream scriptData);

        /// <summary>
        /// Deletes a Job's Validation Script from the DataBase.
        /// </summary>
        /// <param name="jobName">Job name whose validation script needs to be deleted.</param>
        /// <param name="isTemplate">Whether or not requested Job is a Template.</param>
        void DeleteValidationScript(string jobName, bool isTemplate, string scriptID);

        /// <summary>
        /// JobName may be Template Name.Depending upon the value of boolean parameter in input. In case of Template, 
        /// NewID mapping table is checked.
        /// In case of regular Job names, the script is searched on to the file system for FTP/Share/SharePoint mode.
        /// </summary>
        /// <param name="jobName"></param>
        /// <param name="isTemplate"></param>
        /// <param name="scriptID"></param>
        /// <returns></returns>
        bool ValidationScriptExists(string jobName, bool isTemplate, string scriptID);


        /// <summary>
        /// This operates for Job Templates also and makes a combination of ScanTemplates\\<JobTemplateName>\ScriptName on to the PhysicalPath of Job-Template.        
        /// </summary>
        /// <param name="jobName">Name of Job for which Script Path is to be processed.</param>
        /// <param name="isTemplate">Whether or not requested Job is a Template.</param>
        /// <param name="scriptID">Script ID</param>
        /// <returns>PhysicalPath of requested Script name for the Job.</returns>
        string GetScriptPath(string jobName, bool isTemplate, string scriptID);
		
        /// <summary>
        /// Retrieves the PhysicalPath of a Job-name against the jobName given and Template value combination.
        /// </summary>
        /// <param name="jobName">Name of Job for which physical path is to be processed.</param>
        /// <param name="isTemplate">Whether or not requested Job is a Template.</param>
        /// <returns>PhysicalPath of requested Job.</returns>
        string GetJobPath(string jobName, bool isTemplate);
		
		/// <summary>
		/// Renames a Job and consequently all the Batches, which are derived from that Job.
		/// For the <u>Job Rename</u> it selects all the records where sj_d file is sorted against its LastWriteTime in descending order.
		/// It derives the Job PhysicalPath for which, a rename operation is needed to be performed.
		/// The above PhysicalPath is derived from the concat of \ScanJobs\Profiles\ScanJobs\<Old Job Name> to the jobbatchesPath variable passed in.
		/// Then it performs a renaming of old job name with new one.
		/// Following are the order in which job related artifacts get renamed,
        /// 1. Job's metaData file get renamed to the new job name.
        /// 2. Job's scripts get renamed to the new job name.
        /// 3. All the below operations are being done for job's each batch, the job could hold.
        /// 3.1 Job Header section in the main job-profile for each Job needs to be processed and needs to be replaced these many time as many batches with a <old-job-name>.<batch-number>.
        /// 3.2 Utilities section in the main job-profile for each Batch needs to be processed and needs to be replaced these many time as many batches with a <old-job-name>.<batch-number>.
        /// 3.3 Master Tiff file is being renamed to <new-job-name>
        /// 3.4 Corresponding OutputImage file is being renamed to <new-job-name>
        /// 3.5 Corresponding TXT File is being renamed to <new-job-name>
        /// 3.6 Corresponding Thumbnail file is being renamed to <new-job-name>
        /// 3.7 Transactionlog file is being renamed to <new-job-name>
        /// 3.8 Batch's JobSession is updated with the new job name and corresponding Job Start time.
		/// </summary>
		/// <param name="jobName">Old Job name to be used.</param>
		/// <param name="jobBatchesPath">Physical path of Job-Batches.</param>
		/// <param name="newJobName">New Job name to be processed for.</param>
		void RenameJob(string jobName, string jobBatchesPath, string newJobName);
		
		/// <summary>
		/// Deletes all the batches of a Job and consequently the job-profile and finally the upper job-name folder
		/// </summary>
		/// <param name="jobName">Job name</param>
		/// <param name="jobBatchesPath">Job-Batches physical path</param>
		/// <param name="template">true for Template, false for regular Jobs</param>
		void DeleteJob(string jobName, string jobBatchesPath, bool template);
		
		/// <summary>
		/// Deletes a Job or Template's associated Job-Profile
		/// </summary>
		/// <param name="jobName">Job or Job Template Name</param>
		/// <param name="isTemplate">isTemplate is true for a Templaate or false for Job-Profile</param>
		void DeleteJobProfile(string jobName, bool isTemplate);
		
		/// <summary>
		/// Creates a snapshot of a Job from the given job data.
		/// </summary>
		/// <param name="args">Job whose snapshot is being created.</param>
		/// <param name="jobData">Data of the snapshot.</param>
        void CreateJobSnapshot(JobMetaDataArgs args, Stream jobData);

        /// <summary>
        /// Checks whether or not a PusheToExcel Snapshot file already exists in PushToExcelsnapshot folder or not.
        /// </summary>
        /// <param name="jobName">JobName for which the SnapShot folder PhysicalPath should be attached to.</param>
        /// <param name="snapName">SnapShotName for which corresponding PhysicalPath needs to be searched for.</param>
        /// <returns>true/false</returns>
        bool JobSnapshotExists(string jobName, string snapName);

        /// <summary>
        /// Removes the snapshot that JobSnapshotExists looks up, keyed by the same job name and
        /// snapshot name pair.
        /// </summary>
        void DeleteJobSnapshot(string jobName, string snapName);

        /// <summary>
        /// In the Input paramter a Job is being opened and in one of its elements the jobbatchesPath is found pointing to a wrong location.
        /// Accordingly save-as from one profile to another, the batches need to be set to its corresponding folder.
        /// This function tries to establish that timely task related to a Job-Profile for all its level.
        /// jobbatchesPath is retrieved from the DOM with respect to the JobHeader element.
        /// </summary>
        /// <param name="jobsBatchesPath">PathName for a Job's specific Batch folder path.</param>
        void ValidateJobName(string jobsBatchesPath, string jobName, bool isTemplate);

        /// <summary>
        /// For a moment the function just verifies whether or not a renamed Job name is unique or not.
        /// </summary>
        /// <param name="newName">New joabName String</param>
        /// <param name="jobsBatchesPath">New Job name Physical Path</param>
        void VerifyRenameJob(string newName, string jobsBatchesPath);

		/// Brings a backup of all the three Predefined Job Templates, (Folders, Collection Summary and Documents). all the way back to where they are originally shipped with in installation tool.
		/// It deletes the three existing ScanTemplates->PD_Jobname(1/2/3) folders and makes copy of them onto installation TEMP folder and syncs it with the Server's ScanTemplates Folder path and paste it back over there.
		void RestorePredefinedJobs();
		
		/// <summary>
		/// Brings a backup of all the three Predefined Job Templates, (Folders, Collection Summary and Documents). all the way back to where they are originally shipped with in installation tool.
		/// It deletes the three existing ScanTemplates->PD_Jobname(1/2/3) folders and makes copy of them onto installation TEMP folder and syncs it with the Server's ScanTemplates Folder path and paste it back over there.
		/// </summary>
		void RestorePredefinedJobTemplates();

		/// <summary>
		/// Gets the zonal sample for requested job if zonal sample file exits in DB.
		/// </summary>
		/// <param name="jobName">Requested job name</param>
		/// <param name="isTemplate"></param>
		/// <returns></returns>
		Stream GetJobZonalSample(string jobName, bool isTemplate, string jobZonalSampleName);

		/// <summary>
		/// Saves the zonal sample to DB file is not exits it inserts a new record otherwise it updates the exiting record.
		/// </summary>
		/// <param name="jobName">Requested job name</param>
		/// <param name="isTemplate"></param>
		void SaveJobZonalSample(string jobName, bool isTemplate, string jobZonalSampleName, Stream jobZonalSampleStream);

		/// <summary>
		/// Removes zonal sample for requested job if zonal sample file exits in DB
		/// </summary>
		/// <param name="jobName">Requested job name</param>
		/// <param name="isTemplate"></param>
		void DeleteJobZonalSample(string jobName, bool isTemplate, string jobZonalSampleName);

		/// <summary>
		/// Removes all zonal sample files for the requested job if the zonal sample file exits in DB
		/// </summary>
		/// <param name="jobName">Requested job name</param>
		/// <param name="isTemplate"></param>
		void DeleteJobZonalSamples(string jobName, bool isTemplate);

		#endregion
	}
}
