using System;
using System.IO;
using System.Linq;
using System.Text;
using Galtarix.Eclipse.AdvancedSinglePageRelease;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;

// Auto-export: a station started in the exporter role exports, in its own thread, the batches
// the workflow leaves pending export.
public partial class ServerTests
{
	[Fact]
	public void ExporterStationExportsABatchPendingExportByItself()
	{
		JobsManager jobs = server.Jobs;
		RoleType role = server.Settings.RoleType;
		string output = Path.Combine(server.Root, "export");
		// A job without index fields, so a closed batch goes straight to export, released with
		// the single-page script into a folder; set up from an indexer's station, the client role
		// that saves jobs.
		server.Settings.RoleType = RoleType.Indexer;
		server.NewJob("Auto " + Path.GetRandomFileName().Replace(".", ""));
		jobs.SetCurrentReleaseScript(jobs.ReleaseScripts.First(r => r is AdvancedReleaseScript).Name);
		using (var stream = new MemoryStream())
		{
			Serialization.Write(stream, new ReleaseSettings { Images_ReleasePath = output });
			jobs.CurrentJob.CurrentReleaseScriptData.Settings = Encoding.UTF8.GetString(stream.ToArray());
		}
		jobs.SaveCurrentJob();
		server.ScanPages(2);
		string name = jobs.CurrentBatch.Name;
		Assert.Equal(BatchHeaderState.PendingExport, jobs.ProcessBatchWorkflow().State);

		ReleaseManager.ReleaseStopEventArgs stopped = null;
		EventHandler<ReleaseManager.ReleaseStopEventArgs> onStopped = (s, e) => stopped = e;
		ReleaseManager releases = ReleaseManager.GetInstance();
		releases.ReleaseBatchStopped += onStopped;
		// The station's start with -role=exporter, then the ribbon's auto-export command.
		server.Settings.RoleType = RoleType.Exporter;
		server.Settings.AutoExport = true;
		try
		{
			releases.StartAutoExport();
			TestEnvironment.Pump(() => stopped != null);
		}
		finally
		{
			releases.StopAutoExport();
			releases.ReleaseBatchStopped -= onStopped;
			server.Settings.RoleType = role;
		}
		Assert.Equal(name, stopped.Batch.Name);
		Assert.Null(stopped.Exception);
		Assert.Equal(ReleaseResult.Succeeded, stopped.Result);
		Assert.Equal(2, Directory.GetFiles(output, "*.TIFF", SearchOption.AllDirectories).Length);
	}
}
