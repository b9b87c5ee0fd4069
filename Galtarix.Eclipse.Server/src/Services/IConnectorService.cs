/*
 * Declares operations that download, register and unregister connectors. It also reads the common
 * connector file's last write time and checks whether a connector is used elsewhere.
 */
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.Server.Services.Message;
using RemoteStream = Galtarix.Eclipse.Server.Services.Message.RemoteStream;
using System;
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services
{
     /// <summary>
     /// IsConnectorInUse is the only operation without a connection ID. Download and registration
     /// use request messages and RemoteStream, the same pattern as batch metadata.
     /// </summary>
     [ServiceContract]
    public interface IConnectorService
    {
        //Get connectors stream.
        [OperationContract]
        RemoteStream GetConnectors(ConnectorsDownloadRequest request);

        //Save Connector
        [OperationContract]
         void Register(ConnectorUploadRequest request);

        //Unregister
        [OperationContract]
        void UnRegister(String connectionID, Guid scriptId, string Name);

        //Get LastWriteTime of Common Connector File
        [OperationContract]
        DateTime GetLastWriteDateTime(String connectionID);
        
        //Check if connector is in use in other batches
        [OperationContract]
        string IsConnectorInUse(Guid scriptID);
    }
}
