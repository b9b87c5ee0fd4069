using System;

namespace Galtarix.Eclipse.JobsManagement
{
	/// <summary>
	/// Represents a range of pages with pageID's and output file names.
	/// </summary>
	internal class PageRange
    {
        public PagePosition First { get; set; }

        public PagePosition Last { get; set; }

		/// <summary>
		/// Constructor.
		/// </summary>
		public PageRange()
		{
			First = new PagePosition();
			Last = new PagePosition();
		}

		/// <summary>
		/// Determines if this instance contains the specified page.
		/// </summary>
		public bool Contains(PagePosition position)
		{
			return Contains(position.PageID);
		}

		/// <summary>
		/// Both ends are inclusive. If either end or the page asked about is empty, the answer is
		/// false.
		/// </summary>
		public bool Contains(PageID pageId)
		{
			if (First.PageID.IsEmpty() || Last.PageID.IsEmpty() || pageId.IsEmpty())
			{
				return false;
			}
			bool result = (First.PageID.IsLowerOrEqual(pageId) && Last.PageID.IsGreaterOrEquals(pageId));
			return result;
		}

		public void SetEmpty()
		{
			First.PageID = PageIDExt.Empty;
			First.OutputFileName = String.Empty;
			Last.PageID = PageIDExt.Empty;
			Last.OutputFileName = String.Empty;
		}

		/// <summary>
		/// Counts as empty only when both ends are empty. A range with one end set is not empty,
		/// yet contains no page.
		/// </summary>
		public bool IsEmpty()
		{
			return First.PageID.IsEmpty() && Last.PageID.IsEmpty();
		}

		public override string ToString()
		{
			return First.ToString() + "-" + Last.ToString();
		}
	}
}
