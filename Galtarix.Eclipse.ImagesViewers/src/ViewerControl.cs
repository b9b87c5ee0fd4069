using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.Events;

namespace Galtarix.Eclipse.ImagesViewers
{
	/// <summary>
	/// Draws the page image with GDI+. The zoom scale is a factor (1.0 is actual size); offsets
	/// are in pixels of the scaled image, and the image is drawn from the top-left corner, so a
	/// viewer point p shows image pixel (p + offset) / scale. The mouse draws bands that zoom,
	/// pan, crop or draw the current zone, depending on BandingMode.
	/// </summary>
	public class ViewerControl : Control
	{
		#region Nested types

		public enum eAction
		{
			ACTIONNONE,
			ACTIONPAN,
			ACTIONMOUSEUPZOOM,
			ACTIONDRAWZONE
		}

		public enum eBandingMode
		{
			BANDINGMODENORMAL,
			BANDINGMODEPAN,
			BANDINGMODEMOUSEUPZOOM,
			BANDINGMODEDRAWZONE,
			BANDINGMODEMOUSEUPCROP
		}

		public enum eZoomType
		{
			ZOOMTYPEFROMTOPLEFT,
			ZOOMTYPEFROMCENTER
		}

		public enum eZoneAction
		{
			ZONEACTIONNONE
		}

		public class OffsetChangedEventArgs : EventArgs
		{
			public OffsetChangedEventArgs(bool bHorizontalOffsetChanged, bool bVerticalOffsetChanged)
			{
				HorizontalOffsetChanged = bHorizontalOffsetChanged;
				VerticalOffsetChanged = bVerticalOffsetChanged;
			}

			public bool HorizontalOffsetChanged { get; private set; }
			public bool VerticalOffsetChanged { get; private set; }
		}

		private enum DragKind
		{
			None,
			Pan,
			Band,
			MoveCrop,
			ResizeCrop
		}

		#endregion

		#region Constants

		// The same limits as SingleImageViewerUI's 10 and 800 percent.
		private const double cm_dblMinZoomScale = 0.1;
		private const double cm_dblMaxZoomScale = 8.0;
		private const double cm_dblZoomStep = 1.25;
		private const int cm_nMinBandSize = 4;

		#endregion

		#region Fields

		private Image m_image;
		private double m_dblZoomScale = 1.0;
		private bool m_bFitPage;
		private bool m_bFitWidth;
		private bool m_bFitHeight;
		private int m_nHorizontalOffset;
		private int m_nVerticalOffset;
		private bool m_bOptimizedPaint;
		private MOUSE_MODE m_mouseMode = MOUSE_MODE.MM_NONE;

		private DragKind m_dragKind = DragKind.None;
		private Point m_ptMouseDown;
		private Point m_ptStartOffset;
		private Rectangle m_band = Rectangle.Empty;
		private Rectangle m_cropRect = Rectangle.Empty; // image pixels
		private Rectangle m_cropStartRect = Rectangle.Empty; // viewer pixels
		private RESIZE_BORDER m_resizeBorder = RESIZE_BORDER.RB_NONE;
		private readonly RectTracker m_tracker;

		private readonly Dictionary<Guid, ZoneInfo> m_zones = new Dictionary<Guid, ZoneInfo>();
		private readonly List<ZoneInfo> m_barcodeZones = new List<ZoneInfo>();
		private Guid m_currentZoneId = Guid.Empty;

		#endregion

		public ViewerControl()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
			         ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			TabStop = true;
			m_tracker = new RectTracker(this);
			ImageInfo = new ImageInfo(string.Empty, false, default(EclipseVrsViewMode), false);
		}

		#region Events

		public event EventHandler<OffsetChangedEventArgs> OffsetChanged;
		public event EventHandler<EventArgs> ZoomScaleChanged;
		public event EventHandler<EventArgs> ZoomonRectangle;
		public event EventHandler<EventArgs> ImageFileLoaded;
		public event EventHandler<RequestCroppingEventArgs> RequestCropping;
		public event EventHandler CropCancelled;
		public event MouseEventHandler ShowCropToolbarRequested;
		public event EventHandler<CurrentZoneChangedEventArgs> CurrentZoneChanged;
		public event EventHandler<ViewParameterChangedEventArgs> ViewParameterChanged;
		public event EventHandler RequestShowView;
		public event EventHandler ProcessingMouseDown;
		public event EventHandler ProcessingMouseUp;

		#endregion

		#region Properties

		internal ImageInfo ImageInfo { get; set; }

		public int ImageWidth => m_image == null ? 0 : m_image.Width;

		public int ImageHeight => m_image == null ? 0 : m_image.Height;

		public double ZoomScale => m_dblZoomScale;

		/// <summary>
		/// The scale in use before the last fit mode was switched on.
		/// </summary>
		public double LastZoomScale { get; set; }

		public bool FitPage => m_bFitPage;

		public bool FitWidth => m_bFitWidth;

		public bool FitHeight => m_bFitHeight;

		public int HorizontalOffset => m_nHorizontalOffset;

		public int VerticalOffset => m_nVerticalOffset;

		public Rectangle RectClient => ClientRectangle;

		/// <summary>
		/// The last zoom band, in viewer coordinates.
		/// </summary>
		public Rectangle LastZoomRectangle { get; private set; }

		public eAction Action { get; set; }

		public eBandingMode BandingMode { get; set; }

		public eZoneAction ZoneAction { get; set; }

		public eZoomType ZoomType { get; set; }

		public MOUSE_MODE MouseMode
		{
			get => m_mouseMode;
			set
			{
				m_mouseMode = value;
				InvalidateView();
			}
		}

		/// <summary>
		/// True while the left button drags a band, a pan or the crop rectangle. Clearing it drops
		/// the drag.
		/// </summary>
		public bool DragInProgress
		{
			get => m_dragKind != DragKind.None;
			set
			{
				if (!value && m_dragKind != DragKind.None)
				{
					m_dragKind = DragKind.None;
					m_band = Rectangle.Empty;
					Capture = false;
					InvalidateView();
				}
			}
		}

		/// <summary>
		/// Set when the mouse moved beyond the drag size during the last press, so the release is
		/// no click.
		/// </summary>
		public bool DisableMouseClick { get; private set; }

		public bool MouseDownInsideImageRectangle { get; private set; }

		/// <summary>
		/// When set, the image counts as pannable both ways whatever its size.
		/// </summary>
		public bool DisabledCheckForPanabled { get; set; }

		public bool IsZoomInCapable => m_image != null && m_dblZoomScale < cm_dblMaxZoomScale;

		public bool IsZoomOutCapable => m_image != null && m_dblZoomScale > cm_dblMinZoomScale;

		/// <summary>
		/// Requests at or below this level are queued in OptimizedUpdateUIRequest instead of being
		/// carried out at once.
		/// </summary>
		public UpdateUIRequest OptimizableUpdateUIRequestLevel { get; set; }

		/// <summary>
		/// The queued requests, carried out by ExectueOptimizedUpdateUIRequest.
		/// </summary>
		public UpdateUIRequest OptimizedUpdateUIRequest { get; set; }

		/// <summary>
		/// While set, the control is not invalidated; switching it off repaints once.
		/// </summary>
		public bool OptimizedPaint
		{
			get => m_bOptimizedPaint;
			set
			{
				m_bOptimizedPaint = value;
				InvalidateView();
			}
		}

		private Size ScaledImageSize => m_image == null
			? Size.Empty
			: new Size((int) Math.Round(m_image.Width * m_dblZoomScale), (int) Math.Round(m_image.Height * m_dblZoomScale));

		private Rectangle ImageRectangleOnView => new Rectangle(new Point(-m_nHorizontalOffset, -m_nVerticalOffset), ScaledImageSize);

		#endregion

		#region Image

		/// <summary>
		/// Loads ImageInfo.FilePath (its first frame). A file GDI+ cannot read leaves the viewer
		/// empty.
		/// </summary>
		public void UpdateUI_LoadImageFile()
		{
			DisposeImage();
			if (!string.IsNullOrEmpty(ImageInfo.FilePath))
			{
				try
				{
					using (var stream = new MemoryStream(File.ReadAllBytes(ImageInfo.FilePath)))
					using (var image = Image.FromStream(stream))
					{
						m_image = new Bitmap(image);
					}
				}
				catch (Exception ex) when (ex is ArgumentException || ex is IOException || ex is OutOfMemoryException)
				{
					m_image = null;
				}
			}

			UpdateUI_LayoutHelper();
			ImageFileLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void UpdateUI_ClearImage()
		{
			DisposeImage();
			SetOffsets(0, 0);
			InvalidateView();
		}

		public void UpdateUI_RefreshImage(bool bReloadImage)
		{
			if (bReloadImage)
			{
				UpdateUI_LoadImageFile();
			}

			InvalidateView();
		}

		public void Terminate()
		{
			CleanupMouseActions();
			OptimizedUpdateUIRequest = UpdateUIRequest.None;
			ClearZones();
			ClearBarcodeZones();
			DisposeImage();
		}

		private void DisposeImage()
		{
			if (m_image != null)
			{
				m_image.Dispose();
				m_image = null;
			}
		}

		#endregion

		#region Zoom

		public void SetFitPage(bool bFit)
		{
			SetFit(bFit, ref m_bFitPage);
		}

		public void SetFitWidth(bool bFit)
		{
			SetFit(bFit, ref m_bFitWidth);
		}

		public void SetFitHeight(bool bFit)
		{
			SetFit(bFit, ref m_bFitHeight);
		}

		private void SetFit(bool bFit, ref bool bFlag)
		{
			if (bFit && !bFlag)
			{
				LastZoomScale = m_dblZoomScale;
			}

			m_bFitPage = m_bFitWidth = m_bFitHeight = false;
			bFlag = bFit;
			if (bFit)
			{
				ApplyFitScale();
			}
		}

		/// <summary>
		/// Fit page takes the smaller of the width and height ratios of the client area to the
		/// image: 1000 x 2000 pixels in 500 x 500 gives 0.25. The result is not clamped.
		/// </summary>
		private void ApplyFitScale()
		{
			if (m_image == null || ClientSize.Width <= 0 || ClientSize.Height <= 0)
			{
				return;
			}

			double dblWidthScale = (double) ClientSize.Width / m_image.Width;
			double dblHeightScale = (double) ClientSize.Height / m_image.Height;
			if (m_bFitPage)
			{
				SetScale(Math.Min(dblWidthScale, dblHeightScale));
			}
			else if (m_bFitWidth)
			{
				SetScale(dblWidthScale);
			}
			else if (m_bFitHeight)
			{
				SetScale(dblHeightScale);
			}
		}

		public void Zoom_SetZoomScale(double dblZoomScale)
		{
			SetScale(dblZoomScale);
		}

		/// <summary>
		/// The next finer step: the scale times or divided by 1.25, within 0.1 to 8.
		/// </summary>
		public double Zoom_GetNextZoomScale(bool bZoomIn)
		{
			return bZoomIn
				? Math.Min(m_dblZoomScale * cm_dblZoomStep, cm_dblMaxZoomScale)
				: Math.Max(m_dblZoomScale / cm_dblZoomStep, cm_dblMinZoomScale);
		}

		/// <summary>
		/// The scale the viewer uses for the wanted one: the wanted scale within 0.1 to 8.
		/// actualSize is 1 for a scale of 1.0.
		/// </summary>
		public double GetEffectiveZoomScale(out int orientation, out int actualSize, double dblDesiredZoomScale)
		{
			double dblScale = Math.Min(Math.Max(dblDesiredZoomScale, cm_dblMinZoomScale), cm_dblMaxZoomScale);
			orientation = 0;
			actualSize = dblScale == 1.0 ? 1 : 0;
			return dblScale;
		}

		/// <summary>
		/// The scale at which the last zoom band fills the given area: a 100 x 50 band at scale 1
		/// in a 600 x 400 area gives 6.
		/// </summary>
		public double Zoom_CalcScaleForBandZoom(Rectangle rectTarget)
		{
			if (LastZoomRectangle.Width <= 0 || LastZoomRectangle.Height <= 0)
			{
				return m_dblZoomScale;
			}

			double dblBandWidth = LastZoomRectangle.Width / m_dblZoomScale;
			double dblBandHeight = LastZoomRectangle.Height / m_dblZoomScale;
			return Math.Min(rectTarget.Width / dblBandWidth, rectTarget.Height / dblBandHeight);
		}

		/// <summary>
		/// Keeps the image pixel at the viewer's top-left corner in place.
		/// </summary>
		private void SetScale(double dblZoomScale)
		{
			if (dblZoomScale <= 0 || dblZoomScale == m_dblZoomScale)
			{
				return;
			}

			double dblRatio = dblZoomScale / m_dblZoomScale;
			m_dblZoomScale = dblZoomScale;
			SetOffsets((int) (m_nHorizontalOffset * dblRatio), (int) (m_nVerticalOffset * dblRatio));
			ZoomScaleChanged?.Invoke(this, EventArgs.Empty);
			RaiseViewParameterChanged(this, new ViewParameterChangedEventArgs(EclipseViewParameters.ZoomScale));
			RequestUpdate(UpdateUIRequest.UpdateUI_Layout);
		}

		public void UpdateZoomCropUI()
		{
			InvalidateView();
		}

		#endregion

		#region Offsets

		public int GetMaxHorizontalOffset()
		{
			return Math.Max(0, ScaledImageSize.Width - ClientSize.Width);
		}

		public int GetMaxVerticalOffset()
		{
			return Math.Max(0, ScaledImageSize.Height - ClientSize.Height);
		}

		public void SetHorizontalOffset(int nOffset)
		{
			SetOffsets(nOffset, m_nVerticalOffset);
		}

		public void SetVerticalOffset(int nOffset)
		{
			SetOffsets(m_nHorizontalOffset, nOffset);
		}

		/// <summary>
		/// Offsets are kept within 0 and the scaled image size less the client size.
		/// </summary>
		private void SetOffsets(int nHorizontal, int nVertical)
		{
			nHorizontal = Math.Min(Math.Max(nHorizontal, 0), GetMaxHorizontalOffset());
			nVertical = Math.Min(Math.Max(nVertical, 0), GetMaxVerticalOffset());
			bool bHorizontalChanged = nHorizontal != m_nHorizontalOffset;
			bool bVerticalChanged = nVertical != m_nVerticalOffset;
			if (!bHorizontalChanged && !bVerticalChanged)
			{
				return;
			}

			m_nHorizontalOffset = nHorizontal;
			m_nVerticalOffset = nVertical;
			OffsetChanged?.Invoke(this, new OffsetChangedEventArgs(bHorizontalChanged, bVerticalChanged));
			RaiseViewParameterChanged(this, new ViewParameterChangedEventArgs(EclipseViewParameters.Offset));
			RequestUpdate(UpdateUIRequest.RefreshImage);
		}

		/// <summary>
		/// Scrolls one client height; returns false when the image is already at that end.
		/// </summary>
		public bool MoveOneWindowVertical(bool bDown)
		{
			int nOldOffset = m_nVerticalOffset;
			SetVerticalOffset(bDown ? nOldOffset + ClientSize.Height : nOldOffset - ClientSize.Height);
			return m_nVerticalOffset != nOldOffset;
		}

		public bool IsHorizalPanable()
		{
			return DisabledCheckForPanabled || ScaledImageSize.Width > ClientSize.Width;
		}

		public bool IsVerticalPanable()
		{
			return DisabledCheckForPanabled || ScaledImageSize.Height > ClientSize.Height;
		}

		public bool IsInsideImageRectangle(Point ptScreen)
		{
			return m_image != null && Rectangle.Intersect(ImageRectangleOnView, ClientRectangle)
				.Contains(PointToClient(ptScreen));
		}

		#endregion

		#region Update requests

		/// <summary>
		/// Queued requests are carried out by the owner on the next idle pass.
		/// </summary>
		public void Request_UpdateUIOnApplicationIdle(UpdateUIRequest request)
		{
			OptimizedUpdateUIRequest |= request;
		}

		public void ExectueOptimizedUpdateUIRequest()
		{
			UpdateUIRequest request = OptimizedUpdateUIRequest;
			OptimizedUpdateUIRequest = UpdateUIRequest.None;
			Execute(request);
		}

		/// <summary>
		/// Carries out the queued requests and brings the layout up to date.
		/// </summary>
		public void ExectueAllOptimizedUpdateUIRequest()
		{
			ExectueOptimizedUpdateUIRequest();
			UpdateUI_LayoutHelper();
		}

		public void UpdateUI_Layout()
		{
			OptimizedUpdateUIRequest &= ~(UpdateUIRequest.UpdateUI_Layout | UpdateUIRequest.RefreshImage);
			UpdateUI_LayoutHelper();
		}

		/// <summary>
		/// Applies the fit mode to the current size and image, keeps the offsets in range and
		/// repaints.
		/// </summary>
		public void UpdateUI_LayoutHelper()
		{
			ApplyFitScale();
			SetOffsets(m_nHorizontalOffset, m_nVerticalOffset);
			InvalidateView();
		}

		private void RequestUpdate(UpdateUIRequest request)
		{
			if (request <= OptimizableUpdateUIRequestLevel)
			{
				OptimizedUpdateUIRequest |= request;
			}
			else
			{
				Execute(request);
			}
		}

		private void Execute(UpdateUIRequest request)
		{
			if ((request & UpdateUIRequest.LoadImageFile) != 0)
			{
				UpdateUI_LoadImageFile();
			}

			if ((request & UpdateUIRequest.UpdateUI_Layout) != 0)
			{
				UpdateUI_LayoutHelper();
			}

			if ((request & (UpdateUIRequest.RefreshImage | UpdateUIRequest.RefreshView)) != 0)
			{
				InvalidateView();
			}

			if ((request & UpdateUIRequest.ShowView) != 0)
			{
				RequestShowView?.Invoke(this, EventArgs.Empty);
			}
		}

		public void RaiseViewParameterChanged(object sender, ViewParameterChangedEventArgs e)
		{
			ViewParameterChanged?.Invoke(sender, e);
		}

		private void InvalidateView()
		{
			if (!m_bOptimizedPaint)
			{
				Invalidate();
			}
		}

		public void Test()
		{
			ExectueAllOptimizedUpdateUIRequest();
			Refresh();
		}

		#endregion

		#region Crop

		public bool CanCropArea()
		{
			return m_image != null && m_cropRect.Width > 0 && m_cropRect.Height > 0;
		}

		/// <summary>
		/// Asks the owner to crop the page to the crop rectangle, in image pixels.
		/// </summary>
		public void CropArea()
		{
			if (CanCropArea())
			{
				RequestCropping?.Invoke(this, new RequestCroppingEventArgs(m_cropRect));
			}
		}

		/// <summary>
		/// Drops the crop rectangle. Unless bClearOnly is set, the crop band mode waits for a new
		/// rectangle.
		/// </summary>
		public void ResetCropRectangle(bool bClearOnly = false)
		{
			m_cropRect = Rectangle.Empty;
			DragInProgress = false;
			if (!bClearOnly && BandingMode == eBandingMode.BANDINGMODEMOUSEUPCROP)
			{
				m_mouseMode = MOUSE_MODE.MM_DRAWING;
			}

			InvalidateView();
		}

		/// <summary>
		/// Drops the crop rectangle and, unless bKeepCropMode is set, tells the owner that cropping
		/// ended.
		/// </summary>
		public void CancelCropping(bool bKeepCropMode)
		{
			ResetCropRectangle(true);
			m_mouseMode = MOUSE_MODE.MM_NONE;
			if (!bKeepCropMode)
			{
				CropCancelled?.Invoke(this, EventArgs.Empty);
			}
		}

		#endregion

		#region Zones

		public void SetCurrentZoneId(Guid id)
		{
			m_currentZoneId = id;
			InvalidateView();
		}

		public void SetZone(Guid id, Rectangle zone, bool bUserDefined, bool bVisible, bool bPassedConfidence)
		{
			m_zones[id] = new ZoneInfo(zone, bUserDefined, bVisible, bPassedConfidence);
			InvalidateView();
		}

		public void SetCurrentZone(Rectangle zone, bool bUserDefined, bool bVisible, bool bPassedConfidence)
		{
			SetZone(m_currentZoneId, zone, bUserDefined, bVisible, bPassedConfidence);
		}

		public void ClearZones()
		{
			m_zones.Clear();
			InvalidateView();
		}

		public void AddBarcodeZone(Rectangle zone, bool bVisible)
		{
			m_barcodeZones.Add(new ZoneInfo(zone, false, bVisible, true));
			InvalidateView();
		}

		public void ClearBarcodeZones()
		{
			m_barcodeZones.Clear();
			InvalidateView();
		}

		#endregion

		#region Mouse

		public void CleanupMouseActions()
		{
			DragInProgress = false;
		}

		/// <summary>
		/// Point.Empty gives the cursor of the banding mode; a point over the crop rectangle gives
		/// its handle's cursor.
		/// </summary>
		public void SetCursor(Point pt)
		{
			switch (BandingMode)
			{
				case eBandingMode.BANDINGMODEPAN:
					Cursor = Cursors.Hand;
					break;
				case eBandingMode.BANDINGMODEMOUSEUPZOOM:
				case eBandingMode.BANDINGMODEDRAWZONE:
					Cursor = Cursors.Cross;
					break;
				case eBandingMode.BANDINGMODEMOUSEUPCROP:
					int nBorder = 0;
					Cursor = pt != Point.Empty && m_mouseMode == MOUSE_MODE.MM_OBJ_SELECTED && CanCropArea()
						? m_tracker.CursorCheck(ToCropRectangle(ImageToView(m_cropRect)), pt, ref nBorder)
						: Cursors.Cross;
					break;
				default:
					Cursor = Cursors.Default;
					break;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			ProcessingMouseDown?.Invoke(this, EventArgs.Empty);
			Focus();
			MouseDownInsideImageRectangle = IsInsideImageRectangle(PointToScreen(e.Location));
			DisableMouseClick = false;
			m_ptMouseDown = e.Location;
			m_ptStartOffset = new Point(m_nHorizontalOffset, m_nVerticalOffset);
			if (e.Button == MouseButtons.Left && MouseDownInsideImageRectangle)
			{
				m_dragKind = GetDragKind(e.Location);
				m_band = Rectangle.Empty;
				Capture = m_dragKind != DragKind.None;
			}

			base.OnMouseDown(e);
		}

		private DragKind GetDragKind(Point pt)
		{
			switch (BandingMode)
			{
				case eBandingMode.BANDINGMODEPAN:
					return DragKind.Pan;
				case eBandingMode.BANDINGMODEMOUSEUPZOOM:
				case eBandingMode.BANDINGMODEDRAWZONE:
					return DragKind.Band;
				case eBandingMode.BANDINGMODEMOUSEUPCROP:
					if (m_mouseMode == MOUSE_MODE.MM_OBJ_SELECTED && CanCropArea())
					{
						m_cropStartRect = ImageToView(m_cropRect);
						int nBorder = 0;
						m_tracker.CursorCheck(ToCropRectangle(m_cropStartRect), pt, ref nBorder);
						m_resizeBorder = (RESIZE_BORDER) nBorder;
						if (m_resizeBorder != RESIZE_BORDER.RB_NONE)
						{
							return DragKind.ResizeCrop;
						}

						if (m_cropStartRect.Contains(pt))
						{
							return DragKind.MoveCrop;
						}
					}

					m_cropRect = Rectangle.Empty;
					m_mouseMode = MOUSE_MODE.MM_DRAWING;
					return DragKind.Band;
				default:
					return DragKind.None;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (m_dragKind != DragKind.None && (e.Button & MouseButtons.Left) != 0)
			{
				var dragSize = SystemInformation.DragSize;
				if (Math.Abs(e.X - m_ptMouseDown.X) > dragSize.Width / 2 || Math.Abs(e.Y - m_ptMouseDown.Y) > dragSize.Height / 2)
				{
					DisableMouseClick = true;
				}

				// A band turns into a pan when the owner switches to panning during the press.
				if (m_dragKind == DragKind.Band && BandingMode == eBandingMode.BANDINGMODEPAN)
				{
					m_dragKind = DragKind.Pan;
					m_band = Rectangle.Empty;
					m_ptMouseDown = e.Location;
					m_ptStartOffset = new Point(m_nHorizontalOffset, m_nVerticalOffset);
				}

				Drag(e.Location);
			}
			else
			{
				SetCursor(e.Location);
			}

			base.OnMouseMove(e);
		}

		private void Drag(Point pt)
		{
			var imageRect = Rectangle.Intersect(ImageRectangleOnView, ClientRectangle);
			switch (m_dragKind)
			{
				case DragKind.Pan:
					SetOffsets(m_ptStartOffset.X - (pt.X - m_ptMouseDown.X), m_ptStartOffset.Y - (pt.Y - m_ptMouseDown.Y));
					break;
				case DragKind.Band:
					m_band = Rectangle.Intersect(new CropRectangle(m_ptMouseDown, pt).GetRectangle(), imageRect);
					if (BandingMode == eBandingMode.BANDINGMODEMOUSEUPCROP)
					{
						m_cropRect = ViewToImage(m_band);
					}

					break;
				case DragKind.MoveCrop:
					var moved = m_cropStartRect;
					moved.Offset(pt.X - m_ptMouseDown.X, pt.Y - m_ptMouseDown.Y);
					moved.X = Math.Min(Math.Max(moved.X, imageRect.Left), imageRect.Right - moved.Width);
					moved.Y = Math.Min(Math.Max(moved.Y, imageRect.Top), imageRect.Bottom - moved.Height);
					m_cropRect = ViewToImage(moved);
					break;
				case DragKind.ResizeCrop:
					m_cropRect = ViewToImage(Rectangle.Intersect(ResizeCropRectangle(pt), imageRect));
					break;
			}

			InvalidateView();
		}

		/// <summary>
		/// Moves the edges that the grabbed handle stands on by the mouse's travel.
		/// </summary>
		private Rectangle ResizeCropRectangle(Point pt)
		{
			int dx = pt.X - m_ptMouseDown.X;
			int dy = pt.Y - m_ptMouseDown.Y;
			var rc = new CropRectangle(m_cropStartRect.Location, new Point(m_cropStartRect.Right, m_cropStartRect.Bottom));
			switch (m_resizeBorder)
			{
				case RESIZE_BORDER.RB_TOPLEFT:
				case RESIZE_BORDER.RB_BOTTOMLEFT:
				case RESIZE_BORDER.RB_LEFT:
					rc.P1 = new Point(rc.P1.X + dx, rc.P1.Y);
					break;
				case RESIZE_BORDER.RB_TOPRIGHT:
				case RESIZE_BORDER.RB_BOTTOMRIGHT:
				case RESIZE_BORDER.RB_RIGHT:
					rc.P2 = new Point(rc.P2.X + dx, rc.P2.Y);
					break;
			}

			switch (m_resizeBorder)
			{
				case RESIZE_BORDER.RB_TOPLEFT:
				case RESIZE_BORDER.RB_TOPRIGHT:
				case RESIZE_BORDER.RB_TOPCENTER:
					rc.P1 = new Point(rc.P1.X, rc.P1.Y + dy);
					break;
				case RESIZE_BORDER.RB_BOTTOMLEFT:
				case RESIZE_BORDER.RB_BOTTOMRIGHT:
				case RESIZE_BORDER.RB_BOTTOMCENTER:
					rc.P2 = new Point(rc.P2.X, rc.P2.Y + dy);
					break;
			}

			return rc.GetRectangle();
		}

		/// <summary>
		/// The MouseUp event comes first, so the owner can still act on the drag (Ctrl crops at
		/// once). A band too small to see is dropped.
		/// </summary>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Left && m_dragKind != DragKind.None)
			{
				var kind = m_dragKind;
				var band = m_band;
				DragInProgress = false;
				bool bBandDrawn = band.Width >= cm_nMinBandSize && band.Height >= cm_nMinBandSize;
				if (kind == DragKind.Band && BandingMode == eBandingMode.BANDINGMODEMOUSEUPZOOM && bBandDrawn)
				{
					LastZoomRectangle = band;
					ZoomonRectangle?.Invoke(this, EventArgs.Empty);
				}
				else if (kind == DragKind.Band && BandingMode == eBandingMode.BANDINGMODEDRAWZONE && bBandDrawn)
				{
					var zone = ViewToImage(band);
					SetCurrentZone(zone, true, true, true);
					CurrentZoneChanged?.Invoke(this, new CurrentZoneChangedEventArgs(zone, true));
				}
				else if (BandingMode == eBandingMode.BANDINGMODEMOUSEUPCROP && kind != DragKind.Pan)
				{
					if (CanCropArea() && (kind != DragKind.Band || bBandDrawn))
					{
						m_mouseMode = MOUSE_MODE.MM_OBJ_SELECTED;
						ShowCropToolbarRequested?.Invoke(this, e);
					}
					else
					{
						m_cropRect = Rectangle.Empty;
					}
				}

				InvalidateView();
			}

			ProcessingMouseUp?.Invoke(this, EventArgs.Empty);
		}

		#endregion

		#region Painting

		private Rectangle ViewToImage(Rectangle rc)
		{
			return Rectangle.FromLTRB(
				(int) ((rc.Left + m_nHorizontalOffset) / m_dblZoomScale), (int) ((rc.Top + m_nVerticalOffset) / m_dblZoomScale),
				(int) ((rc.Right + m_nHorizontalOffset) / m_dblZoomScale), (int) ((rc.Bottom + m_nVerticalOffset) / m_dblZoomScale));
		}

		private Rectangle ImageToView(Rectangle rc)
		{
			return Rectangle.FromLTRB(
				(int) (rc.Left * m_dblZoomScale) - m_nHorizontalOffset, (int) (rc.Top * m_dblZoomScale) - m_nVerticalOffset,
				(int) (rc.Right * m_dblZoomScale) - m_nHorizontalOffset, (int) (rc.Bottom * m_dblZoomScale) - m_nVerticalOffset);
		}

		private static CropRectangle ToCropRectangle(Rectangle rc)
		{
			return new CropRectangle(rc.Location, rc.Size);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			SetOffsets(m_nHorizontalOffset, m_nVerticalOffset);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(BackColor);
			if (m_image == null)
			{
				return;
			}

			// Only the visible part of the image is drawn.
			var dest = Rectangle.Intersect(ImageRectangleOnView, ClientRectangle);
			if (!dest.IsEmpty)
			{
				var src = new RectangleF((float) ((dest.X + m_nHorizontalOffset) / m_dblZoomScale),
					(float) ((dest.Y + m_nVerticalOffset) / m_dblZoomScale), (float) (dest.Width / m_dblZoomScale),
					(float) (dest.Height / m_dblZoomScale));
				g.InterpolationMode = m_dblZoomScale < 1 ? InterpolationMode.HighQualityBilinear : InterpolationMode.NearestNeighbor;
				g.DrawImage(m_image, dest, src, GraphicsUnit.Pixel);
			}

			foreach (var pair in m_zones)
			{
				DrawZone(g, pair.Value, pair.Key == m_currentZoneId, pair.Value.GreenBorderColor ? Color.Green : Color.Red);
			}

			foreach (var zone in m_barcodeZones)
			{
				DrawZone(g, zone, false, Color.Blue);
			}

			if (!m_band.IsEmpty && BandingMode != eBandingMode.BANDINGMODEMOUSEUPCROP)
			{
				using (var pen = new Pen(ForeColor) {DashStyle = DashStyle.Dash})
				{
					g.DrawRectangle(pen, m_band);
				}
			}

			if (BandingMode == eBandingMode.BANDINGMODEMOUSEUPCROP && CanCropArea())
			{
				var crop = ImageToView(m_cropRect);
				using (var pen = new Pen(Color.Gold) {DashStyle = DashStyle.Dash})
				{
					g.DrawRectangle(pen, crop);
				}

				if (m_mouseMode == MOUSE_MODE.MM_OBJ_SELECTED)
				{
					m_tracker.DrawSelectionTrackers(g, ToCropRectangle(crop));
				}
			}
		}

		/// <summary>
		/// User-defined zones are drawn solid, the others dashed; the current zone is thicker.
		/// </summary>
		private void DrawZone(Graphics g, ZoneInfo zone, bool bCurrent, Color color)
		{
			if (!zone.Visible || zone.Zone.IsEmpty)
			{
				return;
			}

			zone.UpdateScreenZone(m_dblZoomScale, m_dblZoomScale, m_nHorizontalOffset, m_nVerticalOffset);
			using (var pen = new Pen(color, bCurrent ? 3 : 1))
			{
				pen.DashStyle = zone.UserDefined ? DashStyle.Solid : DashStyle.Dash;
				g.DrawRectangle(pen, zone.ScreenZone);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisposeImage();
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
