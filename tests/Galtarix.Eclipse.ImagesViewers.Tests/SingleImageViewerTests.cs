/*
 * Tests of the single-page viewer on a shown form, driven the way a user would drive it. A class
 * fixture builds the viewer once on its own TestEnvironment. Each test then scans a fresh
 * three-page batch into a new job and shows its first page. The tests act through the scrollbar
 * buttons, the mini toolbar, manager commands, and protected mouse and key handlers reached by
 * reflection. They check the jobs manager's current page, the zoom scale and offsets, recorded
 * undoable actions or written files. Zoom mode and current tool stay set from one test to the next
 * because the fixture is shared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.Tools;
using BitMiracle.LibTiff.Classic;
using Moq;
using Xunit;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using UndoRedoManager = Galtarix.Eclipse.Tools.UndoRedoManager;

// The viewers and JobsManager are singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The single-page viewer joined as 047's MainForm joins it: its manager initialized with the
/// program's managers, the viewer on the ribbon main form.
/// </summary>
public class ViewerEnvironment : IDisposable
{
	/// <summary>
	/// Field initializers run before the constructor body, so the form, the UI and the manager
	/// singleton all exist when the constructor wires them together.
	/// </summary>
	public readonly TestEnvironment Env = new TestEnvironment();
	public readonly SingleImageViewerUI UI = new SingleImageViewerUI { Dock = DockStyle.Fill };
	public readonly SingleImageViewerManager Manager = SingleImageViewerManager.GetInstance();

	public ViewerEnvironment()
	{
		// The tools manager reaches the main form only through IRibbonForm; the mock hands it the
		// test's form.
		var ribbon = new Mock<IRibbonForm>();
		ribbon.Setup(f => f.GetMainForm()).Returns(Env.Form);
		EclipseToolsManager.GetInstance().Initialize(ribbon.Object);
		// A fixed client area keeps layout-derived values, such as the fit-width scale, the same
		// on every run.
		Env.Form.ClientSize = new Size(500, 600);
		Env.Form.Controls.Add(UI);
		Env.Form.Show();
		// The shortcut manager is initialized before it is passed into the viewer manager's
		// Initialize.
		ShortcutKeysManager.GetInstance().Initialize(false);
		Manager.Initialize(UI, EclipseImageViewerID.SingleImageViewer, false, LogManager.GetInstance(), EclipseToolsManager.GetInstance(),
			Env.Settings, ShortcutKeysManager.GetInstance(), ThemesManager.GetInstance(), EclipseViewersManager.GetInstance(), Env.ScanManager, Env.Jobs);
		EclipseToolsManager.ApplicationInitStatus = InitStatus.Ready;
	}

	/// <summary>The viewer does its queued updates when the message loop goes idle.</summary>
	public static void Pump(Func<bool> done) =>
		TestEnvironment.Pump(() =>
		{
			// DoEvents alone does not raise Idle, so each poll raises it. This also runs
			// TestEnvironment's AnswerMessageBoxes, which answers message boxes and the pending
			// Dialog while a test waits.
			Application.RaiseIdle(EventArgs.Empty);
			return done();
		});

	public void Dispose()
	{
		// The viewer exits first, while the toolkit, storage and the form hosting it still exist;
		// Env.Dispose tears those down.
		Manager.Exit();
		Env.Dispose();
	}
}

public class SingleImageViewerTests : IClassFixture<ViewerEnvironment>
{
	readonly ViewerEnvironment viewer;
	JobsManager Jobs => viewer.Env.Jobs;
	SingleImageViewerManager Manager => viewer.Manager;
	ViewerControl Image => viewer.UI.ImageViewer;

	public SingleImageViewerTests(ViewerEnvironment viewer)
	{
		this.viewer = viewer;
	}

	/// <summary>A job whose batch holds three scanned pages, in documents of 1 and 2 pages, shown in the viewer.</summary>
	void ShowNewBatch()
	{
		// A random name makes each test's job new; NewJob records it so Dispose deletes its
		// folders.
		viewer.Env.NewJob("Viewer " + Path.GetRandomFileName());
		viewer.Env.ScanPages(3);
		Jobs.SetCurrentDocument(1);
		// Splitting the three-page document from page 2 leaves document 1 with one page and
		// document 2 with two pages.
		Jobs.SplitFrom(2);
		EclipseViewersManager.GetInstance().SetCurrentImageViewer(EclipseImageViewerID.SingleImageViewer);
		Manager.ShowView();
		ViewerEnvironment.Pump(() => viewer.UI.Visible);
		Jobs.SetCurrent(1, 1);
		ViewerEnvironment.Pump(() => ShowsCurrentPage());
	}

	/// <summary>
	/// The path is compared in full form, and a nonzero width shows the image is loaded, not only
	/// named.
	/// </summary>
	bool ShowsCurrentPage() =>
		Image.ImageInfo.FilePath == Path.GetFullPath(Jobs.CurrentPage.Page.OutputImage.Filename) && Image.ImageWidth > 0;

	/// <summary>
	/// The scrollbar's buttons are private fields; a wrong name makes GetField return null and the
	/// test fail at GetValue.
	/// </summary>
	void ClickScrollbar(string button) =>
		((Button)typeof(BatchViewerScrollbarUI).GetField(button, BindingFlags.Instance | BindingFlags.NonPublic)
			.GetValue(viewer.UI.batchViewerScrollbarUI)).PerformClick();

	void Drag(Point from, Point to)
	{
		// Control's protected handlers are called directly with the left button, skipping window
		// messages. There is a single move, to the end point, and coordinates are in the viewer's
		// client pixels.
		foreach (var step in new[] { ("OnMouseDown", from), ("OnMouseMove", to), ("OnMouseUp", to) })
			typeof(Control).GetMethod(step.Item1, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(Image, new object[] { new MouseEventArgs(MouseButtons.Left, 1, step.Item2.X, step.Item2.Y, 0) });
	}

	[Fact]
	public void ShowsTheCurrentPageAndGoesToPagesAndDocuments()
	{
		ShowNewBatch();
		// WriteTiff makes every page 200 pixels wide.
		Assert.Equal(200, Image.ImageWidth);

		(string button, int document, int page)[] steps =
		{
			("buttonDown", 2, 1), ("buttonDown", 2, 2), ("buttonUp", 2, 1), ("buttonTop", 1, 1),
			("buttonNextDoc", 2, 1), ("buttonBottom", 2, 2), ("buttonPrevDoc", 1, 1)
		};
		// Traced from (1,1): Down goes to (2,1) because document 1 has one page, then to (2,2). Up
		// returns to (2,1) and Top to (1,1). NextDoc gives (2,1), Bottom the last page (2,2), and
		// PrevDoc (1,1).
		foreach (var step in steps)
		{
			ClickScrollbar(step.button);
			Assert.Equal((step.document, step.page), (Jobs.CurrentDocumentNumber, Jobs.CurrentPageNumber));
			// Waiting for the page to load gives every click a settled viewer to start from.
			ViewerEnvironment.Pump(ShowsCurrentPage);
		}

		// The viewer's shortcut for the next page (Alt+PageDown) goes the same way.
		typeof(SingleImageViewerUI).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(viewer.UI, new object[] { new Message(), Keys.Alt | Keys.PageDown });
		// From (1,1) the next page crosses into document 2.
		Assert.Equal((2, 1), (Jobs.CurrentDocumentNumber, Jobs.CurrentPageNumber));
	}

	[Fact]
	public void TheGoToDialogMakesTheEnteredPageCurrent()
	{
		ShowNewBatch();
		// The numbers are typed in as soon as the dialog is up; the environment answers it with OK.
		var typing = new TypeInGoToForm();
		// The click blocks in the dialog's modal loop, so the filter sees its messages and keeps
		// setting 2,2. Returning false lets every message through, and the filter goes once the
		// dialog has closed.
		Application.AddMessageFilter(typing);
		ClickScrollbar("buttonGoto");
		Application.RemoveMessageFilter(typing);
		Assert.Equal((2, 2), (Jobs.CurrentDocumentNumber, Jobs.CurrentPageNumber));
	}

	class TypeInGoToForm : IMessageFilter
	{
		public bool PreFilterMessage(ref Message m)
		{
			foreach (GoToForm goTo in Application.OpenForms.OfType<GoToForm>())
				goTo.SetCurrentDocAndPage(2, 2);
			return false;
		}
	}

	[Fact]
	public void ZoomModesFitThePageAndStepsGoThroughThePresets()
	{
		ShowNewBatch();
		Manager.Zoom_SetZoomMode(EclipseZoomMode.FitWidth);
		// The scale is the client width as a percent of the 200-pixel page; a 500-pixel width
		// would give 250.
		Assert.Equal((int)Math.Round(100.0 * Image.ClientSize.Width / 200), Manager.Zoom_GetZoomScale());
		Manager.Zoom_SetZoomMode(EclipseZoomMode.ActualSize);
		Assert.Equal(100, Manager.Zoom_GetZoomScale());

		// A step goes from the nearest preset: 85 is nearest 80, 90 ties and goes to 100.
		Assert.True(Manager.Zoom_SetZoomScale(85));
		Manager.Zoom_ZoomIn(true);
		Assert.Equal(100, Manager.Zoom_GetZoomScale());
		Manager.Zoom_SetZoomScale(90);
		Manager.Zoom_ZoomOut(true);
		Assert.Equal(80, Manager.Zoom_GetZoomScale());
		// A scale out of range is refused and leaves the user-defined mode the earlier scales set.
		Assert.False(Manager.Zoom_SetZoomScale(900));
		Assert.Equal(EclipseZoomMode.UserDefinedZoomScale, Manager.Zoom_GetZoomMode());
	}

	[Fact]
	public void PanningMovesTheImageAndAZoomBandEnlargesIt()
	{
		ShowNewBatch();
		// At 800% the page is far larger than the control, so it can scroll both ways.
		Manager.Zoom_SetZoomScale(800);
		Manager.OnCommand(EclipseViewerCommand.Panning);
		Drag(new Point(100, 100), new Point(40, 70));
		// The image follows the pointer: dragging by (-60,-30) from zero offsets gives offsets
		// (60,30).
		Assert.Equal(new Point(60, 30), new Point(Image.HorizontalOffset, Image.VerticalOffset));

		Manager.Zoom_SetZoomMode(EclipseZoomMode.FitWidth);
		int fitScale = Manager.Zoom_GetZoomScale();
		Manager.OnCommand(EclipseViewerCommand.CroppingZoomOut);
		// Under this tool a 50 by 30 band zooms above the fit-width scale and switches to a
		// user-defined mode.
		Drag(new Point(10, 10), new Point(60, 40));
		Assert.True(Manager.Zoom_GetZoomScale() > fitScale);
		Assert.Equal(EclipseZoomMode.UserDefinedZoomScale, Manager.ZoomMode);
	}

	[Fact]
	public void MiniToolbarCommandsRotateAndCropTheCurrentPage()
	{
		ShowNewBatch();
		// The jobs manager records each page command it carries out as an undoable action.
		var done = new List<string>();
		// Action names are collected only while subscribed, so later tests' actions do not land in
		// the list.
		EventHandler<UndoRedoManager.ActionsEventArgs> onDone = (s, e) => done.AddRange(e.Actions);
		UndoRedoManager.GetInstance().ActionsDone += onDone;
		viewer.UI.ShowMiniToolbar(new Point(10, 10));
		viewer.UI.miniToolbar.MiniToolbarRotateRight.PerformClick();
		UndoRedoManager.GetInstance().ActionsDone -= onDone;
		Assert.Single(done);

		// Crop: the crop tool, a band on the page, then the toolbar's crop button.
		Manager.Zoom_SetZoomMode(EclipseZoomMode.ActualSize);
		Manager.OnCommand(EclipseViewerCommand.CroppingNone);
		Drag(new Point(10, 20), new Point(60, 100));
		viewer.UI.miniToolbar.MiniToolbarCrop.PerformClick();
		Assert.Equal(new Size(50, 80), Jobs.CurrentBatch.GetPage(Jobs.CurrentDocumentNumber, Jobs.CurrentPageNumber).OutputImageSize);
	}

	[Fact]
	public void SavePageAsWritesTheCurrentPageWithTheChosenConverter()
	{
		ShowNewBatch();
		// The name has no extension; the saver adds the converter's.
		string file = Path.Combine(viewer.Env.Root, Guid.NewGuid().ToString("N"));
		// The user types a name without its extension in the save dialog and saves.
		viewer.Env.Dialog = dialog =>
		{
			List<Control> controls = TestEnvironment.Descendants(dialog).ToList();
			// In the save dialog the file name box is the one combo that can be typed into.
			controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
			controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
		};
		viewer.UI.ShowMiniToolbar(new Point(10, 10));
		viewer.UI.miniToolbar.MiniToolbarSave.PerformClick();
		// The first page converter (BMP) is chosen; the name gets its extension.
		using (var saved = new Bitmap(file + ".BMP"))
			Assert.Equal(200, saved.Width);
	}

	[Fact]
	public void AZoneDrawnOnAnotherPageMovesTheCurrentIndexFieldThere()
	{
		ShowNewBatch();
		Jobs.NewIndexField();
		Jobs.SetCurrent(2, 2);
		// The zone is drawn in the key-from-image mode, while the page 2 of document 2 is current
		// and the new index field is current.
		EclipseViewersManager.GetInstance().SetCurrentWorkingMode(EclipseWorkingMode.KeyFromImage);
		Manager.OnCommand(EclipseViewerCommand.DrawZone);
		Rectangle zone = Rectangle.Empty;
		Image.CurrentZoneChanged += (s, e) => zone = e.NewZone;
		Drag(new Point(10, 10), new Point(60, 40));
		Assert.False(zone.IsEmpty);
		Assert.Equal(2, Jobs.CurrentIndexField.OnPage);
	}

	/// <summary>Scans one 8-bit gray page into the current document, as TestEnvironment.ScanPages scans bitonal ones.</summary>
	void ScanGrayPage()
	{
		string folder = Path.Combine(viewer.Env.Root, Path.GetRandomFileName());
		Directory.CreateDirectory(folder);
		// Every 8-bit row is zeros, a black page under MINISBLACK, in one directory.
		using (Tiff tiff = Tiff.Open(Path.Combine(folder, "gray.tif"), "w"))
		{
			tiff.SetField(TiffTag.IMAGEWIDTH, 200);
			tiff.SetField(TiffTag.IMAGELENGTH, 100);
			tiff.SetField(TiffTag.BITSPERSAMPLE, 8);
			tiff.SetField(TiffTag.SAMPLESPERPIXEL, 1);
			tiff.SetField(TiffTag.PHOTOMETRIC, Photometric.MINISBLACK);
			tiff.SetField(TiffTag.XRESOLUTION, 200.0);
			tiff.SetField(TiffTag.YRESOLUTION, 200.0);
			tiff.SetField(TiffTag.RESOLUTIONUNIT, ResUnit.INCH);
			for (int y = 0; y < 100; y++)
				tiff.WriteScanline(new byte[200], y);
		}
		viewer.Env.ScanFolder(folder);
	}

	[Fact]
	public void TheColourButtonsSetAnotherAvailableColourOfThePage()
	{
		ShowNewBatch();
		ScanGrayPage();
		// The gray page follows the first page, in document 1.
		Jobs.SetCurrent(1, 2);
		ViewerEnvironment.Pump(ShowsCurrentPage);
		Assert.Equal(ColorMode.Grayscale, Jobs.CurrentPage.OutputImageColorMode);
		Assert.Contains(ColorMode.BW, Jobs.GetAvailableColorsOfCurrentPage());
		var done = new List<string>();
		EventHandler<UndoRedoManager.ActionsEventArgs> onDone = (s, e) => done.AddRange(e.Actions);
		UndoRedoManager.GetInstance().ActionsDone += onDone;
		// The button of the page's own colour is down; clicking it again sends nothing.
		viewer.UI.ShowMiniToolbar(new Point(10, 10));
		// Each click is made on a freshly shown toolbar, so its buttons reflect the current page.
		viewer.UI.miniToolbar.MiniToolbarGray.PerformClick();
		Assert.Empty(done);
		viewer.UI.ShowMiniToolbar(new Point(10, 10));
		viewer.UI.miniToolbar.MiniToolbarBW.PerformClick();
		UndoRedoManager.GetInstance().ActionsDone -= onDone;
		Assert.Single(done);
	}

	[Fact]
	public void TheCropToolLeavesTheColourButtonsAsTheyAre()
	{
		// The toolbar is built alone, with no viewer; an empty ItemClicked handler gives its
		// clicks a subscriber.
		using (var toolbar = new MinitoolbarXtraForm())
		{
			toolbar.ItemClicked += (s, e) => { };
			toolbar.MiniToolbarGray.Down = true;
			toolbar.MiniToolbarCropTool.PerformClick();
			Assert.True(toolbar.MiniToolbarCropTool.Down);
			Assert.True(toolbar.MiniToolbarGray.Down);
		}
	}
}
