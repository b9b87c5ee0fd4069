/*
 * Wrapped request for a zonal sample's metadata. The connection, job name, template flag and
 * sample name all go in the body.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class ZonalSampleMetadataDownloadRequest
    {
        [MessageBodyMember]
        public string ConnectionID;

        [MessageBodyMember]
        public string JobName;

        [MessageBodyMember]
        public bool IsTemplate;

        [MessageBodyMember]
        public string ZonalSampleName;
    }
}
