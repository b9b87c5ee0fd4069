/*
 * Drives JobsManager, the layer the main form and viewer call, against batches scanned through the
 * shared TestEnvironment, and checks the resulting batch document by document and page by page.
 * ScanNewJob opens a job under a random name and scans into it, so each test starts from one fresh
 * document. JobsManager keeps a current job, batch, document, page and index field, so each test
 * first makes current whatever it acts on. Undo goes through the UndoRedoManager singleton one
 * step at a time, and separator sheets are raised on the scan manager by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Xunit;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;

// Documents, pages and index values of a scanned batch, through JobsManager as the main form and
// the image viewer call it.
[Collection("Jobs")]
public class DocumentsTests
{
	readonly TestEnvironment env;
	JobsManager Jobs => env.Jobs;

	public DocumentsTests(TestEnvironment env)
	{
		this.env = env;
	}

	DiskBatch ScanNewJob(int pages)
	{
		env.NewJob("Docs " + Path.GetRandomFileName());
		env.ScanPages(pages);
		// CurrentBatch is read after the scan, so it is the batch the pages went into.
		return Jobs.CurrentBatch;
	}

	static SortedList<int, List<int>> Pages(int document, params int[] pages) =>
		new SortedList<int, List<int>> { { document, pages.ToList() } };

	[Fact]
	public void DocumentsAreSplitMergedAndPagesMovedAndDeleted()
	{
		DiskBatch batch = ScanNewJob(4);
		List<DiskPage> scanned = batch.Documents.Single().Pages.ToList();

		Jobs.SetCurrentDocument(1);
		// Splitting the four-page document 1 at page 3 puts pages 3 and 4 in document 2,
		// renumbered 1 and 2 there.
		Jobs.SplitFrom(3);
		Assert.Equal(new[] { 2, 2 }, batch.Documents.Select(d => d.PageCount));
		Assert.Equal(scanned.Skip(2), batch.GetDocument(2).Pages);
		Assert.Equal(new[] { 1, 2 }, batch.GetDocument(2).Pages.Select(p => p.Number));

		Jobs.SelectDocuments(new List<int> { 1, 2 });
		Jobs.MergeSelectedDocuments();
		Assert.Equal(scanned, batch.Documents.Single().Pages);
		Assert.Equal(4, batch.PageCount);

		// Page 1 goes after page 3.
		Jobs.SelectPages(Pages(1, 1));
		Jobs.MoveSelectedPagesTo(new PageID(1, 3));
		Assert.Equal(new[] { scanned[1], scanned[2], scanned[0], scanned[3] }, batch.GetDocument(1).Pages);

		// The selection still holds the moved page, so the deletion removes scanned[0] from its
		// new third place.
		Jobs.DeleteSelectedPages();
		Assert.Equal(new[] { scanned[1], scanned[2], scanned[3] }, batch.GetDocument(1).Pages);
		Assert.Equal(3, batch.PageCount);
	}

	[Fact]
	public void MergingDocumentsAndUnmergingThemGivesEachItsPagesBack()
	{
		DiskBatch batch = ScanNewJob(5);
		List<DiskPage> scanned = batch.Documents.Single().Pages.ToList();
		Jobs.SetCurrentDocument(1);
		// Splitting five pages at 4 gives 3 and 2; splitting the first again at 2 gives 1, 2 and
		// 2.
		Jobs.SplitFrom(4);
		Jobs.SetCurrentDocument(1);
		Jobs.SplitFrom(2);
		Assert.Equal(new[] { 1, 2, 2 }, batch.Documents.Select(d => d.PageCount));

		Jobs.SelectDocuments(new List<int> { 1, 2, 3 });
		Jobs.MergeSelectedDocuments();
		Assert.Equal(scanned, batch.Documents.Single().Pages);
		Assert.Equal(5, batch.PageCount);

		// Undo(1) takes back only the last step, the merge, so the three documents return with the
		// same page objects in their old order.
		UndoRedoManager.GetInstance().Undo(1);
		Assert.Equal(new[] { scanned[0] }, batch.GetDocument(1).Pages);
		Assert.Equal(scanned.Skip(1).Take(2), batch.GetDocument(2).Pages);
		Assert.Equal(scanned.Skip(3), batch.GetDocument(3).Pages);
		Assert.Equal(5, batch.PageCount);
	}

	[Fact]
	public void PageColourIsKeptToWhatItsImageCanGiveAndPagesAreSavedAsFiles()
	{
		DiskBatch batch = ScanNewJob(2);
		Jobs.SetCurrentPage(new PageID(1, 1));
		DiskPage page = Jobs.CurrentPage;

		// A bitonal page can give no other colour.
		Assert.Equal(ColorMode.BW, Assert.Single(Jobs.GetAvailableColorsOfCurrentPage()));
		Jobs.SetOutputColorOfCurrentPage(ColorMode.Color, false);
		Assert.Equal(ColorMode.BW, page.OutputImageColorMode);

		string pageFile = Path.Combine(env.Root, "page.pdf");
		Jobs.SaveCurrentPageAs(new Galtarix.VRS.UI.Common.BasicExporters.OutputConverters.BasicPDFConverter(), pageFile);
		// A PDF file begins with the %PDF header, so the start of the text shows the converter
		// wrote a PDF.
		Assert.StartsWith("%PDF", File.ReadAllText(pageFile));

		string documentFile = Path.Combine(env.Root, "document.pdf");
		Jobs.SaveCurrentDocumentAs(new Galtarix.VRS.UI.Common.BasicExporters.OutputConverters.BasicPDFConverter(), documentFile);
		Assert.StartsWith("%PDF", File.ReadAllText(documentFile));
	}

	[Fact]
	public void DocumentInsertedBeforeTheCurrentOneBecomesTheCurrentDocument()
	{
		env.NewJob("Docs " + Path.GetRandomFileName());
		Jobs.NewDocument();
		DiskDocument first = Jobs.CurrentDocument;
		// The inserted document takes number 1 and becomes current, and the first one moves to
		// number 2.
		Jobs.InsertDocumentBefore();
		Assert.Equal(2, Jobs.CurrentBatch.DocumentCount);
		Assert.Equal(1, Jobs.CurrentDocument.Number);
		Assert.NotSame(first, Jobs.CurrentDocument);
	}

	[Fact]
	public void CurrentPageIsRotatedAndUndoTurnsItBack()
	{
		ScanNewJob(1);
		Jobs.SetCurrentPage(new PageID(1, 1));
		// The cast reaches VrsCmdSettings, where the page's front rotation is kept.
		Page page = (Page)Jobs.CurrentPage.Page;

		Jobs.RotateCurrentPage(CorrectionsSettingsID.Rotate090);
		Assert.Equal((int)Rotation.Rotate_90, page.VrsCmdSettings.RotateFront);

		UndoRedoManager.GetInstance().Undo(1);
		Assert.Equal((int)Rotation.Rotate_0, page.VrsCmdSettings.RotateFront);
	}

	[Fact]
	public void CroppedPageBecomesTheCurrentPageAndUndoPutsTheOldOneBack()
	{
		DiskBatch batch = ScanNewJob(1);
		Jobs.SetCurrentPage(new PageID(1, 1));
		DiskPage scanned = Jobs.CurrentPage;

		// Cropping puts a new page object in the old one's place, document 1 page 1, sized as the
		// 20 by 10 rectangle, and makes it current; undo brings back the very object scanned.
		Jobs.Crop(scanned, new System.Drawing.Rectangle(0, 0, 20, 10));
		Assert.NotSame(scanned, Jobs.CurrentPage);
		Assert.Same(batch.GetDocument(1).GetPage(1), Jobs.CurrentPage);
		Assert.Equal(new System.Drawing.Size(20, 10), Jobs.CurrentPage.OutputImageSize);

		UndoRedoManager.GetInstance().Undo(1);
		Assert.Same(scanned, Jobs.CurrentPage);
	}

	[Fact]
	public void IndexValuesAreValidatedAgainstTheFieldsRules()
	{
		ScanNewJob(1);
		Jobs.NewIndexField();
		Guid id = Jobs.CurrentIndexField.Id;
		DiskDocument document = Jobs.CurrentDocument;

		Jobs.SetCurrentIndexFieldRequired(true);
		Assert.Throws<EclipseCommonException>(() => Jobs.SetIndexValue(id, string.Empty, 100, true));

		Jobs.SetCurrentIndexFieldMinimumLength(3);
		// With a minimum length of 3, two characters are refused and three are kept.
		Assert.Throws<EclipseCommonException>(() => Jobs.SetIndexValue(id, "ab", 100, true));
		Jobs.SetIndexValue(id, "abc", 100, true);
		Assert.Equal("abc", document.GetIndexValueData(id).Value);

		// The minimum goes back to 0 so that only the format decides below.
		Jobs.SetCurrentIndexFieldMinimumLength(0);
		// Literal characters of a format stand in double quotes.
		Jobs.SetCurrentIndexFieldFormat("DD\"/\"MM\"/\"YYYY");
		Assert.Throws<EclipseCommonException>(() => Jobs.SetIndexValue(id, "2020-02-28", 100, true));
		// The value has the format's shape, but there is no 30 February.
		Assert.Throws<EclipseCommonException>(() => Jobs.SetIndexValue(id, "30/02/2020", 100, true));
		// Refused values leave the stored value untouched.
		Assert.Equal("abc", document.GetIndexValueData(id).Value);
		// 2020 is a leap year, so 29 February passes.
		Jobs.SetIndexValue(id, "29/02/2020", 100, true);
		Assert.Equal("29/02/2020", document.GetIndexValueData(id).Value);

		// Values kept without validation still block the export until they are mended.
		Jobs.SetIndexValue(id, "31/02/2020", 100, false);
		Assert.Equal(id, document.GetFirstIndexingFailureIdForExport(true));
		// ValidateIndexFields records the failing field's id and a message in DocumentInfo.
		document.ValidateIndexFields();
		Assert.Equal(id, document.DocumentInfo.InvalidIndexFieldId);
		Assert.False(string.IsNullOrEmpty(document.DocumentInfo.ErrorMessage));
	}

	[Fact]
	public void DefaultValueTagsAreReplacedByTheDocumentsValues()
	{
		ScanNewJob(1);
		Jobs.NewIndexField();
		Guid id = Jobs.CurrentIndexField.Id;
		Jobs.SetCurrentIndexFieldDefault("{Job Name}/{Barcode 4}");
		// The page has no fourth barcode, so its tag gives nothing.
		Assert.Equal(Jobs.CurrentJob.Name + "/", Jobs.CurrentDocument.GetAutoIndexValueData(id).Value);
	}

	[Fact]
	public void StickyValueGoesOnToTheNextDocument()
	{
		ScanNewJob(1);
		Jobs.NewIndexField();
		Guid sticky = Jobs.CurrentIndexField.Id;
		Jobs.SetCurrentIndexFieldSticky(true);
		Jobs.NewIndexField();
		Guid plain = Jobs.CurrentIndexField.Id;
		Jobs.SetIndexValue(sticky, "ACME", 100, true);
		Jobs.SetIndexValue(plain, "one", 100, true);

		Jobs.NewDocument();
		DiskDocument second = Jobs.CurrentDocument;
		Assert.Equal(2, second.Number);
		// NewDocument copies the sticky field's value into the new document but not its INDEXED
		// value, and leaves the plain field unset.
		Assert.Equal("ACME", second.GetIndexValueData(sticky).Value);
		Assert.Null(second.GetINDEXEDValueData(sticky).Value);
		Assert.Null(second.GetIndexValueData(plain).Value);
	}

	[Fact]
	public void IndexFieldZoneIsReadThroughTheOcrEngine()
	{
		ScanNewJob(1);
		Jobs.InitOCREngineAndClassifier();
		Assert.NotNull(Galtarix.VRS.UI.Common.OCR.OCREngineLoader.GetInstance().GetOCREngine());
		int reads = 0;
		Jobs.OcrStarted += (s, e) => reads++;
		Jobs.NewIndexField();
		Guid id = Jobs.CurrentIndexField.Id;
		Jobs.SetIndexValue(id, "typed", 100, true);
		Jobs.SetCurrentPage(new PageID(1, 1));

		// The engine stand-in recognises no text, so the typed value stays and the zone is not
		// shown as read.
		Jobs.SetCurrentIndexFieldZone(new System.Drawing.Rectangle(10, 10, 100, 50), false);
		Assert.Equal(1, reads);
		Assert.Equal("typed", Jobs.CurrentDocument.GetIndexValueData(id).Value);
		Assert.False(Jobs.IsIndexFieldZoneVisibleOnCurrentPage(id));
	}

	// The scanner's image processing here finds no blank pages, patch codes or barcodes, so the
	// separator sheets come the way the scan manager hands a sheet on.
	void Separator(Sheet sheet, bool barcodeSeparatorFound)
	{
		// OnNewSheetAvailable is protected, so reflection raises it, with an empty barcode list,
		// the separator flag as given and the master image never saved.
		MethodInfo raise = typeof(EclipseScanManager).GetMethod("OnNewSheetAvailable", BindingFlags.Instance | BindingFlags.NonPublic);
		raise.Invoke(env.ScanManager, new object[] { new NewSheetAvailableEventArgs(sheet,
			new SortedList<Page.Type, List<BarcodeDetected>>(), barcodeSeparatorFound, Galtarix.Eclipse.Toolkit.ScannerSetting.SaveMasterImage.Never) });
	}

	void Separation(DocumentSeparationMode mode)
	{
		EScanSettingsManager settings = env.ScanManager.EScanSettingsManager;
		settings.SetValue(ScanSettingsID.DocumentSeparationEnable, true);
		settings.SetValue(ScanSettingsID.DocumentSeparationMode, mode);
	}

	[Fact]
	public void ScannedSheetsAreSeparatedIntoDocuments()
	{
		EScanSettingsManager settings = env.ScanManager.EScanSettingsManager;
		try
		{
			env.NewJob("Separation " + Path.GetRandomFileName());
			Separation(DocumentSeparationMode.NSheet);
			// Two sheets per document: five scanned pages give 2, 2 and the remaining 1.
			settings.SetValue(ScanSettingsID.DocumentSeparationSheetCount, 2);
			env.ScanPages(5);
			Assert.Equal(new[] { 2, 2, 1 }, Jobs.CurrentBatch.Documents.Select(d => d.PageCount));

			// A blank sheet (its pages dropped) starts the next document.
			Separation(DocumentSeparationMode.Blank);
			// new Sheet() holds no pages, so the following scanned page makes a fourth document of
			// one page.
			Separator(new Sheet(), false);
			env.ScanPages(1);
			Assert.Equal(new[] { 2, 2, 1, 1 }, Jobs.CurrentBatch.Documents.Select(d => d.PageCount));

			// So does a barcode separator.
			Separation(DocumentSeparationMode.BarCode);
			Separator(new Sheet(), true);
			env.ScanPages(1);
			Assert.Equal(5, Jobs.CurrentBatch.DocumentCount);

			// And a patch code sheet, which is not kept.
			Separation(DocumentSeparationMode.PatchCode);
			settings.SetValue(ScanSettingsID.PatchCodeType, PatchCodeType.PatchCodeT);
			settings.SetValue(ScanSettingsID.DeleteSheetWithPatchCode, true);
			// The page reports the very patch code type the settings look for, and
			// DeleteSheetWithPatchCode drops that sheet, so only the next scanned page fills
			// document 6.
			Page patch = new Page { VrsResults = new VrsResults { PatchCode = PatchCodeType.PatchCodeT } };
			Separator(new Sheet(patch), false);
			env.ScanPages(1);
			Assert.Equal(new[] { 2, 2, 1, 1, 1, 1 }, Jobs.CurrentBatch.Documents.Select(d => d.PageCount));
		}
		finally
		{
			// Separation is switched off even when an assertion fails, because the scan manager is
			// shared and would otherwise split the scans of other tests.
			settings.SetValue(ScanSettingsID.DocumentSeparationEnable, false);
		}
	}

	[Fact]
	public void NextBatchNameCountsOnTheNameEnd()
	{
		// A name with no trailing number gets " (2)"; a trailing number keeps its width with zeros
		// (004 to 005, 0099 to 0100) and widens only when it must (9 to 10). The last name ends in
		// 41 digits, more than a 64-bit integer holds, yet it still counts up by one.
		Assert.Equal("Scan (2)", DiskJob.IncBatchCounter("Scan", false));
		Assert.Equal("Batch(005)", DiskJob.IncBatchCounter("Batch(004)", false));
		Assert.Equal("B10", DiskJob.IncBatchCounter("B9", false));
		Assert.Equal("B0100", DiskJob.IncBatchCounter("B0099", false));
		Assert.Equal("20240101000000000000000000000000000000001", DiskJob.IncBatchCounter("20240101000000000000000000000000000000000", false));
	}
}
