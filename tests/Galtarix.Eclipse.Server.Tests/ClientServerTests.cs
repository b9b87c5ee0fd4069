using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseStorage.Remote;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Xunit;

// Two stations on one server: what one station leaves on the server, the other finds.
public partial class ServerTests
{
	[Fact]
	public void StationWithoutTheImagesOfAServerBatchShowsEveryPageFetchedFromTheServer()
	{
		const string job = "Scan to Desktop";
		JobsManager jobs = server.Jobs;
		jobs.RefreshJobsList();
		jobs.OpenJob(job);
		jobs.NewBatch(true);
		string name = jobs.CurrentBatch.Name, path = jobs.CurrentBatch.BatchPath;
		server.ScanPages(2);
		jobs.CloseBatch(true, true, false, false);

		// Another station's cache: none of the batch's images.
		Storage.GetBatch(StorageMode.Auto).Cleanup(job, path);
		jobs.OpenBatch(name);
		DiskPage[] pages = jobs.CurrentBatch.Documents.SelectMany(d => d.Pages).ToArray();
		Assert.Equal(2, pages.Length);
		// A thumbnail is decoded in the background, as the thumbnail view asks for it again.
		TestEnvironment.Pump(() => pages.All(page => page.GetThumbnail(100) != null));
		// The pages' thumbnails are on the server too.
		Assert.Equal(2, Directory.GetFiles(Paths.BatchThumbnailPath(path)).Length);
	}

	[Fact]
	public void BatchLockOfAStationThatWentAwayWithoutDisconnectingIsFreed()
	{
		const string job = "Patient Records";
		string name = "gone" + Guid.NewGuid().ToString("N").Substring(0, 6);
		// A station that stops its keep-alive pings, as one that was killed.
		var gone = new Connection(Galtarix.Eclipse.Toolkit.Utils.GetServerName(), TimeSpan.FromHours(1).TotalMilliseconds);
		gone.Connect(new Client { UserName = "gone", ComputerName = "gone-station", Version = server.Version });
		string path = Paths.GetBatchPath(BatchesPath(job), name);
		gone.BatchService.New(gone.ID, job, BatchesPath(job), name);
		Assert.True(gone.BatchService.Open(gone.ID, job, path).Locked);

		Func<BatchHeader> header = () => Storage.GetBatch(StorageMode.Auto).GetBatchHeaders(job, BatchesPath(job)).Single(h => h.BatchName == name);
		Assert.True(header().Locked);
		DateTime end = DateTime.Now.AddSeconds(90);
		while (header().Locked && DateTime.Now < end)
			System.Threading.Thread.Sleep(1000);
		Assert.False(header().Locked);
	}

	[Fact]
	public void AdministratorStationsPublishJobWritesTheNewIndexFieldIntoTheServersJob()
	{
		JobsManager jobs = server.Jobs;
		RoleType role = server.Settings.RoleType;
		string job = "Publish " + Path.GetRandomFileName().Replace(".", "");
		// Made on an indexer's station; then the station started with -role:administrator, the
		// one shown Menu > Publish, adds a field and publishes the job.
		server.Settings.RoleType = RoleType.Indexer;
		try
		{
			server.NewJob(job);
			server.Settings.RoleType = RoleType.Administrator;
			jobs.NewIndexField();
			jobs.SetCurrentIndexFieldLabel("Amount");
			jobs.SaveCurrentJob();
		}
		finally
		{
			server.Settings.RoleType = role;
		}
		Assert.Contains("Amount", File.ReadAllText(Path.Combine(server.Root, "data", "Jobs", job, "D", "Job.JobProfile")));
	}

	/// <summary>Runs a station's steps in its role; the fixture's role is given back after them.</summary>
	void AsStation(RoleType role, Action steps)
	{
		RoleType before = server.Settings.RoleType;
		server.Settings.RoleType = role;
		try
		{
			steps();
		}
		finally
		{
			server.Settings.RoleType = before;
		}
	}

	[Fact]
	public void StationOpeningABatchGetsTheFieldAnotherStationPublishedAndKeepsItsValue()
	{
		JobsManager jobs = server.Jobs;
		string job = "PO " + Path.GetRandomFileName().Replace(".", ""), name = null, path = null;
		IndexField field = new IndexField { Label = "PONumber" };
		// The job, with a one-page batch, made on an indexer's station; station B, an operator's, opens it.
		AsStation(RoleType.Indexer, () =>
		{
			server.NewJob(job);
			server.ScanPages(1);
			name = jobs.CurrentBatch.Name;
			path = jobs.CurrentBatch.BatchPath;
			jobs.CloseJob();
		});
		AsStation(RoleType.Operator, () =>
		{
			// Opening the job opens its last batch again, which B closes.
			jobs.OpenJob(job);
			jobs.CloseBatch(true, true, false, false);
		});
		// Station A, an administrator's, adds the field, publishes the job and keys the field's
		// value in the batch.
		AsStation(RoleType.Administrator, () =>
		{
			DiskJob a = DiskJob.Load(job, false, null, true);
			a.IndexFields = a.IndexFields.Concat(new[] { field }).ToArray();
			a.Save(job, false);
		});
		IBatchStorage batches = Storage.GetBatch(StorageMode.Auto);
		batches.Open(job, path, "a", "station-a");
		DocumentList documents = DocumentList.Load(batches.GetBatchMetaData(job, path, BatchMetaData.DocumentsProfile));
		documents.Documents[0].IndexValues.Add(field.Id, new IndexValueData(field.Id) { Value = "PO-88213" });
		batches.SaveBatchMetaData(job, path, documents.DocumentsProfileData, BatchMetaData.DocumentsProfile, TransactionInfo.Default);
		batches.Close(job, path, false);

		// B's idle auto-save of its session (every 30 s), then B opens the batch and closes it.
		AsStation(RoleType.Operator, () =>
		{
			jobs.SaveCurrentJobSession();
			jobs.OpenBatch(name);
			jobs.CloseBatch(true, true, false, false);
		});
		Assert.Contains("PO-88213", File.ReadAllText(Paths.BatchDocumentsProfileFullName(Paths.BatchDataPath(path))));
		Assert.Contains(jobs.CurrentJob.IndexFields, f => f.Label == "PONumber");
	}

	// The workflow refuses a batch whose added empty document lacks the required field: the
	// station reads the server's message from the fault, as it does the other services'.
	[Fact]
	public void WorkflowRefusalOfABatchReachesTheStationWithTheServersMessage()
	{
		JobsManager jobs = server.Jobs;
		jobs.RefreshJobsList();
		jobs.OpenJob("Scan to SharePoint");
		jobs.NewBatch(true);
		string name = jobs.CurrentBatch.Name;
		server.ScanPages(1);
		jobs.SetIndexValue(jobs.CurrentJob.IndexFields[0].Id, "one", 100, true);
		jobs.NewDocument();
		// The Close command: first to Indexed, then from Indexed to Validated, which checks the values.
		jobs.ProcessBatchWorkflow();
		jobs.OpenBatch(name);
		Assert.Equal("Index validation failed.", Assert.ThrowsAny<FaultException>(() => jobs.ProcessBatchWorkflow()).Message);
	}
}
