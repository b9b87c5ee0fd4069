using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using BitMiracle.LibTiff.Classic;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Workflows;
using Xunit;
using ZalnoNo;

public class FolderScanTests
{
	/// <summary>The end of the scan workflow, as the program's scan processor: keeps the sheets.</summary>
	class Collector : Component, IInput
	{
		public readonly List<Sheet> Sheets = new List<Sheet>();
		readonly InputConnector m_Input;
		public Collector()
		{
			m_Input = new InputConnector(this);
			m_Input.Delegate = obj => { if (obj != null) Sheets.Add((Sheet)obj); };
		}
		public InputConnector Input { get { return m_Input; } }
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

	/// <summary>Scans the folder through the Toolkit's scan manager on the folder scanner; each scan
	/// (batch or page mode) returns its pages as file:page/pages.</summary>
	static void WithFolderScanner(string folder, Action<ScanManager, Func<bool, string[]>> scans)
	{
		ToolkitTests.NewInstallation();
		// What the installer records: the installation folder (VRS starts bin/VrsServer.exe under it), one VRS server.
		const string condor = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor";
		KCIOConfigParam.SetConfigParamStr(condor, "Path", Path.GetDirectoryName(Path.GetDirectoryName(typeof(ScanManager).Assembly.Location)));
		KCIOConfigParam.SetConfigParamInt(condor, "VrsServers", 1);
		ToolkitManager.InitializeToolkit();
		// No licence storage: the program runs in the demo.
		ToolkitManager.InitializeLicenseAndRegistration();
		ScanManager scanManager = ScanManager.Open();
		try
		{
			var collector = new Collector();
			var done = new AutoResetEvent(false);
			scanManager.ScanProcessor = collector;
			scanManager.ScanCompleted += (s, e) => done.Set();
			scanManager.PreferredScannerName = "FolderScan";
			scanManager.FolderScan.FolderPath = folder;
			scans(scanManager, batchMode =>
			{
				collector.Sheets.Clear();
				Assert.Equal(ScanStatus.ScanStarted, scanManager.StartScanSilent(batchMode));
				Assert.True(done.WaitOne(60000));
				return collector.Sheets.SelectMany(s => s.Pages).Select(p => Path.GetFileName(p.InputFilePath) + ":" + p.InputFilePageNumber + "/" + p.InputFilePageCount).ToArray();
			});
		}
		finally
		{
			scanManager.Close();
			ToolkitTests.EndInstallation();
		}
	}

	static string NewFolder(params string[] files)
	{
		string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		foreach (string file in files)
			WriteTiff(Path.Combine(folder, file), file == "a.tif" ? 3 : 1);
		return folder;
	}

	[Fact]
	public void FolderScanGivesOnePagePerImagePage()
	{
		WithFolderScanner(NewFolder("a.tif", "b.tif"), (scanManager, scan) =>
		{
			Assert.Equal(new[] { "a.tif:1/3", "a.tif:2/3", "a.tif:3/3", "b.tif:1/1" }, scan(true));
			Page[] pages = ((Collector)scanManager.ScanProcessor).Sheets.SelectMany(s => s.Pages).ToArray();
			// Duplex: a file's pages alternate front and back, and each file starts on a front.
			Assert.Equal(new[] { Page.Type.Front, Page.Type.Back, Page.Type.Front, Page.Type.Front }, pages.Select(p => p.TypeOf).ToArray());
			// Each page was saved, processed by VrsServer and its master deleted.
			Assert.All(pages, p => Assert.True(File.Exists(p.OutputImage.Filename) && p.VrsResults != null && p.MasterImage == null));
		});
	}

	[Fact]
	public void ABatchScanThatRanThroughTheFolderStartsTheNextBatchAtItsFirstFile()
	{
		WithFolderScanner(NewFolder("b.tif", "c.tif"), (scanManager, scan) =>
		{
			Assert.Equal(new[] { "b.tif:1/1", "c.tif:1/1" }, scan(true));
			Assert.Equal(new[] { "b.tif:1/1", "c.tif:1/1" }, scan(true));
		});
	}

	[Fact]
	public void AScanThatRanThroughTheFolderReportsNoError()
	{
		WithFolderScanner(NewFolder("b.tif"), (scanManager, scan) =>
		{
			var errors = new List<int>();
			scanManager.ScanError += (s, e) => errors.Add(e.KerrCode);
			Assert.Equal(new[] { "b.tif:1/1" }, scan(true));
			Assert.Empty(errors);
		});
	}

	[Fact]
	public void APageScanKeepsItsPlaceWhenTheJobsFolderSettingsAreReadBack()
	{
		WithFolderScanner(NewFolder("b.tif", "c.tif"), (scanManager, scan) =>
		{
			// A user's own choice of file types, as the job keeps it.
			scanManager.FolderScan.ImageFileTypes = ImageFileTypes.TIF | ImageFileTypes.JPG;
			// One sheet: the two files' pages as its front and back.
			Assert.Equal(new[] { "b.tif:1/1", "c.tif:1/1" }, scan(false));
			FolderScan back = TextDeserializer.ReadStream<FolderScan>(TextSerializer.WriteStream("FolderScan", scanManager.FolderScan), "FolderScan", true);
			Assert.Equal(back.FileCount, back.FileInfoIndex);
		});
	}
}
