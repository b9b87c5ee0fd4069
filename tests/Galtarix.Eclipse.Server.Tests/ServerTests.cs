/*
 * Runs the main program as a client of a server host started on this machine, and checks batch
 * sharing, locking, reconnection and version checks between two clients. ServerFixture records the
 * installation settings in a store under a fresh temp folder, starts the host under mono-service
 * and waits for port 8731 before the TestEnvironment base starts the main program on that folder.
 * xUnit builds one fixture per test class, and the host process and folder live in static fields,
 * so every test shares them. A test that stops the host must start it again. Second clients come
 * from Connect and are disconnected in each test's finally block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Remote;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.JobsManagement;
using Xunit;
using ZalnoNo;

/// <summary>
/// A client-server installation on this machine: the installation settings, the server's host
/// program (bin/Galtarix.Eclipse.Server.Host.exe under mono-service) on its own data folder, and
/// the main program's start (the jobs tests' TestEnvironment) as a client of it.
/// </summary>
public class ServerFixture : TestEnvironment, IDisposable
{
	/// <summary>
	/// The assembly version, passed by tests as the second client's version so that it matches what
	/// the server accepts.
	/// </summary>
	public readonly string Version = typeof(ServerFixture).Assembly.GetName().Version.ToString();
	/// <summary>
	/// Static because Install runs inside the base-constructor argument, before any instance field
	/// exists, and StopHost and StartHost are called without an instance.
	/// </summary>
	static Process host;
	static string root;

	/// <summary>
	/// Install runs before the base constructor, so the settings and the running host exist before
	/// TestEnvironment starts the main program. The folder name is "server-" plus 32 hex digits,
	/// unique for each fixture.
	/// </summary>
	public ServerFixture() : base(Install(Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N"))))
	{
	}

	/// <summary>What the installer records for a client-server installation, in the store the program reads; then the server's start.</summary>
	static string Install(string folder)
	{
		// Set first because StartHost reads root for the lock file path.
		root = folder;
		Directory.CreateDirectory(root);
		// Set before the config writes below so they land in this folder's store. The host started
		// later inherits this process's environment, so it reads the same store.
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(root, "store"));
		const string express = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Galtarix Express";
		KCIOConfigParam.SetConfigParamStr(express, "InstallType", "CLIENTSERVER");
		KCIOConfigParam.SetConfigParamStr(express, "SharedElementServer", "localhost");
		KCIOConfigParam.SetConfigParamStr(express, "ServerDatabase", Path.Combine(root, "data"));
		StartHost();
		return root;
	}

	public static void StartHost()
	{
		// The host executable is expected next to the test assembly and is started with that
		// folder as its working directory.
		string bin = Path.GetDirectoryName(typeof(ServerFixture).Assembly.Location);
		// The lock file lives in the fixture's own folder, and --no-daemon keeps mono-service in
		// the foreground, so the Process handle kept in host is the one StopHost ends.
		var start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + Path.Combine(root, "lock") + " Galtarix.Eclipse.Server.Host.exe")
			{ WorkingDirectory = bin, UseShellExecute = false };
		// MONO_IOMAP=all makes Mono ignore case and path-separator differences in file paths.
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		host = Process.Start(start);
		// The client service opens last.
		DateTime end = DateTime.Now.AddSeconds(120);
		// Polls every 500 ms for up to 120 s, failing early if the host process exits, because a
		// listening port is the only sign that the host is ready.
		while (!Listening(8731))
		{
			Assert.False(host.HasExited || DateTime.Now > end, "the server did not start");
			Thread.Sleep(500);
		}
	}

	/// <summary>
	/// kill with no signal option sends SIGTERM. If the host has not exited 30 s later, it is
	/// killed outright.
	/// </summary>
	public static void StopHost()
	{
		// The service ends on SIGTERM, as mono-service's documentation says.
		Process.Start("kill", host.Id.ToString()).WaitForExit();
		if (!host.WaitForExit(30000))
			host.Kill();
	}

	/// <summary>
	/// The TcpClient constructor connects at once, and the using block closes that connection
	/// immediately. A refused connection raises SocketException and counts as not listening.
	/// </summary>
	static bool Listening(int port)
	{
		try
		{
			using (new TcpClient("localhost", port))
				return true;
		}
		catch (SocketException)
		{
			return false;
		}
	}

	/// <summary>A second client: another user's connection to the same server.</summary>
	public Connection Connect(string user, string version)
	{
		var connection = new Connection(Galtarix.Eclipse.Toolkit.Utils.GetServerName(), 10000d);
		// A computer name that differs from the main program's station. The version is a parameter
		// so that tests can offer a mismatched one.
		connection.Connect(new Client { UserName = user, ComputerName = "second-station", Version = version });
		return connection;
	}

	/// <summary>
	/// 'new' hides the base Dispose, and because this class lists IDisposable again, xUnit's
	/// interface call reaches this method. The host is stopped in finally even if the base throws,
	/// and an IOException while deleting the folder is swallowed so that leftovers do not fail
	/// teardown.
	/// </summary>
	public new void Dispose()
	{
		try
		{
			base.Dispose();
		}
		finally
		{
			StopHost();
			try
			{
				Directory.Delete(Root, true);
			}
			catch (IOException)
			{
			}
		}
	}
}

public partial class ServerTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public ServerTests(ServerFixture server)
	{
		this.server = server;
	}

	/// <summary>The folder of a job's batches on the server, from the job's header.</summary>
	static string BatchesPath(string job)
	{
		// Reads only the job's header metadata. Its JobsBatchesPath, combined with the job name,
		// gives the server-side batches folder.
		var args = new JobMetaDataArgs(job, false) { Type = JobMetaData.Header };
		using (Stream stream = Storage.GetJob(StorageMode.Auto).GetJobMetaData(args))
			return Paths.JobBatchesPath(JobHeader.Load(job, stream, true).JobsBatchesPath, job);
	}

	static EclipseCommonException Fault(Action call)
	{
		// ThrowsAny also accepts FaultException subclasses. The fault is converted back to the
		// program's exception so that tests can compare ErrorCode.
		return ExceptionFactory.CreateException(Assert.ThrowsAny<FaultException>(call));
	}

	[Fact]
	public void MainProgramScansABatchFromAFolderIntoAServerJobThatTheSecondClientSees()
	{
		// The second client subscribes and registers its callbacks before the batch exists, so the
		// update cannot be missed.
		Connection second = server.Connect("second", server.Version);
		try
		{
			BatchCallBackArgs updated = null;
			second.BatchUpdated += (s, e) => updated = e;
			second.RegisterCallBacks();

			JobsManager jobs = server.Jobs;
			jobs.RefreshJobsList();
			Assert.Contains(jobs.JobsList, j => j.Name == "Patient Records");
			jobs.OpenJob("Patient Records");
			jobs.NewBatch(true);
			string name = jobs.CurrentBatch.Name;
			server.ScanPages(2);
			// The main window's Close command: the batch is saved, closed and handed to the server's workflow.
			Assert.Equal(name, jobs.ProcessBatchWorkflow().BatchName);

			// Waits for the update about this batch, not about any other, before reading its
			// header through the second client.
			TestEnvironment.Pump(() => updated != null && updated.Batch.BatchName == name);
			BatchHeader header = second.BatchService.GetBatchHeaders(second.ID, "Patient Records").Single(h => h.BatchName == name);
			Assert.Equal(2, header.PageCount);
		}
		finally
		{
			// Disconnecting in finally keeps a failed test from leaving a second connection on the
			// shared server.
			second.Disconnect();
		}
	}

	[Fact]
	public void BatchMadeByOneClientReachesTheSecondByCallbackAndList()
	{
		Connection second = server.Connect("second", server.Version);
		try
		{
			BatchCallBackArgs created = null;
			second.BatchCreated += (s, e) => created = e;
			second.RegisterCallBacks();

			// Example batch name: "cb" followed by six hex digits, which is unique enough to pick
			// this batch out of the shared job.
			string name = "cb" + Guid.NewGuid().ToString("N").Substring(0, 6);
			Storage.GetBatch(StorageMode.Auto).New("Scan to Desktop", BatchesPath("Scan to Desktop"), name);

			// The callback arrives on another thread, so the test polls every 100 ms for up to 30
			// s.
			DateTime end = DateTime.Now.AddSeconds(30);
			while (created == null && DateTime.Now < end)
				Thread.Sleep(100);
			Assert.NotNull(created);
			Assert.Equal(name, created.Batch.BatchName);
			// The owner is the main client's user, not "second", which shows the callback carries
			// the creator's identity.
			Assert.Equal("user", created.Batch.Owner);
			Assert.Contains(second.BatchService.GetBatchHeaders(second.ID, "Scan to Desktop"), h => h.BatchName == name);
		}
		finally
		{
			second.Disconnect();
		}
	}

	[Fact]
	public void BatchOpenedByOneClientIsLockedForTheOtherUntilClosed()
	{
		const string job = "Scan to SharePoint";
		string name = "lk" + Guid.NewGuid().ToString("N").Substring(0, 6);
		IBatchStorage batches = Storage.GetBatch(StorageMode.Auto);
		// The path is computed before New so that Open and Close can address the batch New creates
		// there.
		string path = Paths.GetBatchPath(BatchesPath(job), name);
		batches.New(job, BatchesPath(job), name);
		// Opened by the main client with its own station id, so the batch is now locked to that
		// client.
		Assert.True(batches.Open(job, path, "user", Galtarix.VRS.UI.Common.Tools.Utilities.GetStationID()).Locked);

		// A scanned page of the locked batch goes to the server in one buffered message.
		byte[] page = new byte[300000];
		// Seed 1 makes the 300000 bytes the same on every run. The saved image must come back byte
		// for byte.
		new Random(1).NextBytes(page);
		string scanned = Path.Combine(server.Root, name + ".tif");
		File.WriteAllBytes(scanned, page);
		Storage.GetImage(StorageMode.Auto).SavePageImage(scanned, job, path, "Page0001.tif", true, PageMetaData.Output);
		Assert.Equal(page, File.ReadAllBytes(Paths.PageImagePath(path, "Page0001.tif", PageMetaData.Output, ShortPathConversion.Off)));

		Connection second = server.Connect("second", server.Version);
		try
		{
			// While the main client holds the lock, the second client's Open must fault with the
			// locked-by-other-user code, and the message must name the batch.
			EclipseCommonException refused = Fault(() => second.BatchService.Open(second.ID, job, path));
			Assert.Equal((int)BatchExceptionEnum.BatchDataAccessExceptionBatchLockedByOtherUser, refused.ErrorCode);
			Assert.Contains(name, refused.Message);

			// Once the main client closes the batch, the same Open succeeds and the lock passes to
			// "second".
			batches.Close(job, path, false);
			BatchHeader opened = second.BatchService.Open(second.ID, job, path);
			Assert.True(opened.Locked);
			Assert.Equal("second", opened.Owner);
		}
		finally
		{
			second.Disconnect();
		}
	}

	[Fact]
	public void ConnectionDropsWhenTheHostStopsAndRecoversWhenItStartsAgain()
	{
		Connection connection = Storage.Connection;
		ConnectionRecoveredArgs recovered = null;
		// Subscribed before the host stops, so the recovery event cannot fire unobserved.
		connection.ConnectionRecovered += (s, e) => recovered = e;
		FindNextBatchOptions options = new FindNextBatchOptions { JobName = "Scan to Desktop" };
		server.Jobs.NextBatchWorkflow(options);
		ServerFixture.StopHost();
		// The keep-alive ping finds the server gone: the connection faults and retries.
		DateTime end = DateTime.Now.AddSeconds(60);
		// Waits up to 60 s for the connection to leave Connected once the host is gone.
		while (connection.State == ConnectionState.Connected && DateTime.Now < end)
			Thread.Sleep(100);
		Assert.NotEqual(ConnectionState.Connected, connection.State);

		// Restarting also restores the shared host for the tests that run after this one.
		ServerFixture.StartHost();
		end = DateTime.Now.AddSeconds(60);
		while (recovered == null && DateTime.Now < end)
			Thread.Sleep(100);
		Assert.NotNull(recovered);
		Assert.Equal(ConnectionState.Connected, connection.State);
		Assert.Contains("Scan to Desktop", Storage.GetJob(StorageMode.Auto).GetJobNames(false));
		// The workflow answers on the recovered connection too.
		server.Jobs.NextBatchWorkflow(options);
	}

	[Fact]
	public void ClientOfAnotherMajorOrMinorVersionIsRefusedAtConnect()
	{
		Version version = new Version(server.Version);
		EclipseCommonException refused = Fault(() => server.Connect("old", new Version(version.Major, version.Minor + 1, 0, 0).ToString()));
		Assert.Equal((int)GeneralExceptionEnum.IncompatibleVersions, refused.ErrorCode);

		// Only major and minor count.
		server.Connect("newer build", new Version(version.Major, version.Minor, version.Build + 1, 0).ToString()).Disconnect();
	}

	[Fact]
	public void BatchOfAJobIsStillFoundNextAfterATemplateOfTheSameNameIsDeleted()
	{
		JobsManager jobs = server.Jobs;
		// A random name, so the job and its template are new on every run.
		string job = "Twin " + Path.GetRandomFileName().Replace(".", "");
		AsStation(RoleType.Indexer, () =>
		{
			server.NewJob(job);
			server.ScanPages(1);
			jobs.CloseBatch(true, true, false, false);
			jobs.SaveCurrentJobAsTemplate(job, false);
			jobs.DeleteJobTemplate(job);
		});
		// After the template of the same name is deleted, the job's batch is still found in the
		// READY state.
		Assert.NotNull(jobs.NextBatchWorkflow(new FindNextBatchOptions { JobName = job, States = { BatchHeaderState.READY } }));
	}

	[Fact]
	public void NextBatchSearchAndTheRemovalOfAJobAtOnceBothFinish()
	{
		// The server's registry of jobs, made in this process on the server's jobs as the host makes it.
		const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		// Loads the server library from the test folder and drives its DataManager in this process
		// through reflection on private members.
		Assembly host = Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(ServerFixture).Assembly.Location), "Galtarix.Eclipse.Server.dll"));
		Type type = host.GetType("Galtarix.Eclipse.Server.Instance.DataManager");
		// true lets Activator use a non-public constructor.
		object data = Activator.CreateInstance(type, true);
		Func<string, object> field = name => type.GetField(name, all).GetValue(data);
		// A batch of the job in the table the search looks in, as the job's batch events put it there.
		((System.Data.DataTable)field("m_tblAllBatches")).Rows.Add(DateTime.Now, "Scan to Desktop", BatchHeaderState.Scan, "", false, false, "", "batch");
		object connection = Activator.CreateInstance(host.GetType("Galtarix.Eclipse.Server.Instance.ConnectionInfo"), all, null, new object[] { new Client { UserName = "user" } }, null);
		var options = new FindNextBatchOptions { JobName = "Scan to Desktop", States = { BatchHeaderState.READY } };
		object list = field("m_JobDataListLock");
		// The lock inside the job-list wrapper, which the remove thread takes directly.
		var listLock = (ReaderWriterLockSlim)list.GetType().GetField("m_lock", all).GetValue(list);

		// The job's removal holds the job list when the search starts, and clears the job's rows once the search waits.
		var search = new Thread(() => type.GetMethod("FindNextBatch").Invoke(data, new[] { connection, options })) { IsBackground = true };
		var remove = new Thread(() =>
		{
			// Takes the write lock before starting the search, then waits until the search is
			// queued as a reader, so the removal runs while the search waits for the lock.
			listLock.EnterWriteLock();
			search.Start();
			while (listLock.WaitingReadCount == 0)
				Thread.Sleep(10);
			type.GetMethod("RemoveJobData").Invoke(data, new object[] { "Scan to Desktop", false });
			listLock.ExitWriteLock();
		}) { IsBackground = true };
		remove.Start();
		// Each Join waits up to 30 s. && skips the search Join if the remove thread did not
		// finish.
		Assert.True(remove.Join(30000) && search.Join(30000));
	}
}
