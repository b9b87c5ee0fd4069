/*
 * Serializable snapshot of one export's state: the result, the fault data on failure, document and
 * page counts, released counts and percent. Percent has no constructor parameter and is set after
 * construction. The parameterless constructor leaves every field at its default.
 */
namespace Galtarix.Eclipse.JobsManagement
{
	using System;
	using Galtarix.Eclipse.DataContract;

	[Serializable]
	public class RemoteExportTaskStatus
	{
		#region Constructors
		public RemoteExportTaskStatus()
		{
		}
		public RemoteExportTaskStatus(ExportResult exportResult)
		{
			ExportResult = exportResult;
		}

		public RemoteExportTaskStatus(ExportResult exportResult, int docCount, int pageCount,
					int releasedDocCount, int releasedPageCount)
		{
			ExportResult = exportResult;
			DocumentCount = docCount;
			PageCount = pageCount;
			ReleasedDocumentCount = releasedDocCount;
			ReleasedPageCount = releasedPageCount;
		}
		#endregion Constructors

		#region Properties


		public FaultData Error;

		public ExportResult ExportResult;

		public int DocumentCount;

		public int PageCount;

		public int ReleasedDocumentCount;

		public int ReleasedPageCount;

		public double Percent;

		#endregion Properties
	}
}
