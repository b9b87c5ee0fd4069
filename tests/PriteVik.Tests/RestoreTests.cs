/*
 * Builds a standalone environment once per test class in a throwaway folder and restores the
 * predefined items into it. The tests then read the restored jobs back through storage. The
 * fixture doubles as the main form the tools report to, and it tears everything down in reverse
 * order.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.Tools;
using PriteVik;
using Xunit;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using MultiPageSettings = Galtarix.Eclipse.AdvancedMultiPagesRelease.ReleaseSettings;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;

/// <summary>
/// A first start of the standalone program as 047 makes it: the Toolkit, the settings and storage
/// in a new data folder, the tools, the viewers and the scan manager; then the predefined scan
/// profiles, job templates and jobs are restored as the main form does on its first launch.
/// </summary>
public class RestoreFixture : IMainForm, IDisposable
{
	/// <summary>
	/// A new folder per fixture instance, so two test classes never share jobs or storage.
	/// </summary>
	public readonly string Root = Path.Combine(Path.GetTempPath(), "pritevik-" + Guid.NewGuid().ToString("N"));
	readonly Form form = new Form();

	public RestoreFixture()
	{
		Directory.CreateDirectory(Root);
		// This must be set before the toolkit and storage start, so the native store file lands
		// under Root.
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(Root, "store"));
		// A fresh name on every run keeps this run apart from any earlier one.
		ToolkitManager.ApplicationName = "PriteVik Test " + Guid.NewGuid().ToString("N");
		ToolkitManager.CallerId = "Express";
		ToolkitManager.InitializeToolkit();
		Func<string, string> dir = name => Path.Combine(Root, name);
		// Root stands in for several folders, and each job-related folder gets its own subfolder.
		AppSettingsManager settings = AppSettingsManager.CreateInstance("user", dir("Jobs"), dir("Batches"), dir("Templates"), dir("Profiles"), Root,
			dir("Roles"), Root, Root, RoleType.Standalone, string.Empty, dir("Scripts"));
		Storage.Init(AppMode.Standalone, settings, "user");
		EclipseToolsManager tools = EclipseToolsManager.GetInstance();
		tools.Initialize(this);
		// Reading Handle creates the window before the viewers and scan manager are initialised.
		_ = form.Handle;
		EclipseViewersManager.GetInstance().Initialize(settings);
		EclipseScanManager.GetInstance().Initialize(LogManager.GetInstance(), tools, settings, UndoRedoManager.GetInstance());

		// Passing true is the first-launch mode; the edit test shows it leaves an existing job
		// alone.
		RestoreFacade.RestorePredefineProfiles(true);
		RestoreFacade.RestorePredefinedJobTemplates(true);
		RestoreFacade.RestorePredefinedJobs(true);
	}

	public Form GetMainForm() => form;

	/// <summary>
	/// Any exception sent to the main form is rethrown, so it fails the test instead of waiting on
	/// a dialog.
	/// </summary>
	public DialogResult ShowException(object source, Exception e) => throw e;

	/// <summary>
	/// Shutdown runs in reverse of startup. A file still held open makes the delete throw
	/// IOException, which is ignored so teardown still completes.
	/// </summary>
	public void Dispose()
	{
		EclipseScanManager.GetInstance().Exit();
		Storage.Terminate();
		ToolkitManager.TerminateToolkit();
		form.Dispose();
		try
		{
			Directory.Delete(Root, true);
		}
		catch (IOException)
		{
		}
	}
}

public class RestoreTests : IClassFixture<RestoreFixture>
{
	public RestoreTests(RestoreFixture fixture)
	{
	}

	/// <summary>
	/// Reads the job's header straight from storage, so the test sees what was saved rather than a
	/// cached object.
	/// </summary>
	static JobHeader Header(string job)
	{
		var args = new JobMetaDataArgs(job, false) { Type = JobMetaData.Header };
		using (Stream stream = Storage.GetJob(StorageMode.Auto).GetJobMetaData(args))
			return JobHeader.Load(job, stream, true);
	}

	[Fact]
	public void PredefinedJobsAndTemplatesAreInTheJobsListWithTheirReleaseSettings()
	{
		IJobStorage jobs = Storage.GetJob(StorageMode.Auto);
		// Sorted, so the check does not depend on storage order.
		Assert.Equal(new[] { PredefinedJob.PatientRecords, PredefinedJob.ScanToDesktop, PredefinedJob.ScanToSharePoint }, jobs.GetJobNames(false).OrderBy(name => name));
		// With true, the list holds four names, one more than the three jobs.
		Assert.Equal(4, jobs.GetJobNames(true).Count);

		// The multi-page release script reads the settings the restore wrote.
		DiskJob patients = DiskJob.Load(PredefinedJob.PatientRecords, false, null, true);
		Assert.Equal(3, patients.IndexFields.Length);
		string xml = patients.GetReleaseScriptData(new Guid("{9AC3FD0C-5753-42fc-907A-587948AC9585}")).Settings;
		MultiPageSettings settings = Serialization.Read<MultiPageSettings>(new MemoryStream(Encoding.UTF8.GetBytes(xml)));
		// IndexValue2 comes before IndexValue1, which is why the name test expects the second
		// value first.
		Assert.Equal(@"{Batch Name}\{IndexValue2} - {IndexValue1}", settings.DocumentFileName);
	}

	[Fact]
	public void FirstLaunchKeepsAnEditedJobWhileARestoreRebuildsIt()
	{
		DiskJob job = DiskJob.Load(PredefinedJob.ScanToDesktop, false, null, true);
		job.Header.NextBatchName = "edited";
		job.Save(PredefinedJob.ScanToDesktop, false);

		RestoreFacade.RestorePredefinedJobs(true);
		// The true restore skipped the job because it already existed, so the edit is still there.
		Assert.Equal("edited", Header(PredefinedJob.ScanToDesktop).NextBatchName);

		// A false restore rewrites the job from its predefined state and resets NextBatchName.
		// This also leaves the job restored for the other tests sharing this fixture.
		RestoreFacade.RestorePredefinedJobs(false);
		Assert.Equal("batch002", Header(PredefinedJob.ScanToDesktop).NextBatchName);
	}
}
