/*
 * Drives the scan manager end to end against folders of generated TIFF images, with no scanner
 * involved. ScanFixture starts the Toolkit, standalone storage, the tools and the scan manager
 * once for the whole class, and shuts the scan manager, storage and Toolkit down in reverse order.
 * Each test opens job scan settings with OpenJob, changes settings through EScanSettingsManager,
 * and then scans a folder with ScanFolder. ScanFolder waits on the manager's events and returns
 * the sheets in the order they arrived. Layout turns those sheets into short text, so that the
 * grouping of pages into sheets can be compared directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BitMiracle.LibTiff.Classic;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;
using ZalnoNo;
using ScanMode = Galtarix.VRS.UI.Common.Tools.ScanMode;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

/// <summary>The program's start as 047 makes it: the Toolkit, standalone storage, the tools, then the scan manager.</summary>
public class ScanFixture : IMainForm, IDisposable
{
	/// <summary>
	/// A fresh folder under the temp path for each fixture; Dispose deletes it along with
	/// everything the tests wrote.
	/// </summary>
	public readonly string Root = Path.Combine(Path.GetTempPath(), "scan-" + Guid.NewGuid().ToString("N"));
	public readonly Form Form = new Form();
	public readonly EclipseScanManager ScanManager;

	public ScanFixture()
	{
		Directory.CreateDirectory(Root);
		// Sets ZALNONO_STORE to a folder under Root, so that folder is removed with the rest on
		// Dispose.
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(Root, "store"));
		// A unique name each run, so two runs never share one application name.
		ToolkitManager.ApplicationName = "Scan Test " + Guid.NewGuid().ToString("N");
		ToolkitManager.CallerId = "Express";
		// Every message box answers OK at once, so no dialog waits for a user during a test.
		ToolkitManager.MessageBoxShowMethod = (owner, text, caption, buttons, icon, button) => DialogResult.OK;
		// What the installer records: the installation folder (VRS starts bin/VrsServer.exe under it), one VRS server.
		const string condor = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor";
		KCIOConfigParam.SetConfigParamStr(condor, "Path", Path.GetDirectoryName(Path.GetDirectoryName(typeof(ScanManager).Assembly.Location)));
		KCIOConfigParam.SetConfigParamInt(condor, "VrsServers", 1);
		ToolkitManager.InitializeToolkit();
		Func<string, string> dir = name => Path.Combine(Root, name);
		// Every storage folder sits under Root; profile and access-control files go directly into
		// Root.
		var settings = new AppSettingsManager { JobsPath = dir("Jobs"), BatchesPath = dir("Batches"), JobTemplatesPath = dir("Templates"),
			ScanProfilesPath = dir("Profiles"), RolesPath = dir("Roles"), AppProfilePath = Root, AccessControlPath = Root, ScriptsPath = dir("Scripts") };
		Storage.Init(AppMode.Standalone, settings, "user");
		var tools = new EclipseToolsManager();
		// The fixture is the main form the tools see: GetMainForm returns Form, and ShowException
		// rethrows.
		tools.Initialize(this);
		// Reading Handle creates the form's window now, before the scan manager starts.
		_ = Form.Handle;
		ScanManager = EclipseScanManager.GetInstance();
		// The manager is a single instance, so every test in the class works on this one object
		// and its settings.
		ScanManager.Initialize(LogManager.GetInstance(), tools, settings, Galtarix.Eclipse.Tools.UndoRedoManager.GetInstance());
	}

	public Form GetMainForm() => Form;

	/// <summary>
	/// Rethrowing turns any error reported to the main form into a failure of the running test.
	/// </summary>
	public DialogResult ShowException(object source, Exception e) => throw e;

	public void Dispose()
	{
		// Shutdown runs opposite to start-up: scan manager, storage, Toolkit, then the form and
		// the folder.
		ScanManager.Exit();
		Storage.Terminate();
		ToolkitManager.TerminateToolkit();
		Form.Dispose();
		Directory.Delete(Root, true);
	}
}

/// <summary>
/// IClassFixture gives all tests here one ScanFixture. A setting changed by one test is therefore
/// still set in the next, unless it is reset.
/// </summary>
public class ScanTests : IClassFixture<ScanFixture>
{
	readonly ScanFixture fixture;
	EclipseScanManager Manager => fixture.ScanManager;
	EScanSettingsManager Settings => fixture.ScanManager.EScanSettingsManager;

	public ScanTests(ScanFixture fixture)
	{
		this.fixture = fixture;
	}

	/// <summary>
	/// Writes a multi-page TIFF of blank pages, each 200 by 100 pixels at 1 bit per pixel and 200
	/// dpi.
	/// </summary>
	static void WriteTiff(string path, int pages)
	{
		using (Tiff tiff = Tiff.Open(path, "w"))
			for (int page = 0; page < pages; page++)
			{
				tiff.SetField(TiffTag.IMAGEWIDTH, 200);
				tiff.SetField(TiffTag.IMAGELENGTH, 100);
				tiff.SetField(TiffTag.BITSPERSAMPLE, 1);
				tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
				tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISWHITE);
				tiff.SetField(TiffTag.XRESOLUTION, 200.0);
				tiff.SetField(TiffTag.YRESOLUTION, 200.0);
				tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
				tiff.SetField(TiffTag.SUBFILETYPE, FileType.PAGE);
				// PAGENUMBER takes the zero-based page index and the total page count.
				tiff.SetField(TiffTag.PAGENUMBER, page, pages);
				// Each row holds 200 one-bit pixels, which is 25 bytes. Under MINISWHITE all-zero
				// bits make a white page.
				for (int row = 0; row < 100; row++)
					tiff.WriteScanline(new byte[25], row);
				// Ends this page's directory, so the next pass of the loop starts a new page.
				tiff.WriteDirectory();
			}
	}

	/// <summary>A folder of images, scanned as a batch; the sheets as 032's JobsManager receives them.</summary>
	List<Sheet> ScanFolder(params int[] pagesPerFile)
	{
		// A new random folder on each call, so files from earlier scans are never picked up again.
		string folder = Path.Combine(fixture.Root, Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		// Files are named a.tif, b.tif and so on by position. For example, ScanFolder(3, 1) gives
		// a.tif with 3 pages and b.tif with 1.
		for (int i = 0; i < pagesPerFile.Length; i++)
			WriteTiff(Path.Combine(folder, (char)('a' + i) + ".tif"), pagesPerFile[i]);
		Settings.SetValue(ScanSettingsID.FolderScan_FolderPath, folder);
		var sheets = new List<Sheet>();
		bool stopped = false;
		EventHandler<NewSheetAvailableEventArgs> onSheet = (s, e) => sheets.Add(e.Sheet);
		// Set once any status change reports ScanStopped; the |= keeps it true through any later
		// changes.
		EventHandler<ScanStatusChangedEventArgs> onStatus = (s, e) => stopped |= e.Mode == EclipseScanStatus.ScanStopped;
		Manager.NewSheetAvailable += onSheet;
		Manager.ScanStatusChanged += onStatus;
		try
		{
			Manager.Scan(ScanMode.AtomicScan);
			DateTime end = DateTime.Now.AddSeconds(60);
			// Application.DoEvents lets queued window messages be handled while the test waits,
			// for at most 60 seconds, for ScanStopped.
			while (!stopped && DateTime.Now < end)
				Application.DoEvents();
			// Fails the test if the scan never reported stopping within the minute.
			Assert.True(stopped);
		}
		finally
		{
			// Handlers are always removed, even on failure, because the shared manager outlives
			// this test.
			Manager.NewSheetAvailable -= onSheet;
			Manager.ScanStatusChanged -= onStatus;
		}
		return sheets;
	}

	/// <summary>A job opened as 032's JobsManager opens one: its scan settings created and made current.</summary>
	void OpenJob()
	{
		Galtarix.Eclipse.Toolkit.ScanStatus status;
		// Creates new job settings and makes them current; the status reported through out must be
		// Reserved.
		Settings.SetCurrentJobSettings(Settings.JobsSettings_Create(out status));
		Assert.Equal(Galtarix.Eclipse.Toolkit.ScanStatus.Reserved, status);
	}

	/// <summary>
	/// Sheets are joined by spaces and the pages within a sheet by '+'. Each page appears as
	/// file:page, counted from 1, so a duplex sheet of a.tif's first two pages reads
	/// a.tif:1+a.tif:2.
	/// </summary>
	static string Layout(List<Sheet> sheets) =>
		string.Join(" ", sheets.Select(s => string.Join("+", s.Pages.Select(p => Path.GetFileName(p.InputFilePath) + ":" + p.InputFilePageNumber))));

	[Fact]
	public void FolderIsScannedPageByPageThroughTheScanManagersEvents()
	{
		// In the check below, '+' is replaced by spaces, so only the order of pages is compared,
		// whatever sheets they were grouped into.
		OpenJob();
		// A multi-page TIFF gives one page an image page.
		Assert.Equal("a.tif:1 a.tif:2 a.tif:3 b.tif:1", Layout(ScanFolder(3, 1)).Replace('+', ' '));
	}

	[Fact]
	public void SidesSetInTheScanSettingsReachTheScan()
	{
		OpenJob();
		Settings.SetValue(ScanSettingsID.Sides, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Duplex);
		// Duplex pairs pages within one file only: a.tif's third page stays alone instead of
		// pairing with b.tif's first.
		Assert.Equal("a.tif:1+a.tif:2 a.tif:3 b.tif:1", Layout(ScanFolder(3, 1)));
		// Resetting to single-sided leaves the shared settings plain for other tests. With it, a
		// two-page file gives two sheets.
		Settings.SetValue(ScanSettingsID.Sides, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.SingleSided);
		Assert.Equal("a.tif:1 a.tif:2", Layout(ScanFolder(2)));
	}

	[Fact]
	public void BarcodeSeparationThatConflictsWithTheIndexBarcodesIsRefused()
	{
		OpenJob();
		// UPC-A index barcodes rule out EAN separator barcodes.
		Settings.SetValue(ScanSettingsID.IndexFieldsBarcodeTypeFlags, BarcodeTypeFlags.UPC_A);
		Settings.SetValue(ScanSettingsID.DocumentSeparationBarcodeTypeFlags, BarcodeTypeFlags.EAN);
		Settings.SetValue(ScanSettingsID.DocumentSeparationMode, DocumentSeparationMode.BarCode);
		// The refusal comes when separation is enabled, not when the clashing types are set, and
		// separation stays off afterwards.
		var error = Assert.Throws<Galtarix.Eclipse.CommonException.EclipseCommonException>(() => Settings.SetValue(ScanSettingsID.DocumentSeparationEnable, true));
		Assert.Equal((int)Galtarix.Eclipse.CommonException.IndexingExceptionEnum.DocumentSeparation_Error, error.ErrorCode);
		Assert.False(Settings.DocumentSeparationEnable.Value);
	}

	[Fact]
	public void ScanProfileIsSavedLoadedRenamedAndDeleted()
	{
		OpenJob();
		Func<string[]> names = () => Settings.GetScanProfileNameList(Settings.CurrentScannerName).Select(p => p.ProfileName).ToArray();
		string predefined = EScanSettingsManager.GetPredefineScanProfileName(PredefineScanProfileID.Default);
		// Reads four settings in a fixed order, so that snapshots can be compared as arrays.
		Func<object[]> values = () => new[] { ScanSettingsID.Sides, ScanSettingsID.OutputColorMode, ScanSettingsID.ActiveDPI, ScanSettingsID.RotateFront }.Select(Settings.GetValue).ToArray();
		Settings.SetValue(ScanSettingsID.Sides, Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Duplex);
		Settings.SetValue(ScanSettingsID.EOutputColorMode, ColorMode.Grayscale);
		Settings.SetValue(ScanSettingsID.ActiveDPI, 300);
		Settings.SetValue(ScanSettingsID.RotateFront, Rotation.Rotate_90);
		object[] changed = values();
		Settings.SaveCurrentScanSettingsToNewScanProfile("Both sides");
		Settings.LoadScanProfile(predefined, Settings.CurrentScannerName);
		// Loading the predefined profile changes at least one of the four values.
		Assert.NotEqual(changed, values());
		Settings.LoadScanProfile("Both sides", Settings.CurrentScannerName);
		// The colour set through EOutputColorMode reads back through OutputColorMode as Grayscale.
		Assert.Equal(new object[] { Galtarix.Eclipse.Toolkit.ScannerSetting.Sides.Duplex, ColorMode.Grayscale, 300, Rotation.Rotate_90 }, changed);
		Assert.Equal(changed, values());
		// A profile is not renamed onto another one.
		Assert.Throws<Galtarix.Eclipse.CommonException.EclipseCommonException>(() => Settings.RenameCurrentScanProfileAs(predefined));
		// Renames the current profile, which is Both sides after the load above.
		Settings.RenameCurrentScanProfileAs("Duplex");
		Assert.Contains("Duplex", names());
		Assert.DoesNotContain("Both sides", names());
		// Deletes the current profile, now named Duplex; the predefined profile stays listed.
		Settings.DeleteCurrentScanProfile();
		Assert.DoesNotContain("Duplex", names());
		Assert.Contains(predefined, names());
	}

	[Fact]
	public void LoadActionKeepsItsProfileWhenTheScanSettingsAreStored()
	{
		var settings = new ScanSettings("FolderScan", new List<LoadAction> { new LoadAction(LoadActionID.CheckToUsePredefineScanProfile, PredefineScanProfileID.Color) });
		ScanSettings read;
		// Writes the settings to their stored form and reads them back, checking that the load
		// action keeps its profile ID.
		using (Stream stream = settings.ScanSettingsData)
			read = TextDeserializer.ReadStream<ScanSettings>(stream, "ScanSettings", true);
		Assert.Equal(PredefineScanProfileID.Color, read.LoadActionList.Single().LoadActionData);
	}

	[Fact]
	public void ScannedPageIsRotatedDeskewedAndCroppedThroughTheCorrectionsManager()
	{
		OpenJob();
		// A one-page file gives one sheet; its front page is corrected below.
		Page page = ScanFolder(1)[0].Front;
		EBackgroundCorrectionsManager corrections = Manager.EBackgroundCorrectionsManager;
		var corrected = new List<Page>();
		EventHandler<PageArgs> onCorrected = (s, e) => corrected.Add(e.Page);
		// As 032's DiskBatch follows the pages the background corrections change.
		corrections.VrsImageManager.PageCorrected += onCorrected;
		try
		{
			// Rotate090 takes no value and raises one PageCorrected for the page; TargetPage is
			// null afterwards.
			corrections.SetBackgroundCorrectionsValue(page, CorrectionsSettingsID.Rotate090, null);
			Assert.Equal(new[] { page }, corrected);
			Assert.Null(corrections.TargetPage.Value);
			corrections.SetBackgroundCorrectionsValue(page, CorrectionsSettingsID.AutoDeskew, true);
			corrections.SetBackgroundCorrectionsValue(page, CorrectionsSettingsID.AutoCrop, true);
			Assert.Equal(new[] { page, page, page }, corrected);
			// Each correction adds one event, three in all for the same page, and both switches
			// are stored on the page's settings as 1.
			Assert.Equal((1, 1), (page.VrsCmdSettings.AutoDeskew, page.VrsCmdSettings.AutoCrop));
		}
		finally
		{
			// Always unsubscribed, because the corrections manager lives on in the shared fixture.
			corrections.VrsImageManager.PageCorrected -= onCorrected;
		}
	}

	[Fact]
	public void CorrectionIsUndoneWithThePagesSettingsBeforeIt()
	{
		OpenJob();
		List<Sheet> sheets = ScanFolder(1, 1);
		EBackgroundCorrectionsManager corrections = Manager.EBackgroundCorrectionsManager;
		// The first sheet is changed as well. The check below then shows that the undo restores
		// the second page's own earlier colour.
		corrections.SetBackgroundCorrectionsValue(sheets[0].Front, CorrectionsSettingsID.OutputColor, ColorMode.Grayscale);
		Page page = sheets[1].Front;
		int? colour = page.VrsCmdSettings.UserColorMode;
		// The returned data keeps the page's settings from before this change in OldSettingValues.
		VrsCorrectionData data = corrections.SetBackgroundCorrectionsValue(page, CorrectionsSettingsID.OutputColor, ColorMode.Color);
		Assert.NotEqual(colour, page.VrsCmdSettings.UserColorMode);
		// 032 undoes a page's correction so: the state before it, put back on the page.
		corrections.SetBackgroundCorrectionsValue(page, CorrectionsSettingsID.AutoOrient, data.OldSettingValues);
		Assert.Equal(colour, page.VrsCmdSettings.UserColorMode);
	}
}
