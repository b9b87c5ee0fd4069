/*
 * Runs one client session on the server, one service instance per session, using the channel's
 * session ID as the connection ID. Connect checks that client and server versions match, registers
 * the connection with the connection manager, and starts a keep-alive timer whose deadline Ping
 * pushes back; RegisterCallbacks then subscribes the client's callback channel to batch events.
 * Disconnect, a closed channel or a silent client all lead to Finalize, which runs once per
 * instance, unsubscribes the callbacks, releases the client's job connections and locked batches,
 * and removes the connection. Every other call first validates the connection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections.Specialized;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using Galtarix.Eclipse.Server.Instance;
using Galtarix.Eclipse.Server.Utilities;
using Galtarix.Eclipse.Tools;
using DCOMM = Galtarix.Eclipse.DataContract;

namespace Galtarix.Eclipse.Server.Services {
    [ErrorHandlingBehavior]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ClientService : IClientService {

        #region IClientService implementation
        public string Connect(DCOMM.Client user) {
            try {

                string serverVersion = EclipseUtilities.GetVersion(System.Reflection.Assembly.GetAssembly(this.GetType()), 6);
                // A mismatch throws an IncompatibleVersions error carrying both version strings,
                // so the client learns which version each side runs.
                if (!IsCompatible(user.Version, serverVersion)) {
                    Dictionary<CommonException.GeneralExceptionParamEnum, object> prms = new Dictionary<CommonException.GeneralExceptionParamEnum, object>();
                    prms.Add(CommonException.GeneralExceptionParamEnum.ClientVersion, user.Version);
                    prms.Add(CommonException.GeneralExceptionParamEnum.ServerVersion, serverVersion);
                    throw CommonException.ExceptionFactory.CreateException(CommonException.GeneralExceptionEnum.IncompatibleVersions, prms);
                }

                // With per-session hosting this ID is the same for every call on the client's
                // channel, so later calls find this connection by it.
                string connectionID = this.SessionID;

                // A repeat Connect on the same session returns the existing ID without subscribing
                // to Closed again or starting a second timer.
                if (m_oConnMan.IsConnected(connectionID)) {
                    return connectionID;
                }

                // The handler finalizes the connection when the transport closes, so a client that
                // drops without calling Disconnect still releases its locks.
                OperationContext.Current.Channel.Closed += Channel_Closed;

                m_oConnMan.NewConnection(user, connectionID);
                // Mono: the channel raises no Closed event when its client goes away; a client that
                // has not pinged for three of its keep-alive intervals has gone.
                m_oKeepAlive = new System.Threading.Timer(state => {
                    // The timer first fires 30 seconds after Connect and then every 30 seconds.
                    // The gap is measured from the last Ping, which starts at instance creation,
                    // so a client that never pings is dropped at about the first tick. The
                    // IsConnected test keeps it from finalizing a connection that is already
                    // removed.
                    if (DateTime.Now - m_dtLastPing > c_tsClientGone && m_oConnMan.IsConnected(connectionID)) {
                        this.Finalize(connectionID);
                        LogHelper.Logger.Log(this, "No ping for the connection:" + connectionID, VRS.UI.Common.Tools.LogLevel2.Info);
                    }
                }, null, c_tsClientGone, c_tsClientGone);

                LogHelper.Logger.Log(this, user.ToString() + " Connected, ID \"" + connectionID + "\"", VRS.UI.Common.Tools.LogLevel2.Info);
                return connectionID;
            } catch (Exception Ec) {
                LogHelper.Logger.Log(this, Ec, VRS.UI.Common.Tools.LogLevel2.Error);
                throw;
            }
        }

        public void Ping() {
            try {
                string connectionID = this.SessionID;
                m_oConnMan.ValidateConnection(connectionID);
                // Only a ping that passes validation moves the time the keep-alive timer compares
                // against.
                m_dtLastPing = DateTime.Now;
            } catch (Exception Ec) {
                LogHelper.Logger.Log(this, Ec,VRS.UI.Common.Tools.LogLevel2.Error);
                throw Ec;
            }
        }

        public void RegisterCallbacks() {
            try {
                string connectionID = this.SessionID;
                m_oConnMan.ValidateConnection(connectionID);

                // The flag stops a second call from subscribing the same handlers twice, which
                // would deliver each batch event to the client twice.
                if (!m_bRegisteredCallbacks) {
                    ConnectionInfo conn = m_oConnMan.GetConnection(connectionID);

                    // An existing callback channel on the connection is reused rather than
                    // replaced.
                    if (conn.ClientCallBack == null) {
                        conn.ClientCallBack = OperationContext.Current.GetCallbackChannel<ICallBack>();
                    }

                    // From here each batch change raised by the connection manager calls straight
                    // back to this client.
                    m_oConnMan.BatchCreated += conn.ClientCallBack.OnBatchCreated;
                    m_oConnMan.BatchUpdated += conn.ClientCallBack.OnBatchUpdated;
                    m_oConnMan.BatchDeleted += conn.ClientCallBack.OnBatchDeleted;
                    m_oConnMan.BatchRenamed += conn.ClientCallBack.OnBatchRenamed;

                    m_bRegisteredCallbacks = true;
                }
            } catch (Exception Ec) {
                LogHelper.Logger.Log(this, Ec, VRS.UI.Common.Tools.LogLevel2.Error);
                throw Ec;
            }
        }

        public void UnregisterCallbacks() {
            try {
                string connectionID = this.SessionID;
                m_oConnMan.ValidateConnection(connectionID);
                this.UnregisterCallbacks(connectionID);                
            } catch (Exception Ec) {
                LogHelper.Logger.Log(this, Ec,VRS.UI.Common.Tools.LogLevel2.Error);
                throw Ec;
            }
        }

        public void Disconnect() {
            try {
                string connectionID = this.SessionID;
                m_oConnMan.ValidateConnection(connectionID);
                this.Finalize(connectionID);
                LogHelper.Logger.Log(this, "Disconnected :" + connectionID, VRS.UI.Common.Tools.LogLevel2.Info);
            } catch (Exception Ec) {
                LogHelper.Logger.Log(this, Ec,VRS.UI.Common.Tools.LogLevel2.Error);
                throw Ec;
            }
        }
        #endregion

        #region Local
        /// <summary>
        /// Read from the current operation context, so it works only inside a service call;
        /// Channel_Closed takes the ID from the sender instead.
        /// </summary>
        private string SessionID {
            get {
                return OperationContext.Current.Channel.SessionId;
            }
        }

        void Channel_Closed(object sender, EventArgs e) {
            string connectionID = ((IContextChannel)sender).SessionId;
            this.Finalize(connectionID);
            LogHelper.Logger.Log(this, "Channel closed for the connection:" + connectionID, VRS.UI.Common.Tools.LogLevel2.Info);
        }

        /// <summary>
        /// Synchronized locks this instance, so the Closed handler, the timer thread and Disconnect
        /// cannot run the cleanup at once; the flag then turns any later call into a no-op.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private void Finalize(string connectionID) {
            if (m_bFinalizedCalled == false) {
                // Callbacks go first because UnregisterCallbacks looks the connection up, which
                // fails once RemoveConnection below has run.
                this.UnregisterCallbacks(connectionID);
                //Clean up any active connections associated with a connection id
                m_oDataMan.RemoveJobActiveConnection(connectionID);
                //Clean up any locked batches for the connection.
                AutoUnlockBatches(connectionID);
                m_oConnMan.RemoveConnection(connectionID);
                m_bFinalizedCalled = true;
                // Disposing the timer stops further keep-alive ticks for this instance.
                if (m_oKeepAlive != null) m_oKeepAlive.Dispose();
            }
        }

        private void UnregisterCallbacks(string connectionID) {
            ConnectionInfo conn = m_oConnMan.GetConnection(connectionID);
            // Handlers come off only if they were put on; the flag is cleared either way so a
            // later RegisterCallbacks can subscribe again.
            if (conn.ClientCallBack != null && m_bRegisteredCallbacks) {
                m_oConnMan.BatchCreated -= conn.ClientCallBack.OnBatchCreated;
                m_oConnMan.BatchUpdated -= conn.ClientCallBack.OnBatchUpdated;
                m_oConnMan.BatchDeleted -= conn.ClientCallBack.OnBatchDeleted;
                m_oConnMan.BatchRenamed -= conn.ClientCallBack.OnBatchRenamed;
            }
            m_bRegisteredCallbacks = false;
        }

        private void AutoUnlockBatches(string connectionID) {
            // Keys are batch paths and values the IDs of the jobs that hold them, as read below.
            NameValueCollection lockedBatches = m_oDataMan.GetLockedBatches(connectionID);

            for (int i = 0; i < lockedBatches.Count; i++) {
                // Each batch gets its own try, so one failure still lets the remaining batches be
                // unlocked.
                try {
                    string JobId = lockedBatches.Get(i);
                    string BatchPath = lockedBatches.GetKey(i);
                    JobData data = m_oDataMan.GetJobData(JobId, false);
                    // Batches whose job or path no longer exists are skipped.
                    if (data != null && data.BatchExists(BatchPath)) {

                        DCOMM.BatchHeader BatchInfo = data.UnLockBatch(connectionID, BatchPath).Header;
                        // Other clients are told the batch changed so they see it unlocked.
                        m_oConnMan.SendCallBack(DCOMM.CallBackType.BatchUpdated, new DCOMM.BatchCallBackArgs(connectionID, BatchInfo), false);
                        LogHelper.LogAutoUnlockBatch(connectionID, BatchPath);
                    }
                } catch {
                }
            }
        }

        /// <summary>
        /// Compares only the first two dot-separated parts: client 2.1.5 against server 2.1.0 gives
        /// 2.1 and 2.1, compatible; 3.0.1 against 2.9.4 gives 3.0 and 2.9, not compatible. A
        /// version with fewer than two parts throws inside the try and counts as compatible.
        /// </summary>
        private bool IsCompatible(string clientVersion, string serverVersion) {
            try {
                string[] sVersion = clientVersion.Split('.');
                string sClientVer = sVersion[0] + "." + sVersion[1];

                sVersion = serverVersion.Split('.');
                string sServerVer = sVersion[0] + "." + sVersion[1];

                if (sClientVer.CompareTo(sServerVer) == 0) {
                    return true;                    
                } else {
                    return false;
                }
            } catch {
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Keep-alive period, used both as the timer interval and as the longest allowed gap since
        /// the last ping.
        /// </summary>
        private static readonly TimeSpan c_tsClientGone = TimeSpan.FromSeconds(30);
        private DateTime m_dtLastPing = DateTime.Now;
        private System.Threading.Timer m_oKeepAlive;
        private bool m_bFinalizedCalled = false;
        private bool m_bRegisteredCallbacks = false;
        /// <summary>
        /// Both managers are taken from Server.Instance when the session instance is created.
        /// </summary>
        private ConnectionManager m_oConnMan = Server.Instance.ConnectionManager;
        private DataManager m_oDataMan = Server.Instance.DataManager;
    }
}
