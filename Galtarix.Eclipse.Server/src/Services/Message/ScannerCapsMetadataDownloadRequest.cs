/*
 * Request for scanner capability metadata with no body members. The connection ID, scanner name
 * and profile path all travel as headers.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class ScannerCapsMetadataDownloadRequest
    {
        [MessageHeader]
        public string ConnectionID;
        [MessageHeader]
        public string ScannerName;
        [MessageHeader]
        public string ScanProfilePath;
    }
}
