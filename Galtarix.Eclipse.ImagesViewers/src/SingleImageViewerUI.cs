/*
 * Hosts a ViewerControl image viewer with two title bars, a batch scroll bar, a tooltip controller
 * and an on-demand mini toolbar, and turns mouse, wheel and key input into view-mode and zoom
 * changes or into events for the owning SingleImageViewerManager. Initialize stores that manager,
 * which most methods dereference, wires the viewer and Application.Idle handlers, and sets
 * Initialized last; Exit removes that wiring. Zoom is kept as a percent clamped to 10–800,
 * together with a zoom mode and a focus point in actual image pixels. Many redraws are queued on
 * the viewer and run later by Application_Idle. The WaitCropping flag makes key handling swallow
 * input while a crop runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using Galtarix.Eclipse.EclipseStorage;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.EclipseTools.Events;
using Galtarix.Eclipse.ImagesViewers.Properties;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using KeyboardActionEventArgs = Galtarix.Eclipse.EclipseTools.KeyboardActionEventArgs;

namespace Galtarix.Eclipse.ImagesViewers
{
	/// <summary>
	/// Most members dereference SingleImageViewerManager without a null check, so they need
	/// Initialize to have run first; the resize handler is the only one that copes with the manager
	/// still being null.
	/// </summary>
	public class SingleImageViewerUI : UserControl
	{
		#region Nested types
		public enum ViewerAction
		{
			VA_NONE,
			VA_ACTUALSIZE,
			VA_FITHEIGHT,
			VA_FITWIDTH,
			VA_FITTO,
			VA_ZOOMIN,
			VA_ZOOMOUT,
			VA_ZOOMONRECTANGLE,
			VA_FITPAGE
		}

		/// <summary>
		/// Carries a single navigation action; the wheel handler raises it through MouseCommand
		/// with GoToNextWindowDown or GoToNextWindowUp.
		/// </summary>
		public delegate void NavigateEventHandler(EclipseShortcutKeysMappingAction action);

		public delegate void ViewModeEvent(EclipseImageViewModes eViewMode);

		/// <summary>
		/// Matches the signature of UpdateUI_LoadImageFile, so that method can re-invoke itself on
		/// the UI thread through Control.Invoke when called from another thread.
		/// </summary>
		private delegate void UpdateUI_LoadImageFileCallback(string strImageFilePath, bool bImageUpdated,
			EclipseVrsViewMode vrsViewMode, bool bAccessible);

		#endregion

		#region Constants

		/// <summary>
		/// Clamp bounds for Zoom_SetZoomScale, in percent, so 800 is a viewer scale of 8.0 and 10
		/// is 0.1.
		/// </summary>
		public const int cm_nMaxZoomScale = 800;
		public const int cm_nMinZoomScale = 10;
		/// <summary>
		/// Pixel height given to the preview title bar in HybridView; the viewer is moved down by
		/// this amount and shrunk by it.
		/// </summary>
		public const int cm_nPreviewTitleBarHeight = 55;
		/// <summary>
		/// Right-hand padding for the preview labels when the control is wide enough to right-align
		/// them.
		/// </summary>
		public const int cm_nPreviewTitleSpacePaddedLeft = 10;
		/// <summary>
		/// Initialize sets the pan-switch timer to this plus one, so holding the left button for
		/// 501 ms in ZoomOnRectangle turns the gesture into a pan.
		/// </summary>
		public const int cm_nTimerSwitchViewModeTime = 500;

		/// <summary>
		/// Extended window styles that CreateParams ORs in when DevExpress right-to-left is on: the
		/// first mirrors this window's layout and the second stops child windows from inheriting
		/// the mirroring.
		/// </summary>
		private const int WS_EX_LAYOUTRTL = 0x400000;
		private const int WS_EX_NOINHERITLAYOUT = 0x100000;

		/// <summary>
		/// Ascending zoom steps in percent, used by GetCurrentZoomScaleStep and
		/// GetNextZoomScaleStep. The search takes the first entry at or above the current scale, so
		/// the table must stay sorted; its ends match cm_nMinZoomScale and cm_nMaxZoomScale.
		/// </summary>
		private readonly int[] m_nZoomScaleStepValues = {
			10, 12, 15, 20, 25, 30,
			40, 50, 60, 80, 100, 120,
			150, 200, 250, 300, 400, 500,
			600, 800
		};

		#endregion

		#region  Fields

		/// <summary>
		/// Set by a qualifying left click and cleared by a double click or by the double-click
		/// timer tick. The timer reads it to tell a lone click from the first half of a double
		/// click.
		/// </summary>
		private bool m_bSingleClicked;
		/// <summary>
		/// While true, Zoom_ByUserZoomScale returns at once. Zoom_RequestUpdateZoomScaleUI raises
		/// it around the manager's refresh, so a zoom request echoed back by the slider being
		/// updated is dropped instead of zooming again.
		/// </summary>
		private bool m_bUpdateZoomScaleTrackbarUIOnlyFlag;
		/// <summary>
		/// Holds ZoomOnRectangle while a long press has switched the viewer to Pan; mouse-up uses
		/// it to switch back and then resets it to None.
		/// </summary>
		private EclipseImageViewModes m_lastViewMode = EclipseImageViewModes.None;
		private EclipseZoomMode m_lastZoomMode = EclipseZoomMode.None;
		/// <summary>
		/// Key-to-action map read by ProcessCmdKey; SetShorcutsList swaps the whole list reference.
		/// </summary>
		private SortedList<Keys, EclipseShortcutKeysMappingAction> m_shortcuts = new SortedList<Keys, EclipseShortcutKeysMappingAction>();
		private string m_strImageToolTip = string.Empty;
		private EclipseImageViewModes m_viewMode = EclipseImageViewModes.None;
		/// <summary>
		/// Starts at FitToPage. Zoom_SetZoomMode acts only on a change, so calling Initialize with
		/// FitToPage applies nothing at that moment.
		/// </summary>
		private EclipseZoomMode m_zoomMode = EclipseZoomMode.FitToPage;
		/// <summary>
		/// Created in code rather than by the designer. Initialize sets its interval to the system
		/// double-click time plus one, so a tick arrives only after a double click would already
		/// have been reported.
		/// </summary>
		private Timer timerCheckDoubleClick = new Timer();
		private SingleImageViewerManager m_singleImageViewerManager;
		/// <summary>
		/// True from the mini toolbar's Shown event until its closing handler runs; Escape and left
		/// clicks use it to decide whether to hide the toolbar.
		/// </summary>
		private bool m_bShowingToolbar;
		/// <summary>
		/// Tooltip initial delay captured in Initialize from the app settings; BeforeShow puts it
		/// back after SetTooltipInitialDelayOneTime overrides it.
		/// </summary>
		private int m_nOriginalTooltipInitialDelay;
		/// <summary>
		/// Zoom focus in actual image pixels, clamped by SetZoomFocusPoint. Point.Empty, which is
		/// (0,0), counts as "not set", so a focus at the image origin is treated as unset.
		/// </summary>
		private Point m_ptZoomFocusActualPoint;
		/// <summary>
		/// Raised around programmatic zoom and offset changes so that ImageViewer_OffsetChanged
		/// does not overwrite the focus point while the view is being moved on purpose.
		/// </summary>
		private bool m_bDisableAutoSetZoomFocusPoint;

		protected internal MinitoolbarXtraForm miniToolbar;

		private IContainer components;
		private Panel panelImageViewer;
		internal BatchViewerScrollbarUI batchViewerScrollbarUI;
		private Timer timerSwitchToPanMode;
		public ViewerControl ImageViewer;
		private ImageViewerTitleBarUI imageViewerTitleBarUI;
		protected internal PreviewImageViewerTitleBarUI previewImageViewerTitleBarUI;
		protected internal ToolTipController toolTipController;

		#endregion

		/// <summary>
		/// Builds the child controls and hooks their designer events; everything that needs the
		/// manager waits for Initialize.
		/// </summary>
		public SingleImageViewerUI()
		{
			InitializeComponent();
		}

		#region Properties

		private bool Initialized { get; set; }

		private int[] ZoomScaleStepValues => m_nZoomScaleStepValues;

		/// <summary>
		/// Each view mode maps to a banding mode, action and mouse mode on the viewer. Pan leaves
		/// Action untouched, Crop keeps the current crop rectangle alive with a drawing mouse mode,
		/// and the two InActualViewMode values only store the mode. Setting the same value again
		/// does nothing at all, including raising no event.
		/// </summary>
		internal EclipseImageViewModes ViewMode
		{
			get => m_viewMode;
			set
			{
				if (value != m_viewMode)
				{
					switch (value)
					{
						case EclipseImageViewModes.ZoomOnRectangle:
							ImageViewer.BandingMode = ViewerControl.eBandingMode.BANDINGMODEMOUSEUPZOOM;
							ImageViewer.Action = ViewerControl.eAction.ACTIONNONE;
							ImageViewer.MouseMode = MOUSE_MODE.MM_NONE;
							ImageViewer.ResetCropRectangle(true);
							break;
						case EclipseImageViewModes.Pan:
							ImageViewer.BandingMode = ViewerControl.eBandingMode.BANDINGMODEPAN;
							ImageViewer.MouseMode = MOUSE_MODE.MM_NONE;
							ImageViewer.ResetCropRectangle(true);
							break;
						case EclipseImageViewModes.DrawZone:
							ImageViewer.BandingMode = ViewerControl.eBandingMode.BANDINGMODEDRAWZONE;
							ImageViewer.Action = ViewerControl.eAction.ACTIONDRAWZONE;
							ImageViewer.MouseMode = MOUSE_MODE.MM_NONE;
							ImageViewer.ResetCropRectangle(true);
							ImageViewer.DragInProgress = false;
							break;
						case EclipseImageViewModes.Crop:
							ImageViewer.BandingMode = ViewerControl.eBandingMode.BANDINGMODEMOUSEUPCROP;
							ImageViewer.Action = ViewerControl.eAction.ACTIONPAN;
							ImageViewer.MouseMode = MOUSE_MODE.MM_DRAWING;
							ImageViewer.ResetCropRectangle();
							break;
						case EclipseImageViewModes.PanInActualViewMode:
							break;
						case EclipseImageViewModes.ZoomOnRectangleInActualViewMode:
							break;
						default:
							ImageViewer.BandingMode = ViewerControl.eBandingMode.BANDINGMODENORMAL;
							ImageViewer.Action = ViewerControl.eAction.ACTIONNONE;
							ImageViewer.MouseMode = MOUSE_MODE.MM_NONE;
							ImageViewer.ResetCropRectangle(true);
							ImageViewer.DragInProgress = false;
							break;
					}

					// The mode is stored only after the viewer has been reconfigured. The DrawZone
					// button and ViewModeChanged listeners therefore see the new value.
					m_viewMode = value;
					if (miniToolbar != null)
					{
						miniToolbar.MiniToolbarDrawZone.Down = m_viewMode == EclipseImageViewModes.DrawZone;
					}

					OnViewModeChanged(ViewMode);
				}
			}
		}

		private EclipseImageViewModes LastViewMode
		{
			get => m_lastViewMode;
			set => m_lastViewMode = value;
		}

		/// <summary>
		/// Read-only from outside; it changes only through Zoom_SetZoomMode, which also records the
		/// previous mode in LastZoomMode.
		/// </summary>
		internal EclipseZoomMode ZoomMode => m_zoomMode;

		private EclipseZoomMode LastZoomMode
		{
			get => m_lastZoomMode;
			set => m_lastZoomMode = value;
		}

		private bool SingleClicked
		{
			get => m_bSingleClicked;
			set => m_bSingleClicked = value;
		}

		private string ImageToolTip
		{
			get => m_strImageToolTip;
			set => m_strImageToolTip = value;
		}

		private bool FlagUpdateZoomScaleTrackbarUIOnly
		{
			get => m_bUpdateZoomScaleTrackbarUIOnlyFlag;
			set => m_bUpdateZoomScaleTrackbarUIOnlyFlag = value;
		}

		/// <summary>
		/// Read by UpdateUI_OnShowView, which takes keyboard focus on show only when this is true
		/// and the working mode is not Revision.
		/// </summary>
		public bool IsRequiredFocus { get; set; }

		#endregion

		#region Methods

		/// <summary>
		/// Detaches the handlers attached in InitializeComponent. The handlers attached in
		/// Initialize, including the static Application.Idle subscription, are removed by Exit
		/// rather than here.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				ImageViewer.DoubleClick -= ImageViewer_MouseDoubleClick;
				ImageViewer.MouseClick -= ImageViewer_MouseClick;
				ImageViewer.MouseMove -= ImageViewer_MouseMove;
				ImageViewer.RequestCropping -= ImageViewer_RequestCropping;
				ImageViewer.CropCancelled -= ImageViewer_CropCancelled;
				ImageViewer.KeyPress -= ImageViewer_KeyPress;

				imageViewerTitleBarUI.DoubleClick -= imageViewerTitleBarUI_DoubleClick;
				imageViewerTitleBarUI.Click -= imageViewerTitleBarUI_Click;
				imageViewerTitleBarUI.MouseDown -= imageViewerTitleBarUI_MouseDown;
				imageViewerTitleBarUI.MouseMove -= imageViewerTitleBarUI_MouseMove;

				previewImageViewerTitleBarUI.DoubleClick -= previewImageViewerTitleBarUI_DoubleClick;
				previewImageViewerTitleBarUI.Click -= previewImageViewerTitleBarUI_Click;
				previewImageViewerTitleBarUI.MouseDown -= previewImageViewerTitleBarUI_MouseDown;

				Enter -= SingleImageViewerUI_Enter;
				MouseDown -= SingleImageViewerUI_MouseDown;
				MouseMove -= SingleImageViewerUI_MouseMove;
				Leave -= SingleImageViewerUI_Leave;
				Resize -= SingleImageViewerUI_Resize;

				components.Dispose();
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Outside the designer, when the DevExpress global RightToLeft setting is True, the window
		/// is created with mirrored layout. Child windows are told not to inherit the mirroring.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				var parameters = base.CreateParams;

				if (!DesignMode && DevExpress.XtraEditors.WindowsFormsSettings.RightToLeft == DefaultBoolean.True)
				{
					parameters.ExStyle |= WS_EX_LAYOUTRTL | WS_EX_NOINHERITLAYOUT;
				}

				return parameters;
			}
		}

		internal SingleImageViewerManager SingleImageViewerManager
		{
			get => m_singleImageViewerManager;
			set => m_singleImageViewerManager = value;
		}

		/// <summary>
		/// Order matters here: the manager must be stored before Zoom_SetZoomSettings, because
		/// applying a zoom scale calls back into the manager. Initialized is set last, so
		/// resize-driven zoom work in UpdateUI_OnSizeChanged starts only once every handler is in
		/// place.
		/// </summary>
		public void Initialize(SingleImageViewerManager singleImageViewerManager, EclipseZoomMode zoomMode,
			int nZoomScale)
		{
			// In right-to-left mode the scroll bar is pinned to the left edge at x=0, and the
			// title bar and viewer shift right by its width.
			if (RightToLeft == RightToLeft.Yes)
			{
				batchViewerScrollbarUI.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
				batchViewerScrollbarUI.Location = new Point(0, 0);
				imageViewerTitleBarUI.Location = new Point(batchViewerScrollbarUI.Width, 0);
				ImageViewer.Location = new Point(batchViewerScrollbarUI.Width, imageViewerTitleBarUI.Height);
			}

			SingleImageViewerManager = singleImageViewerManager;

			Zoom_SetZoomSettings(zoomMode, nZoomScale);

			// 500 + 1 gives a 501 ms long-press threshold for switching from zoom-on-rectangle to
			// pan.
			timerSwitchToPanMode.Interval = cm_nTimerSwitchViewModeTime + 1;
			toolTipController.InitialDelay = AppSettingsManager.TooltipInitialDelay;
			toolTipController.AutoPopDelay = AppSettingsManager.TooltipDelay;

			ImageViewer.MouseDown += ImageViewer_MouseDownEvent;
			ImageViewer.MouseUp += ImageViewer_MouseUpEvent;
			ImageViewer.ZoomonRectangle += ImageViewer_ZoomOnRectangle;
			ImageViewer.ShowCropToolbarRequested += ImageViewer_ShowCropToolbar;
			ImageViewer.MouseWheel += ImageViewer_MouseWheel;
			MouseWheel += SingleImageViewerUI_MouseWheel;
			// For example, a 500 ms system double-click time gives a 501 ms wait before a click
			// counts as single.
			timerCheckDoubleClick.Interval = SystemInformation.DoubleClickTime + 1;
			timerCheckDoubleClick.Tick += timerCheckDoubleClick_Tick;

			ImageViewer.ZoomScaleChanged += ImageViewer_ZoomScaleChanged;
			((IMainForm) SingleImageViewerManager.EclipseToolsManager.RibbonForm).GetMainForm().Deactivate +=
				SingleImageViewerUI_Deactivate;
			ImageViewer.OffsetChanged += ImageViewer_OffsetChanged;

			// A static event, so this control stays referenced until Exit unsubscribes; each idle
			// pass flushes the viewer's pending update request.
			Application.Idle += Application_Idle;

			// Read after the app-settings delay was assigned above, so it captures that configured
			// value.
			m_nOriginalTooltipInitialDelay = toolTipController.InitialDelay;

			toolTipController.BeforeShow += toolTipController_BeforeShow;
			EnabledChanged += SingleImageViewerUI_EnabledChanged;
			VisibleChanged += SingleImageViewerUI_VisibleChanged;

			Initialized = true;
		}

		/// <summary>
		/// Raised by the viewer to offer crop actions; the toolbar appears at the mouse position
		/// converted to screen coordinates.
		/// </summary>
		private void ImageViewer_ShowCropToolbar(object sender, MouseEventArgs e)
		{
			Point pt = new Point(e.X, e.Y);
			ShowMiniToolbar(ImageViewer.PointToScreen(pt));
			// The viewer keeps the keyboard while the toolbar shows: Enter crops, Escape hides it.
			ImageViewer.Focus();
		}

		/// <summary>
		/// Enter holds WaitCropping true while the toolbar closes and the crop runs, so key
		/// handlers ignore input meanwhile, then restores the previous value. Escape closes the
		/// toolbar and drops to view mode None, whereas Escape in the viewer itself returns to
		/// ZoomOnRectangle.
		/// </summary>
		private void MiniToolbar_KeyPressed(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r') // Same as Enter
			{
				bool bPreviousState = WaitCropping;
				WaitCropping = true;
				HideMiniToolbar();
				ImageViewer.CropArea();
				WaitCropping = bPreviousState;
			}
			else if (e.KeyChar == (char) Keys.Escape)
			{
				HideMiniToolbar();
				ViewMode = EclipseImageViewModes.None;
				ImageViewer.SetCursor(Point.Empty);
				ImageViewer.DragInProgress = false;
			}
		}

		/// <summary>
		/// Refresh Image if neccessary, When application is Idle.
		/// </summary>
		private void Application_Idle(object sender, EventArgs e)
		{
			// Runs on every idle pass but does work only when the viewer has queued a request,
			// such as those posted by Request_UpdateUIOnApplicationIdle.
			if (ImageViewer.OptimizedUpdateUIRequest != UpdateUIRequest.None)
			{
				ImageViewer.ExectueOptimizedUpdateUIRequest();
			}
		}

		/// <summary>
		/// When the main form loses activation, in-progress mouse actions in the viewer are cleared
		/// so that no drag survives the focus loss.
		/// </summary>
		private void SingleImageViewerUI_Deactivate(object sender, EventArgs e)
		{
			CleanupMouseActions();
		}

		/// <summary>
		/// A scale change made inside the viewer is pushed to the zoom percentage and slider UI
		/// first, and then the viewer refreshes its crop UI.
		/// </summary>
		private void ImageViewer_ZoomScaleChanged(object sender, EventArgs e)
		{
			Zoom_RequestUpdateZoomScaleUI();
			ImageViewer.UpdateZoomCropUI();
		}

		/// <summary>
		/// Counterpart of Initialize: the viewer is terminated first, then timers are stopped and
		/// handlers removed. Initialized is cleared so later resizes skip zoom work.
		/// </summary>
		public void Exit()
		{
			ImageViewer.Terminate();

			Application.Idle -= Application_Idle;
			//MiniToolbar is created by calling ShowMiniToolbar.
			if (miniToolbar != null)
			{
				miniToolbar.ItemClicked -= MiniToolbar_ItemClicked;
				miniToolbar.FormClosing -= Minitoolbar_FormClosing;
				miniToolbar.KeyPress -= MiniToolbar_KeyPressed;
			}

			ImageViewer.OffsetChanged -= ImageViewer_OffsetChanged;
			ImageViewer.MouseDown -= ImageViewer_MouseDownEvent;
			ImageViewer.MouseUp -= ImageViewer_MouseUpEvent;
			ImageViewer.ZoomonRectangle -= ImageViewer_ZoomOnRectangle;
			ImageViewer.ShowCropToolbarRequested -= ImageViewer_ShowCropToolbar;
			ImageViewer.MouseWheel -= ImageViewer_MouseWheel;

			MouseWheel -= SingleImageViewerUI_MouseWheel;
			// Timers are stopped before their Tick handlers are removed, so no queued tick fires
			// against a half-torn-down control.
			timerCheckDoubleClick.Enabled = false;
			timerCheckDoubleClick.Tick -= timerCheckDoubleClick_Tick;
			timerSwitchToPanMode.Enabled = false;
			timerSwitchToPanMode.Tick -= timerSwitchToPanMode_Tick;

			ImageViewer.ZoomScaleChanged -= ImageViewer_ZoomScaleChanged;
			((IMainForm) SingleImageViewerManager.EclipseToolsManager.RibbonForm).GetMainForm().Deactivate -=
				SingleImageViewerUI_Deactivate;

			toolTipController.BeforeShow -= toolTipController_BeforeShow;
			EnabledChanged -= SingleImageViewerUI_EnabledChanged;
			VisibleChanged -= SingleImageViewerUI_VisibleChanged;

			Initialized = false;
		}

		internal event NavigateEventHandler MouseCommand;
		internal event EventHandler<DevExpress.XtraBars.ItemClickEventArgs> ItemClicked;
		internal event EventHandler<EventArgs> PageDblClick;
		internal event ViewModeEvent ViewModeChanged;
		internal event EventHandler<EventArgs> ZoomModeChanged;
		internal event EventHandler<KeyboardActionEventArgs> KeyboardCommand;

		/// <summary>
		/// Fires once, since it stops itself first, after a long left press. It switches to Pan
		/// only if the mode is still ZoomOnRectangle and remembers that mode so mouse-up can
		/// restore it. Action is set after the ViewMode change because the Pan case of the setter
		/// does not set it.
		/// </summary>
		private void timerSwitchToPanMode_Tick(object sender, EventArgs e)
		{
			timerSwitchToPanMode.Stop();
			if (ViewMode == EclipseImageViewModes.ZoomOnRectangle)
			{
				LastViewMode = ViewMode;
				ViewMode = EclipseImageViewModes.Pan;
				ImageViewer.Action = ViewerControl.eAction.ACTIONPAN;
			}
		}

		/// <summary>
		/// Raises ViewModeChanged with the new mode; the parameter name is only the argument passed
		/// in.
		/// </summary>
		private void OnViewModeChanged(EclipseImageViewModes m_eViewMode)
		{
			if (ViewModeChanged != null)
			{
				ViewModeChanged(m_eViewMode);
			}
		}

		public int GetHorizontalOffset()
		{
			return ImageViewer.HorizontalOffset;
		}

		public int GetVerticalOffset()
		{
			return ImageViewer.VerticalOffset;
		}

		/// <summary>
		/// The form is created and hooked on first use and rebuilt after every HideMiniToolbar,
		/// which sets it to null. A visible toolbar is hidden before button states are refreshed
		/// and it is moved. The toolbar is owned by the main form when one exists.
		/// </summary>
		public void ShowMiniToolbar(Point point)
		{
			if (miniToolbar == null)
			{
				miniToolbar = new MinitoolbarXtraForm();

				miniToolbar.ItemClicked += MiniToolbar_ItemClicked;
				miniToolbar.FormClosing += Minitoolbar_FormClosing;
				miniToolbar.KeyPress += MiniToolbar_KeyPressed;
				miniToolbar.Shown += MiniToolbar_Shown;
			}

			if (miniToolbar.Visible)
			{
				miniToolbar.Visible = false;
			}

			UpdateUI_MiniToolbarButtons();
			miniToolbar.UpdateUI_UpdateTooltips();

			// Make sure the mini toolbar is fully shown in the visible screen.
			var location = point;
			var screen = Screen.FromPoint(point);
			// Shifts left when the toolbar would overflow the working area. For example, with a
			// width of 1920, a toolbar 300 wide and X=1800, 2100 > 1920, so X becomes 1800 − 290 =
			// 1510.
			if (location.X + miniToolbar.Width > screen.WorkingArea.Width)
			{
				location.X -= miniToolbar.Width - 10;
			}

			miniToolbar.Location = location;

			var form = ((IMainForm) SingleImageViewerManager.EclipseToolsManager.RibbonForm).GetMainForm();
			if (form == null)
			{
				miniToolbar.Show();
			}
			else
			{
				miniToolbar.Show(form);
			}
		}

		/// <summary>
		/// FormClosing is unhooked before Close, so the closing handler is called by hand to clear
		/// m_bShowingToolbar. The field is then nulled so the next ShowMiniToolbar builds a fresh
		/// form.
		/// </summary>
		public void HideMiniToolbar()
		{
			if (miniToolbar != null)
			{
				m_bMiniToolbarShownInAppsKey = false;
				//Unregister event handlers
				miniToolbar.ItemClicked -= MiniToolbar_ItemClicked;
				miniToolbar.Shown -= MiniToolbar_Shown;
				miniToolbar.KeyPress -= MiniToolbar_KeyPressed;
				miniToolbar.FormClosing -= Minitoolbar_FormClosing;
				Minitoolbar_FormClosing(miniToolbar, new FormClosingEventArgs(CloseReason.UserClosing, false));
				//Close form
				miniToolbar.Close();
				miniToolbar = null;
			}
		}

		/// <summary>
		/// Does nothing unless something subscribes to ItemClicked, even for the Crop, Cancel and
		/// CropTool buttons handled here. The toolbar is hidden first, and WaitCropping is held
		/// true and restored in finally even if the action throws.
		/// </summary>
		private void MiniToolbar_ItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
		{
			if (ItemClicked != null)
			{
				bool bPreviousState = WaitCropping;
				WaitCropping = true;
				HideMiniToolbar();
				try
				{
					//Process Mini toolbar which's performed inside image viewer
					switch ((MinitoolbarXtraForm.ButtonID) e.Item.Tag)
					{
						case MinitoolbarXtraForm.ButtonID.Crop:
							ImageViewer.CropArea();
							break;

						case MinitoolbarXtraForm.ButtonID.Cancel:
							ImageViewer.ResetCropRectangle();
							break;

						case MinitoolbarXtraForm.ButtonID.CropTool:
							ViewMode = EclipseImageViewModes.Crop;
							break;

						// Every other button, such as rotate, color mode or save, is handed to the
						// ItemClicked subscribers.
						default:
							ItemClicked(sender, e);
							break;
					}
				}
				finally
				{
					WaitCropping = bPreviousState;
				}
			}
		}

		private void MiniToolbar_Shown(object sender, EventArgs e)
		{
			m_bShowingToolbar = true;
		}

		private void Minitoolbar_FormClosing(object sender, FormClosingEventArgs e)
		{
			m_bShowingToolbar = false;
		}

		/// <summary>
		/// Update the checked state of mini-toolbar buttons on show.
		/// </summary>
		public void UpdateUI_CheckMiniToolbarButtons()
		{
			if (miniToolbar == null)
			{
				return;
			}

			switch (SingleImageViewerManager.JobsManager.CurrentPage.OutputImageColorMode)
			{
				case ColorMode.BW:
					miniToolbar.MiniToolbarBW.Down = true;
					miniToolbar.MiniToolbarGray.Down = false;
					miniToolbar.MiniToolbarColor.Down = false;
					break;

				case ColorMode.Grayscale:
					miniToolbar.MiniToolbarBW.Down = false;
					miniToolbar.MiniToolbarGray.Down = true;
					miniToolbar.MiniToolbarColor.Down = false;
					break;

				case ColorMode.Color:
					miniToolbar.MiniToolbarBW.Down = false;
					miniToolbar.MiniToolbarGray.Down = false;
					miniToolbar.MiniToolbarColor.Down = true;
					break;
			}
		}

		/// <summary>
		/// Update buttons on Mini Toolbar of Viewer and Scan ribbon page.
		/// </summary>
		public void UpdateUI_MiniToolbarButtons()
		{
			// Refreshes pressed states first, then enabled state and visibility item by item. Each
			// call to UpdateUI_MiniToolbarItem re-reads the settings it needs.
			if (miniToolbar == null)
			{
				return;
			}

			// Check current state on mini-toobar controls.
			UpdateUI_CheckMiniToolbarButtons();

			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.Rotate180);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.RotateLeft);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.RotateRight);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.ColorImage);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.GrayImage);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.BWImage);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.RescanPage);

			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.VRS);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.SavePage);

			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.RemoveCurrentZone);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.DrawZone);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.OCRSetup);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.CropTool);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.Crop);
			UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.Cancel);
		}

		/// <summary>
		/// Update buttons on Single Image Viewer Mini Toolbar.
		/// </summary>
		public void UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID miniToolbarItemID)
		{
			if (SingleImageViewerManager.JobsManager.CurrentJob == null)
			{
				return;
			}

			if (miniToolbar == null)
			{
				return;
			}

			var barItem = GetBarItem(miniToolbarItemID);
			if (barItem == null)
			{
				return;
			}

			//Get flags
			var colors = SingleImageViewerManager.JobsManager.GetAvailableColorsOfCurrentPage();
			var bInRevisionMode = SingleImageViewerManager.ViewersManager.WorkingMode == EclipseWorkingMode.Revision;
			var bShowAllItems = SingleImageViewerManager.AppSettingsManager.Role.ShowAllItems;

			// Set current on mini-toobar controls.
			if (barItem == miniToolbar.MiniToolbarColor)
			{
				// A color button is enabled only if the current page offers that color (IndexOf
				// returns −1 when absent), the Image ribbon page is visible, and the viewer
				// mini-toolbar group is visible.
				barItem.Enabled = colors.IndexOf(ColorMode.Color) >= 0
				                  && SingleImageViewerManager.AppSettingsManager
					                  .GetRibbonPageVisible(EclipseRibbonTabID.Image)
				                  && SingleImageViewerManager.AppSettingsManager
					                  .GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.MiniToolbarViewerGroup);
			}
			else if (barItem == miniToolbar.MiniToolbarGray)
			{
				barItem.Enabled = colors.IndexOf(ColorMode.Grayscale) >= 0
				                  && SingleImageViewerManager.AppSettingsManager
					                  .GetRibbonPageVisible(EclipseRibbonTabID.Image)
				                  && SingleImageViewerManager.AppSettingsManager
					                  .GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.MiniToolbarViewerGroup);
			}
			else if (barItem == miniToolbar.MiniToolbarBW)
			{
				barItem.Enabled = colors.IndexOf(ColorMode.BW) >= 0
				                  && SingleImageViewerManager.AppSettingsManager
					                  .GetRibbonPageVisible(EclipseRibbonTabID.Image)
				                  && SingleImageViewerManager.AppSettingsManager
					                  .GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.MiniToolbarViewerGroup);
			}
			else if (barItem == miniToolbar.MiniToolbarRotate180)
			{
				// The rotate buttons depend only on the Image ribbon page and the edit
				// mini-toolbar group being visible.
				barItem.Enabled = SingleImageViewerManager.AppSettingsManager
					.GetRibbonPageVisible(EclipseRibbonTabID.Image) && SingleImageViewerManager.AppSettingsManager
					.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.MiniToolbarEditGroup);
			}
			else if (barItem == miniToolbar.MiniToolbarRotateLeft)
			{
				barItem.Enabled = SingleImageViewerManager.AppSettingsManager
					.GetRibbonPageVisible(EclipseRibbonTabID.Image) && SingleImageViewerManager.AppSettingsManager
					.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.MiniToolbarEditGroup);
			}
			else if (barItem == miniToolbar.MiniToolbarRotateRight)
			{
				barItem.Enabled = SingleImageViewerManager.AppSettingsManager
					.GetRibbonPageVisible(EclipseRibbonTabID.Image) && SingleImageViewerManager.AppSettingsManager
					.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.MiniToolbarEditGroup);
			}
			else if (barItem == miniToolbar.MiniToolbarSave)
			{
				// Disabled in revision mode
				barItem.Enabled = !bInRevisionMode
				                  && SingleImageViewerManager.AppSettingsManager.Role.MiniToolbarsSave
				                  && (bShowAllItems || SingleImageViewerManager.AppSettingsManager.Role.MiniToolbarsSave);
			}
			else if (barItem == miniToolbar.MiniToolbarRescanPage)
			{
				// Rescan needs the Scan page, its ScanTools group and the Rescan item all visible,
				// and is also blocked in Revision mode.
				var bAllowRescan = SingleImageViewerManager.AppSettingsManager
					                   .GetRibbonPageVisible(EclipseRibbonTabID.Scan)
				                   && SingleImageViewerManager.AppSettingsManager
					                   .GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.ScanTools)
				                   && SingleImageViewerManager.AppSettingsManager
					                   .GetRibbonItemVisible(EclipseRibbonItemID.ScanTools_Rescan);
				barItem.Enabled = bAllowRescan
				                  && !bInRevisionMode;
			}
			else if (barItem == miniToolbar.MiniToolbarVRS)
			{
				// The VRS button is disabled while the view is already VrsView.
				barItem.Enabled = SingleImageViewerManager.EclipseToolsManager.VrsViewMode !=
				                  EclipseVrsViewMode.VrsView
				                  && SingleImageViewerManager.AppSettingsManager
					                  .GetRibbonPageVisible(EclipseRibbonTabID.Image)
				                  && SingleImageViewerManager.AppSettingsManager
					                  .GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.MiniToolbarViewerGroup);
			}
			else if (barItem == miniToolbar.MiniToolbarRemoveCurrentZone)
			{
				var bAllowZoneEdit = SingleImageViewerManager.AppSettingsManager
					.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.Zone);
				// Zone editing buttons appear only in Revision mode with the Zone group visible;
				// removal is enabled according to the jobs manager.
				barItem.Visibility = bAllowZoneEdit && bInRevisionMode ? BarItemVisibility.Always : BarItemVisibility.Never;
				barItem.Enabled = SingleImageViewerManager.JobsManager.CanRemoveZone();
			}
			else if (barItem == miniToolbar.MiniToolbarDrawZone)
			{
				var bAllowZoneEdit = SingleImageViewerManager.AppSettingsManager
					.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.Zone);
				barItem.Visibility = bAllowZoneEdit && bInRevisionMode ? BarItemVisibility.Always : BarItemVisibility.Never;
			}
			else if (barItem == miniToolbar.MiniToolbarOCRSetup)
			{
				// OCR setup additionally needs the app in Active mode or a MultipageSupervisor
				// role before it can appear.
				var bAllowZoneEdit = SingleImageViewerManager.AppSettingsManager
					                     .GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.Zone)
				                     && (Storage.AppMode == AppMode.Active
				                         || SingleImageViewerManager.AppSettingsManager.RoleType ==
				                         RoleType.MultipageSupervisor);
				barItem.Visibility = bAllowZoneEdit && bInRevisionMode ? BarItemVisibility.Always : BarItemVisibility.Never;
				barItem.Enabled = SingleImageViewerManager.JobsManager.CanRemoveZone();
			}
			else if (barItem == miniToolbar.MiniToolbarCropTool)
			{
				// The three crop buttons are shown only in VrsView with the edit group visible.
				// CropTool is pressed and disabled while cropping, Crop needs crop mode and a
				// croppable area, and Cancel needs crop mode.
				var bButtonVisible = SingleImageViewerManager.AppSettingsManager.GetRibbonPageGroupVisible(
					EclipseRibbonTabGroupID.MiniToolbarEditGroup);
				var bImageTabActive =
					SingleImageViewerManager.EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.VrsView;
				barItem.Visibility = bButtonVisible && bImageTabActive ? BarItemVisibility.Always : BarItemVisibility.Never;
				barItem.Enabled = ViewMode != EclipseImageViewModes.Crop;
				((DevExpress.XtraBars.BarButtonItem) barItem).Down = ViewMode == EclipseImageViewModes.Crop;
			}
			else if (barItem == miniToolbar.MiniToolbarCrop)
			{
				var bButtonVisible = SingleImageViewerManager.AppSettingsManager.GetRibbonPageGroupVisible(
					EclipseRibbonTabGroupID.MiniToolbarEditGroup);
				var bImageTabActive =
					SingleImageViewerManager.EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.VrsView;
				barItem.Visibility = bButtonVisible && bImageTabActive ? BarItemVisibility.Always : BarItemVisibility.Never;
				barItem.Enabled = ViewMode == EclipseImageViewModes.Crop && ImageViewer.CanCropArea();
			}
			else if (barItem == miniToolbar.MiniToolbarCancel)
			{
				var bButtonVisible = SingleImageViewerManager.AppSettingsManager.GetRibbonPageGroupVisible(
					EclipseRibbonTabGroupID.MiniToolbarEditGroup);
				var bImageTabActive =
					SingleImageViewerManager.EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.VrsView;
				barItem.Visibility = bButtonVisible && bImageTabActive ? BarItemVisibility.Always : BarItemVisibility.Never;
				barItem.Enabled = ViewMode == EclipseImageViewModes.Crop;
			}
		}

		/// <summary>
		/// Invalidate followed by Update forces the caption to repaint synchronously instead of
		/// waiting for the next paint cycle.
		/// </summary>
		public void UpdateUI_RedrawDocumentTitle(string strTitle)
		{
			imageViewerTitleBarUI.Caption = strTitle;
			imageViewerTitleBarUI.Invalidate();
			imageViewerTitleBarUI.Update();
		}

		/// <summary>
		/// Store actual clicked point toward handling double click.
		/// </summary>
		public Point ActualClickedPoint { get; private set; } = Point.Empty;

		/// <summary>
		/// Clicks count only if the button went down and came up inside the image rectangle and no
		/// drag is running. A right click opens the mini toolbar, except in HybridView or without a
		/// current page. A left click outside Pan mode records the clicked image pixel and arms the
		/// double-click timer.
		/// </summary>
		private void ImageViewer_MouseClick(object sender, MouseEventArgs e)
		{
			// Hide this tooltip first
			toolTipController.HideHint();

			if (!ImageViewer.MouseDownInsideImageRectangle)
			{
				return;
			}

			if (!ImageViewer.IsInsideImageRectangle(ImageViewer.PointToScreen(e.Location)))
			{
				return;
			}

			if (ImageViewer.DragInProgress)
			{
				return;
			}

			if (e.Button == MouseButtons.Right)
			{
				if (SingleImageViewerManager.EclipseToolsManager.VrsViewMode != EclipseVrsViewMode.HybridView &&
				    SingleImageViewerManager.JobsManager.CurrentPage != null)
				{
					// Show mini toolbar
					var point = ImageViewer.PointToScreen(e.Location);
					ShowMiniToolbar(point);
				}
			}
			else if (ViewMode != EclipseImageViewModes.Pan)
			{
				if (e.Button == MouseButtons.Left)
				{
					// When the viewer has mouse clicks disabled, SingleClicked stays false and the
					// timer is not started, so no zoom toggle follows.
					SingleClicked = !ImageViewer.DisableMouseClick;
					// For example, a click at (100,50) with zoom 50% and offset (200,0) gives
					// ((200+100)/0.5, (0+50)/0.5) = (600,100) in actual pixels.
					ActualClickedPoint = ViewedPointToActualPoint(e.Location,
						ConvertZoomScaleToCKVIewZoomScale(ZoomScale),
						new Point(ImageViewer.HorizontalOffset, ImageViewer.VerticalOffset));
					if (ActualClickedPoint.X >= ImageViewer.ImageWidth || ActualClickedPoint.Y >= ImageViewer.ImageHeight)
					{
						return;
					}

					if (SingleClicked)
					{
						timerCheckDoubleClick.Enabled = true;
					}

					if (m_bShowingToolbar)
					{
						HideMiniToolbar();
					}
				}
			}
		}

		private void CleanupMouseActions()
		{
			ImageViewer.CleanupMouseActions();
		}

		/// <summary>
		/// Arrow keys are marked as input keys so they reach this control's key handling instead of
		/// moving focus between controls.
		/// </summary>
		protected override bool IsInputKey(Keys key)
		{
			switch (key)
			{
					case Keys.Left:
					case Keys.Right:
					case Keys.Up:
					case Keys.Down:
					{
						return true;
					}
			}

			return base.IsInputKey(key);
		}

		/// <summary>
		/// Stores the caller's list itself, not a copy, so later edits by the caller are seen by
		/// ProcessCmdKey.
		/// </summary>
		internal void SetShorcutsList(SortedList<Keys, EclipseShortcutKeysMappingAction> shortcuts)
		{
			m_shortcuts = shortcuts;
		}


		/// <summary>
		/// Only hides the hint; the wheel's paging behavior lives in
		/// SingleImageViewerUI_MouseWheel.
		/// </summary>
		private void ImageViewer_MouseWheel(object sender, MouseEventArgs e)
		{
			// Hide this tooltip first
			toolTipController.HideHint();
		}

		/// <summary>
		/// The wheel pages through the batch instead of zooming. A negative delta means one window
		/// down and anything else one window up. The wheel is ignored during a drag.
		/// </summary>
		private void SingleImageViewerUI_MouseWheel(object sender, MouseEventArgs e)
		{
			if (ImageViewer.DragInProgress)
			{
				return;
			}

			EclipseShortcutKeysMappingAction action;

			if (e.Delta < 0)
			{
				action = EclipseShortcutKeysMappingAction.GoToNextWindowDown;
			}
			else
			{
				action = EclipseShortcutKeysMappingAction.GoToNextWindowUp;
			}

			if (MouseCommand != null)
			{
				MouseCommand(action);
			}
		}

		/// <summary>
		/// Only presses inside the image rectangle matter. The pan timer starts only in
		/// ZoomOnRectangle when the image can scroll in either direction; otherwise a long press
		/// keeps zooming on a rectangle.
		/// </summary>
		private void ImageViewer_MouseDownEvent(object sender, MouseEventArgs e)
		{
			// Hide this tooltip first
			toolTipController.HideHint();

			// Restart the timer only if the click is inside the image rectangle and the image is scrollable either way.
			if (!ImageViewer.IsInsideImageRectangle(ImageViewer.PointToScreen(e.Location)))
			{
				return;
			}

			if (ViewMode == EclipseImageViewModes.ZoomOnRectangle && (ImageViewer.IsHorizalPanable() ||
			    ImageViewer.IsVerticalPanable()))
				// Not to start or stop the timer if it is already running. This prevents flicker.
				// Start timer of panning only if image is panable, else zoom in can work correctly.
			{
				if (e.Button == MouseButtons.Left && !timerSwitchToPanMode.Enabled)
				{
					timerSwitchToPanMode.Start();
				}
			}
		}

		/// <summary>
		/// A Ctrl+left release while drawing a crop band crops at once, and DragInProgress is
		/// cleared in finally even if the crop throws. Any left release stops the pan timer, and a
		/// pan started by a long press is turned back into ZoomOnRectangle.
		/// </summary>
		private void ImageViewer_MouseUpEvent(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				if (ImageViewer.BandingMode == ViewerControl.eBandingMode.BANDINGMODEMOUSEUPCROP &&
				    ImageViewer.DragInProgress && ImageViewer.MouseMode == MOUSE_MODE.MM_DRAWING &&
				    ModifierKeys == Keys.Control)
				{
					try
					{
						ImageViewer.CropArea();
					}
					finally
					{
						ImageViewer.DragInProgress = false;
					}
				}

				timerSwitchToPanMode.Stop();
				if (LastViewMode == EclipseImageViewModes.ZoomOnRectangle)
				{
					ViewMode = EclipseImageViewModes.ZoomOnRectangle;
					// Action is set to ACTIONMOUSEUPZOOM and then back to ACTIONNONE, leaving the
					// viewer idle in ZoomOnRectangle.
					ImageViewer.Action = ViewerControl.eAction.ACTIONMOUSEUPZOOM;
					ImageViewer.Action = ViewerControl.eAction.ACTIONNONE;
					LastViewMode = EclipseImageViewModes.None;
				}
			}
		}

		/// <summary>
		/// A left double-click on the document title bar raises PageDblClick; the event args are
		/// assumed to be mouse args.
		/// </summary>
		private void imageViewerTitleBarUI_DoubleClick(object sender, EventArgs e)
		{
			if (((MouseEventArgs) e).Button == MouseButtons.Left)
			{
				if (PageDblClick != null)
				{
					PageDblClick(this, e);
				}
			}
		}

		/// <summary>
		/// Cancels the pending single-click timer before raising PageDblClick, so the click's zoom
		/// toggle does not also run.
		/// </summary>
		private void ImageViewer_MouseDoubleClick(object sender, EventArgs e)
		{
			if (((MouseEventArgs) e).Button == MouseButtons.Left)
			{
				timerCheckDoubleClick.Enabled = false;
				SingleClicked = false;

				if (PageDblClick != null)
				{
					PageDblClick(this, e);
				}
			}
		}

		/// <summary>
		/// A confirmed single click toggles zoom. Outside FitToPage it switches to FitToPage. In
		/// FitToPage it restores LastZoomMode at the viewer's last scale and stores the clicked
		/// pixel as focus point. For example, FromIndexFields at 150% goes to FitToPage on one
		/// click and back to FromIndexFields at the last scale on the next.
		/// </summary>
		private void timerCheckDoubleClick_Tick(object sender, EventArgs e)
		{
			timerCheckDoubleClick.Enabled = false;

			if (SingleClicked)
			{
				SingleClicked = false;
				if (ZoomMode != EclipseZoomMode.FitToPage)
				{
					// very first click on image
					Zoom_SetZoomMode(EclipseZoomMode.FitToPage);
					return;
				}

				if (LastZoomMode != EclipseZoomMode.None)
				{
					// switch to previous zoom mode
					Zoom_SetZoomSettings(LastZoomMode, ConvertCKViewZoomScaleToZoomScale(ImageViewer.LastZoomScale));
					SetZoomFocusPoint(ActualClickedPoint);
				}
			}
		}

		/// <summary>
		/// If the viewer reports clicks disabled while the left button drags in ZoomOnRectangle,
		/// the pan timer is stopped, so the drag stays a zoom band and does not become a pan.
		/// </summary>
		private void ImageViewer_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && ViewMode == EclipseImageViewModes.ZoomOnRectangle &&
			    ImageViewer.DisableMouseClick
			    && timerSwitchToPanMode.Enabled)
			{
				timerSwitchToPanMode.Stop();
			}
		}

		private void ImageViewer_CropCancelled(object sender, EventArgs e)
		{
			ViewMode = EclipseImageViewModes.None;
		}

		/// <summary>
		/// The mouse mode is set to MM_NONE while the jobs manager crops the current page. On
		/// failure the previous mode is restored and the exception rethrown. On success the offsets
		/// are reset to the top-left corner.
		/// </summary>
		private void ImageViewer_RequestCropping(object sender, RequestCroppingEventArgs e)
		{
			var previousMouseMode = ImageViewer.MouseMode;
			try
			{
				ImageViewer.MouseMode = MOUSE_MODE.MM_NONE;
				SingleImageViewerManager.JobsManager.Crop(SingleImageViewerManager.JobsManager.CurrentPage, e.CropRectangle);
				ImageViewer.ResetCropRectangle();
			}
			catch (Exception ex)
			{
				ImageViewer.MouseMode = previousMouseMode;
				throw ex;
			}

			ForceResetZoom_AfterCropped();
		}

		/// <summary>
		/// While true, ProcessCmdKey consumes every key and ImageViewer_KeyPress ignores all keys
		/// but Escape. Crop paths set it around their work and restore the earlier value.
		/// </summary>
		private bool m_bWaitCropping;

		public bool WaitCropping
		{
			get => m_bWaitCropping;
			set => m_bWaitCropping = value;
		}

		/// <summary>
		/// Set when the ShowMiniToolbar shortcut opens the toolbar and cleared by HideMiniToolbar.
		/// </summary>
		private bool m_bMiniToolbarShownInAppsKey;

		public bool MiniToolbarShownInAppsKey
		{
			get => m_bMiniToolbarShownInAppsKey;
			set => m_bMiniToolbarShownInAppsKey = value;
		}

		/// <summary>
		/// Hides the toolbar, drops the crop rectangle and returns to ZoomOnRectangle; MM_NONE is
		/// applied in finally, so it holds even if a step throws.
		/// </summary>
		public void ImageViewer_ClearCropping()
		{
			// Release the cropping rectangle before setting MouseMode to MM_NONE.
			try
			{
				HideMiniToolbar();
				ImageViewer.ResetCropRectangle();
				ViewMode = EclipseImageViewModes.ZoomOnRectangle;
			}
			finally
			{
				ImageViewer.MouseMode = MOUSE_MODE.MM_NONE;
			}
		}

		/// <summary>
		/// Enter crops only when the viewer reports MM_OBJ_SELECTED, with WaitCropping held true
		/// meanwhile. Escape hides the toolbar, returns to ZoomOnRectangle, resets the cursor and
		/// ends any drag.
		/// </summary>
		private void ImageViewer_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (WaitCropping && e.KeyChar != (char) Keys.Escape)
			{
				return;
			}

			if (e.KeyChar == '\r') // Same as Enter
			{
				bool bPreviousState = WaitCropping;
				WaitCropping = true;
				HideMiniToolbar();
				if (ImageViewer.MouseMode == MOUSE_MODE.MM_OBJ_SELECTED)
				{
					ImageViewer.CropArea();
				}

				WaitCropping = bPreviousState;
			}
			else if (e.KeyChar == (char) Keys.Escape)
			{
				HideMiniToolbar();
				ViewMode = EclipseImageViewModes.ZoomOnRectangle;
				ImageViewer.SetCursor(Point.Empty);
				ImageViewer.DragInProgress = false;
			}
		}

		private void SingleImageViewerUI_MouseDown(object sender, MouseEventArgs e)
		{
			// Hide this tooltip first
			toolTipController.HideHint();
		}

		private void SingleImageViewerUI_MouseMove(object sender, MouseEventArgs e)
		{
			// Hide this tooltip first
			toolTipController.HideHint();
		}

		private void previewImageViewerTitleBarUI_MouseDown(object sender, MouseEventArgs e)
		{
			// Hide this tooltip first
			toolTipController.HideHint();
		}

		private void imageViewerTitleBarUI_MouseDown(object sender, MouseEventArgs e)
		{
			// Hide this tooltip first
			toolTipController.HideHint();
		}

		private void imageViewerTitleBarUI_MouseMove(object sender, MouseEventArgs e)
		{
			// Hide this tooltip first
			toolTipController.HideHint();
		}

		/// <summary>
		/// Both title bars carry separate active and inactive colors, which UpdateUI_Theme sets,
		/// and are repainted when focus enters or leaves this control.
		/// </summary>
		private void SingleImageViewerUI_Enter(object sender, EventArgs e)
		{
			imageViewerTitleBarUI.Invalidate();
			previewImageViewerTitleBarUI.Invalidate();
		}

		private void SingleImageViewerUI_Leave(object sender, EventArgs e)
		{
			imageViewerTitleBarUI.Invalidate();
			previewImageViewerTitleBarUI.Invalidate();
		}

		/// <summary>
		/// Catches accelerator keyboard events for wich we want to execute a command.
		/// </summary>
		/// <param name="msg"></param>
		/// <param name="keyData"></param>
		/// <returns></returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				if (m_bShowingToolbar)
				{
					HideMiniToolbar();
				}

				return true;
			}

			if (WaitCropping)
			{
				return true;
			}

			if (m_shortcuts.ContainsKey(keyData))
			{
				var action = m_shortcuts[keyData];
				switch (action)
				{
					// Navigation, panning and zone-cycling actions are passed through unchanged to
					// KeyboardCommand listeners.
					case EclipseShortcutKeysMappingAction.GoToTop:
					case EclipseShortcutKeysMappingAction.GoToPrevPage:
					case EclipseShortcutKeysMappingAction.GoToNextPage:
					case EclipseShortcutKeysMappingAction.GoToBottom:
					case EclipseShortcutKeysMappingAction.GoToPageUp:
					case EclipseShortcutKeysMappingAction.GoToPageDown:
					case EclipseShortcutKeysMappingAction.GoToPrevDoc:
					case EclipseShortcutKeysMappingAction.GoToNextDoc:
					case EclipseShortcutKeysMappingAction.GoToBeginningofDocument:
					case EclipseShortcutKeysMappingAction.GoToEndofDocument:
					case EclipseShortcutKeysMappingAction.GoToNextWindowUp:
					case EclipseShortcutKeysMappingAction.GoToNextWindowDown:
					case EclipseShortcutKeysMappingAction.GoToForm:
					case EclipseShortcutKeysMappingAction.PanLeft:
					case EclipseShortcutKeysMappingAction.PanRight:
					case EclipseShortcutKeysMappingAction.PanUp:
					case EclipseShortcutKeysMappingAction.PanDown:
					case EclipseShortcutKeysMappingAction.PanArrowLeft:
					case EclipseShortcutKeysMappingAction.PanArrowRight:
					case EclipseShortcutKeysMappingAction.PanArrowUp:
					case EclipseShortcutKeysMappingAction.PanArrowDown:
					case EclipseShortcutKeysMappingAction.NextZone:
					case EclipseShortcutKeysMappingAction.PreviousZone:
					case EclipseShortcutKeysMappingAction.Group1Next:
					case EclipseShortcutKeysMappingAction.Group1Previous:
					case EclipseShortcutKeysMappingAction.Group2Next:
					case EclipseShortcutKeysMappingAction.Group2Previous:
					case EclipseShortcutKeysMappingAction.Group3Next:
					case EclipseShortcutKeysMappingAction.Group3Previous:

						if (KeyboardCommand != null)
						{
							KeyboardCommand(this, new KeyboardActionEventArgs(action));
						}

						break;

					// ZoomIn and ZoomOut are forwarded as one window down and up, the same commands
					// the mouse wheel raises.
					case EclipseShortcutKeysMappingAction.ZoomIn:
						if (KeyboardCommand != null)
						{
							KeyboardCommand(this, new KeyboardActionEventArgs(EclipseShortcutKeysMappingAction.GoToNextWindowDown));
						}

						break;

					case EclipseShortcutKeysMappingAction.ZoomOut:
						if (KeyboardCommand != null)
						{
							KeyboardCommand(this,
								new KeyboardActionEventArgs(EclipseShortcutKeysMappingAction.GoToNextWindowUp));
						}

						break;

					// Opens the toolbar only when a batch with at least one page is loaded. It is
					// anchored at the horizontal middle of the viewer's top edge; for example,
					// bounds X=20, Right=820, Y=30 give (420,30) before conversion to screen
					// coordinates.
					case EclipseShortcutKeysMappingAction.ShowMiniToolbar:

						if (SingleImageViewerManager.JobsManager.CurrentBatch != null)
						{
							if (SingleImageViewerManager.JobsManager.CurrentBatch.PageCount > 0)
							{
								m_bMiniToolbarShownInAppsKey = true;
								var keyboardBounds = ImageViewer.Bounds; // Determine the middle of upper active side of screen
								var point = new Point((keyboardBounds.X + keyboardBounds.Right) / 2,
									keyboardBounds.Y);
								ShowMiniToolbar(PointToScreen(point));
							}
						}

						break;

					// Opens the user manual through the shared help manager.
					case EclipseShortcutKeysMappingAction.UserManual:
						HelpManager.GetInstance().ShowHelp(HelpID.UserManual);
						break;
				}

				return true; // prevent to display menubar
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Update cursor and tooltip for image.
		/// </summary>
		public void UpdateUI_UpdateTooltip(string strImageTooltip)
		{
			ImageToolTip = strImageTooltip;
			UpdateUI_UpdateTooltip();
		}

		/// <summary>
		/// Update cursor and tooltip for image.
		/// </summary>
		public void UpdateUI_UpdateTooltip()
		{
			toolTipController.SetToolTip(ImageViewer, GetTooltip(false));
			toolTipController.SetToolTip(previewImageViewerTitleBarUI, GetTooltip(true));
		}

		/// <summary>
		/// A null or empty image tooltip gives the "no images" text for both targets. Otherwise the
		/// viewer shows the stored text and the preview title bar shows a fixed resource string.
		/// </summary>
		public string GetTooltip(bool bForScanPreviewTitlebar)
		{
			if (string.IsNullOrEmpty(ImageToolTip))
			{
				return Resources.SIVM_NoImagesToolTip;
			}

			return !bForScanPreviewTitlebar
				? ImageToolTip
				: Resources.PreviewImageViewerTitleBar_ToolTip;
		}

		private void previewImageViewerTitleBarUI_DoubleClick(object sender, EventArgs e)
		{
			if (((MouseEventArgs) e).Button == MouseButtons.Left)
			{
				if (PageDblClick != null)
				{
					PageDblClick(this, e);
				}
			}
		}

		private void previewImageViewerTitleBarUI_Click(object sender, EventArgs e)
		{
			toolTipController.HideHint();
		}

		private void imageViewerTitleBarUI_Click(object sender, EventArgs e)
		{
			toolTipController.HideHint();
		}

		/// <summary>
		/// Restores a saved view: the zoom percent is applied in FromIndexFields mode, then both
		/// offsets. A Size parameter change is raised, and the final layout is deferred to
		/// Application_Idle.
		/// </summary>
		internal void SetIndexFieldInfo(int nZoomScale, int horizontalOffset, int verticalOffset)
		{
			Zoom_SetZoomSettings(EclipseZoomMode.FromIndexFields, nZoomScale);
			ImageViewer.SetHorizontalOffset(horizontalOffset);
			ImageViewer.SetVerticalOffset(verticalOffset);
			ImageViewer.RaiseViewParameterChanged(
				ImageViewer, new ViewParameterChangedEventArgs(EclipseViewParameters.Size));
			Request_UpdateUIOnApplicationIdle(UpdateUIRequest.UpdateUI_Layout);
		}

		/// <summary>
		/// Marshals itself to the UI thread when needed. It throws InvalidOperationException when
		/// vrsViewMode differs from the global tools manager's mode. A path that does not exist is
		/// reported, logged and then handled as no image.
		/// </summary>
		internal void UpdateUI_LoadImageFile(string strImageFilePath, bool bImageUpdated,
			EclipseVrsViewMode vrsViewMode, bool bAccessible)
		{
			if (InvokeRequired)
			{
				UpdateUI_LoadImageFileCallback callback = UpdateUI_LoadImageFile;

				Invoke(callback, strImageFilePath, bImageUpdated, vrsViewMode, bAccessible);
				return;
			}

			// Check VRS view mode. It spend too long to load an image with a wrong view mode.
			if (vrsViewMode != EclipseToolsManager.GetInstance().VrsViewMode)
			{
				throw new InvalidOperationException();
			}

			// Convert the relative path to the full path of image
			string strImageFilePathLocal;

			// An empty path means no image; it is not resolved to a full path.
			strImageFilePathLocal = string.Empty;
			// Path.GetFullPath resolves a relative path against the process's current directory.
			if (strImageFilePath != string.Empty)
			{
				strImageFilePathLocal = Path.GetFullPath(strImageFilePath);
			}

			// Check whether the file exists or not.
			if (!File.Exists(strImageFilePathLocal) && strImageFilePathLocal != string.Empty)
			{
				// The warning is logged and shown to the user, then the path is blanked so the
				// viewer clears its image instead of trying to load a file that is not there.
				SingleImageViewerManager.LogManager.Log(this,
					string.Format(Resources.LogInfo_FileNotFound, strImageFilePathLocal), LogLevel2.Warning);

				string strMsg = string.Format(Resources.SIVUI_MsgFileNotFoundFormat, strImageFilePathLocal);
				EclipseMessageBox.ShowMessage(strMsg, MessageBoxButtons.OK);

				strImageFilePathLocal = string.Empty;
			}

			// Load the image
			if (strImageFilePathLocal.Equals(ImageViewer.ImageInfo.FilePath, StringComparison.OrdinalIgnoreCase) &&
			    !bImageUpdated && vrsViewMode == ImageViewer.ImageInfo.VrsViewMode &&
			    bAccessible == ImageViewer.ImageInfo.Accessible)
			{
				// Nothing is reloaded when the path matches the loaded one ignoring case, the
				// image is not flagged as updated, and the view mode and accessibility are the
				// same.
				return;
			}

			// ImageInfo is replaced before loading, so the next call's no-change check compares
			// against this request.
			ImageViewer.ImageInfo = new ImageInfo(strImageFilePathLocal, bImageUpdated, vrsViewMode, bAccessible);

			// clear image
			if (strImageFilePathLocal == string.Empty)
			{
				ImageViewer.UpdateUI_ClearImage();

				Request_UpdateUIOnApplicationIdle(UpdateUIRequest.UpdateUI_Layout);
			}
			else
			{
				if (vrsViewMode == EclipseVrsViewMode.ActualView &&
				    SingleImageViewerManager.ViewersManager.WorkingMode != EclipseWorkingMode.QA)
					// Don't block the UI update while the file is still being processed.
				{
					// Loading is deferred to Application_Idle in ActualView outside QA mode; in
					// other cases it happens immediately.
					Request_UpdateUIOnApplicationIdle(UpdateUIRequest.LoadImageFile);
				}
				else
				{
					ImageViewer.UpdateUI_LoadImageFile();
				}
			}
		}

		/// <summary>
		/// Redraws the caption, rebuilds title bar layout (assuming ActualView before a manager is
		/// set) and fits the viewer beside the scroll bar. For example, Width 1000 with a 20 px
		/// scroll bar gives 980 when the viewer is at x=0, or 960 in right-to-left mode where it
		/// sits at x=20.
		/// </summary>
		private void SingleImageViewerUI_Resize(object sender, EventArgs e)
		{
			// Redraw Document title
			UpdateUI_RedrawDocumentTitle(imageViewerTitleBarUI.Caption);
			// Build up layout of Document title and Preview title.
			if (SingleImageViewerManager != null)
			{
				UpdateUI_BuildUpImageViewerTitleBarLayout(SingleImageViewerManager.EclipseToolsManager.VrsViewMode);
			}
			else
			{
				UpdateUI_BuildUpImageViewerTitleBarLayout(EclipseVrsViewMode.ActualView);
			}

			ImageViewer.Width = Width - batchViewerScrollbarUI.Width - ImageViewer.Location.X;
			UpdateUI_OnSizeChanged();
		}

		/// <summary>
		/// Skipped until Initialize has run. Fit and actual-size modes are reapplied for the new
		/// size, while FromIndexFields keeps its scale and only queues a layout.
		/// </summary>
		private void UpdateUI_OnSizeChanged()
		{
			if (!Initialized)
			{
				return;
			}

			if (ZoomMode != EclipseZoomMode.FromIndexFields)
			{
				UpdateUI_ApplyZoomMode();
			}
			else
			{
				Request_UpdateUIOnApplicationIdle(UpdateUIRequest.UpdateUI_Layout);
			}
		}

		/// <summary>
		/// Returns the viewer's own answer, and queues a refresh only when the view will actually
		/// move.
		/// </summary>
		internal bool MoveOneWindowVertical(bool bDown)
		{
			bool bWillMove = ImageViewer.MoveOneWindowVertical(bDown);
			if (bWillMove)
			{
				Request_UpdateUIOnApplicationIdle(UpdateUIRequest.RefreshImage);
			}

			return bWillMove;
		}

		/// <summary>
		/// Forwards to the viewer, whose pending request Application_Idle later executes.
		/// </summary>
		internal void Request_UpdateUIOnApplicationIdle(UpdateUIRequest updateImageRequestType)
		{
			ImageViewer.Request_UpdateUIOnApplicationIdle(updateImageRequestType);
		}

		internal void MoveToTopLeftOfPage()
		{
			MoveToTopOfPage();
			MoveToLeftOfPage();
		}

		/// <summary>
		/// The offset is changed and a refresh queued only when the view is not already at the top
		/// edge.
		/// </summary>
		internal void MoveToTopOfPage()
		{
			if (ImageViewer.VerticalOffset != 0)
			{
				ImageViewer.SetVerticalOffset(0);
				Request_UpdateUIOnApplicationIdle(UpdateUIRequest.RefreshImage);
			}
		}

		internal void MoveToLeftOfPage()
		{
			if (ImageViewer.HorizontalOffset != 0)
			{
				ImageViewer.SetHorizontalOffset(0);
				Request_UpdateUIOnApplicationIdle(UpdateUIRequest.RefreshImage);
			}
		}

		/// <summary>
		/// Scrolls to the viewer's maximum vertical offset, doing nothing when already there.
		/// </summary>
		internal void MoveToBottomOfPage()
		{
			if (ImageViewer.VerticalOffset != ImageViewer.GetMaxVerticalOffset())
			{
				ImageViewer.SetVerticalOffset(ImageViewer.GetMaxVerticalOffset());
				Request_UpdateUIOnApplicationIdle(UpdateUIRequest.RefreshImage);
			}
		}

		internal void UpdateUI_RedrawPreviewTitle(string strTitle, string strDocumentPageNumber, string strFileSize)
		{
			previewImageViewerTitleBarUI.lblPreviewText.Text = strTitle;
			previewImageViewerTitleBarUI.lblDocumentPageNumber.Text = strDocumentPageNumber;
			previewImageViewerTitleBarUI.lblFileSize.Text = strFileSize;
			previewImageViewerTitleBarUI.Invalidate();
		}

		/// <summary>
		/// Exactly one title bar is visible: the preview bar in HybridView and the document bar in
		/// every other mode.
		/// </summary>
		internal void UpdateUI_SetImageViewerTitleVisible(EclipseVrsViewMode eVrsViewMode)
		{
			if (eVrsViewMode == EclipseVrsViewMode.HybridView) // HybridView VRS mode -> Preview title bar
			{
				imageViewerTitleBarUI.Visible = false;
				previewImageViewerTitleBarUI.Visible = true;
			}
			else // other VRS modes -> Doc title bar
			{
				previewImageViewerTitleBarUI.Visible = false;
				imageViewerTitleBarUI.Visible = true;
			}
		}

		/// <summary>
		/// In HybridView the preview bar copies the document bar's position, width and anchor at a
		/// fixed height of 55, and the viewer sits below it. Each right-hand label is right-aligned
		/// with 10 px padding when the control is wider than the label pair plus 20. For example,
		/// Width 600 with labels of 200 and 100 gives 600 &gt; 320, so the labels are
		/// right-aligned.
		/// </summary>
		internal void UpdateUI_BuildUpImageViewerTitleBarLayout(EclipseVrsViewMode eVrsViewMode)
		{
			if (eVrsViewMode == EclipseVrsViewMode.HybridView) // HybridView VRS mode -> Preview title bar
			{
				// Preview title bar - position & size
				previewImageViewerTitleBarUI.Location = imageViewerTitleBarUI.Location;
				previewImageViewerTitleBarUI.Width = imageViewerTitleBarUI.Width;
				previewImageViewerTitleBarUI.Height = cm_nPreviewTitleBarHeight;
				previewImageViewerTitleBarUI.Anchor = imageViewerTitleBarUI.Anchor;

				// Image viewer - position & size
				ImageViewer.Location = new Point(ImageViewer.Location.X, cm_nPreviewTitleBarHeight);
				ImageViewer.Height = Height - cm_nPreviewTitleBarHeight;

				// Preview title.Text position
				if (Width >
				    previewImageViewerTitleBarUI.lblPreviewText.Width +
				    previewImageViewerTitleBarUI.lblDocumentPageNumber.Width + 20)
				{
					previewImageViewerTitleBarUI.lblDocumentPageNumber.Left =
						previewImageViewerTitleBarUI.Right - previewImageViewerTitleBarUI.lblDocumentPageNumber.Width -
						cm_nPreviewTitleSpacePaddedLeft;
				}
				else
				{
					previewImageViewerTitleBarUI.lblDocumentPageNumber.Left =
						previewImageViewerTitleBarUI.lblPreviewText.Right + 20;
				}

				// Preview title.DescriptionText position
				if (Width >
				    previewImageViewerTitleBarUI.lblDescription.Width + previewImageViewerTitleBarUI.lblFileSize.Width +
				    20)
				{
					previewImageViewerTitleBarUI.lblFileSize.Left =
						previewImageViewerTitleBarUI.Right - previewImageViewerTitleBarUI.lblFileSize.Width -
						cm_nPreviewTitleSpacePaddedLeft;
				}
				else
				{
					previewImageViewerTitleBarUI.lblFileSize.Left =
						previewImageViewerTitleBarUI.lblDescription.Right + 20;
				}
			}
			else // other VRS modes -> Doc title bar
			{
				// Doc title bar - position & size
				imageViewerTitleBarUI.Location = imageViewerTitleBarUI.Location;
				imageViewerTitleBarUI.Width = imageViewerTitleBarUI.Width;

				// Image viewer - position & size
				ImageViewer.Location = new Point(ImageViewer.Location.X, imageViewerTitleBarUI.Height);
				ImageViewer.Height = Height - imageViewerTitleBarUI.Height;
			}
		}

		/// <summary>
		/// Copies colors and fonts from the current theme to the panel, scroll bar, viewer and both
		/// title bars, and invalidates the bars so they repaint with them.
		/// </summary>
		internal void UpdateUI_Theme()
		{
			panelImageViewer.BackColor = SingleImageViewerManager.ThemesManager.CurrentTheme.SingleViewerBackColor;
			batchViewerScrollbarUI.BackColor = SingleImageViewerManager.ThemesManager.CurrentTheme.ViewerScrollBarBackColor;
			ImageViewer.BackColor = SingleImageViewerManager.ThemesManager.CurrentTheme.SingleViewerBackColor;

			//Title bars
			//Edit style
			imageViewerTitleBarUI.Font = SingleImageViewerManager.ThemesManager.CurrentTheme.SingleViewerCaptionFont;
			imageViewerTitleBarUI.Invalidate();

			//Colors
			imageViewerTitleBarUI.CaptionColor =
				SingleImageViewerManager.ThemesManager.CurrentTheme.SingleViewerCaptionForeColor;
			imageViewerTitleBarUI.ActiveBackColor =
				SingleImageViewerManager.ThemesManager.CurrentTheme.SingleViewerActiveTitleBackColor;
			imageViewerTitleBarUI.ActiveBackColorGradient =
				SingleImageViewerManager.ThemesManager.CurrentTheme.SingleViewerActiveTitleBackColorGradient;
			imageViewerTitleBarUI.InactiveBackColor =
				SingleImageViewerManager.ThemesManager.CurrentTheme.SingleViewerTitleBackColor;
			imageViewerTitleBarUI.InactiveBackColorGradient =
				SingleImageViewerManager.ThemesManager.CurrentTheme.SingleViewerTitleBackColorGradient;
			imageViewerTitleBarUI.LinearGradientMode =
				SingleImageViewerManager.ThemesManager.CurrentTheme.SingleViewerGradientMode;

			//preview titlebar
			previewImageViewerTitleBarUI.lblPreviewText.Font =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewTextFont;
			previewImageViewerTitleBarUI.lblPreviewText.ForeColor =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewTextForeColor;

			previewImageViewerTitleBarUI.lblDocumentPageNumber.Font =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewPageNumberFont;
			previewImageViewerTitleBarUI.lblFileSize.Font =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewPageNumberFont;

			previewImageViewerTitleBarUI.lblDocumentPageNumber.ForeColor =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewPageNumberForeColor;
			previewImageViewerTitleBarUI.lblFileSize.ForeColor =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewPageNumberForeColor;

			previewImageViewerTitleBarUI.lblDescription.Font =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewDescriptionFont;
			previewImageViewerTitleBarUI.lblDescription.ForeColor =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewDescriptionForeColor;

			previewImageViewerTitleBarUI.ActiveBackColor =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewActiveTitleBackColor;
			previewImageViewerTitleBarUI.ActiveBackColorGradient =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewActiveTitleBackColorGradient;
			previewImageViewerTitleBarUI.InactiveBackColor =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewTitleBackColor;
			previewImageViewerTitleBarUI.InactiveBackColorGradient =
				SingleImageViewerManager.ThemesManager.CurrentTheme.PreviewTitleBackColorGradient;
			previewImageViewerTitleBarUI.Invalidate();

			UpdateUI_UpdateIcons();
		}

		private void UpdateUI_UpdateIcons()
		{
		}

		/// <summary>
		/// Returns null when the toolbar does not exist or the ID has no button;
		/// UpdateUI_MiniToolbarItem then changes nothing.
		/// </summary>
		private BarItem GetBarItem(EclipseSingleViewerPageMinitoolbarItemID itemID)
		{
			if (miniToolbar == null)
			{
				return null;
			}

			switch (itemID)
			{
				case EclipseSingleViewerPageMinitoolbarItemID.BWImage:
					return miniToolbar.MiniToolbarBW;
				case EclipseSingleViewerPageMinitoolbarItemID.ColorImage:
					return miniToolbar.MiniToolbarColor;
				case EclipseSingleViewerPageMinitoolbarItemID.GrayImage:
					return miniToolbar.MiniToolbarGray;
				case EclipseSingleViewerPageMinitoolbarItemID.RescanPage:
					return miniToolbar.MiniToolbarRescanPage;
				case EclipseSingleViewerPageMinitoolbarItemID.Rotate180:
					return miniToolbar.MiniToolbarRotate180;
				case EclipseSingleViewerPageMinitoolbarItemID.RotateLeft:
					return miniToolbar.MiniToolbarRotateLeft;
				case EclipseSingleViewerPageMinitoolbarItemID.RotateRight:
					return miniToolbar.MiniToolbarRotateRight;
				case EclipseSingleViewerPageMinitoolbarItemID.SavePage:
					return miniToolbar.MiniToolbarSave;
				case EclipseSingleViewerPageMinitoolbarItemID.VRS:
					return miniToolbar.MiniToolbarVRS;
				case EclipseSingleViewerPageMinitoolbarItemID.RemoveCurrentZone:
					return miniToolbar.MiniToolbarRemoveCurrentZone;
				case EclipseSingleViewerPageMinitoolbarItemID.DrawZone:
					return miniToolbar.MiniToolbarDrawZone;
				case EclipseSingleViewerPageMinitoolbarItemID.OCRSetup:
					return miniToolbar.MiniToolbarOCRSetup;
				case EclipseSingleViewerPageMinitoolbarItemID.CropTool:
					return miniToolbar.MiniToolbarCropTool;
				case EclipseSingleViewerPageMinitoolbarItemID.Crop:
					return miniToolbar.MiniToolbarCrop;
				case EclipseSingleViewerPageMinitoolbarItemID.Cancel:
					return miniToolbar.MiniToolbarCancel;
				default:
					return null;
			}
		}

		/// <summary>
		/// Overrides the delay for the next tooltip only: BeforeShow restores the captured original
		/// delay, unless that captured value is 0.
		/// </summary>
		internal void SetTooltipInitialDelayOneTime(int nInitialDelay)
		{
			toolTipController.InitialDelay = nInitialDelay;
		}

		private void toolTipController_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
		{
			if (m_nOriginalTooltipInitialDelay != 0)
			{
				toolTipController.InitialDelay = m_nOriginalTooltipInitialDelay;
			}
		}

		#region Update UI when title changed.

		/// <summary>
		/// Builds the preview caption, page number and file-size texts from the manager's Calc
		/// methods and passes them to the string overload.
		/// </summary>
		internal void UpdateUI_RedrawPreviewTitle(Page page, ImageStatus imageStatus)
		{
			string strTitle = string.Format(Resources.SIVM_PreviewTitle_Preview,
				SingleImageViewerManager.Calc_PreviewPageSide(page));
			string strDocumentPageNumber = SingleImageViewerManager.Calc_PreviewImageTitle(page, imageStatus);
			string strFileSize = SingleImageViewerManager.Calc_PageSize(page);

			UpdateUI_RedrawPreviewTitle(strTitle, strDocumentPageNumber, strFileSize);
		}

		internal void UpdateUI_RedrawCorrectionTitle(Page page, ImageStatus imageStatus)
		{
			string strTitle = SingleImageViewerManager.Calc_CorrectionImageTitle(page, imageStatus);
			UpdateUI_RedrawDocumentTitle(strTitle);
		}

		internal void UpdateUI_RedrawNormalTitle(Page page)
		{
			string strTitle = SingleImageViewerManager.Calc_NormalImageTitle(page);
			UpdateUI_RedrawDocumentTitle(strTitle);
		}

		#endregion

		#region Load Image Files

		/// <summary>
		/// Throws InvalidOperationException unless the single viewer is current in ActualView. When
		/// a batch is loaded, the page image is read once under the page's sync lock. Title and
		/// layout are set before the load, so the viewer already has its final position and height.
		/// </summary>
		internal void UpdateUI_LoadNormalImageFile(Page page, bool bImageUpdated)
		{
			// Check the view
			if (SingleImageViewerManager.ViewersManager.CurrentImageViewerID != EclipseImageViewerID.SingleImageViewer ||
			    SingleImageViewerManager.EclipseToolsManager.VrsViewMode != EclipseVrsViewMode.ActualView)
			{
				throw new InvalidOperationException();
			}

			//Force loading the metadata info of this image file.
			if (page != null)
			{
				if (SingleImageViewerManager.JobsManager.CurrentBatch != null)
				{
					var batch = SingleImageViewerManager.JobsManager.CurrentBatch;
					lock (DiskPage.GetSyncRoot(page))
					{
						Storage.GetImage(StorageMode.Batch).GetPageImage(batch.Header.JobName, batch.BatchPath,
							Path.GetFileName(page.OutputImage.Filename), PageMetaData.Ignored);
					}
				}
			}

			UpdateUI_SetImageViewerTitleVisible(SingleImageViewerManager.EclipseToolsManager.VrsViewMode);
			UpdateUI_RedrawNormalTitle(page);
			UpdateUI_UpdateTooltip(SingleImageViewerManager.Calc_NormalPageToolTip(page));
			UpdateUI_BuildUpImageViewerTitleBarLayout(SingleImageViewerManager.EclipseToolsManager.VrsViewMode);

			// Load a normal image
			UpdateUI_LoadImageFile(SingleImageViewerManager.GetFilePath(page), bImageUpdated,
				SingleImageViewerManager.EclipseToolsManager.VrsViewMode, true);
		}

		/// <summary>
		/// The same sequence as the normal load, but it requires VrsView and takes its title from
		/// the corrections manager's image status.
		/// </summary>
		internal void UpdateUI_LoadCorrectionImageFile(Page page, bool bImageUpdated)
		{
			// Check the view
			if (SingleImageViewerManager.ViewersManager.CurrentImageViewerID !=
			    EclipseImageViewerID.SingleImageViewer ||
			    SingleImageViewerManager.EclipseToolsManager.VrsViewMode != EclipseVrsViewMode.VrsView)
			{
				throw new InvalidOperationException();
			}

			//Force loading the metadata info of this image file.
			if (page != null)
			{
				if (SingleImageViewerManager.JobsManager.CurrentBatch != null)
				{
					var batch = SingleImageViewerManager.JobsManager.CurrentBatch;
					lock (DiskPage.GetSyncRoot(page))
					{
						Storage.GetImage(StorageMode.Batch).GetPageImage(batch.Header.JobName, batch.BatchPath,
							Path.GetFileName(page.OutputImage.Filename), PageMetaData.Ignored);
					}
				}
			}

			UpdateUI_SetImageViewerTitleVisible(SingleImageViewerManager.EclipseToolsManager.VrsViewMode);
			UpdateUI_RedrawCorrectionTitle(page, SingleImageViewerManager.ECorrectionsManager.VrsImageManager.ImageStatus);
			UpdateUI_UpdateTooltip(SingleImageViewerManager.Calc_CorrectionPageToolTip(page));
			UpdateUI_BuildUpImageViewerTitleBarLayout(SingleImageViewerManager.EclipseToolsManager.VrsViewMode);

			// Load a correction image
			UpdateUI_LoadImageFile(SingleImageViewerManager.GetFilePath(page), bImageUpdated,
				SingleImageViewerManager.EclipseToolsManager.VrsViewMode, true);
		}

		/// <summary>
		/// Requires HybridView and does no metadata pre-read; the title comes from the scan
		/// settings manager's image status.
		/// </summary>
		internal void UpdateUI_LoadPreviewImageFile(Page page, bool bImageUpdated)
		{
			// Check the view
			if (SingleImageViewerManager.ViewersManager.CurrentImageViewerID !=
			    EclipseImageViewerID.SingleImageViewer ||
			    SingleImageViewerManager.EclipseToolsManager.VrsViewMode != EclipseVrsViewMode.HybridView)
			{
				throw new InvalidOperationException();
			}

			UpdateUI_SetImageViewerTitleVisible(SingleImageViewerManager.EclipseToolsManager.VrsViewMode);
			UpdateUI_RedrawPreviewTitle(page, SingleImageViewerManager.EScanSettingsManager.VrsImageManager.ImageStatus);
			UpdateUI_UpdateTooltip(SingleImageViewerManager.Calc_PreviewPageToolTip(page));
			UpdateUI_BuildUpImageViewerTitleBarLayout(SingleImageViewerManager.EclipseToolsManager.VrsViewMode);

			// Load a preview image
			UpdateUI_LoadImageFile(SingleImageViewerManager.GetFilePath(page), bImageUpdated,
				SingleImageViewerManager.EclipseToolsManager.VrsViewMode, true);
		}

		#endregion

		#region Update UI on showing

		/// <summary>
		/// Raises the viewer's OptimizableUpdateUIRequestLevel to at least UpdateUI_Layout while
		/// the view is refreshed and restores it in finally. One layout then runs directly at the
		/// end; if a step throws, that final layout is skipped. The image is reloaded only in
		/// ActualView while the manager's viewer UI is visible.
		/// </summary>
		internal void UpdateUI_OnShowView()
		{
			//Make sure all UI update required are done before showing the viewer to avoid twinkle painting.
			var oldOptimizableUIUpdateRequestLevel = ImageViewer.OptimizableUpdateUIRequestLevel;
			if (ImageViewer.OptimizableUpdateUIRequestLevel < UpdateUIRequest.UpdateUI_Layout)
			{
				ImageViewer.OptimizableUpdateUIRequestLevel = UpdateUIRequest.UpdateUI_Layout;
			}

			try
			{
				//Need to check for update the current page before update UI.
				SingleImageViewerManager.ChecktoSetCurrentPage();

				if (SingleImageViewerManager.ImageViewerUI.Visible)
				{
					if (SingleImageViewerManager.EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.ActualView)
					{
						UpdateUI_LoadNormalImageFile(SingleImageViewerManager.GetPage(), true);
					}

					Zoom_RequestUpdateZoomScaleUI();

					UpdateUI_ScrollBar();
					if (SingleImageViewerManager.ViewersManager.WorkingMode != EclipseWorkingMode.Revision &&
					    IsRequiredFocus)
					{
						Focus();
					}
				}

				UpdateUI_ApplyZoomMode();

				// A view left in None becomes ZoomOnRectangle; ImageViewer_ClearCropping then also
				// sets ZoomOnRectangle while dropping any crop rectangle.
				if (ViewMode == EclipseImageViewModes.None)
				{
					ViewMode = EclipseImageViewModes.ZoomOnRectangle;
				}

				ImageViewer_ClearCropping();
			}
			finally
			{
				if (ImageViewer.OptimizableUpdateUIRequestLevel != oldOptimizableUIUpdateRequestLevel)
				{
					//Restore the orignial update UI setting.
					ImageViewer.OptimizableUpdateUIRequestLevel = oldOptimizableUIUpdateRequestLevel;
				}
			}

			//Make UI update immediately.
			ImageViewer.UpdateUI_Layout();
		}

		#endregion

		#region Batch Scroll Bar

		/// <summary>
		/// Update the Scroll Bar for this viewer.
		/// The vertical scroll bar to scroll all pages in a job.
		/// </summary>
		internal void UpdateUI_ScrollBar()
		{
			if (!Visible)
			{
				return;
			}

			// Make sure user interface update in Gui thread
			if (InvokeRequired)
			{
				Invoke(new MethodInvoker(UpdateUI_ScrollBar));
				return;
			}

			var bEnabled = false;
			if (SingleImageViewerManager.EclipseScanManager.CurrentScanMode == ScanMode.PostScan)
			{
				bEnabled = SingleImageViewerManager.IsPageNavigationAllow();
				UpdateUI_ScrollBarButtons();
			}

			if (bEnabled)
			{
				SingleImageViewerManager.BatchScrollbarManager.Enable();
			}
			else
			{
				SingleImageViewerManager.BatchScrollbarManager.Disable();
			}

			// Avoid repetition of updating scroll bar if scroll bar properties are the same as before.
			SimpleScrollProperties scrProperties = new SimpleScrollProperties();
			scrProperties.Minimum = 0;
			scrProperties.Maximum =
				SingleImageViewerManager.JobsManager.GetBatchExtendedIndexRange() - 1;
			scrProperties.Value = SingleImageViewerManager.JobsManager.GetBatchExtendedIndex(new PageID(
				SingleImageViewerManager.JobsManager.CurrentDocumentNumber,
				SingleImageViewerManager.JobsManager.CurrentPageNumber));
			scrProperties.SmallChange = 1;
			scrProperties.LargeChange = 1;

			var currScrollProperty = SingleImageViewerManager.BatchScrollbarManager.GetScrollProperties();
			if (scrProperties.Minimum != currScrollProperty.Minimum ||
			    scrProperties.Maximum != currScrollProperty.Maximum ||
			    scrProperties.Value != currScrollProperty.Value ||
			    scrProperties.SmallChange != currScrollProperty.SmallChange ||
			    scrProperties.LargeChange != currScrollProperty.LargeChange)
			{
				SingleImageViewerManager.BatchScrollbarManager.SetScrollProperties(scrProperties);
			}
		}

		/// <summary>
		/// Updates the scrollers buttons state.
		/// </summary>
		internal void UpdateUI_ScrollBarButtons()
		{
			//Prrsume the button will be able to enable with the followng code.
			SingleImageViewerManager.BatchScrollbarManager.SetEnableScrollBarButtons(true);

			bool bEnableTypeButtons = false;
			bool bEnableDocumentButtons = false;
			bool bEnablePageButtons = false;
			if (SingleImageViewerManager.JobsManager.CurrentBatch != null &&
			    SingleImageViewerManager.JobsManager.CurrentBatch.DocumentCount == 0)
			{
				bEnableTypeButtons = true;
				bEnableDocumentButtons = true;
				bEnablePageButtons = true;
			}

			if (SingleImageViewerManager.JobsManager.CurrentBatch != null &&
			    SingleImageViewerManager.JobsManager.CurrentBatch.DocumentCount == 1)
			{
				bEnableTypeButtons = true;
				if (SingleImageViewerManager.JobsManager.CurrentDocument != null &&
				    SingleImageViewerManager.JobsManager.CurrentDocument.PageCount <= 1)
				{
					bEnableDocumentButtons = true;
				}
			}

			// Reads the backing field directly; it is the same object the SingleImageViewerManager
			// property returns.
			var mode = m_singleImageViewerManager.ViewersManager.WorkingMode;
			if (mode == EclipseWorkingMode.Revision)
			{
				if (SingleImageViewerManager.JobsManager.CurrentDocument != null &&
				    SingleImageViewerManager.JobsManager.CurrentDocument.PageCount <= 1)
				{
					bEnableDocumentButtons = true;
				}
			}

			SingleImageViewerManager.BatchScrollbarManager.SetScrollbar(bEnableTypeButtons, bEnableDocumentButtons,
				bEnablePageButtons);
		}

		#endregion

		/// <summary>
		/// The manager re-checks VRS visibility on every change, and the full show-time refresh
		/// runs only when the control becomes visible.
		/// </summary>
		private void SingleImageViewerUI_VisibleChanged(object sender, EventArgs e)
		{
			SingleImageViewerManager.Vrs_ChecktoVisibleVrs();
			if (Visible)
			{
				UpdateUI_OnShowView();
			}
		}

		private void SingleImageViewerUI_EnabledChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Takes focus only while visible and outside Revision mode.
		/// </summary>
		public void SetFocus()
		{
			if (SingleImageViewerManager.ViewersManager.WorkingMode != EclipseWorkingMode.Revision && Visible)
			{
				Focus();
			}
		}
		#endregion

		#region Component designer generated code

		/// <summary>
		///     Required method for Designer support - do not modify
		///     the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			var resources = new ComponentResourceManager(typeof(SingleImageViewerUI));
			var superToolTip1 = new SuperToolTip();
			var superToolTip2 = new SuperToolTip();
			var superToolTip3 = new SuperToolTip();
			panelImageViewer = new Panel();
			ImageViewer = new ViewerControl();
			batchViewerScrollbarUI = new BatchViewerScrollbarUI();
			imageViewerTitleBarUI = new ImageViewerTitleBarUI();
			previewImageViewerTitleBarUI = new PreviewImageViewerTitleBarUI();
			timerSwitchToPanMode = new Timer(components);
			toolTipController = new ToolTipController(components);
			panelImageViewer.SuspendLayout();
			SuspendLayout();
			// 
			// panelImageViewer
			// 
			panelImageViewer.BackColor = Color.LightSteelBlue;
			panelImageViewer.Controls.Add(ImageViewer);
			panelImageViewer.Controls.Add(batchViewerScrollbarUI);
			panelImageViewer.Controls.Add(imageViewerTitleBarUI);
			panelImageViewer.Controls.Add(previewImageViewerTitleBarUI);
			resources.ApplyResources(panelImageViewer, "panelImageViewer");
			panelImageViewer.Name = "panelImageViewer";
			toolTipController.SetSuperTip(panelImageViewer, null);
			// 
			// ImageViewer
			// 
			resources.ApplyResources(ImageViewer, "ImageViewer");
			ImageViewer.BackColor = Color.LightSteelBlue;
			ImageViewer.Cursor = Cursors.Default;
			ImageViewer.LastZoomScale = 0.1D;
			ImageViewer.Name = "ImageViewer";
			toolTipController.SetSuperTip(ImageViewer, superToolTip1);
			ImageViewer.ZoneAction = ViewerControl.eZoneAction.ZONEACTIONNONE;
			ImageViewer.ZoomType = ViewerControl.eZoomType.ZOOMTYPEFROMTOPLEFT;
			ImageViewer.DoubleClick += ImageViewer_MouseDoubleClick;
			ImageViewer.MouseClick += ImageViewer_MouseClick;
			ImageViewer.MouseMove += ImageViewer_MouseMove;
			ImageViewer.RequestCropping += ImageViewer_RequestCropping;
			ImageViewer.CropCancelled += ImageViewer_CropCancelled;
			ImageViewer.KeyPress += ImageViewer_KeyPress;
			ImageViewer.MouseMode = MOUSE_MODE.MM_NONE;
			// 
			// batchViewerScrollbarUI
			// 
			resources.ApplyResources(batchViewerScrollbarUI, "batchViewerScrollbarUI");
			batchViewerScrollbarUI.Name = "batchViewerScrollbarUI";
			toolTipController.SetSuperTip(batchViewerScrollbarUI, null);
			// 
			// imageViewerTitleBarUI
			// 
			imageViewerTitleBarUI.ActiveBackColor = Color.Empty;
			imageViewerTitleBarUI.ActiveBackColorGradient = Color.Empty;
			resources.ApplyResources(imageViewerTitleBarUI, "imageViewerTitleBarUI");
			imageViewerTitleBarUI.BackColorGradient = Color.Empty;
			imageViewerTitleBarUI.Caption = "";
			imageViewerTitleBarUI.CaptionColor = Color.Empty;
			imageViewerTitleBarUI.InactiveBackColor = Color.FromArgb(248, 176, 80);
			imageViewerTitleBarUI.InactiveBackColorGradient = Color.FromArgb(254, 242, 228);
			imageViewerTitleBarUI.LinearGradientMode = LinearGradientMode.Vertical;
			imageViewerTitleBarUI.Name = "imageViewerTitleBarUI";
			toolTipController.SetSuperTip(imageViewerTitleBarUI, superToolTip2);
			imageViewerTitleBarUI.DoubleClick += imageViewerTitleBarUI_DoubleClick;
			imageViewerTitleBarUI.Click += imageViewerTitleBarUI_Click;
			imageViewerTitleBarUI.MouseDown += imageViewerTitleBarUI_MouseDown;
			imageViewerTitleBarUI.MouseMove += imageViewerTitleBarUI_MouseMove;
			// 
			// previewImageViewerTitleBarUI
			// 
			previewImageViewerTitleBarUI.ActiveBackColor = Color.Empty;
			previewImageViewerTitleBarUI.ActiveBackColorGradient = Color.Empty;
			previewImageViewerTitleBarUI.BackColorGradient = Color.Empty;
			previewImageViewerTitleBarUI.Caption = "";
			previewImageViewerTitleBarUI.CaptionColor = Color.Empty;
			previewImageViewerTitleBarUI.InactiveBackColor = Color.FromArgb(248, 176, 80);
			previewImageViewerTitleBarUI.InactiveBackColorGradient = Color.FromArgb(254, 242, 228);
			previewImageViewerTitleBarUI.LinearGradientMode = LinearGradientMode.Vertical;
			resources.ApplyResources(previewImageViewerTitleBarUI, "previewImageViewerTitleBarUI");
			previewImageViewerTitleBarUI.Name = "previewImageViewerTitleBarUI";
			toolTipController.SetSuperTip(previewImageViewerTitleBarUI, null);
			previewImageViewerTitleBarUI.DoubleClick += previewImageViewerTitleBarUI_DoubleClick;
			previewImageViewerTitleBarUI.Click += previewImageViewerTitleBarUI_Click;
			previewImageViewerTitleBarUI.MouseDown += previewImageViewerTitleBarUI_MouseDown;
			// 
			// timerSwitchToPanMode
			// 
			timerSwitchToPanMode.Tick += timerSwitchToPanMode_Tick;
			// 
			// toolTipController
			// 
			resources.ApplyResources(toolTipController, "toolTipController");
			// 
			// SingleImageViewerUI
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(panelImageViewer);
			Name = "SingleImageViewerUI";
			toolTipController.SetSuperTip(this, superToolTip3);
			Enter += SingleImageViewerUI_Enter;
			MouseDown += SingleImageViewerUI_MouseDown;
			MouseMove += SingleImageViewerUI_MouseMove;
			Leave += SingleImageViewerUI_Leave;
			Resize += SingleImageViewerUI_Resize;
			panelImageViewer.ResumeLayout(false);
			ResumeLayout(false);
		}
		#endregion

		#region Test interface

		/// <summary>
		/// One caption when the document title bar is visible; otherwise the four preview labels.
		/// </summary>
		private int Test_GetCaptionCount()
		{
			//hidden title bar has no caption
			if (imageViewerTitleBarUI.Visible)
			{
				return 1;
			}

			return 4;
		}

		/// <summary>
		/// Uses a 1-based index; an index outside 1–4, or anything but 1 for the document bar,
		/// returns null.
		/// </summary>
		private string Test_GetCaption(int nIndex)
		{
			string strResult = null;
			//hidden title bar has no caption
			if (imageViewerTitleBarUI.Visible)
			{
				if (nIndex == 1)
				{
					strResult = imageViewerTitleBarUI.Caption;
				}
			}
			else
			{
				switch (nIndex)
				{
					case 1:
						strResult = previewImageViewerTitleBarUI.lblPreviewText.Text;
						break;
					case 2:
						strResult = previewImageViewerTitleBarUI.lblDocumentPageNumber.Text;
						break;
					case 3:
						strResult = previewImageViewerTitleBarUI.lblDescription.Text;
						break;
					case 4:
						strResult = previewImageViewerTitleBarUI.lblFileSize.Text;
						break;
				}
			}

			return strResult;
		}
		#endregion

		#region Zoom

		/// <summary>
		/// The viewer's fractional scale, for example 1.5 for 150%.
		/// </summary>
		private double ImageViewerZoomScale => ImageViewer.ZoomScale;

		internal int ZoomScale
		{
			get
			{
				var nValue = ConvertCKViewZoomScaleToZoomScale(ImageViewerZoomScale);
				return nValue;
			}
		}

		/// <summary>
		/// Rounds to the nearest percent with midpoint-to-even rounding, for example 0.336 gives 34
		/// and 0.125 gives 12.
		/// </summary>
		internal static int ConvertCKViewZoomScaleToZoomScale(double dblZoomScale)
		{
			return (int) Math.Round(dblZoomScale * 100);
		}

		/// <summary>
		/// Percent to fraction, for example 150 gives 1.5.
		/// </summary>
		internal static double ConvertZoomScaleToCKVIewZoomScale(int nSliderValue)
		{
			return nSliderValue * 0.01;
		}

		/// <summary>
		/// Finds the step nearest the current scale, with ties going to the upper step. For
		/// example, 33% finds 40 first, and 40 − 33 = 7 &gt; 33 − 30 = 3 picks 30; 35% ties at 5
		/// and keeps 40.
		/// </summary>
		private int GetCurrentZoomScaleStep()
		{
			int step;
			for (step = 0; step < ZoomScaleStepValues.Length; step++)
			{
				var nZoomScale = ZoomScaleStepValues[step];
				if (nZoomScale >= ZoomScale)
				{
					if (nZoomScale != ZoomScale && step != 0 &&
					    nZoomScale - ZoomScale > ZoomScale - ZoomScaleStepValues[step - 1])
					{
						step -= 1;
					}

					break;
				}
			}

			return step;
		}

		/// <summary>
		/// Moves one step from the nearest step, clamped at both ends. For example, 33% maps to 30,
		/// so zooming in gives 40 and zooming out gives 25.
		/// </summary>
		private int GetNextZoomScaleStep(bool bZoomIn)
		{
			var step = GetCurrentZoomScaleStep();
			if (bZoomIn)
			{
				if (step < ZoomScaleStepValues.Length - 1)
				{
					step += 1;
				}
			}
			else
			{
				if (step > 0)
				{
					step -= 1;
				}
			}

			return ZoomScaleStepValues[step];
		}

		/// <summary>
		/// Request the Zoom percentage and the trackbar of zoom scale update themselves.
		/// </summary>
		internal void Zoom_RequestUpdateZoomScaleUI()
		{
			try
			{
				FlagUpdateZoomScaleTrackbarUIOnly = true;
				SingleImageViewerManager.Zoom_RequestUpdateZoomScaleUI();
			}
			finally
			{
				FlagUpdateZoomScaleTrackbarUIOnly = false;
			}
		}

		internal Point ZoomFocusPoint => m_ptZoomFocusActualPoint;

		private bool DisableAutoSetZoomFocusPoint
		{
			get => m_bDisableAutoSetZoomFocusPoint;
			set => m_bDisableAutoSetZoomFocusPoint = value;
		}

		/// <summary>
		/// Ignored without a current job. When automatic focus setting is allowed and no focus
		/// point is stored, the focus defaults to the image pixel at the viewer's center.
		/// </summary>
		private void ImageViewer_OffsetChanged(object sender, ViewerControl.OffsetChangedEventArgs e)
		{
			if (SingleImageViewerManager.JobsManager.CurrentJob == null)
			{
				return;
			}

			if (!DisableAutoSetZoomFocusPoint && ZoomFocusPoint == Point.Empty)
			{
				// Zooming requires a zoom focus point, so default it to the viewer center.
				SetZoomFocusPointToCKViewCenterPoint();
			}
		}

		/// <summary>
		/// Adds the scroll offset to the viewed point and divides by the scale, truncating toward
		/// zero.
		/// </summary>
		internal static Point ViewedPointToActualPoint(Point ptViewedPoint, double dblZoomScale, Point ptOffset)
		{
			return new Point
			{
				X = (int) ((ptOffset.X + ptViewedPoint.X) / dblZoomScale),
				Y = (int) ((ptOffset.Y + ptViewedPoint.Y) / dblZoomScale)
			};
		}

		/// <summary>
		/// Multiplies by the scale and truncates, for example (600,100) at 2.0 gives (1200,200).
		/// </summary>
		private static Point ActualPointToScaledPoint(Point ptActualPoint, double dblZoomScale)
		{
			return new Point {X = (int) (ptActualPoint.X * dblZoomScale), Y = (int) (ptActualPoint.Y * dblZoomScale)};
		}

		/// <summary>
		/// The percent matters only for FromIndexFields; every other mode ignores nZoomScale.
		/// </summary>
		internal void Zoom_SetZoomSettings(EclipseZoomMode zoomMode, int nZoomScale)
		{
			if (zoomMode == EclipseZoomMode.FromIndexFields)
			{
				Zoom_ByUserZoomScale(nZoomScale);
			}
			else
			{
				Zoom_SetZoomMode(zoomMode);
			}
		}

		/// <summary>
		/// For user menu or slider
		/// </summary>
		/// <param name="nZoomScale"></param>
		internal void Zoom_ByUserZoomScale(int nZoomScale)
		{
			if (FlagUpdateZoomScaleTrackbarUIOnly)
			{
				return;
			}

			if (ZoomMode != EclipseZoomMode.FromIndexFields)
			{
				Zoom_SetZoomMode(EclipseZoomMode.FromIndexFields);
			}

			if (ZoomScale != nZoomScale)
			{
				Zoom_SetZoomScale(nZoomScale);
			}
		}

		/// <summary>
		/// First pins the current scale in FromIndexFields mode, then leaves if the band, image or
		/// client area is empty or the goal scale equals the current one. The band's top-left
		/// becomes the view's top-left at the goal scale, and the band's center becomes the focus.
		/// For example, scale 1.0, offset 0 and band (100,50,200,100) at 200% give offset (200,100)
		/// and focus (200,100).
		/// </summary>
		private void ImageViewer_ZoomOnRectangle(object sender, EventArgs e)
		{
			Zoom_ByUserZoomScale(ZoomScale);

			// Check any condition first which may cause exception in CK Control
			if (ImageViewer.LastZoomRectangle.IsEmpty)
			{
				return;
			}

			if (ImageViewer.ImageHeight <= 0 || ImageViewer.ImageWidth <= 0)
			{
				return;
			}

			if (ImageViewer.ClientRectangle.IsEmpty)
			{
				return;
			}

			double dblCKViewGoalZoomScale = ImageViewer.Zoom_CalcScaleForBandZoom(ImageViewer.ClientRectangle);
			int nGoalZoomScale = GetEffectiveZoomScale(ConvertCKViewZoomScaleToZoomScale(dblCKViewGoalZoomScale));

			if (ZoomScale == nGoalZoomScale)
			{
				return;
			}

			var ptOldActualFocusPoint = ViewedPointToActualPoint(
				new Point(ImageViewer.LastZoomRectangle.Left, ImageViewer.LastZoomRectangle.Top),
				ImageViewer.ZoomScale
				, new Point(ImageViewer.HorizontalOffset, ImageViewer.VerticalOffset));

			//ZoomON rectangle's left, top points are the actual zoom focus points.
			var ptNewActualFocusPoint = ActualPointToScaledPoint(ptOldActualFocusPoint,
				ConvertZoomScaleToCKVIewZoomScale(nGoalZoomScale));
			var ptNewViewFocusPoint = new Point(
				ImageViewer.LastZoomRectangle.X + (ImageViewer.LastZoomRectangle.Width / 2),
				ImageViewer.LastZoomRectangle.Y + (ImageViewer.LastZoomRectangle.Height / 2));
			var ptNewActualZoomFocusPoint = ViewedPointToActualPoint(ptNewViewFocusPoint
				, ImageViewer.ZoomScale,
				new Point(ImageViewer.HorizontalOffset, ImageViewer.VerticalOffset));

			UpdateUI_ViewPreferences(EclipseZoomMode.FromIndexFields, nGoalZoomScale, ptNewActualFocusPoint,
				ptNewActualZoomFocusPoint);
		}

		/// <summary>
		/// Does nothing for the same mode. Otherwise it records the old mode in LastZoomMode,
		/// applies the new one with automatic focus setting suppressed, raises ZoomModeChanged, and
		/// restores the earlier suppression value.
		/// </summary>
		internal void Zoom_SetZoomMode(EclipseZoomMode zoomMode)
		{
			if (ZoomMode != zoomMode)
			{
				var oldDisableAutoSetZoomFocusPoint = DisableAutoSetZoomFocusPoint;
				DisableAutoSetZoomFocusPoint = true;
				try
				{
					LastZoomMode = ZoomMode;
					m_zoomMode = zoomMode;
					UpdateUI_ApplyZoomMode();

					// notify
					if (ZoomModeChanged != null)
					{
						ZoomModeChanged(this, new EventArgs());
					}
				}
				finally
				{
					DisableAutoSetZoomFocusPoint = oldDisableAutoSetZoomFocusPoint;
				}
			}
		}

		/// <summary>
		/// Clamps to 10–800, so 1000 becomes 800 and 5 becomes 10, and does nothing when the result
		/// equals the current scale. Offset changes caused by the viewer rescaling cannot overwrite
		/// the focus point meanwhile.
		/// </summary>
		private void Zoom_SetZoomScale(int nZoomScale)
		{
			var nGoalZoomScale = nZoomScale;
			if (nGoalZoomScale > cm_nMaxZoomScale)
			{
				nGoalZoomScale = cm_nMaxZoomScale;
			}
			else if (nGoalZoomScale < cm_nMinZoomScale)
			{
				nGoalZoomScale = cm_nMinZoomScale;
			}

			if (nGoalZoomScale == ZoomScale)
			{
				return;
			}

			var bOldDisableAutoSetZoomFocusPoint = DisableAutoSetZoomFocusPoint;
			DisableAutoSetZoomFocusPoint = true;
			try
			{
				// set zoom settings
				ImageViewer.Zoom_SetZoomScale(ConvertZoomScaleToCKVIewZoomScale(nGoalZoomScale));

				// update zoom scale of ui.
				Zoom_RequestUpdateZoomScaleUI();
			}
			finally
			{
				DisableAutoSetZoomFocusPoint = bOldDisableAutoSetZoomFocusPoint;
			}
		}

		/// <param name="bZoomIn">value indicating the zoom direction</param>
		/// <param name="bUseStep">
		/// forcing zoom operation to use the step values
		/// instead of the more fine grained zoom step
		/// calculated by the CK API
		/// </param>
		internal bool Zoom(bool bZoomIn, bool bUseStep)
		{
			if (bZoomIn && !ImageViewer.IsZoomInCapable)
			{
				return false;
			}

			if (!bZoomIn && !ImageViewer.IsZoomOutCapable)
			{
				return false;
			}

			int nGoalZoomScale;
			if (bUseStep)
			{
				nGoalZoomScale = GetNextZoomScaleStep(bZoomIn);
			}
			else
			{
				nGoalZoomScale = ConvertCKViewZoomScaleToZoomScale(ImageViewer.Zoom_GetNextZoomScale(bZoomIn));
			}

			//Make sure all UI update required are done before showing the viewer to avoid twinkle painting.
			var oldOptimizableUIUpdateRequest = ImageViewer.OptimizableUpdateUIRequestLevel;
			if (ImageViewer.OptimizableUpdateUIRequestLevel < UpdateUIRequest.UpdateUI_Layout)
			{
				ImageViewer.OptimizableUpdateUIRequestLevel = UpdateUIRequest.UpdateUI_Layout;
			}

			try
			{
				Zoom_SetZoomSettings(EclipseZoomMode.FromIndexFields, nGoalZoomScale);
			}
			finally
			{
				if (ImageViewer.OptimizableUpdateUIRequestLevel != oldOptimizableUIUpdateRequest)
				{
					//Restore the orignial update UI setting.
					ImageViewer.OptimizableUpdateUIRequestLevel = oldOptimizableUIUpdateRequest;
				}
			}

			UpdateUI_CenterZoomFocusPoint();

			return true;
		}


		/// <summary>
		/// Calculates the actual zoom scale valid for the given
		/// desired zoom scale.
		/// </summary>
		internal int GetEffectiveZoomScale(int nDesireZoomScale)
		{
			int orientation, actualSize;
			var nCKViewZoomScale =
				ImageViewer.GetEffectiveZoomScale(out orientation, out actualSize,
					ConvertZoomScaleToCKVIewZoomScale(nDesireZoomScale));
			var nZoomScale = ConvertCKViewZoomScaleToZoomScale(nCKViewZoomScale);
			return nZoomScale;
		}

		/// <summary>
		/// Returns when the optimizable request level is at or above UpdateUI_OffsetCalibrate. When
		/// a pending request is at that level, running it does the recentering instead. Otherwise
		/// the offset is the scaled focus minus the client center; for example, focus (400,300) at
		/// 1.5 gives (600,450), and minus center (400,300) that is (200,150).
		/// </summary>
		private void UpdateUI_CenterZoomFocusPoint()
		{
			//if no update was required by user, for better performance.return;
			if (ImageViewer.OptimizableUpdateUIRequestLevel >= UpdateUIRequest.UpdateUI_OffsetCalibrate)
			{
				return;
			}

			if (ImageViewer.OptimizedUpdateUIRequest >= UpdateUIRequest.UpdateUI_OffsetCalibrate)
			{
				ImageViewer.ExectueOptimizedUpdateUIRequest();
				return; //the update UI process will update UI automatically.
			}

			//make sure the focus point is valid.
			SetZoomFocusPoint(ZoomFocusPoint);

			//The viewer must be updated correct before SetZoomFocusPoint can work well.
			if (ZoomMode == EclipseZoomMode.FitToPage || ZoomMode == EclipseZoomMode.FitToWidth ||
			    ZoomMode == EclipseZoomMode.FitToHeight)
			{
				ImageViewer.ExectueAllOptimizedUpdateUIRequest();
			}

			//Get the ratio of the goal zoom scale to the current one.
			var ptScaledFocusPoint = ActualPointToScaledPoint(ZoomFocusPoint, ImageViewerZoomScale);
			var ptNewOffset = new Point(0, 0);
			var ptCenter = GetCenterViewedPoint();

			ptNewOffset.X = ptScaledFocusPoint.X - ptCenter.X;
			ptNewOffset.Y = ptScaledFocusPoint.Y - ptCenter.Y;

			var bOldDisableAutoSetZoomFocusPoint = DisableAutoSetZoomFocusPoint;
			DisableAutoSetZoomFocusPoint = true;
			try
			{
				ImageViewer.SetHorizontalOffset(ptNewOffset.X);
				ImageViewer.SetVerticalOffset(ptNewOffset.Y);

				ImageViewer.UpdateUI_LayoutHelper();
			}
			finally
			{
				DisableAutoSetZoomFocusPoint = bOldDisableAutoSetZoomFocusPoint;
			}
		}

		/// <summary>
		/// ActualSize and FromIndexFields clear all fit flags before setting a scale; the fit modes
		/// set only their own flag. FromIndexFields re-applies the current scale, which changes
		/// anything only when it lies outside 10–800.
		/// </summary>
		internal void UpdateUI_ApplyZoomMode()
		{
			switch (ZoomMode)
			{
				case EclipseZoomMode.None:
				{
					break;
				}

				case EclipseZoomMode.ActualSize:
				{
					if (ImageViewer.FitPage)
					{
						ImageViewer.SetFitPage(false);
					}

					if (ImageViewer.FitWidth)
					{
						ImageViewer.SetFitWidth(false);
					}

					if (ImageViewer.FitHeight)
					{
						ImageViewer.SetFitHeight(false);
					}

					Zoom_SetZoomScale(100);
					break;
				}

				case EclipseZoomMode.FitToPage:
				{
					ImageViewer.SetFitPage(true);
					break;
				}

				case EclipseZoomMode.FitToWidth:
				{
					ImageViewer.SetFitWidth(true);
					break;
				}

				case EclipseZoomMode.FitToHeight:
				{
					ImageViewer.SetFitHeight(true);
					break;
				}

				case EclipseZoomMode.FromIndexFields:
				{
					if (ImageViewer.FitPage)
					{
						ImageViewer.SetFitPage(false);
					}

					if (ImageViewer.FitWidth)
					{
						ImageViewer.SetFitWidth(false);
					}

					if (ImageViewer.FitHeight)
					{
						ImageViewer.SetFitHeight(false);
					}

					Zoom_SetZoomScale(ZoomScale);
					break;
				}
			}
		}

		/// <summary>
		/// Applies zoom, offsets and focus under a raised update level; a missing focus defaults to
		/// the viewer center. Layout then runs once, directly.
		/// </summary>
		internal void UpdateUI_ViewPreferences(EclipseZoomMode zoomMode, int nZoomScale, Point offsetPoint,
			Point zoomFocusPoint)
		{
			//Make sure all UI update required are done before showing the viewer to avoid twinkle painting.
			var oldOptimizableUIUpdateRequestLevel = ImageViewer.OptimizableUpdateUIRequestLevel;
			if (ImageViewer.OptimizableUpdateUIRequestLevel < UpdateUIRequest.UpdateUI_Layout)
			{
				ImageViewer.OptimizableUpdateUIRequestLevel = UpdateUIRequest.UpdateUI_Layout;
			}

			try
			{
				// zoom settings
				Zoom_SetZoomSettings(zoomMode, nZoomScale);

				// update offset
				ImageViewer.SetHorizontalOffset(offsetPoint.X);
				ImageViewer.SetVerticalOffset(offsetPoint.Y);

				// set zoom-focus-point and calc the display offset based on current page layout based zoom-focus point
				SetZoomFocusPoint(zoomFocusPoint);
				if (ZoomFocusPoint == Point.Empty)
				{
					SetZoomFocusPointToCKViewCenterPoint();
				}
			}
			finally
			{
				if (ImageViewer.OptimizableUpdateUIRequestLevel != oldOptimizableUIUpdateRequestLevel)
				{
					//Restore the orignial update UI setting.
					ImageViewer.OptimizableUpdateUIRequestLevel = oldOptimizableUIUpdateRequestLevel;
				}
			}

			//Make UI update immediately.
			ImageViewer.UpdateUI_Layout();
		}

		/// <summary>
		/// Half the client size with integer division, so 801x601 gives (400,300).
		/// </summary>
		private Point GetCenterViewedPoint()
		{
			return new Point {X = ImageViewer.RectClient.Width / 2, Y = ImageViewer.RectClient.Height / 2};
		}

		/// <summary>
		/// Converts the client center to an image pixel using the current offsets and scale, and
		/// stores it as the focus.
		/// </summary>
		private void SetZoomFocusPointToCKViewCenterPoint()
		{
			var offsetX = ImageViewer.HorizontalOffset;
			var offsetY = ImageViewer.VerticalOffset;
			var ptNewOffset = new Point(offsetX, offsetY);
			var ptCenter = GetCenterViewedPoint();

			// Calc actual center point
			var actualConstitutionPoint = ViewedPointToActualPoint(ptCenter, ImageViewerZoomScale, ptNewOffset);
			SetZoomFocusPoint(actualConstitutionPoint);
		}

		/// <summary>
		/// Clamps each coordinate to at most the image width or height, so X=1200 on a 1000-wide
		/// image becomes 1000. There is no lower bound, so negative values are kept.
		/// </summary>
		internal void SetZoomFocusPoint(Point zoomFocusActualPoint)
		{
			//validate the zoomFocusActualPoint
			var tempFocusPoint = zoomFocusActualPoint;
			if (tempFocusPoint.X >= ImageViewer.ImageWidth)
			{
				tempFocusPoint = new Point(ImageViewer.ImageWidth, tempFocusPoint.Y);
			}

			if (tempFocusPoint.Y >= ImageViewer.ImageHeight)
			{
				tempFocusPoint = new Point(tempFocusPoint.X, ImageViewer.ImageHeight);
			}

			if (m_ptZoomFocusActualPoint != tempFocusPoint)
			{
				m_ptZoomFocusActualPoint = tempFocusPoint;
			}
		}

		/// <summary>
		/// Reset zoom ,format preparation when page is crpoped, otherwise incorrect image is displayed.
		/// </summary>
		internal void ForceResetZoom_AfterCropped()
		{
			ImageViewer.SetHorizontalOffset(0);
			ImageViewer.SetVerticalOffset(0);
			ImageViewer.UpdateUI_Layout();
		}
		#endregion
	}
}
