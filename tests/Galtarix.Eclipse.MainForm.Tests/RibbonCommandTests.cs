/*
 * Drives the main window's ribbon the way a user would and checks that each command reaches the
 * jobs, scan, viewer and settings managers. Every test gets the same MainWindow instance, so the
 * open job, the reserved scanner and the settings carry over from one test to the next. For that
 * reason tests open their own job and batch, use fresh random names, and restore any setting they
 * change in a finally block. Plain clicks go through Click, which then lets the message queue
 * settle. Commands that open a modal dialog go through Answering, whose timer finds and answers
 * the dialog while the click is still blocked inside it. Waits for work that finishes later go
 * through Pump, which fails the test after a minute.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.MainForm;
using Xunit;
using ScanMode = Galtarix.VRS.UI.Common.Tools.ScanMode;

// The main window's managers are singletons: one window for all the tests of the main form.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds one MainWindow for this collection and hands that same instance to every test class
/// marked "MainWindow".
/// </summary>
[CollectionDefinition("MainWindow")]
public class MainWindowCollection : ICollectionFixture<MainWindow>
{
}

// The ribbon's commands as the program joins them: a click on a ribbon item of the main window
// runs through RibbonBarManager into the managers that do the work.
[Collection("MainWindow")]
public partial class RibbonCommandTests
{
	/// <summary>
	/// The window outlives this object, because xUnit builds a new RibbonCommandTests for each test
	/// while the collection fixture stays.
	/// </summary>
	readonly MainWindow m_window;
	/// <summary>
	/// Read through GetInstance on each use, so the tests look at the same singleton the ribbon
	/// commands change.
	/// </summary>
	static JobsManager Jobs => JobsManager.GetInstance();
	/// <summary>
	/// The ribbon form is where items are looked up by ID and where their values, visibility and
	/// enabled state are read.
	/// </summary>
	IRibbonForm Form => m_window.Form;

	public RibbonCommandTests(MainWindow window)
	{
		m_window = window;
	}

	/// <summary>Runs the window's messages until the condition holds, at most a minute.</summary>
	internal static void Pump(Func<bool> done)
	{
		// The loop pumps messages every 10 ms until the condition holds or the one-minute deadline
		// passes.
		DateTime end = DateTime.Now.AddSeconds(60);
		while (!done() && DateTime.Now < end)
		{
			// The managers post their changes to the window's message queue, so without DoEvents a
			// condition that depends on them never becomes true on this thread.
			Application.DoEvents();
			System.Threading.Thread.Sleep(10);
		}
		// done is evaluated once more, so a condition that became true on the last pass still
		// passes, and a timeout fails the test instead of returning quietly.
		Assert.True(done());
	}

	/// <summary>
	/// Answers the modal dialog a command opens: the answer gets the dialog, the command's click
	/// returns when the dialog is closed. Returns the dialog's type name.
	/// </summary>
	internal string ClickAnswering(EclipseRibbonItemID id, Action<Form> answer, bool messageBox = false) => Answering(() => Click(id), answer, messageBox);

	/// <summary>The text of the message box a command shows, which is then closed.</summary>
	string MessageBoxText(EclipseRibbonItemID id)
	{
		// Filled in by the answer callback, which runs on a timer tick while the click is blocked
		// in the message box.
		string text = null;
		ClickAnswering(id, dialog =>
		{
			// Joins the non-empty texts of all the box's child controls with single spaces;
			// dropping empty texts keeps an empty label from adding a double space.
			text = string.Join(" ", dialog.Controls.Cast<Control>().Select(c => c.Text).Where(t => t != ""));
			// Setting DialogResult on a modal form closes it, so the command's click can return.
			dialog.DialogResult = DialogResult.OK;
		}, true);
		return text;
	}

	/// <summary>Answers a name dialog of the ribbon's job commands with the name.</summary>
	internal static void AnswerName(Form dialog, string name)
	{
		// Find returns null when no control has that name, and the Text assignment then throws a
		// NullReferenceException, which fails the test.
		Find(dialog, "textBoxName").Text = name;
		// OK closes the dialog and becomes the result the command reads back from it.
		dialog.DialogResult = DialogResult.OK;
	}

	/// <summary>
	/// The timer is started before the click because the click blocks in ShowDialog. A Windows
	/// Forms timer still ticks inside that modal loop, on the UI thread, so its handler can find
	/// and answer the dialog.
	/// </summary>
	internal string Answering(Action click, Action<Form> answer, bool messageBox = false)
	{
		// Holds the type name of the dialog that was answered; while it is null no dialog has been
		// answered yet.
		string seen = null;
		Timer timer = new Timer { Interval = 100 };
		timer.Tick += delegate
		{
			// Takes a modal, visible form that is not the main window. messageBox decides whether
			// it must be an XtraMessageBoxForm or must not be one. For example, with messageBox
			// false, a message box that shows up is skipped and only the command's own dialog is
			// answered.
			Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f != m_window.Form && messageBox == f is DevExpress.XtraEditors.XtraMessageBoxForm);
			// The seen check makes answer run once only, even if later ticks see the dialog while
			// it is closing or see a second dialog.
			if (dialog != null && seen == null)
			{
				seen = dialog.GetType().Name;
				answer(dialog);
			}
		};
		timer.Start();
		// The window fixture is told for the length of the click whether a message box is the
		// expected dialog; the finally block turns this off again.
		m_window.Answering = messageBox;
		try
		{
			click();
			// Pump also covers a dialog that opens only after the click returns, through a posted
			// message.
			Pump(() => seen != null);
		}
		finally
		{
			// The finally block always stops the timer and resets the flag, even when Pump's
			// assertion fails, so no dialog of a later test is answered by this one.
			timer.Dispose();
			m_window.Answering = false;
		}
		return seen;
	}

	internal static Control Find(Control parent, string name)
	{
		// Controls.Find with true searches all nested child controls by Name. The first match is
		// returned, or null when there is none.
		return parent.Controls.Find(name, true).FirstOrDefault();
	}

	internal void Click(EclipseRibbonItemID id)
	{
		// PerformClick runs the item's click handler at once, as a user click does. Settle then
		// lets the updates the managers queued reach the window before the test reads them.
		Form.GetRibbonItem(id).PerformClick();
		Settle();
	}

	/// <summary>
	/// Uses the random file name with its dot removed. For example, prefix "Job" and "abc12def.xyz"
	/// give "Job abc12defxyz", so jobs and profiles left by earlier tests on the same window never
	/// clash.
	/// </summary>
	internal static string NewName(string prefix) => prefix + " " + Path.GetRandomFileName().Replace(".", "");

	/// <summary>A new open job with an open batch, made by the jobs manager itself.</summary>
	internal void OpenJobWithBatch()
	{
		Jobs.NewJob(NewName("Job"));
		// A batch is made only when NewJob did not already leave one open, so the helper works
		// either way.
		if (Jobs.CurrentBatch == null)
			Jobs.NewBatch(true);
		Settle();
	}

	/// <summary>Lets the window take the managers' changes (they come on its message queue).</summary>
	internal static void Settle()
	{
		for (int i = 0; i < 20; i++)
		{
			Application.DoEvents();
			System.Threading.Thread.Sleep(10);
		}
	}

	internal static EclipseScanManager ReserveFolderScan()
	{
		EclipseScanManager scanManager = EclipseScanManager.GetInstance();
		// An earlier test may already hold the folder scanner; in that case it is not reserved
		// again.
		if (scanManager.ReservedScannerName != "FolderScan")
			Assert.Equal(Galtarix.Eclipse.Toolkit.ScanStatus.Reserved, scanManager.ReserveScanner("FolderScan"));
		return scanManager;
	}

	/// <summary>Scans a folder of TIFF pages with the ribbon's Scan All (or Scan One) through the folder scanner.</summary>
	internal void ScanFolder(int pages, EclipseRibbonItemID scan = EclipseRibbonItemID.ScanAll)
	{
		EclipseScanManager scanManager = ReserveFolderScan();
		// Points the folder scanner at a new folder, so exactly the pages made for this call are
		// scanned.
		scanManager.EScanSettingsManager.SetValue(ScanSettingsID.FolderScan_FolderPath, PagesFolder(pages));
		// Needs a current batch: with none, reading PageCount throws.
		int before = Jobs.CurrentBatch.PageCount;
		Click(scan);
		// Waits for the scan to end and for exactly this many new pages. For example, 3 pages
		// before and pages = 2 means waiting for 5.
		Pump(() => scanManager.CurrentScanMode == ScanMode.None && Jobs.CurrentBatch.PageCount == before + pages);
	}

	/// <summary>A folder of TIFF pages.</summary>
	string PagesFolder(int pages)
	{
		// A random folder name under the fixture's Root gives every call a new, empty folder.
		string folder = Path.Combine(m_window.Root, Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		for (int page = 0; page < pages; page++)
			using (Bitmap bitmap = new Bitmap(200, 100))
			{
				// One black pixel at x = page makes every page's image different. page must stay
				// below 200, the bitmap width, or SetPixel throws, so a folder holds at most 200
				// pages.
				bitmap.SetPixel(page, 0, Color.Black);
				// The files are named page0.tif, page1.tif and so on, in TIFF format, which the
				// folder scanner reads.
				bitmap.Save(Path.Combine(folder, "page" + page + ".tif"), ImageFormat.Tiff);
			}
		return folder;
	}

	[Fact]
	public void JobCommandsMakeSaveCloseOpenAndDeleteJobs()
	{
		// Three new names, so the job, its copy and its template are new on every run.
		string name = NewName("New"), copy = NewName("Copy"), template = NewName("Template");
		ClickAnswering(EclipseRibbonItemID.NewJob, dialog => AnswerName(dialog, name));
		// The new job may become current only after queued messages have run, so the test waits
		// for it.
		Pump(() => Jobs.CurrentJob != null && Jobs.CurrentJob.Name == name);
		Assert.Contains(Jobs.JobsList, job => job.Name == name);
		Assert.Equal(name, Form.GetValue(EclipseRibbonItemID.BarEditItemCurrentJob));
		ClickAnswering(EclipseRibbonItemID.SaveJobAs, dialog => AnswerName(dialog, copy));
		Assert.Contains(Jobs.JobsList, job => job.Name == copy);
		ClickAnswering(EclipseRibbonItemID.SaveJobAsTemplate, dialog => AnswerName(dialog, template));
		Assert.Contains(Jobs.JobTemplatesList, job => job.Name == template);
		// Close Job opens no dialog, so a plain Click is used, and afterwards no job is current.
		Click(EclipseRibbonItemID.CloseJob);
		Assert.Null(Jobs.CurrentJob);
		ClickAnswering(EclipseRibbonItemID.OpenJob, dialog =>
		{
			((ListBox)Find(dialog, "listNames")).SelectedItem = copy;
			dialog.DialogResult = DialogResult.OK;
		});
		Pump(() => Jobs.CurrentJob != null && Jobs.CurrentJob.Name == copy);
		// A job of the application menu's recent jobs opens with a click on it.
		Galtarix.Eclipse.GeneralUI.AppMenuFileLabel recent = Find(m_window.Form, "mruJobsList").Controls.OfType<Galtarix.Eclipse.GeneralUI.AppMenuFileLabel>().Single(label => (string)label.Tag == name);
		// OnClick is protected, so it is called through reflection to raise Click as a mouse click
		// would.
		typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(recent, new object[] { EventArgs.Empty });
		Pump(() => Jobs.CurrentJob != null && Jobs.CurrentJob.Name == name);
		// Delete Job asks in a message box, so messageBox is true; answering Yes deletes the
		// current job and leaves none open.
		ClickAnswering(EclipseRibbonItemID.DeleteJob, dialog => dialog.DialogResult = DialogResult.Yes, true);
		Assert.Null(Jobs.CurrentJob);
		Assert.DoesNotContain(Jobs.JobsList, job => job.Name == name);
	}

	[Fact]
	public void BatchCommandsMakeCloseSuspendDeleteAndReleaseBatches()
	{
		OpenJobWithBatch();
		// Close with a batch open closes only the batch; the job stays current.
		Click(EclipseRibbonItemID.Close);
		Assert.Null(Jobs.CurrentBatch);
		// Read before New Batch, so the new batch must take exactly this name.
		string next = Jobs.NextBatchName;
		Click(EclipseRibbonItemID.NewBatch);
		Assert.Equal(next, Jobs.CurrentBatch.Name);
		Click(EclipseRibbonItemID.Close);
		Assert.Null(Jobs.CurrentBatch);
		// A closed batch stays in the job's list of batches.
		Assert.Contains(Jobs.CurrentJob.Batches, batch => batch.Name == next);
		// Suspend closes the batch and leaves it out of the job's session.
		Click(EclipseRibbonItemID.NewBatch);
		string suspended = Jobs.CurrentBatch.Name;
		Click(EclipseRibbonItemID.Suspend);
		Assert.Null(Jobs.CurrentBatch);
		Assert.Contains(Jobs.CurrentJob.Batches, batch => batch.Name == suspended);
		Assert.Equal("", Jobs.CurrentJob.Session.LastBatchOpened);
		// Next hands the batch on and opens the next one of the job.
		Click(EclipseRibbonItemID.NewBatch);
		string current = Jobs.CurrentBatch.Name;
		// Next must leave a batch open, and a different one from the batch just handed on.
		Click(EclipseRibbonItemID.Next);
		Assert.NotNull(Jobs.CurrentBatch);
		Assert.NotEqual(current, Jobs.CurrentBatch.Name);
		string deleted = Jobs.CurrentBatch.Name;
		// Delete Batch asks Yes/No in a message box; answering Yes removes the batch from the job.
		ClickAnswering(EclipseRibbonItemID.DeleteBatch, dialog => dialog.DialogResult = DialogResult.Yes, true);
		Assert.Null(Jobs.CurrentBatch);
		Assert.DoesNotContain(Jobs.CurrentJob.Batches, batch => batch.Name == deleted);
		// Release closes the batch and exports it, in the release window.
		OpenJobWithBatch();
		// The batch gets one scanned page before it is released.
		ScanFolder(1);
		string released = Jobs.CurrentBatch.Name;
		// The job is kept in a local, so the released batch can still be found through it after
		// Release.
		DiskJob job = Jobs.CurrentJob;
		Click(EclipseRibbonItemID.ReleaseBatch);
		Assert.Equal(Galtarix.Eclipse.DataContract.BatchHeaderState.Exporting, job.Batches.Single(batch => batch.Name == released).State);
		// Single fails unless exactly one visible window titled "Release" is open.
		Form release = Application.OpenForms.Cast<Form>().Single(f => f.Text == "Release" && f.Visible);
		Assert.Contains(release.Controls.OfType<ListBox>().Single().Items.Cast<string>(), line => line.Contains(released));
		// Closing the release window keeps it from staying open for later tests on the same
		// window.
		release.Close();
	}

	[Fact]
	public void ScanCommandsScanIntoTheBatchFromTheFolderTheScannerIsSetTo()
	{
		OpenJobWithBatch();
		// A new batch starts with no current document.
		Assert.Null(Jobs.CurrentDocument);
		ScanFolder(3);
		Assert.Equal(3, Jobs.CurrentBatch.PageCount);
		// Three pages scanned into a new batch make a single document.
		Assert.Equal(1, Jobs.CurrentBatch.DocumentCount);
		// Scan all from a folder set in the folder scanner's dialog, which Scan Settings opens.
		EclipseScanManager scanManager = EclipseScanManager.GetInstance();
		string folder = PagesFolder(2);
		// Because ScanFolder reserved the folder scanner, Scan Settings opens FolderScanDialog,
		// the type name Answering returns.
		Assert.Equal("FolderScanDialog", ClickAnswering(EclipseRibbonItemID.ScanSettings, dialog =>
		{
			// The typed folder is taken as the focus leaves its box for OK.
			dialog.ActiveControl = Find(dialog, "textBoxFolder");
			dialog.ActiveControl.Text = folder;
			dialog.ActiveControl = Find(dialog, "buttonOK");
			((Button)dialog.ActiveControl).PerformClick();
		}));
		Click(EclipseRibbonItemID.ScanAll);
		// The 3 pages scanned before plus the 2 from the typed folder make 5.
		Pump(() => scanManager.CurrentScanMode == ScanMode.None && Jobs.CurrentBatch.PageCount == 5);
		// Rescan puts the folder's page in place of the current page's sheet.
		var page = Jobs.CurrentPage;
		string image = page.OutputFileName;
		scanManager.EScanSettingsManager.SetValue(ScanSettingsID.FolderScan_FolderPath, PagesFolder(1));
		Click(EclipseRibbonItemID.Rescan);
		Pump(() => scanManager.CurrentScanMode == ScanMode.None && page.OutputFileName != image);
		Assert.Equal(5, Jobs.CurrentBatch.PageCount);
		// Stop ends a running scan before the feeder is empty.
		scanManager.EScanSettingsManager.SetValue(ScanSettingsID.FolderScan_FolderPath, PagesFolder(40));
		Click(EclipseRibbonItemID.ScanAll);
		Click(EclipseRibbonItemID.StopScan);
		Pump(() => scanManager.CurrentScanMode == ScanMode.None);
		// The upper bound 44 is one below 5 + 40 = 45, so the assertion fails if Stop let the
		// whole folder in; the lower bound 5 allows Stop before any page arrives.
		Assert.InRange(Jobs.CurrentBatch.PageCount, 5, 44);
	}

	[Fact]
	public void ScanSettingsSeparationAndProfileCommandsSetTheScanSettings()
	{
		OpenJobWithBatch();
		// With the folder scanner reserved, these settings are the ones the ribbon's setting
		// commands change.
		EScanSettingsManager settings = ReserveFolderScan().EScanSettingsManager;
		// Settle lets the ribbon pick up the reserved scanner's settings before the first click.
		Settle();
		Click(EclipseRibbonItemID.ScanSettingsColorModeGrayscale);
		// GetValue returns an object, so it is compared through ToString.
		Assert.Equal("Grayscale", settings.GetValue(ScanSettingsID.OutputColorMode).ToString());
		Click(EclipseRibbonItemID.DocumentSeparationSetup);
		Assert.Equal(true, settings.GetValue(ScanSettingsID.DocumentSeparationEnable));
		// The barcode types value is kept, to check that a second click on Code 39 gives the same
		// value back.
		object types = settings.GetValue(ScanSettingsID.BarcodeTypes);
		Click(EclipseRibbonItemID.BarCode39);
		Assert.NotEqual(types, settings.GetValue(ScanSettingsID.BarcodeTypes));
		Click(EclipseRibbonItemID.BarCode39);
		// Two clicks leave the value as it was, so the command toggles Code 39 in the barcode
		// types.
		Assert.Equal(types, settings.GetValue(ScanSettingsID.BarcodeTypes));
		string name = NewName("Profile");
		ClickAnswering(EclipseRibbonItemID.SaveScanProfileAs, dialog =>
		{
			Find(dialog, "textBoxName").Text = name;
			dialog.DialogResult = DialogResult.OK;
		});
		// Saving under a new name makes that profile the current one.
		Assert.Equal(name, settings.CurrentScanProfileName);
	}

	[Fact]
	public void ScanProfileBarSavesAndRenamesProfilesAndItsBoxListsAndLoadsThem()
	{
		OpenJobWithBatch();
		EScanSettingsManager settings = ReserveFolderScan().EScanSettingsManager;
		Settle();
		// The two profiles differ only in color mode, so the color mode shows which one was
		// loaded.
		string gray = NewName("Gray"), color = NewName("Color");
		Click(EclipseRibbonItemID.ScanSettingsColorModeGrayscale);
		ClickAnswering(EclipseRibbonItemID.SaveScanProfileAsButton, dialog => AnswerName(dialog, gray));
		Click(EclipseRibbonItemID.ScanSettingsColorModeColor);
		ClickAnswering(EclipseRibbonItemID.SaveScanProfileAsButton, dialog => AnswerName(dialog, color));
		Assert.Equal("FolderScan", Form.GetText(EclipseRibbonItemID.BarStaticItemExpressScanProfile));
		// The profile combo shows the profile saved last.
		Assert.Equal(color, Form.GetValue(EclipseRibbonItemID.ScanProfileCombo));
		// The editor behind the profile combo is reached through the item's first link and cast to
		// a ComboBoxEdit.
		ComboBoxEdit box = (ComboBoxEdit)((BarEditItemLink)Form.GetRibbonItem(EclipseRibbonItemID.ScanProfileCombo).Links[0]).ActiveEditor;
		Assert.Contains(gray, box.Properties.Items.Cast<string>());
		// Picking an entry in the box loads that profile; Settle lets the change reach the
		// settings manager.
		box.SelectedItem = gray;
		Settle();
		Assert.Equal(gray, settings.CurrentScanProfileName);
		Assert.Equal("Grayscale", settings.GetValue(ScanSettingsID.OutputColorMode).ToString());
		// Rename renames the current profile's file; the box lists and shows the new name.
		string renamed = NewName("Renamed");
		ClickAnswering(EclipseRibbonItemID.barButtonItemRenameScanProfile, dialog => AnswerName(dialog, renamed));
		Assert.Equal(renamed, Form.GetValue(EclipseRibbonItemID.ScanProfileCombo));
		Assert.Contains(renamed, box.Properties.Items.Cast<string>());
		// Exactly one file with the new name exists anywhere under Root, and none with the old
		// name.
		Assert.Single(Directory.GetFiles(m_window.Root, renamed + ".*", SearchOption.AllDirectories));
		Assert.Empty(Directory.GetFiles(m_window.Root, gray + ".*", SearchOption.AllDirectories));
		// A name that exists is refused with a message.
		int dialogs = m_window.Dialogs.Count;
		ClickAnswering(EclipseRibbonItemID.barButtonItemRenameScanProfile, dialog => AnswerName(dialog, color));
		Pump(() => m_window.Dialogs.Count > dialogs);
		// The refusal message names the profile name that already exists.
		Assert.Contains(color, m_window.Dialogs.Last());
	}

	[Fact]
	public void CorrectionCommandsRotateAndDeskewThePage()
	{
		OpenJobWithBatch();
		ScanFolder(1);
		DiskPage page = Jobs.CurrentPage;
		// The page is picked in the thumbnails, as a user picks it.
		Jobs.SelectPages(new SortedList<int, List<int>> { { Jobs.CurrentDocumentNumber, new List<int> { page.Number } } });
		Click(EclipseRibbonItemID.PageEditingRotateRight);
		// Rotate Right records Rotate_90 in the front-side rotation of the page's settings. This
		// is read through the toolkit Page cast, and Pump waits until it is set.
		Pump(() => ((Galtarix.Eclipse.Toolkit.Pages.Page)page.Page).VrsCmdSettings.RotateFront == (int)Galtarix.Eclipse.Toolkit.Rotation.Rotate_90);
		ECorrectionsManager corrections = EclipseScanManager.GetInstance().ECorrectionsManager;
		// Deskew toggles the AutoDeskew setting, so its value must change from the one kept here.
		object deskew = corrections.GetValue(CorrectionsSettingsID.AutoDeskew);
		Click(EclipseRibbonItemID.VRSCorrectionsDeskew);
		Assert.NotEqual(deskew, corrections.GetValue(CorrectionsSettingsID.AutoDeskew));
	}

	[Fact]
	public void ZonalOCRDrawZoneShowsTheSingleImageToDrawOn()
	{
		OpenJobWithBatch();
		ScanFolder(1);
		// An index field and the thumbnail view come first, so Draw Zone starts from a viewer
		// other than the single image.
		Click(EclipseRibbonItemID.IndexSetupNewIndexField);
		Click(EclipseRibbonItemID.ViewerModeThumbnail);
		Click(EclipseRibbonItemID.ZonalOCRDrawZone);
		Assert.Equal(EclipseImageViewerID.SingleImage, EclipseViewersManager.GetInstance().CurrentImageViewerID);
	}

	[Fact]
	public void OptionsDialogOpensFromItsShortcutKey()
	{
		string title = null;
		// No ribbon item is clicked here: the Options key action goes straight into
		// ExecuteCommand, and the dialog is closed with Cancel so no option changes.
		Answering(() => RibbonBarManager.GetInstance().ExecuteCommand(new EclipseCommand(EclipseKeysAction.OptionsDialog)), dialog =>
		{
			title = dialog.Text;
			dialog.DialogResult = DialogResult.Cancel;
		});
		Assert.Equal("Options", title);
	}

	[Fact]
	public void AboutShowsTheProductAndTheQuickAccessToolbarHoldsUndoRedo()
	{
		int dialogs = m_window.Dialogs.Count;
		Click(EclipseRibbonItemID.ApplicationMenuAbout);
		Pump(() => m_window.Dialogs.Count > dialogs);
		// The About message holds the application name taken from the OEM resource manager.
		Assert.Contains(Galtarix.VRS.UI.Common.OEMBase.OEMResourceManager.Instance.ApplicationName, m_window.Dialogs.Last());
		// Undo must be among the quick access toolbar's links.
		Assert.Contains(Form.GetRibbonControl().Toolbar.ItemLinks.Cast<BarItemLink>(), link => link.Item == Form.GetRibbonItem(EclipseRibbonItemID.Undo));
		// The padded name still maps to Redo, so the lookup ignores surrounding spaces; an unknown
		// name maps to None.
		Assert.Equal(EclipseRibbonItemID.Redo, RibbonBarManager.GetRibbonItemIDBy(" Redo "));
		Assert.Equal(EclipseRibbonItemID.None, RibbonBarManager.GetRibbonItemIDBy("NoSuchItem"));
	}

	[Fact]
	public void OnlyTheRolesThatSetJobsUpSeeTemplatesAndPublishing()
	{
		RoleType role = m_window.Settings.RoleType;
		try
		{
			m_window.Settings.RoleType = RoleType.Operator;
			RibbonBarManager.GetInstance().UpdateUI_ApplicationMenuMode();
			// Under the Operator role the Delete Job Template item is hidden.
			Assert.False(Form.IsVisible(EclipseRibbonItemID.DeleteJobTemplate));
		}
		finally
		{
			// The window's role is restored and the menu rebuilt in finally, so later tests see
			// the menu of the window's own role.
			m_window.Settings.RoleType = role;
			RibbonBarManager.GetInstance().UpdateUI_ApplicationMenuMode();
		}
		// Checked after the restore: under the window's own role the item is shown again.
		Assert.True(Form.IsVisible(EclipseRibbonItemID.DeleteJobTemplate));
	}

	[Fact]
	public void DocumentCommandsAddAndDeleteADocumentAndUndoRedoFollow()
	{
		OpenJobWithBatch();
		ScanFolder(1);
		int documents = Jobs.CurrentBatch.DocumentCount;
		Click(EclipseRibbonItemID.NewDocument);
		// New Document adds exactly one document to the batch.
		Assert.Equal(documents + 1, Jobs.CurrentBatch.DocumentCount);

		Click(EclipseRibbonItemID.Undo);
		// Undo and Redo are checked with Pump, since the count may change only after queued
		// messages.
		Pump(() => Jobs.CurrentBatch.DocumentCount == documents);
		Click(EclipseRibbonItemID.Redo);
		Pump(() => Jobs.CurrentBatch.DocumentCount == documents + 1);
	}

	[Fact]
	public void CopyAndPasteCommandsPutACopyOfTheDocumentInTheBatch()
	{
		OpenJobWithBatch();
		ScanFolder(2);
		Click(EclipseRibbonItemID.Copy);
		// Paste is only possible once the copy is ready, so the test waits for CanPaste.
		Pump(() => Jobs.CanPaste());
		// The ribbon's Paste runs the command as its click does.
		Assert.True(RibbonBarManager.GetInstance().ExecuteCommand(new EclipseCommand(EclipseRibbonItemID.Paste)));
		// Two scanned pages in one document, copied and pasted, give 2 + 2 = 4 pages in 2
		// documents.
		Pump(() => Jobs.CurrentBatch.PageCount == 4);
		Assert.Equal(2, Jobs.CurrentBatch.DocumentCount);
	}

	[Fact]
	public void IndexSetupAddsAFieldWhoseLabelIsTypedInTheRibbon()
	{
		OpenJobWithBatch();
		// IndexFieldsList is an array, so Length counts the fields before the new one is added.
		int fields = Jobs.IndexFieldsList.Length;
		Click(EclipseRibbonItemID.IndexSetupNewIndexField);
		Assert.Equal(fields + 1, Jobs.IndexFieldsList.Length);
		((BarEditItem)Form.GetRibbonItem(EclipseRibbonItemID.BarEditItemIndexSetupEntryLabel)).EditValue = "Invoice number";
		// Setting the ribbon edit item's EditValue labels the new field, which is the current one.
		Assert.Equal("Invoice number", Jobs.CurrentIndexField.Label);
	}

	[Fact]
	public void ViewAndZoomCommandsSwitchToTheSingleImageAndItsZoom()
	{
		OpenJobWithBatch();
		ScanFolder(1);
		Click(EclipseRibbonItemID.ViewerModeThumbnail);
		// Thumbnail mode shows the batch thumbnail viewer.
		Assert.Equal(EclipseImageViewerID.BatchThumbnail, EclipseViewersManager.GetInstance().CurrentImageViewerID);
		Click(EclipseRibbonItemID.ZoomModeHorizontalFit);
		// A zoom command switches back to the single image viewer and sets its zoom mode.
		Assert.Equal(EclipseImageViewerID.SingleImage, EclipseViewersManager.GetInstance().CurrentImageViewerID);
		Assert.Equal(EclipseZoomMode.HorizontalFit, SingleImageViewerManager.GetInstance().Zoom_GetZoomMode());
	}

	[Fact]
	public void ThemeGalleryPickSwitchesTheTheme()
	{
		SkinRibbonGalleryBarItem gallery = (SkinRibbonGalleryBarItem)Form.GetRibbonItem(EclipseRibbonItemID.SkinRibbonGalleryBarItemMain);
		// Takes the first gallery entry that is not the current theme, so the switch can be seen.
		// First throws if the gallery holds only the current theme.
		DevExpress.XtraBars.Ribbon.GalleryItem item = gallery.Gallery.GetAllItems().First(i => (string)i.Value != ThemesManager.GetInstance().CurrentTheme.Name);
		// The pick of a gallery entry, as its menu entry's click makes it.
		typeof(SkinRibbonGalleryBarItem).GetMethod("OnGalleryItemClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.Invoke(gallery, new object[] { item });
		Assert.Equal((string)item.Value, ThemesManager.GetInstance().CurrentTheme.Name);
	}

	[Fact]
	public void LicenceHelpAndShortcutKeysCommandsRun()
	{
		// The activation dialog only has to open; Cancel closes it without any change.
		Assert.Equal("ActivationDialog", ClickAnswering(EclipseRibbonItemID.RegistrationActivate, dialog => dialog.DialogResult = DialogResult.Cancel));
		// Registration is refused under a software licence; without a licence there is none to deactivate.
		Assert.StartsWith("Registration unavailable", MessageBoxText(EclipseRibbonItemID.RegistrationRegister));
		Assert.StartsWith("There is no license of", MessageBoxText(EclipseRibbonItemID.RegistrationDeactivate));
		// A shortcut key of the main window runs its command: F1 the help (no help file ships, so
		// nothing opens), F6 keying from the image.
		Message key = Message.Create(m_window.Form.Handle, 0x100, (IntPtr)Keys.F1, IntPtr.Zero);
		Assert.True(m_window.Form.PreProcessMessage(ref key));
		OpenJobWithBatch();
		ScanFolder(1);
		// An index field is added first, so keying from the image is possible when F6 is sent.
		Click(EclipseRibbonItemID.IndexSetupNewIndexField);
		key = Message.Create(m_window.Form.Handle, 0x100, (IntPtr)Keys.F6, IntPtr.Zero);
		Assert.True(m_window.Form.PreProcessMessage(ref key));
		Assert.Equal(EclipseWorkingMode.KeyFromImage, EclipseViewersManager.GetInstance().WorkingMode);
		// The click toggles keying from the image off again, leaving the shared window in normal
		// mode for later tests.
		Click(EclipseRibbonItemID.IndexKeyfromImage);
	}

	[Fact]
	public void KeyingFromTheImageLeavesOutScanningUntilItEnds()
	{
		OpenJobWithBatch();
		ScanFolder(1);
		// Keying from the image needs an index field to key.
		Assert.False(Form.IsEnable(EclipseRibbonItemID.IndexKeyfromImage));
		Click(EclipseRibbonItemID.IndexSetupNewIndexField);
		Assert.True(Form.IsEnable(EclipseRibbonItemID.ScanAll));
		Click(EclipseRibbonItemID.IndexKeyfromImage);
		Assert.Equal(EclipseWorkingMode.KeyFromImage, EclipseViewersManager.GetInstance().WorkingMode);
		Assert.False(Form.IsEnable(EclipseRibbonItemID.ScanAll));
		// The key action is refused too, not only the Scan All button.
		Assert.False(RibbonBarManager.GetInstance().ExecuteCommand(new EclipseCommand(EclipseKeysAction.ScanAll)));
		Click(EclipseRibbonItemID.IndexKeyfromImage);
		// A second click on Key from Image ends it and enables scanning again.
		Assert.Equal(EclipseWorkingMode.Normal, EclipseViewersManager.GetInstance().WorkingMode);
		Assert.True(Form.IsEnable(EclipseRibbonItemID.ScanAll));
	}

	[Fact]
	public void WithoutAJobOnlyTheCommandsThatNeedNoneRun()
	{
		OpenJobWithBatch();
		Click(EclipseRibbonItemID.CloseJob);
		Assert.Null(Jobs.CurrentJob);
		Assert.False(Form.IsEnable(EclipseRibbonItemID.NewBatch));
		Assert.True(Form.IsEnable(EclipseRibbonItemID.OpenJob));
		// A click on the disabled New Batch still leaves no job open.
		Click(EclipseRibbonItemID.NewBatch);
		Assert.Null(Jobs.CurrentJob);
		// A running scan leaves only Stop and the viewers; Stop needs a running scan.
		Assert.True(RibbonBarManager.IsCommandEnabled(EclipseRibbonItemID.StopScan, EclipseWorkingMode.Normal, true, true, true, true));
		Assert.False(RibbonBarManager.IsCommandEnabled(EclipseRibbonItemID.NewDocument, EclipseWorkingMode.Normal, true, true, true, true));
		Assert.True(RibbonBarManager.IsCommandEnabled(EclipseRibbonItemID.ZoomModePageFit, EclipseWorkingMode.Normal, true, true, true, true));
		Assert.False(RibbonBarManager.IsCommandEnabled(EclipseRibbonItemID.StopScan, EclipseWorkingMode.Normal, true, true, true, false));
		// Page commands need pages.
		Assert.False(RibbonBarManager.IsCommandEnabled(EclipseRibbonItemID.Cut, EclipseWorkingMode.Normal, true, true, false, false));
	}

	/// <summary>
	/// Runs a modal message loop, as the program's own loop runs, until the condition holds (at most a minute).
	/// </summary>
	static void RunIdle(Func<bool> done)
	{
		// A one-minute deadline, checked on every tick together with the condition.
		DateTime end = DateTime.Now.AddSeconds(60);
		// A 1×1 form shown with ShowDialog runs a full modal message loop, which raises
		// Application.Idle whenever its queue empties.
		using (Form idle = new Form { ShowInTaskbar = false, Size = new System.Drawing.Size(1, 1) })
		using (Timer timer = new Timer { Interval = 100 })
		{
			// Each tick closes the form once the condition holds or the deadline passes, which
			// ends ShowDialog.
			timer.Tick += delegate { if (done() || DateTime.Now > end) idle.Close(); };
			timer.Start();
			idle.ShowDialog();
		}
		// After the loop ends, the condition must hold, so a timeout fails the test.
		Assert.True(done());
	}

	[Fact]
	public void IdleTimeAutoSavesTheEditedBatchAndJobAndAutoRefreshesTheJobsList()
	{
		// Program.Initialize hooks the idle handler after it has made the settings from the installed
		// folders; here the handler is hooked the same way on the settings the window runs with.
		const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
		// throwOnError is true, so a missing Program type fails the test at once.
		Type program = Type.GetType("Galtarix.Eclipse.CommonApplication.Program, Galtarix.Eclipse", true);
		// Application_Idle is a private static method with the EventHandler signature, so a
		// delegate can be made from it and hooked to Application.Idle.
		EventHandler idle = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), program.GetMethod("Application_Idle", flags));
		AppSettingsManager settings = m_window.Settings;
		// The six settings changed below are kept as one tuple and put back in finally.
		var saved = (settings.RoleType, settings.AutoSave, settings.AutoRefresh, settings.AutoSaveBatchIdleTimeout, settings.AutoSaveJobIdleTimeout, settings.AutoRefreshBatchesIdleTimeout);
		// The window's settings and the log manager are put into Program's static fields, which
		// the Program class keeps them in.
		program.GetField("sm_AppSettingsManager", flags).SetValue(null, settings);
		program.GetField("sm_LogManager", flags).SetValue(null, Galtarix.VRS.UI.Common.Tools.LogManager.GetInstance());
		OpenJobWithBatch();
		// A new document changes the batch, giving the autosave something to write.
		Click(EclipseRibbonItemID.NewDocument);
		string batchFolder = Path.Combine(settings.BatchesPath, Jobs.CurrentJob.Name), jobFolder = Path.Combine(settings.JobsPath, Jobs.CurrentJob.Name);
		// Gives the latest write time of any file under the folder. Max throws if the folder holds
		// no file.
		Func<string, DateTime> written = folder => Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Max(File.GetLastWriteTime);
		DateTime batchWritten = written(batchFolder), jobWritten = written(jobFolder);
		int refreshed = 0;
		// Counts every JobsListChanged, to tell whether a refresh happened.
		EventHandler<JobsListChangedEventArgs> changed = (s, e) => refreshed++;
		Jobs.JobsListChanged += changed;
		Application.Idle += idle;
		try
		{
			settings.AutoSave = true;
			settings.AutoRefresh = false;
			// Both autosave timeouts are set to 1, so the save comes during the first idle time.
			settings.AutoSaveBatchIdleTimeout = settings.AutoSaveJobIdleTimeout = 1;
			RunIdle(() => written(batchFolder) > batchWritten && written(jobFolder) > jobWritten);
			// Auto refresh is off in this phase, so no jobs list change may have been raised.
			Assert.Equal(0, refreshed);
			settings.RoleType = RoleType.Operator;
			settings.AutoSave = false;
			settings.AutoRefresh = true;
			settings.AutoRefreshBatchesIdleTimeout = 1;
			// In the second phase only auto refresh is on, and the test waits for at least one
			// JobsListChanged.
			RunIdle(() => refreshed > 0);
		}
		finally
		{
			// The handler is unhooked first, so it never runs on later tests' idle time with the
			// restored settings or with Program's cleared field.
			Application.Idle -= idle;
			Jobs.JobsListChanged -= changed;
			(settings.RoleType, settings.AutoSave, settings.AutoRefresh, settings.AutoSaveBatchIdleTimeout, settings.AutoSaveJobIdleTimeout, settings.AutoRefreshBatchesIdleTimeout) = saved;
			// Program's settings field goes back to null once the handler is no longer hooked.
			program.GetField("sm_AppSettingsManager", flags).SetValue(null, null);
		}
	}
}
