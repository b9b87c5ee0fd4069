using System.Collections.Generic;

namespace Galtarix.Eclipse.JobsManagement
{
	/// <summary>
	/// Moving sources pages of documents in specified order into the final destination page.
	/// </summary>
	public class MovingPages
	{
		/// <summary>
		/// <remarks>
		/// Key: sourceDocumentNumber.
		/// Value: list of sourcePageNumber(s).
		/// </remarks>
		/// </summary>
		public readonly SortedList<int, List<int>> Sources;
		public readonly PageID Destination;

		/// <summary>
		/// The caller's list is stored as given, so later changes to it show here. readonly only
		/// fixes the reference.
		/// </summary>
		public MovingPages(SortedList<int, List<int>> sources, PageID dest)
		{
			Sources = sources;
			Destination = dest;
		}
	}

	/// <summary>
	/// Moved source pages into one or more destination pages.
	/// </summary>
	public class MovedPages
	{
		public readonly PageID Source;
		public readonly List<PageID> Destinations;

		/// <summary>
		/// The same holds here: dests is kept by reference, not copied.
		/// </summary>
		public MovedPages(PageID source, List<PageID> dests)
		{
			Source = source;
			Destinations = dests;
		}
	}
}
