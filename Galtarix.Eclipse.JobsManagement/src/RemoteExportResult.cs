/*
 * Pairs an export item with the status reported for its remote export task, and exposes the item's
 * job and batch names.
 */
namespace Galtarix.Eclipse.JobsManagement
{
    public class RemoteExportResult
    {
        #region Fields
        public readonly ExportDataItem ExportItem;
        private RemoteExportTaskStatus m_oRemoteExportTaskStatus;
        #endregion

        #region Constructors
        public RemoteExportResult(ExportDataItem item, RemoteExportTaskStatus remoteExportTaskStatus)
        {
            ExportItem = item;
            m_oRemoteExportTaskStatus = remoteExportTaskStatus;
        }
        #endregion

        #region Properties
        /// <summary>
        /// These read through ExportItem, so a result built with a null item throws
        /// NullReferenceException here.
        /// </summary>
        public string JobName { get { return ExportItem.JobName; } }
        public string BatchName { get { return ExportItem.BatchName; } }

        public RemoteExportTaskStatus RemoteExportTaskStatus
        {
            get { return m_oRemoteExportTaskStatus; }
        }
        #endregion
    }
}
