/*
 * Forwards connector operations to the server's connector service through a shared Connection,
 * wrapping each call in an ActionContext that ActionExecutor runs. Each call reads the
 * connection's ID and connector proxy at call time, so after a reconnect the new ID and proxies
 * are used. The ConnectorService getter blocks while a reconnect is running and throws when no
 * proxy exists in a faulted or unset state. Downloaded data is buffered into memory, and an upload
 * rewinds its stream through the PreRetryAction hook.
 */
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Remote.Action;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;

namespace Galtarix.Eclipse.EclipseStorage.Remote
{
    internal class ExportConnectorStorageProxy : IExportConnectorStorage
    {
        #region - data members -

        private Connection _conn;
        /// <summary>
        /// Read on each use rather than stored, since Connect assigns a fresh ID on every connect
        /// and reconnect.
        /// </summary>
        private string ConnectionID
        {
            get
            {
                return this._conn.ID;
            }
        }
        #endregion - data members -

        #region - constructor(s) -

        public ExportConnectorStorageProxy(Connection conn)
        {
            this._conn = conn;
        }
        #endregion - constructor(s) -

        #region IExportConnectorStorage Members

        /// <summary>
        /// GetConnectors - get connectors from server.
        /// Use MemoryStream to avoid service timeout because it takes some time to create MemoryStream.
        /// </summary>
        /// <returns></returns>
        public Stream GetConnectors()
        {
            // Stays null when the server hands back no stream; only the lambda assigns it.
            Stream _memoryStream = null;

            #region - do action -

            ActionContext ac = new ActionContext(() =>
            {
                Stream stream = null;
                try
                {
                    this._conn.ConnectorService.GetConnectors(this.ConnectionID, out stream);
                    if (stream != null)
                    {
                        // The whole download is copied into memory and rewound to position 0, so
                        // the caller can read it from the start after the service stream is
                        // closed.
                        _memoryStream = new MemoryStream();
                        stream.CopyTo(_memoryStream);
                        _memoryStream.Seek(0, SeekOrigin.Begin);
                    }
                }
                finally
                {
                    // Closed whether or not the copy succeeded, so a failed copy leaves no service
                    // stream open.
                    if (stream != null)
                    {
                        stream.Close();
                    }
                }
            });

            ActionExecutor.Execute(ac);

            #endregion - do action -

            return _memoryStream;
        }

        /// <summary>
        /// Register - upload connector to server.
        /// </summary>
        /// <param name="connector"></param>
        public void Register(Stream connector)
        {
            #region - do action -

            ActionContext ac = new ActionContext(() =>
            {
                // connector.Length needs a stream that reports its length, such as a file or
                // memory stream; the caller keeps ownership, and this method never closes it.
                this._conn.ConnectorService.Register(this.ConnectionID, connector.Length, connector);
            });

            // Rewinds the upload stream so that a repeated Register sends the whole content again;
            // any seek failure is ignored.
            ac.PreRetryAction = () =>
            {
                try
                {
                    if (connector != null)
                    {
                        // next upload should start from pos 0, else
                        // we get an upload issue.
                        connector.Seek(0, SeekOrigin.Begin);
                    }
                }
                catch
                {
                }
            };

            ActionExecutor.Execute(ac);

            #endregion - do action -
        }

        /// <summary>
        /// UnRegister - remove connectors from server.
        /// </summary>
        /// <param name="scriptId"></param>
        /// <param name="Name"></param>
        public void UnRegister(Guid scriptId, String Name)
        {
            #region - do action -

            ActionContext ac = new ActionContext(() =>
            {
                this._conn.ConnectorService.UnRegister(this.ConnectionID, scriptId, Name);
            });

            ActionExecutor.Execute(ac);

            #endregion - do action -
        }

        /// <summary>
        /// GetLastWriteDateTime
        /// </summary>
        /// <returns></returns>
        public DateTime GetLastWriteDateTime()
        {
            // MinValue is returned if the lambda never assigns a value.
            DateTime ret = DateTime.MinValue;

            #region - do action -

            ActionContext ac = new ActionContext(() =>
            {
                ret = this._conn.ConnectorService.GetLastWriteDateTime(this.ConnectionID);
            });

            ActionExecutor.Execute(ac);

            #endregion - do action -

            return ret;
        }

        /// <summary>
        /// IsConnectorInUse
        /// </summary>
        /// <param name="scriptID"></param>
        /// <returns></returns>
        public string IsConnectorInUse(Guid scriptID)
        {
            string ret = string.Empty;

            #region - do action-

            ActionContext ac = new ActionContext(() =>
            {
                // The server's string answer is returned unchanged; it stays empty if nothing is
                // assigned.
                ret = this._conn.ConnectorService.IsConnectorInUse(scriptID);
            });

            ActionExecutor.Execute(ac);

            #endregion - do action-

            return ret;
        }
        #endregion

    }
}
