/*
 * Adds scanning tests to RibbonCommandTests that use folders of blank TIFF files of different
 * widths, so a page's width shows which file it came from and where it landed. They cover Scan
 * One, Rescan, Rescan Insert, loading a job's default profile, deleting a profile, the separation
 * modes, and the error shown for a missing folder. ClickAndWait clicks a ribbon item and pumps
 * until the scan manager is back to ScanMode.None and the test's own condition holds.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DevExpress.XtraBars;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Xunit;
using ScanMode = Galtarix.VRS.UI.Common.Tools.ScanMode;

// The scanning rules of the ribbon's scan, rescan, profile and separation commands.
public partial class RibbonCommandTests
{
	/// <summary>One page a file, each as wide as given, so that the pages can be told apart.</summary>
	static void AddPages(string folder, params int[] widths)
	{
		// Each file is named after its width, for example page210.tif, so the widths must differ
		// or a later file overwrites an earlier one.
		foreach (int width in widths)
			using (Bitmap bitmap = new Bitmap(width, 100))
				bitmap.Save(Path.Combine(folder, "page" + width + ".tif"), ImageFormat.Tiff);
	}

	static int Width(DiskPage page)
	{
		// Image.FromFile keeps the file open until the image is disposed, and the using block
		// releases it as soon as the width has been read.
		using (Image image = Image.FromFile(page.OutputFileName))
			return image.Width;
	}

	void ClickAndWait(EclipseRibbonItemID id, System.Func<bool> done)
	{
		Click(id);
		// Both the scan's end and the caller's condition must hold, since the condition alone can
		// hold before the scan has finished.
		Pump(() => EclipseScanManager.GetInstance().CurrentScanMode == ScanMode.None && done());
	}

	[Fact]
	public void ScanOneTakesOneSheetAndAScanThatRanThroughTheFolderStartsItAgain()
	{
		OpenJobWithBatch();
		string folder = Path.Combine(m_window.Root, Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		// Three files, 200, 210 and 220 wide, make the order of the pages visible.
		AddPages(folder, 200, 210, 220);
		ReserveFolderScan().EScanSettingsManager.SetValue(ScanSettingsID.FolderScan_FolderPath, folder);
		ClickAndWait(EclipseRibbonItemID.ScanAll, () => Jobs.CurrentBatch.PageCount == 3);
		// Scan All has already taken all three files, so Scan One starts the folder again and
		// takes its first file, 200 wide, as the fourth page.
		ClickAndWait(EclipseRibbonItemID.ScanOne, () => Jobs.CurrentBatch.PageCount >= 4);
		Settle();
		Assert.Equal(new[] { 200, 210, 220, 200 }, Jobs.CurrentDocument.Pages.Select(Width));
		// Rescan puts the folder's next file in place of the current page.
		DiskPage page = Jobs.CurrentPage;
		string image = page.OutputFileName;
		// Rescan replaces the last page with the folder's next file, the one 210 wide, and the
		// count stays at four.
		ClickAndWait(EclipseRibbonItemID.Rescan, () => page.OutputFileName != image);
		Assert.Equal(new[] { 200, 210, 220, 210 }, Jobs.CurrentDocument.Pages.Select(Width));
	}

	[Fact]
	public void AfterARestartScanSettingsOpensTheFolderScanSetupWithTheJobsFolder()
	{
		OpenJobWithBatch();
		ScanFolder(1);
		// The job's name and the folder the toolkit's folder source used are kept, to check what
		// the next run offers.
		string job = Jobs.CurrentJob.Name, folder = Galtarix.Eclipse.Toolkit.ScannerSource.FolderScan.FolderPath;
		Jobs.CloseJob();
		// A new run: no scanner is reserved, and the start opens the last job.
		EclipseScanManager.GetInstance().UnreserveScanner();
		// The private startup method is called through reflection, as a start of the program would
		// call it, after the scanner reservation has been dropped.
		typeof(Galtarix.Eclipse.MainForm.MainForm).GetMethod("UpdateUI_OpenJobOrDialogBox", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(m_window.Form, null);
		Settle();
		Assert.Equal(job, Jobs.CurrentJob.Name);
		string shown = null;
		Assert.Equal("FolderScanDialog", ClickAnswering(EclipseRibbonItemID.ScanSettings, dialog =>
		{
			shown = Find(dialog, "textBoxFolder").Text;
			dialog.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}));
		// The folder scan dialog offers the folder the job last scanned from.
		Assert.Equal(folder, shown);
	}

	[Fact]
	public void RescanInsertPutsTheSheetAfterTheCurrentPage()
	{
		OpenJobWithBatch();
		ScanFolder(2);
		Jobs.SetCurrentPage(1);
		string folder = Path.Combine(m_window.Root, Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		AddPages(folder, 250);
		EclipseScanManager.GetInstance().EScanSettingsManager.SetValue(ScanSettingsID.FolderScan_FolderPath, folder);
		ClickAndWait(EclipseRibbonItemID.RescanInsert, () => Jobs.CurrentBatch.PageCount == 3);
		// The new sheet is expected at index 1, the second page, so it follows the page made
		// current.
		Assert.Equal(250, Width(Jobs.CurrentDocument.Pages[1]));
	}

	[Fact]
	public void ProfileChosenAsTheJobsDefaultBecomesTheCurrentSettings()
	{
		OpenJobWithBatch();
		EScanSettingsManager settings = ReserveFolderScan().EScanSettingsManager;
		Settle();
		// Joins DPI, sides and color mode into one string, so two settings states can be compared
		// in one assertion.
		System.Func<string> current = () => string.Join(" ", new[] { ScanSettingsID.ActiveDPI, ScanSettingsID.Sides, ScanSettingsID.OutputColorMode }.Select(settings.GetValue));
		Click(EclipseRibbonItemID.ScanSettingsColorModeGrayscale);
		Click(EclipseRibbonItemID.ScanSettingsBothSides);
		settings.SetValue(ScanSettingsID.ActiveDPI, 300);
		// The settings are captured before Save As, so they are the ones stored in the profile.
		string name = NewName("Profile"), saved = current();
		ClickAnswering(EclipseRibbonItemID.SaveScanProfileAs, dialog =>
		{
			Find(dialog, "textBoxName").Text = name;
			dialog.DialogResult = System.Windows.Forms.DialogResult.OK;
		});
		Click(EclipseRibbonItemID.ScanSettingsColorModeBW);
		Click(EclipseRibbonItemID.ScanSettingsOneSide);
		settings.SetValue(ScanSettingsID.ActiveDPI, 200);
		// The settings now differ from the saved profile, so loading it is visible.
		Assert.NotEqual(saved, current());
		((BarEditItem)Form.GetRibbonItem(EclipseRibbonItemID.BarEditItemDefaultProfile)).EditValue = name;
		Settle();
		Assert.Equal(name, settings.CurrentScanProfileName);
		Assert.Equal(saved, current());
	}

	[Fact]
	public void DeleteScanProfileDeletesTheCurrentProfile()
	{
		OpenJobWithBatch();
		EScanSettingsManager settings = ReserveFolderScan().EScanSettingsManager;
		string name = NewName("Profile");
		// Saving through the manager makes the new profile the current one without any dialog.
		settings.SaveCurrentScanSettingsToNewScanProfile(name);
		Assert.Equal(name, settings.CurrentScanProfileName);
		Click(EclipseRibbonItemID.DeleteScanProfile);
		// The profile list of the current scanner no longer holds the deleted name.
		Assert.DoesNotContain(settings.GetScanProfileNameList(settings.CurrentScannerName), p => p.ProfileName == name);
	}

	[Fact]
	public void EachSeparationModeIsSelectableAndEveryTwoSheetsMakeADocument()
	{
		OpenJobWithBatch();
		EScanSettingsManager settings = ReserveFolderScan().EScanSettingsManager;
		Click(EclipseRibbonItemID.DocumentSeparationSetup);
		// Every mode item must be enabled and is clicked in turn, so the last one, Every N Sheets,
		// stays selected.
		foreach (var mode in new[] { EclipseRibbonItemID.DocumentSeparationBlankSheet, EclipseRibbonItemID.DocumentSeparationPatchCodes, EclipseRibbonItemID.DocumentSeparationBarCode, EclipseRibbonItemID.DocumentSeparationEveryNSheets })
		{
			Assert.True(Form.GetRibbonItem(mode).Enabled);
			Click(mode);
		}
		Assert.Equal(DocumentSeparationMode.NSheet, settings.GetValue(ScanSettingsID.DocumentSeparationMode));
		settings.SetValue(ScanSettingsID.DocumentSeparationSheetCount, 2);
		ScanFolder(6);
		// Two sheets per document and six pages give three documents.
		Assert.Equal(3, Jobs.CurrentBatch.DocumentCount);
		// The mode is kept with the job.
		string job = Jobs.CurrentJob.Name;
		// The job is saved before closing, so the separation mode is stored with it.
		Jobs.SaveCurrentJob();
		Jobs.CloseJob();
		Jobs.OpenJob(job);
		Settle();
		Assert.Equal(DocumentSeparationMode.NSheet, settings.GetValue(ScanSettingsID.DocumentSeparationMode));
		// A blank sheet starts the next document and is left out.
		if (Jobs.CurrentBatch == null)
			Jobs.NewBatch(true);
		Click(EclipseRibbonItemID.DocumentSeparationBlankSheet);
		string folder = Path.Combine(m_window.Root, Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		foreach (string name in new[] { "a", "b", "c" })
			using (Bitmap bitmap = new Bitmap(200, 100))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
				// Files a and c get a black rectangle; b stays plain white and is the blank sheet.
				if (name != "b")
					graphics.FillRectangle(Brushes.Black, 20, 20, 100, 40);
				bitmap.Save(Path.Combine(folder, name + ".tif"), ImageFormat.Tiff);
			}
		int documents = Jobs.CurrentBatch.DocumentCount, pages = Jobs.CurrentBatch.PageCount;
		settings.SetValue(ScanSettingsID.FolderScan_FolderPath, folder);
		// Three files give two new pages, because the blank sheet is left out.
		ClickAndWait(EclipseRibbonItemID.ScanAll, () => Jobs.CurrentBatch.PageCount == pages + 2);
		// In an empty batch, a and c each make a new document. In a batch that already has pages,
		// a's page joins the current document and only c's document is new.
		Assert.Equal(documents + (pages == 0 ? 2 : 1), Jobs.CurrentBatch.DocumentCount);
	}

	[Fact]
	public void AScanWhoseFolderIsGoneShowsTheErrorOnce()
	{
		OpenJobWithBatch();
		ScanFolder(1);
		// Deletes the folder the last scan read from, so the next Scan All cannot find it.
		Directory.Delete(Galtarix.Eclipse.Toolkit.ScannerSource.FolderScan.FolderPath, true);
		int shown = m_window.Dialogs.Count;
		// The condition is always true, so this waits only for the scan to end.
		ClickAndWait(EclipseRibbonItemID.ScanAll, () => true);
		Settle();
		// Exactly one of the messages shown since the click holds the toolkit's error text for
		// that status.
		Assert.Single(m_window.Dialogs.Skip(shown), d => d.Contains(Galtarix.Eclipse.Toolkit.ToolkitManager.StatusToErrorText(-135)));
	}
}
