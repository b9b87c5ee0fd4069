/*
 * Tests the browser without a jobs manager. One test fills a bare pane with two groups of two
 * items and records the selection and unselection requests that clicks raise. The other test calls
 * GetDropDestination directly. Pump runs DoEvents until its condition holds or 10 seconds pass,
 * and on timeout it returns without failing, so the assertion that follows reports the problem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Galtarix.Eclipse.BatchThumbnailViewer;
using Galtarix.Eclipse.JobsManagement;
using Xunit;

// The pane's own rules: which selection a click asks for, and where a dropped page goes.
public class BrowserRulesTests
{
	static void Pump(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds(10);
		while (!done() && DateTime.Now < end)
			Application.DoEvents();
	}

	[Fact]
	public void ClicksAskForOneItemShiftForTheRangeAcrossDocumentsCtrlForToggling()
	{
		using (var form = new Form { Width = 600, Height = 600 })
		{
			// The designer's key lists come from the pane's resources.
			var ui = new BatchThumbnailViewerUI { Dock = DockStyle.Fill };
			form.Controls.Add(ui);
			form.Show();
			EclipseImageBrowser browser = ui.thumbBrowser;
			Assert.Contains(Keys.Escape, browser.CancelActionKey);
			for (int document = 1; document <= 2; document++)
			{
				browser.AddGroup(new GroupId(document), "Document " + document, null, null);
				for (int page = 1; page <= 2; page++)
					browser.AddItemToGroup(new GroupId(document), new ItemId(page, page), false, -1, null, null, 0.5);
			}

			var requests = new List<string>();
			// Formats requested ids as "document:pages", for example "1:2" for document 1, page 2.
			Func<SortedList<GroupId, List<ItemId>>, string> text = ids =>
				string.Join(" ", ids.Select(g => g.Key.DocNumber + ":" + string.Join(",", g.Value.Select(i => i.PageNumber))));
			browser.ItemsSelectionRequested += (s, e) => requests.Add("+" + text(e.ItemIds));
			browser.ItemsUnselectionRequested += (s, e) => requests.Add("-" + text(e.ItemIds));

			browser.ClickOnItem(0, 1, MouseButtons.Left, Keys.None);
			Pump(() => requests.Count == 1);
			// The browser itself does not act on requests here, so the item is marked selected
			// directly, as a handler would mark it.
			browser.SelectItem(new GroupId(1), new ItemId(2, 2));
			// Shift without Ctrl replaces the selection by the range from the last click.
			browser.ClickOnItem(1, 0, MouseButtons.Left, Keys.Shift);
			Pump(() => requests.Count == 3);
			browser.ClickOnItem(0, 1, MouseButtons.Left, Keys.Control);
			Pump(() => requests.Count == 4);
			// The four requests come from three clicks. The plain click adds 1:2. The Shift click
			// drops 1:2 and adds 2:1. The Ctrl click toggles 1:2 off, because SelectItem left it
			// selected.
			Assert.Equal(new[] { "+1:2", "-1:2", "+2:1", "-1:2" }, requests);
		}
	}

	[Fact]
	public void ADropGoesAfterThePageBeforeItOrAtTheEndOfTheDocument()
	{
		// Document 2 has 4 pages. A drop onto item 2,1 gives page 1 when the flag is true and page
		// 2 when it is false. A drop with no item gives page 4, the last page.
		Assert.Equal(new PageID(2, 1), BatchThumbnailViewerManager.GetDropDestination(2, 4, new ItemId(2, 1), true));
		Assert.Equal(new PageID(2, 2), BatchThumbnailViewerManager.GetDropDestination(2, 4, new ItemId(2, 1), false));
		Assert.Equal(new PageID(2, 4), BatchThumbnailViewerManager.GetDropDestination(2, 4, null, false));
	}
}
