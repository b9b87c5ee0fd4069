using System;
using System.IO;

namespace Galtarix.Eclipse.EclipseStorage
{
    /// <summary>
    /// Implement interface for export connector.
    /// </summary>
    public interface IExportConnectorStorage
    {
        /// <summary>
        ///  Get Connectors 
        /// </summary>
        /// <returns></returns>
        Stream GetConnectors();

        /// <summary>
        /// Save Connector
        /// </summary>
        /// <param name="connector">Connector as a stream</param>
        void Register(Stream connector);

        /// <summary>
        /// Remove Connector
        /// </summary>
        /// <param name="scriptId"></param>
        void UnRegister(Guid scriptId, string Name);

        /// <summary>
        /// Get date time for latest export connector
        /// </summary>
        /// <returns>Date as a DateTime</returns>
        DateTime GetLastWriteDateTime();

        /// <summary>
        /// Check if export connector is used by any registered job
        /// </summary>
        /// <param name="scriptID">Script ID</param>
        /// <returns>Job in use or null</returns>
        string IsConnectorInUse(Guid scriptID);
    }
}
