using System;

namespace Galtarix.Eclipse.EclipseStorage.Remote
{
    /// <summary>
    /// Carries the server's message for the user when a reconnect is refused as incompatible.
    /// </summary>
    public class ConnectionIncompatibleArgs : EventArgs
    {
        public ConnectionIncompatibleArgs( string connID, string errorMessage)
        {
            this.ConnectionID = connID;
            this.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// The ID of the connection of the client
        /// </summary>
        public string ConnectionID { get; private set; }

        /// <summary>
        /// The error for incompatibility. this error message is suited for user display
        /// </summary>
        public string ErrorMessage { get; private set; }
    }
}
