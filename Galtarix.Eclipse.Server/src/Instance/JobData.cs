#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Server.Utilities;
using Galtarix.VRS.UI.Common.Tools;

#endregion

namespace Galtarix.Eclipse.Server.Instance
{
    /// <summary>
    /// Manages job data.  
    /// </summary>
    internal class JobData
    {
        /// <summary>
        /// Batches keyed by full batch path, compared case-insensitively, so two paths differing
        /// only in letter case name the same batch.
        /// </summary>
        private Dictionary<string, BatchData> _batches;
        private ReaderWriterLockLight _batchesLock;
        /// <summary>
        /// False until the first LoadBatchesOnDemand pass for a non-template job; reset by
        /// LoadJobData when batches are reloaded.
        /// </summary>
        private bool _batchesLoaded;
        private Galtarix.Eclipse.EclipseStorage.IJobStorage _jobStorage;
        private Galtarix.Eclipse.EclipseStorage.IBatchStorage _batchStorage;
        #region Constructors

        /// <summary>
        /// Storage must be assigned before LoadJobData, which reads header and profile through it.
        /// Batches are not loaded here; they load on first access.
        /// </summary>
        public JobData(string jobName, bool isTemplate)
        {
            _jobStorage = Galtarix.Eclipse.EclipseStorage.Storage.GetJob(StorageMode.FileSystem);
            _batchStorage = Galtarix.Eclipse.EclipseStorage.Storage.GetBatch(StorageMode.FileSystem);
            LoadJobData(jobName, isTemplate, false);
            this.JobLock = new ReaderWriterLockLight();
            _batches = new Dictionary<string, BatchData>(StringComparer.InvariantCultureIgnoreCase);
            _batchesLock = new ReaderWriterLockLight();
        }
        #endregion


        #region Properties

        public JobHeader Header { get; private set; }
        /// <summary>
        /// Gets the Profile (document specification) associated with the Job.
        /// </summary>
        public Galtarix.Eclipse.EclipseStorage.Metadata.JobProfile Profile { get; private set; }
        public bool IsTemplate { get; private set; }

        public ReaderWriterLockLight JobLock { get; private set; }

        /// <summary>
        /// Returns a snapshot copy taken under the reader lock, so later adds or removes do not
        /// change a list already handed out.
        /// </summary>
        public System.Collections.ObjectModel.ReadOnlyCollection<BatchData> Batches
        {
            get
            {
                LoadBatchesOnDemand();
                try
                {
                    _batchesLock.AcquireReaderLock();
                    return _batches.Values.ToList<BatchData>().AsReadOnly();
                }
                finally
                {
                    _batchesLock.ReleaseReaderLock();
                }
            }
        }
        #endregion

        /// <summary>
        /// Loads the data for the job.
        /// </summary>
        public void LoadJobData(string jobName, bool bTemplate, bool bReloadBatches)
        {
            // One argument object is reused for header and profile reads; only its Type changes
            // between the two calls.
            Galtarix.Eclipse.EclipseStorage.JobMetaDataArgs data = new JobMetaDataArgs(jobName, bTemplate);

            // Load the header info from database or from config directory.
            data.Type = JobMetaData.JobHeader;
            Header = Galtarix.Eclipse.DataContract.JobHeader.Load(jobName,
                _jobStorage.GetJobMetaData(data), true);

            // Read the profile
            data.Type = JobMetaData.JobProfile;
            Profile = Galtarix.Eclipse.EclipseStorage.Metadata.JobProfile.Load(
              _jobStorage.GetJobMetaData(data));

            // set the validation script (if one exists)
            if(Profile.ValidationScripts.Count > 0)
            {
                // The script id is set on the argument object after both reads, so neither read
                // uses it.
                data.ScriptID = Profile.ValidationScripts[0].ScriptID;
            }
            IsTemplate = bTemplate;

            // Reloading clears the cached batches and the loaded flag together; otherwise
            // LoadBatchesOnDemand would skip the reload and stale entries would stay.
            if (bReloadBatches)
            {
                try
                {
                    _batchesLock.AcquireWriterLock();
                    _batches.Clear();
                    _batchesLoaded = false;
                }
                finally
                {
                    _batchesLock.ReleaseWriterLock();
                }
                LoadBatchesOnDemand();
            }
        }

        /// <summary>
        /// Updates the batch and document counts based on the batches in the list.
        /// </summary>
        public void RefreshCounts()
        {
            // Totals are rebuilt from zero each call, so calling it twice gives the same counts.
            // Batches with a null header count toward BatchCount but add no documents or pages.
            LoadBatchesOnDemand();

            try
            {
                _batchesLock.AcquireReaderLock();
                Header.BatchCount = _batches.Count;
                Header.DocumentCount = 0;
                Header.PageCount = 0;
                foreach (BatchData batch in _batches.Values)
                {
                    if (batch.Header != null)
                    {
                        Header.DocumentCount += batch.Header.DocumentCount;
                        Header.PageCount += batch.Header.PageCount;
                    }
                }
            }
            finally
            {
                _batchesLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Synchronizes the state of the transmitted header with the state of the database header.
        /// </summary>
        /// <param name="batchPath"></param>
        /// <param name="newVerBatch">The new header to be written to the database.</param>
        public void SynchBatchHeader(string batchPath, BatchHeader newVerBatch)
        {
            // Does nothing when the batch is not cached, so the incoming header keeps its own
            // owner, lock and open values.
            if (BatchExists(batchPath))
            {
                BatchHeader oCurHeader = GetBatch(batchPath).Header;

                //Server maintained properties should always be same as current value
                newVerBatch.Owner = oCurHeader.Owner;
                newVerBatch.Workstation = oCurHeader.Workstation;
                newVerBatch.Locked = oCurHeader.Locked;
                newVerBatch.Opened = oCurHeader.Opened;
                newVerBatch.OpenedDateTime = oCurHeader.OpenedDateTime; 
                // This is set to the most recent value because we want to prevent other events
                // that occur repeatedly within the same millisecond from conflicting with each other.
                newVerBatch.LastWriteTime = DateTime.Now;
            }
        }

        /// <summary>
        /// Returns whether a batch with the specified name exists.
        /// </summary>
        /// <param name="batchPath">Path of the batch to find.</param>
        /// <returns>Whether the batch exists in this job.</returns>
        public bool BatchExists(string batchPath)
        {
            LoadBatchesOnDemand();

            try
            {
                _batchesLock.AcquireReaderLock();
                // An entry whose header is null counts as absent.
                if (_batches.ContainsKey(batchPath) && (_batches[batchPath].Header != null))
                {
                    return true;
                }
                return false;
            }
            finally
            {
                _batchesLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Returns the batch object corresponding to the  batch with the specified name.
        /// </summary>
        /// <param name="batchPath">Path of the batch to find.</param>
        /// <returns>The batch object.</returns>
        public BatchData GetBatch(string batchPath)
        {
            LoadBatchesOnDemand();

            try
            {
                _batchesLock.AcquireReaderLock();
                // Throws KeyNotFoundException when the path is not cached; callers use BatchExists
                // first where the batch may be gone.
                return _batches[batchPath];
            }
            finally
            {
                _batchesLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Renames the batch in this job with the specified name to the new name.
        /// </summary>
        /// <param name="oldName">The batch to be renamed.</param>
        /// <param name="newName">The new name of the batch.</param>
        public void RenameBatch(string oldName, string newName)
        {
            // Both names are turned into full paths under the job's batch directory before lookup,
            // so callers pass bare names.
            LoadBatchesOnDemand();

            bool bExecute = false;
            BatchData batch = null;
            BatchHeader oPreviousHeader = null;

            var batchPath = GetBatchPath(oldName);
            var newBatchPath = GetBatchPath(newName);
            
            // Remove and then add the item from the list of batches.  This will reorder the list, but the 
            // dictionary does not provide an API for changing the key on an existing item.
            if (_batches.ContainsKey(batchPath))
            {
                batch = _batches[batchPath];
                try
                {
                    _batchesLock.AcquireWriterLock();
                    if (_batches.ContainsKey(newBatchPath) && !_batches.Comparer.Equals(batchPath, newBatchPath))
                    {
                        throw new ArgumentException("A batch with the same key already exists.", "newName");
                    }
                    _batches.Remove(batchPath);
                    // The old header is cloned before the name changes so the updated event can
                    // report both old and new values.
                    oPreviousHeader = batch.Header.Clone();

                    batch.Header.BatchName = newName;
                    // newBatchPath is either free or the same key as the removed old path, so Add
                    // does not meet an existing key here.
                    _batches.Add(newBatchPath, batch);
                    bExecute = true;
                }
                finally
                {
                    _batchesLock.ReleaseWriterLock();
                }
                // The event is raised outside the lock so handlers that read the batch list do not
                // run while the writer lock is held.
                if (bExecute)
                {
                    OnBatchUpdated(new BatchUpdatedEventArgs(batch.Header, newBatchPath, oPreviousHeader, batchPath));
                }
            }
        }

        /// <summary>
        /// Loads the specified batch from the database, adding it to the collection of batches in the job.
        /// </summary>
        /// <param name="batchPath">Path of the batch to be loaded.</param>
        public BatchData LoadBatch(string batchPath)
        {
            // The batch name passed to the header load is the last segment of the path.
            BatchHeader oHeader = BatchHeader.Load(Header.JobName, Path.GetFileName(batchPath),
                _batchStorage.GetBatchMetaData(Header.JobName, batchPath, BatchMetaData.Header));
            //Don't allow a client to set the Locked value, since only a lockBatch call can set this attribute
            //properly
            oHeader.Locked = false;
            // Keeps server-owned values (owner, workstation, lock, open time) from the cached
            // header when the batch is already known, and stamps a fresh LastWriteTime.
            SynchBatchHeader(batchPath, oHeader);
            return LoadBatch(batchPath, oHeader);
        }

        /// <summary>
        /// Loads the specified batch from the database, adding it to the collection of batches in the job.
        /// </summary>
        /// <param name="batchPath">Path of the batch to be loaded.</param>
        public BatchData LoadBatch(string batchPath, BatchHeader newHeader)
        {
            // True when an existing entry is replaced, which raises an update event instead of an
            // add event.
            bool bExecute = false;
            BatchHeader oPreviousHeader = null;

            //Add the item to the collection of batches in the job. 
            try
            {
                _batchesLock.AcquireWriterLock();
                if (_batches.ContainsKey(batchPath))
                {
                    oPreviousHeader = _batches[batchPath].Header;
                    //If LastWriteTime has change, we know the batch is written other places, and we want to ensure
                    //we keep the last updated Status
                    if (newHeader.LastWriteTime != oPreviousHeader.LastWriteTime)
                    {
                        newHeader.Status = oPreviousHeader.Status;
                    }
                    // The BatchData object is kept and only its header is swapped, so anyone
                    // holding the object or its BatchLock keeps a valid reference.
                    _batches[batchPath].Header = newHeader;
                    bExecute = true;
                }
                else
                {
                    _batches.Add(batchPath, new BatchData(newHeader));
                }
            }
            finally
            {
                _batchesLock.ReleaseWriterLock();
            }

            if (bExecute)
            {
                OnBatchUpdated(new BatchUpdatedEventArgs(newHeader, batchPath, oPreviousHeader, batchPath));
            }
            else
            {
                OnBatchAdded(new BatchEventArgs(newHeader, batchPath));
            }
            // Read after the lock is released; another thread removing this path in between makes
            // this indexer throw.
            return _batches[batchPath];
        }
        /// <summary>
        /// Removes the specified item from the collection of batches in the job.  
        /// </summary>
        /// <param name="batchPath">Path of the batch to be removed from the list.</param>
        public BatchData RemoveBatch(string batchPath)
        {
            LoadBatchesOnDemand();

            // Read before the writer lock is taken; a missing path throws KeyNotFoundException
            // here before anything is removed.
            BatchData batch = this._batches[batchPath];
            try
            {
                _batchesLock.AcquireWriterLock();
                this._batches.Remove(batchPath);
            }
            finally
            {
                _batchesLock.ReleaseWriterLock();
            }

            // The removed header is reported after the lock is released.
            OnBatchDeleted(new BatchEventArgs(batch.Header, batchPath));
            return batch;
        }

        /// <summary> 
        /// Returns a new batch name (incrementing if necessary)
        /// </summary>
        /// <returns></returns>
        public IncrementalName GetPossibleNewBatchName(IncrementalName oSeed)
        {
            LoadBatchesOnDemand();
            // Each BatchExists call takes and releases the reader lock, so a name found free here
            // can still be taken before the caller creates it.
            while (BatchExists(GetBatchPath(oSeed.FullName)))
            {
                oSeed.Increase();
            }
            return oSeed;
        }

        #region LockBatch and UnLockBatch
        /// <summary>
        /// Used with batch features that require exclusive access, this function locks a batch so no other workstation
        /// can access it.  
        /// </summary>
        /// <param name="conn">The connection information.</param>
        /// <param name="batchPath">The path of the batch to lock.</param>
        public BatchData LockBatch(ConnectionInfo conn, string batchPath)
        {
            // Changes the cached header in place without any lock; the Locked and Owner values set
            // here are what SynchBatchHeader later copies onto client headers.
            BatchData batch = GetBatch(batchPath);
            batch.Header.Locked = true;
            batch.Header.Owner = conn.Client.UserName;
            batch.Header.Workstation = conn.Client.ComputerName;
            //If runtime batch status, then clear it, because a user is now editing this batch
            if (batch.Header.IsRuntimeStatus)
            {
                batch.Header.Status = BatchStatus.Empty;
            }
            OnBatchLocked(new BatchLockedChangedEventArgs(batch.Header, batchPath, conn.ConnectionID));
            return batch;
        }

        /// <summary/>
        public BatchData UnLockBatch(string connID, string batchPath)
        {
            BatchData batch = GetBatch(batchPath);
            batch.Header.Locked = false;
            //If runtime batch status, then clear it, because a user is now done editing this batch
            if (batch.Header.IsRuntimeStatus)
            {
                batch.Header.Status = BatchStatus.Empty;
            }
            OnBatchUnlocked(new BatchLockedChangedEventArgs(batch.Header, batchPath, connID));
            return batch;
        }
        #endregion

        #region Process batch

        /// <summary>
        /// Calculate the next BatchHeaderState based on the current state and current ExportState.
        /// </summary>
        /// <param name="curState"></param>
        /// <param name="curExportState"></param>
        /// <returns></returns>
        public BatchHeaderState CalculateNextBatchHeaderState(BatchHeaderState curState, BatchExportState curExportState)
        {
            // generate the earliest state needs to be processed to
            BatchHeaderState nextState = curState;
            switch (curState)
            {
                case BatchHeaderState.Scanned:
                    // if need indexer state
                    if (Profile.IndexFields.Count > 0)
                    {
                        nextState = BatchHeaderState.Indexed;
                    }
                    else
                    {
                        nextState = BatchHeaderState.Validated;
                    }
                    break;
                case BatchHeaderState.Indexed:
                    nextState = BatchHeaderState.Validated;
                    break;
                case BatchHeaderState.Validated:
                    BatchExportState state = curExportState;
                    switch (state)
                    {
                        case BatchExportState.Successful:
                            nextState = BatchHeaderState.Exported;
                            break;
                        case BatchExportState.Failed:
                            nextState = BatchHeaderState.Exporting;
                            break;
                    }
                    break;
                // Exported goes back to Validated because export is started by a toolkit call, not
                // by this state machine.
                case BatchHeaderState.Exported:
                    // new state is VALIDATED
                    // exporting does not start from server, instead a toolkit
                    // method will be called to initialize the export
                    nextState = BatchHeaderState.Validated;
                    break;
            }
            return nextState;
        }

        /// <summary>
        /// Validate the consistency between the documents and the indexes. If we're moving
        /// the batch to VALIDATED for whatever reason, we need to make sure the documents
        /// are consistent with the indexes.
        /// </summary>
        /// <param name="batchPath"></param>
        public void ValidateBatchState(string batchPath, BatchHeaderState nextState, out Exception oErr)
        {
            oErr = null;
            try
            {
                switch (nextState)
                {
                    case BatchHeaderState.Validated:
                        CheckIndexConsistency(batchPath);
                        break;
                    case BatchHeaderState.Scanned:
                        break;
                    case BatchHeaderState.Indexed:
                        break;
                    case BatchHeaderState.Exporting:
                        break;
                    case BatchHeaderState.Exported:
                        break;
                }
            }
            catch (Exception e)
            {
                // we catch the validateindex error to reset
                // the header state, rethrow the error later after
                // header and file saved
                oErr = e;
            }
        }

        /// <summary>
        /// Processes a batch to a given state.
        /// </summary>
        /// <param name="batch">The batch to process.</param>
        /// <param name="nextState">The next state to process the batch to.</param>
        /// <returns></returns>
        public bool ProcessBatchToState(BatchData batch, BatchHeaderState nextState, Exception validationErr)
        {
            bool changedState = false;

            if (validationErr != null)
            {
                if (nextState == BatchHeaderState.Validated && validationErr is EclipseCommonException)
                {
                    // If this was an inconsistency or index violation error, reset the batch to the Indexed state.
                    EclipseCommonException ec = (EclipseCommonException)validationErr;
                    if (ec.ErrorCode == (int)BatchExceptionEnum.OpIndInconsistent
                        || ec.ErrorCode == (int)BatchExceptionEnum.OpIndIndexViolation)
                    {
                        batch.Header.State = BatchHeaderState.Indexed;
                        batch.Header.ExportState = BatchExportState.None;
                        if (ec.ErrorCode == (int)BatchExceptionEnum.OpIndInconsistent)
                        {
                            batch.Header.Status = new BatchStatus(BatchStatusCode.IndexInconsistent);
                        }
                        else
                        {
                            batch.Header.Status = new BatchStatus(BatchStatusCode.IndexUnacceptable);
                        }
                        changedState = true;
                    }
                }
            }
            else
            {
                // Without an error, a target equal to the current state changes nothing, so
                // ExportState and Status are kept.
                changedState = !(nextState == batch.Header.State);
                if (changedState)
                {
                    batch.Header.State = nextState;
                    batch.Header.ExportState = BatchExportState.None;
                    batch.Header.Status = BatchStatus.Empty;
                }
            }

            return changedState;
        }
        #endregion Process batch
        #region BatchLocking

        /// <summary>
        /// The lock methods do nothing when the batch is not cached, so an acquire and its release
        /// stay matched only if the batch is neither added nor removed in between.
        /// </summary>
        public void AcquireBatchReaderLock(string batchPath)
        {
            ReaderWriterLockLight lockToUse = GetBatchLock(batchPath);
            if (lockToUse != null)
            {
                lockToUse.AcquireReaderLock();
            }
        }

        public void AcquireBatchWriterLock(string batchPath)
        {
            ReaderWriterLockLight lockToUse = GetBatchLock(batchPath);
            if (lockToUse != null)
            {
                lockToUse.AcquireWriterLock();
            }
        }

        public void ReleaseBatchReaderLock(string batchPath)
        {
            ReaderWriterLockLight lockToUse = GetBatchLock(batchPath);
            if (lockToUse != null)
            {
                lockToUse.ReleaseReaderLock();
            }
        }


        public void ReleaseBatchWriterLock(string batchPath)
        {
            ReaderWriterLockLight lockToUse = GetBatchLock(batchPath);
            if (lockToUse != null)
            {
                lockToUse.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Gets the ReaderWriterLockLight instance of the specified batch.
        /// </summary>
        /// <param name="batchPath">Path of batch containing the instance.</param>
        /// <returns>The sought instance.</returns>
        private ReaderWriterLockLight GetBatchLock(string batchPath)
        {
            try
            {
                _batchesLock.AcquireWriterLock();
                if (_batches.ContainsKey(batchPath))
                {
                    return _batches[batchPath].BatchLock;
                }
                return null;
            }
            finally
            {
                _batchesLock.ReleaseWriterLock();
            }
        }
        #endregion

        #region Index Validation

        /// <summary>
        /// Checks the consistency of indexes with document definition of a batch.
        /// </summary>
        /// <param name="batchPath">The path of the batch.</param>
        public void CheckIndexConsistency(string batchPath)
        {   
            Galtarix.Eclipse.EclipseStorage.Metadata.DocumentList docs = 
                Galtarix.Eclipse.EclipseStorage.Metadata.DocumentList.Load(
                _batchStorage.GetBatchMetaData(Header.JobName, batchPath, BatchMetaData.DocumentList));
            // Structure is checked before values; a structural mismatch throws the inconsistency
            // error, and a bad value throws the index violation error from ValidateIndexValues.
            if (!ValidateIndexDefinitions(batchPath, docs))
            {
                string batchName = Path.GetFileName(batchPath);
                var param = new Dictionary<BatchExceptionParamEnum, object>();
                param.Add(BatchExceptionParamEnum.Name, batchName);
                param.Add(BatchExceptionParamEnum.JobName, this.Header.JobName);
                throw ExceptionFactory.CreateException(BatchExceptionEnum.OpIndInconsistent, param);
            }
            ValidateIndexValues(batchPath, docs);

        }
        #endregion

        #region Event Handling

        /// <summary>
        /// Handles deferred loading of the batches collection, based on the loaded flag.
        /// </summary>
        private void LoadBatchesOnDemand()
        {
            if (IsTemplate)
            {
                return;
            }
            try
            {
                _batchesLock.AcquireWriterLock();
                if (!_batchesLoaded)
                {
                    string batchPath = Paths.JobBatchesPath(Header.JobsBatchesPath, Header.JobName);
                    foreach (var oHeader in _batchStorage.GetBatchHeaders(this.Header.JobName, batchPath))
                    {
                        var batPath = GetBatchPath(oHeader.BatchName);
                        if (!_batches.ContainsKey(batPath))
                        {
                            oHeader.Locked = false;
                            _batches.Add(batPath, new BatchData(oHeader));
                            // BatchAdded handlers run while the writer lock is still held.
                            OnBatchAdded(new BatchEventArgs(oHeader, batPath));
                        }
                    }
                    _batchesLoaded = true;
                }
            }
            finally
            {
                _batchesLock.ReleaseWriterLock();
            }

        }

        public string GetBatchPath(string batchName)
        {
            string sBatchPath = Paths.JobBatchesPath(this.Header.JobsBatchesPath, this.Header.JobName);
            string path = Paths.GetBatchPath(sBatchPath, batchName);
            return path;
        }

        /// <summary>
        /// Validates the set of document definitions in local documents list against the job profile.
        /// </summary>
        /// <returns>Whether validation succeeded.</returns>
        private bool ValidateIndexDefinitions(string batchPath, DocumentList docs)
        {
            foreach (DocumentInfo curDoc in docs.Documents)
            {
                foreach (IndexFieldInfo curField in Profile.IndexFields)
                {
                    // If the index field is specified as required by the job profile, then it must exist 
                    // as at least one document definition in the batch list of document definitions.
                    // Note that IndexFieldData.Id = IndexFieldDef.Name in our current design.
                    bool definitionExists = curDoc.IndexValues.ContainsKey(curField.Id)
                        || curDoc.AutoIndexedValues.ContainsKey(curField.Id);
                    if (curField.Required && !definitionExists)
                    {
                        // The index is required in the job, but not in the list, therefore no match.
                        return false;
                    }
                    // Only check for proper indexes in the case where index values were actually set
                    if (curDoc.IndexValues.Count > 0 || curDoc.AutoIndexedValues.Count > 0)
                    {
                        if (!curDoc.IndexValues.ContainsKey(curField.Id) &&
                                    !curDoc.AutoIndexedValues.ContainsKey(curField.Id))
                        {
                            // Index values are specified with the document but they don't match this index are not supported.
                            return false;
                        }
                    }
                }
                // Currently, we only support having all the same index for all the documents, so
                // all we check is that we iterated over any documents and only validated the first one.
                break;
            }
            return true;
        }

        /// <summary>
        /// Validates the index values in local documents list against the job profile.
        /// </summary>
        private void ValidateIndexValues(string batchPath, DocumentList docs)
        {
            foreach (DocumentInfo curDoc in docs.Documents)
            {
                foreach (IndexFieldInfo curField in Profile.IndexFields)
                {
                    if (curField.IsDBLookup || curField.ReadOnly)
                    {
                        continue;
                    }

                    // If the index field is specified as required by the job profile, then it must exist
                    // as at least one document definition in the batch list of document definitions.
                    // Note that IndexFieldData.Id = IndexFieldDef.Name in our current design.
                    String value = null;
                    if (curDoc.IndexValues.ContainsKey(curField.Id))
                    {
                        value = curDoc.IndexValues[curField.Id].Value;
                    } 
                    else if (curDoc.AutoIndexedValues.ContainsKey(curField.Id))
                    {
                        value = curDoc.AutoIndexedValues[curField.Id];
                    }

                    if ((value == null && curField.Required)
                            || !curField.CheckValue(value, false))
                    {
                        throw ExceptionFactory.CreateException(BatchExceptionEnum.OpIndIndexViolation);
                    }
                }
            }
        }
        #endregion
        #region Job Eventing
        /// <summary>
        /// Fires when a batch is added to the job.
        /// </summary>
        public event EventHandler<BatchEventArgs> BatchAdded;
        /// <summary>
        /// Fires when a batch is deleted from the job.
        /// </summary>
        public event EventHandler<BatchEventArgs> BatchDeleted;
        /// <summary>
        /// Fires when a batch is updated in the job.
        /// </summary>  
        public event EventHandler<BatchUpdatedEventArgs> BatchUpdated;
        /// <summary>
        /// Fires when a batch is locked for editing by a user.
        /// </summary>
        public event EventHandler<BatchLockedChangedEventArgs> BatchLocked;
        /// <summary>
        /// Fires when a batch is unlocked after editing by a user.
        /// </summary>      
        public event EventHandler<BatchLockedChangedEventArgs> BatchUnlocked;

        protected virtual void OnBatchAdded(BatchEventArgs e)
        {
            if (BatchAdded != null)
            {
                BatchAdded(this, e);
            }
        }
        protected virtual void OnBatchDeleted(BatchEventArgs e)
        {
            if (BatchDeleted != null)
            {
                BatchDeleted(this, e);
            }
        }
        protected virtual void OnBatchUpdated(BatchUpdatedEventArgs e)
        {
            if (BatchUpdated != null)
            {
                BatchUpdated(this, e);
            }
        }
        protected virtual void OnBatchLocked(BatchLockedChangedEventArgs e)
        {
            if (BatchLocked != null)
            {
                BatchLocked(this, e);
            }
        }
        protected virtual void OnBatchUnlocked(BatchLockedChangedEventArgs e)
        {
            if (BatchUnlocked != null)
            {
                BatchUnlocked(this, e);
            }
        }
        #endregion
    }
}
