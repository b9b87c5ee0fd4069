using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    /// <summary>
    /// IsWrapped wraps the body members in one element, so the member names form part of the wire
    /// contract.
    /// </summary>
    [MessageContractAttribute(IsWrapped = true)]
    public class JobMetaDataDownloadRequest
    {
        /// <summary>
        /// Identifies the connection that should handle the request.
        /// </summary>
        [MessageBodyMemberAttribute]
        public string ConnectionID;
        /// <summary>
        /// Name of job the job that contains the desired JobMetaData.
        /// </summary>
        [MessageBodyMemberAttribute]
        public string JobName;
        /// <summary>
        /// Indicates whether this Job is a job or a Template
        /// </summary>
        [MessageBodyMemberAttribute]
        public bool IsTemplate;
        /// <summary>
        /// Identifies whether the requested content should be the job Text meta data or the Image meta data.
        /// </summary>
        [MessageBodyMemberAttribute]
        public int MetaDataType;
        /// <summary>
        /// ID of the validation script whose meta data is wanted, when the request concerns a
        /// script.
        /// </summary>
        [MessageBodyMemberAttribute]
        public string ScriptID;
    }
}
