namespace Galtarix.Eclipse.EclipseStorage.JobSvc
{
    using System;
    using System.ServiceModel;
    using Galtarix.Eclipse.DataContract;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="JobSvc.IJobService")]
    public interface IJobService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/OpenJob", ReplyAction="http://tempuri.org/IJobService/OpenJobResponse")]
        void OpenJob(string connectionID, string jobName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/CloseJob", ReplyAction="http://tempuri.org/IJobService/CloseJobResponse")]
        void CloseJob(string connectionID, string jobName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/RestorePredefinedJobs", ReplyAction="http://tempuri.org/IJobService/RestorePredefinedJobsResponse")]
        void RestorePredefinedJobs(string connectionID);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IJobService/RestorePredefinedJobTemplates", ReplyAction="http://tempuri.org/IJobService/RestorePredefinedJobTemplatesResponse")]
        void RestorePredefinedJobTemplates(string connectionID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/GetJobNames", ReplyAction="http://tempuri.org/IJobService/GetJobNamesResponse")]
        string[] GetJobNames(string connectionID, bool isTemplate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/GetJobsBatchesRootPath", ReplyAction="http://tempuri.org/IJobService/GetJobsBatchesRootPathResponse")]
        string GetJobsBatchesRootPath(string connectionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/GetJobPath", ReplyAction="http://tempuri.org/IJobService/GetJobPathResponse")]
        string GetJobPath(string connectionID, string jobName, bool isTemplate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/JobExists", ReplyAction="http://tempuri.org/IJobService/JobExistsResponse")]
        bool JobExists(string connectionID, string jobName, bool isTemplate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/IsJobEmpty", ReplyAction="http://tempuri.org/IJobService/IsJobEmptyResponse")]
        bool IsJobEmpty(string connectionID, string jobBatchesPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/ValidateJobName", ReplyAction="http://tempuri.org/IJobService/ValidateJobNameResponse")]
        void ValidateJobName(string connectionID, string jobsBatchesPath, string jobName, bool isTemplate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/VerifyRenameJob", ReplyAction="http://tempuri.org/IJobService/VerifyRenameJobResponse")]
        void VerifyRenameJob(string connectionID, string newName, string jobsBatchesPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/GetPossibleNewJobName", ReplyAction="http://tempuri.org/IJobService/GetPossibleNewJobNameResponse")]
        string GetPossibleNewJobName(string connectionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/GetPossibleNewBatchName", ReplyAction="http://tempuri.org/IJobService/GetPossibleNewBatchNameResponse")]
        string GetPossibleNewBatchName(string connectionID, string jobName, string batchName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/RemoveJobBatchesPath", ReplyAction="http://tempuri.org/IJobService/RemoveJobBatchesPathResponse")]
        void RemoveJobBatchesPath(string connectionID, string jobName, string jobBatchesPath);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/NewJobFromTemplate", ReplyAction="http://tempuri.org/IJobService/NewJobFromTemplateResponse")]
        void NewJobFromTemplate(string connectionID, string jobName, string templateName);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/GetJobMetaData", ReplyAction="http://tempuri.org/IJobService/GetJobMetaDataResponse")]
        RemoteStream GetJobMetaData(JobMetaDataDownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/SaveJobMetaData", ReplyAction="http://tempuri.org/IJobService/SaveJobMetaDataResponse")]
        SaveJobMetaDataResponse SaveJobMetaData(JobMetadataUploadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/RenameJob", ReplyAction="http://tempuri.org/IJobService/RenameJobResponse")]
        void RenameJob(string connectionID, string jobName, string jobBatchesPath, string newJobName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/DeleteJob", ReplyAction="http://tempuri.org/IJobService/DeleteJobResponse")]
        void DeleteJob(string connectionID, string jobName, string jobBatchesPath, bool template);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/DeleteJobProfile", ReplyAction="http://tempuri.org/IJobService/DeleteJobProfileResponse")]
        void DeleteJobProfile(string connectionID, string jobName, bool isTemplate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/GetValidationScript", ReplyAction="http://tempuri.org/IJobService/GetValidationScriptResponse")]
        RemoteStream GetValidationScript(ValidationScriptMetaDataDownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/SaveValidationScript", ReplyAction="http://tempuri.org/IJobService/SaveValidationScriptResponse")]
        SaveValidationScriptResponse SaveValidationScript(ValidationScriptMetadataUploadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/DeleteValidationScript", ReplyAction="http://tempuri.org/IJobService/DeleteValidationScriptResponse")]
        void DeleteValidationScript(string connectionID, string jobName, bool isTemplate, string scriptID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/ValidationScriptExists", ReplyAction="http://tempuri.org/IJobService/ValidationScriptExistsResponse")]
        bool ValidationScriptExists(string connectionID, string jobName, bool isTemplate, string scriptID);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IJobService/GetScriptPath", ReplyAction="http://tempuri.org/IJobService/GetScriptPathResponse")]
        string GetScriptPath(string connectionID, string jobName, bool isTemplate, string scriptID);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IJobService/GetJobZonalSample", ReplyAction = "http://tempuri.org/IJobService/GetJobZonalSampleResponse")]
        RemoteStream GetJobZonalSample(ZonalSampleMetadataDownloadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IJobService/SaveJobZonalSample", ReplyAction = "http://tempuri.org/IJobService/SaveJobZonalSampleResponse")]
        SaveJobZonalSampleResponse SaveJobZonalSample(ZonalSampleMetadataUploadRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IJobService/DeleteJobZonalSample", ReplyAction="http://tempuri.org/IJobService/DeleteJobZonalSampleResponse")]
        void DeleteJobZonalSample(string connectionID, string jobName, bool isTemplate, string jobZonalSampleName);

        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/IJobService/DeleteJobZonalSamples", ReplyAction="http://tempuri.org/IJobService/DeleteJobZonalSamplesResponse")]
        void DeleteJobZonalSamples(string connectionID, string jobName, bool isTemplate);

    }
}
