using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.JobsManagement;
using Xunit;
using ToolkitPage = Galtarix.Eclipse.Toolkit.Pages.Page;

// The page corrections of the ribbon as a user runs them on a scanned page.
public partial class RibbonCommandTests
{
	/// <summary>The size of the page's image as it stands on disk.</summary>
	static Size ImageSize(DiskPage page)
	{
		using (FileStream stream = File.OpenRead(((ToolkitPage)page.Page).OutputImage.Filename))
		using (Image image = Image.FromStream(stream))
			return image.Size;
	}

	/// <summary>A scanned page (200x100), picked in the thumbnails as a user picks it.</summary>
	DiskPage ScannedPickedPage()
	{
		OpenJobWithBatch();
		ScanFolder(1);
		DiskPage page = Jobs.CurrentPage;
		Jobs.SelectPages(new SortedList<int, List<int>> { { Jobs.CurrentDocumentNumber, new List<int> { page.Number } } });
		return page;
	}

	static bool WaitingDialogOpen => Application.OpenForms.OfType<Galtarix.VRS.UI.Common.Tools.WaitingDialog>().Any(f => f.Visible);

	[Fact]
	public void RotateRightTurnsThePageImageGivesTheWindowBackAndUndoTurnsItBack()
	{
		DiskPage page = ScannedPickedPage();
		Assert.Equal(new Size(200, 100), ImageSize(page));
		Click(EclipseRibbonItemID.PageEditingRotateRight);
		Pump(() => !WaitingDialogOpen && m_window.Form.Enabled);
		Assert.Equal(new Size(100, 200), ImageSize(page));
		Click(EclipseRibbonItemID.Undo);
		Pump(() => !WaitingDialogOpen && m_window.Form.Enabled);
		Assert.Equal(new Size(200, 100), ImageSize(page));
	}

	[Fact]
	public void FreeAngleOfTheRibbonTurnsThePage()
	{
		DiskPage page = ScannedPickedPage();
		// The items stand in the Manual Corrections group.
		foreach (EclipseRibbonItemID id in new[] { EclipseRibbonItemID.BarEditItemSpinEditVRSAngle, EclipseRibbonItemID.BarEditItemTrackBarVRSRotateFullDegrees, EclipseRibbonItemID.BarEditItemTrackBarVRSRotateTenthsofDegrees })
			Assert.NotEmpty(Form.GetRibbonItem(id).Links);
		((BarEditItem)Form.GetRibbonItem(EclipseRibbonItemID.BarEditItemSpinEditVRSAngle)).EditValue = 90m;
		Pump(() => ImageSize(page) == new Size(100, 200));
		// Half a degree (five tenths) keeps the page's size.
		((BarEditItem)Form.GetRibbonItem(EclipseRibbonItemID.BarEditItemTrackBarVRSRotateTenthsofDegrees)).EditValue = 5;
		Pump(() => ImageSize(page) == new Size(200, 100));
		Assert.Equal(50, ((ToolkitPage)page.Page).VrsCmdSettings.RotateAngle);
	}

	[Fact]
	public void CropSubmitCropsThePageToTheDrawnBand()
	{
		OpenJobWithBatch();
		ScanFolder(2);
		Click(EclipseRibbonItemID.ViewerModeSingleImage);
		Click(EclipseRibbonItemID.ZoomModeFullSize);
		ViewerControl viewer = SingleImageViewerManager.GetInstance().SingleImageViewerUI.ImageViewer;
		// The first page is picked, as a user goes to it; the viewer loads it when the program is idle.
		Jobs.SetCurrent(Jobs.CurrentDocumentNumber, 1);
		RunIdle(() => viewer.ImageWidth == 200);
		Click(EclipseRibbonItemID.PageEditingCrop);
		// The band opens the viewer's mini toolbar, which reads the ribbon's draw-zone state.
		foreach (var (step, x, y) in new[] { ("OnMouseDown", 10, 10), ("OnMouseMove", 60, 40), ("OnMouseUp", 60, 40) })
			typeof(Control).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
		Assert.True(viewer.CanCropArea());
		Click(EclipseRibbonItemID.PageEditingCropSubmit);
		RunIdle(() => Jobs.CurrentPage.OutputImageSize == new Size(50, 30));
	}

	[Fact]
	public void TheMiniToolbarOfADrawnCropBandOpensWhereTheBandEndsAndItsCropButtonCrops()
	{
		OpenJobWithBatch();
		ScanFolder(2);
		Click(EclipseRibbonItemID.ViewerModeSingleImage);
		Click(EclipseRibbonItemID.ZoomModeFullSize);
		SingleImageViewerUI ui = SingleImageViewerManager.GetInstance().SingleImageViewerUI;
		ViewerControl viewer = ui.ImageViewer;
		Jobs.SetCurrent(Jobs.CurrentDocumentNumber, 1);
		RunIdle(() => viewer.ImageWidth == 200);
		Click(EclipseRibbonItemID.PageEditingCrop);
		// The pointer stays by the band's end after the button is released: the toolbar stays open.
		foreach (var (step, button, x, y) in new[] { ("OnMouseDown", MouseButtons.Left, 10, 10), ("OnMouseMove", MouseButtons.Left, 60, 40), ("OnMouseUp", MouseButtons.Left, 60, 40), ("OnMouseMove", MouseButtons.None, 62, 42) })
			typeof(Control).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(viewer, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
		var toolbar = (MinitoolbarXtraForm)typeof(SingleImageViewerUI).GetField("miniToolbar", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui);
		Assert.Equal(viewer.PointToScreen(new Point(60, 40)), toolbar.Location);
		toolbar.MiniToolbarCrop.PerformClick();
		RunIdle(() => Jobs.CurrentPage.OutputImageSize == new Size(50, 30));
	}
}
