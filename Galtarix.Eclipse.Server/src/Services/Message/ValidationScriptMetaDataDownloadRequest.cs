using System.ServiceModel;
namespace Galtarix.Eclipse.Server.Services.Message
{
    /// <summary>
    /// Request the contents of Image or Text meta data for a defined validate script
    /// </summary>
    [MessageContractAttribute(IsWrapped = true)]
    public class ValidationScriptMetaDataDownloadRequest
    {
        /// <summary>
        /// ConnectionID handling the request
        /// </summary>
        [MessageBodyMemberAttribute]
        public string ConnectionID;
        /// <summary>
        /// Name of job the script resides in.
        /// </summary>
        [MessageBodyMemberAttribute]
        public string JobName;
        /// <summary>
        /// Indicates whether this Job is a job or a Template
        /// </summary>
        [MessageBodyMemberAttribute]
        public bool IsTemplate;
        /// <summary>
        /// ID of the validation script in the job, or in the template (depending on <see cref="IsTemplate"/>)
        /// </summary>
        [MessageBodyMemberAttribute]
        public string ScriptID;
        /// <summary>
        /// Identifies whether the requested content should be the job Text meta data or the Image meta data.
        /// </summary>
        [MessageBodyMemberAttribute]
        public int MetaDataType;
    }
}
