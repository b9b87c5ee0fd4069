using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    /// <summary>
    /// Upload of a scanner's capabilities: the identifiers in headers, the capabilities as the
    /// inherited stream.
    /// </summary>
    [MessageContract(IsWrapped = true)]
    public class ScannerCapsMetadataUploadRequest : RemoteStream
    {
        [MessageHeader]
        public string ConnectionID;

        [MessageHeader]
        public string ScannerName;

        [MessageHeader]
        public string ScanProfilePath;
    }
}
