using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.ExportService;
using Galtarix.Eclipse.Toolkit;
using Xunit;
using ZalnoNo;

// The export service's switches, as QuariFen.exe's Main answers them, and its start under mono-service.
public class ExportServiceTests : IDisposable
{
	const string Express = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Galtarix Express";
	static readonly ResourceManager Texts = new ResourceManager("Galtarix.Eclipse.ExportService.Properties.Resources", typeof(QuariFen).Assembly);
	static readonly string Log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Galtarix\Galtarix Express 3.3", "logExportSvc.txt");
	readonly string dir = Path.Combine(Path.GetTempPath(), "quarifen-" + Guid.NewGuid().ToString("N"));
	readonly long logStart;
	// The message boxes the program showed: caption and text.
	readonly List<string[]> boxes = new List<string[]>();

	// The machine's registry stays as it is: this process and the service it starts keep theirs in a temporary folder.
	static ExportServiceTests()
	{
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "quarifen-registry"));
	}

	public ExportServiceTests()
	{
		// A licence the program made on this machine is set aside for the test, and the installation's
		// settings, which the service saves, are kept.
		if (licensed)
			Directory.Move(Licensing, dir + ".licensing");
		// What a client-server installation records: its type and the shared database folder.
		Directory.CreateDirectory(Path.Combine(dir, "db"));
		if (File.Exists(Profile))
			File.Copy(Profile, Path.Combine(dir, "App.AppProfile"));
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(dir, "store"));
		KCIOConfigParam.SetConfigParamStr(Express, "InstallType", "CLIENTSERVER");
		KCIOConfigParam.SetConfigParamStr(Express, "ServerDatabase", Path.Combine(dir, "db"));
		// A user answers the Toolkit's licence messages with OK.
		ToolkitManager.MessageBoxShowMethod = (owner, text, caption, buttons, icon, button) => DialogResult.OK;
		logStart = File.Exists(Log) ? new FileInfo(Log).Length : 0;
	}

	// The licence the service's first start leaves; the machine's own comes back.
	static readonly string Licensing = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galtarix", "Galtarix Express Licensing");
	readonly bool licensed = Directory.Exists(Licensing);

	static readonly string Profile = Path.Combine(Path.GetDirectoryName(Log), "App.AppProfile");

	public void Dispose()
	{
		if (File.Exists(Path.Combine(dir, "App.AppProfile")))
			File.Copy(Path.Combine(dir, "App.AppProfile"), Profile, true);
		else
			File.Delete(Profile);
		Directory.Delete(dir, true);
		if (Directory.Exists(Licensing))
			Directory.Delete(Licensing, true);
		if (licensed)
			Directory.Move(dir + ".licensing", Licensing);
	}

	string Logged()
	{
		using (var stream = new FileStream(Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
		{
			stream.Position = Math.Min(logStart, stream.Length);
			return new StreamReader(stream).ReadToEnd();
		}
	}

	/// <summary>Runs QuariFen.exe's Main from the command line; each message box it shows is read and closed with OK.</summary>
	void Main(params string[] args)
	{
		Type boxType = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
		using (var timer = new Timer { Interval = 200 })
		{
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms)
					if (boxType.IsInstanceOfType(form) && form.Visible)
					{
						boxes.Add(new[] { form.Text, (string)boxType.GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form) });
						form.DialogResult = DialogResult.OK;
						break;
					}
			};
			timer.Start();
			typeof(QuariFen).Assembly.EntryPoint.Invoke(null, new object[] { args });
		}
	}

	[Fact]
	public void UnderMonoServiceWithoutALicenceTheServiceRefusesToStart()
	{
		// A daemon: no display, started by mono-service from the program's folder with the installed command line.
		var start = new ProcessStartInfo("mono-service", $"--no-daemon -l:{Path.Combine(dir, "lock")} QuariFen.exe -Service")
		{
			UseShellExecute = false,
			WorkingDirectory = Path.GetDirectoryName(typeof(QuariFen).Assembly.Location),
		};
		start.EnvironmentVariables.Remove("DISPLAY");
		using (Process service = Process.Start(start))
		{
			// Refused in Main when the licence cannot be initialized, else in OnStart by the licence level;
			// either way the service stops and its process ends by itself.
			bool exited = service.WaitForExit(90000);
			if (!exited)
				service.Kill();
			Assert.True(exited);
		}
		string logged = Logged();
		Assert.Contains(Texts.GetString("StartFailByLicenseLevel"), logged);
		Assert.DoesNotContain(Texts.GetString("LogServiceStart"), logged);
	}

	[Fact]
	public void RunInteractivelyTheServiceChecksTheLicenceLevelOnStartAndRefuses()
	{
		Main("-service");
		string logged = Logged();
		int refused = logged.IndexOf(Texts.GetString("StartFailByLicenseLevel"));
		Assert.True(refused >= 0);
		Assert.DoesNotContain(Texts.GetString("LogServiceStart"), logged);
		// The refusal stops the service; the debugging run then waits for OK before it stops it once more.
		Assert.Contains(Texts.GetString("LogServiceStop"), logged.Substring(refused));
		Assert.Equal("Click OK to stop debugging QuariFen", Assert.Single(boxes)[1]);
	}

	[Fact]
	public void OnAStandaloneInstallationTheServiceRefusesToStart()
	{
		KCIOConfigParam.SetConfigParamStr(Express, "InstallType", "STANDALONE");
		Main("-service");
		string logged = Logged();
		Assert.Contains(Texts.GetString("StartFailByStandalone"), logged);
		Assert.DoesNotContain(Texts.GetString("StartFailByLicenseLevel"), logged);
	}

	[Fact]
	public void HelpIsShownBeforeLicensingAndTheLastSwitchWins()
	{
		// An unknown argument is ignored; /install is overridden by the help switch after it.
		Main("/install", "unknown", "-?");
		Assert.Equal(new[] { Texts.GetString("ServiceDisplayName"), Texts.GetString("Help") }, Assert.Single(boxes));
		Assert.Equal("", Logged());
	}

	[Fact]
	public void InstallAndUninstallReportThatThisSystemHasNoServiceControlManager()
	{
		// Silent: the failure is logged only.
		Main("/install", "/s");
		Assert.Empty(boxes);
		Assert.Contains(new System.NotImplementedException().Message, Logged());
		Main("/uninstall");
		Assert.Equal(new[] { Texts.GetString("ServiceDisplayName"), string.Format(Texts.GetString("UninstallFail"), new System.NotImplementedException().Message) }, Assert.Single(boxes));
	}

	[Fact]
	public void OnAClientServerInstallationTheServiceKeepsItsRolesInTheDatabasesRolesFolder()
	{
		// A new service process: the service makes its settings when it is constructed.
		typeof(AppSettingsManager).GetField("m_AppSettingsManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		using ((IDisposable)Activator.CreateInstance(typeof(QuariFen)))
			Assert.Equal(Path.Combine(dir, "db", "Roles"), AppSettingsManager.GetInstance().RolesPath);
	}
}
