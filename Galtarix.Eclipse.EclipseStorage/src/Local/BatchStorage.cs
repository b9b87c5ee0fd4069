/*
 * Keeps each batch as a folder under a job's batches path. The folder holds a data folder with
 * header, profile and documents-profile files, plus output, master and thumbnail image folders.
 * The class lists, creates, renames, deletes, opens and closes batches, reads and writes their
 * metadata through a BatchUpdateTransaction that can keep a backup, and deletes image files no
 * page refers to. Open marks the header as opened and refuses while a transaction backup is
 * present, so it pairs with Close, or with Restore after an unfinished session. Damaged batches
 * found while listing are recovered from that backup where possible, otherwise logged and skipped.
 */
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseStorage.Transaction;
using Galtarix.Eclipse.Tools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.IO;

namespace Galtarix.Eclipse.EclipseStorage.Local
{
    internal class BatchStorage : IBatchStorage
    {
        /// <summary>
        /// Storage settings for this instance. Of these, only TempFolder is read, and only by
        /// Delete when the application mode is neither SoloProduction nor Server.
        /// </summary>
        private StorageInfo _info;
        public BatchStorage(StorageInfo inf)
        {
            _info = inf;
        }

        /// <summary>
        /// Returns a header for each batch folder directly under jobBatchesPath whose header can be
        /// loaded, if need be after recovery. Any other folder is logged and left out, so one
        /// damaged batch does not fail the whole list. Example: folders A, B and C, where B lacks
        /// its profile file and has no backup to roll back. RecoverBatchMetaData returns false, B's
        /// header stays null, and the result holds A and C.
        /// </summary>
        public List<BatchHeader> GetBatchHeaders(string jobName, string jobBatchesPath)
        {
            try
            {
                // Creates the folder if it is missing, so a job with no batches yet lists as
                // empty. Any failure is reported as Job_BatchPathInvalid with the original
                // exception inside.
                Directory.CreateDirectory(jobBatchesPath);
            }
            catch (Exception ex)
            {
                throw ExceptionFactory.CreateException(JobExceptionEnum.Job_BatchPathInvalid
                                        , new Dictionary<JobExceptionParamEnum, object>
                                        {
                                            { JobExceptionParamEnum.InnerException, ex }
                                        });
            }

            // In solo production, TmpDataCleanup.DeleteUnloadedFolderAsync is started on the job
            // folder, the parent of the batches path. Its result is not waited on here.
            if (Storage.AppMode == AppMode.SoloProduction)
            {
                TmpDataCleanup.DeleteUnloadedFolderAsync(new DirectoryInfo(jobBatchesPath).Parent.FullName);
            }

            var headers = new List<BatchHeader>();

            string[] batchFolders = Directory.GetDirectories(jobBatchesPath);
            foreach (string batchPath in batchFolders)
            {
                try
                {
                    // A batch counts as valid only when all three metadata files exist. If one is
                    // missing, recovery from a transaction backup is tried before reading.
                    bool isBatchMetaDataValid = IsBatchMetaDataValid(batchPath);
                    if (!isBatchMetaDataValid)
                    {
                        isBatchMetaDataValid = RecoverBatchMetaData(batchPath);
                    }

                    BatchHeader header = null;
                    if (isBatchMetaDataValid)
                    {
                        string batchName = Path.GetFileName(batchPath);
                        // If the header exists but fails to load, recovery from the backup is
                        // tried once and the load repeated. If recovery is not possible, the
                        // original exception is rethrown; the outer handler then logs it and skips
                        // the batch.
                        try
                        {
                            using (var storage = GetBatchMetaData(jobName, batchPath, BatchMetaData.BatchHeader))
                            {
                                header = BatchHeader.Load(jobName, batchName, storage);
                            }
                        }
                        catch
                        {
                            if (!RecoverBatchMetaData(batchPath))
                            {
                                throw;
                            }
                            using (var storage = GetBatchMetaData(jobName, batchPath, BatchMetaData.BatchHeader))
                            {
                                header = BatchHeader.Load(jobName, batchName, storage);
                            }
                        }
                    }

                    if (header != null)
                    {
                        headers.Add(header);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure for one folder, including one raised during recovery, is logged,
                    // and the loop moves on to the next folder.
                    LogManager.GetInstance().Log(this, ex, LogLevel2.Exception);
                }
            }

            return headers;
        }

        /// <summary>
        /// A batch is taken to exist when its profile file exists, regardless of its folder or
        /// header file; jobName plays no part.
        /// </summary>
        public bool BatchExists(string jobName, string batchesPath, string batchName)
        {
            return BatchMetaDataExists(Paths.GetBatchPath(batchesPath, batchName), BatchMetaData.BatchProfile);
        }

        public void ValidateBatchesPath(string jobName, string batchesPath, string batchName)
        {
            ValidateBatchPath(Paths.GetBatchPath(batchesPath, batchName));
        }

        /// <summary>
        /// This public check leaves out the page output path test. New passes true for it so that
        /// path is validated as well.
        /// </summary>
        public void ValidateBatchName(string jobName, string batchesPath, string batchName)
        {
            ValidateBatchName(jobName, batchesPath, batchName, false);
        }

        /// <summary>
        /// Copies the whole metadata file into a MemoryStream and rewinds it to position 0. The
        /// file is therefore closed before returning, and the caller owns the in-memory copy. A
        /// missing file is reported as Batch_BatchMetaDataCorrupt, naming the batch folder, the
        /// file and the job.
        /// </summary>
        public Stream GetBatchMetaData(string jobName, string batchPath, BatchMetaData type)
        {
            string metaDataFile = BatchMetaDataFile(batchPath, type);
            if (!File.Exists(metaDataFile))
            {
                string batchName = Path.GetFileName(batchPath);
                Dictionary<BatchExceptionParamEnum, object> dictionary = new Dictionary<BatchExceptionParamEnum, object>();
                dictionary.Add(BatchExceptionParamEnum.BatchName, batchName);
                dictionary.Add(BatchExceptionParamEnum.File, metaDataFile);
                dictionary.Add(BatchExceptionParamEnum.Job, jobName);
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchMetaDataCorrupt, dictionary);
            }
            else
            {
                using (Stream storage = new FileStream(metaDataFile, FileMode.Open, FileAccess.Read))
                {
                    MemoryStream metaData = new MemoryStream();
                    storage.CopyTo(metaData);
                    metaData.Seek(0, SeekOrigin.Begin);
                    return metaData;
                }
            }
        }

        /// <summary>
        /// Ensures the batch folders exist, then writes data over the metadata file of the given
        /// type. The BatchUpdateTransaction is begun only when trx.IsBegin is set and committed
        /// only when trx.IsCommit is set, so one update can span several calls, as in New. Any
        /// exception rolls the transaction back before it leaves this method.
        /// </summary>
        public void SaveBatchMetaData(string jobName, string batchPath, Stream data, BatchMetaData type, TransactionInfo trx)
        {
            InitBatchPaths(batchPath);

            BatchUpdateTransaction transaction = new BatchUpdateTransaction(batchPath);
            try
            {
                if (trx.IsBegin)
                {
                    transaction.Begin();
                }
                string batchMetaDataFile = BatchMetaDataFile(batchPath, type);
                data.SaveStreamToFile(batchMetaDataFile, true);
                FileInfo fileInfo = new FileInfo(batchMetaDataFile);
                if (fileInfo.Length == 0)
                {
                    transaction.Rollback();
                }
                Utilities.UpdateSecurityFile(batchMetaDataFile);
                if (trx.IsCommit)
                {
                    transaction.Commit();
                }
            }
            catch (Toolkit.ToolkitException ex)
            {
                // Toolkit errors are rethrown as EclipseExceptionEx carrying the message of their
                // inner exception.
                transaction.Rollback();
                throw new CommonException.EclipseExceptionEx(ex.InnerException.Message);
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                // Access-denied and IO failures are rethrown as EclipseExceptionEx with the same
                // message and the original's inner exception, not the original itself. Any other
                // exception propagates unchanged after the rollback.
                if (ex is UnauthorizedAccessException || ex is DirectoryNotFoundException || ex is IOException)
                {
                    throw new CommonException.EclipseExceptionEx(ex.Message, ex.InnerException);
                }
                throw;
            }
        }

        /// <summary>
        /// Hands the batch folder to TmpDataCleanup together with a temp folder chosen by
        /// application mode. Solo production uses the batch's grandparent, a server uses its
        /// parent, and other modes use the configured TempFolder. Example: for Root\J1\Batches\B1,
        /// solo production passes Root\J1 and server mode passes Root\J1\Batches.
        /// </summary>
        public void Delete(string jobName, string batchPath)
        {
            try
            {
                string strTmpFolder = "";
                if (Storage.AppMode == AppMode.SoloProduction)
                    strTmpFolder = new DirectoryInfo(batchPath).Parent.Parent.FullName;
                else if (Storage.AppMode == AppMode.Server)
                    strTmpFolder = new DirectoryInfo(batchPath).Parent.FullName;
                else
                    strTmpFolder = _info.TempFolder;

                TmpDataCleanup.UnloadFolderAndDeleteAsync(batchPath, strTmpFolder);
            }
            catch (Exception ex)
            {
                if (ex is UnauthorizedAccessException || ex is DirectoryNotFoundException || ex is IOException)
                {
                    throw new CommonException.EclipseExceptionEx(ex.Message, ex.InnerException);
                }
                throw;
            }
        }

        /// <summary>
        /// Validates the new name and rejects a target that already exists, or a batch whose header
        /// says it is opened, naming its owner and workstation. Only then does it move the whole
        /// folder and return the new path. No metadata file is rewritten by the rename.
        /// Directory.Move fails across volumes, and that failure surfaces as EclipseExceptionEx.
        /// </summary>
        public string Rename(string jobName, string batchName, string batchPath, string newBatchesPath, string newName)
        {
            ValidateBatchName(jobName, newBatchesPath, newName);
            if (BatchExists(jobName, newBatchesPath, newName))
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchAlreadyExists
                                                    , new Dictionary<BatchExceptionParamEnum, object>
                                                    {
                                                            { BatchExceptionParamEnum.BatchName, newName }
                                                    });
            }

            BatchHeader header = null;
            using (Stream data = GetBatchMetaData(jobName, batchPath, BatchMetaData.BatchHeader))
            {
                header = BatchHeader.Load(jobName, batchName, data);
            }
            if (header != null && header.Opened)
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchInUse
                                                    , new Dictionary<BatchExceptionParamEnum, object>
                                                    {
                                                            { BatchExceptionParamEnum.BatchName, batchName },
                                                            { BatchExceptionParamEnum.Job, jobName },
                                                            { BatchExceptionParamEnum.User, header.Owner },
                                                            { BatchExceptionParamEnum.Workstation, header.Workstation },
                                                    });
            }

            string newBatchPath = Paths.GetBatchPath(newBatchesPath, newName);
            try
            {
                Directory.Move(batchPath, newBatchPath);
            }
            catch (Exception ex)
            {
                if (ex is UnauthorizedAccessException || ex is DirectoryNotFoundException || ex is IOException)
                {
                    throw new CommonException.EclipseExceptionEx(ex.Message, ex.InnerException);
                }
                throw;
            }
            return newBatchPath;
        }

        /// <summary>
        /// Creates a batch with an Unsubmitted header whose creation and last write times are now,
        /// an empty profile and an empty document list. The name is validated including the page
        /// output path, and an existing batch of that name is rejected before anything is written.
        /// </summary>
        public BatchHeader New(string jobName, string jobBatchesPath, string batchName)
        {
            ValidateBatchName(jobName, jobBatchesPath, batchName, true);

            if (BatchExists(jobName, jobBatchesPath, batchName))
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchAlreadyExists
                                                    , new Dictionary<BatchExceptionParamEnum, object>
                                                    {
                                                            { BatchExceptionParamEnum.BatchName, batchName }
                                                    });
            }

            BatchHeader header = new BatchHeader();
            header.JobName = jobName;
            header.BatchName = batchName;
            header.State = BatchHeaderState.Unsubmitted;
            header.CreationDateTime = DateTime.Now;
            header.LastWriteTime = DateTime.Now;

            BatchProfile profile = new BatchProfile();
            DocumentList documentsList = new DocumentList(new List<DocumentInfo>());

            string batchPath = Paths.GetBatchPath(jobBatchesPath, batchName);
            // One TransactionInfo carries all three saves. Whatever a new instance starts with,
            // IsBegin is cleared after the header save so later saves begin no transaction of
            // their own, and IsCommit is set only before the documents-profile save, so the commit
            // comes with the last file.
            TransactionInfo trx = new TransactionInfo();

            using (Stream data = header.StorageStream)
            {
                SaveBatchMetaData(jobName, batchPath, data, BatchMetaData.BatchHeader, trx);
            }

            trx.IsBegin = false;
            using (Stream data = profile.ProfileData)
            {
                SaveBatchMetaData(jobName, batchPath, data, BatchMetaData.BatchProfile, trx);
            }

            trx.IsCommit = true;
            using (Stream data = documentsList.DocumentsProfileData)
            {
                SaveBatchMetaData(jobName, batchPath, data, BatchMetaData.DocumentsProfile, trx);
            }

            return header;
        }

        /// <summary>
        /// Marks the batch as opened by userName on computerName, saves the header and returns it.
        /// InitBatchPaths runs first, so image folders missing from an existing batch are
        /// recreated.
        /// </summary>
        public BatchHeader Open(string jobName, string batchPath, string userName, string computerName)
        {
            string batchName = Path.GetFileName(batchPath);
            InitBatchPaths(batchPath);

            var trx = new BatchUpdateTransaction(batchPath);
            // A backup still on disk blocks opening. Its validity and time go into the
            // Batch_BatchLocked error.
            if (trx.BackupExists)
            {
                var dictionary = new Dictionary<BatchExceptionParamEnum, object>
                {
                    { BatchExceptionParamEnum.BatchName, batchName },
                    { BatchExceptionParamEnum.IsBackupValid, trx.IsBackupValid },
                    { BatchExceptionParamEnum.OpenSinceDateTime, trx.BackupDateTime },
                    { BatchExceptionParamEnum.Job, jobName },
                };
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchLocked, dictionary);
            }

            BatchHeader header = null;
            using (Stream data = GetBatchMetaData(jobName, batchPath, BatchMetaData.BatchHeader))
            {
                header = BatchHeader.Load(jobName, batchName, data);
            }

            // A header already marked opened is also reported as Batch_BatchLocked. No backup
            // exists in this case, so false and DateTime.MinValue stand in for the backup details.
            if (header.Opened)
            {
                Dictionary<BatchExceptionParamEnum, object> dictionary = new Dictionary<BatchExceptionParamEnum, object>();
                dictionary.Add(BatchExceptionParamEnum.BatchName, batchName);
                dictionary.Add(BatchExceptionParamEnum.IsBackupValid, false);
                dictionary.Add(BatchExceptionParamEnum.OpenSinceDateTime, DateTime.MinValue);
                dictionary.Add(BatchExceptionParamEnum.Job, jobName);
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchLocked, dictionary);
            }

            header.Owner = userName;
            header.Workstation = computerName;
            header.Opened = true;
            header.OpenedDateTime = DateTime.Now;
            using (Stream storage = header.StorageStream)
            {
                // TransactionInfo.Default decides whether this single save begins and commits a
                // transaction of its own.
                SaveBatchMetaData(jobName, batchPath, storage, BatchMetaData.BatchHeader, TransactionInfo.Default);
            }
            return header;
        }

        /// <summary>
        /// Clears the opened flag in the stored header and returns the header. Locked is assigned
        /// only after the save, so bKeepLocked appears in the returned object but not in the
        /// written header.
        /// </summary>
        public BatchHeader Close(string jobName, string batchPath, bool bKeepLocked)
        {
            Cleanup(jobName, batchPath);

            string batchName = Path.GetFileName(batchPath);
            BatchHeader header = null;
            using (Stream data = GetBatchMetaData(jobName, batchPath, BatchMetaData.BatchHeader))
            {
                header = BatchHeader.Load(jobName, batchName, data);
            }

            header.Opened = false;
            using (Stream storage = header.StorageStream)
            {
                SaveBatchMetaData(jobName, batchPath, storage, BatchMetaData.BatchHeader, TransactionInfo.Default);
            }
            header.Locked = bKeepLocked;
            return header;
        }

        /// <summary>
        /// Deals with an unfinished session: a pending transaction is rolled back when it can be,
        /// otherwise it is cleaned up. The batch is then closed with Locked false, which clears its
        /// opened flag.
        /// </summary>
        public void Restore(string jobName, string batchPath)
        {
            BatchUpdateTransaction trx = new BatchUpdateTransaction(batchPath);

            if (trx.CanRollback)
            {
                trx.Rollback();
            }
            else
            {
                trx.Cleanup();
            }

            Close(jobName, batchPath, false);
        }

        /// <summary>
        /// Deletes every entry in the output, master and thumbnail folders that no page of the
        /// documents profile refers to. Each listed entry starts marked as orphaned and is unmarked
        /// when a page names it; folders among the leftovers are deleted with their contents.
        /// Example: output holds p1 and p2, the only page names p1, and master and thumbnail are
        /// empty, so only p2 is deleted. checkRawImages is not read.
        /// </summary>
        public void SyncData(string jobName, string batchPath, bool checkRawImages)
        {
            try
            {
                string[] outputFiles = Directory.GetFileSystemEntries(Paths.BatchOutputPath(batchPath));
                string[] masterFiles = Directory.GetFileSystemEntries(Paths.BatchMasterPath(batchPath));
                string[] thumbFiles = Directory.GetFileSystemEntries(Paths.BatchThumbnailPath(batchPath));

                // Keys are the paths returned by the directory listings. The value true means no
                // page has claimed the entry yet.
                SortedList<string/*fullPath*/, bool/*isOrphaned*/> missingFiles = new SortedList<string, bool>(outputFiles.Length + masterFiles.Length + thumbFiles.Length);
                foreach (string file in outputFiles)
                    missingFiles[file] = true;
                foreach (string file in masterFiles)
                    missingFiles[file] = true;
                foreach (string file in thumbFiles)
                    missingFiles[file] = true;

                DocumentList list = null;
                using (Stream data = GetBatchMetaData(jobName, batchPath, BatchMetaData.DocumentsProfile))
                {
                    list = Galtarix.Eclipse.Toolkit.BinaryDeserializer.ReadStream<DocumentList>(data, "DocumentList");
                }
                foreach (var document in list.Documents)
                {
                    foreach (var page in document.Pages)
                    {
                        //Output Image
                        string outputPath = Path.GetFullPath(Paths.PageImagePath(batchPath, Path.GetFileName(page.OutputFileName), PageMetaData.Output, ShortPathConversion.Off));
                        // The stored output name is cut to its file name and rejoined to this
                        // batch's output folder, so any folder part in OutputFileName is ignored.
                        // A page whose output image is not listed aborts the sync with its page
                        // and document numbers.
                        if (missingFiles.ContainsKey(outputPath))
                        {
                            missingFiles[outputPath] = false;
                        }
                        else
                        {
                            throw ExceptionFactory.CreateException(ImageExceptionEnum.Image_SyncBatchDataFail
                                                                , new Dictionary<ImageExceptionParamEnum, object>
                                                                    {
                                                                        { ImageExceptionParamEnum.PageNumber, page.Number },
                                                                        { ImageExceptionParamEnum.DocumentNumber, document.Number },
                                                                    });
                        }
                        //Master Image
                        if (page.Page.MasterImage != null)
                        {
                            string masterPath = Path.GetFullPath(Paths.PageImagePath(batchPath, Path.GetFileName(page.Page.MasterImage.Filename), PageMetaData.Master, ShortPathConversion.Off));

                            // A master image is required only when the page has one set; if it is
                            // set but not listed, the sync fails the same way as for output.
                            if (missingFiles.ContainsKey(masterPath))
                            {
                                missingFiles[masterPath] = false;
                            }
                            else
                            {
                                throw ExceptionFactory.CreateException(ImageExceptionEnum.Image_SyncBatchDataFail
                                                                    , new Dictionary<ImageExceptionParamEnum, object>
                                                                        {
                                                                            { ImageExceptionParamEnum.PageNumber, page.Number },
                                                                            { ImageExceptionParamEnum.DocumentNumber, document.Number },
                                                                        });
                            }
                        }
                        //Thumbnail
                        if (page.Page.ThumbnailImage != null)
                        {
                            string thumbnailPath = Path.GetFullPath(Paths.PageImagePath(batchPath, Path.GetFileName(page.Page.ThumbnailImage.Filename), PageMetaData.Thumbnail, ShortPathConversion.Off));
                            // Unlike output and master images, a missing thumbnail is not an
                            // error; nothing is unmarked for it.
                            if (missingFiles.ContainsKey(thumbnailPath))
                            {
                                missingFiles[thumbnailPath] = false;
                            }
                        }
                    }
                }

                // Every missing-image error is thrown before this loop. Deletion therefore starts
                // only after all pages have been matched, and a failed sync deletes nothing.
                foreach (var entry in missingFiles)
                {
                    if (entry.Value)
                    {
                        if (Directory.Exists(entry.Key))
                        {
                            LogManager.GetInstance().Log(this, "Orphaned Directory Deleted:" + entry.Key, LogLevel2.Debug);
                            Utilities.DeleteDirectory(entry.Key);
                        }
                        else
                        {
                            LogManager.GetInstance().Log(this, "Orphaned File Deleted:" + entry.Key, LogLevel2.Debug);
                            File.Delete(entry.Key);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Access-denied and IO failures, whether from listing, reading or deleting, are
                // rethrown as EclipseExceptionEx. Other exceptions propagate unchanged.
                if (ex is UnauthorizedAccessException || ex is DirectoryNotFoundException || ex is IOException)
                {
                    throw new CommonException.EclipseExceptionEx(ex.Message, ex.InnerException);
                }
                throw;
            }
        }

        public void Cleanup(string jobName, string batchPath)
        {
        }

        /// <summary>
        /// Creates the directory of a batch together with its data, output, master and thumbnail folders.
        /// </summary>
        /// <param name="batchPath">string pointing to the path of the batch to be created.</param>
        private void InitBatchPaths(string batchPath)
        {
            // Directory.CreateDirectory does nothing for folders that already exist, so this can
            // run on every save and open of an existing batch.
            try
            {
                Directory.CreateDirectory(batchPath);
                Directory.CreateDirectory(Paths.BatchDataPath(batchPath));
                Directory.CreateDirectory(Paths.BatchOutputPath(batchPath));
                Directory.CreateDirectory(Paths.BatchMasterPath(batchPath));
                Directory.CreateDirectory(Paths.BatchThumbnailPath(batchPath));
            }
            catch (Exception ex)
            {
                if (ex is UnauthorizedAccessException || ex is DirectoryNotFoundException || ex is IOException)
                {
                    throw new CommonException.EclipseExceptionEx(ex.Message, ex.InnerException);
                }
                throw;
            }
        }

        /// <summary>
        /// Maps a metadata type to its file inside the batch data folder. Any type other than
        /// header, profile or documents profile resolves to the thumbnails profile file.
        /// </summary>
        private string BatchMetaDataFile(string batchPath, BatchMetaData type)
        {
            string path = Paths.BatchDataPath(batchPath);
            if (type == BatchMetaData.BatchHeader)
            {
                path = Paths.BatchHeaderFullName(path);
            }
            else if (type == BatchMetaData.BatchProfile)
            {
                path = Paths.BatchProfileFullName(path);
            }
            else if (type == BatchMetaData.DocumentsProfile)
            {
                path = Paths.BatchDocumentsProfileFullName(path);
            }
            else
            {
                path = Paths.ThumbnailsProfileFullName(path);
            }
            return path;
        }

        internal bool BatchMetaDataExists(string batchPath, BatchMetaData type)
        {
            // Tests only whether the file is present, not what it contains.
            return File.Exists(BatchMetaDataFile(batchPath, type));
        }

        /// <summary>
        /// Throws Batch_PathTooLong when either the longest path the transaction uses or the
        /// documents-profile file path reaches Utilities.MaxPath. A length equal to the limit is
        /// rejected as well.
        /// </summary>
        private void ValidateBatchPath(string batchPath)
        {
            // since the objects in batch could be added we need to
            //   ensure we allow transactions to work and do project level updates
            var trxBatchMetaData = BatchUpdateTransaction.GetTransactionMaxPath(batchPath);
            var thumbProfile = BatchMetaDataFile(batchPath, BatchMetaData.DocumentsProfile);

            if (Utilities.MaxPath <= trxBatchMetaData || Utilities.MaxPath <= thumbProfile.Length)
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_PathTooLong);
            }
        }

        /// <summary>
        /// Checks presence only, not content, and does not require the thumbnails profile.
        /// </summary>
        private bool IsBatchMetaDataValid(string batchPath)
        {
            return File.Exists(BatchMetaDataFile(batchPath, BatchMetaData.BatchHeader)) &&
                File.Exists(BatchMetaDataFile(batchPath, BatchMetaData.BatchProfile)) &&
                File.Exists(BatchMetaDataFile(batchPath, BatchMetaData.DocumentsProfile));
        }

        /// <summary>
        /// Checks in order: null, empty after trimming (so a name of only spaces counts as empty),
        /// invalid file-name characters, EclipseUtilities.ValidateFileName, then path length for
        /// the batch folder and, when asked, the page output path. The invalid-character error
        /// reports the first bad character found; for example, "Q1/Batch" fails with InvalidChar
        /// '/'. The trimmed values are used only inside this check.
        /// </summary>
        private void ValidateBatchName(string jobName, string batchesPath, string batchName, bool bValidatePageOutputPath)
        {
            // validate batch name
            if (null == batchName)
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchNameNull);
            }

            batchesPath = batchesPath.Trim();
            batchName = batchName.Trim();

            if (String.Empty == batchName)
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchNameEmpty);
            }

            int index = batchName.IndexOfAny(Path.GetInvalidFileNameChars());
            if (-1 != index)
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchNameContainsInvalidCharacters
                                                    , new Dictionary<BatchExceptionParamEnum, object>
                                                        {
                                                            { BatchExceptionParamEnum.BatchName, batchName },
                                                            { BatchExceptionParamEnum.InvalidChar, batchName[index] }
                                                        });
            }

            EclipseUtilities.ValidateFileName(batchName);

            try
            {
                ValidateBatchPath(Paths.GetBatchPath(batchesPath, batchName));
                if (bValidatePageOutputPath)
                {
                    Paths.ValidatePageOutputPath(Paths.BatchOutputPath(Paths.GetBatchPath(batchesPath, batchName)));
                }
            }
            catch (CommonException.EclipseCommonException ex)
            {
                if (ex.ErrorCode == 36)
                {
                    throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchNameTooLong);
                }
                else
                {
                    throw;
                }
            }
            catch (PathTooLongException)
            {
                throw ExceptionFactory.CreateException(BatchExceptionEnum.Batch_BatchNameTooLong);
            }
        }

        /// <summary>
        /// This function tries to recover batch metadata from the backup or by creating a new header
        /// </summary>
        private bool RecoverBatchMetaData(string batchPath)
        {
            bool isRecovered = false;

            // Recovery works only when the transaction can be rolled back. The header and profile
            // are then copied from the backup over the current files. The documents profile is not
            // copied and the image folders are left untouched. Without such a backup nothing
            // changes and false is returned.
            BatchUpdateTransaction trx = new BatchUpdateTransaction(batchPath);
            //Backup transaction still exits due to some issue. We need to try to recover the batch
            if (trx.CanRollback)
            {
                // We force to keep metadata only to recover the batch
                string data_path = Paths.BatchDataPath(batchPath);
                if (!Directory.Exists(data_path))
                {
                    Directory.CreateDirectory(data_path);
                }

                // Here we recover the batch header
                File.Copy(trx.BatchBackupMetaDataFile(BatchMetaData.BatchHeader), BatchMetaDataFile(batchPath, BatchMetaData.BatchHeader), true);

                // Here we recover the batch profile
                File.Copy(trx.BatchBackupMetaDataFile(BatchMetaData.BatchProfile), BatchMetaDataFile(batchPath, BatchMetaData.BatchProfile), true);

                // Mark that we recover the batch
                isRecovered = true;
            }

            return isRecovered;
        }
    }
}
