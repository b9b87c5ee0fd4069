namespace Galtarix.Eclipse.JobsManagement
{
	/// <summary>
	/// The empty page identifier (document 0, page 0) and the order of page identifiers: by
	/// document number, then by page number.
	/// </summary>
	internal static class PageIDExt
	{
		public static readonly PageID Empty = new PageID(0, 0);

		public static bool IsEmpty(this PageID pageID)
		{
			return pageID.DocumentNumber == Empty.DocumentNumber && pageID.PageNumber == Empty.PageNumber;
		}

		public static bool IsLowerOrEqual(this PageID pageID, PageID other)
		{
			return pageID.DocumentNumber < other.DocumentNumber
				|| (pageID.DocumentNumber == other.DocumentNumber && pageID.PageNumber <= other.PageNumber);
		}

		public static bool IsGreaterOrEquals(this PageID pageID, PageID other)
		{
			return other.IsLowerOrEqual(pageID);
		}
	}
}
