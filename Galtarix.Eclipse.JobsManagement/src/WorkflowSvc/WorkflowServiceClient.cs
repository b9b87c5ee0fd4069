namespace Galtarix.Eclipse.JobsManagement.WorkflowSvc {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WorkflowServiceClient : System.ServiceModel.ClientBase<IWorkflowService>, IWorkflowService {
        
        public WorkflowServiceClient() {
        }
        
        public WorkflowServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WorkflowServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WorkflowServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WorkflowServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public Galtarix.Eclipse.DataContract.BatchHeader ProcessBatch(string connectionID, string jobName, string batchPath) {
            return base.Channel.ProcessBatch(connectionID, jobName, batchPath);
        }
        
        public Galtarix.Eclipse.DataContract.BatchHeader FindNextBatch(string connectionID, Galtarix.Eclipse.DataContract.FindNextBatchOptions options) {
            return base.Channel.FindNextBatch(connectionID, options);
        }
        
        public int AcquireJobID(string connectionID) {
            return base.Channel.AcquireJobID(connectionID);
        }
        
        public int AcquireDocumentIDs(string connectionID, int docCount) {
            return base.Channel.AcquireDocumentIDs(connectionID, docCount);
        }
    }
}
