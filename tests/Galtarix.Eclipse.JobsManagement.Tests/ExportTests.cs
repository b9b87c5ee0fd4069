using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Xunit;

// Export of a batch with the job's release script, as the export command starts it, under the
// demo licence the test installation runs in.
[Collection("Jobs")]
public class ExportTests
{
	readonly TestEnvironment env;
	JobsManager Jobs => env.Jobs;

	public ExportTests(TestEnvironment env)
	{
		this.env = env;
		env.NewJob("Export " + Path.GetRandomFileName().Replace(".", ""));
		// The single-page release script from the program's folder.
		IReleaseScript script = Jobs.ReleaseScripts.First(r => r.GetType().Assembly.GetName().Name == "Galtarix.Eclipse.AdvancedSinglePageRelease");
		Jobs.SetCurrentReleaseScript(script.Name);
		// The script's default settings, stored in the job as its setup stores them.
		using (var stream = new MemoryStream())
		{
			((IReleaseScript)Activator.CreateInstance(script.GetType())).SerializeSettings(stream);
			Jobs.CurrentJob.CurrentReleaseScriptData.Settings = Encoding.UTF8.GetString(stream.ToArray());
		}
	}

	// The export runs in the background export process; its status comes back over IPC when the
	// process posts its message to the main form.
	[Fact]
	public void BatchIsExportedIntoFilesByTheBackgroundProcessUnderTheDemoLicence()
	{
		Assert.Equal(EclipseLicenseLevel.Demo, ToolkitManager.GetLicenseLevel(true));
		env.ScanPages(2);
		ReleaseManager.ReleaseStopEventArgs result = env.Export(true);
		Assert.Null(result.Exception);
		Assert.Equal(ReleaseResult.Succeeded, result.Result);
		string output = Path.Combine(env.Root, "Desktop", "My Scanned Documents");
		// One image file a page, beside the batch's index files.
		Assert.Equal(2, Directory.GetFiles(output, "*", SearchOption.AllDirectories)
			.Count(f => Path.GetExtension(f).Equals(".tiff", StringComparison.OrdinalIgnoreCase)));
	}

	// A new job's release script, never set up, has no stored settings: it releases the batch into
	// its default folder, "My Scanned Documents" on the desktop: a TIFF a document, and its index.
	[Fact]
	public void NewJobsScriptThatWasNeverSetUpReleasesToTheDesktop()
	{
		env.NewJob("Export " + Path.GetRandomFileName().Replace(".", ""));
		env.ScanPages(3);
		string output = Path.Combine(env.Root, "Desktop", "My Scanned Documents");
		string[] before = Directory.Exists(output) ? Directory.GetFiles(output) : new string[0];

		ReleaseManager.ReleaseStopEventArgs result = env.Export(false);

		Assert.Null(result.Exception);
		string[] released = Directory.GetFiles(output).Except(before).ToArray();
		using (BitMiracle.LibTiff.Classic.Tiff tiff = BitMiracle.LibTiff.Classic.Tiff.Open(released.Single(f => f.EndsWith(".TIFF")), "r"))
			Assert.Equal(3, tiff.NumberOfDirectories());
		// The other tests count the files of this folder.
		Array.ForEach(released, File.Delete);
	}

	// From the main window: the script is chosen for the job, its setup dialog gets an output
	// folder (001 also PDF as its file type), and a batch of two documents is exported with it.
	[Theory]
	// 001: a PDF per document, the batch header and the index file; 002: a TIFF per page and the
	// same two; 003: the import file and a TIFF per document.
	[InlineData("Galtarix.Eclipse.AdvancedMultiPagesRelease", "txtReleasePath", "*.PDF", 2, 4)]
	[InlineData("Galtarix.Eclipse.AdvancedSinglePageRelease", "txtReleasePath", "*.TIFF", 3, 5)]
	[InlineData("Galtarix.Eclipse.AscentCaptureRelease", "txtXMLOutputFolder", "KE-*.XML", 1, 3)]
	public void ChosenScriptIsSetUpAndExportsABatchOfTwoDocuments(string assembly, string folderBox, string files, int count, int total)
	{
		string output = Path.Combine(env.Root, Path.GetRandomFileName());
		Jobs.SetCurrentReleaseScript(Jobs.ReleaseScripts.Single(r => r.GetType().Assembly.GetName().Name == assembly).Name);
		env.Dialog = form =>
		{
			// Mono's Controls.Find fails on a control without a name, as the forms' labels are.
			Control Find(string name) => TestEnvironment.Descendants(form).First(c => c.Name == name);
			Find(folderBox).Text = output;
			if (files == "*.PDF")
			{
				var fileType = (ComboBoxEdit)Find("cboImageFileType");
				fileType.SelectedIndex = fileType.Properties.Items.IndexOf(Jobs.Exporters.Single(x => x.Id == new Guid("{2B1F36CB-D295-45c4-85CB-11D743DFDBE4}")).Name);
			}
			((IButtonControl)Find("btnOK")).PerformClick();
		};
		Jobs.SetupCurrentReleaseScript();
		Assert.Null(env.Dialog);
		env.ScanPages(2);
		Jobs.NewDocument();
		env.ScanPages(1);

		ReleaseManager.ReleaseStopEventArgs result = env.Export(false);

		Assert.Null(result.Exception);
		Assert.Equal(count, Directory.GetFiles(output, files, SearchOption.AllDirectories).Length);
		Assert.Equal(total, Directory.GetFiles(output, "*", SearchOption.AllDirectories).Length);
	}

	[Fact]
	public void DemoLicenceRefusesABatchOfMoreThanTenDocuments()
	{
		env.ScanPages(1);
		for (int i = 0; i < 10; i++)
			Jobs.NewDocument();
		Assert.Equal(11, Jobs.CurrentBatch.DocumentCount);
		ReleaseManager.ReleaseStopEventArgs result = env.Export(false);
		Assert.Equal(ReleaseResult.Failed, result.Result);
		Assert.Equal((int)BatchExceptionEnum.ExceedsMaxLimit, ((EclipseCommonException)result.Exception).ErrorCode);
	}

	// The background export process starts the next queued batch only while IsExporting is false
	// (010 Program), so a batch that ExportAsync takes counts as exporting before its worker runs.
	[Fact]
	public void BatchTakenForExportCountsAsExportingAtOnce()
	{
		var task = new RemoteExportTask();
		task.Queue(new ExportRequest(new ExportDataItem("No such job", "Batch"), env.Root, EclipseLicenseLevel.Demo, new ExportLicenseData(), null));
		task.ExportAsync();
		Assert.True(task.IsExporting);
		TestEnvironment.Pump(() => !task.IsExporting);
	}

	/// <summary>Kills the helper process behind a process object of the managers and waits for its end.</summary>
	static void Kill(object process)
	{
		var helper = (Process)process.GetType().GetField("m_oProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(process);
		helper.Kill();
		helper.WaitForExit();
	}

	// While a thread starts or stops helper processes (holding the manager), another thread that
	// obtains one waits instead of reading the queue beside it.
	[Fact]
	public void ObtainingAProcessWaitsWhileTheManagerStartsOrStopsProcesses()
	{
		var pdf = RemotePDFCompressionProcessManager.GetInstance();
		var export = RemoteExportManager.GetInstance();
		foreach (object manager in new object[] { pdf, export })
		{
			Task<object> obtain;
			lock (manager)
			{
				obtain = Task.Run(() => manager == pdf ? (object)pdf.ObtainProcess() : export.ObtainProcess());
				Assert.False(obtain.Wait(500));
			}
			Assert.NotNull(obtain.Result);
		}
	}

	// The compression process has died: a thread that obtains one while another starts processes
	// leaves the manager's count alone, and then gets one new live process.
	[Fact]
	public void ProcessObtainedAfterTheCompressionProcessDiedWaitsForTheThreadStartingProcesses()
	{
		var pdf = RemotePDFCompressionProcessManager.GetInstance();
		Kill(pdf.ObtainProcess());
		Task<RemotePDFCompressionProcess> obtain;
		lock (pdf)
		{
			obtain = Task.Run(() => pdf.ObtainProcess());
			Thread.Sleep(500);
			Assert.Equal(1, pdf.ProcessesCount);
		}
		Assert.False(obtain.Result.IsProcessExited());
		Assert.Equal(1, pdf.ProcessesCount);
	}

	// The compression process has died while a second one started later runs and holds the
	// compression channel: the process obtained then is started anew and runs.
	[Fact]
	public void ProcessObtainedAfterTheCompressionProcessDiedBesideAnotherOneRuns()
	{
		var pdf = RemotePDFCompressionProcessManager.GetInstance();
		Kill(pdf.ObtainProcess());
		pdf.StartProcesses(2);
		Thread.Sleep(2000);
		RemotePDFCompressionProcess process = pdf.ObtainProcess();
		Thread.Sleep(2000);
		Assert.False(process.IsProcessExited());
	}

	// A second ExportAsync before the first run's worker has started waits for that run instead
	// of calling RunWorkerAsync on the busy worker, which threw and lost the taken request.
	[Fact]
	public void SecondExportBeforeTheWorkerStartsWaitsForTheFirst()
	{
		var task = new RemoteExportTask();
		task.Queue(new ExportRequest(new ExportDataItem("No such job", "First"), env.Root, EclipseLicenseLevel.Demo, new ExportLicenseData(), null));
		task.Queue(new ExportRequest(new ExportDataItem("No such job", "Second"), env.Root, EclipseLicenseLevel.Demo, new ExportLicenseData(), null));
		task.ExportAsync();
		task.ExportAsync();
		TestEnvironment.Pump(() => !task.IsExporting);
	}

	// The user cancels the batch being exported and queues another export before the export looks
	// at the cancel: the cancelled batch stops all the same.
	[Fact]
	public void CancelledBatchStopsThoughAnotherExportIsQueuedBeforeItLooks()
	{
		env.ScanPages(2);
		string output = Path.Combine(env.Root, "Desktop", "My Scanned Documents");
		string[] before = Directory.Exists(output) ? Directory.GetFiles(output, "*", SearchOption.AllDirectories) : new string[0];
		ReleaseManager manager = ReleaseManager.GetInstance();
		var results = new System.Collections.Generic.List<ReleaseResult>();
		EventHandler<ReleaseManager.ReleaseStopEventArgs> onStopped = (s, e) => results.Add(e.Result);
		EventHandler<ReleaseManager.ReleaseEventArgs> onStarted = null;
		onStarted = (s, e) =>
		{
			manager.ReleaseBatchStarted -= onStarted;
			manager.Cancel();
			IReleaseScript script = (IReleaseScript)Activator.CreateInstance(Jobs.ReleaseScripts.Single(r => r.Id == e.Batch.OfJob.Profile.CurrentReleaseScriptId).GetType());
			manager.Export(e.ExportItem, e.Batch, script, Jobs.Exporters, e.Batch.OfJob.IndexFields, new System.Collections.Generic.Dictionary<string, string>());
		};
		manager.ReleaseBatchStarted += onStarted;
		manager.ReleaseBatchStopped += onStopped;
		try
		{
			env.Export(false);
			TestEnvironment.Pump(() => results.Count == 2);
			Assert.Equal(ReleaseResult.Cancelled, results[0]);
		}
		finally
		{
			manager.ReleaseBatchStarted -= onStarted;
			manager.ReleaseBatchStopped -= onStopped;
			Array.ForEach(Directory.GetFiles(output, "*", SearchOption.AllDirectories).Except(before).ToArray(), File.Delete);
		}
	}
}
