/*
 * Runs the server's WCF service hosts as one unit. Start builds and opens seven ServiceHost
 * objects one after another, and Stop closes them one by one. State tracks the whole sequence in
 * CommunicationState terms. Each host comes from CreateHost, which gives it no base addresses and
 * copies the service type's behaviour attributes into its description. The ConnectionManager and
 * DataManager are built once in the constructor and exposed internally to other server code. Start
 * must run before Stop, because Stop reads every host field.
 */
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Server.Services;
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using Galtarix.Eclipse.Server.Utilities;

namespace Galtarix.Eclipse.Server.Instance
{
    public class ServerInstance
    {
        /// <summary>
        /// Start all the services
        /// </summary>
        public void Start()
        {
            // State stays Opening while hosts are being opened, so a start in progress can be told
            // apart from Created or Opened.
            State = CommunicationState.Opening;
            try
            {

                // No base addresses are passed (CreateHost), so endpoints must come from
                // configuration for each service type.
                m_oJobSvc = CreateHost(typeof(Services.JobService));
                // Hosts are opened in a fixed order. If any Open throws, the hosts already opened
                // stay open and the later fields keep their previous value.
                m_oJobSvc.Open();
                LogHelper.Logger.Log(this, "Job Service started.");

                m_oBatchSvc = CreateHost(typeof(Services.BatchService));
                m_oBatchSvc.Open();
                LogHelper.Logger.Log(this, "Batch Service started.");

                m_oWorkflowSvc = CreateHost(typeof(Services.WorkflowService));
                m_oWorkflowSvc.Open();
                LogHelper.Logger.Log(this, "Workflow Service started.");

                m_oImageSvc = CreateHost(typeof(Services.ImageService));
                m_oImageSvc.Open();
                LogHelper.Logger.Log(this, "Image Service started.");

                m_oProfileSvc = CreateHost(typeof(Services.ProfileService));
                m_oProfileSvc.Open();
                LogHelper.Logger.Log(this, "Scan Profile Service started.");

                m_oConnectorSvc = CreateHost(typeof(Services.ConnectorService));
                m_oConnectorSvc.Open();
                LogHelper.Logger.Log(this, "Connector Service started.");

                m_oClientSvc = CreateHost(typeof(Services.ClientService));
                m_oClientSvc.Open();
                LogHelper.Logger.Log(this, "Client Service started.");

                // Opened is reached only when all seven Open calls have returned.
                State = CommunicationState.Opened;
            }
            catch (Exception ex)
            {
                // Any failure, whether in CreateHost or Open, marks the whole instance Faulted, is
                // logged at critical level and is rethrown to the caller, Server.Start.
                State = CommunicationState.Faulted;
                LogHelper.Logger.Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.critical);
                throw ex;
            }
        }

        /// <summary>
        /// Stop all the services
        /// </summary>
        public void Stop()
        {
            // Closing is set before any host is touched. Closed is set at the end no matter how
            // many hosts failed to stop.
            State = CommunicationState.Closing;
            // Each host has its own try block, so an exception from one is logged and the
            // following hosts are still stopped.
            try
            {
                // Close is called only on an Opened host. A host in any other state, such as
                // Faulted, is not closed, but its field is still cleared and the stop message is
                // still logged.
                if (m_oJobSvc.State == CommunicationState.Opened)
                {
                    m_oJobSvc.Close();
                }
                m_oJobSvc = null;
                LogHelper.Logger.Log(this, "Job Service stopped.");
            }
            catch (Exception ex)
            {
                // Errors here go through LogManager.GetInstance() at critical level and are not
                // rethrown, so Stop itself does not fail.
                VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.critical);
            }

            try
            {
                if (m_oBatchSvc.State == CommunicationState.Opened)
                {
                    m_oBatchSvc.Close();
                }
                m_oBatchSvc = null;
                LogHelper.Logger.Log(this, "Batch Service stopped.");
            }
            catch (Exception ex)
            {
                VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.critical);
            }

            try
            {
                if (m_oWorkflowSvc.State == CommunicationState.Opened)
                {
                    m_oWorkflowSvc.Close();
                }
                m_oWorkflowSvc = null;
                LogHelper.Logger.Log(this, "Workflow Service stopped.");
            }
            catch (Exception ex)
            {
                VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.critical);
            }

            try
            {
                if (m_oImageSvc.State == CommunicationState.Opened)
                {
                    m_oImageSvc.Close();
                }
                m_oImageSvc = null;
                LogHelper.Logger.Log(this, "Image Service stopped.");
            }
            catch (Exception ex)
            {
                VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.critical);
            }

            try
            {
                if (m_oProfileSvc.State == CommunicationState.Opened)
                {
                    m_oProfileSvc.Close();
                }
                m_oProfileSvc = null;
                LogHelper.Logger.Log(this, "Scan Profile Service stopped.");
            }
            catch (Exception ex)
            {
                VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.critical);
            }

            try
            {
                if (m_oConnectorSvc.State == CommunicationState.Opened)
                {
                    m_oConnectorSvc.Close();
                }
                m_oConnectorSvc = null;
                LogHelper.Logger.Log(this, "Connector Service stopped.");
            }
            catch (Exception ex)
            {
                VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.critical);
            }

            try
            {
                if (m_oClientSvc.State == CommunicationState.Opened)
                {
                    m_oClientSvc.Close();
                }
                m_oClientSvc = null;
                LogHelper.Logger.Log(this, "Client Service stopped.");
            }
            catch (Exception ex)
            {
                VRS.UI.Common.Tools.LogManager.GetInstance().Log(this, ex, Galtarix.VRS.UI.Common.Tools.LogLevel2.critical);
            }

            State = CommunicationState.Closed;
        }

        /// <summary>
        /// A host of the service type with no base addresses, its endpoints from configuration. Mono
        /// leaves the service's own behaviour attributes (ErrorHandlingBehavior) out of the
        /// description, so they are added here when missing.
        /// </summary>
        private static ServiceHost CreateHost(Type serviceType)
        {
            ServiceHost host = new ServiceHost(serviceType, new Uri[0]);
            // With inherit set to true, attributes declared on base classes of the service type
            // are collected too. Only attributes that implement IServiceBehavior are returned.
            foreach (IServiceBehavior behavior in serviceType.GetCustomAttributes(typeof(IServiceBehavior), true))
            {
                // Behaviors is keyed by type, so it holds at most one behaviour of each type and
                // Add would throw on a duplicate. A behaviour already in the description wins over
                // the attribute.
                if (!host.Description.Behaviors.Contains(behavior.GetType()))
                {
                    host.Description.Behaviors.Add(behavior);
                }
            }
            return host;
        }

        #region Internal Members

        internal ConnectionManager ConnectionManager { get; private set; }

        internal DataManager DataManager { get; private set; }

        /// <summary>
        /// Lifecycle of the instance: Created in the constructor, then Opening followed by Opened
        /// or Faulted in Start, then Closing followed by Closed in Stop.
        /// </summary>
        internal CommunicationState State { get; private set; }

        #endregion
        #region Private Members

        /// <summary>
        /// One host per service type. Start sets each field and Stop resets it to null.
        /// </summary>
        private ServiceHost m_oClientSvc;
        private ServiceHost m_oJobSvc;
        private ServiceHost m_oBatchSvc;
        private ServiceHost m_oImageSvc;
        private ServiceHost m_oProfileSvc;
        private ServiceHost m_oWorkflowSvc;
        private ServiceHost m_oConnectorSvc;
        
        #endregion

        #region Constructor

        public ServerInstance()
        {
            ConnectionManager = new ConnectionManager();
            DataManager = new DataManager();
            State = CommunicationState.Created;
        }

        #endregion
    }
}
