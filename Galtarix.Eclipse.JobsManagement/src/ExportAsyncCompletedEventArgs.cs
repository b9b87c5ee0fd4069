/*
 * Passes an export item and its remote task status to handlers when an asynchronous export
 * completes; JobName and BatchName are read straight from the item.
 */
using System;

namespace Galtarix.Eclipse.JobsManagement
{
    public class ExportAsyncCompletedEventArgs : EventArgs
    {
        public readonly ExportDataItem ExportItem;

        public string JobName
        {
            get
            {
                return ExportItem.JobName;
            }
        }

        public string BatchName
        {
            get
            {
                return ExportItem.BatchName;
            }
        }

        public RemoteExportTaskStatus RemoteExportTaskStatus
        {
            get { return m_oRemoteExportTaskStatus; }
        }

        private RemoteExportTaskStatus m_oRemoteExportTaskStatus;

        /// <summary>
        /// Leaves ExportItem and the status at their defaults, so JobName and BatchName only work
        /// once an item is given.
        /// </summary>
        public ExportAsyncCompletedEventArgs()
        { 
        }

        public ExportAsyncCompletedEventArgs(ExportDataItem item, RemoteExportTaskStatus remoteExportTaskStatus)
        {
            this.ExportItem = item;
            m_oRemoteExportTaskStatus = remoteExportTaskStatus;
        }
    }
}
