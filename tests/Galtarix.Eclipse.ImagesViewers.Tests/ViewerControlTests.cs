/*
 * Checks the page image viewer's scale and offset arithmetic against a fixed 400 by 300 client
 * area. NewViewer saves a blank PNG of the asked size to a temporary file and loads it. Each
 * expected number therefore follows from the client size, the image size and the zoom scale. Drag
 * plays the protected mouse handlers as down, one move and up, which is how the band tests get
 * their zoom and crop rectangles.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.ImagesViewers;
using Xunit;

// The rules of the page image control: fit scales, zoom steps, offset limits, zoom and crop bands.
public class ViewerControlTests
{
	static ViewerControl NewViewer(int width, int height)
	{
		string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
		using (var bitmap = new Bitmap(width, height))
			bitmap.Save(file, ImageFormat.Png);
		var viewer = new ViewerControl { ClientSize = new Size(400, 300) };
		viewer.ImageInfo = new ImageInfo(file, false, EclipseVrsViewMode.ActualView, true);
		viewer.UpdateUI_LoadImageFile();
		return viewer;
	}

	/// <summary>
	/// The MethodInfo comes from Control, which declares these handlers, and Invoke dispatches
	/// virtually, so ViewerControl's overrides run with a one-click left-button event.
	/// </summary>
	static void Mouse(ViewerControl viewer, string method, int x, int y) =>
		typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });

	static void Drag(ViewerControl viewer, Point from, Point to)
	{
		Mouse(viewer, "OnMouseDown", from.X, from.Y);
		Mouse(viewer, "OnMouseMove", to.X, to.Y);
		Mouse(viewer, "OnMouseUp", to.X, to.Y);
	}

	[Fact]
	public void FitModesTakeTheirRatioOfClientToImageAndOneExcludesTheOthers()
	{
		ViewerControl viewer = NewViewer(1000, 500);
		Assert.Equal(1000, viewer.ImageWidth);
		viewer.SetFitPage(true);
		// A 1000 by 500 image in 400 by 300 gives fit page the smaller ratio, min(400/1000,
		// 300/500) = 0.4, while LastZoomScale keeps the scale before it, 1.0; fit height then
		// takes 300/500 and fit width 400/1000.
		Assert.Equal(0.4, viewer.ZoomScale, 3);
		Assert.Equal(1.0, viewer.LastZoomScale);
		viewer.SetFitHeight(true);
		Assert.Equal(0.6, viewer.ZoomScale, 3);
		Assert.False(viewer.FitPage);
		Assert.Equal(0.4, viewer.LastZoomScale, 3);
		viewer.SetFitWidth(true);
		Assert.Equal(0.4, viewer.ZoomScale, 3);
		Assert.True(viewer.FitWidth && !viewer.FitHeight);
	}

	[Fact]
	public void AFinerZoomStepIsAQuarterAndStopsAtTheLimits()
	{
		ViewerControl viewer = NewViewer(100, 100);
		viewer.Zoom_SetZoomScale(1.0);
		// A step multiplies or divides by 1.25 (1.0 gives 1.25 and 0.8) and is held within 0.1 to
		// 8.0: 7.0 × 1.25 = 8.75 gives 8.0, and 0.11 / 1.25 = 0.088 gives 0.1.
		Assert.Equal(1.25, viewer.Zoom_GetNextZoomScale(true), 3);
		Assert.Equal(0.8, viewer.Zoom_GetNextZoomScale(false), 3);
		viewer.Zoom_SetZoomScale(7.0);
		Assert.Equal(8.0, viewer.Zoom_GetNextZoomScale(true));
		viewer.Zoom_SetZoomScale(8.0);
		Assert.False(viewer.IsZoomInCapable);
		viewer.Zoom_SetZoomScale(0.11);
		Assert.Equal(0.1, viewer.Zoom_GetNextZoomScale(false));
		Assert.True(viewer.IsZoomOutCapable);
	}

	[Fact]
	public void OffsetsStayWithinTheScaledImageAndAWindowStepStopsAtTheEnd()
	{
		ViewerControl viewer = NewViewer(1000, 500);
		int changes = 0;
		viewer.OffsetChanged += (s, e) => changes++;
		viewer.SetHorizontalOffset(5000);
		viewer.SetVerticalOffset(-5);
		// At scale 1.0 the offsets range over 0 to 1000 − 400 = 600 across and 0 to 500 − 300 =
		// 200 down, so 5000 and −5 are clamped; the vertical call changes nothing, hence a single
		// event.
		Assert.Equal(600, viewer.HorizontalOffset);
		Assert.Equal(0, viewer.VerticalOffset);
		Assert.Equal(1, changes);
		// A window step adds the 300-pixel height and is clamped to 200; at 200 no move is left,
		// so the second step returns false.
		Assert.True(viewer.MoveOneWindowVertical(true));
		Assert.Equal(200, viewer.VerticalOffset);
		Assert.False(viewer.MoveOneWindowVertical(true));
		// Doubling the scale keeps the image pixel at the top-left corner.
		viewer.Zoom_SetZoomScale(2.0);
		Assert.Equal(new Point(1200, 400), new Point(viewer.HorizontalOffset, viewer.VerticalOffset));
	}

	[Fact]
	public void AZoomBandGivesTheScaleThatFillsTheView()
	{
		ViewerControl viewer = NewViewer(1000, 500);
		viewer.BandingMode = ViewerControl.eBandingMode.BANDINGMODEMOUSEUPZOOM;
		bool zoomed = false;
		viewer.ZoomonRectangle += (s, e) => zoomed = true;
		Drag(viewer, new Point(10, 10), new Point(110, 60));
		Assert.True(zoomed);
		Assert.Equal(new Rectangle(10, 10, 100, 50), viewer.LastZoomRectangle);
		// Filling 400 by 300 from the 100 by 50 band takes the smaller ratio, min(400/100, 300/50)
		// = 4.0.
		Assert.Equal(4.0, viewer.Zoom_CalcScaleForBandZoom(viewer.RectClient), 3);
		Assert.False(viewer.DragInProgress);
	}

	[Fact]
	public void ACropBandIsAskedForInImagePixels()
	{
		ViewerControl viewer = NewViewer(1000, 500);
		viewer.Zoom_SetZoomScale(0.5);
		viewer.BandingMode = ViewerControl.eBandingMode.BANDINGMODEMOUSEUPCROP;
		viewer.MouseMode = MOUSE_MODE.MM_DRAWING;
		Rectangle requested = Rectangle.Empty;
		bool toolbar = false;
		viewer.ShowCropToolbarRequested += (s, e) => toolbar = true;
		viewer.RequestCropping += (s, e) => requested = e.CropRectangle;
		// A band too small to see is no crop rectangle.
		Drag(viewer, new Point(10, 10), new Point(12, 12));
		Assert.False(viewer.CanCropArea());
		Drag(viewer, new Point(10, 10), new Point(110, 60));
		Assert.True(toolbar);
		Assert.Equal(MOUSE_MODE.MM_OBJ_SELECTED, viewer.MouseMode);
		viewer.CropArea();
		// At scale 0.5 with zero offsets each screen pixel is two image pixels, so the band
		// (10,10,100,50) comes out as (20,20,200,100).
		Assert.Equal(new Rectangle(20, 20, 200, 100), requested);
		viewer.ResetCropRectangle();
		Assert.Equal(MOUSE_MODE.MM_DRAWING, viewer.MouseMode);
		Assert.False(viewer.CanCropArea());
	}
}
