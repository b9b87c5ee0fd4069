/*
 * Declares the job operations clients call over WCF. Every operation but the three request-based
 * ones takes a connection ID string first. Many take a Boolean that tells jobs apart from
 * templates when names, paths, scripts or samples are resolved. Bulk metadata, validation scripts
 * and zonal samples move through request messages and RemoteStream, the same pattern the batch and
 * image contracts use.
 */
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.Server.Services.Message;
using RemoteStream = Galtarix.Eclipse.Server.Services.Message.RemoteStream;
using Galtarix.Eclipse.Server.Utilities;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;

namespace Galtarix.Eclipse.Server.Services
{
    /// <summary>
    /// Unlike IClientService this contract sets no SessionMode, and it declares no callback
    /// contract of its own.
    /// </summary>
    [ServiceContract]
    public interface IJobService
    {
        /// <summary>
        /// Opening and closing a job take only a connection ID and a job name.
        /// </summary>
        [OperationContract]
        void OpenJob(String connectionID, String jobName);

        [OperationContract]
        void CloseJob(String connectionID, String jobName);

        /// <summary>
        /// The two restore operations take only a connection ID and act on the predefined set
        /// rather than on a named job.
        /// </summary>
        [OperationContract]
        void RestorePredefinedJobs(String connectionID);

        [OperationContract]
        void RestorePredefinedJobTemplates(String connectionID);

        /// <summary>
        /// Returns job names or template names, as chosen by isTemplate.
        /// </summary>
        [OperationContract]
        List<String> GetJobNames(String connectionID, Boolean isTemplate);

        [OperationContract]
        String GetJobsBatchesRootPath(String connectionID);

        [OperationContract]
        String GetJobPath(String connectionID, String jobName, Boolean isTemplate);

        [OperationContract]
        Boolean JobExists(String connectionID, String jobName, Boolean isTemplate);

        /// <summary>
        /// Takes a batches path rather than a job name.
        /// </summary>
        [OperationContract]
        Boolean IsJobEmpty(String connectionID, String jobBatchesPath);

        /// <summary>
        /// Validation operations return nothing, so a rejected name is reported to the client only
        /// as a fault.
        /// </summary>
        [OperationContract]
        void ValidateJobName(String connectionID,String jobsBatchesPath, String jobName, Boolean isTemplate);

        [OperationContract]
        void VerifyRenameJob(String connectionID, String newName, String jobsBatchesPath);

        /// <summary>
        /// Both name suggestions return a string; GetPossibleNewBatchName also takes a job name and
        /// a base batch name.
        /// </summary>
        [OperationContract]
        String GetPossibleNewJobName(String connectionID);

        [OperationContract]
        String GetPossibleNewBatchName(String connectionID,String jobName, String batchName);

        [OperationContract]
        void RemoveJobBatchesPath(String connectionID, String jobName, String jobBatchesPath);

        [OperationContract]
        void NewJobFromTemplate(String connectionID, String jobName, String templateName);

        /// <summary>
        /// Download returns a RemoteStream built from a request message; the paired upload takes a
        /// request message and returns nothing.
        /// </summary>
        [OperationContract]
        RemoteStream GetJobMetaData(JobMetaDataDownloadRequest request);

        [OperationContract]
        void SaveJobMetaData(JobMetadataUploadRequest request);

        [OperationContract]
        void RenameJob(String connectionID, String jobName, String jobBatchesPath, String newJobName);

        /// <summary>
        /// The Boolean here is named template, not isTemplate as in the other operations.
        /// </summary>
        [OperationContract]
        void DeleteJob(String connectionID, String jobName, String jobBatchesPath, Boolean template);

        [OperationContract]
        void DeleteJobProfile(String connectionID, String jobName, Boolean isTemplate);

        /// <summary>
        /// Validation scripts are downloaded and uploaded through request messages. Deletion, the
        /// existence check and the path lookup address a script by its string scriptID.
        /// </summary>
        [OperationContract]
        RemoteStream GetValidationScript(ValidationScriptMetaDataDownloadRequest request);

        [OperationContract]
        void SaveValidationScript(ValidationScriptMetadataUploadRequest request);

        [OperationContract]
        void DeleteValidationScript(String connectionID, String jobName, Boolean isTemplate,String scriptID);

        [OperationContract]
        Boolean ValidationScriptExists(String connectionID, String jobName, Boolean isTemplate, String scriptID);

        [OperationContract]
        String GetScriptPath(String connectionID, String jobName, Boolean isTemplate, String scriptID);

        /// <summary>
        /// Zonal samples follow the same download and upload pattern.
        /// </summary>
        [OperationContract]
        RemoteStream GetJobZonalSample(ZonalSampleMetadataDownloadRequest request);

        [OperationContract]
        void SaveJobZonalSample(ZonalSampleMetadataUploadRequest request);

        [OperationContract]
        void DeleteJobZonalSample(String connectionID, String jobName, Boolean isTemplate, String jobZonalSampleName);

        /// <summary>
        /// Takes no sample name, unlike DeleteJobZonalSample above.
        /// </summary>
        [OperationContract]
        void DeleteJobZonalSamples(String connectionID, String jobName, Boolean isTemplate);
    }
}
