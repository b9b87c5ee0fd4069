/*
 * Message contract extending RemoteStream, with the caller's connection ID sent as a message
 * header.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class ConnectorUploadRequest : RemoteStream
    {
        [MessageHeader]
        public string ConnectionID;
    }
}
