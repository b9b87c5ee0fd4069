using System.ServiceModel;
using System.ServiceModel.Description;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.JobsManagement.WorkflowSvc;

namespace Galtarix.Eclipse.JobsManagement
{
    /// <summary>
    /// The batch workflow: on a station of a server, the server's workflow service over the
    /// station's connection; a standalone station has no workflow, and takes its job and document
    /// ids from the shared settings file.
    /// </summary>
    internal static class BatchWorkflowClient
    {
        private const string c_WorkflowSvcUri = "net.tcp://{0}:8737/EvvoNorServer/Workflow";
        private const string c_WorkflowEndPointSvc = "NetTcpBinding_IWorkflowService";

        private static readonly object m_lock = new object();
        private static WorkflowServiceClient m_client;

        private static bool IsClient
        {
            get { return Storage.AppMode == AppMode.Client && Storage.Connection != null; }
        }

        private static WorkflowServiceClient Client
        {
            get
            {
                lock (m_lock)
                {
                    if (m_client == null || m_client.State == CommunicationState.Faulted || m_client.State == CommunicationState.Closed)
                    {
                        m_client = new WorkflowServiceClient(c_WorkflowEndPointSvc, string.Format(c_WorkflowSvcUri, Storage.Connection.ServerID));
                        // As Connection's proxies: Mono reads a fault's detail only as a fault type the
                        // operation declares (else as an ExceptionDetail), the server's being a dictionary.
                        foreach (OperationDescription operation in m_client.Endpoint.Contract.Operations)
                        {
                            operation.Faults.Add(new FaultDescription("http://www.w3.org/2005/08/addressing/soap/fault") { DetailType = typeof(System.Collections.IDictionary) });
                        }
                    }
                    return m_client;
                }
            }
        }

        /// <summary>
        /// Hands the batch on to its next workflow step; null on a standalone station.
        /// </summary>
        public static BatchHeader ProcessBatch(string jobName, string batchPath)
        {
            return IsClient ? Client.ProcessBatch(Storage.Connection.ID, jobName, batchPath) : null;
        }

        /// <summary>
        /// The next batch the options select; null when there is none, and on a standalone station.
        /// </summary>
        public static BatchHeader NextBatch(FindNextBatchOptions options)
        {
            return IsClient ? Client.FindNextBatch(Storage.Connection.ID, options) : null;
        }

        public static int AcquireJobID()
        {
            return IsClient ? Client.AcquireJobID(Storage.Connection.ID) : GlobalSettingsManager.Instance.AcquireJobID();
        }

        /// <summary>
        /// Returns the first of docCount consecutive document ids.
        /// </summary>
        public static int AcquireDocumentIDs(int docCount)
        {
            return IsClient ? Client.AcquireDocumentIDs(Storage.Connection.ID, docCount) : GlobalSettingsManager.Instance.AcquireDocumentIDs(docCount);
        }

        public static void TerminateWorkflowClient()
        {
            lock (m_lock)
            {
                if (m_client == null)
                {
                    return;
                }
                try
                {
                    if (m_client.State == CommunicationState.Opened)
                    {
                        m_client.Close();
                    }
                    else
                    {
                        m_client.Abort();
                    }
                }
                catch (CommunicationException)
                {
                    m_client.Abort();
                }
                m_client = null;
            }
        }
    }
}
