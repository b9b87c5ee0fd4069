using System;
using System.Collections.Generic;
using System.IO;

using Galtarix.Eclipse.DataContract;

namespace Galtarix.Eclipse.EclipseStorage
{
    /// <summary>
    /// Batch access.
    /// </summary>
    public interface IBatchStorage
    {
        /// <summary>
        /// Get a list of batch headers for a job by batch path.
        /// </summary>
        /// <param name="jobName">Name of the job</param>
        /// <param name="jobBatchesPath">Job batches path</param>
        /// <returns>Batch headers list</returns>
        List<BatchHeader> GetBatchHeaders(string jobName, string jobBatchesPath);

        /// <summary>
        /// Check if batch exists.
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="batchesPath">Batch path</param>
        /// <param name="batchName">Batch name</param>
        /// <returns>True if batch with given name exists in batches path, otherwise False</returns>
        bool BatchExists(string jobName, string batchesPath, string batchName);

        /// <summary>
        /// Rename a batch.
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="batchName">Batch name</param>
        /// <param name="batchPath">Batch path</param>
        /// <param name="newBatchesPath"></param>
        /// <param name="newName">New batch name</param>
        string Rename(string jobName, string batchName, string batchPath, string newBatchesPath, string newName);

        /// <summary>
        /// Delete a batch.
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="batchPath">Batch path</param>
        void Delete(string jobName, string batchPath);

        /// <summary>
        /// Get batch meta data stream.
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="batchPath">Batch path</param>
        /// <param name="type">Meta data type</param>
        /// <returns>Stream containing meta data</returns>
        Stream GetBatchMetaData(string jobName, string batchPath, BatchMetaData type);

        /// <summary>
        /// Save batch meta data stream.
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="batchPath">Batch name</param>
        /// <param name="data">Stream containing data</param>
        /// <param name="type">Meta data type</param>
        /// <param name="trx">Transaction</param>
        void SaveBatchMetaData(string jobName, string batchPath, Stream data, BatchMetaData type, TransactionInfo trx);

        /// <summary>
        /// Create new batch.
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="jobBatchesPath">Job path</param>
        /// <param name="batchName">Batch name</param>
        /// <returns>Batch header</returns>
        BatchHeader New(string jobName, string jobBatchesPath, string batchName);

        /// <summary>
        /// Open a batch.
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="batchPath">Batch path</param>
        /// <param name="userName">Not used</param>
        /// <param name="computerName">Not used</param>
        /// <returns>Batch header</returns>
        BatchHeader Open(string jobName, string batchPath, string userName, string computerName);
        
        /// <summary>
        /// Close a batch.
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="batchPath">Batch path</param>
        /// <param name="bKeepLocked">Try to get lock on batch first</param>
        /// <returns>Batch header</returns>
        BatchHeader Close(string jobName, string batchPath, bool bKeepLocked);
        
        /// <summary>
        /// Satus is physical info - restore logically deleted batch
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="batchPath">Batch path</param>
        void Restore(string jobName, string batchPath);
        
        /// <summary>
        /// Validate batches path directory
        /// </summary>
        /// <param name="batchesPath">Batches path</param>
        void ValidateBatchesPath(string jobName, string batchesPath, string batchName);
        
        /// <summary>
        /// Validate batch name. Calls ValidateBatchesPath
        /// </summary>
        /// <param name="batchName">Batch name</param>
        void ValidateBatchName(string jobName, string batchesPath, string batchName);

        /// <summary>
        ///  Sync data across Client/Server
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="batchPath">Batch path</param>
        /// <param name="checkRawImages">Check for pages related raw images</param>
        void SyncData(string jobName, string batchPath, bool checkRawImages);

        /// <summary>
        /// Called when cleaning up the client cache
        /// </summary>
        /// <param name="jobName">Job name</param>
        /// <param name="batchPath">Batch path</param>
        void Cleanup(string jobName, string batchPath);
    }
    #region Enums
    /// <summary>
    /// Type of the batch data
    /// </summary>
    [Flags]
    public enum BatchMetaData
    {
        /// <summary>
        /// Header of the batch
        /// </summary>
        BatchHeader = 0x00000000, 

        /// <summary>
        /// Profile of the batch
        /// </summary>
        BatchProfile = 0x00000001,

        /// <summary>
        /// Documents profile of the batch
        /// </summary>
        DocumentsProfile = 0x00000002,

        // The names the callers use, as second names of the types above.
        Header = BatchHeader, Profile = BatchProfile, DocumentList = DocumentsProfile
    }
    #endregion
}
