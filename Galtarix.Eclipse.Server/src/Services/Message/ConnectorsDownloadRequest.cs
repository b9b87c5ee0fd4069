/*
 * Request message carrying only the ConnectionID header, with no body members.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class ConnectorsDownloadRequest
    {
        [MessageHeader]
        public string ConnectionID;
    }
}
