using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.VRS.UI.Common.Tools;
using Moq;
using Xunit;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

// The viewers and JobsManager are singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The single-page viewer joined as 047's MainForm joins it: its manager initialized with the
/// program's managers, the viewer on the ribbon main form.
/// </summary>
public class ViewerEnvironment : IDisposable
{
	public readonly TestEnvironment Env = new TestEnvironment();
	public readonly SingleImageViewerUI UI = new SingleImageViewerUI { Dock = DockStyle.Fill };
	public readonly SingleImageViewerManager Manager = SingleImageViewerManager.GetInstance();

	public ViewerEnvironment()
	{
		var ribbon = new Mock<IRibbonForm>();
		ribbon.Setup(f => f.GetMainForm()).Returns(Env.Form);
		EclipseToolsManager.GetInstance().Initialize(ribbon.Object);
		Env.Form.ClientSize = new Size(500, 600);
		Env.Form.Controls.Add(UI);
		Env.Form.Show();
		Manager.Initialize(UI, EclipseImageViewerID.SingleImageViewer, false, LogManager.GetInstance(), EclipseToolsManager.GetInstance(),
			Env.Settings, ShortcutKeysManager.GetInstance(), ThemesManager.GetInstance(), EclipseViewersManager.GetInstance(), Env.ScanManager, Env.Jobs);
	}

	public void Dispose()
	{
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
		viewer.Env.NewJob("Viewer " + Path.GetRandomFileName());
		viewer.Env.ScanPages(3);
		Jobs.SetCurrentDocument(1);
		Jobs.SplitFrom(2);
		EclipseViewersManager.GetInstance().SetCurrentImageViewer(EclipseImageViewerID.SingleImageViewer);
		Manager.ShowView();
		TestEnvironment.Pump(() => viewer.UI.Visible);
		Jobs.SetCurrent(1, 1);
		TestEnvironment.Pump(() => ShowsCurrentPage());
	}

	bool ShowsCurrentPage() =>
		Image.ImageInfo.FilePath == Path.GetFullPath(Jobs.CurrentPage.Page.OutputImage.Filename) && Image.ImageWidth > 0;

	void ClickScrollbar(string button) =>
		((Button)typeof(BatchViewerScrollbarUI).GetField(button, BindingFlags.Instance | BindingFlags.NonPublic)
			.GetValue(viewer.UI.batchViewerScrollbarUI)).PerformClick();

	void Drag(Point from, Point to)
	{
		foreach (var step in new[] { ("OnMouseDown", from), ("OnMouseMove", to), ("OnMouseUp", to) })
			typeof(Control).GetMethod(step.Item1, BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(Image, new object[] { new MouseEventArgs(MouseButtons.Left, 1, step.Item2.X, step.Item2.Y, 0) });
	}

	[Fact]
	public void ShowsTheCurrentPageAndGoesToPagesAndDocuments()
	{
		ShowNewBatch();
		Assert.Equal(200, Image.ImageWidth);

		(string button, int document, int page)[] steps =
		{
			("buttonDown", 2, 1), ("buttonDown", 2, 2), ("buttonUp", 2, 1), ("buttonTop", 1, 1),
			("buttonNextDoc", 2, 1), ("buttonBottom", 2, 2), ("buttonPrevDoc", 1, 1)
		};
		foreach (var step in steps)
		{
			ClickScrollbar(step.button);
			Assert.Equal((step.document, step.page), (Jobs.CurrentDocumentNumber, Jobs.CurrentPageNumber));
			TestEnvironment.Pump(ShowsCurrentPage);
		}
	}

	[Fact]
	public void TheGoToDialogMakesTheEnteredPageCurrent()
	{
		ShowNewBatch();
		var timer = new Timer { Interval = 50 };
		timer.Tick += (s, e) =>
		{
			foreach (Form form in Application.OpenForms)
				if (form is GoToForm goTo)
				{
					timer.Stop();
					goTo.SetCurrentDocAndPage(2, 2);
					((Button)goTo.AcceptButton).PerformClick();
				}
		};
		timer.Start();
		ClickScrollbar("buttonGoto");
		Assert.Equal((2, 2), (Jobs.CurrentDocumentNumber, Jobs.CurrentPageNumber));
	}

	[Fact]
	public void ZoomModesFitThePageAndStepsGoThroughThePresets()
	{
		ShowNewBatch();
		Manager.Zoom_SetZoomMode(EclipseZoomMode.FitWidth);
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
		Assert.False(Manager.Zoom_SetZoomScale(900));
		Assert.Equal(EclipseZoomMode.UserDefinedZoomScale, Manager.Zoom_GetZoomMode());
	}

	[Fact]
	public void PanningMovesTheImageAndAZoomBandEnlargesIt()
	{
		ShowNewBatch();
		Manager.Zoom_SetZoomScale(800);
		Manager.OnCommand(EclipseViewerCommand.Panning);
		Drag(new Point(100, 100), new Point(40, 70));
		Assert.Equal(new Point(60, 30), new Point(Image.HorizontalOffset, Image.VerticalOffset));

		Manager.Zoom_SetZoomMode(EclipseZoomMode.FitWidth);
		int fitScale = Manager.Zoom_GetZoomScale();
		Manager.OnCommand(EclipseViewerCommand.CroppingZoomOut);
		Drag(new Point(10, 10), new Point(60, 40));
		Assert.True(Manager.Zoom_GetZoomScale() > fitScale);
		Assert.Equal(EclipseZoomMode.UserDefinedZoomScale, Manager.ZoomMode);
	}

	[Fact]
	public void MiniToolbarCommandsRotateRecolourAndCropTheCurrentPage()
	{
		ShowNewBatch();
		viewer.UI.ShowMiniToolbar(new Point(10, 10));
		viewer.UI.miniToolbar.MiniToolbarRotateRight.PerformClick();
		TestEnvironment.Pump(() => Jobs.CurrentPage.OutputImageSize == new Size(100, 200));

		viewer.UI.ShowMiniToolbar(new Point(10, 10));
		ColorMode colour = Jobs.GetAvailableColorsOfCurrentPage().Contains(ColorMode.Grayscale) ? ColorMode.Grayscale : ColorMode.BW;
		(colour == ColorMode.BW ? viewer.UI.miniToolbar.MiniToolbarBW : viewer.UI.miniToolbar.MiniToolbarGray).PerformClick();
		TestEnvironment.Pump(() => Jobs.CurrentPage.OutputImageColorMode == colour);

		// Crop: the crop tool, a band on the page, then the toolbar's crop button.
		Manager.Zoom_SetZoomMode(EclipseZoomMode.ActualSize);
		Manager.OnCommand(EclipseViewerCommand.CroppingNone);
		Drag(new Point(10, 20), new Point(60, 100));
		viewer.UI.miniToolbar.MiniToolbarCrop.PerformClick();
		TestEnvironment.Pump(() => Jobs.CurrentPage.OutputImageSize == new Size(50, 80));
	}
}
