/*
 * Describes a validation script metadata upload: its headers name the connection, job and script,
 * while the stream inherited from RemoteStream carries the content.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class ValidationScriptMetadataUploadRequest : RemoteStream
    {
        [MessageHeader]
        public string ConnectionID;
        [MessageHeader]
        public string JobName;
        [MessageHeader]
        public bool IsTemplate;
        [MessageHeader]
        public string ScriptID; 
        [MessageHeader]
        public int MetaDataFlags;
    }
}
