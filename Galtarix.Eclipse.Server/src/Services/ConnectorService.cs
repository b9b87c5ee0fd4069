/*
 * Serves connector definitions to clients through a session-scoped service. Each operation except
 * IsConnectorInUse first validates the caller's connection ID, then hands the work to connector
 * storage opened in client mode: downloading all connectors as one stream, registering an uploaded
 * export package, removing one by script ID and name, or reading the storage's last write time.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.IO;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.Server.Services.Message;
using RemoteStream = Galtarix.Eclipse.Server.Services.Message.RemoteStream;
using Galtarix.Eclipse.Server.Instance;
using Galtarix.Eclipse.Server.Utilities;

namespace Galtarix.Eclipse.Server.Services {
    [ErrorHandlingBehavior]
    [ServiceBehavior(IncludeExceptionDetailInFaults = true,
       InstanceContextMode = InstanceContextMode.PerSession,
       ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class ConnectorService : IConnectorService {

        public RemoteStream GetConnectors(ConnectorsDownloadRequest request) {
            try {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                RemoteStream rs = new RemoteStream();
                rs.DataStream  = m_oStorage.GetConnectors();
                // Length is read from the stream before it is returned, so the storage must give a
                // stream that supports Length.
                rs.Length = rs.DataStream.Length; 
                return rs;
            } catch (Exception Ec) {
                LogHelper.Logger.Log(this, Ec, VRS.UI.Common.Tools.LogLevel2.Error);
                throw;
            }
        }

        public void Register(ConnectorUploadRequest request) {
            try {
                m_oConnMan.ValidateConnection(request.ConnectionID);
                // The upload is an export package; only its inner connector stream is handed to
                // storage.
                ExportConnectorInfo oCI = ExportConnectorInfo.Load(request.DataStream);

                m_oStorage.Register(oCI.Stream);
            } catch (Exception Ec) {
                LogHelper.Logger.Log(this, Ec, VRS.UI.Common.Tools.LogLevel2.Error);
                throw Ec;
            }
        }

        public void UnRegister(string connectionID, Guid scriptId, string Name) {
            try {
                m_oConnMan.ValidateConnection(connectionID);
                m_oStorage.UnRegister(scriptId, Name);
            } catch (Exception Ex) {
                LogHelper.Logger.Log(this, Ex, VRS.UI.Common.Tools.LogLevel2.Error);
                throw Ex;
            }
        }

        public DateTime GetLastWriteDateTime(string connectionID) { 
            try {
                m_oConnMan.ValidateConnection(connectionID);
                return m_oStorage.GetLastWriteDateTime();
            } catch (Exception Ex) {
                LogHelper.Logger.Log(this, Ex, VRS.UI.Common.Tools.LogLevel2.Error);
                throw Ex;
            }
        }

        /// <summary>
        /// Takes no connection ID and returns whatever the data manager writes to the out
        /// parameter; the initial empty string is always replaced, since an out argument must be
        /// assigned.
        /// </summary>
        public string IsConnectorInUse(Guid scriptID) {
            string messageTxt = string.Empty;
            m_oDataMan.IsReleaseScriptInUse(scriptID, out messageTxt);
            return messageTxt;
        }

        #region Local
        private Dictionary<Guid, ExportConnectorInfo> Connectors {
            get { 
                using(Stream stream = m_oStorage.GetConnectors()) { 
                    ExportConnectors connectors = ExportConnectors.Load(stream);
                    return connectors.Connectors;
                }
            }
        }

        #endregion
        ConnectionManager m_oConnMan = Server.Instance.ConnectionManager;
        DataManager m_oDataMan = Server.Instance.DataManager;
        /// <summary>
        /// Connector storage in client mode, opened once per session instance.
        /// </summary>
        IExportConnectorStorage m_oStorage = Storage.GetConnector(StorageMode.Client);
    }
}
