/*
 * WCF wrapped request for batch metadata. Every field, including the integer MetaDataType, is
 * carried in the message body.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class BatchMetaDataDownloadRequest
    {
        [MessageBodyMember]
        public string ConnectionID;
        [MessageBodyMember]
        public string JobName;
        [MessageBodyMember]
        public string BatchPath;
        /// <summary>
        /// Batch Download MetaData Type
        /// </summary>
        [MessageBodyMember]
        public int MetaDataType;
    }
}
