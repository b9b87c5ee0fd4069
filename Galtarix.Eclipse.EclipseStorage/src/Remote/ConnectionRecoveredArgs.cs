/*
 * Carries the ID assigned by the recovering connect, plus the newly created batch and job service
 * proxies, to handlers of the ConnectionRecovered event.
 */
using System;

namespace Galtarix.Eclipse.EclipseStorage.Remote
{
    public class ConnectionRecoveredArgs : EventArgs
    {
        public ConnectionRecoveredArgs( string connID )
        {
            this.ConnectionID = connID;
        }

        public string ConnectionID { get; private set; }
        public BatchSvc.BatchServiceClient BatchClient { get; internal set; }
        public JobSvc.JobServiceClient JobClient { get; internal set; }
    }
}
