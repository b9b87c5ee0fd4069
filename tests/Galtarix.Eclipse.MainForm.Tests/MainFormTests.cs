using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Licensing;
using Galtarix.VRS.UI.Common.OEMBase;
using Galtarix.VRS.UI.Common.OEMExpress;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;
using EclipseMainForm = Galtarix.Eclipse.MainForm.MainForm;

/// <summary>
/// The main window started as 046's Program starts it: branding, log, application settings and theme,
/// then MainForm.InitMainForm and Show, whose Load initializes the Toolkit, the managers and the licence.
/// What the installer leaves is put in a temporary folder: configuration store, registry, data folders.
/// </summary>
public sealed class MainWindow : IDisposable
{
	public readonly string Root = Path.Combine(Path.GetTempPath(), "mainform-" + Guid.NewGuid().ToString("N"));
	public readonly EclipseMainForm Form;
	public readonly AppSettingsManager Settings;
	public readonly List<string> Dialogs = new List<string>();
	readonly Timer closer = new Timer { Interval = 500 };
	bool started;
	/// <summary>Set while a test answers a message box itself.</summary>
	public bool Answering;
	/// <summary>The dialogs of the start.</summary>
	public readonly List<string> StartDialogs;
	/// <summary>Whether the job the start opened was changed when the start ended.</summary>
	public readonly bool StartJobChanged;

	public MainWindow()
	{
		Directory.CreateDirectory(Root);
		Environment.SetEnvironmentVariable("ZALNONO_STORE", Path.Combine(Root, "store"));
		Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
		const string condor = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor";
		ZalnoNo.KCIOConfigParam.SetConfigParamStr(condor, "Path", Path.GetDirectoryName(Path.GetDirectoryName(typeof(EclipseMainForm).Assembly.Location)));
		ZalnoNo.KCIOConfigParam.SetConfigParamInt(condor, "VrsServers", 1);
		ZalnoNo.KCIOConfigParam.SetConfigParamStr(@"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Galtarix Express", "InstallType", "STANDALONE");
		GaltarixLicenseManager.InstallGrantRegistryPermissions("387A05CE-7EA9-4378-84A3-A77B5FA40C30", "Express");
		ToolkitManager.ApplicationName = "MainForm Test " + Guid.NewGuid().ToString("N");

		new ExpressResources();
		LogManager log = LogManager.GetInstance();
		log.Initialize("MainForm Test", Root, LogLevel2.Application);
		Func<string, string> dir = name => Path.Combine(Root, name);
		Settings = AppSettingsManager.CreateInstance("user", dir("Jobs"), dir("Batches"), dir(@"Templates\Jobs"), dir(@"Scanners\Profiles"), Root,
			dir("Roles"), Root, Root, RoleType.Admin, OEMResourceManager.Instance.DefaultThemeName, dir("Scripts"));
		ThemesManager.GetInstance().LoadTheme(Settings.ThemeName);

		// A first start with no licence shows the welcome dialog; it is closed as a user closes it,
		// which leaves the program without an activated licence. Any other dialog of the start, and
		// any message box after it, is recorded and closed.
		closer.Tick += delegate
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
			{
				if (f != Form && f.Visible && f.Modal && (!started || f is DevExpress.XtraEditors.XtraMessageBoxForm && !Answering))
				{
					Dialogs.Add(f.GetType().Name + string.Concat(f.Controls.Cast<Control>().Select(c => " " + c.Text)).TrimEnd());
					f.Close();
				}
			}
		};
		closer.Start();
		Form = new EclipseMainForm();
		Form.InitMainForm(ThemesManager.GetInstance().CurrentTheme, log, OEMResourceManager.Instance, Settings, null);
		Form.Show();
		started = true;
		Application.DoEvents();
		StartDialogs = Dialogs.ToList();
		StartJobChanged = Galtarix.Eclipse.JobsManagement.JobsManager.GetInstance().CurrentJob.IsChanged;
	}

	public void Dispose()
	{
		closer.Dispose();
		Form.Dispose();
		foreach (string folder in new[] { Root, Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galtarix", ToolkitManager.ApplicationName + " Licensing") })
		{
			try { Directory.Delete(folder, true); } catch (IOException) { }
		}
	}
}

[Collection("MainWindow")]
public class MainFormTests
{
	private readonly MainWindow m_window;

	public MainFormTests(MainWindow window)
	{
		m_window = window;
	}

	[Fact]
	public void StartOpensTheMainWindowBehindTheWelcomeDialog()
	{
		EclipseMainForm form = m_window.Form;
		// The welcome dialog of a first start, then one refusal for each command-line argument of the
		// host process (the test runner's), which the main window reads as its own, then the folder
		// scanner's notice of an evaluation, as the start reserves it for the last job it opened.
		Assert.Equal("WelcomeDialog", m_window.StartDialogs[0]);
		Assert.Equal(Environment.GetCommandLineArgs().Skip(1).Count(a => a.Trim() != ""), m_window.StartDialogs.Count - 2);
		Assert.Contains("FolderScan reads the pages", m_window.StartDialogs.Last());
		// The reservation loads the opened job's own scan settings again: the job is not changed.
		Assert.False(m_window.StartJobChanged);
		Assert.True(form.Visible);
		Assert.Equal(InitStatus.Initialized, EclipseMainForm.ApplicationStatus);
		Assert.NotNull(form.GetRibbonTab(EclipseRibbonTabID.Ribbon_ScanSettings));
		Assert.True(form.IsVisible(EclipseRibbonItemID.ScanAll));
		// A tooltip is found under the 009 name of its item, whichever of the item's names Mono gives.
		Assert.StartsWith("About", form.GetSupertip(form.GetRibbonItem(EclipseRibbonItemID.barButtonItemAbout)));
	}

	[Fact]
	public void ClickOnARibbonItemRaisesRibbonItemClickOnceWithItsID()
	{
		EclipseMainForm form = m_window.Form;
		// With no job open the viewer commands are disabled; a disabled item raises no click.
		form.SetEnable(EclipseRibbonItemID.ViewerModeThumbnail, true);
		BarItem item = form.GetRibbonItem(EclipseRibbonItemID.ViewerModeThumbnail);
		List<object> clicked = new List<object>();
		EventHandler<ItemClickEventArgs> handler = (s, e) => clicked.Add(e.Item.Tag);
		form.RibbonItemClick += handler;
		try
		{
			form.PerformClick(item);
		}
		finally
		{
			form.RibbonItemClick -= handler;
		}
		Assert.Equal(new object[] { EclipseRibbonItemID.ViewerModeThumbnail }, clicked);
	}

	[Fact]
	public void AnItemTheRoleHidesStaysHiddenWhenShown()
	{
		EclipseMainForm form = m_window.Form;
		m_window.Settings.Role.Invisible.Add(EclipseRibbonItemID.ScanOne.ToString());
		try
		{
			form.SetVisible(EclipseRibbonItemID.ScanOne, true);
			form.SetVisible(EclipseRibbonItemID.ScanAll, true);
			Assert.False(form.IsVisible(EclipseRibbonItemID.ScanOne));
			Assert.True(form.IsVisible(EclipseRibbonItemID.ScanAll));
		}
		finally
		{
			m_window.Settings.Role.Invisible.Remove(EclipseRibbonItemID.ScanOne.ToString());
			form.SetVisible(EclipseRibbonItemID.ScanOne, true);
		}
	}

	[Fact]
	public void TextClearedFromAWorkerThreadReachesTheItem()
	{
		EclipseMainForm form = m_window.Form;
		string profile = form.GetText(EclipseRibbonItemID.BarStaticItemExpressScanProfile);
		try
		{
			form.SetText(EclipseRibbonItemID.BarStaticItemExpressScanProfile, "Profile");
			System.Threading.Tasks.Task.Run(() => form.SetText(EclipseRibbonItemID.BarStaticItemExpressScanProfile, null)).Wait();
			RibbonCommandTests.Pump(() => string.IsNullOrEmpty(form.GetText(EclipseRibbonItemID.BarStaticItemExpressScanProfile)));
		}
		finally
		{
			form.SetText(EclipseRibbonItemID.BarStaticItemExpressScanProfile, profile);
		}
	}
}
