using System;

namespace Galtarix.Eclipse.JobsManagement
{
	/// <summary>
	/// Arguments for the BatchPageCountChanged event.
	/// </summary>
	public class BatchPageCountChangedEventArgs : EventArgs
	{
		public readonly int PageCount;

		/// <summary>
		/// Creates page count changed event args.
		/// </summary>
		public BatchPageCountChangedEventArgs(int pageCount)
		{
			// Stored as passed; no check keeps it at zero or above.
			PageCount = pageCount;
		}
	}
}
