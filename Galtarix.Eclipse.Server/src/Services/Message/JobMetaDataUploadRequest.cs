using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    /// <summary>
    /// Used to upload either the Image or Text meta data for a Job to a specified Job or Template.
    /// </summary>
    [MessageContractAttribute(IsWrapped = true)]
    public class JobMetadataUploadRequest : RemoteStream
    {
        /// <summary>
        /// Identifies the connection that should handle the request.
        /// </summary>
        [MessageHeaderAttribute]
        public string ConnectionID;

        /// <summary>
        /// Identifies the job or template that will receive the uploaded meta data
        /// </summary>
        [MessageHeaderAttribute]
        public string JobName;

        /// <summary>
        /// Indicates whether the job or template is a job or a template.
        /// </summary>
        [MessageHeaderAttribute]
        public bool IsTemplate;

        /// <summary>
        /// Identifies whether the uploaded content should be recorded as the job image or text meta data.
        /// </summary>
        [MessageHeaderAttribute]
        public int MetaDataFlags;

        /// <summary>
        /// Identifies the script that defines the meta data (if there is any in the JobMetaData). 
        /// </summary>
        [MessageHeaderAttribute]
        public string ScriptID;
    }
}
