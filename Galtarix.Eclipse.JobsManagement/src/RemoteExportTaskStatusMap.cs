/*
 * Pairs an export item with one status snapshot. This is the unit queued for the main window and
 * returned by GetRemoteExportTaskStatusMap.
 */
namespace Galtarix.Eclipse.JobsManagement
{
	using System;

	[Serializable]
	public class RemoteExportTaskStatusMap
	{
		#region Constructors

		public RemoteExportTaskStatusMap(ExportDataItem item, RemoteExportTaskStatus exportStatus)
		{
			ExportItem = item;
			ExportStatus = exportStatus;
		}

		#endregion Constructors

		#region Member Variables

		public ExportDataItem ExportItem;
		public RemoteExportTaskStatus ExportStatus;

		#endregion Member Variables
	}
}
