/*
 * Upload message extending RemoteStream. It adds only header fields, so the connection, scanner,
 * profile name and path travel in SOAP headers beside the base class's content.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class ScanProfileMetadataUploadRequest : RemoteStream
    {
        [MessageHeader]
        public string ConnectionID;
        
        [MessageHeader]
        public string ScannerName;

        [MessageHeader]
        public string ScanProfileName;

        [MessageHeader]
        public string ScanProfilePath;
    }
}
