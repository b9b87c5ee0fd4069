using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.JobsManagement;
using Xunit;

/// <summary>
/// The program on the folders of a standalone installation, where the background export process,
/// which reads its settings from there, finds the jobs.
/// </summary>
public class InstalledEnvironment : TestEnvironment
{
	public InstalledEnvironment()
		: base(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galtarix", "Galtarix Express 3.3"))
	{
	}
}

[CollectionDefinition("Background")]
public class BackgroundCollection : ICollectionFixture<InstalledEnvironment>
{
}

[Collection("Background")]
public class BackgroundExportTests
{
	readonly TestEnvironment env;

	public BackgroundExportTests(InstalledEnvironment env) => this.env = env;

	[Fact]
	public void ABatchIsExportedByTheBackgroundProcessAndItsStatusComesBack()
	{
		string jobName = "Background " + Path.GetRandomFileName().Replace(".", "");
		DiskJob job = env.NewJob(jobName);
		Assert.True(job.Profile.IsBackgroundExport);
		IReleaseScript script = env.Jobs.ReleaseScripts.First(r => r.GetType().Assembly.GetName().Name == "Galtarix.Eclipse.AdvancedSinglePageRelease");
		env.Jobs.SetCurrentReleaseScript(script.Name);
		// The job keeps the script's settings as its setup stores them: here its defaults, to the desktop.
		using (var settings = new MemoryStream())
		{
			((IReleaseScript)Activator.CreateInstance(script.GetType())).SerializeSettings(settings);
			job.CurrentReleaseScriptData.Settings = Encoding.UTF8.GetString(settings.ToArray());
		}
		env.ScanPages(2);
		string batch = env.Jobs.CurrentBatch.Name;
		string output = Path.Combine(env.Root, "Desktop", "My Scanned Documents");
		if (Directory.Exists(output))
			Directory.Delete(output, true);

		bool fromProcess = false;
		// The main form reads the status the export process posted (047 MainForm.WndProc, message 8888).
		EventHandler<ReleaseManager.ReleaseStopEventArgs> onStopped = (s, e) => fromProcess = new StackTrace().ToString().Contains("UpdateExportedBatchStatus");
		ReleaseManager.GetInstance().ReleaseBatchStopped += onStopped;
		ReleaseManager.ReleaseStopEventArgs stopped;
		try
		{
			stopped = env.Export(true);
		}
		finally
		{
			ReleaseManager.GetInstance().ReleaseBatchStopped -= onStopped;
		}
		Assert.Null(stopped.Exception);
		Assert.Equal(ReleaseResult.Succeeded, stopped.Result);
		Assert.True(fromProcess);
		Assert.Equal(2, Directory.GetFiles(output, batch + "_*.TIFF").Length);
		Assert.False(RemoteExportManager.GetInstance().ObtainProcess().IsProcessExited());
		env.Jobs.CloseJob();
		Storage.GetJob(StorageMode.Local).DeleteJob(jobName, job.JobBatchesPath(), false);
	}
}

/// <summary>The export process's command line and its watch of the program that started it.</summary>
public class ExportProcessTests
{
	static Process Start(string arguments) => Process.Start(new ProcessStartInfo(
		Path.Combine(Path.GetDirectoryName(typeof(RemoteExportTask).Assembly.Location), "EvvoNorBackgroundExport.exe"), arguments) { UseShellExecute = false });

	[Fact]
	public void TheProcessServesItsExportTaskUntilThePartyThatStartedItEnds()
	{
		// A channel of its own name: the program's channel ("ipc", the Toolkit's VRS) may come after it.
		if (ChannelServices.GetChannel("export test") == null)
			ChannelServices.RegisterChannel(new IpcClientChannel(new System.Collections.Hashtable { ["name"] = "export test" }, null), false);
		string port = Guid.NewGuid().ToString(), uri = Guid.NewGuid().ToString();
		using (Process parent = Process.Start("sleep", "600"))
		using (Process export = Start($"{port} {uri} {parent.Id} 0"))
		{
			var task = (RemoteExportTask)Activator.GetObject(typeof(RemoteExportTask), $"ipc://{port}/{uri}");
			TestEnvironment.Pump(() =>
			{
				try
				{
					return !task.IsExportingOrQueued;
				}
				catch (RemotingException)
				{
					return false;
				}
			});
			System.Threading.Thread.Sleep(2000);
			Assert.False(export.HasExited);
			parent.Kill();
			Assert.True(export.WaitForExit(30000));
			Assert.Equal(0, export.ExitCode);
		}
	}

	[Fact]
	public void AParentProcessIdThatIsNoNumberEndsTheStart()
	{
		using (Process export = Start("port uri parent 0"))
		{
			Assert.True(export.WaitForExit(30000));
			Assert.Equal(1, export.ExitCode);
		}
	}
}
