/*
 * A session contract through which clients connect, keep their session alive, turn batch callbacks
 * on or off and disconnect.
 */
using Galtarix.Eclipse.DataContract;
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Galtarix.Eclipse.Server.Services
{
    /// <summary>
    /// SessionMode.Required needs a session-capable binding. ICallBack is the contract through
    /// which that session receives batch notifications.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(ICallBack))]
    public interface IClientService
    {
        //Connect function: to connect to Instance.
        [OperationContract]
        String Connect(Client client);

        //Ping function: if client needs to keep alive.
        [OperationContract]
        void Ping();

        [OperationContract]
        void RegisterCallbacks();

        [OperationContract]
        void UnregisterCallbacks();

        //Disconnect function: To disconnect from Instance.
        [OperationContract]
        void Disconnect();
    }
}
