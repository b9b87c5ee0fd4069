using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.JobsManagement.Data;
using Galtarix.Eclipse.JobsManagement.KCECRelease;
using Galtarix.Eclipse.JobsManagement.Properties;
using Galtarix.Eclipse.Tools;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
using Galtarix.VRS.UI.Common.Tools;
using IUndoableManager = Galtarix.Eclipse.Tools.IUndoableManager;

namespace Galtarix.Eclipse.JobsManagement
{
	public partial class JobsManager : IUndoableManager
	{
		public void SetCurrentIndexFieldLabel(string value)
		{
			if ((CurrentIndexField != null) && (!CurrentIndexField.Label.Equals(value)))
			{				
				ValidateIndexField(value);

				//KO Release
				string strOldLabel = CurrentIndexField.Label;              
				CurrentIndexField.Label = value;
				OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.Label);

				if (CurrentJob != null && IsReleaseScriptKCEC(CurrentJob.Profile.CurrentReleaseScriptId))
				{
					// The old label is captured before the assignment so the release setup can be
					// told about the rename as a pair of old and new names.
					KCECSetupManager.NotifyIndexRenameEvent(CurrentJob, strOldLabel, value);
				}

			}
		}

		public void SetCurrentIndexFieldDefault(string value)
		{
			if ((CurrentIndexField != null) && (!CurrentIndexField.Default.Equals(value)))
			{
				CurrentIndexField.Default = value;
				OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.DefaultValue);
				// Editing a setting clears undo/redo history, so earlier steps cannot be replayed
				// over the new value. The label, offset and zoom setters do not clear it.
				_undoRedoManager.Clear();
			}
		}

		public void SetCurrentIndexFieldFormat(string value)
		{
			if ((CurrentIndexField != null) && (!CurrentIndexField.Format.Equals(value)))
			{
				CurrentIndexField.Format = value;
				OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.Format);
				_undoRedoManager.Clear();
			}
		}

		public void SetCurrentIndexFieldOnPage(int value)
		{
			if ((CurrentIndexField != null) && (CurrentIndexField.OnPage != value))
			{
				CurrentIndexField.OnPage = value;
				OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.OnPage);
				_undoRedoManager.Clear();
			}
		}

		public void SetCurrentIndexFieldMinimumLength(int value)
		{
			if ((CurrentIndexField != null) && (CurrentIndexField.MinimumLength != value))
			{
				CurrentIndexField.MinimumLength = value;
				OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.MinimumLength);
				_undoRedoManager.Clear();
			}
		}

		public void SetCurrentIndexFieldSticky(bool value)
		{
			if ((CurrentIndexField != null) && (CurrentIndexField.Sticky != value))
			{
				CurrentIndexField.Sticky = value;
				OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.Sticky);
				_undoRedoManager.Clear();
			}
		}

		public void SetCurrentIndexFieldRequired(bool value)
		{
			if ((CurrentIndexField != null) && (CurrentIndexField.Required != value))
			{
				CurrentIndexField.Required = value;
				OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.Require);
				_undoRedoManager.Clear();
			}
		}

		public void SetCurrentIndexFieldOffset(Point value)
		{
			if (CurrentIndexField != null)
			{
				if (!CurrentIndexField.Offset.Equals(value))
				{
					CurrentIndexField.Offset = value;
					OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.Offset);
				}
			}
		}

		public void SetCurrentIndexFieldZoomScale(int nZoomScale)
		{
			if (CurrentIndexField != null && CurrentIndexField.ZoomScale != nZoomScale)
			{
				CurrentIndexField.ZoomScale = nZoomScale;
				OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.ZoomScale);
			}
		}

		public void SetCurrentIndexFieldType(IndexFieldInfo.Type newType)
		{
			if ((CurrentIndexField != null) && (CurrentIndexField.FieldType != newType))
			{
				// Reset the value of data source A
				if (CurrentIndexField.FieldType == IndexFieldInfo.Type.DatabaseLookup)
				{
					CurrentJob.DefaultIndexValue.ResetOdbc();
				}

				CurrentIndexField.FieldType = newType;

				// The mask is rebuilt after the type is assigned because the mask depends on the
				// new type; the default-value mask is then rebuilt from it.
				CurrentIndexField.UpdateElementMask();
				SetCurrentIndexFieldDefaultValueMask(newType);

				OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.FieldType);
				_undoRedoManager.Clear();
			}
		}

		public void SetCurrentIndexFieldDefaultValueMask(IndexFieldInfo.Type fieldType)
		{
			if (CurrentIndexField != null)
			{
				// A null mask is built on demand, so the default value always gets a mask from the
				// current field.
				if (CurrentIndexField.ElementMask == null)
				{
					CurrentIndexField.UpdateElementMask();
				}
				CurrentJob.DefaultIndexValue.SetElementMask(CurrentIndexField.ElementMask);
			}
		}

		public void UpdateDatabaseLookupIndexFieldElementMask()
		{
			var dbLookupIndexField = CurrentJob.DbLookupIndexField;
			if (dbLookupIndexField == null)
			{
				return;
			}

			dbLookupIndexField.UpdateElementMask();

			// Standard field masks depend on the database lookup information, so each one is
			// rebuilt whenever the lookup field's mask changes.
			foreach (var iField in CurrentJob.IndexFields)
			{
				if (iField.FieldType == IndexFieldInfo.Type.SingleLine)
				{
					iField.UpdateElementMask();
				}
			}

			SetCurrentIndexFieldDefaultValueMask(CurrentIndexField.FieldType);
		}

		public void RefreshDatabaseLookupIndexFieldDataSource()
		{
			if (CurrentJob != null &&
				CurrentJob.DbLookupIndexField != null &&
				!CurrentJob.DbLookupIndexField.IsDataTableCached())
			{
				CurrentJob.DbLookupIndexField.RefreshDataSource();
			}
		}

		public void UpdateAllChoiceListIndexFieldAvailableValues()
		{
			if (CurrentJob != null)
			{
				foreach (var iField in CurrentJob.IndexFields)
				{
					if (iField.FieldType == IndexFieldInfo.Type.ChoiceList)
					{
						UpdateChoiceListIndexFieldAvailableValues(iField);
					}
				}
			}
		}

		public void UpdateChoiceListIndexFieldAvailableValues(IndexField choiceField)
		{
			bool bSucceeded = false;
			if (choiceField.ChoiceListDbLookUp)
			{
				var dataSource = choiceField.DataSource;

				if (dataSource != null && dataSource.ActiveTable != null && !string.IsNullOrEmpty(dataSource.ActiveTable.IndexField))
				{
					try
					{
						// fetch the data
						if (string.IsNullOrEmpty(dataSource.ActiveTable.DescriptionField) || (dataSource.ActiveTable.IndexField.Equals(dataSource.ActiveTable.DescriptionField)))
						{
							bSucceeded = DataObjectController.Instance().FillDataSource(dataSource, dataSource.ActiveTableName, dataSource.ActiveTable.IndexField);
						}
						else
						{
							bSucceeded = DataObjectController.Instance().FillDataSource(
								dataSource,
								dataSource.ActiveTableName,
								dataSource.ActiveTable.IndexField,
								new[] { dataSource.ActiveTable.DescriptionField });
						}
					}
					catch (Exception ex)
					{
						EclipseMessageBox.ShowMessage(ex.Message);
					}

					if (bSucceeded)
					{
						try
						{
							List<string> fieldsToParse = !string.IsNullOrEmpty(dataSource.ActiveTable.DescriptionField) ? 
								new List<string> { dataSource.ActiveTable.IndexField, dataSource.ActiveTable.DescriptionField } : new List<string> { dataSource.ActiveTable.IndexField };

							// The parsed text is split on both CR and LF with empty entries
							// removed, so CRLF line endings do not produce blank choices, and the
							// Trim drops blank lines at either end.
							string[] newValues = DataHelper.ParseFromDataTableToString(dataSource.ActiveTable.Data, fieldsToParse.ToArray())
								.Trim()
                                .Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
							choiceField.AvailableValues = new ReadOnlyCollection<string>(newValues);
						}
						catch
						{
							bSucceeded = false;
						}
						finally
						{
							//
							// release the DataTable stored in the DataSource
							//
							choiceField.DataSource.ActiveTable.SetData(null);
						}
					}

					// AvailableValues, the element mask and the default-value mask change only on
					// success; on a failed fill or parse the earlier choices stay. A fill
					// exception is shown to the user and not rethrown.
					if (bSucceeded)
					{
						choiceField.UpdateElementMask();
						// The default-value mask belongs to the current field only, so it is
						// rebuilt only when the refreshed field is the one being edited.
						if (choiceField.Id.Equals(CurrentIndexField.Id))
						{
							SetCurrentIndexFieldDefaultValueMask(choiceField.FieldType);
						}
					}
				}
			}
		}

		public void SetCurrentIndexFieldAvailableValues(IList<string> values)
		{
			if (CurrentIndexField != null)
			{
				switch (CurrentIndexField.FieldType)
				{
					case IndexFieldInfo.Type.ChoiceList:
						CurrentIndexField.AvailableValues = new ReadOnlyCollection<string>(values);
						CurrentIndexField.UpdateElementMask();
						SetCurrentIndexFieldDefaultValueMask(CurrentIndexField.FieldType);
						break;

					// The lookup's values feed the standard fields' masks, so those are rebuilt as
					// well as the lookup field's own mask.
					case IndexFieldInfo.Type.DatabaseLookup:
						CurrentIndexField.UpdateElementMask();
						foreach (var iField in CurrentJob.IndexFields)
						{
							if (iField.FieldType == IndexFieldInfo.Type.SingleLine)
							{
								iField.UpdateElementMask();
							}
						}

						SetCurrentIndexFieldDefaultValueMask(CurrentIndexField.FieldType);
						break;

					case IndexFieldInfo.Type.SingleLine:
						CurrentIndexField.UpdateElementMask();
						SetCurrentIndexFieldDefaultValueMask(CurrentIndexField.FieldType);
						break;
				}

				OnCurrentIndexFieldSettingsChanged(IndexFieldSettingChangedType.AvailableValues);
				_undoRedoManager.Clear();
			}
		}

		public IndexField DBLookupField { get { return CurrentJob.DbLookupIndexField; } }

		private Dictionary<JobHeader, List<BatchHeader>> GetAllJobHeaders(List<DiskJob> jobs)
		{
			Dictionary<JobHeader, List<BatchHeader>> jobsInfo = new Dictionary<JobHeader, List<BatchHeader>>();

			foreach (DiskJob job in jobs)
			{
				try
				{
					// Key - job header, Value - job's batch headers
					jobsInfo.Add(job.Header, new List<BatchHeader>());
					foreach (DiskBatch batch in job.Batches)
					{
						jobsInfo[job.Header].Add(batch.Header);
					}
				}
				catch (Exception)
				{
					// Current job or batch data was invalidated, Data is corrupted
					if (!IsCurrentJobOrBatchInvalid)
					{
						throw;
					}
				}
			}
			return jobsInfo;
		}

		public void RefreshJobsList()
		{
			lock (m_JobsListLock)
			{
				IJobStorage jobStore = Storage.GetJob(StorageMode.Auto);
				if (jobStore != null)
				{
					List<DiskJob> newJobs = new List<DiskJob>();
					List<string> names = jobStore.GetJobNames(false);
					if (names != null)
					{
						foreach (string jobName in names)
						{
							// Every job except the current one is reloaded read-only from storage;
							// the current instance is reused so its open state and unsaved edits
							// are kept. A job that fails to load is logged and left out of the
							// list, and the rest still load.
							if (_currentJob == null || (String.Compare(jobName, _currentJob.Name) != 0))
							{
								try
								{
									DiskJob job = DiskJob.Load(jobName, false, null, true);
									// refresh only the names of the batches
									job.RefreshBatchesList();
									newJobs.Add(job);
								}
								catch (Exception ex)
								{
									LogManager.GetInstance().Log(this, ex, LogLevel2.ERROR);
								}
							}
							else
							{
								newJobs.Add(_currentJob);
								// refresh only the names of the batches
								_currentJob.RefreshBatchesList();
							}
						}
						// The whole list is replaced at once while the lock is held, so readers
						// holding the same lock never see a half-built list. When storage or the
						// name list is null, the old list stays and no event is raised.
						_jobs = newJobs;
						OnJobsListChanged(new JobsListChangedEventArgs(GetAllJobHeaders(_jobs)));
					}
				}
			}
		}

		public void RefreshJobTemplatesList()
		{
			List<DiskJob> newTemplates = new List<DiskJob>();
			IJobStorage jobStorage = Storage.GetJob(StorageMode.Auto);
			List<string> names = jobStorage.GetJobNames(true);
			foreach (string templateName in names)
			{
				try
				{
					newTemplates.Add(DiskJob.Load(templateName, true, null, true));
				}
				catch (Exception ex)
				{
					LogManager.GetInstance().Log(this, ex, LogLevel2.ERROR);
				}
			}
			_jobTemplates = newTemplates;
			OnJobTemplatesListChanged();
		}

		public void OpenJob(string jobName)
		{
			OpenJob(jobName, null, true);
		}

		public void OpenJob(string jobName, string batchName, bool saveCurrentJob)
		{
			DiskJob j = GetJobForOpen(jobName);

			// If the job is in the entries in user database but the real job folder does not exist in file system
			// delete the job
			bool jobExistInDatabase = IsJobExistedInDatabase(jobName, false);
			// The job is in the in-memory list but no longer in the database, so it is removed
			// from the list and listeners are told before the not-found exception is thrown below.
			if (!jobExistInDatabase && j != null)
			{
				DeleteJob(jobName);
				OnJobsListChanged(new JobsListChangedEventArgs(GetAllJobHeaders(_jobs)));
			}

			if (!jobExistInDatabase)
			{
				// "No job found with name '{0}'."
				throw ExceptionFactory.CreateException(
					JobExceptionEnum.ExceptionJobNotFound,
					new Dictionary<JobExceptionParamEnum, object> { { JobExceptionParamEnum.JobName, jobName } });
			}

			// we open it from the disk
			if (j == null)
			{
				// This only happens when the job exists in the database but not in the in-memory
				// list; it is loaded, its ODBC defaults are set up, and it is inserted in sorted
				// order so later lookups find it.
				j = DiskJob.Load(jobName, false, null, false);

				// Initialize The ODBC default value using the current value
				j.InitODBCDefaultValues(false);

				// Insert the new job instance in the jobs list
				InsertJob(j);
			}

			// Reopening the job that is already current skips the close and reload steps;
			// GetJobForOpen has already reloaded its settings when the server copy was newer.
			if (!ReferenceEquals(j, _currentJob))
			{
				// Close the current job
				CloseJob(true, saveCurrentJob);

				if (EScanSettingsManager != null)
				{
					// Refresh profiles thus after switching this job in the database there are the export profiles of the switched job displayed.
					EScanSettingsManager.RefreshScanProfilesList();
				}

				_currentJob = j;
				_viewersManager.Load(_currentJob.Session.CurrentWorkingMode, _currentJob.Session.ViewersState);
				_viewersManager.SetCurrentWorkingMode(_currentJob.Session.CurrentWorkingMode);
				AppSettingsManager.GetInstance().LastJobUsed = jobName;

				_currentJob.Open(_userName);

				UpdateCurrentJobSettings();

				try
				{
					// Refresh batches list
					_currentJob.RefreshBatchesList();

					if (!string.IsNullOrEmpty(batchName))
					{
						// If the new batch already exists then open new existing batch.
						if (_currentJob.GetBatch(batchName) != null)
						{
							OpenBatch(batchName, false, false);
						}
						else
						{
							Storage.GetBatch(StorageMode.Auto)
								.ValidateBatchName(jobName, _currentJob.JobBatchesPath(), batchName);
							NewBatch(batchName, true, EclipseViewersManager.GetInstance().WorkingMode != EclipseWorkingMode.Quality);
						}
					}
					else if (_currentJob.BatchExists(_currentJob.Session.LastBatchOpened))
					{
						DiskBatch batchToOpen = _currentJob.GetBatch(_currentJob.Session.LastBatchOpened);
						if (batchToOpen != null && !batchToOpen.IsOpened &&
							!batchToOpen.IsLocked)
						{
							OpenBatch(_currentJob.Session.LastBatchOpened, false, false);
						}
					}
				}
				finally
				{
					//This must be last. OnCurrentJobChanged signals FMP that the job is opened
					OnCurrentJobChanged(true);
					_currentJob.IsChanged = false;
				}
			}
		}

		private void ReloadCurrentJobSettings(bool ignoreShowError)
		{
			if (IsJobUpdated(_currentJob.LastWriteTime))
			{
				_currentJob.ReloadJobSettings(true, false, ignoreShowError: ignoreShowError);

				_currentJob.UpdateZonalSamples(
					_currentJob.Profile.IndexFields,
					false);

				// Initialize The ODBC default value using the current value
				_currentJob.InitODBCDefaultValues(ignoreShowError: ignoreShowError);

				UpdateCurrentJobSettings();
				OnCurrentJobChanged(true);
				_currentJob.IsChanged = false;
			}
			// check if the selected scanner profile is updated in the database
			else if (EScanSettingsManager.IsScanProfileUpdated(EScanSettingsManager.CurrentScannerName, _currentJob.Settings.AssociatedProfile))
			{					
				// The profile is reloaded only when the scanner still lists the job's associated
				// profile, so a deleted or renamed profile is never requested.
				if (EScanSettingsManager.GetScanProfileNameList(EScanSettingsManager.CurrentScannerName).Count(item => item.ProfileName == _currentJob.Settings.AssociatedProfile) > default(int))
				{
					// Current selected scanner profile is updated thus we need to refresh our settings
					EScanSettingsManager.LoadScanProfile(CurrentJob.Settings.AssociatedProfile, EScanSettingsManager.CurrentScannerName);
				}
				OnCurrentJobChanged(true);
				_currentJob.IsChanged = false;				
			}
		}

		private void UpdateCurrentJobSettings()
		{
			if (CurrentJob != null)
			{
				// Update the list of available options for ChoiceList index fields
				UpdateAllChoiceListIndexFieldAvailableValues();
                
				// Update index fields data masks. They depend on Database Lookup information.
				UpdateDatabaseLookupIndexFieldElementMask();

				// Set scan settings.
				EScanSettingsManager.SetCurrentJobSettings(CurrentJob.Settings.ScanSettings);
				// 99 is "Folder location" id, according to html resources file
				EScanSettingsManager.SetValue((ScanSettingsID)99, CurrentJob.Session.LocalScannersSettings.FolderScan.FolderPath);

				// After the current job is set we should also clear / set the next Open Action list
				CurrentJob.Settings.ScanSettings.SetNextOpenActionList(new List<LoadAction>());

				// Update the proper export profiles
				if (EScanSettingsManager.GetScanProfileNameList(EScanSettingsManager.CurrentScannerName).Count(item => item.ProfileName == _currentJob.Settings.AssociatedProfile) > default(int))
				{
					EScanSettingsManager.LoadScanProfile(CurrentJob.Settings.AssociatedProfile, EScanSettingsManager.CurrentScannerName);
				}
			}
		}

		public DialogResult AskAndPublish()
		{
			DialogResult result = DialogResult.No;

			// Only administrators are asked, and only when the current job has unsaved changes;
			// otherwise the result stays No.
			if (_currentJob != null && _currentJob.IsChanged &&
				AppSettingsManager.GetInstance().RoleType == RoleType.ADMINISTRATOR)
			{
				result = EclipseMessageBox.ShowWarning(Resources.Msg_PublishJobChanges,
					MessageBoxButtons.YesNoCancel, MessageBoxDefaultButton.Button1);
			}

			// Yes compiles the validation script and saves. No throws away the changed flag so the
			// question is not asked again. Cancel leaves the job unchanged so callers can stop.
			if (result == DialogResult.Yes && _currentJob != null)
			{
				IsValidationScriptCompiled(_currentJob, ScriptType.Validation);
				_currentJob.Save();
			}

			if (_currentJob != null && _currentJob.IsChanged && result == DialogResult.No)
			{
				_currentJob.IsChanged = false;
			}

			return result;
		}

		private bool IsJobExistedInDatabase(string jobName, bool isTemplate)
		{
			return Storage.GetJob(StorageMode.Auto).JobExists(jobName, isTemplate);
		}

		/// <summary>
		/// Checks whether the server has a newer version of a job
		/// </summary>
		/// <param name="lastWriteTime"></param>
		/// <returns></returns>
		public bool IsJobUpdated(DateTime lastWriteTime)
		{
			bool isUpdated = false;
			// Labeler, Validator, Express Productions and Express Recognize
			if (Storage.AppMode != AppMode.LABELER && CurrentJob != null)
			{
				var jobHeader = DiskJob.LoadHeader(CurrentJob.Name, false).Header;

				if (jobHeader.LastWriteTime != lastWriteTime)
				{
					isUpdated = true;
				}
			}
			return isUpdated;
		}

		public void CloseJob()
		{
			CloseJob(true, true);
		}

		private void CloseJob(bool sendUpdates, bool saveCurrentJob)
		{
			if (_currentJob != null)
			{
				// In LABELER mode, the headers of every batch other than the open one are saved
				// before the job closes.
				if (Storage.AppMode == AppMode.LABELER)
				{
					// when the batch is not opened
					foreach (DiskBatch batch in BatchesList)
					{
						if (CurrentBatch == null || (!CurrentBatch.Name.Equals(batch.Name)))
						{
							batch.SaveBatchHeader(batch.Header, TransactionInfo.Default);
						}
					}
				}

				if (sendUpdates)
				{
					_viewersManager.WorkingMode = EclipseWorkingMode.Session;
					_currentJob.Session.ViewersState = new List<EclipseViewerState>();
					_viewersManager.Save(_currentJob.Session.ViewersState);
					_currentJob.Session.CurrentWorkingMode = _viewersManager.WorkingMode;
				}

				// close the batch
				CloseBatch(false, true, false, false);

				// Reset Scan Settings.
				EScanSettingsManager.SetCurrentJobSettings(null);

				// Detaches all FMP event listeners for the job.
				OnCurrentJobClosing();

				// close the job
				_currentJob.Close(saveCurrentJob);
				// _currentJob is cleared before OnCurrentJobChanged so listeners already see no
				// current job.
				_currentJob = null;

				if (sendUpdates)
				{
					OnCurrentJobChanged(true);
				}

				_undoRedoManager.Clear();

				if (sendUpdates)
				{
					_viewersManager.SetCurrentWorkingMode(EclipseWorkingMode.None);
				}
			}
		}

		public DiskJob GetJob(string jobName, bool requireLatestSettings)
		{
			// if the current job is the job with that name 
			bool sameJob = _currentJob != null && (String.Compare(_currentJob.Name, jobName) == 0);
			lock (m_JobsListLock)
			{
				foreach (var workingJob in _jobs)
				{
					if (workingJob.Name.Equals(jobName))
					{
						if (requireLatestSettings)
						{
							if (sameJob)
							{
								ReloadCurrentJobSettings(true);
							}
							else
							{
								workingJob.ReloadJobSettings(true, false, ignoreShowError: true);
							}
						}
						return workingJob;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Attempts to load the specified job for opening (considering the current job, default error handling, etc.)
		/// </summary>
		/// <param name="jobName"></param>
		/// <returns></returns>
		public DiskJob GetJobForOpen(string jobName)
		{
			// if the current job is the job with that name 
			bool sameJob = _currentJob != null && (String.Compare(_currentJob.Name, jobName) == 0);
			lock (m_JobsListLock)
			{
				foreach (var workingJob in _jobs)
				{
					if (workingJob.Name.Equals(jobName))
					{
						if (sameJob)
						{
							ReloadCurrentJobSettings(false);
						}
						else
						{
							workingJob.ReloadJobSettings(true, false, ignoreShowError: false);
							workingJob.UpdateZonalSamples(workingJob.Profile.IndexFields, false);
							// Initialize the ODBC default value using the current value
							workingJob.InitODBCDefaultValues(ignoreShowError: false);
						}
						return workingJob;
					}
				}
			}
			return null;
		}

		private DiskJob GetJobTemplate(string jobName)
		{
			// Refreh the templates list
			RefreshJobTemplatesList();

			foreach (DiskJob workingTemplate in _jobTemplates)
			{
				if (String.Compare(workingTemplate.Name, jobName) == 0)
				{
					// A fresh copy is loaded and its parts are copied into the instance already in
					// the list, so references others hold to that instance see the latest template
					// data.
					DiskJob template = DiskJob.Load(jobName, true, null, true);
					workingTemplate.Profile = template.Profile;
					workingTemplate.Header = template.Header;
					workingTemplate.Settings = template.Settings;
					workingTemplate.IndexFields = template.IndexFields;
					workingTemplate.Session = template.Session;
					return workingTemplate;
				}
			}
			return null;
		}

		public bool JobExists(string jobName)
		{
			return GetJob(jobName, false) != null;
		}

		public bool JobTemplateExists(string jobName)
		{
			return GetJobTemplate(jobName) != null;
		}

		public void NewJobFromTemplate(string jobName, string templateName)
		{
			if (AskAndPublish() == DialogResult.Cancel)
			{
				return;
			}

			// Trim the job name
			jobName = jobName.Trim();

			// Validate the new name (and throw an exception if something is wrong)
			Storage.GetJob(StorageMode.Auto).ValidateJobName(null, jobName, false);

			DiskJob template = GetJobTemplate(templateName);
			if (template == null)
			{
				// "No job found with name '{0}'."
				throw ExceptionFactory.CreateException(
					JobExceptionEnum.ExceptionJobNotFound,
					new Dictionary<JobExceptionParamEnum, object> { { JobExceptionParamEnum.JobName, templateName } });
			}

			// The pathes need to be recalculated based on the new job name
			DiskJob job = DiskJob.FromTemplate(jobName, template);

			// Close the current job
			CloseJob();

			// By setting the job settings to null (default), the job's current settings will be copied
			// recursively to the new job. Since the default settings object take an extra two seconds of
			// processing time, it should be nulled prior to copying.
			var previousScanSettings = job.Settings.ScanSettings;
			job.Settings.ScanSettings = null;
			// The values for job's ScanSettings should be equal to default scan profile after template_applied
			job.Init_JobsScanSettings();

			// now create the new job
			NewJob(job);

			// just put them back in the job, so that _currentJob contains proper Scan Settings
			EScanSettingsManager.Template_ApplyTemplate(previousScanSettings);
		}

		public void NewJob(string jobName)
		{
			if (jobName == null)
			{
				throw ExceptionFactory.CreateException(JobExceptionEnum.JobNameMissing);
			}

			if (AskAndPublish() == DialogResult.Cancel)
			{
				return;
			}

			string parentPath = Storage.GetJob(StorageMode.Auto).GetJobsBatchesRootPath();

			// Trim the job name
			jobName = jobName.Trim();

			// Validate the new name (and throw an exception if something is wrong)
			Storage.GetJob(StorageMode.Auto).ValidateJobName(parentPath, jobName, false);

			// Only non-template jobs are checked for the name clash, even though the message text
			// speaks of a template.
			if (Storage.GetJob(StorageMode.Auto).JobExists(jobName, false))
			{
				// A base template with the name '{0}' already exists. Enter a different name.
				throw ExceptionFactory.CreateException(JobExceptionEnum.ExceptionJobTemplateAlreadyExists,
					new Dictionary<JobExceptionParamEnum, object> { { JobExceptionParamEnum.JobName, jobName } });
			}

			CloseJob();
			NewJob(new DiskJob(parentPath, jobName, false));
		}

		private void NewJob(DiskJob job)
		{
			// The lock is held from the insert through the open, so RefreshJobsList cannot swap
			// the list in between. Since C# locks are reentrant, the nested locks on this thread
			// do not deadlock.
			lock (m_JobsListLock)
			{
				InsertJob(job);
				OnJobCreated(new JobCreatedEventArgs(job));
				OnJobsListChanged(new JobsListChangedEventArgs(GetAllJobHeaders(_jobs)));

				// open the job and the default batch
				OpenJob(job.Name);
			}
		}

		private void InsertJob(DiskJob job)
		{
			lock (m_JobsListLock)
			{
				//
				// Inserting keeping the sorted order of jobs by job name
				// Starting to compare from last.
				//
				int currIdx = _jobs.Count - 1;
				for (; currIdx >= 0; currIdx--)
				{
					DiskJob cj = _jobs[currIdx];
					if (0 > String.Compare(cj.Name, job.Name))
					{
						break;
					}
				}

				// Walking back from the end, currIdx stops at the last job whose name sorts before
				// the new one, so the insert goes right after it; with names A, C, D and new B it
				// stops at A (index 0) and inserts at 1. An empty list leaves currIdx at -1 and
				// inserts at 0. Equal names do not stop the walk, so a new job goes ahead of any
				// existing job with the same name.
				_jobs.Insert(currIdx + 1, job);
			}
		}

		public void DeleteCurrentJob()
		{
			if (_currentJob == null)
			{
				return;
			}
			DiskJob job = _currentJob;

			// A job that still has batches is refused before anything is closed or deleted.
			if (!DiskJob.IsEmpty(job.Name))
			{
				// "The job {0} cannot be deleted because it contains batches. Please delete them first."
				throw ExceptionFactory.CreateException(JobExceptionEnum.ExceptionJobIsNotEmpty,
					new Dictionary<JobExceptionParamEnum, object> { { JobExceptionParamEnum.JobName, job.Name } });
			}

			if (job.IsOpened)
			{
				CloseJob(true, true);
			}

			// delete the job
			Storage.GetJob(StorageMode.Auto).DeleteJob(job.Name, job.Header.JobsBatchesPath, false);
			DeleteJob(job.Name);
			OnJobsListChanged(new JobsListChangedEventArgs(GetAllJobHeaders(_jobs)));
			OnJobDeleted(new JobDeletedEventArgs(job.Name));
		}

		private void DeleteJob(string jobName)
		{
			lock (m_JobsListLock)
			{
				if (_jobs.Count > 0)
				{
					for (int i = 0; i < _jobs.Count; i++)
					{
						if (_jobs[i].Name.Equals(jobName))
						{
							// Release-script setup hears about the deletion before the job leaves
							// the list, while its profile can still be read.
							if (IsReleaseScriptKCEC(_jobs[i].Profile.CurrentReleaseScriptId))
							{
								KCECSetupManager.NotifyDeleteEvent(_jobs[i]);
							}

							_jobs.RemoveAt(i);
							break;
						}
					}
				}
			}
		}

		public string PossibleNameSaveAsJob()
		{
			if (_currentJob == null)
			{
				return String.Empty;
			}

			string name = String.Format(Resources.JobsManager_CopyOf0, _currentJob.Name);
			// The first candidate has no number and the loop starts at 2, so candidates run "Copy
			// of X", then the copy-2 format, then 3, and so on until a name is free.
			int counter = 1;
			while (Storage.GetJob(StorageMode.Auto).JobExists(name, false))
			{
				name = String.Format(Resources.JobsManager_Copy0Of1, ++counter, _currentJob.Name);
			}
			return name;
		}

		public string PossibleNameSaveAsJobTemplate()
		{
			if (_currentJob == null)
			{
				return String.Empty;
			}

			string name = String.Format(Resources.JobsManager_TemplateOf0, _currentJob.Name);
			int counter = 1;
			while (JobTemplateExists(name))
			{
				name = String.Format(Resources.JobsManager_Template0Of1, ++counter, _currentJob.Name);
			}
			return name;
		}

		public string PossibleNewJobName()
		{
			string name = Resources.DefaultJobName;
			int counter = 1;
			while (Storage.GetJob(StorageMode.Auto).JobExists(name, false))
			{
				// The default name is tried first, then "Name (2)", "Name (3)" and so on.
				name = String.Format("{0} ({1})", Resources.DefaultJobName, ++counter);
			}
			return name;
		}

		public void SaveCurrentJobAs(string newJobName, bool overwrite)
		{
			if (_currentJob == null)
			{
				return;
			}

			// Trim the job name
			newJobName = newJobName.Trim();

			// Validate the new name (and throw an exception if something is wrong)
			Storage.GetJob(StorageMode.Auto).ValidateJobName(null, newJobName, false);

			// then save its content under newName
			_currentJob.SaveAs(newJobName, overwrite);

			// Refresh jobs list
			RefreshJobsList();

			// then open job again disregarding any changes to the initial job
			OpenJob(newJobName);
		}
	}
}
