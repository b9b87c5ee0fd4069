/*
 * Drives the thumbnail pane of a shown form together with the JobsManager of a TestEnvironment.
 * Each test changes the batch either through the jobs manager or by clicking and dragging in the
 * browser, then uses TestEnvironment.Pump to wait until the pane or the batch shows the change.
 * ThumbnailEnvironment is a class fixture, so one form, pane and manager serve every test in the
 * class. For that reason each test starts a new job through NewBatch.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Galtarix.Eclipse.BatchThumbnailViewer;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Xunit;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;
using ThumbBrowser = Galtarix.Eclipse.BatchThumbnailViewer.ImageBrowser<Galtarix.Eclipse.BatchThumbnailViewer.GroupId, Galtarix.Eclipse.BatchThumbnailViewer.ItemId>;

// The viewers and JobsManager are singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The thumbnail pane joined as 047's MainForm joins it: created, then its manager initialized.
/// </summary>
public class ThumbnailEnvironment : IDisposable
{
	public readonly TestEnvironment Env = new TestEnvironment();
	public readonly BatchThumbnailViewerUI UI = new BatchThumbnailViewerUI { Dock = DockStyle.Fill };
	public readonly BatchThumbnailViewerManager Manager = new BatchThumbnailViewerManager();

	public ThumbnailEnvironment()
	{
		// The layout test depends on this width: with 600 points across, the first two documents
		// of landscape pages fit in one row.
		Env.Form.ClientSize = new Size(600, 800);
		Env.Form.Controls.Add(UI);
		Env.Form.Show();
		Manager.Initialize(UI, EclipseImageViewerID.BatchThumbnailViewer, true);
	}

	public void Dispose()
	{
		// Tears down in the reverse order of setup: the manager exits before the environment and
		// its form are disposed.
		Manager.Exit();
		Env.Dispose();
	}
}

public class BatchThumbnailViewerTests : IClassFixture<ThumbnailEnvironment>
{
	readonly ThumbnailEnvironment pane;
	JobsManager Jobs => pane.Env.Jobs;
	EclipseImageBrowser Browser => pane.UI.thumbBrowser;

	public BatchThumbnailViewerTests(ThumbnailEnvironment pane)
	{
		this.pane = pane;
	}

	/// <summary>A job whose batch holds four scanned pages in two documents of two.</summary>
	List<DiskPage> NewBatch()
	{
		// A random job name keeps the jobs created by tests that share the fixture apart.
		pane.Env.NewJob("Thumbs " + Path.GetRandomFileName());
		pane.Env.ScanPages(4);
		// The pages are captured in scan order before the split. Single() requires all four pages
		// to still be in one document.
		List<DiskPage> pages = Jobs.CurrentBatch.Documents.Single().Pages.ToList();
		Jobs.SetCurrentDocument(1);
		// Splitting document 1 from page 3 gives documents 1,2 and 3,4, and the pages of each are
		// numbered again from 1.
		Jobs.SplitFrom(3);
		TestEnvironment.Pump(() => Browser.GroupCount == 2);
		return pages;
	}

	/// <summary>
	/// Joins the page numbers of a group's items in order, for example "1,2" for either document
	/// after NewBatch.
	/// </summary>
	static string Shown(ThumbBrowser.IGroup group) =>
		string.Join(",", Enumerable.Range(0, group.ItemCount).Select(i => group.GetItemAt(i).Id.PageNumber));

	[Fact]
	public void ShowsTheBatchDocumentsAndTheirPages()
	{
		NewBatch();
		// Both groups show "1,2" because page numbers restart in each document.
		Assert.Equal(new[] { "1,2", "1,2" }, new[] { Shown(Browser.GetGroupAt(0)), Shown(Browser.GetGroupAt(1)) });
		Assert.StartsWith("Document 2", Browser.GetGroupAt(1).Name);
		Jobs.SetCurrent(2, 2);
		TestEnvironment.Pump(() => Browser.ActiveItemId != null && Browser.ActiveGroupId.DocNumber == 2 && Browser.ActiveItemId.PageNumber == 2);
	}

	[Fact]
	public void ADocumentTitleShowsTheValuesOfTheFieldsShownInDocumentTitles()
	{
		NewBatch();
		Jobs.NewIndexField();
		Jobs.SetCurrentIndexFieldLabel("Amount");
		Jobs.SetCurrentIndexFieldShowInDocTitle(true);
		Jobs.SetCurrentDocument(2);
		Jobs.SetIndexValue(Jobs.CurrentIndexField.Id, "120.50", 100, true);
		// Only document 2 has a value for the field, so only its title gets the ": Amount: 120.50"
		// suffix.
		TestEnvironment.Pump(() => Browser.GetGroupAt(1).Name == "Document 2 (2 pages): Amount: 120.50");
		Assert.Equal("Document 1 (2 pages)", Browser.GetGroupAt(0).Name);
		// Unticking the field drops its value from the titles at once.
		Jobs.SetCurrentIndexFieldShowInDocTitle(false);
		TestEnvironment.Pump(() => Browser.GetGroupAt(1).Name == "Document 2 (2 pages)");
	}

	[Fact]
	public void CompactThumbnailsAndThumbnailsLayTheDocumentsOutAtOnce()
	{
		NewBatch();
		// Three documents of landscape pages, 1,2 | 3 | 4: the first two fit in one row of the pane.
		Jobs.SetCurrentDocument(2);
		Jobs.SplitFrom(2);
		TestEnvironment.Pump(() => Browser.GroupCount == 3);
		// The bounds of the second group in the normal layout, kept so they can be compared after
		// packing.
		Rectangle oneARow = Browser.GetGroupAt(1).Bounds;
		pane.Manager.ShowPackedLayout(true);
		Assert.NotEqual(oneARow.Location, Browser.GetGroupAt(1).Bounds.Location);
		pane.Manager.ShowPackedLayout(false);
		// Switching packing off must restore exactly the bounds that the group had before.
		Assert.Equal(oneARow, Browser.GetGroupAt(1).Bounds);
	}

	[Fact]
	public void ClickingSelectsAPageAndDraggingMovesIt()
	{
		List<DiskPage> pages = NewBatch();
		// Browser indices are zero-based while document and page numbers start at 1, so group 1,
		// item 1 is document 2, page 2.
		Browser.ClickOnItem(1, 1, MouseButtons.Left, Keys.None);
		TestEnvironment.Pump(() => Jobs.CurrentDocumentNumber == 2 && Jobs.CurrentPageNumber == 2);
		// SelectedPages is read by document number and gives that document's selected page
		// numbers.
		Assert.Equal(new[] { 2 }, Jobs.SelectedPages()[2]);
		Assert.True(Browser.GetItemAt(1, 1).Selected);

		// The first page of document 1 dropped after the second page of document 2.
		Browser.ClickOnItem(0, 0, MouseButtons.Left, Keys.None);
		TestEnvironment.Pump(() => Jobs.CurrentDocumentNumber == 1 && Jobs.CurrentPageNumber == 1);
		// The drag starts on item 0 of group 0 and ends on item 1 of group 1 with a rightward
		// hint, which places the page after document 2's second page.
		Browser.ClickNDrag(0, 0, ThumbBrowser.DirectionHint.None, MouseButtons.Left, Keys.None,
			1, 1, ThumbBrowser.DirectionHint.Right, MouseButtons.Left, Keys.None);
		TestEnvironment.Pump(() => Jobs.CurrentBatch.GetDocument(2).PageCount == 3);
		// Document 2 now holds the same DiskPage objects as the originally scanned pages 3, 4 and
		// 1, in that order.
		Assert.Equal(new[] { pages[2], pages[3], pages[0] }, Jobs.CurrentBatch.GetDocument(2).Pages);
		// The remaining page of document 1 is renumbered 1, and document 2 shows three pages.
		TestEnvironment.Pump(() => Shown(Browser.GetGroupAt(0)) == "1" && Shown(Browser.GetGroupAt(1)) == "1,2,3");
	}

	[Fact]
	public void MiniToolbarCommandsRunOnTheSelectedPagesAndDocuments()
	{
		NewBatch();
		// A right click on group 0, item 1 selects document 1, page 2 and opens the page mini
		// toolbar.
		Browser.ClickOnItem(0, 1, MouseButtons.Right, Keys.None);
		PageMiniToolbar pageToolbar = null;
		// The lambda stores the visible toolbar it finds as a side effect, so pageToolbar is set
		// once the wait ends.
		TestEnvironment.Pump(() => (pageToolbar = Application.OpenForms.OfType<PageMiniToolbar>().FirstOrDefault(f => f.Visible)) != null);
		Assert.Equal(new[] { 2 }, Jobs.SelectedPages()[1]);
		// The jobs manager records each page command it carries out as an undoable action.
		var done = new List<string>();
		EventHandler<UndoRedoManager.ActionsEventArgs> onDone = (s, e) => done.AddRange(e.Actions);
		UndoRedoManager.GetInstance().ActionsDone += onDone;
		pageToolbar.RotateRight.PerformClick();
		// The jobs manager rotates the selection on its worker thread.
		TestEnvironment.Pump(() => done.Count == 1);
		// The handler is removed because UndoRedoManager is a shared instance and would otherwise
		// keep collecting actions in later tests.
		UndoRedoManager.GetInstance().ActionsDone -= onDone;
		Assert.False(pageToolbar.Visible);

		// A right click on the title of group 1 opens the document toolbar for document 2.
		// MergeWithPrev then folds document 2 into document 1, leaving one document.
		Browser.ClickOnGroupTitle(1, MouseButtons.Right, Keys.None);
		DocumentMiniToolbar documentToolbar = null;
		TestEnvironment.Pump(() => (documentToolbar = Application.OpenForms.OfType<DocumentMiniToolbar>().FirstOrDefault(f => f.Visible)) != null);
		documentToolbar.MergeWithPrev.PerformClick();
		TestEnvironment.Pump(() => Jobs.CurrentBatch.DocumentCount == 1 && Browser.GroupCount == 1);
	}
}
