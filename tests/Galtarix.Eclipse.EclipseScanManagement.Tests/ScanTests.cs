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
	public readonly string Root = Path.Combine(Path.GetTempPath(), "scan-" + Guid.NewGuid().ToString("N"));
	public readonly Form Form = new Form();
	public readonly EclipseScanManager ScanManager;

	public ScanFixture()
	{
		Directory.CreateDirectory(Root);
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(Root, "store"));
		ToolkitManager.ApplicationName = "Scan Test " + Guid.NewGuid().ToString("N");
		ToolkitManager.CallerId = "Express";
		ToolkitManager.MessageBoxShowMethod = (owner, text, caption, buttons, icon, button) => DialogResult.OK;
		// What the installer records: the installation folder (VRS starts bin/VrsServer.exe under it), one VRS server.
		const string condor = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor";
		KCIOConfigParam.SetConfigParamStr(condor, "Path", Path.GetDirectoryName(Path.GetDirectoryName(typeof(ScanManager).Assembly.Location)));
		KCIOConfigParam.SetConfigParamInt(condor, "VrsServers", 1);
		ToolkitManager.InitializeToolkit();
		Func<string, string> dir = name => Path.Combine(Root, name);
		var settings = new AppSettingsManager { JobsPath = dir("Jobs"), BatchesPath = dir("Batches"), JobTemplatesPath = dir("Templates"),
			ScanProfilesPath = dir("Profiles"), RolesPath = dir("Roles"), AppProfilePath = Root, AccessControlPath = Root, ScriptsPath = dir("Scripts") };
		Storage.Init(AppMode.Standalone, settings, "user");
		var tools = new EclipseToolsManager();
		tools.Initialize(this);
		_ = Form.Handle;
		ScanManager = EclipseScanManager.GetInstance();
		ScanManager.Initialize(LogManager.GetInstance(), tools, settings, Galtarix.Eclipse.Tools.UndoRedoManager.GetInstance());
	}

	public Form GetMainForm() => Form;

	public DialogResult ShowException(object source, Exception e) => throw e;

	public void Dispose()
	{
		ScanManager.Exit();
		Storage.Terminate();
		ToolkitManager.TerminateToolkit();
		Form.Dispose();
	}
}

public class ScanTests : IClassFixture<ScanFixture>
{
	readonly ScanFixture fixture;
	EclipseScanManager Manager => fixture.ScanManager;
	EScanSettingsManager Settings => fixture.ScanManager.EScanSettingsManager;

	public ScanTests(ScanFixture fixture)
	{
		this.fixture = fixture;
	}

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
				tiff.SetField(TiffTag.PAGENUMBER, page, pages);
				for (int row = 0; row < 100; row++)
					tiff.WriteScanline(new byte[25], row);
				tiff.WriteDirectory();
			}
	}

	/// <summary>A folder of images, scanned as a batch; the sheets as 032's JobsManager receives them.</summary>
	List<Sheet> ScanFolder(params int[] pagesPerFile)
	{
		string folder = Path.Combine(fixture.Root, Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		for (int i = 0; i < pagesPerFile.Length; i++)
			WriteTiff(Path.Combine(folder, (char)('a' + i) + ".tif"), pagesPerFile[i]);
		Settings.SetValue(ScanSettingsID.FolderScan_FolderPath, folder);
		var sheets = new List<Sheet>();
		bool stopped = false;
		EventHandler<NewSheetAvailableEventArgs> onSheet = (s, e) => sheets.Add(e.Sheet);
		EventHandler<ScanStatusChangedEventArgs> onStatus = (s, e) => stopped |= e.Mode == EclipseScanStatus.ScanStopped;
		Manager.NewSheetAvailable += onSheet;
		Manager.ScanStatusChanged += onStatus;
		try
		{
			Manager.Scan(ScanMode.AtomicScan);
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!stopped && DateTime.Now < end)
				Application.DoEvents();
			Assert.True(stopped);
		}
		finally
		{
			Manager.NewSheetAvailable -= onSheet;
			Manager.ScanStatusChanged -= onStatus;
		}
		return sheets;
	}

	[Fact]
	public void FolderIsScannedIntoSheetsThroughTheScanManagersEvents()
	{
		Assert.Equal(Galtarix.Eclipse.Toolkit.ScanStatus.Reserved, Manager.ReserveScanner("FolderScan"));
		List<Sheet> sheets = ScanFolder(3, 1);
		Page[] pages = sheets.SelectMany(s => s.Pages).ToArray();
		Assert.Equal(new[] { "a.tif:1/3", "a.tif:2/3", "a.tif:3/3", "b.tif:1/1" },
			pages.Select(p => Path.GetFileName(p.InputFilePath) + ":" + p.InputFilePageNumber + "/" + p.InputFilePageCount));
	}
}
