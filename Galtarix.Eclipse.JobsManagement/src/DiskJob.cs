/*
 * Keeps one capture job's metadata in memory (header, profile, per-workstation session, scan
 * settings and index fields) together with its list of batches, and moves that state to and from
 * job storage. The creating constructor, Load and LoadHeader build an instance; Open and the Close
 * overloads bracket a working session, while Save, SaveJobSession, SaveAs and snapshots serialize
 * the parts chosen by JobMetaData flags through GetDataStreams and SaveDataStreams. Folder-scan
 * and scan profile values move between ScanSettings, the session's LocalScannersSettings and two
 * in-memory copies, so that shared settings and each workstation's settings stay apart. Index
 * fields live in two parallel lists that every edit keeps in the same order. The batch list has
 * its own lock, separate from the one used for metadata saves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CabLibCom;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.JobsManagement.Data;
using Galtarix.Eclipse.Scripting.NetScript;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.VRS.UI.Common.DatabaseLookup;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.JobsManagement
{
	/// <summary>
	/// A new instance starts with default metadata objects and a null batch list. Only the creating
	/// constructor, Load or LoadHeader assign _batches, so batch members need one of those to run
	/// first.
	/// </summary>
	public class DiskJob : IJob
	{
		#region Constant

		/// <summary>
		/// Upper bound for generated index field IDs. GenerateFieldID goes back to 0 once the
		/// counter reaches it, so IDs stay inside the positive int range.
		/// </summary>
		private const int MAX_FIELD_ID = 2000000000;
		
		#endregion

		#region UpdateTags
		/// <summary>
		/// Last index field ID handed out. -1 means none yet, so the first GenerateFieldID call
		/// yields 0. InitIndexFieldIDs recomputes it from loaded fields.
		/// </summary>
		private int m_CurrentFieldID = -1;
		#endregion

		#region Fields

		/// <summary>
		/// Set by the creating constructor, Load, LoadHeader and ReloadJobSettings. It selects
		/// template storage in JobPath and Save, gives new templates JobID 0 in Init, and keeps
		/// Save() from clearing IsChanged.
		/// </summary>
		bool	_isTemplate = false;
		/// <summary>
		/// Tracks changes to the job itself. The profile and scan settings keep their own flags,
		/// which IsChanged combines with this one.
		/// </summary>
		bool	_isChanged = false;

		private	JobHeader		_jobHeader = new JobHeader ();
		private JobProfile		_jobProfile = new JobProfile ();
		private JobSession		_sessionInfo = new JobSession ();
		private	JobScanSettings	_scanSettings = new JobScanSettings ();

		/// <summary>
		/// Serializes metadata reads and writes: ReloadJobSettings, SaveJobSession, Save and
		/// CreateJobSnapshot each run their whole body under it.
		/// </summary>
		private	object m_lock = new object();
        /// <summary>
        /// Guards _batches. C# locks are reentrant, so GetBatch can be called from code that
        /// already holds this lock, as UpdateBatchList and RemoveBatch do.
        /// </summary>
        private object m_BatchListLock = new object();

		/// <summary>
		/// Null until the creating constructor, Load or LoadHeader assigns an empty list.
		/// RefreshBatchesList and UpdateBatchList fill it from storage, and AddBatch and NewBatch
		/// insert in name order.
		/// </summary>
		private List<DiskBatch>	_batches = null;
		private	DiskBatch		_currentBatch = null;
		/// <summary>
		/// Parallel to Profile.IndexFields. Every add, remove and move touches both lists at the
		/// same index, and GetDataStreams rebuilds the profile's list from this one before writing.
		/// </summary>
		private List<IndexField> _indexFields = new List<IndexField>();
        internal List<string> _deletedScriptIDs = new List<string>();

        /// <summary>
        /// This workstation's folder-scan and scan profile values, copied from the session in Open,
        /// Close and Save. They are written back over ScanSettings after Open, each Save and each
        /// reload, so the in-memory settings show local values.
        /// </summary>
        private LocalScannersSettings m_LocalScannersSettings = new LocalScannersSettings();
        /// <summary>
        /// Passed to Session.CopySettings in Open. Save pushes whatever it holds into ScanSettings
        /// just before serializing, so the stored shared settings carry these values instead of the
        /// workstation's own.
        /// </summary>
        private LocalScannersSettings m_SharedLocalScannersSettings = new LocalScannersSettings();

        /// <summary>
        /// One instance serves all fields. InitODBCDefaultValues resets its ODBC state for each
        /// lookup field, and ContainsBarcodes uses it to inspect each field's default.
        /// </summary>
        public DefaultIndexValue DefaultIndexValue = new DefaultIndexValue();
		#endregion

		#region Properties
		
		public bool IsChanged
		{
			get
			{
				// True when the job, its profile or its scan settings report a change. The setter
				// writes the same value to all three flags, so assigning false after a save clears
				// every source at once.
				if ((!_isChanged) && (! Profile.IsChanged) && (! Settings.IsChanged)) return false;
				return true;
			}
			set
			{
				_isChanged = value;
				Profile.IsChanged = value;
				Settings.IsChanged = value;
			}
		}

		public JobHeader Header
		{
			get { return _jobHeader; }
			set { _jobHeader = value; }
		}

		public JobProfile Profile
		{
			get { return _jobProfile; }
			set	
			{
				// Replacing the profile marks the job changed. Load and ReloadJobSettings assign
				// through this setter, so a freshly loaded job reports IsChanged until something
				// sets it false.
				_jobProfile = value;
				_isChanged = true;
			}
		}

		public JobSession Session
		{
			get { return _sessionInfo; }
			set { _sessionInfo = value; }
		}

		public JobScanSettings Settings
		{
			get { return _scanSettings; }
			set	
			{
				// As with Profile, assigning new scan settings marks the job changed.
				_scanSettings = value;
				_isChanged = true;
			}
		}

		public string Name
		{
			get { return Profile.Name; }
			// The name lives in the profile, so assigning a new Profile also changes Name. Load
			// and ReloadJobSettings therefore set it again afterwards.
			set	{ Profile.Name = value;	}
		}

		public bool IsOpened
		{
			get; set;
		}

        /// <summary> // MDK - 2590
        /// Specified the User who is responsible for this Job
        /// Valid for Opened DiskJob Objects only (IsOpened == true)
        /// </summary>
        public string UserName
        {
            get { return Profile.UserName; }
            set { Profile.UserName = value; }
        }

        public string Language
        {
            get { return Profile.Language; }
            set { Profile.Language = value; }
        }

        public DateTime LastWriteTime
        {
            get { return Header.LastWriteTime; }
            set { Header.LastWriteTime = value; }
        }

        public ReadOnlyCollection<DiskBatch> Batches
        {
            get
            {
                lock (m_BatchListLock)
                {
                    // AsReadOnly wraps the live list instead of copying it, so the lock only
                    // covers creating the wrapper. Enumeration happens outside the lock; callers
                    // that need a fixed set copy it first, as UpdateBatchList does.
                    return _batches.AsReadOnly();
                }
            }
        }

		/// <summary>
		/// Set only by OpenBatch. It is cleared by CloseBatch, DeleteBatch and OpenBatch with an
		/// empty name, and RefreshBatchesList keeps the same object in the rebuilt list.
		/// </summary>
		public DiskBatch CurrentBatch
		{
			get { return _currentBatch; }
		}

		public string CurrentBatchName
		{
			get	
			{
				if (_currentBatch != null)
					return _currentBatch.Header.BatchName;
				else
					return string.Empty;
			}
		}

        public int BatchCount
        {
            get
            {
                // While the job is open the live batch list is the source and the header value is
                // refreshed from it. When closed, the stored header count is returned unchanged.
                if (this.IsOpened)
                    Header.BatchCount = _batches.Count;
                return Header.BatchCount;
            }
            set { Header.BatchCount = value; }
        }

		public int DocumentCount
		{
			get
			{
				// For an open job with a current batch, the current batch's documents are added to
				// the header figure. Example: header 40 and current batch 5 give 45; a closed job
				// returns 40.
				if ((!IsOpened) || (CurrentBatch == null))
					return Header.DocumentCount;

				return Header.DocumentCount + CurrentBatch.DocumentCount;
			}
			set { Header.DocumentCount = value;	}
		}

		public int PageCount
		{
			get
			{
				// Same rule as DocumentCount, applied to pages.
				if ((!IsOpened)|| (CurrentBatch == null))
					return Header.PageCount;

				return Header.PageCount + CurrentBatch.PageCount;
			}
			set { Header.PageCount = value; }
		}

		public IndexField[] IndexFields
		{
			get { return _indexFields.ToArray(); }
			set
			{
				// Both lists are replaced with new ones built from value in the same order,
				// keeping the parallel-list rule. value must not be null, and the job is marked
				// changed.
				_indexFields = new List<IndexField>();
				Profile.IndexFields = new List<IndexFieldInfo>();

				_indexFields.AddRange(value);
				foreach(IndexField indexField in value)
				{
					Profile.IndexFields.Add(indexField.IndexFieldInfo);
				}

                _isChanged = true;
			}
		}

		IIndexField[] IJob.IndexFields
		{
			get	{ return this.IndexFields; }
		}
        /// <summary>
        /// Builds a new collection on every read by casting each field to
        /// Galtarix.EclipseModule.IndexField. Adding to or removing from the returned collection
        /// does not affect this job's list.
        /// </summary>
        public Galtarix.EclipseModule.IndexFields EclipseModuleIndexFields
        {
            get
            {
                IndexFields eclipseIndexFields = new IndexFields();
                foreach(IndexField indexField in this.IndexFields)
                {
                    eclipseIndexFields.Add((Galtarix.EclipseModule.IndexField)indexField);
                }
                return eclipseIndexFields;
            }
        }

		public IndexField CurrentIndexField
		{
			get
			{
				// Returns null instead of throwing when the stored position is outside the list.
				// This is the case for an empty list, where the setter leaves the position at 0.
				if (CurrentIndexFieldPosition >= _indexFields.Count || CurrentIndexFieldPosition < 0) return null;
				return this.IndexFields[CurrentIndexFieldPosition];
			}
		}

		/// <summary>
		/// Returns the first DB Looup Index Field found,
		///	or null if none exists
		/// </summary>
		public IndexField DbLookupIndexField
		{
			get
			{
				// Returns the first field of type DatabaseLookup in list order; any later lookup
				// fields are never returned here.
				foreach (IndexField index in this.IndexFields)
				{
					if (index.FieldType == IndexFieldInfo.Type.DatabaseLookup)
					{
						return index;
					}
				}
				return null;
			}
		}

		public int CurrentIndexFieldPosition
		{
			get	{ return Profile.CurrentIndexFieldPosition;	}
			set
			{
				// Out-of-range values, including -1 and any value on an empty list, are stored as
				// 0 instead of being rejected. Example: with 3 fields, setting 5 stores 0 and
				// setting 2 stores 2.
				if (value >= _indexFields.Count || value < 0)
				{
					Profile.CurrentIndexFieldPosition = 0;
					return;
				}
				Profile.CurrentIndexFieldPosition = value;
			}
		}

        public ReleaseScriptData CurrentReleaseScriptData
        {
            get
            {
                // Through GetReleaseScriptData, reading this adds an entry for the current script
                // id to the profile when none exists.
                return GetReleaseScriptData(Profile.CurrentReleaseScriptId);
            }
        }

		public string JobPath
		{
			get
			{
				// Depends on _isTemplate, so the same name resolves to either a job path or a
				// template path.
				return Storage.GetJob(StorageMode.Database).GetJobPath(Name, _isTemplate);
			}
		}

		public string JobBatchesPath()
		{
            // Built from the header's jobs batches root plus the job name. RefreshBatchesList,
            // UpdateBatchList, NewBatch and RenameBatch compute the same path themselves.
            return Eclipse.EclipseStorage.Shared.Paths.JobBatchesPath(Header.JobsBatchesPath,Name);
		}
		#endregion

		internal void SetJobsBatchesPath(string newJobsBatchesPath)
		{
			// The old registration is removed using the current name and path before the header
			// takes the new path. Swapping the two steps would remove the new path instead.
			Storage.GetJob(StorageMode.Database).RemoveJobBatchesPath(Name,Header.JobsBatchesPath);
			this.Header.JobsBatchesPath = newJobsBatchesPath;
		}

		#region StaticMethods

        private static string BatchesPathFromProfile(string jobName)
        {
            try
            {
                // Loads the whole stored job only to read its batches path, with errors not shown.
                // A ToolkitException wrapping DeserializationVersionMismatchException yields an
                // empty path; any other failure is rethrown.
                DiskJob diskJob = Load(jobName, false, null, true);
                return diskJob.JobBatchesPath();
            }
            catch (ToolkitException ex)
            {
                if (ex.InnerException is DeserializationVersionMismatchException)
                {
                    return string.Empty;
                }
                else
                {
                    throw;
                }
            }
        }

        public static bool IsEmpty(string jobName)
        {
            // Checks the batches path stored with the named job, not this instance's header, so it
            // works for jobs that are not loaded. For a job stored in a mismatched version,
            // storage receives an empty path.
            return Storage.GetJob(StorageMode.Database).IsJobEmpty(BatchesPathFromProfile(jobName));
        }

		public bool IsEmpty()
		{
			// Reads the stored job of this name, so unsaved changes to this instance's batches
			// path play no part.
			return IsEmpty(Name);
		}

        ~DiskJob()
        {
        }

		#endregion

		#region Constructors

		/// <summary>
		/// Leaves _batches null. Load and LoadHeader use it and then fill the remaining state.
		/// </summary>
		public DiskJob()
		{
		}

		/// <summary>
		/// Use this Constructor to initialize DiskJob objects when they are created
		/// </summary>
		/// <param name="jobsBatchesRootPath">Job's Batches root path where the job will be saved</param>
		/// <param name="jobName">Job name</param>
        /// <param name="isTemplate">is template job </param>
		public DiskJob(string jobsBatchesRootPath, string jobName, bool isTemplate)
		{
            // Set before Init because Init reads it to decide whether to acquire a job ID.
            _isTemplate = isTemplate;
			// Rejects a name already in storage before any defaults are built or a job ID is
			// taken.
			if (Storage.GetJob(StorageMode.Database).JobExists(jobName, isTemplate))
			{
                Dictionary<JobExceptionParamEnum, object> excParms = new Dictionary<JobExceptionParamEnum, object>();
                excParms.Add(JobExceptionParamEnum.JobName, jobName);
				throw ExceptionFactory.CreateException(JobExceptionEnum.Job_AlreadyExists, excParms);
			}

			Init(jobsBatchesRootPath, jobName, isTemplate);
		}

		/// <summary>
		/// Validates the batches path the new job will use under the template's jobs batches root.
		/// Storage then copies the template under the new name, and the copy is loaded, linked to
		/// the template by name, given a job ID and saved.
		/// </summary>
		public static DiskJob FromTemplate(string jobName, DiskJob template)
		{
            // Make sure we dont overwrite files from template job
            Storage.GetBatch(StorageMode.Database).ValidateBatchesPath(
                jobName, 
                Eclipse.EclipseStorage.Shared.Paths.JobBatchesPath(Eclipse.EclipseStorage.Shared.Paths.JobsBatchesPath(template.Header.JobsBatchesPath),jobName), 
                BatchHeader.DefaultBatchName);

            Storage.GetJob(StorageMode.Database).NewJobFromTemplate(jobName, template.Name);
            
			// It is necessary to load before set new Name and JobID,
			// applies to standalone mode when job and template are the same
			DiskJob job = DiskJob.Load(jobName, false, null, true);

			job.Profile.Template = template.Name;
			// Templates are stored with JobID 0, so the copy gets its own ID from the workflow
			// service before its first save.
			job.Header.JobID = BatchWorkflowClient.AcquireJobID();

			job.Save();
			return job;
		}
		#endregion

		#region Job Initialization

		private void Init(string jobsBatchesRootPath, string jobName, bool isTemplate)
		{
			Header.JobName	= jobName;
			// Templates keep JobID 0; only real jobs draw an ID from the workflow service.
			Header.JobID	= this._isTemplate ? 0 : BatchWorkflowClient.AcquireJobID();
			IsOpened		= false;
			Name			= jobName;				// Profile
			UserName		= string.Empty;			// Profile

			// Stores the jobs batches root; JobBatchesPath later appends the job name to it.
			Header.JobsBatchesPath = Eclipse.EclipseStorage.Shared.Paths.JobsBatchesPath(jobsBatchesRootPath);
			_batches		= new List<DiskBatch>();
			_currentBatch	= null;

			// Defaults
            Session.ThumbnailDisplaySize = EclipseTools.AppSettingsManager.GetInstance().DefaultThumbnailDisplaySize;
			// Fixed default release script id; CurrentReleaseScriptData creates data for it on
			// first read.
			Profile.CurrentReleaseScriptId = new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}");

			// Only a session without a zoom mode gets defaults: fit-all at a scale of 100.
			if (Session.SingleImageViewer_ZoomMode == EclipseZoomMode.None)
			{
				Session.SingleImageViewer_ZoomMode = EclipseZoomMode.FitAll;
				Session.SingleImageViewer_ZoomScale = 100;
			}
			// Can throw when no scanner is chosen; nothing has been saved at that point.
			Init_JobsScanSettings();

			// Checked a second time, after the scanner settings step and right before the first
			// Save. A name that now exists aborts creation with Job_AlreadyExists.
			if (Storage.GetJob(StorageMode.Database).JobExists(jobName, isTemplate))
			{
				Dictionary<JobExceptionParamEnum, object> excParms = new Dictionary<JobExceptionParamEnum, object>();
				excParms.Add(JobExceptionParamEnum.JobName, jobName);
				throw ExceptionFactory.CreateException(JobExceptionEnum.Job_AlreadyExists, excParms);
			}
			
			// Persists the new job at once. For a non-template, nothing is written when CanSave is
			// false.
			this.Save();
		}

		public void Init_JobsScanSettings()
		{
			ScanStatus scanStatus = ScanStatus.None;
			// The scan manager creates the job's scanner settings and reports the outcome in
			// scanStatus.
			JobSettings jobSettings = EclipseScanManager.GetInstance().EScanSettingsManager.JobsSettings_Create(out scanStatus);
            //if no scanner is found or user presses cancel ...
			if (string.IsNullOrEmpty(EclipseScanManager.GetInstance().ReservedScannerName))
			{
				// With no reserved scanner, a cancelled choice raises NoScannerSelected, and any
				// status other than ScannerInUse raises JobSettingsNotLoaded. ScannerInUse lets
				// the created settings through, and with a reserved scanner the status is not
				// checked at all.
				if (scanStatus == ScanStatus.Canceled)
				{
					throw ExceptionFactory.CreateException(JobExceptionEnum.NoScannerSelected);
				}
				else if (scanStatus != ScanStatus.ScannerInUse)
				{
					throw ExceptionFactory.CreateException(JobExceptionEnum.JobSettingsNotLoaded);
				}
			}
			Settings.ScanSettings = jobSettings;
		}

        public void InitODBCDefaultValues(bool ignoreShowError)
        {
            // Only DatabaseLookup fields are handled. For each, the shared ODBC default state is
            // reset, and if the field has a data source with an active table and a schema can be
            // generated, the field builds its ODBC default. Any exception clears that field's
            // DataSource, and the loop continues with the next field.
            foreach (IndexField indexField in _indexFields)
            {
                try
                {
                    if (indexField.FieldType == IndexFieldInfo.Type.DatabaseLookup)
                    {
                        DefaultIndexValue.ResetOdbc();
                        if (indexField.DataSource != null && indexField.DataSource.ActiveTable != null)
                        {
                            //D2_trainODBCDataSource - this call is to check if the data can be fetched from odbc
                            if (DataObjectController.Instance().GenerateTableSchema(indexField.DataSource, indexField.DataSource.ActiveTable, ignoreShowError)) // MDK - 2637
                            {
                                indexField.CreateDefaultValueOdbc();
                            }
                        }
                    }
                }
                catch
                {
                    indexField.DataSource = null;
                }
            }
		}
		#endregion

		#region IndexFields

		/// <summary>
		/// Wraps each stored info in a new IndexField, keeping the order, so _indexFields matches
		/// the loaded profile.
		/// </summary>
		private List<IndexField> GetIndexFields(List<IndexFieldInfo> indexFieldsInfo)
		{
			List<IndexField> indexFields = new List<IndexField>();
			foreach (IndexFieldInfo indexFieldInfo in indexFieldsInfo)
			{
				IndexField indexField = new IndexField(indexFieldInfo);
				indexFields.Add(indexField);
			}
			return indexFields;
		}

		/// <summary>
		/// Reverse of GetIndexFields; GetDataStreams uses it to rebuild Profile.IndexFields from
		/// _indexFields before writing.
		/// </summary>
		private List<IndexFieldInfo> GetIndexFieldsInfo(List<IndexField> indexFields)
		{
			List<IndexFieldInfo> indexFieldsInfo = new List<IndexFieldInfo>();
			foreach (IndexField field in indexFields)
			{
				indexFieldsInfo.Add(field.IndexFieldInfo);
			}
			return indexFieldsInfo;
		}
		#endregion

		#region Job Managment

		internal void ReloadJobSettings(bool withoutJobSession, bool isTemplate, bool ignoreShowError)
		{
            // Rereads profile, header, scan settings and index fields, and optionally the session
            // and validation script, into this instance under the metadata lock. It follows the
            // same order as Load but does not replace the object, so batch state is kept.
            lock (m_lock)
            {
                JobMetaDataArgs args = new JobMetaDataArgs(Name, isTemplate);
                args.WorkStation = Session.Workstation;
            
                // Job Name changed after deserialize, so we need to replace it
                string jobName = Name;
            
                // Profile
                args.Type = JobMetaData.Profile;
                using (Stream profileStream = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobMetaData(args))
                    Profile = Eclipse.EclipseStorage.Metadata.JobProfile.Load(profileStream);
                Name = jobName;

                // Header
                args.Type = JobMetaData.Header;
                using (Stream headerStream = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobMetaData(args))
                    Header = JobHeader.Load(Name, headerStream, true);

                // ScanSettings
                args.Type = JobMetaData.ScanSettings;
                using (Stream scanSettingStream = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobMetaData(args))
                    Settings = JobScanSettings.Load(scanSettingStream);

                // IndexFields
                _indexFields = GetIndexFields(Profile.IndexFields);
                // Recomputes the field ID counter from the reloaded fields, so new fields continue
                // after the highest stored ID.
                InitIndexFieldIDs(_indexFields);

                // Session
                if (!isTemplate && !withoutJobSession)
                {
                    // The session is read only for jobs, not templates, and only when the caller
                    // asks for it. Any failure while reading leaves a new empty session.
                    try
                    {
                        /* if the workstationname is same as that of other workstation, then get the corresponding session data 
                           for the workstation and then assign this to this sessionobject.
                           If the session doesnot get assigned then assign with a new instance of Jobsession object
                        */
                        args.Type = JobMetaData.Session;
                        using (Stream sessionStream = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobMetaData(args))
                            Session = JobSession.Load(sessionStream);
                    }
                    catch
                    {
                        Session = null;
                    }
                    if (Session == null)
                    {
                        Session = new JobSession();
                    }
                }
                _isTemplate = isTemplate;

                // Only the first validation script is handled, and only when storage reports
                // stored data for its id.
                if (this.Profile.ValidationScripts.Count > 0 && Storage.GetJob(StorageMode.Database).ValidationScriptExists(Name, isTemplate, Profile.ValidationScripts[0].ScriptID))
                {
                    args.Type = JobMetaData.ValidationScript;
                    args.ScriptID = Profile.ValidationScripts[0].ScriptID;
                    using (Stream scriptStream = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobMetaData(args))
                    {
                        UpdateValidationScript(Profile.ValidationScripts[0].ScriptID, scriptStream, args, ignoreShowError);
                    }
                }

                // After a reload, this workstation's folder-scan and profile values are laid over
                // the shared scan settings, the same step Save ends with. Empty lists leave the
                // loaded values in place.
                if (this.Settings.ScanSettings != null)
                {
                    if (m_LocalScannersSettings.FolderScan != null)
                    {
                        this.Settings.ScanSettings.FolderScan = m_LocalScannersSettings.FolderScan.Clone();
                    }
                    if (m_LocalScannersSettings.IsScanProfileAPredefined.Count > 0)
                    {
                        this.Settings.ScanSettings.SetIsScanProfileAPredefined(m_LocalScannersSettings.IsScanProfileAPredefined);
                    }
                    if (m_LocalScannersSettings.ScanProfileNameList.Count > 0)
                    {
                        this.Settings.ScanSettings.SetScanProfileNameList(m_LocalScannersSettings.ScanProfileNameList);
                    }
                }
            }
		}

		internal void UpdateValidationScript(string scriptID, Stream scriptStream, JobMetaDataArgs args, bool ignoreShowError)
		{
            // A null stream means there is no script data, so nothing is extracted.
            if (scriptStream == null)
            {
                return;
            }

            try
            {
                try
                {
                    // Decides whether the stored CAB must be written out and extracted again. In
                    // standalone mode, a session without a script record takes the profile's
                    // record and skips extraction; in other modes the same case forces extraction.
                    // In both modes, equal LastWriteTime values in profile and session mean the
                    // extracted copy is current, and unequal ones mean it must be refreshed.
                    bool scriptUpdateRequired = true;

                    if (Storage.AppMode == AppMode.Standalone)
                    {
                        if (Session.ValidationScripts.Count <= 0)
                        {
                            Session.ValidationScripts.Add(Profile.ValidationScripts[0]);

                            scriptUpdateRequired = false;
                        }
                        //If the jobprofile.xml lastwritetime is != sessioninfo.lastwritetime
                        else if (Profile.ValidationScripts[0].LastWriteTime == Session.ValidationScripts[0].LastWriteTime)
                            scriptUpdateRequired = false;
                    }
                    else
                    {
                        if (Session.ValidationScripts.Count <= 0)
                        {
                            Session.ValidationScripts.Add(Profile.ValidationScripts[0]);
                            scriptUpdateRequired = true;
                        }
                        //If the jobprofile.xml lastwritetime is != sessioninfo.lastwritetime
                        else if (Profile.ValidationScripts[0].LastWriteTime == Session.ValidationScripts[0].LastWriteTime)
                            scriptUpdateRequired = false;
                    }

                    // Scripts are extracted into a folder named after the script id under the
                    // scripts path; GetDataStreams compresses the same folder.
                    string extractionDir = string.Format(@"{0}\{1}", Eclipse.EclipseStorage.Storage.StorageInfo.ScriptsPath, Profile.ValidationScripts[0].ScriptID);

                    // For jobs, a missing extraction folder forces extraction whatever the
                    // timestamps say; templates are not extracted for this reason alone.
                    if (!Directory.Exists(extractionDir) && !args.IsTemplate)
                        scriptUpdateRequired = true;
                    if (scriptUpdateRequired)
                    {
                        // Any old CAB file is removed, the stream is written to a CAB named from
                        // scriptID and decompressed into the folder. The CAB is then deleted, and
                        // a failure to delete it is ignored.
                        string destScriptPath = Paths.ScriptCABFullName(Eclipse.EclipseStorage.Storage.StorageInfo.ScriptsPath, scriptID);
                        if (File.Exists(destScriptPath))
                        {
                            File.Delete(destScriptPath);
                        }
                        StreamExts.SaveStreamToFile(scriptStream, destScriptPath, false);

                        ICab cab = new Cab();
                        cab.DecompressFolder(destScriptPath, extractionDir);
                        try
                        {
                            File.Delete(destScriptPath);
                        }
                        catch { }
                    }
                }
                catch (Exception exception)
                {
                    // Any extraction failure is rethrown as a Validation_Extraction error carrying
                    // the original message.
                    Dictionary<ValidationScriptExceptionParamEnum, object> excParms = new Dictionary<ValidationScriptExceptionParamEnum, object>();
                    excParms.Add(ValidationScriptExceptionParamEnum.InnerExceptionMessage, exception.Message);
                    throw ExceptionFactory.CreateException(ValidationScriptExceptionEnum.Validation_Extraction, excParms);
                }
            }
            catch (Exception ex)
            {
                // The outer handler swallows every error, so callers never see an exception from
                // this method. A message box appears only when errors are to be shown and the
                // error is an EclipseCommonException with code 599; every error is logged.
                if (!ignoreShowError)
                {
                    if (ex is EclipseCommonException && (ex as EclipseCommonException).ErrorCode == 599)
                    {
                        EclipseMessageBox.ShowError(ex.Message);
                    }
                }
                LogManager.GetInstance().Log(this, ex, LogLevel2.Error);
            }
		}

        internal void UpdateZonalSamples(List<IndexFieldInfo> indexfields, bool isTemplate)
        {
            // Does nothing in standalone mode.
            if (Storage.AppMode == AppMode.Standalone)
            {
                return;
            }

            // Continues past the check below only when the profile has OCR settings with
            // TemplateZones set; in every other case the method returns there. SaveZonalSamples
            // uses the same condition.
            bool updateZonalSamples = true;

            if (this.Profile.OCRSettings != null && this.Profile.OCRSettings.TemplateZones)
            {
                updateZonalSamples = false;
            }

            if (updateZonalSamples)
            {
                return;
            }

            if (indexfields.Count > 0)
            {
                // Local folder for the job's zonal sample images under the jobs path. Its files
                // are deleted first, ignoring failures, and the folder is not created here.
                string gzdirpath = Paths.JobZonalSamplesPath(Paths.JobPath(Eclipse.EclipseStorage.Storage.StorageInfo.JobsPath, Name));

                if (Directory.Exists(gzdirpath))
                {
                    string[] files = Directory.GetFiles(gzdirpath);

                    foreach (string file in files)
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch
                        {
                        }
                    }
                }

                foreach (IndexFieldInfo indexfield in indexfields)
                {
                    if (indexfield.ZoneInfo != null && (!(string.IsNullOrEmpty(indexfield.ZoneInfo.Image))))
                    {
                        try
                        {
                            // Each field with a zone image name is fetched from storage by file
                            // name; a Stream.Null result skips that field.
                            using (Stream s = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobZonalSample(Name, isTemplate, Path.GetFileName(indexfield.ZoneInfo.Image)))
                            {

                                // Check if the stream is empty
                                if (Stream.Null == s)
                                {
                                    continue;
                                }


                                // The image is saved locally, its security file is updated, and
                                // the field's Image becomes the short-path form of the local copy.
                                // Any error is logged and the loop moves on to the next field.
                                string fullpath = Path.Combine(gzdirpath, Path.GetFileName(indexfield.ZoneInfo.Image));
                                if (File.Exists(fullpath))
                                {
                                    File.Delete(fullpath);
                                }
                                StreamExts.SaveStreamToFile(s, fullpath, false);

                                Galtarix.VRS.UI.Common.Tools.Utilities.UpdateSecurityFile(fullpath);
                                fullpath = Galtarix.VRS.UI.Common.Tools.Utilities.ToShortPathName(fullpath);
                                indexfield.ZoneInfo.Image = fullpath;
                            }
                        }
                        catch (Exception exc)
                        {
                            LogManager.GetInstance().Log(this, exc, LogLevel2.Error);
                        }
                    }
                }
            }
        }

        internal void SaveZonalSamples(List<IndexFieldInfo> indexfields, bool isTemplate)
        {
            if (Storage.AppMode == AppMode.Standalone)
            {
                return;
            }

            bool saveZonalSamples = true;

            if (this.Profile.OCRSettings != null && this.Profile.OCRSettings.TemplateZones)
            {
                saveZonalSamples = false;
            }

            if (saveZonalSamples)
            {
                return;
            }

            if (indexfields.Count > 0)
            {
                try
                {
                    // All stored samples of the job are deleted before uploading, so storage then
                    // holds only the images that exist on disk now. A failed delete is logged and
                    // uploads still go ahead.
                    Storage.GetJob(StorageMode.Database).DeleteJobZonalSamples(this.Name, isTemplate);
                }
                catch (Exception exc)
                {
                    LogManager.GetInstance().Log(this, exc, LogLevel2.Error);
                }

                foreach (IndexFieldInfo indexfield in indexfields)
                {
                    // Only fields whose image file exists locally are uploaded, under the image's
                    // file name; each failure is logged and skipped.
                    if (indexfield.ZoneInfo != null && (!(string.IsNullOrEmpty(indexfield.ZoneInfo.Image))) && File.Exists(indexfield.ZoneInfo.Image))
                    {
                        try
                        {
                            using (Stream s = new FileStream(indexfield.ZoneInfo.Image, FileMode.Open))
                                Storage.GetJob(StorageMode.Database).SaveJobZonalSample(Name, isTemplate, Path.GetFileName(indexfield.ZoneInfo.Image), s);
                        }
                        catch (Exception exc)
                        {
                            LogManager.GetInstance().Log(this, exc, LogLevel2.Error);
                        }
                    }
                }
            }
        }

		public static DiskJob Load(string jobName, bool isTemplate, string snapShot, bool ignoreShowError)
		{
            // When a snapshot name is given, the existence check is skipped and every metadata
            // read below carries that snapshot name.
            if (string.IsNullOrEmpty(snapShot))
            {
                if (!Storage.GetJob(StorageMode.Database).JobExists(jobName, isTemplate))
                {
                    Dictionary<JobExceptionParamEnum, object> parms = new Dictionary<JobExceptionParamEnum, object>();
                    parms.Add(JobExceptionParamEnum.JobName, jobName);
                    throw ExceptionFactory.CreateException(Eclipse.CommonException.JobExceptionEnum.Job_DoesNotExist, parms);
                }
            }

			// A fresh instance supplies the default session's workstation for the metadata
			// requests.
			DiskJob diskJob = new DiskJob();

			JobMetaDataArgs args = new JobMetaDataArgs(jobName, isTemplate);
			args.WorkStation = diskJob.Session.Workstation;
			args.SnapShot = snapShot;

			Stream stream = null;
			args.Type = JobMetaData.Profile;
			// Profile, header and scan settings are read in this order, and each stream is
			// disposed right after it is parsed.
			using (stream = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobMetaData(args))
				diskJob.Profile = Eclipse.EclipseStorage.Metadata.JobProfile.Load(stream);

			args.Type = JobMetaData.Header;
			using (stream =  Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobMetaData(args))
				diskJob.Header = JobHeader.Load(jobName, stream, true);

			args.Type = JobMetaData.ScanSettings;
			using (stream = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobMetaData(args))
				diskJob.Settings = JobScanSettings.Load(stream);

			// Index fields are built from the profile and missing IDs are filled in before the
			// session is read.
			diskJob._indexFields = diskJob.GetIndexFields(diskJob.Profile.IndexFields);
			diskJob.InitIndexFieldIDs(diskJob._indexFields);
			// Templates keep the default session. For jobs, a missing or unreadable session is
			// replaced by a new one.
			if (!isTemplate)
			{
				try
				{
					/* if the workstationname is same as that of other workstation, then get the corresponding session data 
					   for the workstation and then assign this to this sessionobject.
					   If the session doesnot get assigned then assign with a new instance of Jobsession object
					*/
					args.Type = JobMetaData.Session;
					using (stream = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobMetaData(args))
						diskJob.Session = JobSession.Load(stream);
                    
				}
				catch
				{
					diskJob.Session = null;
				}
				if (diskJob.Session == null)
				{
					diskJob.Session = new JobSession();				
				}
			}
			
			diskJob._isTemplate		= isTemplate;

			// Extraction errors are handled inside UpdateValidationScript, so Load continues even
			// when the script cannot be extracted.
			if (diskJob.Profile.ValidationScripts.Count > 0 && Storage.GetJob(StorageMode.Database).ValidationScriptExists(jobName, isTemplate, diskJob.Profile.ValidationScripts[0].ScriptID))
			{
				args.Type = JobMetaData.ValidationScript;
				args.ScriptID = diskJob.Profile.ValidationScripts[0].ScriptID;
                using (stream = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database).GetJobMetaData(args))
                {
                    diskJob.UpdateValidationScript(diskJob.Profile.ValidationScripts[0].ScriptID, stream, args, ignoreShowError);
                }
			}

			// The loaded job is closed and named after the requested name even if the stored
			// profile differs. Batches are not read here; RefreshBatchesList and UpdateBatchList
			// fill the list.
			diskJob.IsOpened		= false;
			diskJob.Name			= jobName;
			diskJob._batches		= new List<DiskBatch>();
			diskJob._currentBatch	= null;

			return diskJob;
		}

		/// <summary>
		///  Loads job Header form storage
		/// </summary>
		/// <param name="jobName"></param>
		/// <param name="isTemplate"></param>
		/// <returns></returns>
		public static DiskJob LoadHeader(string jobName, bool isTemplate) // MDK - 2637
		{
			// Unlike Load, only the header is read. Profile, settings, session and index fields
			// stay at their defaults, and Name is written into the default profile.
			IJobStorage storage = Eclipse.EclipseStorage.Storage.GetJob(StorageMode.Database);
			if (!storage.JobExists(jobName, isTemplate))
			{
				Dictionary<JobExceptionParamEnum, object> excParms = new Dictionary<JobExceptionParamEnum, object>();
				excParms.Add(JobExceptionParamEnum.JobName, jobName);
				throw ExceptionFactory.CreateException(Eclipse.CommonException.JobExceptionEnum.Job_DoesNotExist, excParms);
			}

			DiskJob diskJob = new DiskJob();

			JobMetaDataArgs args = new JobMetaDataArgs(jobName, isTemplate);
			args.WorkStation = diskJob.Session.Workstation;

			Stream stream = null;

			args.Type = JobMetaData.Header;
			using (stream = storage.GetJobMetaData(args))
				diskJob.Header = JobHeader.Load(jobName, stream, true);

			diskJob._isTemplate		= isTemplate;
			diskJob.IsOpened		= false;
			diskJob.Name			= jobName;
			diskJob._batches		= new List<DiskBatch>();
			diskJob._currentBatch	= null;

			return diskJob;
		}

        internal void UpdateBatchList(out List<DiskBatch> newBatches, out List<string> deletedBatchNames)
        {
            // Compares batch names in memory with batch headers in storage, case-sensitively, and
            // brings _batches in line: names only in memory are removed, and names only in storage
            // are loaded and added. Example: memory {B1,B2} and storage {B2,B3} give deleted [B1]
            // and new [B3] when B3 loads.
            newBatches = new List<DiskBatch>();
            deletedBatchNames = new List<string>();

            // Batches from memory
            List<DiskBatch> mBatches = new List<DiskBatch>(this.Batches);
            List<string> mNames = new List<string>();
            foreach (DiskBatch batch in mBatches)
                mNames.Add(batch.Header.BatchName);

            // Batches from storage
            List<BatchHeader> sBatches  = Storage.GetBatch(StorageMode.Database).GetBatchHeaders(Name, Eclipse.EclipseStorage.Shared.Paths.JobBatchesPath(this.Header.JobsBatchesPath, this.Name));
            List<string> names          = new List<string>();
            List<string> sNames         = new List<string>();
            List<string> newSNames      = new List<string>();

            // Storage Thread could add or detele batches, we need to keep Memory in sync

            // Deleted batches on Storage
            foreach (BatchHeader sBatch in sBatches)
            {
                sNames.Add(sBatch.BatchName);
                if (!mNames.Contains(sBatch.BatchName))
                    newSNames.Add(sBatch.BatchName);
            }
            foreach (DiskBatch batch in mBatches)
            {
                if (!sNames.Contains(batch.Header.BatchName))
                    deletedBatchNames.Add(batch.Header.BatchName);
            }
            
            // New batches on Storage
            lock (m_BatchListLock)
            {
                // Remove deleted batches
                foreach (string name in deletedBatchNames)
                {
                    DiskBatch batch = GetBatch(name);
                    if (batch != null)
                        _batches.Remove(batch);
                }

                foreach (string name in newSNames)
                {
                    try
                    {
                        // A batch that fails to load is logged as a warning and left out of both
                        // lists, so the next call finds it as new again.
                        DiskBatch dBatch = DiskBatch.Load(this, Paths.JobBatchesPath(this.Header.JobsBatchesPath, this.Name), name);
                        _batches.Add(dBatch);
                        newBatches.Add(dBatch);
                    }
                    catch (Exception exc)
                    {
                        LogManager.GetInstance().Log(this, exc, LogLevel2.Warning);
                    }
                }
            }
        }

        internal void RefreshBatchesList()
        {
            // Rebuilds _batches from storage headers under the lock. The current batch object is
            // kept when its name matches exactly, so an open batch keeps its in-memory state; the
            // others get header-only objects. Headers that fail to load are logged and left out,
            // and the order is the order storage returns.
            lock (m_BatchListLock)
            {
                string batchesPath = Paths.JobBatchesPath(Header.JobsBatchesPath, Name);
                _batches = new List<DiskBatch>();
                List<BatchHeader> batchHeaders = Storage.GetBatch(StorageMode.Database).GetBatchHeaders(this.Name, Paths.JobBatchesPath(Header.JobsBatchesPath, Name));
                foreach (BatchHeader batchHeader in batchHeaders)
                {
                    if ((_currentBatch!= null)&&(string.Compare(batchHeader.BatchName, _currentBatch.Header.BatchName) == 0))
                    {
                        _batches.Add(_currentBatch);
                        continue;
                    }

                    try
                    {
                        string batchPath        = Paths.GetBatchPath(batchesPath, batchHeader.BatchName);
                        DiskBatch diskBatch     = DiskBatch.LoadBatchHeader(this, batchHeader, batchPath);
                        _batches.Add(diskBatch);
                    }
                    catch (Exception exc)
                    {
                        LogManager.GetInstance().Log(this, exc, LogLevel2.Warning);
                    }
                }
            }
        }

		internal void Open(string userName)
		{
			// Storage is told the job is opened before any local state changes.
			Storage.GetJob(StorageMode.Database).OpenJob(this.Name);

			this.IsOpened = true;
			this.UserName = userName;

			// Copies settings into the session, passing the shared copy described at
			// m_SharedLocalScannersSettings.
			this.Session.CopySettings(Settings, m_SharedLocalScannersSettings);

			// The session keeps its own folder scan. If it has none, it takes a clone of the
			// shared settings' folder scan or a new one, and an empty folder path falls back to
			// ToolkitManager's default.
			if (this.Session.LocalScannersSettings.FolderScan == null && this.Settings.ScanSettings != null && this.Settings.ScanSettings.FolderScan != null)
			{
				this.Session.LocalScannersSettings.FolderScan = this.Settings.ScanSettings.FolderScan.Clone();
			}
			else if (this.Session.LocalScannersSettings.FolderScan == null)
			{
				this.Session.LocalScannersSettings.FolderScan = new Toolkit.FolderScan();
			}

			if (string.IsNullOrEmpty(this.Session.LocalScannersSettings.FolderScan.FolderPath))
			{
				this.Session.LocalScannersSettings.FolderScan.FolderPath = ToolkitManager.FolderScanFolderPath;
			}

			if (this.Settings.ScanSettings != null)
			{
				// Empty session profile lists are seeded from the shared settings; lists that are
				// not empty hold this workstation's values and are kept.
				if (this.Session.LocalScannersSettings.IsScanProfileAPredefined.Count == 0)
				{
					this.Session.LocalScannersSettings.IsScanProfileAPredefined = this.Settings.ScanSettings.GetIsScanProfileAPredefined();
				}

				if (this.Session.LocalScannersSettings.ScanProfileNameList.Count == 0)
				{
					this.Session.LocalScannersSettings.ScanProfileNameList = this.Settings.ScanSettings.GetScanProfileNameList();
				}
			}

            // The session's values become the in-memory local copy and are then written over
            // ScanSettings, so while the job is open the scan settings show this workstation's
            // choices. Empty lists leave the shared values.
            m_LocalScannersSettings.FolderScan = this.Session.LocalScannersSettings.FolderScan.Clone();
            m_LocalScannersSettings.IsScanProfileAPredefined = this.Session.LocalScannersSettings.IsScanProfileAPredefined;
            m_LocalScannersSettings.ScanProfileNameList = this.Session.LocalScannersSettings.ScanProfileNameList;

            if (this.Settings.ScanSettings != null)
            {
                if (m_LocalScannersSettings.FolderScan != null)
                {
                    this.Settings.ScanSettings.FolderScan = m_LocalScannersSettings.FolderScan.Clone();
                }
                if (m_LocalScannersSettings.IsScanProfileAPredefined.Count > 0)
                {
                    this.Settings.ScanSettings.SetIsScanProfileAPredefined(m_LocalScannersSettings.IsScanProfileAPredefined);
                }
                if (m_LocalScannersSettings.ScanProfileNameList.Count > 0)
                {
                    this.Settings.ScanSettings.SetScanProfileNameList(m_LocalScannersSettings.ScanProfileNameList);
                }
            }

            // Only standalone mode saves the job on opening.
            if (Storage.AppMode == AppMode.Standalone)
                this.Save();
		}

		/// <summary>
		/// Close functions without save current job before if it is necessary
		/// </summary>
		public void Close()
		{
			// Unlike Close(bool), only the open flag and user are cleared; storage is not told and
			// nothing is written.
			if (IsOpened)
			{
				IsOpened = false;
				UserName = string.Empty; // MDK - 2590
			}
		}

		/// <summary>
		/// Close functions save current job before if it is necessary
		/// </summary>
        internal void Close(bool saveJob)
		{
			// Does nothing for a job that is not open.
			if (IsOpened)
			{
				IsOpened = false;
				UserName = string.Empty; // MDK - 2590

                // Counts are recomputed from every batch in the list and replace the header
                // totals. Example: batches with 3 and 4 documents give DocumentCount 7.
                BatchCount = _batches.Count;
				Header.DocumentCount = Header.PageCount = 0;
				foreach (DiskBatch batch in _batches)
				{
					Header.DocumentCount += batch.DocumentCount;
					Header.PageCount += batch.PageCount;
				}

                // Cached lookup data of the first database lookup field is released on close.
                this.ClearDBIndexFieldCachedDataTable();

                // A full save happens only on request and only in standalone mode; the session
                // below is saved in every mode.
                if (saveJob && Storage.AppMode == AppMode.Standalone)
					Save();

				// The current scan settings, including changes made while the job was open, become
				// this workstation's local values in the session and in memory before the session
				// is written.
				if (this.Settings.ScanSettings != null)
				{
					if (this.Settings.ScanSettings.FolderScan != null)
					{
						m_LocalScannersSettings.FolderScan = this.Settings.ScanSettings.FolderScan.Clone();
						Session.LocalScannersSettings.FolderScan = m_LocalScannersSettings.FolderScan.Clone();
					}
					Session.LocalScannersSettings.IsScanProfileAPredefined = this.Settings.ScanSettings.GetIsScanProfileAPredefined();
					Session.LocalScannersSettings.ScanProfileNameList = this.Settings.ScanSettings.GetScanProfileNameList();

					m_LocalScannersSettings.IsScanProfileAPredefined    = Session.LocalScannersSettings.IsScanProfileAPredefined;
					m_LocalScannersSettings.ScanProfileNameList         = Session.LocalScannersSettings.ScanProfileNameList;
				}

                // The session is written first, then storage is told the job is closed.
                SaveJobSession(Name);
                Storage.GetJob(StorageMode.Database).CloseJob(Name);
			}
		}

		public void ClearDBIndexFieldCachedDataTable()
		{
			// DbLookupIndexField is evaluated twice, each time scanning the fields; both reads
			// return the same first lookup field.
			if (DbLookupIndexField != null)
			{
				DbLookupIndexField.ClearCachedDataTable();
			}
		}
		#endregion

		#region Job snapshot manager

        public void CreateJobSnapshot(string snapshot)
        {
            lock (m_lock)
            {
                // A snapshot holds profile, session and scan settings, plus the validation script
                // when storage has one for the job.
                JobMetaData types = JobMetaData.Profile | JobMetaData.Session | JobMetaData.ScanSettings;

                //if the validationscript is not compiled then skipping the script file
                if (Profile.ValidationScripts.Count > 0 && Storage.GetJob(StorageMode.Database).ValidationScriptExists(Name, false, Profile.ValidationScripts[0].ScriptID))
                {
                    types |= JobMetaData.ValidationScript;
                }

                // The parts are combined into one stream and stored under the snapshot name. Every
                // part stream is closed in finally, even when storage throws.
                Dictionary<int, StreamItem> dicStream = GetDataStreams(types);
                try
                {
                    using (Stream scriptStream = StreamExts.CombineToStream(dicStream))
                    {
                        JobMetaDataArgs importArgs = new JobMetaDataArgs(Name, false);
                        importArgs.SnapShot = snapshot;
                        importArgs.WorkStation = Session.Workstation;
                        importArgs.Type = types;

                        //if the validationscript is not compiled then skipping the script file
                        if (Profile.ValidationScripts.Count > 0 && Storage.GetJob(StorageMode.Database).ValidationScriptExists(Name, false, Profile.ValidationScripts[0].ScriptID))
                        {
                            importArgs.ScriptID = Profile.ValidationScripts[0].ScriptID;
                        }

                        Storage.GetJob(StorageMode.Database).CreateJobSnapshot(importArgs, scriptStream);
                    }
                }
                finally
                {
                    foreach (StreamItem item in dicStream.Values)
                    {
                        item.StreamData.Close();
                    }
                }
            }
        }

		public bool JobSnapshotExists(string snapshot)
		{
			return Storage.GetJob(StorageMode.Database).JobSnapshotExists(Name, snapshot);
		}
		#endregion

		#region Save logic

		internal void Save()
		{
			// Saves under the job's own name and mode. For jobs, IsChanged is cleared afterwards
			// even when CanSave blocked the write; templates keep their flag.
			this.Save(Name, _isTemplate);
			if (!this._isTemplate)
			{
				this.IsChanged = false;
			}
		}

		internal void SaveJobSession(string jobName)
		{
            lock (m_lock)
            {
                // Writes the session part for the given name under the metadata lock. CanSave is
                // not consulted, so any role stores its session this way.
                JobMetaDataArgs args = new JobMetaDataArgs(jobName, false);
                args.WorkStation = this.Session.Workstation;
                args.Type = JobMetaData.Session;

                Dictionary<int, StreamItem> dicStream = null;

                try
                {
                    dicStream = GetDataStreams(args.Type);
                    // GetDataStreams adds the header to every type, JobHeader being 0. A station
                    // of a server leaves it out: its copy's LastWriteTime would take the place of
                    // the one another station's publish stamped since, and IsJobUpdated would not
                    // find the job newer, so the station would keep its old copy.
                    if (Storage.AppMode == AppMode.Client)
                    {
                        dicStream.Remove((int)JobMetaData.Header);
                    }
                    SaveDataStreams(args, dicStream);
                }
                finally
                {
                    if (dicStream != null)
                    {
                        foreach (StreamItem item in dicStream.Values)
                        {
                            if (item != null && item.StreamData != null)
                            {
                                item.StreamData.Close();
                            }
                        }
                    }
                }
            }
		}

		public void Save(string jobName, bool isTemplate)
		{
            lock (m_lock)
            {
                // Non-template saves are skipped entirely for roles that CanSave rejects; template
                // saves always go ahead.
                if (!CanSave() && !isTemplate)
                {
                    return;
                }
                // One timestamp serves the header and, when the script changed, both script
                // records.
                LastWriteTime = System.DateTime.Now;

                // Giving the profile and session script records the same time makes
                // UpdateValidationScript on this station treat its extracted copy as current. A
                // station whose session record holds an older time sees unequal values and
                // extracts again.
                if (Profile.ValidationScripts.Count > 0 && Profile.ValidationScripts[0].IsChanged == true)
                {

                    if (Profile.ValidationScripts.Count > 0)
                    {
                        Profile.ValidationScripts[0].LastWriteTime = LastWriteTime;
                    }
                    if (Session.ValidationScripts.Count > 0)
                    {
                        Session.ValidationScripts[0].LastWriteTime = LastWriteTime;
                    }
                    Profile.ValidationScripts[0].IsChanged = false;
                }

                // The current scan settings are first recorded as this workstation's local values,
                // in the session and in memory.
                if (this.Settings.ScanSettings != null)
                {
                    if (this.Settings.ScanSettings.FolderScan != null)
                    {
                        Session.LocalScannersSettings.FolderScan = this.Settings.ScanSettings.FolderScan.Clone();

                        m_LocalScannersSettings.FolderScan = Session.LocalScannersSettings.FolderScan.Clone();
                    }
                    Session.LocalScannersSettings.IsScanProfileAPredefined = this.Settings.ScanSettings.GetIsScanProfileAPredefined();
                    Session.LocalScannersSettings.ScanProfileNameList = this.Settings.ScanSettings.GetScanProfileNameList();
                    m_LocalScannersSettings.IsScanProfileAPredefined = Session.LocalScannersSettings.IsScanProfileAPredefined;
                    m_LocalScannersSettings.ScanProfileNameList = Session.LocalScannersSettings.ScanProfileNameList;
                }

                // The shared values then replace them in ScanSettings, so the written settings
                // carry shared values. Empty shared lists leave the current ones.
                if (this.Settings.ScanSettings != null)
                {
                    if (m_SharedLocalScannersSettings.FolderScan != null)
                    {
                        this.Settings.ScanSettings.FolderScan = m_SharedLocalScannersSettings.FolderScan.Clone();
                    }
                    if (m_SharedLocalScannersSettings.IsScanProfileAPredefined.Count > 0)
                    {
                        this.Settings.ScanSettings.SetIsScanProfileAPredefined(m_SharedLocalScannersSettings.IsScanProfileAPredefined);
                    }
                    if (m_SharedLocalScannersSettings.ScanProfileNameList.Count > 0)
                    {
                        this.Settings.ScanSettings.SetScanProfileNameList(m_SharedLocalScannersSettings.ScanProfileNameList);
                    }
                }

                JobMetaDataArgs args = new JobMetaDataArgs(jobName, isTemplate);
                args.WorkStation = this.Session.Workstation;
                // Profile and scan settings are always written. The script is included only when
                // it is compiled for this job name, though ScriptID is set whenever a script
                // record exists, and the session is included only for jobs.
                args.Type = JobMetaData.Profile | JobMetaData.ScanSettings;

                if (Profile.ValidationScripts.Count > 0)
                {
                    //if the validationscript is not compiled then skipping the script file
                    INetScriptGenerator iNetScriptGenerator = new NetScriptGenerator();
                    if (iNetScriptGenerator.IsDocumentScriptCompiled(Eclipse.EclipseStorage.Storage.StorageInfo.ScriptsPath, jobName, jobName,Profile.ValidationScripts[0].ScriptID))
                    {
                        args.Type |= JobMetaData.ValidationScript;
                    }
                    args.ScriptID = Profile.ValidationScripts[0].ScriptID;
                }
                if (isTemplate == false)
                {
                    args.Type |= JobMetaData.Session;
                }
                Dictionary<int, StreamItem> dicStream = null;

                try
                {
                    dicStream = GetDataStreams(args.Type);
                    SaveDataStreams(args, dicStream);
                }
                finally
                {
                    if (dicStream != null)
                    {
                        foreach (StreamItem item in dicStream.Values)
                        {
                            if (item != null && item.StreamData != null)
                            {
                                item.StreamData.Close();
                            }
                        }
                    }
                }


                // Zonal sample images are uploaded after the metadata, subject to that method's
                // mode and OCR conditions.
                SaveZonalSamples(Profile.IndexFields, isTemplate);

                // Finally the local values go back into ScanSettings, undoing the shared overlay
                // for in-memory use.
                if (this.Settings.ScanSettings != null)
                {
                    if (m_LocalScannersSettings.FolderScan != null)
                    {
                        this.Settings.ScanSettings.FolderScan = m_LocalScannersSettings.FolderScan.Clone();
                    }
                    if (m_LocalScannersSettings.IsScanProfileAPredefined.Count > 0)
                    {
                        this.Settings.ScanSettings.SetIsScanProfileAPredefined(m_LocalScannersSettings.IsScanProfileAPredefined);
                    }
                    if (m_LocalScannersSettings.ScanProfileNameList.Count > 0)
                    {
                        this.Settings.ScanSettings.SetScanProfileNameList(m_LocalScannersSettings.ScanProfileNameList);
                    }
                }

            }
		}

       
		internal void SaveAs(string jobName, bool overwrite)
		{
            // The target's batches path is validated before any existing job is touched.
            Storage.GetBatch(StorageMode.Database).ValidateBatchesPath(
                jobName, 
                Eclipse.EclipseStorage.Shared.Paths.JobBatchesPath(Header.JobsBatchesPath, jobName),
                BatchHeader.DefaultBatchName);
			
            // An existing target is replaced only when overwrite is set and it has no batches; its
            // profile is then deleted.
            if (Storage.GetJob(StorageMode.Database).JobExists(jobName, false))
			{
				if (!overwrite)
				{
					Dictionary<JobExceptionParamEnum, object> args = new Dictionary<JobExceptionParamEnum, object>();
					args.Add(JobExceptionParamEnum.JobName, jobName);
					throw ExceptionFactory.CreateException(JobExceptionEnum.Job_AlreadyExists, args);
				}

				if (!IsEmpty(jobName))
				{
					Dictionary<JobExceptionParamEnum, object> args = new Dictionary<JobExceptionParamEnum, object>();
					args.Add(JobExceptionParamEnum.JobName, jobName);
					throw ExceptionFactory.CreateException(JobExceptionEnum.Job_BatchesNotEmpty, args);
				}

				Storage.GetJob(StorageMode.Database).DeleteJobProfile(jobName, false);
			}

			// Writes this instance's data under the new name without renaming this instance. The
			// result is then loaded as a separate object whose user and counts are reset, and it
			// gets its own job ID.
			Save(jobName, false);

			DiskJob newjob = DiskJob.Load(jobName, false, null, true);
			newjob.UserName = string.Empty; // MDK - 2590
			newjob.BatchCount = 0;
			newjob.DocumentCount = 0;
			newjob.PageCount = 0;
			newjob.Header.JobID = BatchWorkflowClient.AcquireJobID();
			newjob.Save ();
		}

		public void SaveAsTemplate(string jobName, bool overwrite)
		{
			Storage.GetBatch(StorageMode.Database).ValidateBatchesPath(
                jobName,
                Eclipse.EclipseStorage.Shared.Paths.JobBatchesPath(Header.JobsBatchesPath, jobName),
                BatchHeader.DefaultBatchName);
            
            // In standalone mode, the source job is first saved under its own name.
            if (Storage.AppMode == AppMode.Standalone)
            {
                this.Save();
            }
            
            // An existing template is replaced only with overwrite set; unlike SaveAs, there is no
            // batch check.
            if (Storage.GetJob(StorageMode.Database).JobExists(jobName, true))
			{
				if (!overwrite)
				{
					Dictionary<JobExceptionParamEnum, object> args = new Dictionary<JobExceptionParamEnum, object>();
					args.Add(JobExceptionParamEnum.JobName, jobName);
					throw ExceptionFactory.CreateException(JobExceptionEnum.Job_AlreadyExists, args);
				}
				Storage.GetJob(StorageMode.Database).DeleteJobProfile(jobName, true);
			}

			// Saving with isTemplate true bypasses CanSave, so any role can write templates.
			Save(jobName, true);

			DiskJob template = DiskJob.Load(jobName, true, null, true);
			template.UserName = string.Empty; // MDK - 2590
			template.BatchCount = 0;
			template.DocumentCount = 0;
			template.PageCount = 0;

			// The loaded template gets template scan settings and JobID 0. Settings.ScanSettings
			// must exist at this point.
			template.Settings.ScanSettings.Template_SetTemplateSettings(true);
			template.Header.JobID = 0;
			template.Save ();
		}


		/// <summary>
		/// The result depends only on application mode and role, not on the job's state.
		/// </summary>
		public bool CanSave()
		{
			// The server saves the jobs it builds itself (the predefined jobs it restores).
			if (Storage.AppMode == AppMode.Standalone || Storage.AppMode == AppMode.Server)
				return true;
			
            // Outside standalone and server mode, only the Indexe and Worker roles may save.
            if (AppSettingsManager.GetInstance().RoleType == RoleType.Indexe ||
                AppSettingsManager.GetInstance().RoleType == RoleType.Worker)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion

		#region Index field management

		internal void NewIndexField()
		{
            // Make sure that no two Index Fields can have the same name.
            string currentName = "";
            IndexField indexField;
            int count = 0;
            do
            {
                // Candidate labels are the default label followed by 1, 2, 3 and so on, and the
                // first one not matching an existing label (ignoring case) is taken. Example: with
                // the default label plus 1 and plus 2 in use, the new field gets 3.
                currentName = string.Format("{0} {1}", Properties.Resources.DefaultIndexFieldLabel, ++count);
            } while (IndexFieldExists(currentName));

			indexField = new IndexField(currentName);
			// The new field shares the profile's OCR settings object and takes the next ID from
			// the counter.
			indexField.IndexFieldInfo.OCRSetting = this.Profile.OCRSettings;
            indexField.IndexFieldInfo.FieldID = GenerateFieldID();
			_indexFields.Add(indexField);
			Profile.IndexFields.Add(indexField.IndexFieldInfo);

			CurrentIndexFieldPosition = (_indexFields.Count - 1);

			// The session keeps a copy of the field's zone keyed by field Id;
			// DeleteCurrentIndexField and RemoveAllIndexFields remove these entries.
			Session.OCRZonesInfo.Add(indexField.Id, indexField.ZoneInfo.Clone());
			_isChanged = true;
		}

        internal int GenerateFieldID()
        {
            // The counter rises by one and wraps from MAX_FIELD_ID to 0. Example: from -1 the
            // first call returns 0; at 2000000000 the next call returns 0 again.
            if (m_CurrentFieldID >= MAX_FIELD_ID)
            {
                m_CurrentFieldID = 0;
            }
            else
            {
                m_CurrentFieldID++;
            }
            return m_CurrentFieldID;
        }

        private void InitIndexFieldIDs(List<IndexField> indexFields)
        {
            // Resets the counter, then gives fields without an ID (-1) the next number and raises
            // the counter to the highest ID met, in list order. Example: IDs 5, -1, 3 become 5, 6,
            // 3, the counter ends at 6, and the next new field gets 7.
            m_CurrentFieldID = -1;
            if (indexFields != null && indexFields.Count > 0)
            {
                foreach (IndexField indexField in indexFields)
                {
                    if (indexField.IndexFieldInfo.FieldID == -1)
                        indexField.IndexFieldInfo.FieldID = GenerateFieldID();

                    if (indexField.IndexFieldInfo.FieldID >= m_CurrentFieldID)
                    {
                        m_CurrentFieldID = indexField.IndexFieldInfo.FieldID;
                    }
                }
            }
        }

		internal void DeleteCurrentIndexField()
		{
			if (CurrentIndexFieldPosition < 0 || CurrentIndexFieldPosition >= _indexFields.Count) 
				return;

			// Session entries are removed first, while CurrentIndexField still points at the field
			// being deleted.
			if (CurrentIndexField != null)
			{
				Session.OCRZonesInfo.Remove(CurrentIndexField.Id);
				Session.OCRSettings.Remove(CurrentIndexField.Id);
			}
            
            _indexFields.RemoveAt(CurrentIndexFieldPosition);
            Profile.IndexFields.RemoveAt(CurrentIndexFieldPosition);

			// After removing the last field, the position moves back by one. On an empty list this
			// gives -1, which the setter stores as 0.
			if (CurrentIndexFieldPosition >= _indexFields.Count)
			{
				CurrentIndexFieldPosition = (_indexFields.Count - 1);
			}
			_isChanged = true;
		}

		internal void RemoveAllIndexFields()
		{
			// Clears both lists and every session zone and OCR entry, and resets the position to
			// 0.
			_indexFields.Clear();
			Profile.IndexFields.Clear();

			CurrentIndexFieldPosition = 0;

			Session.OCRZonesInfo.Clear();
			Session.OCRSettings.Clear();

			_isChanged = true;
		}

		internal void MoveCurrentIndexFieldDown()
		{
			if (CurrentIndexFieldPosition >= _indexFields.Count - 1) return;
			// Reversing a range of two items swaps the current field with the next one. Example:
			// [A,B,C] at position 1 becomes [A,C,B], and the position becomes 2.
			_indexFields.Reverse(CurrentIndexFieldPosition, 2);
			Profile.IndexFields.Reverse(CurrentIndexFieldPosition, 2);

			CurrentIndexFieldPosition++;
			_isChanged = true;
		}

		internal void MoveCurrentIndexFieldUp()
		{
			// The first field cannot move up; otherwise it swaps with the previous field in both
			// lists.
			if (CurrentIndexFieldPosition <= 0) return;
			_indexFields.Reverse(CurrentIndexFieldPosition - 1, 2);
			Profile.IndexFields.Reverse(CurrentIndexFieldPosition - 1, 2);

			CurrentIndexFieldPosition--;
			_isChanged = true;
		}

		internal void MoveCurrentIndexFieldTo(int index)
		{
			// Out-of-range targets and the current position itself are ignored.
			if (index < 0 || index >= _indexFields.Count || index == CurrentIndexFieldPosition) return;

			// Remove then insert, so index counts positions in the list after removal. Example:
			// [A,B,C,D] with current 0 and index 2 becomes [B,C,A,D], with A current at 2.
			IndexField field = _indexFields[CurrentIndexFieldPosition];

			_indexFields.RemoveAt(CurrentIndexFieldPosition);
			Profile.IndexFields.RemoveAt(CurrentIndexFieldPosition);

			_indexFields.Insert(index, field);
			Profile.IndexFields.Insert(index, field.IndexFieldInfo);

			CurrentIndexFieldPosition = index;

			_isChanged = true;
		}

        internal void SetCurrentIndexField(Guid guid)
        {
            for (int i = 0; i < _indexFields.Count; i++)
            {
                // Linear search by Id, where each IndexFields read copies the list into a new
                // array. An unknown guid leaves the position and the change flag untouched.
                if (IndexFields[i].Id.Equals(guid))
                {
                    CurrentIndexFieldPosition = i;
                    _isChanged = true;
                    return;
                }
            }
        }

        public bool IndexFieldExists(Guid guid)
        {
			return GetIndexField(guid) != null;

        }

		/// <summary>
		/// Check if the field has a zoneInfo associated with it
		/// </summary>
		/// <param name="guid"></param>
		/// <returns></returns>
		public bool IndexFieldZoneExists(Guid guid)
		{
			// guid must name an existing field, since GetIndexField returns null otherwise and
			// this line reads through the result. A zone exists when ZoneInfo is set and its
			// rectangle is not Rectangle.Empty.
			IndexField field = GetIndexField(guid);
			return (field.IndexFieldInfo.ZoneInfo != null && field.IndexFieldInfo.ZoneInfo.Zone != Rectangle.Empty);
		}

		public bool IndexFieldExists(string label)
		{
			return GetIndexField(label) != null;
		}

		public IndexField GetIndexField(Guid guid)
		{
			foreach (IndexField field in IndexFields)
			{
				if (field.Id.Equals(guid))
				{
					return field;
				}
			}
			return null;
		}

        public int GetIndexFieldIndex(Guid guid)
        {
            for (int i = 0; i < IndexFields.Length; i++)
            {
                if (IndexFields[i].Id.Equals(guid))
                {
                    return i;
                }
            }
            return -1;
        }

		public IndexField GetIndexField(string label)
		{
			foreach (IndexField field in IndexFields)
			{
				// Labels compare ignoring case in the current culture, so NewIndexField treats
				// differently cased labels as taken.
				if (field.Label.Equals(label, StringComparison.CurrentCultureIgnoreCase))
				{
					return field;
				}
			}
			return null;
		}

		public int GetIndexFieldIndex(string label)
		{
			for (int i = 0; i < IndexFields.Length; i++)
			{
				if (IndexFields[i].Label.Equals(label, StringComparison.CurrentCultureIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		public void ValidateValue(Guid guid, string value)
		{
			// Checking is left to the field's CheckValue with true; an unknown guid raises
			// IndexFieldGuidWrong carrying that guid.
			IndexField field = GetIndexField(guid);
			if (field != null)
			{
				field.CheckValue(value, true);
			}
			else
			{
				Dictionary<IndexingExceptionParamEnum, object> excParms = new Dictionary<IndexingExceptionParamEnum, object>();
				excParms.Add(IndexingExceptionParamEnum.WrongIndexFieldGuid, guid);
				throw ExceptionFactory.CreateException(IndexingExceptionEnum.IndexFieldGuidWrong , excParms);
			}
		}

        public bool ContainsBarcodes()
        {
            if (this.IndexFields != null)
            {
                foreach (IndexField field in this.IndexFields)
                {
                    // Returns true at the first field whose default value DefaultIndexValue
                    // reports as containing a barcode.
                    if (
                        DefaultIndexValue.ContainsBarcode(field.Default))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
		#endregion

		#region ReleaseScriptData

		public ReleaseScriptData GetReleaseScriptData(Guid scriptId)
		{
			// Adds an entry for an unknown id on first request without marking the job changed; a
			// later save writes it with the profile.
			if (!Profile.ReleaseScriptDataList.ContainsKey(scriptId))
			{
				Profile.ReleaseScriptDataList.Add(scriptId, new ReleaseScriptData(scriptId));
			}
			return Profile.ReleaseScriptDataList[scriptId];
		}
		#endregion

		#region Batch managment

		internal void OpenBatch(string batchName)
		{
			OpenBatch(batchName, false);
		}

		internal void OpenBatch(string batchName, bool cleanup)
		{
			// An empty name means no current batch: the reference and the session's last-opened
			// name are cleared, and the previous batch is not closed here.
			if (string.IsNullOrEmpty(batchName))
			{
				_currentBatch = null;
				this.Session.LastBatchOpened = string.Empty;
				return;
			}

			DiskBatch batch = GetBatch(batchName);
			if (batch == null)
			{
				Dictionary<BatchExceptionParamEnum, object> excParms = new Dictionary<BatchExceptionParamEnum, object>();
				excParms.Add(BatchExceptionParamEnum.BatchName, batchName);
				excParms.Add(BatchExceptionParamEnum.JobName, Header.JobName);

				throw ExceptionFactory.CreateException(BatchExceptionEnum.Bacth_DoesNotExist, excParms);
			}

			// Requires scan settings that hold a MasterImageColorMode state; the cast assumes that
			// entry's type.
			Setting<ColorMode>.SettingState setting = 
                (Setting<ColorMode>.SettingState)Settings.ScanSettings.JobSettingsControllerStates[ScanSettingsID.MasterImageColorMode];

			// Images are resaved when the role is Validator or the master color mode is
			// black-and-white or grayscale; a color job in any other role opens without resaving.
			bool reSaveImage = (AppSettingsManager.GetInstance().RoleType == RoleType.Validator) ||
							   ((setting.Value == ColorMode.BW) || (setting.Value == ColorMode.Grayscale));
			batch.Open(UserName, cleanup, reSaveImage);
			_currentBatch = batch;

			// Recorded in the session and written with the next session save.
			this.Session.LastBatchOpened = batchName;
		}

		internal void CloseBatch(bool saveChanges, bool resetCurrentInfo, bool bKeepLocked)
		{
			// Does nothing without a current batch; otherwise it closes the batch with the given
			// flags and clears the reference.
			if (_currentBatch != null)
			{
				_currentBatch.Close(saveChanges, resetCurrentInfo, bKeepLocked);
				_currentBatch = null;
			}
		}

        /// <summary>
        /// Returns the Batch Object with the specified name
        /// </summary>
        public DiskBatch GetBatch(string batchName)
        {
            lock (m_BatchListLock)
            {
                foreach (DiskBatch batch in _batches)
                {
                    // Names match ignoring case, and the first match in list order is returned.
                    if (string.Compare(batch.Header.BatchName, batchName, true) == 0)
                        return batch;
                }

                return null;
            }
        }

		IBatch IJob.GetBatch(string batchName)
		{
			return GetBatch(batchName);
		}

		public bool BatchExists(string batchName)
		{
			return (GetBatch(batchName) != null);
		}

		internal void RenameBatch(string currentBatchName, string newBatchName)
		{
			DiskBatch batch = GetBatch(currentBatchName);

			if (batch == null)
			{
				Dictionary<BatchExceptionParamEnum, object> excParms = new Dictionary<BatchExceptionParamEnum, object>();
				excParms.Add(BatchExceptionParamEnum.BatchName, currentBatchName);
				excParms.Add(BatchExceptionParamEnum.JobName, Header.JobName);

				throw ExceptionFactory.CreateException(BatchExceptionEnum.Bacth_DoesNotExist, excParms);
			}

			// Only existence is checked here; the batch performs the rename against the job's
			// batches path.
			batch.Rename(Eclipse.EclipseStorage.Shared.Paths.JobBatchesPath(Header.JobsBatchesPath, Name), newBatchName);
		}

        public void AddBatch(DiskBatch batch)
        {
            // Attaches the batch to this job and sets its path from the job's batches path before
            // inserting it.
            batch.OfJob = this;
            batch.BatchPath = Paths.GetBatchPath(JobBatchesPath(), batch.Name);

            lock (m_BatchListLock)
            {
                
                // Sorting is crucial to AppendNewBatch(), (NOTE: ascending are the batches have double digit names)
                // And this is why batches at Storage must be added in alphabetical order
                int i = _batches.Count - 1;
                // Scans backwards for the last batch whose name sorts before the new one and
                // inserts right after it. Example: [A, C] plus B: C is not before B, A is, so B
                // goes to index 1. A batch with an equal name goes ahead of the existing one.
                for (;i >= 0; i--)
                {
                    DiskBatch bat = _batches[i];
                    if (0 > string.Compare(bat.Header.BatchName, batch.Header.BatchName))
                    {
                        break;
                    }
                }
                _batches.Insert(i + 1, batch);
            }
        }

        public void RemoveBatch(string batchName)
        {
            lock (m_BatchListLock)
            {
                DiskBatch batch = GetBatch(batchName);

                if (batch == null)
                {
                    Dictionary<BatchExceptionParamEnum, object> excParms = new Dictionary<BatchExceptionParamEnum, object>();
                    excParms.Add(BatchExceptionParamEnum.BatchName, batchName);
                    excParms.Add(BatchExceptionParamEnum.JobName, Header.JobName);

                    throw ExceptionFactory.CreateException(BatchExceptionEnum.Bacth_DoesNotExist, excParms);
                }
                _batches.Remove(batch);
            }
        }

		/// <summary>
		/// Place a new empty batch to the job
		/// To Close empty catches we will use GetBatch(batchname).Close();
		/// If imports in job fail.
		/// Appended batches are always Open, Unlocked.
		/// </summary>
		internal DiskBatch AppendNewBatch()
		{
			// Starts from the header's next batch name. When that is empty, the default name is
			// tried unchanged on the first pass; otherwise the first pass already increments it.
			// Example: start "B7" with B8 present tries B8, then settles on B9. If incrementing
			// ever returns the starting name, CantCreateValidBatchName is raised.
			string batchName = Header.NextBatchName;
			bool exists = true;

			if (batchName == string.Empty)
			{
				batchName = BatchHeader.DefaultBatchName;
				exists = false;
			}

			batchName = batchName.Trim();
			string assert = batchName;

			do
			{
				if (!exists)
				{
					exists = true;
				}
				else
				{
					batchName = DiskJob.IncBatchCounter(batchName, false);
					if (batchName == assert)
					{
						throw ExceptionFactory.CreateException(BatchExceptionEnum.CantCreateValidBatchName);
					}
				}
			}
			while (this.BatchExists(batchName));

			return this.NewBatch(batchName);
		}

        public static string IncBatchCounter(string batchName, bool addDigit)
        {
            // A name ending in a number in parentheses has only that number incremented, by
            // recursing with addDigit true, and the text before it is kept. Example: "X (2)"
            // becomes "X (3)".
            if (System.Text.RegularExpressions.Regex.IsMatch(batchName, @"^.+\(0*\d+\)$"))
            {
                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(batchName, @"^(?<name>.+)\((?<index>0*\d+)\)$");
                return string.Format("{0}({1})", 
                    match.Result("${name}"), 
                    IncBatchCounter(match.Result("${index}"), true));
            }

            // A name that does not end in a digit gets " (2)" appended, so "X" becomes "X (2)".
            if (!Char.IsDigit(batchName, batchName.Length - 1))
            {
                return string.Format("{0} (2)", batchName);
            }

            System.Text.StringBuilder sbResult = new System.Text.StringBuilder(batchName);

			int cpos = sbResult.Length;
			int s = -1;
			string result = string.Empty;
			int dcount = 0;
			
			// 2: get pos of first digit
            while (--cpos >= 0)
			{
				// Walks left from the end, collecting the trailing digits into result, and s ends
				// at the first digit of that run. Example: "B09" gives result "09", dcount 2 and s
				// 1.
				s = cpos;
				if (!Char.IsDigit(batchName, cpos))
				{
					s++;
					break;
				}
				result = batchName[cpos] + result;
				dcount++;
			}
			
			if (dcount == 0)
			{
                if (addDigit)
                {
                    sbResult.Insert(s + 1, "1");
                }
                else
                {
					sbResult[sbResult.Length -1] = '1';
				}
			}
			else
			{
                // The digit run is replaced by its value plus one, formatted by
                // ToStringWithLeading with the original digit count; BigInteger lets runs of any
                // length be incremented. Example: "B09" becomes "B" followed by 10 formatted for 2
                // digits.
                sbResult.Remove(s, dcount);
				BigInteger bidigits = new BigInteger(result);
				bidigits++;

                sbResult.Insert(s, bidigits.ToStringWithLeading(dcount));
			}

            return sbResult.ToString();
        }

		internal DiskBatch NewBatch(string batchName)
		{
            // Storage may substitute another name. The result must not exist in memory, or
            // Firts_CreateOrAppendNewBatch is raised.
            batchName = Storage.GetJob(StorageMode.Database).GetPossibleNewBatchName(Header.JobName, batchName);

            if (this.GetBatch(batchName) != null)
            {
                Dictionary<BatchExceptionParamEnum, object> excParms = new Dictionary<BatchExceptionParamEnum, object>();
                excParms.Add(BatchExceptionParamEnum.BatchName, batchName);
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Firts_CreateOrAppendNewBatch, excParms);
            }

			DiskBatch batch = new DiskBatch(this, Eclipse.EclipseStorage.Shared.Paths.JobBatchesPath(Header.JobsBatchesPath, Name), batchName);

            lock (m_BatchListLock)
            {
                // Sorting is crucial to AppendNewBatch(), (NOTE: ascending are the batches have double digit names)
                // And this is why batches at Storage must be added in alphabetical order
                int i = _batches.Count - 1;
                for (; i >= 0; i--)
                {
                    DiskBatch bat = _batches[i];
                    if (0 > string.Compare(bat.Header.BatchName, batch.Header.BatchName))
                    {
                        break;
                    }
                }
                _batches.Insert(i + 1, batch);
            }

			return batch;
		}

		internal void DeleteBatch(string batchName)
		{
			DiskBatch batch = GetBatch(batchName);
			if (batch == null)
			{
				Dictionary<BatchExceptionParamEnum, object> excParms = new Dictionary<BatchExceptionParamEnum, object>();
				excParms.Add(BatchExceptionParamEnum.BatchName, batchName);
				excParms.Add(BatchExceptionParamEnum.JobName, Header.JobName);

				throw ExceptionFactory.CreateException(BatchExceptionEnum.Bacth_DoesNotExist, excParms);
			}

			// The batch deletes its own data first, then it stops being current and leaves the
			// list; if Delete throws, it stays listed.
			batch.Delete();
			if(_currentBatch == batch)
			{
				_currentBatch = null;
			}

            lock (m_BatchListLock)
            {
                _batches.Remove(batch);
            }
		}

		internal void RepairBatch(string batchName)
		{
			DiskBatch batch = GetBatch(batchName);
			
			if (batch == null)
			{
				Dictionary<BatchExceptionParamEnum, object> excParms = new Dictionary<BatchExceptionParamEnum, object>();
				excParms.Add(BatchExceptionParamEnum.BatchName, batchName);
				excParms.Add(BatchExceptionParamEnum.JobName, Header.JobName);
				throw ExceptionFactory.CreateException(BatchExceptionEnum.Bacth_DoesNotExist, excParms);
			}
			batch.TryRestore();
		}
		#endregion

		#region Private methods

		#region Export/Import

		private Dictionary<int, StreamItem> GetDataStreams(JobMetaData types)
		{
			// Returns one StreamItem per requested part, keyed by its JobMetaData value as an int.
			// The caller owns every StreamData and must close it, as all shown callers do in
			// finally.
			Dictionary<int, StreamItem> data = new Dictionary<int, StreamItem>();

			if ((types & JobMetaData.Header) == JobMetaData.Header)
			{
				StreamItem headerStreamItem = new StreamItem();
				headerStreamItem.Type = (int)JobMetaData.Header;
				headerStreamItem.StreamData = this.Header.GetStream(true);
				data.Add(headerStreamItem.Type, headerStreamItem);
			}

			if ((types & JobMetaData.Session) == JobMetaData.Session)
			{
				StreamItem sessionStreamItem = new StreamItem();
				sessionStreamItem.Type = (int)JobMetaData.Session;
				sessionStreamItem.StreamData = this.Session.Stream;
				data.Add(sessionStreamItem.Type, sessionStreamItem);
			}

			if ((types & JobMetaData.Profile) == JobMetaData.Profile)
			{
				// Profile.IndexFields is rebuilt from _indexFields here, so the stored profile
				// always matches the in-memory field list and its order.
				Profile.IndexFields = this.GetIndexFieldsInfo(_indexFields);
				StreamItem profileStreamItem = new StreamItem();
				profileStreamItem.Type = (int)JobMetaData.Profile;
                profileStreamItem.StreamData = this.Profile.Stream;
				data.Add(profileStreamItem.Type, profileStreamItem);
			}

			if ((types & JobMetaData.ScanSettings) == JobMetaData.ScanSettings)
			{
				StreamItem scanSettingsStreamItem = new StreamItem();
				scanSettingsStreamItem.Type = (int)JobMetaData.ScanSettings;
				scanSettingsStreamItem.StreamData = this.Settings.Stream;
				data.Add(scanSettingsStreamItem.Type, scanSettingsStreamItem);
			}

            // The script's extraction folder is compressed into a CAB at the name
            // UpdateValidationScript uses, read into a new stream using the file length, and the
            // CAB is deleted. If no CAB file appears, no script part is added and no error is
            // raised.
            if ((types & JobMetaData.ValidationScript) == JobMetaData.ValidationScript && Profile.ValidationScripts.Count > 0)
            {
                string zipPath = Eclipse.EclipseStorage.Shared.Paths.ScriptCABFullName(Eclipse.EclipseStorage.Storage.StorageInfo.ScriptsPath, Profile.ValidationScripts[0].ScriptID);

				string extractionDir = string.Format(@"{0}\{1}", Eclipse.EclipseStorage.Storage.StorageInfo.ScriptsPath, Profile.ValidationScripts[0].ScriptID);
				ICab cab = new Cab();
                cab.CompressFolder(zipPath, extractionDir);
                if (File.Exists(zipPath))
                {
				    using (Stream s = new FileStream(zipPath, FileMode.Open))
				    {
					    StreamItem scriptStreamItem = new StreamItem();
					    scriptStreamItem.Type = (int)JobMetaData.ValidationScript;
					    scriptStreamItem.StreamData = StreamExtension.ReadStream(s, s.Length);
					    data.Add(scriptStreamItem.Type, scriptStreamItem);
				    }
                }

                try
                {
                    File.Delete(zipPath);
                }
                catch { }
            }

			return data;
		}

        private static void SaveDataStreams(JobMetaDataArgs args, Dictionary<int, StreamItem> lstStreams)
		{
            // All parts reach storage as one combined stream in a single SaveJobMetaData call,
            // described by args (job, workstation, types and script id).
            using (Stream jobDataStream = StreamExts.CombineToStream(lstStreams))
			{
				Storage.GetJob(StorageMode.Database).SaveJobMetaData(args, jobDataStream);
			}
		}
		#endregion

		#endregion
	}
}
