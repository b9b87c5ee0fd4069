namespace Galtarix.Eclipse.JobsManagement.WorkflowSvc {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WorkflowSvc.IWorkflowService")]
    public interface IWorkflowService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWorkflowService/ProcessBatch", ReplyAction="http://tempuri.org/IWorkflowService/ProcessBatchResponse")]
        Galtarix.Eclipse.DataContract.BatchHeader ProcessBatch(string connectionID, string jobName, string batchPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWorkflowService/FindNextBatch", ReplyAction="http://tempuri.org/IWorkflowService/FindNextBatchResponse")]
        Galtarix.Eclipse.DataContract.BatchHeader FindNextBatch(string connectionID, Galtarix.Eclipse.DataContract.FindNextBatchOptions options);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWorkflowService/AcquireJobID", ReplyAction="http://tempuri.org/IWorkflowService/AcquireJobIDResponse")]
        int AcquireJobID(string connectionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IWorkflowService/AcquireDocumentIDs", ReplyAction="http://tempuri.org/IWorkflowService/AcquireDocumentIDsResponse")]
        int AcquireDocumentIDs(string connectionID, int docCount);
    }
}
