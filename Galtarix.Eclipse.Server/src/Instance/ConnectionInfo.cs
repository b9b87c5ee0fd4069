/*
 * Records one client connection: its ID (a new GUID string unless reassigned), its client, and the
 * callback channel set when callbacks are registered.
 */
using System;
using DCOMM = Galtarix.Eclipse.DataContract;

namespace Galtarix.Eclipse.Server.Instance {
    internal class ConnectionInfo {
        internal ConnectionInfo(DCOMM.Client user) {
            this.ConnectionID = Guid.NewGuid().ToString();
            this.Client = user;
        }

        internal string ConnectionID { get; set; }
        internal Services.ICallBack ClientCallBack { get; set; }
        internal DCOMM.Client Client { get; private set; }
    }
}
