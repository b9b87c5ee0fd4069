using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.OEMBase;
using Galtarix.VRS.UI.Common.Tools;
using Xunit;
using EclipseMainForm = Galtarix.Eclipse.MainForm.MainForm;

// The main window's rules where a user types, names, answers or closes.
[Collection("MainWindow")]
public class MainWindowRulesTests
{
	readonly MainWindow m_window;
	readonly RibbonCommandTests m_commands;
	static JobsManager Jobs => JobsManager.GetInstance();
	IRibbonForm Form => m_window.Form;

	public MainWindowRulesTests(MainWindow window)
	{
		m_window = window;
		m_commands = new RibbonCommandTests(window);
	}

	/// <summary>The batches pane, with the batch picked in it.</summary>
	ListView PickBatch(string name)
	{
		ListView list = ((BatchesListUI)RibbonCommandTests.Find(m_window.Form, "batchesListUI")).ListView;
		list.Items.Cast<ListViewItem>().Single(item => ((DiskBatch)item.Tag).Name == name && ((DiskBatch)item.Tag).OfJob == Jobs.CurrentJob).Selected = true;
		return list;
	}

	static void Raise(Control control, string method, EventArgs e)
	{
		typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
	}

	[Fact]
	public void ANextBatchNameTypedStaysWhileTheJobsChecksFollowTheJob()
	{
		m_commands.OpenJobWithBatch();
		Form.SetSelectedRibbonTab(EclipseRibbonTabID.tabJobSetup);
		RibbonCommandTests.Settle();
		// A ticked check item of the job, which the updates that the typing brings show again.
		Form.SetCheck(EclipseRibbonItemID.BarEditItemDeleteFirstPage, true);
		BarEditItem item = (BarEditItem)Form.GetRibbonItem(EclipseRibbonItemID.BarEditItemNextBatchName);
		BarEditItemLink link = item.Links.Cast<BarItemLink>().OfType<BarEditItemLink>().First(l => l.ActiveEditor != null && l.ActiveEditor.Visible);
		DevExpress.XtraEditors.BaseEdit box = link.ActiveEditor;
		// The user clicks into the box and types.
		box.Focus();
		RibbonCommandTests.Settle();
		Assert.Same(link, Form.GetRibbonControl().Manager.ActiveEditItemLink);
		box.Text = "INV";
		RibbonCommandTests.Settle();
		box.Text = "INV100";
		RibbonCommandTests.Settle();
		// Return ends the edit.
		Raise(box.Controls.OfType<TextBox>().Single(), "OnPreviewKeyDown", new PreviewKeyDownEventArgs(Keys.Return));
		RibbonCommandTests.Settle();
		Assert.Same(box, link.ActiveEditor);
		Assert.Equal("INV100", item.EditValue);
		Assert.Equal("INV100", Jobs.NextBatchName);
	}

	[Fact]
	public void ANewJobWithAnEmptyNameIsRefusedByTheJobsManager()
	{
		int dialogs = m_window.Dialogs.Count;
		m_commands.ClickAnswering(EclipseRibbonItemID.NewJob, dialog => RibbonCommandTests.AnswerName(dialog, " "));
		RibbonCommandTests.Pump(() => m_window.Dialogs.Count > dialogs);
		Assert.Contains("The job name is empty.", m_window.Dialogs.Last());
	}

	[Fact]
	public void F2InTheBatchesPaneRenamesThePickedBatch()
	{
		m_commands.OpenJobWithBatch();
		string name = RibbonCommandTests.NewName("Renamed");
		ListView list = PickBatch(Jobs.CurrentBatch.Name);
		Assert.Equal("Form", m_commands.Answering(() => Raise(list, "OnKeyDown", new KeyEventArgs(Keys.F2)), dialog => RibbonCommandTests.AnswerName(dialog, name)));
		Assert.Equal(name, Jobs.CurrentBatch.Name);
		Assert.Contains(Jobs.CurrentJob.Batches, batch => batch.Name == name);
	}

	[Fact]
	public void F2WithABlankNameIsRefusedByTheBatchStorage()
	{
		m_commands.OpenJobWithBatch();
		int dialogs = m_window.Dialogs.Count;
		m_commands.Answering(() => Raise(PickBatch(Jobs.CurrentBatch.Name), "OnKeyDown", new KeyEventArgs(Keys.F2)), dialog => RibbonCommandTests.AnswerName(dialog, " "));
		RibbonCommandTests.Pump(() => m_window.Dialogs.Count > dialogs);
		Assert.Contains("The batch name is empty.", m_window.Dialogs.Last());
	}

	[Fact]
	public void ABatchLeftOpenIsRepairedAndOpenedOnlyWhenTheUserSaysYes()
	{
		m_commands.OpenJobWithBatch();
		DiskBatch batch = Jobs.CurrentBatch;
		m_commands.Click(EclipseRibbonItemID.Close);
		// Another station's program opened it and ended without closing it.
		Storage.GetBatch(StorageMode.Auto).Open(Jobs.CurrentJob.Name, batch.BatchPath, "other", "station");
		string question = null;
		Func<DialogResult, string> reopen = answer => m_commands.Answering(() => Raise(PickBatch(batch.Name), "OnDoubleClick", EventArgs.Empty), dialog =>
		{
			question = string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text));
			dialog.DialogResult = answer;
		}, true);
		reopen(DialogResult.No);
		Assert.Contains("The batch " + batch.Name + " of the job " + Jobs.CurrentJob.Name + " was left open and needs to be checked and repaired. Do you want to repair it and open it?", question);
		Assert.Contains("Yes", question);
		Assert.Null(Jobs.CurrentBatch);
		reopen(DialogResult.Yes);
		Assert.Equal(batch.Name, Jobs.CurrentBatch.Name);
	}

	// A batch whose export failed shows in the Error state, not under another name of that state.
	[Fact]
	public void ABatchWhoseExportFailedShowsInTheErrorState()
	{
		m_commands.OpenJobWithBatch();
		DiskBatch batch = Jobs.CurrentBatch;
		batch.State = Galtarix.Eclipse.DataContract.BatchHeaderState.Faulted;
		BatchesListManager.GetInstance().RefreshList();
		Assert.Equal("Error", PickBatch(batch.Name).SelectedItems[0].Text);
	}

	[Fact]
	public void TheImprintingGroupShowsOnlyForAScannerWithAnImprinter()
	{
		// The folder scanner has no imprinter: the group's settings have nothing to set.
		Galtarix.Eclipse.Toolkit.ScannerSettingsManager scanner = RibbonCommandTests.ReserveFolderScan().EScanSettingsManager.ScannerSettingsManager;
		m_commands.OpenJobWithBatch();
		Form.SetSelectedRibbonTab(EclipseRibbonTabID.tabJobSetup);
		RibbonCommandTests.Settle();
		Assert.False(scanner.ScannerCapabilities.ImprinterAvailCap);
		Assert.True(Form.IsVisible(EclipseRibbonTabID.tabJobSetup));
		Assert.False(Form.IsVisible(EclipseRibbonTabGroupID.groupJobSetup_ImprintingAndAnnotation));
	}

	[Fact]
	public void AWindowWhoseStartFailedLeavesTheSavedSettingsAsTheyWere()
	{
		// The user's saved settings hold an item added to the quick access toolbar.
		m_window.Settings.AdditionalQATButtons = "RegistrationActivate,";
		m_window.Settings.SaveSettings();
		string profile = Path.Combine(m_window.Settings.AppProfilePath, AppSettingsManager.c_AppProfileName);
		string saved = File.ReadAllText(profile);
		InitStatus status = EclipseMainForm.ApplicationStatus;
		using (EclipseMainForm form = new EclipseMainForm())
		{
			form.InitMainForm(ThemesManager.GetInstance().CurrentTheme, LogManager.GetInstance(), OEMResourceManager.Instance, m_window.Settings, null);
			// The start set the themes up, then failed to reach the server; the close saves the settings.
			form.ThemesManager = ThemesManager.GetInstance();
			typeof(EclipseMainForm).GetMethod("SaveAppSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
		}
		// The second window's start reset the status that the running window's start set.
		EclipseMainForm.ApplicationStatus = status;
		Assert.Equal(saved, File.ReadAllText(profile));
	}
}
