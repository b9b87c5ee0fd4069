/*
 * WCF wrapped request for scan profile metadata that splits its fields: the connection ID and
 * profile path go in the body, and the scanner and profile names go in headers.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class ScanProfileMetaDataDownloadRequest
    {
        [MessageBodyMember]
        public string ConnectionID;
        
        [MessageHeader]
        public string ScannerName;

        [MessageHeader]
        public string ScanProfileName;

        [MessageBodyMember]
        public string ScanProfilePath;
    }
}
