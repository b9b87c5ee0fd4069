using System;
using System.Collections.Generic;
using System.IO;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;

namespace Galtarix.Eclipse.JobsManagement.KCECRelease
{
    /// <summary>
    /// The export connectors registered in the connector storage, keyed by release script id.
    /// </summary>
    public class KCECRegManager
    {
        private static KCECRegManager m_instance;
        private static readonly object m_oSingletonLock = new object();

        private Dictionary<Guid, ExportConnectorInfo> m_connectors = new Dictionary<Guid, ExportConnectorInfo>();
        private DateTime m_lastWriteTime = DateTime.MinValue;

        private KCECRegManager()
        {
        }

        public static KCECRegManager Instance
        {
            get
            {
                lock (m_oSingletonLock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new KCECRegManager();
                        m_instance.RefreshConnectors();
                    }
                    return m_instance;
                }
            }
        }

        public Dictionary<Guid, ExportConnectorInfo> Connectors
        {
            get { return m_connectors; }
        }

        /// <summary>
        /// A connector is available when it is registered with both its setup and release modules.
        /// </summary>
        public bool IsAvailable(Guid scriptId)
        {
            ExportConnectorInfo connector;
            return m_connectors.TryGetValue(scriptId, out connector) && connector.IsValid;
        }

        /// <summary>
        /// Reads the registered connectors again when the storage has changed since the last read.
        /// Without a connector storage the list stays as it is.
        /// </summary>
        public void RefreshConnectors()
        {
            IExportConnectorStorage storage = Storage.GetConnector(StorageMode.Auto);
            if (storage == null)
            {
                return;
            }
            DateTime lastWriteTime = storage.GetLastWriteDateTime();
            if (lastWriteTime == m_lastWriteTime)
            {
                return;
            }
            using (Stream stream = storage.GetConnectors())
            {
                ExportConnectors connectors = ExportConnectors.Load(stream);
                m_connectors = connectors != null ? connectors.Connectors : new Dictionary<Guid, ExportConnectorInfo>();
            }
            m_lastWriteTime = lastWriteTime;
        }
    }
}
