namespace Galtarix.Eclipse.EclipseStorage.BatchSvc
{
    using System;
    using System.ServiceModel;
    using Galtarix.Eclipse.DataContract;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="BatchSvc.IBatchService")]
    public interface IBatchService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/GetBatchHeaders", ReplyAction="http://tempuri.org/IBatchService/GetBatchHeadersResponse")]
        BatchHeader[] GetBatchHeaders(string connectionID, string jobName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/BatchExists", ReplyAction="http://tempuri.org/IBatchService/BatchExistsResponse")]
        bool BatchExists(string connectionID, string jobName, string batchesPath, string batchName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/Rename", ReplyAction="http://tempuri.org/IBatchService/RenameResponse")]
        string Rename(string connectionID, string jobName, string batchName, string batchPath, string newBatchesPath, string newName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/Delete", ReplyAction="http://tempuri.org/IBatchService/DeleteResponse")]
        void Delete(string connectionID, string jobName, string batchPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/GetBatchMetaData", ReplyAction="http://tempuri.org/IBatchService/GetBatchMetaDataResponse")]
        RemoteStream GetBatchMetaData(BatchMetaDataDownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/SaveBatchMetaData", ReplyAction="http://tempuri.org/IBatchService/SaveBatchMetaDataResponse")]
        SaveBatchMetaDataResponse SaveBatchMetaData(BatchMetadataUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/New", ReplyAction="http://tempuri.org/IBatchService/NewResponse")]
        BatchHeader New(string connectionID, string jobName, string batchesPath, string batchName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/Open", ReplyAction="http://tempuri.org/IBatchService/OpenResponse")]
        BatchHeader Open(string connectionID, string jobName, string batchPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/Close", ReplyAction="http://tempuri.org/IBatchService/CloseResponse")]
        BatchHeader Close(string connectionID, string jobName, string batchPath, bool bKeepLocked);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/Restore", ReplyAction="http://tempuri.org/IBatchService/RestoreResponse")]
        void Restore(string connectionID, string jobName, string batchPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/ValidateBatchesPath", ReplyAction="http://tempuri.org/IBatchService/ValidateBatchesPathResponse")]
        void ValidateBatchesPath(string connectionID, string jobName, string batchesPath, string batchName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/ValidateBatchName", ReplyAction="http://tempuri.org/IBatchService/ValidateBatchNameResponse")]
        void ValidateBatchName(string connectionID, string jobName, string batchesPath, string batchName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IBatchService/Cleanup", ReplyAction="http://tempuri.org/IBatchService/CleanupResponse")]
        void Cleanup(string connectionID, string jobName, string batchPath, bool checkRawImages);
    }
}
