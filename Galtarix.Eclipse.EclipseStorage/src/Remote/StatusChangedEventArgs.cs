using System;

namespace Galtarix.Eclipse.EclipseStorage.Remote
{
     /// <summary>
    /// Event arguments for the StatusChanged event when an connection status change has to be reported to the client.
    /// </summary>
    public class StatusChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Returns the status message that was sent by the remote proxy.
        /// </summary>
        public string StatusMessage { get; private set; }

        /// <summary>
        /// Creates a new instance of StatusChangedEventArgs, using a given status message.
        /// </summary>
        /// <param name="statusMessage">Status Message</param>
        public StatusChangedEventArgs( string statusMessage )
        {
            StatusMessage = statusMessage;
        }
    }
}
