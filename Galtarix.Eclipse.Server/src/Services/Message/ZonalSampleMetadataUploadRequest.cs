/*
 * Upload message extending RemoteStream. Its own fields, the connection, job name, template flag
 * and sample name, all travel as message headers.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class ZonalSampleMetadataUploadRequest : RemoteStream
    {
        [MessageHeader]
        public string ConnectionID;

        [MessageHeader]
        public string JobName;

        [MessageHeader]
        public bool IsTemplate;

        [MessageHeader]
        public string ZonalSampleName;
    }
}
