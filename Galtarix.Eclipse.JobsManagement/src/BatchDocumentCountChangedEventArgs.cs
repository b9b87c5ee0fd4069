using System;

namespace Galtarix.Eclipse.JobsManagement
{
	/// <summary>
	/// Arguments for the BatchDocumentCountChanged event.
	/// </summary>
	public class BatchDocumentCountChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The count is stored as passed, with no range check on negative values.
		/// </summary>
		public readonly int DocumentCount;

		/// <summary>
		/// Creates document count changed event args.
		/// </summary>
		public BatchDocumentCountChangedEventArgs(int documentCount)
		{
			DocumentCount = documentCount;
		}
	}
}
