using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BitMiracle.LibTiff.Classic;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Licensing;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;
using ZalnoNo;
using ScanMode = Galtarix.VRS.UI.Common.Tools.ScanMode;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;

// JobsManager and the managers around it are singletons: the tests share one program start and
// run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

[CollectionDefinition("Jobs")]
public class JobsCollection : ICollectionFixture<TestEnvironment>
{
}

/// <summary>
/// The program's start as 047 makes it: the Toolkit, standalone storage in a temporary folder, the
/// tools with a main form, the scan manager with the folder scanner, then the jobs manager.
/// </summary>
public class TestEnvironment : IMainForm, IDisposable
{
	public readonly string Root;
	public readonly Form Form = new MainForm();
	public readonly AppSettingsManager Settings;
	public readonly string Data;
	readonly System.Collections.Generic.List<string> jobs = new System.Collections.Generic.List<string>();
	public readonly EclipseScanManager ScanManager;
	/// <summary>The registry of the tests' processes: the machine's stays as it is.</summary>
	public static readonly string Registry = Path.Combine(Path.GetTempPath(), "jobs-registry");
	public readonly JobsManager Jobs;
	/// <summary>The texts of the message boxes the program showed; each was answered OK.</summary>
	public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();

	public TestEnvironment() : this(Path.Combine(Path.GetTempPath(), "jobs-" + Guid.NewGuid().ToString("N")))
	{
	}

	/// <summary>The same start with the program's folders under root.</summary>
	protected TestEnvironment(string root)
	{
		Root = root;
		Directory.CreateDirectory(Root);
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(Root, "store"));
		// The machine's registry stays as it is: this process and the programs it starts keep theirs in a temporary folder.
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Registry);
		// Release scripts put their files on the desktop by default.
		Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.Combine(Root, "Desktop"));
		ToolkitManager.ApplicationName = "Jobs Test " + Guid.NewGuid().ToString("N");
		ToolkitManager.CallerId = "Express";
		ToolkitManager.MessageBoxShowMethod = (owner, text, caption, buttons, icon, button) => DialogResult.OK;
		var oem = new Galtarix.VRS.UI.Common.OEMExpress.ExpressResources();
		Application.Idle += AnswerMessageBoxes;
		// What the installer records: the installation folder (VRS starts bin/VrsServer.exe under it), one VRS server.
		const string condor = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor";
		KCIOConfigParam.SetConfigParamStr(condor, "Path", Path.GetDirectoryName(Path.GetDirectoryName(typeof(ScanManager).Assembly.Location)));
		KCIOConfigParam.SetConfigParamInt(condor, "VrsServers", 1);
		// A first start after installation with the trial over: the welcome dialog's
		// evaluation/demo button leaves the program in the demo licence.
		ToolkitManager.ApplicationTrialPeriod = 0;
		ToolkitManager.CreateWelcomeDialog = manager =>
		{
			Form welcome = new Form();
			manager.Form = welcome;
			welcome.Shown += (s, e) => { manager.Initialize(); manager.EvalDemoButton.Push(); };
			return welcome;
		};
		GaltarixLicenseManager.InstallGrantRegistryPermissions("387A05CE-7EA9-4378-84A3-A77B5FA40C30", "Express");
		ToolkitManager.InitializeToolkit();
		ToolkitManager.InitializeLicenseAndRegistration();

		// The program's data folder, where the background export process finds the jobs too; a
		// client of a server keeps its copies under the test's folder.
		bool standalone = Utils.GetInstallationType() == "STANDALONE";
		Data = standalone ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galtarix", "Galtarix Express 3.3") : Path.Combine(Root, "client");
		string roles = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Galtarix Express");
		Func<string, string> dir = name => Path.Combine(Data, name);
		Settings = AppSettingsManager.CreateInstance("user", dir("Jobs"), dir("Batches"), Path.Combine(Data, "Templates", "Jobs"), Path.Combine(Data, "Scanners", "Profiles"),
			Data, dir("Roles"), Data, roles, RoleType.Standalone, string.Empty, dir("Scripts"));
		// As 047 InitializeStorage: the installation type chooses the storage.
		Settings.ProductVersion = oem.ProductVersion;
		Storage.Init(standalone ? AppMode.Standalone : AppMode.Client, Settings, "user");
		Storage.RegisterCallBacks();

		EclipseToolsManager tools = EclipseToolsManager.GetInstance();
		tools.Initialize(this);
		Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.GetInstance().Initialize(this);
		WaitingDialogManager.GetInstance().Initialize(Galtarix.VRS.UI.Common.Tools.EclipseToolsManager.GetInstance(), LogManager.GetInstance());
		_ = Form.Handle;
		EclipseViewersManager.GetInstance().Initialize(Settings);
		ScanManager = EclipseScanManager.GetInstance();
		ScanManager.Initialize(LogManager.GetInstance(), tools, Settings, UndoRedoManager.GetInstance());
		Assert.Equal(ScanStatus.Reserved, ScanManager.ReserveScanner("FolderScan"));

		Jobs = JobsManager.GetInstance();
		Jobs.Initialize();
		ReleaseManager.GetInstance().Initialize();
		// The background export process Initialize starts takes a moment before it answers, as
		// it does at the program's start.
		Pump(() =>
		{
			try
			{
				Jobs.IsExportingOrQueued(string.Empty, string.Empty);
				return true;
			}
			catch (System.Runtime.Remoting.RemotingException)
			{
				return false;
			}
		});
		RemoteExportManager.GetInstance().ResetMainFormHandleForRemoteTask(Form.Handle.ToInt32());
		Jobs.RefreshJobsList();
	}

	public Form GetMainForm() => Form;

	/// <summary>The main form's part in background export: the export process posts message 8888 when status waits.</summary>
	class MainForm : Form
	{
		protected override void WndProc(ref Message msg)
		{
			base.WndProc(ref msg);
			if (msg.Msg == 8888)
				ReleaseManager.GetInstance().UpdateExportedBatchStatus();
		}
	}

	/// <summary>When set, answers the next dialog that is no message box, as a user would.</summary>
	public Action<Form> Dialog;
	bool answering;

	/// <summary>Reads and closes a message box as a user would.</summary>
	void AnswerMessageBoxes(object sender, EventArgs e)
	{
		foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Visible && f.Modal).ToList())
		{
			if (box.GetType().Name != "MessageBoxForm" && (Dialog != null || answering))
			{
				// While the dialog's answer runs, only the message boxes it opens are answered.
				if (answering)
					continue;
				Action<Form> answer = Dialog;
				Dialog = null;
				answering = true;
				try { answer(box); }
				finally { answering = false; }
				continue;
			}
			Messages.Add(string.Join(" ", box.Controls.Cast<Control>().Select(c => c.Text)));
			box.DialogResult = DialogResult.OK;
		}
	}

	public DialogResult ShowException(object source, Exception e) => throw e;

	/// <summary>A new job, open, with a new open batch.</summary>
	public DiskJob NewJob(string name)
	{
		jobs.Add(name);
		Jobs.NewJob(name);
		if (Jobs.CurrentBatch == null)
			Jobs.NewBatch(true);
		return Jobs.CurrentJob;
	}

	/// <summary>
	/// Scans a folder holding one TIFF file of the given pages into the current document; a new
	/// document is started first when there is none, as the scan command does.
	/// </summary>
	public void ScanPages(int pages)
	{
		string folder = Path.Combine(Root, Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		WriteTiff(Path.Combine(folder, "pages.tif"), pages);
		ScanFolder(folder);
	}

	/// <summary>Scans the image files of a folder with the folder scanner into the current document, a new one in an empty batch.</summary>
	public void ScanFolder(string folder)
	{
		if (Jobs.CurrentDocument == null)
			Jobs.NewDocument();
		ScanManager.EScanSettingsManager.SetValue(ScanSettingsID.FolderScan_FolderPath, folder);
		bool stopped = false;
		EventHandler<ScanStatusChangedEventArgs> onStatus = (s, e) => stopped |= e.Mode == EclipseScanStatus.ScanStopped;
		ScanManager.ScanStatusChanged += onStatus;
		try
		{
			ScanManager.Scan(ScanMode.AtomicScan);
			Pump(() => stopped);
		}
		finally
		{
			ScanManager.ScanStatusChanged -= onStatus;
		}
	}

	/// <summary>A control's children, theirs, and so on.</summary>
	public static System.Collections.Generic.IEnumerable<Control> Descendants(Control parent) =>
		parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));

	/// <summary>Exports the current batch, closed first, as the export command does: in the background
	/// export process or in the program.</summary>
	public ReleaseManager.ReleaseStopEventArgs Export(bool background)
	{
		Jobs.CurrentJob.Profile.IsBackgroundExport = background;
		Jobs.SaveCurrentJob();
		string job = Jobs.CurrentJob.Name, batch = Jobs.CurrentBatch.Name;
		Jobs.CloseBatch(true, true, false, false);
		var data = new ExportDataCollection();
		data.AddItem(new ExportDataItem(job, batch));
		data.UpdateItemsWithJobExportSettings();
		ReleaseManager.ReleaseStopEventArgs stopped = null;
		EventHandler<ReleaseManager.ReleaseStopEventArgs> onStopped = (s, e) => stopped = e;
		ReleaseManager.GetInstance().ReleaseBatchStopped += onStopped;
		// The main form's window for the helper's status messages: the test's form is no ribbon
		// form, so a helper started again on the way would not know it.
		RemoteExportManager.GetInstance().ResetMainFormHandleForRemoteTask(Form.Handle.ToInt32());
		try
		{
			Jobs.BeginExport(data);
			Pump(() => stopped != null);
		}
		finally
		{
			ReleaseManager.GetInstance().ReleaseBatchStopped -= onStopped;
		}
		return stopped;
	}

	/// <summary>Runs the main form's messages until the condition holds, at most a minute.</summary>
	public static void Pump(Func<bool> done)
	{
		DateTime end = DateTime.Now.AddSeconds(60);
		while (!done() && DateTime.Now < end)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(10);
		}
		Assert.True(done());
	}

	public static void WriteTiff(string path, int pages)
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
				byte[] row = new byte[25];
				// Each page gets a mark of its own, so pages can be told apart.
				row[page % 25] = 0xFF;
				for (int y = 0; y < 100; y++)
					tiff.WriteScanline(row, y);
				tiff.WriteDirectory();
			}
	}

	public void Dispose()
	{
		if (Jobs.CurrentJob != null)
			Jobs.CloseJob();
		ReleaseManager.GetInstance().Exit();
		Jobs.Exit();
		ScanManager.Exit();
		Storage.Terminate();
		ToolkitManager.TerminateToolkit();
		Application.Idle -= AnswerMessageBoxes;
		// The jobs the tests made leave the program's data folder.
		foreach (string job in jobs)
			foreach (string folder in new[] { Path.Combine(Data, "Jobs", job), Path.Combine(Data, "Batches", job) })
				if (Directory.Exists(folder))
					Directory.Delete(folder, true);
		Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galtarix", ToolkitManager.ApplicationName + " Licensing"), true);
		Form.Dispose();
		// A temporary root goes; the installation's folders stay.
		if (Root.StartsWith(Path.GetTempPath()))
			try { Directory.Delete(Root, true); } catch (IOException) { }
	}
}
