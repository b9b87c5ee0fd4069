/*
 * Implements IDocument over a caller-supplied list of FakePage objects. Page count and page lookup
 * both read the shared Pages list, while every index-data lookup returns Guid.Empty or an empty
 * string whatever its argument.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Base;

namespace Galtarix.VRS.UI.Common.Tools
{
	public class FakeDocument : IDocument
	{
		public FakeDocument(int number, List<FakePage> pages)
		{
			Number = number;
			Pages = pages;
		}

		public List<FakePage> Pages { get; private set; }

		public int Number { get; private set; }

		public DateTime CreationDateTime { get; private set; }

		public int PageCount
		{
			// Reads the list passed to the constructor, so a null list throws
			// NullReferenceException here and in GetPage.
			get { return Pages.Count; }
		}

		public int IndexDataCount { get; private set; }

		// Return the page by the given one based page number.
		public IPage GetPage(int pageNumber)
		{
			IPage page = null;
			// Scans linearly and matches i + 1 against pageNumber, so with three pages a
			// pageNumber of 2 returns Pages[1]. Zero, negative or past-the-end numbers leave the
			// result null.
			for (int i = 0; i < Pages.Count; ++i)
			{
				if (pageNumber == i + 1)
				{
					page = Pages[i];
					break;
				}
			}
			return page;
		}

		public Guid GetIndexDataId(int position)
		{
			return Guid.Empty;
		}

		public string GetIndexDataLabel(int position)
		{
			return string.Empty;
		}

		public string GetIndexDataValue(int position)
		{
			return string.Empty;
		}

		public string GetIndexDataValue(string label)
		{
			return string.Empty;
		}
	}
}
