using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

using Galtarix.Eclipse.DataContract;

namespace Galtarix.Eclipse.EclipseStorage.JobSvc
{
    /// <summary>
    /// Job Service Client Proxy class.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class JobServiceClient : ClientBase<IJobService>, IJobService
    {
        
        /// <summary>
        /// JobServiceClient Constructor
        /// </summary>
        public JobServiceClient()
        {
        }
        
        public JobServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public JobServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public JobServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public JobServiceClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        /// <summary>
        /// Open a  Job.
        /// </summary>
        /// <param name="connectionID"> Connection ID.</param>
        /// <param name="jobName"> Job Name.</param>
        public void OpenJob(string connectionID, string jobName)
        {
            base.Channel.OpenJob(connectionID, jobName);
        }
        
        /// <summary>
        /// Close a  Job.
        /// </summary>
        /// <param name="connectionID"> Connection ID.</param>
        /// <param name="jobName"> Job Name.</param>
        public void CloseJob(string connectionID, string jobName)
        {
            base.Channel.CloseJob(connectionID, jobName);
        }
        
        /// <summary>
        /// Restore all predefined Jobs.
        /// </summary>
        /// <param name="connectionID"> Connection ID.</param>
        public void RestorePredefinedJobs(string connectionID)
        {
            base.Channel.RestorePredefinedJobs(connectionID);
        }
        
        /// <summary>
        /// Restore all predefined Job templates.
        /// </summary>
        /// <param name="connectionID"> Connection ID.</param>
        public void RestorePredefinedJobTemplates(string connectionID)
        {
            base.Channel.RestorePredefinedJobTemplates(connectionID);
        }
        
        /// <summary>
        /// Returns a string array of Job names.
        /// </summary>
        /// <param name="connectionID"> Connection ID.</param>
        /// <param name="isTemplate"> Jobs or Job templates.</param>
        /// <returns> List of Job Names.</returns>
        public string[] GetJobNames(string connectionID, bool isTemplate)
        {
            return base.Channel.GetJobNames(connectionID, isTemplate);
        }
        
        /// <summary>
        /// Get the root path of the Jobs' batches.
        /// </summary>
        /// <param name="connectionID"> Connection ID.</param>
        /// <returns> Job's Batches Path.</returns>
        public string GetJobsBatchesRootPath(string connectionID)
        {
            return base.Channel.GetJobsBatchesRootPath(connectionID);
        }
        
        /// <summary>
        /// Get the path for a Job.
        /// </summary>
        /// <param name="connectionID"> Connection ID.</param>
        /// <param name="jobName"> Job Name.</param>
        /// <param name="isTemplate"> Job or Job template.</param>
        /// <returns> Job path.</returns>
        public string GetJobPath(string connectionID, string jobName, bool isTemplate)
        {
            return base.Channel.GetJobPath(connectionID, jobName, isTemplate);
        }
        
        /// <summary>
        /// Determines if the Job exists..
        /// </summary>
        /// <param name="connectionID"> Connection ID.</param>
        /// <param name="jobName"> Job Name.</param>
        /// <param name="isTemplate"> Job or Job template.</param>
        /// <returns> Job exist (True/False).</returns>
        public bool JobExists(string connectionID, string jobName, bool isTemplate)
        {
            return base.Channel.JobExists(connectionID, jobName, isTemplate);
        }

        /// <summary>
        /// Determines if the Job is empty.
        /// </summary>
        /// <param name="connectionID"> Connection ID.</param>
        /// <param name="jobBatchesPath"> Job batches path.</param>
        /// <returns> Job empty (True/False).</returns>
        public bool IsJobEmpty(string connectionID, string jobBatchesPath)
        {
            return base.Channel.IsJobEmpty(connectionID, jobBatchesPath);
        }
        
        /// <summary>
        /// Validate Job Name.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobsBatchesPath">Job batch path.</param>
        /// <param name="jobName">Job name.</param>
        /// <param name="isTemplate">Job or Job template.</param>
        public void ValidateJobName(string connectionID, string jobsBatchesPath, string jobName, bool isTemplate)
        {
            base.Channel.ValidateJobName(connectionID, jobsBatchesPath, jobName, isTemplate);
        }
        
        /// <summary>
        /// Verify Renaming Job. Throws exception, if rename is not allowed.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="newName">New name.</param>
        /// <param name="jobsBatchesPath">Job batch path.</param>
        public void VerifyRenameJob(string connectionID, string newName, string jobsBatchesPath)
        {
            base.Channel.VerifyRenameJob(connectionID, newName, jobsBatchesPath);
        }
        
        /// <summary>
        /// Get the next possible Job Name.
        /// </summary>
        /// <param name="connectionID">ConnectionID.</param>
        /// <returns>Next possible Job name.</returns>
        public string GetPossibleNewJobName(string connectionID)
        {
            return base.Channel.GetPossibleNewJobName(connectionID);
        }
        
        /// <summary>
        /// Gets the possible new batch name.
        /// </summary>
        /// <param name="connectionID">ConnectionID.</param>
        /// <param name="jobName">Job Name.</param>
        /// <param name="batchName">Current batch name.</param>
        /// <returns>Next possible Batch name.</returns>
        public string GetPossibleNewBatchName(string connectionID, string jobName, string batchName)
        {
            return base.Channel.GetPossibleNewBatchName(connectionID, jobName, batchName);
        }

        /// <summary>
        /// Remove the job related folder.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobName">Job name.</param>
        /// <param name="jobBatchesPath">Job batch path.</param>
        public void RemoveJobBatchesPath(string connectionID, string jobName, string jobBatchesPath)
        {
            base.Channel.RemoveJobBatchesPath(connectionID, jobName, jobBatchesPath);
        }

        /// <summary>
        /// Create a new job from an existing template.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobName">job name.</param>
        /// <param name="templateName">template name.</param>
        public void NewJobFromTemplate(string connectionID, string jobName, string templateName)
        {
            base.Channel.NewJobFromTemplate(connectionID, jobName, templateName);
        }
        
        /// <summary>
        /// Get meta data for a Job.
        /// </summary>
        /// <param name="request">Job metadata download request.</param>
        /// <returns>Job metadata.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        RemoteStream IJobService.GetJobMetaData(JobMetaDataDownloadRequest request)
        {
            return base.Channel.GetJobMetaData(request);
        }
        
        /// <summary>
        /// Get meta data for a Job.
        /// </summary>
        /// <param name="ConnectionID">Connection ID</param>
        /// <param name="IsTemplate">Job or Job template.</param>
        /// <param name="JobName">Job name.</param>
        /// <param name="MetaDataType"> Type of Job metadata.</param>
        /// <param name="ScriptID">Script ID.</param>
        /// <param name="DataStream">Job Metadata Stream.</param>
        /// <returns>Job meta Length.</returns>
        public long GetJobMetaData(string ConnectionID, bool IsTemplate, string JobName, int MetaDataType, string ScriptID, out System.IO.Stream DataStream)
        {
            JobMetaDataDownloadRequest inValue = new JobMetaDataDownloadRequest();
            inValue.ConnectionID = ConnectionID;
            inValue.IsTemplate = IsTemplate;
            inValue.JobName = JobName;
            inValue.MetaDataType = MetaDataType;
            inValue.ScriptID = ScriptID;
            RemoteStream retVal = ((IJobService)(this)).GetJobMetaData(inValue);
            DataStream = retVal.DataStream;
            return retVal.Length;
        }
        
        /// <summary>
        /// Save meta data for a Job.
        /// </summary>
        /// <param name="request">Job meta data upload request.</param>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        SaveJobMetaDataResponse IJobService.SaveJobMetaData(JobMetadataUploadRequest request)
        {
            return base.Channel.SaveJobMetaData(request);
        }
        
        /// <summary>
        /// Save meta data for a Job.
        /// </summary>
        /// <param name="ConnectionID">Connection ID.</param>
        /// <param name="IsTemplate">Job or Job template.</param>
        /// <param name="JobName">Job name.</param>
        /// <param name="Length">Length of the job metadata.</param>
        /// <param name="MetaDataFlags">Job metadata flags.</param>
        /// <param name="ScriptID">Script ID.</param>
        /// <param name="DataStream">Meta data stream.</param>
        public void SaveJobMetaData(string ConnectionID, bool IsTemplate, string JobName, long Length, int MetaDataFlags, string ScriptID, System.IO.Stream DataStream)
        {
            JobMetadataUploadRequest inValue = new JobMetadataUploadRequest();
            inValue.ConnectionID = ConnectionID;
            inValue.IsTemplate = IsTemplate;
            inValue.JobName = JobName;
            inValue.Length = Length;
            inValue.MetaDataFlags = MetaDataFlags;
            inValue.ScriptID = ScriptID;
            inValue.DataStream = DataStream;
            SaveJobMetaDataResponse retVal = ((IJobService)(this)).SaveJobMetaData(inValue);
        }
        
        /// <summary>
        /// Rename a Job.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobName">Job name.</param>
        /// <param name="jobBatchesPath">Job Batches Path.</param>
        /// <param name="newJobName">New job name.</param>
        public void RenameJob(string connectionID, string jobName, string jobBatchesPath, string newJobName)
        {
            base.Channel.RenameJob(connectionID, jobName, jobBatchesPath, newJobName);
        }
        
        /// <summary>
        /// Delete job.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobName">Job name.</param>
        /// <param name="jobBatchesPath">Job batches path.</param>
        /// <param name="template">Job or Job template.</param>
        public void DeleteJob(string connectionID, string jobName, string jobBatchesPath, bool template)
        {
            base.Channel.DeleteJob(connectionID, jobName, jobBatchesPath, template);
        }

        /// <summary>
        /// Deletes the Job Profile.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobName">Job Name.</param>
        /// <param name="isTemplate">Job or Job template.</param>
        public void DeleteJobProfile(string connectionID, string jobName, bool isTemplate)
        {
            base.Channel.DeleteJobProfile(connectionID, jobName, isTemplate);
        }

        /// <summary>
        /// Get the validation VB script.
        /// </summary>
        /// <param name="request">Validation script metadata download request.</param>
        /// <returns>VB Script.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        RemoteStream IJobService.GetValidationScript(ValidationScriptMetaDataDownloadRequest request)
        {
            return base.Channel.GetValidationScript(request);
        }
        
        /// <summary>
        /// Get the validation VB script.
        /// </summary>
        /// <param name="ConnectionID">Connection ID.</param>
        /// <param name="IsTemplate">Job or Template.</param>
        /// <param name="JobName">Job name.</param>
        /// <param name="MetaDataType">Metadata type.</param>
        /// <param name="ScriptID">Script ID.</param>
        /// <param name="DataStream">Data Stream.</param>
        /// <returns>Validation script metadata length.</returns>
        public long GetValidationScript(string ConnectionID, bool IsTemplate, string JobName, int MetaDataType, string ScriptID, out System.IO.Stream DataStream)
        {
            ValidationScriptMetaDataDownloadRequest inValue = new ValidationScriptMetaDataDownloadRequest();
            inValue.ConnectionID = ConnectionID;
            inValue.IsTemplate = IsTemplate;
            inValue.JobName = JobName;
            inValue.MetaDataType = MetaDataType;
            inValue.ScriptID = ScriptID;
            RemoteStream retVal = ((IJobService)(this)).GetValidationScript(inValue);
            DataStream = retVal.DataStream;
            return retVal.Length;
        }
        
        /// <summary>
        /// Save the VB validation script.
        /// </summary>
        /// <param name="request">Validation script metadata upload request.</param>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        SaveValidationScriptResponse IJobService.SaveValidationScript(ValidationScriptMetadataUploadRequest request)
        {
            return base.Channel.SaveValidationScript(request);
        }
        
        /// <summary>
        /// Save the VB validation script.
        /// </summary>
        /// <param name="ConnectionID">Connection ID.</param>
        /// <param name="IsTemplate">Job or Job Template.</param>
        /// <param name="JobName">Job name.</param>
        /// <param name="Length">Length of the data due to be transferred.</param>
        /// <param name="MetaDataFlags">Metadata flags.</param>
        /// <param name="ScriptID">Script ID.</param>
        /// <param name="DataStream">Data Stream.</param>
        public void SaveValidationScript(string ConnectionID, bool IsTemplate, string JobName, long Length, int MetaDataFlags, string ScriptID, System.IO.Stream DataStream)
        {
            ValidationScriptMetadataUploadRequest inValue = new ValidationScriptMetadataUploadRequest();
            inValue.ConnectionID = ConnectionID;
            inValue.IsTemplate = IsTemplate;
            inValue.JobName = JobName;
            inValue.Length = Length;
            inValue.MetaDataFlags = MetaDataFlags;
            inValue.ScriptID = ScriptID;
            inValue.DataStream = DataStream;
            SaveValidationScriptResponse retVal = ((IJobService)(this)).SaveValidationScript(inValue);
        }
        
        /// <summary>
        /// Delete the validation script.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobName">Job name.</param>
        /// <param name="isTemplate">Job or Job Template.</param>
        /// <param name="scriptID">Script ID.</param>
        public void DeleteValidationScript(string connectionID, string jobName, bool isTemplate, string scriptID)
        {
            base.Channel.DeleteValidationScript(connectionID, jobName, isTemplate, scriptID);
        }
        
        /// <summary>
        /// Determine if the validation script exists?
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobName">Job name.</param>
        /// <param name="isTemplate">Job or Job Template.</param>
        /// <param name="scriptID">Script ID.</param>
        /// <returns>True if it exists.</returns>
        public bool ValidationScriptExists(string connectionID, string jobName, bool isTemplate, string scriptID)
        {
            return base.Channel.ValidationScriptExists(connectionID, jobName, isTemplate, scriptID);
        }

        /// <summary>
        /// Get the script Path.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobName">Job name.</param>
        /// <param name="isTemplate">Job or Job Template.</param>
        /// <param name="scriptID">Script ID.</param>
        /// <returns>Script Path/</returns>
        public string GetScriptPath(string connectionID, string jobName, bool isTemplate, string scriptID)
        {
            return base.Channel.GetScriptPath(connectionID, jobName, isTemplate, scriptID);
        }
        
        /// <summary>
        /// Get Job Zonal Sample
        /// </summary>
        /// <param name="request">Zonal sample meta data download request.</param>
        /// <returns>Zonal Sample.</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        RemoteStream IJobService.GetJobZonalSample(ZonalSampleMetadataDownloadRequest request)
        {
            return base.Channel.GetJobZonalSample(request);
        }
        
        /// <summary>
        /// Get Job Zonal Sample
        /// </summary>
        /// <param name="ConnectionID">Connection ID.</param>
        /// <param name="IsTemplate">Job or Job Template.</param>
        /// <param name="JobName">Job name.</param>
        /// <param name="ZonalSampleName">Zonal Sample name.</param>
        /// <param name="DataStream">Data Stream.</param>
        /// <returns>Zonal Sample metadata length.</returns>
        public long GetJobZonalSample(string ConnectionID, bool IsTemplate, string JobName, string ZonalSampleName, out System.IO.Stream DataStream)
        {
            ZonalSampleMetadataDownloadRequest inValue = new ZonalSampleMetadataDownloadRequest();
            inValue.ConnectionID = ConnectionID;
            inValue.IsTemplate = IsTemplate;
            inValue.JobName = JobName;
            inValue.ZonalSampleName = ZonalSampleName;
            RemoteStream retVal = ((IJobService)(this)).GetJobZonalSample(inValue);
            DataStream = retVal.DataStream;
            return retVal.Length;
        }
        
        /// <summary>
        /// Save Job Zonal Sample
        /// </summary>
        /// <param name="request">Zonal sample meta data upload request.</param>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        SaveJobZonalSampleResponse IJobService.SaveJobZonalSample(ZonalSampleMetadataUploadRequest request)
        {
            return base.Channel.SaveJobZonalSample(request);
        }
        
        /// <summary>
        /// Save Job Zonal Sample
        /// </summary>
        /// <param name="ConnectionID">Connection ID.</param>
        /// <param name="IsTemplate">>Job or Job Template.</param>
        /// <param name="JobName">>Job name.</param>
        /// <param name="Length">>Zonal Data Length.</param>
        /// <param name="ZonalSampleName">Zonal Sample Name.</param>
        /// <param name="DataStream">Zonal Sample Stream.</param>
        public void SaveJobZonalSample(string ConnectionID, bool IsTemplate, string JobName, long Length, string ZonalSampleName, System.IO.Stream DataStream)
        {
            ZonalSampleMetadataUploadRequest inValue = new ZonalSampleMetadataUploadRequest();
            inValue.ConnectionID = ConnectionID;
            inValue.IsTemplate = IsTemplate;
            inValue.JobName = JobName;
            inValue.Length = Length;
            inValue.ZonalSampleName = ZonalSampleName;
            inValue.DataStream = DataStream;
            SaveJobZonalSampleResponse retVal = ((IJobService)(this)).SaveJobZonalSample(inValue);
        }
        
        /// <summary>
        /// Remove a Zonal Sample.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobName">Job name.</param>
        /// <param name="isTemplate">Job or Job Template.</param>
        /// <param name="jobZonalSampleName">Zonal Sample.</param>
        public void DeleteJobZonalSample(string connectionID, string jobName, bool isTemplate, string jobZonalSampleName)
        {
            base.Channel.DeleteJobZonalSample(connectionID, jobName, isTemplate, jobZonalSampleName);
        }
        
        /// <summary>
        /// Delete Job Zonal samples.
        /// </summary>
        /// <param name="connectionID">Connection ID.</param>
        /// <param name="jobName">Job name.</param>
        /// <param name="isTemplate">Job or Job Template.</param>
        public void DeleteJobZonalSamples(string connectionID, string jobName, bool isTemplate)
        {
            base.Channel.DeleteJobZonalSamples(connectionID, jobName, isTemplate);
        }
    }
}

namespace Galtarix.Eclipse.EclipseStorage.ImageSvc
{
    /// <summary>
    /// Image upload
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "ImageUploadRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class ImageUploadRequest
    {
        
        /// <summary>
        /// Batches path
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string BatchPath;
        
        /// <summary>
        /// Connection ID
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string ConnectionID;

        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string ImageName;
        
        /// <summary>
        /// Job name
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string JobName;
        
        /// <summary>
        /// Image length
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public long Length;

        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public int MetaDataType;
        
        /// <summary>
        /// If Production flow is to overwrite previous images
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public bool OverWrite;
        
        /// <summary>
        /// Data Stream of the image
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public System.IO.Stream DataStream;
        
        /// <summary>
        /// Image upload request
        /// </summary>
        public ImageUploadRequest()
        {
        }

        public ImageUploadRequest(string BatchPath, string ConnectionID, string ImageName, string JobName, long Length, int MetaDataType, bool OverWrite, System.IO.Stream DataStream)
        {
            this.BatchPath = BatchPath;
            this.ConnectionID = ConnectionID;
            this.ImageName = ImageName;
            this.JobName = JobName;
            this.Length = Length;
            this.MetaDataType = MetaDataType;
            this.OverWrite = OverWrite;
            this.DataStream = DataStream;
        }
    }


    /// <summary>
    /// Image downlod
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "ImageDownloadRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class ImageDownloadRequest
    {
        
        /// <summary>
        /// Bathces path
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string BatchPath;
        
        /// <summary>
        /// Connection ID
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string ConnectionID;

        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string ImageName;
        
        /// <summary>
        /// Job name
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string JobName;

        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public int MetaDataType;
        
        /// <summary>
        /// Image download request
        /// </summary>
        public ImageDownloadRequest()
        {
        }

        public ImageDownloadRequest(string BatchPath, string ConnectionID, string ImageName, string JobName, int MetaDataType)
        {
            this.BatchPath = BatchPath;
            this.ConnectionID = ConnectionID;
            this.ImageName = ImageName;
            this.JobName = JobName;
            this.MetaDataType = MetaDataType;
        }
    }

    /// <summary>
    /// Image Service Client Proxy class.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ImageServiceClient : ClientBase<IImageService>, IImageService
    {
        
        /// <summary>
        /// Image service client
        /// </summary>
        public ImageServiceClient()
        {
        }

        public ImageServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public ImageServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ImageServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ImageServiceClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        /// <summary>
        /// Save a image for the page
        /// </summary>
        /// <param name="request">Image upload request</param>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        SavePageImageResponse IImageService.SavePageImage(ImageUploadRequest request)
        {
            return base.Channel.SavePageImage(request);
        }
        
        /// <summary>
        /// Save a image for the page
        /// </summary>
        /// <param name="BatchPath">Bathces path</param>
        /// <param name="ConnectionID">Connection ID</param>
        /// <param name="ImageName">Image name</param>
        /// <param name="JobName">Job name</param>
        /// <param name="Length">Image length</param>
        /// <param name="MetaDataType">Image meta data</param>
        /// <param name="OverWrite">Overwrite</param>
        /// <param name="DataStream">Image Stream</param>
        public void SavePageImage(string BatchPath, string ConnectionID, string ImageName, string JobName, long Length, int MetaDataType, bool OverWrite, System.IO.Stream DataStream)
        {
            ImageUploadRequest inValue = new ImageUploadRequest();
            inValue.BatchPath = BatchPath;
            inValue.ConnectionID = ConnectionID;
            inValue.ImageName = ImageName;
            inValue.JobName = JobName;
            inValue.Length = Length;
            inValue.MetaDataType = MetaDataType;
            inValue.OverWrite = OverWrite;
            inValue.DataStream = DataStream;
            SavePageImageResponse retVal = ((IImageService)(this)).SavePageImage(inValue);
        }
        
        /// <summary>
        /// Get the image 
        /// </summary>
        /// <param name="request">Image meta data download request</param>
        /// <returns>RemoteStream object</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        RemoteStream IImageService.GetPageImage(ImageDownloadRequest request)
        {
            return base.Channel.GetPageImage(request);
        }
        
        /// <summary>
        /// Get the image 
        /// </summary>
        /// <param name="BatchPath">Batch path</param>
        /// <param name="ConnectionID">Connection ID</param>
        /// <param name="ImageName">Image name</param>
        /// <param name="JobName">Job name</param>
        /// <param name="MetaDataType">image meta data</param>
        /// <param name="DataStream">Image data stream</param>
        /// <returns>Image data length</returns>
        public long GetPageImage(string BatchPath, string ConnectionID, string ImageName, string JobName, int MetaDataType, out System.IO.Stream DataStream)
        {
            ImageDownloadRequest inValue = new ImageDownloadRequest();
            inValue.BatchPath = BatchPath;
            inValue.ConnectionID = ConnectionID;
            inValue.ImageName = ImageName;
            inValue.JobName = JobName;
            inValue.MetaDataType = MetaDataType;
            RemoteStream retVal = ((IImageService)(this)).GetPageImage(inValue);
            DataStream = retVal.DataStream;
            return retVal.Length;
        }
        
        /// <summary>
        /// Delete the Page Image
        /// </summary>
        /// <param name="connectionID">Connection ID</param>
        /// <param name="JobName">Job name</param>
        /// <param name="batchPath">Bathc path</param>
        /// <param name="ImgName">Image name</param>
        /// <param name="type">Image type</param>
        public void DeletePageImage(string connectionID, string JobName, string batchPath, string ImgName, int type)
        {
            base.Channel.DeletePageImage(connectionID, JobName, batchPath, ImgName, type);
        }
        
        /// <summary>
        /// Create the output image from the master
        /// </summary>
        /// <param name="connectionID">Connection ID</param>
        /// <param name="JobName">Job name</param>
        /// <param name="batchPath">Batches path</param>
        /// <param name="ImgName">Image name</param>
        public void CreateOutputFromMaster(string connectionID, string JobName, string batchPath, string ImgName)
        {
            base.Channel.CreateOutputFromMaster(connectionID, JobName, batchPath, ImgName);
        }
    }
}
namespace Galtarix.Eclipse.EclipseStorage.ConnectorSvc
{
    /// <summary>
    /// Connector Client Proxy class.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ConnectorServiceClient : ClientBase<IConnectorService>, IConnectorService
    {
        
        /// <summary>
        /// Connector Service client
        /// </summary>
        public ConnectorServiceClient()
        {
        }
        
        public ConnectorServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public ConnectorServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ConnectorServiceClient(string endpointConfigurationName, EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public ConnectorServiceClient(Binding binding, EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        /// <summary>
        /// Get the list of connectors
        /// </summary>
        /// <param name="request">Connectors download request</param>
        /// <returns>List of connectors</returns>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        RemoteStream IConnectorService.GetConnectors(ConnectorsDownloadRequest request)
        {
            return base.Channel.GetConnectors(request);
        }
        
        /// <summary>
        /// Get the list of connectors
        /// </summary>
        /// <param name="ConnectionID">Connection ID</param>
        /// <param name="DataStream">Connectors stream</param>
        /// <returns>Connectors data length</returns>
        public long GetConnectors(string ConnectionID, out System.IO.Stream DataStream)
        {
            ConnectorsDownloadRequest inValue = new ConnectorsDownloadRequest();
            inValue.ConnectionID = ConnectionID;
            RemoteStream retVal = ((IConnectorService)(this)).GetConnectors(inValue);
            DataStream = retVal.DataStream;
            return retVal.Length;
        }
        
        /// <summary>
        /// Register the connector.
        /// </summary>
        /// <param name="request">Connector upload request</param>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        RegisterResponse IConnectorService.Register(ConnectorUploadRequest request)
        {
            return base.Channel.Register(request);
        }
        
        /// <summary>
        /// Register the connector.
        /// </summary>
        /// <param name="ConnectionID">Connection ID</param>
        /// <param name="Length">Connector length</param>
        /// <param name="DataStream">Connector details stream</param>
        public void Register(string ConnectionID, long Length, System.IO.Stream DataStream)
        {
            ConnectorUploadRequest inValue = new ConnectorUploadRequest();
            inValue.ConnectionID = ConnectionID;
            inValue.Length = Length;
            inValue.DataStream = DataStream;
            RegisterResponse retVal = ((IConnectorService)(this)).Register(inValue);
        }
        
        /// <summary>
        /// Unregister the connector
        /// </summary>
        /// <param name="connectionID">Connection ID</param>
        /// <param name="scriptId">Connector's script GUID</param>
        /// <param name="Name">Connector's display name</param>
        public void UnRegister(string connectionID, System.Guid scriptId, string Name)
        {
            base.Channel.UnRegister(connectionID, scriptId, Name);
        }
        
        /// <summary>
        /// Get the last write time of the connecotors file
        /// </summary>
        /// <param name="connectionID">Connection ID</param>
        /// <returns>Last write time in UTC format</returns>
        public System.DateTime GetLastWriteDateTime(string connectionID)
        {
            return base.Channel.GetLastWriteDateTime(connectionID);
        }
        
        /// <summary>
        /// Determines if the connector is in use
        /// </summary>
        /// <param name="scriptID">Connector's script GUID</param>
        /// <returns>List of jobs</returns>
        public string IsConnectorInUse(System.Guid scriptID)
        {
            return base.Channel.IsConnectorInUse(scriptID);
        }
    }

}

namespace Galtarix.Eclipse.EclipseStorage.BatchSvc
{
    /// <summary>
    ///  Batch meta data download.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "BatchMetaDataDownloadRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class BatchMetaDataDownloadRequest
    {
        
        /// <summary>
        /// Batches path
        /// </summary>
        [MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public string BatchPath;
        
        /// <summary>
        /// Connection ID
        /// </summary>
        [MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 1)]
        public string ConnectionID;
        
        /// <summary>
        /// Job name
        /// </summary>
        [MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 2)]
        public string JobName;
        
        /// <summary>
        /// Batch meta data
        /// </summary>
        [MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 3)]
        public int MetaDataType;
        
        /// <summary>
        /// Batch meta meta data download request
        /// </summary>
        public BatchMetaDataDownloadRequest()
        {
        }

        public BatchMetaDataDownloadRequest(string BatchPath, string ConnectionID, string JobName, int MetaDataType)
        {
            this.BatchPath = BatchPath;
            this.ConnectionID = ConnectionID;
            this.JobName = JobName;
            this.MetaDataType = MetaDataType;
        }
    }

    /// <summary>
    /// Batch meta data upload.
    /// </summary>
    [DebuggerStepThroughAttribute()]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "BatchMetadataUploadRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class BatchMetadataUploadRequest
    {
        
        /// <summary>
        /// Batches path
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string BatchPath;
        
        /// <summary>
        /// Connection ID
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string ConnectionID;
        
        /// <summary>
        /// Job name
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public string JobName;
        
        /// <summary>
        /// Length of the stream
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public long Length;
        
        /// <summary>
        /// Batch meta data
        /// </summary>
        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public int MetaDataType;

        [MessageHeaderAttribute(Namespace = "http://tempuri.org/")]
        public Galtarix.Eclipse.DataContract.TransactionInfo Transaction;
        
        /// <summary>
        /// Batch meta data stream
        /// </summary>
        [MessageBodyMemberAttribute(Namespace = "http://tempuri.org/", Order = 0)]
        public System.IO.Stream DataStream;
        
        /// <summary>
        /// Batch meta data upload request
        /// </summary>
        public BatchMetadataUploadRequest()
        {
        }

        public BatchMetadataUploadRequest(string BatchPath, string ConnectionID, string JobName, long Length, int MetaDataType, Galtarix.Eclipse.DataContract.TransactionInfo Transaction, System.IO.Stream DataStream)
        {
            this.BatchPath = BatchPath;
            this.ConnectionID = ConnectionID;
            this.JobName = JobName;
            this.Length = Length;
            this.MetaDataType = MetaDataType;
            this.Transaction = Transaction;
            this.DataStream = DataStream;
        }
    }
}
