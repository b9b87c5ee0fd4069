using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using Galtarix.Eclipse.CommonException;

namespace Galtarix.Eclipse.Server.Services
{
    /// <summary>
    /// Turns every exception a service throws into the fault the client reads back into an
    /// exception (ExceptionFactory.CreateException(FaultException)): the fault code's name is the
    /// error code (encoded as an XML name), the detail the exception's data under string keys. Any
    /// other exception goes as code 0 with its message as the reason.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ErrorHandlingBehaviorAttribute : Attribute, IServiceBehavior, IErrorHandler
    {
        private const string c_AddressingNamespace = "http://www.w3.org/2005/08/addressing";
        private const string c_FaultAction = c_AddressingNamespace + "/soap/fault";

        public void ProvideFault(Exception error, MessageVersion version, ref System.ServiceModel.Channels.Message fault)
        {
            EclipseCommonException eclipseError = error as EclipseCommonException;
            Hashtable detail = new Hashtable();
            if (eclipseError != null)
            {
                foreach (DictionaryEntry entry in eclipseError.Data)
                {
                    object value = entry.Value;
                    detail[entry.Key.ToString()] = value == null || value is string || value is DateTime || value.GetType().IsPrimitive ? value : value.ToString();
                }
            }
            int code = eclipseError != null ? eclipseError.ErrorCode : 0;
            // A fault code is a qualified XML name, which cannot begin with a digit (Mono's reader
            // refuses it): the number goes encoded, "_x0031_042" decodes back to 1042; in the
            // addressing namespace, as WCF's own service faults.
            MessageFault messageFault = MessageFault.CreateFault(new FaultCode(XmlConvert.EncodeLocalName(code.ToString()), c_AddressingNamespace), new FaultReason(error.Message),
                detail, new DataContractSerializer(typeof(IDictionary)));
            // The fault goes under the request's action, as WCF's own service faults under Mono: a
            // duplex client there takes as the reply only a message whose action its contract knows.
            OperationContext context = OperationContext.Current;
            string action = context != null && context.IncomingMessageHeaders != null ? context.IncomingMessageHeaders.Action : c_FaultAction;
            fault = System.ServiceModel.Channels.Message.CreateMessage(version, messageFault, action);
        }

        public bool HandleError(Exception error)
        {
            return true;
        }

        public void AddBindingParameters(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase,
            Collection<ServiceEndpoint> endpoints, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
            foreach (ChannelDispatcherBase dispatcher in serviceHostBase.ChannelDispatchers)
            {
                ((ChannelDispatcher)dispatcher).ErrorHandlers.Add(this);
            }
        }

        public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase)
        {
        }
    }
}
