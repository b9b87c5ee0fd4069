using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galtarix.Eclipse.JobsManagement;
using Xunit;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;

// Cut, copy and paste of pages and documents as the image viewer asks for them: queued to the
// jobs manager's thread, undone and redone through the undo manager.
[Collection("Jobs")]
public class ClipboardTests
{
	readonly TestEnvironment env;
	JobsManager Jobs => env.Jobs;

	public ClipboardTests(TestEnvironment env)
	{
		this.env = env;
		env.NewJob("Clipboard " + Path.GetRandomFileName().Replace(".", ""));
	}

	/// <summary>Runs a clipboard command and waits for the work item it queued.</summary>
	void Run(System.Action command)
	{
		bool stopped = false;
		System.Exception error = null;
		System.EventHandler<JobsManager.BatchWorkItemStoppedEventArgs> onStopped = (s, e) => { error = e.Exception; stopped = true; };
		Jobs.WorkItemStopped += onStopped;
		try
		{
			command();
			TestEnvironment.Pump(() => stopped);
		}
		finally
		{
			Jobs.WorkItemStopped -= onStopped;
		}
		Assert.Null(error);
	}

	// The input page each page of a document was scanned from.
	static int[] Sources(DiskDocument document) => document.Pages.Select(p => p.Page.InputFilePageNumber).ToArray();

	[Fact]
	public void CopiedPageIsPastedAfterTheCurrentPageAndTheUndoManagerTakesItBack()
	{
		env.ScanPages(3);
		DiskDocument document = Jobs.CurrentDocument;
		Jobs.SelectPages(new SortedList<int, List<int>> { { document.Number, new List<int> { 1 } } });
		Run(Jobs.Copy);
		Jobs.SetCurrentPage(3);
		Run(() => Jobs.Paste(3));
		Assert.Equal(new[] { 1, 2, 3, 1 }, Sources(document));
		Assert.True(File.Exists(document.GetPage(4).OutputFileName));

		UndoRedoManager.GetInstance().Undo(1);
		Assert.Equal(new[] { 1, 2, 3 }, Sources(document));
		UndoRedoManager.GetInstance().Redo(1);
		Assert.Equal(new[] { 1, 2, 3, 1 }, Sources(document));
	}

	[Fact]
	public void CutDocumentLeavesTheBatchUntilPastedAndUndoPutsItBack()
	{
		env.ScanPages(2);
		Jobs.NewDocument();
		Assert.Equal(2, Jobs.CurrentBatch.DocumentCount);
		Jobs.MoveToDocument(1);
		Run(Jobs.Cut);
		Assert.Equal(1, Jobs.CurrentBatch.DocumentCount);
		Assert.Equal(0, Jobs.CurrentBatch.PageCount);
		Assert.True(Jobs.CanPaste());

		Run(() => Jobs.Paste(0));
		Assert.Equal(2, Jobs.CurrentBatch.DocumentCount);
		Assert.Equal(2, Jobs.CurrentBatch.PageCount);

		UndoRedoManager.GetInstance().Undo(2);
		Assert.Equal(new[] { 1, 2 }, Sources(Jobs.CurrentBatch.GetDocument(1)));
		Assert.Equal(0, Jobs.CurrentBatch.GetDocument(2).PageCount);
	}
}
