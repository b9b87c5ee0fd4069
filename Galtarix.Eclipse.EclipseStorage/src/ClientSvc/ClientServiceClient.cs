/*
 * Wraps a WCF duplex proxy for IClientService: every method forwards its call unchanged to the
 * channel that DuplexClientBase creates, and calls the server sends back are dispatched to the
 * object held by the InstanceContext given to the constructor.
 */
namespace Galtarix.Eclipse.EclipseStorage.ClientSvc
{
    using System.ServiceModel;

    /// <summary>
    /// Client of the server's session service: connects, keeps the session alive and carries
    /// the batch callbacks to the instance context (the Connection).
    /// </summary>
    public class ClientServiceClient : DuplexClientBase<IClientService>, IClientService
    {
        public ClientServiceClient(InstanceContext callbackInstance) :
            base(callbackInstance)
        {
        }

        /// <summary>
        /// endpointConfigurationName picks an endpoint entry from the application configuration,
        /// and remoteAddress replaces the address that entry holds.
        /// </summary>
        public ClientServiceClient(InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) :
            base(callbackInstance, endpointConfigurationName, remoteAddress)
        {
        }

        /// <summary>
        /// Binding and address are given in code here, so this overload needs no endpoint entry in
        /// the configuration file.
        /// </summary>
        public ClientServiceClient(InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(callbackInstance, binding, remoteAddress)
        {
        }

        public string Connect(Galtarix.Eclipse.DataContract.Client client)
        {
            return base.Channel.Connect(client);
        }

        public void Ping()
        {
            base.Channel.Ping();
        }

        public void RegisterCallbacks()
        {
            base.Channel.RegisterCallbacks();
        }

        public void UnregisterCallbacks()
        {
            base.Channel.UnregisterCallbacks();
        }

        public void Disconnect()
        {
            base.Channel.Disconnect();
        }
    }
}
