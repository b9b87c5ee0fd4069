using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.DataContract;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseStorage.Remote;
using Galtarix.Eclipse.EclipseStorage.Shared;
using Galtarix.Eclipse.EclipseTools;
using Xunit;
using ZalnoNo;

/// <summary>
/// A client-server installation on this machine: the installation settings, the server's host
/// program (bin/Galtarix.Eclipse.Server.Host.exe under mono-service) on its own data folder, and
/// the client's storage connected to it as the main program starts it.
/// </summary>
public class ServerFixture : IDisposable
{
	public readonly string Root = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N"));
	public readonly string Version = typeof(ServerFixture).Assembly.GetName().Version.ToString();
	readonly Process host;

	public ServerFixture()
	{
		Directory.CreateDirectory(Root);
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(Root, "store"));
		const string express = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Galtarix Express";
		KCIOConfigParam.SetConfigParamStr(express, "InstallType", "CLIENTSERVER");
		KCIOConfigParam.SetConfigParamStr(express, "SharedElementServer", "localhost");
		KCIOConfigParam.SetConfigParamStr(express, "ServerDatabase", Path.Combine(Root, "data"));

		string bin = Path.GetDirectoryName(typeof(ServerFixture).Assembly.Location);
		var start = new ProcessStartInfo("mono-service", "--no-daemon -l:" + Path.Combine(Root, "lock") + " Galtarix.Eclipse.Server.Host.exe")
			{ WorkingDirectory = bin, UseShellExecute = false };
		start.EnvironmentVariables["MONO_IOMAP"] = "all";
		host = Process.Start(start);
		// The client service opens last.
		DateTime end = DateTime.Now.AddSeconds(120);
		while (!Listening(8731))
		{
			Assert.False(host.HasExited || DateTime.Now > end, "the server did not start");
			Thread.Sleep(500);
		}

		Func<string, string> dir = name => Path.Combine(Root, "client", name);
		Storage.Init(AppMode.Client, new AppSettingsManager { JobsPath = dir("Jobs"), BatchesPath = dir("Batches"),
			JobTemplatesPath = dir("Templates"), ScanProfilesPath = dir("Profiles"), RolesPath = dir("Roles"),
			AppProfilePath = dir(""), AccessControlPath = dir(""), ScriptsPath = dir("Scripts"), ProductVersion = Version }, "first");
		Storage.RegisterCallBacks();
	}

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
		connection.Connect(new Client { UserName = user, ComputerName = "second-station", Version = version });
		return connection;
	}

	public void Dispose()
	{
		Storage.Terminate();
		// The service ends on SIGTERM, as mono-service's documentation says.
		Process.Start("kill", host.Id.ToString()).WaitForExit();
		if (!host.WaitForExit(30000))
			host.Kill();
		try
		{
			Directory.Delete(Root, true);
		}
		catch (IOException)
		{
		}
	}
}

public class ServerTests : IClassFixture<ServerFixture>
{
	readonly ServerFixture server;

	public ServerTests(ServerFixture server)
	{
		this.server = server;
	}

	/// <summary>The folder of a job's batches on the server, from the job's header.</summary>
	static string BatchesPath(string job)
	{
		var args = new JobMetaDataArgs(job, false) { Type = JobMetaData.Header };
		using (Stream stream = Storage.GetJob(StorageMode.Auto).GetJobMetaData(args))
			return Paths.JobBatchesPath(JobHeader.Load(job, stream, true).JobsBatchesPath, job);
	}

	static EclipseCommonException Fault(Action call)
	{
		return ExceptionFactory.CreateException(Assert.ThrowsAny<FaultException>(call));
	}

	[Fact]
	public void JobsListComesFromTheServerWithThePredefinedJobs()
	{
		var names = Storage.GetJob(StorageMode.Auto).GetJobNames(false);
		Assert.Contains("Scan to Desktop", names);
		Assert.Contains("Scan to SharePoint", names);
		Assert.Contains("Patient Records", names);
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

			string name = "cb" + Guid.NewGuid().ToString("N").Substring(0, 6);
			Storage.GetBatch(StorageMode.Auto).New("Scan to Desktop", BatchesPath("Scan to Desktop"), name);

			DateTime end = DateTime.Now.AddSeconds(30);
			while (created == null && DateTime.Now < end)
				Thread.Sleep(100);
			Assert.NotNull(created);
			Assert.Equal(name, created.Batch.BatchName);
			Assert.Equal("first", created.Batch.Owner);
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
		string path = Paths.GetBatchPath(BatchesPath(job), name);
		batches.New(job, BatchesPath(job), name);
		Assert.True(batches.Open(job, path, "first", Galtarix.VRS.UI.Common.Tools.Utilities.GetStationID()).Locked);

		// A scanned page of the locked batch goes to the server in one buffered message.
		byte[] page = new byte[300000];
		new Random(1).NextBytes(page);
		string scanned = Path.Combine(server.Root, name + ".tif");
		File.WriteAllBytes(scanned, page);
		Storage.GetImage(StorageMode.Auto).SavePageImage(scanned, job, path, "Page0001.tif", true, PageMetaData.Output);
		Assert.Equal(page, File.ReadAllBytes(Paths.PageImagePath(path, "Page0001.tif", PageMetaData.Output, ShortPathConversion.Off)));

		Connection second = server.Connect("second", server.Version);
		try
		{
			EclipseCommonException refused = Fault(() => second.BatchService.Open(second.ID, job, path));
			Assert.Equal((int)BatchExceptionEnum.BatchDataAccessExceptionBatchLockedByOtherUser, refused.ErrorCode);
			Assert.Contains(name, refused.Message);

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
	public void ClientOfAnotherMajorOrMinorVersionIsRefusedAtConnect()
	{
		Version version = new Version(server.Version);
		EclipseCommonException refused = Fault(() => server.Connect("old", new Version(version.Major, version.Minor + 1, 0, 0).ToString()));
		Assert.Equal((int)GeneralExceptionEnum.IncompatibleVersions, refused.ErrorCode);

		// Only major and minor count.
		server.Connect("newer build", new Version(version.Major, version.Minor, version.Build + 1, 0).ToString()).Disconnect();
	}
}
