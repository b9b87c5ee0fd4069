namespace Galtarix.Eclipse.EclipseStorage.BatchSvc
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.ServiceModel;

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class BatchServiceClient : ClientBase<IBatchService>, IBatchService
    {
        public BatchServiceClient()
        {
        }

        public BatchServiceClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public BatchServiceClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public BatchServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public BatchServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Get header data of all batches of the job
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="jobName"></param>
        /// <returns></returns>
        public Galtarix.Eclipse.DataContract.BatchHeader[] GetBatchHeaders(string connectionID, string jobName)
        {
            return base.Channel.GetBatchHeaders(connectionID, jobName);
        }

        /// <summary>
        /// Check whether the batch exists or not
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="jobName">Job name</param>
        /// <param name="batchesPath">Location of batch</param>
        /// <param name="batchName">Name of batch</param>
        /// <returns></returns>
        public bool BatchExists(string connectionID, string jobName, string batchesPath, string batchName)
        {
            return base.Channel.BatchExists(connectionID, jobName, batchesPath, batchName);
        }

        /// <summary>
        /// Rename a batch.
        /// </summary>
        /// <returns></returns>
        public string Rename(string connectionID, string jobName, string batchName, string batchPath, string newBatchesPath, string newName)
        {
            return base.Channel.Rename(connectionID, jobName, batchName, batchPath, newBatchesPath, newName);
        }

        /// <summary>
        ///  Deletes a batch.
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="jobName"></param>
        /// <param name="batchPath"></param>
        public void Delete(string connectionID, string jobName, string batchPath)
        {
            base.Channel.Delete(connectionID, jobName, batchPath);
        }

        /// <summary>
        /// Download a resource (meta data) from the batch.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        RemoteStream IBatchService.GetBatchMetaData(Galtarix.Eclipse.EclipseStorage.BatchSvc.BatchMetaDataDownloadRequest request)
        {
            return base.Channel.GetBatchMetaData(request);
        }

        public long GetBatchMetaData(string BatchPath, string ConnectionID, string JobName, int MetaDataType, out System.IO.Stream DataStream)
        {
            Galtarix.Eclipse.EclipseStorage.BatchSvc.BatchMetaDataDownloadRequest inValue = new Galtarix.Eclipse.EclipseStorage.BatchSvc.BatchMetaDataDownloadRequest();
            inValue.BatchPath = BatchPath;
            inValue.ConnectionID = ConnectionID;
            inValue.JobName = JobName;
            inValue.MetaDataType = MetaDataType;
            RemoteStream retVal = ((Galtarix.Eclipse.EclipseStorage.BatchSvc.IBatchService)(this)).GetBatchMetaData(inValue);
            DataStream = retVal.DataStream;
            return retVal.Length;
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        Galtarix.Eclipse.EclipseStorage.BatchSvc.SaveBatchMetaDataResponse Galtarix.Eclipse.EclipseStorage.BatchSvc.IBatchService.SaveBatchMetaData(Galtarix.Eclipse.EclipseStorage.BatchSvc.BatchMetadataUploadRequest request)
        {
            return base.Channel.SaveBatchMetaData(request);
        }

        public void SaveBatchMetaData(string BatchPath, string ConnectionID, string JobName, long Length, int MetaDataType, Galtarix.Eclipse.DataContract.TransactionInfo Transaction, System.IO.Stream DataStream)
        {
            Galtarix.Eclipse.EclipseStorage.BatchSvc.BatchMetadataUploadRequest inValue = new Galtarix.Eclipse.EclipseStorage.BatchSvc.BatchMetadataUploadRequest();
            inValue.BatchPath = BatchPath;
            inValue.ConnectionID = ConnectionID;
            inValue.JobName = JobName;
            inValue.Length = Length;
            inValue.MetaDataType = MetaDataType;
            inValue.Transaction = Transaction;
            inValue.DataStream = DataStream;
            Galtarix.Eclipse.EclipseStorage.BatchSvc.SaveBatchMetaDataResponse retVal = ((Galtarix.Eclipse.EclipseStorage.BatchSvc.IBatchService)(this)).SaveBatchMetaData(inValue);
        }

        /// <summary>
        /// Creates a new batch.
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="jobName">Job name</param>
        /// <param name="batchesPath">Location for batch</param>
        /// <param name="batchName">Name of the batch</param>
        /// <returns></returns>
        public Galtarix.Eclipse.DataContract.BatchHeader New(string connectionID, string jobName, string batchesPath, string batchName)
        {
            return base.Channel.New(connectionID, jobName, batchesPath, batchName);
        }

        /// <summary>
        /// Open a batch that was created before.
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="jobName">name of the job</param>
        /// <param name="batchPath">path where the batch is located</param>
        /// <returns>Batch header</returns>
        public Galtarix.Eclipse.DataContract.BatchHeader Open(string connectionID, string jobName, string batchPath)
        {
            return base.Channel.Open(connectionID, jobName, batchPath);
        }

        /// <summary>
        /// Closes an open batch.
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="jobName">name of the job</param>
        /// <param name="batchPath">path where the batch is located</param>
        /// <param name="bKeepLocked">whether the batch stays locked</param>
        /// <returns></returns>
        public Galtarix.Eclipse.DataContract.BatchHeader Close(string connectionID, string jobName, string batchPath, bool bKeepLocked)
        {
            return base.Channel.Close(connectionID, jobName, batchPath, bKeepLocked);
        }

        /// <summary>
        /// Restores a backup copy of selected batch
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="jobName"></param>
        /// <param name="batchPath"></param>
        public void Restore(string connectionID, string jobName, string batchPath)
        {
            base.Channel.Restore(connectionID, jobName, batchPath);
        }

        /// <summary>
        /// Validate whether the batch path exists
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="jobName"></param>
        /// <param name="batchesPath"></param>
        /// <param name="batchName"></param>
        public void ValidateBatchesPath(string connectionID, string jobName, string batchesPath, string batchName)
        {
            base.Channel.ValidateBatchesPath(connectionID, jobName, batchesPath, batchName);
        }

        /// <summary>
        /// Validate whether the batch name is unique
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="jobName"></param>
        /// <param name="batchesPath"></param>
        /// <param name="batchName"></param>
        public void ValidateBatchName(string connectionID, string jobName, string batchesPath, string batchName)
        {
            base.Channel.ValidateBatchName(connectionID, jobName, batchesPath, batchName);
        }

        /// <summary>
        /// Clean batch data on server
        /// </summary>
        /// <param name="connectionID"></param>
        /// <param name="jobName"></param>
        /// <param name="batchPath"></param>
        /// <param name="checkRawImages"></param>
        public void Cleanup(string connectionID, string jobName, string batchPath, bool checkRawImages)
        {
            base.Channel.Cleanup(connectionID, jobName, batchPath, checkRawImages);
        }
    }
}
