/*
 * Tracks client connections by connection ID and fans batch notifications out to the delegates
 * subscribed to the four batch events. NewConnection, RemoveConnection, IsConnected and
 * GetConnection all touch the connection map under m_oLock. The event add and remove accessors use
 * a separate lock on the instance itself. SendCallBack takes a snapshot of one event's subscribers
 * and invokes each of them in turn. It can skip the sender's own callback, and it stops early once
 * the server is no longer open. It swallows every exception, so a broadcast never fails back to
 * the caller.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.Server.Utilities;
using System.ServiceModel;
using System.Runtime.CompilerServices;
using Galtarix.VRS.UI.Common.Tools;
namespace Galtarix.Eclipse.Server.Instance
{
    internal class ConnectionManager
    {
        #region CallBackDelegates
        public delegate void BatchCreatedDelegate(object sender, BatchCallBackArgs e);
        public delegate void BatchUpdatedDelegate(object sender, BatchCallBackArgs e);
        public delegate void BatchDeletedDelegate(object sender, BatchCallBackArgs e);
        public delegate void BatchRenamedDelegate(object sender, BatchRenamedCallBackArgs e);
        #endregion

        #region Variables
        /// <summary>
        /// Keyed by connection ID. Writes and the reads in GetConnection and IsConnected take
        /// m_oLock.
        /// </summary>
        private Dictionary<string, ConnectionInfo> m_oConnections = new Dictionary<string, ConnectionInfo>();
        /// <summary>
        /// Guards m_oConnections only; the event backing fields below are not covered by it.
        /// </summary>
        private Object m_oLock = new Object();
        /// <summary>
        /// These are multicast backing fields for the events, and each is null while it has no
        /// subscribers.
        /// </summary>
        private BatchCreatedDelegate BatchCreatedEvent;
        private BatchUpdatedDelegate BatchUpdatedEvent;
        private BatchDeletedDelegate BatchDeletedEvent;
        private BatchRenamedDelegate BatchRenamedEvent;
        #endregion

        #region CallBacks
        public event BatchCreatedDelegate BatchCreated
        {
            // Synchronized on an instance accessor locks on this object, so adds and removes
            // across all four events are serialized against each other, though not against
            // m_oLock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { BatchCreatedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { BatchCreatedEvent -= value; }
        }

        public event BatchUpdatedDelegate BatchUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { BatchUpdatedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { BatchUpdatedEvent -= value; }
        }

        public event BatchDeletedDelegate BatchDeleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { BatchDeletedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { BatchDeletedEvent -= value; }
        }

        public event BatchRenamedDelegate BatchRenamed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { BatchRenamedEvent += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { BatchRenamedEvent -= value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Create a new connection.
        /// </summary>
        public void NewConnection(Client client, string connectionID)
        {
            // ConnectionID is set in the initializer because the next step uses it as the
            // dictionary key.
            var conninfo = new ConnectionInfo(client) {ConnectionID = connectionID};
            lock (m_oLock)
            {
                // Dictionary.Add throws on a duplicate or null ID, so the same connection ID
                // cannot be registered twice.
                m_oConnections.Add(conninfo.ConnectionID, conninfo);
                LogHelper.Logger.Log(
                    this,
                    "Active Connections:" + m_oConnections.Count,
                    LogLevel2.DEBUG_1);
            }
        }

        /// <summary>
        /// Check to see if connection exists.
        /// </summary>
        /// <param name="connectionID"></param>
        public void ValidateConnection(string connectionID)
        {
            // Throws ConnectionDataMissingConnection when the ID has not been registered or has
            // already been removed.
            if (IsConnected(connectionID) == false)
            {
                throw ExceptionFactory.CreateException(ConnectionExceptionEnum.ConnectionDataMissingConnection);
            }
        }

        /// <summary>
        /// Check to see if connection exists.
        /// </summary>
        public bool IsConnected(string connectionID)
        {
            // Taken under m_oLock, but the answer can be stale by the time the caller acts on
            // it.
            lock (m_oLock)
            {
                return m_oConnections.ContainsKey(connectionID);
            }
        }

        /// <summary>
        /// Remove connection. 
        /// </summary>
        public void RemoveConnection(string connectionID)
        {
            lock (m_oLock)
            {
                // An unknown ID is ignored, so removing the same connection twice does nothing the
                // second time.
                if (m_oConnections.ContainsKey(connectionID))
                {
                    m_oConnections.Remove(connectionID);
                    LogHelper.Logger.Log(
                        this,
                        "Active Connections:" + m_oConnections.Count,
                        LogLevel2.DEBUG_1);
                }
            }
        }

        /// <summary>
        /// Get the connection info for a given connection
        /// </summary>
        /// <param name="connectionID"></param>
        /// <returns></returns>
        public ConnectionInfo GetConnection(string connectionID)
        {
            ConnectionInfo conninfo;
            lock (m_oLock)
            {
                // The indexer throws KeyNotFoundException for an absent ID, so callers should
                // confirm the connection exists first. Even then, another thread can remove it
                // between the check and this read.
                conninfo = m_oConnections[connectionID];
            }
            return conninfo;
        }
        #endregion
        #region CallBackMethods

        /// <summary>
        /// Send the specified callback type to all connected clients.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="args"></param>
        public void SendCallBack(CallBackType type, BatchCallBackArgs args, bool bSendToAll = true)
        {
            // This outer catch absorbs anything the list building throws, so the method never
            // throws to its caller.
            try
            {
                //Get a list of callback's to report to. 
                var objs = GetCallBackInvocationList(type);

                //Send the callback to all connected.
                foreach (var o in objs)
                {
                    // The server state is checked before each delivery, and once it is no longer
                    // Opened the remaining subscribers are skipped.
                    if (Server.Instance.State != CommunicationState.Opened)
                    {
                        break;
                    }

                    try
                    {
                        // For example, with subscribers A, B and C, where the sender's connection
                        // maps to B's ClientCallBack and bSendToAll is false, only A and C are
                        // invoked. If the sender's connection is already gone, it is not excluded.
                        if(IsConnected(args.ConnectionID) && (!bSendToAll))
                        {
                            //Send to all but me.
                            if(o.Target == GetConnection(args.ConnectionID).ClientCallBack)
                            {
                                continue;
                            }
                        }

                        // Every invocation passes null as the sender. A type outside these four
                        // cases invokes nothing.
                        switch (type)
                        {
                            case CallBackType.NewBatchCreated:
                                ((BatchCreatedDelegate)o)(null, args);
                                break;

                            case CallBackType.BatchDataChanged:
                                ((BatchUpdatedDelegate)o)(null, args);
                                break;

                            case CallBackType.BatchDelete:
                                ((BatchDeletedDelegate)o)(null, args);
                                break;

                            // For BatchRenaming, args must really be a BatchRenamedCallBackArgs.
                            // Otherwise the cast throws inside the inner try and that subscriber
                            // receives nothing.
                            case CallBackType.BatchRenaming:
                                ((BatchRenamedDelegate)o)(null, (BatchRenamedCallBackArgs)args);
                                break;
                        }
                    }
                    catch (Exception)
                    {
                        //Can't do anything about this. So just supress it.
                        //Client could have already been removed
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Create the callback list of all connections. This list will be iterated over
        /// and will report all callbacks.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private Delegate[] GetCallBackInvocationList(CallBackType type)
        {
            // The empty array is the default, so an unknown type or an event with no subscribers
            // yields no iterations in SendCallBack.
            var invocationList = new Delegate[0];
            switch (type)
            {
                case CallBackType.NewBatchCreated:
                    if(BatchCreatedEvent != null)
                    {
                        // GetInvocationList returns a fresh array, so subscribers added or removed
                        // during a broadcast do not change the current pass.
                        invocationList = BatchCreatedEvent.GetInvocationList();
                    }
                    break;

                case CallBackType.BatchDataChanged:
                    if(BatchUpdatedEvent != null)
                    {
                        invocationList = BatchUpdatedEvent.GetInvocationList();
                    }
                    break;
                case CallBackType.BatchDelete:
                    if(BatchDeletedEvent != null)
                    {
                        invocationList = BatchDeletedEvent.GetInvocationList();
                    }
                    break;
                case CallBackType.BatchRenaming:
                    if(BatchRenamedEvent != null)
                    {
                        invocationList = BatchRenamedEvent.GetInvocationList();
                    }
                    break;
            }
            return invocationList;
        }
        #endregion
    }
}
