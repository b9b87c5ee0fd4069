/*
 * Implements batch storage by forwarding each operation to the connection's remote batch service,
 * always passing the connection's ID, with each remote call wrapped in an ActionContext that
 * ActionExecutor runs. Results are assigned to locals from inside the lambda, so if the lambda
 * never assigns them the method returns the starting value (null, false, an empty string, or an
 * empty header list). Open and Close also manage a local image cache per job and batch path: Open
 * makes sure the cache folder exists before the remote open, and Close clears it before the remote
 * close. Metadata downloads are copied fully into memory before being handed back.
 */
using Galtarix.Eclipse.EclipseStorage.Remote.Action;
using Galtarix.Eclipse.EclipseStorage.Remote.Cache;
using Galtarix.Eclipse.EclipseTools;
using System;
using System.Collections.Generic;
using System.IO;

namespace Galtarix.Eclipse.EclipseStorage.Remote
{
    class BatchStorageProxy : IBatchStorage
    {
        Connection _conn;
        /// <summary>
        /// Taken from BatchImagesCache.Instance rather than built per proxy, so its folders are
        /// keyed only by job name and batch path, not by connection.
        /// </summary>
        BatchImagesCache _cache;

        public BatchStorageProxy(Connection conn)
        {
            this._conn = conn;
            this._cache = BatchImagesCache.Instance;
        }

        private string ConnectionID
        {
            // Read on every call, so each request carries whatever ID the connection holds at that
            // moment.
            get { return _conn.ID; }
        }
        public List<Galtarix.Eclipse.DataContract.BatchHeader> GetBatchHeaders(string jobName, string jobBatchesPath)
        {
            List<Galtarix.Eclipse.DataContract.BatchHeader> ret = null;
            // Calls that work on a job's collection of batches set a target holding only the job
            // name; calls on one batch also pass its path.
            ActionExecutor.Execute(new ActionContext(() =>
            {
                ret = new List<Galtarix.Eclipse.DataContract.BatchHeader>(_conn.BatchService.GetBatchHeaders(ConnectionID, jobName));
            }) { Target = new ActionTarget(jobName) });

            // Callers never get null: if the lambda did not assign ret, an empty list is returned
            // instead.
            return ret ?? new List<Galtarix.Eclipse.DataContract.BatchHeader>();
        }

        public bool BatchExists(string jobName, string batchesPath, string batchName)
        {
            bool ret = false;
            ActionExecutor.Execute(new ActionContext(() =>
            {
                ret = _conn.BatchService.BatchExists(ConnectionID, jobName, batchesPath, batchName);
            }) { Target = new ActionTarget(jobName) });

            return ret;
        }

        public string Rename(string jobName, string batchName, string batchPath, string newBatchesPath, string newName)
        {
            // Starts as string.Empty, which is what the caller gets if the lambda never assigns a
            // result.
            string ret = string.Empty;
            ActionExecutor.Execute(new ActionContext(() =>
            {
                ret = _conn.BatchService.Rename(ConnectionID, jobName, batchName, batchPath, newBatchesPath, newName);
            }) { Target = new ActionTarget(jobName, batchPath) });
            return ret;
        }

        public void Delete(string jobName, string batchPath)
        {
            ActionExecutor.Execute(new ActionContext(() =>
            {
                _conn.BatchService.Delete(ConnectionID, jobName, batchPath);
            }) { Target = new ActionTarget(jobName, batchPath) });
        }

        public Stream GetBatchMetaData(string jobName, string batchPath, BatchMetaData type)
        {
            Stream stream = null;
            ActionExecutor.Execute(new ActionContext(() =>
            {
                Stream stm = null;

                try
                {
                    // The returned length is ignored; the whole stream is copied below instead.
                    _conn.BatchService.GetBatchMetaData(batchPath, ConnectionID, jobName, (int)type, out stm);
                    if (stm != null)
                    {
                        // the service returns a lazy-access stream, but our cache's implementation won't work always with this stream (for instance
                        // when we read XMLs - trying to read CutStreams causes exceptions *!*
                        stream = new MemoryStream();
                        // Reading the remote stream through to its end here means the caller works
                        // only with local memory; the seek resets the position to zero so reading
                        // starts at the first byte.
                        stm.CopyTo(stream);
                        stream.Seek(0, SeekOrigin.Begin);
                    }
                }
                finally
                {
                    // Runs even when CopyTo throws, so the remote stream is closed either way; the
                    // MemoryStream stays open and belongs to the caller.
                    if (stm != null)
                        stm.Close();
                }

            }) { Target = new ActionTarget(jobName, batchPath) });

            // Null when the service returned no stream or the lambda did not run to that point.
            return stream;
        }

        public void SaveBatchMetaData(string jobName, string batchPath, Stream data, BatchMetaData type, Galtarix.Eclipse.DataContract.TransactionInfo trx)
        {
            ActionExecutor.Execute(new ActionContext(() =>
            {
                // data.Length is read before sending, so data must be non-null and able to report
                // its length.
                _conn.BatchService.SaveBatchMetaData(batchPath, ConnectionID, jobName, data.Length, (int)type, trx, data);
            })
            {
                // Before another attempt the stream is sought back to position 0 so the whole
                // payload is sent again; any exception from that seek, such as on a stream that
                // cannot seek, is swallowed.
                Target = new ActionTarget(jobName, batchPath),
                PreRetryAction = () => { try { if (data != null) data.Seek(0, SeekOrigin.Begin); } catch { } }
            });
        }

        public Galtarix.Eclipse.DataContract.BatchHeader New(string jobName, string jobBatchesPath, string batchName)
        {
            Galtarix.Eclipse.DataContract.BatchHeader ret = null;
            ActionExecutor.Execute(new ActionContext(() =>
            {
                ret = _conn.BatchService.New(ConnectionID, jobName, jobBatchesPath, batchName);
            }) { Target = new ActionTarget(jobName) });

            return ret;
        }

        public Galtarix.Eclipse.DataContract.BatchHeader Open(string jobName, string batchPath,
            string userName, string computerName)
        {
            // Create private cache folder if necessary
            _cache.GetCacheFolder(jobName, batchPath);

            Galtarix.Eclipse.DataContract.BatchHeader ret = null;
            ActionExecutor.Execute(new ActionContext(() =>
            {
                ret = _conn.BatchService.Open(ConnectionID, jobName, batchPath);
            }) { Target = new ActionTarget(jobName, batchPath) });

            return ret;
        }

        public Galtarix.Eclipse.DataContract.BatchHeader Close(string jobName, string batchPath, bool bKeepLocked)
        {
            // Cleanup private cache
            Cleanup(jobName, batchPath);

            Galtarix.Eclipse.DataContract.BatchHeader ret = null;
            ActionExecutor.Execute(new ActionContext(() =>
            {
                ret = _conn.BatchService.Close(ConnectionID, jobName, batchPath, bKeepLocked);
            }) { Target = new ActionTarget(jobName, batchPath) });

            return ret;
        }

        public void Restore(string jobName, string batchPath)
        {
            ActionExecutor.Execute(new ActionContext(() =>
            {
                _conn.BatchService.Restore(ConnectionID, jobName, batchPath);
            }) { Target = new ActionTarget(jobName, batchPath) });
        }

        public void ValidateBatchesPath(string jobName, string batchesPath, string batchName)
        {
            ActionExecutor.Execute(new ActionContext(() =>
            {
                _conn.BatchService.ValidateBatchesPath(ConnectionID, jobName, batchesPath, batchName);
            }) { Target = new ActionTarget(jobName) });
        }

        public void ValidateBatchName(string jobName, string batchesPath, string batchName)
        {
            ActionExecutor.Execute(new ActionContext(() =>
            {
                _conn.BatchService.ValidateBatchName(ConnectionID, jobName, batchesPath, batchName);
            }) { Target = new ActionTarget(jobName) });
        }

        public void SyncData(string jobName, string batchPath, bool checkRawImages)
        {
            ActionExecutor.Execute(new ActionContext(() => 
            {
                // The server-side cleanup is reached through SyncData; the local Cleanup below
                // only touches the cache.
                _conn.BatchService.Cleanup(ConnectionID, jobName, batchPath, checkRawImages);
            }) { Target = new ActionTarget(jobName, batchPath) });
        }

        public void Cleanup(string jobName, string batchPath)
        {
            // Only the local image cache for this job and batch path is cleared; nothing is sent
            // to the service.
            _cache.ClearCache(jobName, batchPath);
        }
    }
}
