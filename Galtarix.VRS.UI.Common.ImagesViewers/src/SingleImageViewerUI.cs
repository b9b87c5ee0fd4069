/*
 * A WinForms user control that shows one page image through a ViewerControl, with a title bar and
 * a page scrollbar beside it, and turns mouse, wheel and key input into zoom, pan and navigation
 * events for its host. After construction, Initialize must be called to set the starting zoom and
 * attach the handlers for the viewer, timers, owner form and Application.Idle; Exit terminates the
 * viewer and removes the mouse, double-click timer, zoom-scale, deactivate and idle handlers. Many
 * updates are deferred: methods post UpdateUIRequest values to the viewer, and the
 * Application_Idle handler runs whatever request is pending there. Zoom is kept as a ZoomMode plus
 * an integer percent, where 100 equals a viewer scale of 1.0. A zoom focus point in image pixels
 * is tracked so that later zoom changes can recentre the view on it.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.VRS.UI.Common.ImagesViewers.Properties;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.ImagesViewers
{
    /// <summary>
    /// Child layout: panelImageViewer holds the built-in title bar, the page scrollbar and the
    /// ViewerControl; a control passed to AddTitle takes the built-in title bar's place in that
    /// panel.
    /// </summary>
    public class SingleImageViewerUI : UserControl
    {
        /// <summary>
        /// Initialize subscribes to this form's Deactivate event and Exit unsubscribes, so the form
        /// passed to Initialize must be non-null at both points.
        /// </summary>
        private System.Windows.Forms.Form m_ownerForm;
        /// <summary>
        /// When false, ImageViewer_OffsetChanged still raises OffsetChanged but stops before it can
        /// set a zoom focus point.
        /// </summary>
        private bool m_bActive = true;

        public string ImageFilePath
        {
            get
            {
                return Utilities.ToShortPathName(this.ImageViewer.ImageInfo.FilePath);
            }
        }
        public System.Windows.Forms.Form OwnerForm
        {
            get { return m_ownerForm; }
            set { m_ownerForm = value; }
        }
        public bool Active
        {
            get { return m_bActive; }
            set { m_bActive = value; }
        }

        /// <summary>
        /// Written by the two-argument UpdateUI_LoadImageFile overload and exposed through
        /// BlankPageNotification.
        /// </summary>
        private bool m_bBlankPageNotification;
        public bool BlankPageNotification
        {
            get { return m_bBlankPageNotification; }
            set { m_bBlankPageNotification = value; }
        }
        /// <summary>
        /// Stores both values and then pushes them to the scrollbar; UpdateUI_ScrollBar returns
        /// early while the control is hidden, so a hidden viewer only records them until
        /// UpdateUI_OnShowView applies them.
        /// </summary>
        public void SetScrollBarRange(int nValue, int nMaxValue)
        {
            this.CurrentPageIndex = nValue;
            this.MaxPageIndex = nMaxValue;
            this.UpdateUI_ScrollBar();
        }
        /// <summary>
        /// Same as SetScrollBarRange but keeps the current MaxPageIndex.
        /// </summary>
        public void SetScrollBarPosition(int nCurrentPageIndex)
        {
            this.CurrentPageIndex = nCurrentPageIndex;
            this.UpdateUI_ScrollBar();
        }
        private int m_currentPageIndex;
        /// <summary>
        /// The private setter means only SetScrollBarRange and SetScrollBarPosition change the page
        /// index shown on the scrollbar.
        /// </summary>
        public int CurrentPageIndex
        {
            get { return m_currentPageIndex; }
            private set { m_currentPageIndex = value; }
        }
        private int n_maxPageIndex;
        public int MaxPageIndex
        {
            get { return n_maxPageIndex; }
            private set { n_maxPageIndex = value; }
        }
        /// <summary>
        /// UpdateUI_ScrollBar enables the scrollbar only while this is ScanMode.Idle.
        /// </summary>
        private Galtarix.VRS.UI.Common.Tools.ScanMode m_scanMode;
        public Galtarix.VRS.UI.Common.Tools.ScanMode CurrentScanMode
        {
            get { return m_scanMode; }
            set { m_scanMode = value; }
        }
        /// <summary>
        /// Defaults to true; when false, UpdateUI_ScrollBar disables the scrollbar even in Idle
        /// scan mode.
        /// </summary>
        private bool m_bIsPageNavigationAllow = true;
        public bool IsPageNavigationAllow
        {
            get { return m_bIsPageNavigationAllow; }
            set { m_bIsPageNavigationAllow = value; }
        }
        /// <summary>
        /// Signature of MouseCommand; the wheel handler sends ZoomIn or ZoomOut through it.
        /// </summary>
        public delegate void NavigateEventHandler(Galtarix.VRS.UI.Common.Tools.ShortcutKeysMappingAction action);
        /// <summary>
        /// May stay null; UpdateUI_ScrollBar checks it before enabling or updating the scrollbar.
        /// </summary>
        private Galtarix.VRS.UI.Common.Tools.BatchViewerScrollbarManagerBase m_scrollbarManager;
        public Galtarix.VRS.UI.Common.Tools.BatchViewerScrollbarManagerBase ScrollbarManager
        {
            get
            {
                return m_scrollbarManager;
            }
            set
            {
                m_scrollbarManager = value;
            }
        }
        private Galtarix.VRS.UI.Common.Tools.VrsViewMode m_vrsViewMode;
        /// <summary>
        /// UpdateUI_OnShowView reloads the image on show only when this is VrsViewMode.Normal.
        /// </summary>
        public Galtarix.VRS.UI.Common.Tools.VrsViewMode VrsViewMode
        {
            get { return m_vrsViewMode; }
            set { m_vrsViewMode = value; }
        }
        private bool m_bUseJobsViewSettings;
        public bool UseJobsViewSettings
        {
            get { return m_bUseJobsViewSettings; }
            set { m_bUseJobsViewSettings = value; }
        }
        // View Modes 
        public delegate void ViewModeEvent(Galtarix.VRS.UI.Common.Tools.ImageViewModes eViewMode);
        /// <summary>
        /// Raised through OnViewModeChanged by the ViewMode setter, and only when the mode actually
        /// changes.
        /// </summary>
        public event ViewModeEvent ViewModeChanged;

        /// <summary>
        /// These four are raised only by the public On...Requested methods below; the control's own
        /// input handlers never raise them.
        /// </summary>
        public event System.EventHandler<System.EventArgs> MoveToPrevPageRequested;
        public event System.EventHandler<System.EventArgs> MoveToNextPageRequested;
        public event System.EventHandler<System.EventArgs> MoveToPrevDocumentRequested;
        public event System.EventHandler<System.EventArgs> MoveToNextDocumentRequested;
        /// <summary>
        /// Raised by Zoom_SetZoomMode after the new mode has been applied to the viewer.
        /// </summary>
        public event System.EventHandler<System.EventArgs> ZoomModeChanged;

        /// <summary>
        /// Raised for a left-button double-click on the viewer or on a custom title set through
        /// SIVTitle.
        /// </summary>
        public event System.EventHandler<System.EventArgs> PageDblClick;

        /// <summary>
        /// Raised from ProcessCmdKey for a mapped key whose action lies above None and at or below
        /// ZoomOut.
        /// </summary>
        public event System.EventHandler<KeyboardActionEventArgs> KeyboardCommand;

        public event NavigateEventHandler MouseCommand;

        // 
        // Method to raise events
        // 

        public void OnMoveToPrevPageRequested()
        {
            // Each raiser fires only when a handler is attached, passing this control as sender
            // and empty args.
            if (MoveToPrevPageRequested != null)
            {
                MoveToPrevPageRequested(this, new EventArgs());
            }
        }

        public void OnMoveToNextPageRequested()
        {
            if (MoveToNextPageRequested != null)
            {
                MoveToNextPageRequested(this, new EventArgs());
            }
        }

        public void OnMoveToPrevDocumentRequested()
        {
            if (MoveToPrevDocumentRequested != null)
            {
                MoveToPrevDocumentRequested(this, new EventArgs());
            }
        }

        public void OnMoveToNextDocumentRequested()
        {
            if (MoveToNextDocumentRequested != null)
            {
                MoveToNextDocumentRequested(this, new EventArgs());
            }
        }

        /// <summary>
        /// Zoom limits in percent; Zoom_SetZoomScale clamps every requested scale into 10..800,
        /// which matches the first and last step values.
        /// </summary>
        public const int cm_nMaxZoomScale = 800;
        public const int cm_nMinZoomScale = 10;

        /// <summary>
        /// Percent steps used for stepped zoom; they must stay in ascending order because
        /// GetCurrentZoomScaleStep scans for the first step at or above the current scale.
        /// </summary>
        readonly int[] m_nZoomScaleStepValues =
        {    10,   12,   15,    20,    25,    30,    40,    50,     60,     80, 
            100,  120,  150,   200,   250,   300,   400,   500,    600,    800 };
        private int[] ZoomScaleStepValues
        {
            get { return m_nZoomScaleStepValues; }
        }

        /// <summary>
        /// Set by Initialize and cleared by Exit; UpdateUI_OnSizeChanged does nothing while it is
        /// false, so resizes before Initialize do not touch the zoom.
        /// </summary>
        private bool m_bInitialized = false;
        private bool Initialized
        {
            get { return m_bInitialized; }
            set { m_bInitialized = value; }
        }
        /// <summary>
        /// Holds ImageViewModeZoomOnRect while a long press has switched to pan, so mouse-up can
        /// switch back; reset to ImageViewModeNone afterwards.
        /// </summary>
        private Galtarix.VRS.UI.Common.Tools.ImageViewModes m_lastViewMode;
        private Galtarix.VRS.UI.Common.Tools.ImageViewModes LastViewMode
        {
            get { return m_lastViewMode; }
            set { m_lastViewMode = value; }
        }
        /// <summary>
        /// Backing field of ViewMode; changes should go through the setter, which also reconfigures
        /// the viewer's banding mode and raises ViewModeChanged.
        /// </summary>
        private Galtarix.VRS.UI.Common.Tools.ImageViewModes m_viewMode;
        /// <summary>
        /// Win32 extended window styles: WS_EX_LAYOUTRTL mirrors the window layout,
        /// WS_EX_NOINHERITLAYOUT stops child windows from inheriting that mirroring.
        /// </summary>
        const int WS_EX_LAYOUTRTL = 0x400000;
        const int WS_EX_NOINHERITLAYOUT = 0x0100000;

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                // Mirroring is applied only at run time and only when the DevExpress global
                // RightToLeft setting is True; the designer always gets the unmirrored window.
                if (!(DesignMode) && WindowsFormsSettings.RightToLeft == DefaultBoolean.True)
                {
                    cp.ExStyle |= WS_EX_LAYOUTRTL | WS_EX_NOINHERITLAYOUT;
                }
                return cp;
            }
        }

        /// <summary>
        /// Starts in fit-page mode; only Zoom_SetZoomMode changes it, storing the previous mode in
        /// m_lastZoomMode first.
        /// </summary>
        private Galtarix.VRS.UI.Common.Tools.ZoomMode m_zoomMode = Tools.ZoomMode.ZoomModeFitPageToWindow;
        /// <summary>
        /// Read by the single-click handler to restore the zoom that was active before it switched
        /// to fit-page.
        /// </summary>
        private Galtarix.VRS.UI.Common.Tools.ZoomMode LastZoomMode
        {
            get { return m_lastZoomMode; }
            set { m_lastZoomMode = value; }
        }
        private Galtarix.VRS.UI.Common.Tools.ZoomMode m_lastZoomMode;

        /// <summary>
        /// True between a qualifying left click and either the double-click timer tick or a
        /// double-click, whichever comes first; the tick acts only if it is still true.
        /// </summary>
        private bool m_bSingleClicked = false;
        private bool SingleClicked
        {
            get { return m_bSingleClicked; }
            set { m_bSingleClicked = value; }
        }

        /// <summary>
        /// An empty value makes GetTooltip return the no-images text.
        /// </summary>
        private string m_strImageToolTip = string.Empty;
        private string ImageToolTip
        {
            get { return m_strImageToolTip; }
            set { m_strImageToolTip = value; }
        }

        /// <summary>
        /// Created here rather than with the designer container, so Dispose does not dispose it;
        /// Initialize sets its interval and Tick handler.
        /// </summary>
        private Timer timerCheckDoubleClick = new Timer();
        public BatchViewerScrollbarUI BatchViewerScrollbarUI
        {
            get
            {
                return (this.batchViewerScrollbarUI);
            }
        }

        /// <summary>
        /// Long-press time in milliseconds; Initialize sets the pan timer to this plus one, that is
        /// 501 ms.
        /// </summary>
        public const int cm_nTimerSwitchViewModeTime = 500;

        public const int cm_nPreviewTitleBarHeight = 55;
        public const int cm_nPreviewTitleSpacePaddedLeft = 10;

        private Galtarix.VRS.UI.Common.Tools.WorkingMode m_workingMode;
        public Galtarix.VRS.UI.Common.Tools.WorkingMode WorkingMode
        {
            get { return m_workingMode; }
            set { m_workingMode = value; }
        }

        /// <summary>
        /// Image-pixel position of the last accepted single left click, used to refocus the view
        /// when the click restores a previous zoom.
        /// </summary>
        private System.Drawing.Point m_actualClickedPoint = Point.Empty;
        /// <summary>
        /// Optional replacement title; Initialize subscribes to its Click, DoubleClick and
        /// MouseDown only if it is already set, so AddTitle should run before Initialize for those
        /// events to be handled.
        /// </summary>
        private ISIVTitle m_SIVTitle;
        public ISIVTitle SIVTitle
        {
            get { return m_SIVTitle; }
            set { m_SIVTitle = value; }
        }

        //Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelImageViewer;
        internal Galtarix.VRS.UI.Common.Tools.BatchViewerScrollbarUI batchViewerScrollbarUI;
        private System.Windows.Forms.Timer timerSwitchToPanMode;
        public ViewerControl ImageViewer;
        internal protected DevExpress.Utils.ToolTipController toolTipController;
        private Galtarix.Eclipse.ImagesViewers.ImageViewerTitleBarUI imageViewerTitleBarUI;

        /// <summary>
        /// Only builds the child controls; Initialize must be called before the viewer reacts to
        /// input or zoom requests.
        /// </summary>
        public SingleImageViewerUI()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// One-time setup: ownerForm must be non-null, and each call adds every handler again, so
        /// it is meant to be paired with Exit.
        /// </summary>
        public void Initialize(Form ownerForm, BatchViewerScrollbarManagerBase scrollbarManager, ZoomMode zoomMode, int nZoomScale)
        {
            // In right-to-left mode the scrollbar moves to the left edge at (0,0), and the title
            // bar and viewer shift right by the scrollbar's width.
            if (RightToLeft == RightToLeft.Yes)
            {
                this.batchViewerScrollbarUI.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                this.batchViewerScrollbarUI.Location = new Point(0, 0);
                this.imageViewerTitleBarUI.Location = new Point(this.batchViewerScrollbarUI.Width, 0);
                ImageViewer.Location = new Point(this.batchViewerScrollbarUI.Width, imageViewerTitleBarUI.Height);
            }
            this.OwnerForm = ownerForm;
            this.ScrollbarManager = scrollbarManager;
            // Applies the starting zoom: a user scale goes through Zoom_ByUserZoomScale, any other
            // mode through Zoom_SetZoomMode.
            this.Zoom_SetZoomSettings(zoomMode, nZoomScale);

            this.timerSwitchToPanMode.Interval = cm_nTimerSwitchViewModeTime + 1;

            // The initial delay set here is saved below so that a one-time override from
            // SetTooltipInitialDelayOneTime can be undone in toolTipController_BeforeShow.
            this.toolTipController.InitialDelay = Galtarix.VRS.UI.Common.Tools.AppSettingsManagerBase.TooltipInitialDelay;
            this.toolTipController.AutoPopDelay = Galtarix.VRS.UI.Common.Tools.AppSettingsManagerBase.TooltipDelay;

            // Register event handlers.
            ImageViewer.MouseDown += new MouseEventHandler(ImageViewer_MouseDownEvent);
            ImageViewer.MouseUp += new MouseEventHandler(ImageViewer_MouseUpEvent);
            ImageViewer.ZoomonRectangle += new System.EventHandler<System.EventArgs>(ImageViewer_ZoomOnRectangle);
            ImageViewer.MouseWheel += new MouseEventHandler(ImageViewer_MouseWheel);

            this.MouseWheel += new MouseEventHandler(SingleImageViewerUI_MouseWheel);
            ImageViewer.MouseMove += new MouseEventHandler(ImageViewer_MouseMove);

            // One millisecond longer than the system double-click time, so the tick comes only
            // after a second click could have been reported as a double-click.
            timerCheckDoubleClick.Interval = SystemInformation.DoubleClickTime + 1;
            timerCheckDoubleClick.Tick += new EventHandler(this.timerCheckDoubleClick_Tick);

            this.ImageViewer.ZoomScaleChanged += new System.EventHandler<System.EventArgs>(ImageViewer_ZoomScaleChanged);

            // When the owner form loses activation, any mouse action in progress in the viewer is
            // cleaned up.
            this.OwnerForm.Deactivate += new System.EventHandler(this.OwnerForm_Deactivate);

            this.ImageViewer.OffsetChanged += new System.EventHandler<ViewerControl.OffsetChangedEventArgs>(ImageViewer_OffsetChanged);

            // Application.Idle is a static event, so this subscription lasts until Exit removes
            // it; the handler runs deferred viewer updates.
            System.Windows.Forms.Application.Idle += new System.EventHandler(Application_Idle);

            this.m_nOriginalTooltipInitialDelay = this.toolTipController.InitialDelay;
            this.toolTipController.BeforeShow += new ToolTipControllerBeforeShowEventHandler(toolTipController_BeforeShow);
            this.VisibleChanged += new EventHandler(SingleImageViewerUI_VisibleChanged);

            if (SIVTitle != null)
            {
                this.SIVTitle.Click += new EventHandler(SIVTitle_Click);
                this.SIVTitle.DoubleClick += new EventHandler(SIVTitle_DoubleClick);
                this.SIVTitle.MouseDown += new EventHandler<MouseEventArgs>(SIVTitle_MouseDown);
            }

            // From here on resizes re-apply the zoom mode through UpdateUI_OnSizeChanged.
            this.Initialized = true;
        }

        /// <summary>
        /// Removing with new delegate instances works because C# delegates compare equal by target
        /// and method; OwnerForm must still be the form passed to Initialize.
        /// </summary>
        public void Exit()
        {
            ImageViewer.Terminate();
            System.Windows.Forms.Application.Idle -= new System.EventHandler(Application_Idle);

            ImageViewer.MouseDown -= new MouseEventHandler(ImageViewer_MouseDownEvent);
            ImageViewer.MouseUp -= new MouseEventHandler(ImageViewer_MouseUpEvent);
            ImageViewer.ZoomonRectangle -= new System.EventHandler<System.EventArgs>(ImageViewer_ZoomOnRectangle);

            ImageViewer.MouseWheel -= new MouseEventHandler(ImageViewer_MouseWheel);

            this.MouseWheel -= new MouseEventHandler(SingleImageViewerUI_MouseWheel);
            ImageViewer.MouseMove -= new MouseEventHandler(ImageViewer_MouseMove);

            timerCheckDoubleClick.Tick -= new EventHandler(this.timerCheckDoubleClick_Tick);

            this.ImageViewer.ZoomScaleChanged -= new System.EventHandler<System.EventArgs>(ImageViewer_ZoomScaleChanged);

            this.OwnerForm.Deactivate -= new System.EventHandler(this.OwnerForm_Deactivate);

            this.Initialized = false;
        }

        /// <summary>
        /// Offsets are in scaled image pixels: ViewedPointToActualPoint adds the offset to a viewed
        /// point and divides by the scale.
        /// </summary>
        public int GetHorizontalOffset()
        {
            return this.ImageViewer.HorizontalOffset;
        }
        public int GetVerticalOffset()
        {
            return this.ImageViewer.VerticalOffset;
        }

        /// <summary>
        /// Stores the tooltip text and then pushes it, together with the custom title's tooltip, to
        /// the controller.
        /// </summary>
        public void UpdateUI_UpdateTooltip(string strImageTooltip)
        {
            this.ImageToolTip = strImageTooltip;
            this.UpdateUI_UpdateTooltip();
        }
        public void UpdateUI_UpdateTooltip() // Updates single image viewer related tooltips
        {
            // The viewer gets the stored image tooltip, or the no-images text when none is stored.
            toolTipController.SetToolTip(this.ImageViewer, this.GetTooltip(false));
            if (SIVTitle != null)
            {
                toolTipController.SetToolTip(SIVTitle.Control, SIVTitle.Tooltip);
            }
        }
        /// <summary>
        /// Null or empty stored text gives the no-images resource for both callers; otherwise false
        /// returns the stored text and true returns the fixed scan-preview title bar text.
        /// </summary>
        public string GetTooltip(bool bForScanPreviewTitlebar)
        {
            if (string.IsNullOrEmpty(this.ImageToolTip))
            {
                return Resources.SIVM_NoImagesToolTip;
            }
            if (bForScanPreviewTitlebar == false)
            {
                return this.ImageToolTip;
            }
            else
            {
                return Resources.PreviewImageViewerTitleBar_ToolTip;
            }
        }
        public void UpdateUI_UpdateTitle(string title)
        {
            this.imageViewerTitleBarUI.Caption = title;
        }
        public void UpdateUI_LoadImageFile(string strImageFilePath)
        {
            this.UpdateUI_LoadImageFile(strImageFilePath, false);
        }
        /// <summary>
        /// Always passes bImageUpdated as true, so the already-loaded shortcut in the four-argument
        /// overload never applies to these two overloads.
        /// </summary>
        public void UpdateUI_LoadImageFile(string strImageFilePath, bool showBlankPageNotification)
        {
            this.m_bBlankPageNotification = showBlankPageNotification;
            this.UpdateUI_LoadImageFile(strImageFilePath, true /*image updated by default*/, VrsViewMode.Normal, true);
        }

        internal delegate void UpdateUI_LoadImageFileCallback(string strImageFilePath, bool bImageUpdated, Galtarix.VRS.UI.Common.Tools.VrsViewMode vrsViewMode, bool bAccessible);

        /// <summary>
        /// Loads or clears the shown image, marshalling to the UI thread with a synchronous Invoke
        /// when called from another thread.
        /// </summary>
        internal void UpdateUI_LoadImageFile(string strImageFilePath, bool bImageUpdated, Galtarix.VRS.UI.Common.Tools.VrsViewMode vrsViewMode, bool bAccessible)
        {
            if (this.InvokeRequired)
            {
                UpdateUI_LoadImageFileCallback d = new UpdateUI_LoadImageFileCallback(UpdateUI_LoadImageFile);
                this.Invoke(d, new object[] { strImageFilePath, bImageUpdated, vrsViewMode, bAccessible });
            }
            else
            {
                string strImageFullPath = string.Empty;
                // An empty path stays empty because Path.GetFullPath rejects an empty string; the
                // empty path then means no image.
                if (strImageFilePath != string.Empty)
                {
                    strImageFullPath = System.IO.Path.GetFullPath(strImageFilePath);
                }

                // A path to a missing file shows a message and is then treated as empty, so the
                // previous page is cleared instead of staying visible.
                if (System.IO.File.Exists(strImageFullPath) == false && strImageFullPath != string.Empty)
                {
                    // image file is missing
                    EclipseMessageBox.ShowMessage(string.Format(Resources.SIVUI_MsgFileNotFoundFormat, strImageFullPath),
                        MessageBoxButtons.OK);
                    strImageFullPath = string.Empty;
                    // We want to blank out previous image
                }
                // Paths compare case-insensitively; the load is skipped only when the path, the
                // mode and the accessibility all match and the caller did not flag the image as
                // updated.
                if (strImageFullPath.Equals(ImageViewer.ImageInfo.FilePath, StringComparison.OrdinalIgnoreCase) &&
                    bImageUpdated == false &&
                    vrsViewMode == ImageViewer.ImageInfo.VrsViewMode &&
                    bAccessible == ImageViewer.ImageInfo.Accessible)
                {
                    // nothing to do, the image's already been loaded
                    return;
                }

                // ImageInfo is replaced before any loading, so both the immediate load and the
                // deferred idle load work from the new info.
                ImageViewer.ImageInfo = new ImageInfo(strImageFullPath, bImageUpdated, vrsViewMode, bAccessible);

                // With no image the viewer is cleared at once and only a layout pass is queued for
                // idle time.
                if (strImageFullPath == string.Empty)
                {
                    // no image, use a blank one
                    ImageViewer.UpdateUI_ClearImage();
                    this.Request_UpdateUIOnApplicationIdle(UpdateUIRequest.UpdateUI_Layout);
                    return;
                }

                // No error on image file
                if (vrsViewMode == Tools.VrsViewMode.Normal && this.WorkingMode != Tools.WorkingMode.eInputReview)
                {
                    // Delay update... user might browse in and out quickly
                    this.Request_UpdateUIOnApplicationIdle(UpdateUIRequest.LoadImageFile);
                }
                else
                {
                    // No delay update... user must wait
                    ImageViewer.UpdateUI_LoadImageFile();
                }
            }
        }

        /// <summary>
        /// Returns the viewer's result, and a refresh is queued only when the viewer reports that
        /// the window moved.
        /// </summary>
        public bool MoveOneWindowVertical(bool bDown)
        {
            bool bReload = this.ImageViewer.MoveOneWindowVertical(bDown);
            if (bReload == true)
            {
                this.Request_UpdateUIOnApplicationIdle(UpdateUIRequest.RefreshImage);
            }
            return bReload;
        }

        /// <summary>
        /// The request is carried out later by Application_Idle, which runs whatever the viewer has
        /// pending in OptimizedUpdateUIRequest.
        /// </summary>
        public void Request_UpdateUIOnApplicationIdle(UpdateUIRequest updateImageRequestType)
        {
            this.ImageViewer.Request_UpdateUIOnApplicationIdle(updateImageRequestType);
        }

        public void MoveToTopLeftOfPage()
        {
            this.MoveToTopOfPage();
            this.MoveToLeftOfPage();
        }
        /// <summary>
        /// The offset is set and a refresh queued only when the view is not already at the top, so
        /// repeated calls cost nothing.
        /// </summary>
        public void MoveToTopOfPage()
        {
            if (this.ImageViewer.VerticalOffset != 0)
            {
                this.ImageViewer.SetVerticalOffset(0);
                this.Request_UpdateUIOnApplicationIdle(UpdateUIRequest.RefreshImage);
            }
        }
        public void MoveToLeftOfPage()
        {
            if (this.ImageViewer.HorizontalOffset != 0)
            {
                this.ImageViewer.SetHorizontalOffset(0);
                this.Request_UpdateUIOnApplicationIdle(UpdateUIRequest.RefreshImage);
            }
        }
        /// <summary>
        /// Moves to the viewer's largest vertical offset, queuing a refresh only if the view is not
        /// already there.
        /// </summary>
        public void MoveToBottomOfPage()
        {
            if (this.ImageViewer.VerticalOffset != this.ImageViewer.GetMaxVerticalOffset())
            {
                this.ImageViewer.SetVerticalOffset(this.ImageViewer.GetMaxVerticalOffset());
                this.Request_UpdateUIOnApplicationIdle(UpdateUIRequest.RefreshImage);
            }
        }
        /// <summary>
        /// Unlike the other move methods this applies the offset at once through
        /// ApplyOffsetToCKView instead of queuing an idle refresh, and only when at least one axis
        /// changed.
        /// </summary>
        public void MoveToOffsetPoint(Point offsetPoint)
        {
            bool bOffsetChanged = false;
            if (this.ImageViewer.HorizontalOffset != offsetPoint.X)
            {
                this.ImageViewer.SetHorizontalOffset(offsetPoint.X);
                bOffsetChanged = true;
            }
            if (this.ImageViewer.VerticalOffset != offsetPoint.Y)
            {
                this.ImageViewer.SetVerticalOffset(offsetPoint.Y);
                bOffsetChanged = true;
            }
            if (bOffsetChanged)
            {
                this.ImageViewer.ApplyOffsetToCKView(true);
            }
        }
        /// <summary>
        /// The control must implement ISIVTitle; the cast throws InvalidCastException otherwise,
        /// after the built-in title bar has already been removed from the panel.
        /// </summary>
        public void AddTitle(System.Windows.Forms.Control title)
        {
            this.panelImageViewer.Controls.Remove(this.imageViewerTitleBarUI);
            this.SIVTitle = (ISIVTitle)title;
            this.panelImageViewer.Controls.Add(title);

        }
        public void UpdateUI_ChildControlsPlacement()
        {
            try // If control not initialized yet, index out of range will be thrown.
            {
                // Only a custom title drives this layout; without one the designer layout is left
                // as it is.
                if (SIVTitle != null)
                {
                    this.SIVTitle.UpdateUI_Placement();
                    // Example: control width 800, viewer X 0 and scrollbar width 20 give a title
                    // 780 wide; the viewer below it gets the same width and the remaining height.
                    this.SIVTitle.Control.Width = this.Width - this.ImageViewer.Location.X - this.batchViewerScrollbarUI.Width;
                    this.ImageViewer.Location = new Point(this.ImageViewer.Location.X, this.SIVTitle.Control.Height);
                    this.ImageViewer.Height = this.Height - this.SIVTitle.Control.Location.Y - this.SIVTitle.Control.Height;
                    this.ImageViewer.Width = this.Width - this.ImageViewer.Location.X - this.batchViewerScrollbarUI.Width;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Recolours the viewer, panel and scrollbar and lets a custom title apply its own theme;
        /// the built-in title bar colours are changed only by the other UpdateUI_Theme overload.
        /// </summary>
        public void UpdateUI_Theme(Color backColor, Color scrollbarBackColor)
        {
            this.ImageViewer.BackColor = backColor;
            this.panelImageViewer.BackColor = backColor;
            this.batchViewerScrollbarUI.BackColor = scrollbarBackColor;

            if (SIVTitle != null)
            {
                SIVTitle.UpdateUI_Theme();
            }

        }

        /// <summary>
        /// The override lasts until the next tooltip is about to show, when
        /// toolTipController_BeforeShow puts back the delay saved in Initialize.
        /// </summary>
        internal void SetTooltipInitialDelayOneTime(int nInitialDelay)
        {
            this.toolTipController.InitialDelay = nInitialDelay;
        }

        /// <summary>
        /// Hidden controls skip the update entirely; otherwise the call is marshalled to the UI
        /// thread before the manager is touched.
        /// </summary>
        public void UpdateUI_ScrollBar()
        {
            if (this.Visible == false)
            {
                return;
            }
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(UpdateUI_ScrollBar));
                return;
            }

            bool bEnableScrollbar = false;
            // The scrollbar is enabled only when no scan is running and page navigation is
            // allowed; any other scan mode disables it.
            if (this.CurrentScanMode == Tools.ScanMode.Idle)
            {
                bEnableScrollbar = true;
                bEnableScrollbar &= this.IsPageNavigationAllow;
            }
            if (this.ScrollbarManager != null)
            {
                if (bEnableScrollbar)
                {
                    this.ScrollbarManager.Enable();
                }
                else
                {
                    this.ScrollbarManager.Disable();
                }
            }

            // Example: MaxPageIndex 9 and CurrentPageIndex 3 give range 0..9, value 3, and a
            // one-page small and large step.
            SimpleScrollProperties scrollProperties = new SimpleScrollProperties();
            scrollProperties.Minimum = 0;
            scrollProperties.Maximum = this.MaxPageIndex;
            scrollProperties.Value = this.CurrentPageIndex;
            scrollProperties.SmallChange = 1;
            scrollProperties.LargeChange = 1;
            if (this.ScrollbarManager != null)
            {
                SimpleScrollProperties currentScrollProperties = this.ScrollbarManager.GetScrollProperties();
                // Properties are pushed only when one of them differs from what the manager
                // reports, which avoids needless scrollbar updates.
                if (scrollProperties.Minimum != currentScrollProperties.Minimum ||
                    scrollProperties.Maximum != currentScrollProperties.Maximum ||
                    scrollProperties.Value != currentScrollProperties.Value ||
                    scrollProperties.SmallChange != currentScrollProperties.SmallChange ||
                    scrollProperties.LargeChange != currentScrollProperties.LargeChange)
                {
                    this.ScrollbarManager.SetScrollProperties(scrollProperties);
                }
            }
        }

        /// <summary>
        /// Runs when the control becomes visible: reloads a normal-mode image, refreshes the zoom
        /// and scrollbar display, re-applies the zoom mode and finishes with one layout pass.
        /// </summary>
        internal void UpdateUI_OnShowView()
        {
            // The viewer's optimizable level is raised to at least UpdateUI_Layout for the try
            // block and put back in finally even on an exception; Zoom and
            // UpdateUI_ViewPreferences use the same bracket.
            UpdateUIRequest bakUpdateUIRequestLevel = this.ImageViewer.OptimizableUpdateUIRequestLevel;
            if (this.ImageViewer.OptimizableUpdateUIRequestLevel < UpdateUIRequest.UpdateUI_Layout)
            {
                this.ImageViewer.OptimizableUpdateUIRequestLevel = UpdateUIRequest.UpdateUI_Layout;
            }

            try
            {
                if (this.Visible == true)
                {
                    if (this.VrsViewMode == Tools.VrsViewMode.Normal)
                    {
                        this.ImageViewer.UpdateUI_LoadImageFile();
                    }
                    this.Zoom_RequestUpdateZoomScaleUI();
                    this.UpdateUI_ScrollBar();
                    // Focus is not taken in scan-preview mode.
                    if (this.WorkingMode != Tools.WorkingMode.eScanPreview)
                    {
                        this.Focus();
                    }
                }
                this.UpdateUI_ApplyZoomMode();
                // On the first show the viewer starts in zoom-on-rectangle mode.
                if (this.ViewMode == Tools.ImageViewModes.ImageViewModeNone)
                {
                    this.ViewMode = Tools.ImageViewModes.ImageViewModeZoomOnRect;
                }
            }
            finally
            {
                if (this.ImageViewer.OptimizableUpdateUIRequestLevel != bakUpdateUIRequestLevel)
                {
                    this.ImageViewer.OptimizableUpdateUIRequestLevel = bakUpdateUIRequestLevel;
                }
            }

            this.ImageViewer.UpdateUI_Layout();
        }

        /// <summary>
        /// Maps keys to actions; SetShorcutsList keeps the caller's list object itself, so later
        /// changes the caller makes to it are seen here.
        /// </summary>
        private SortedList<Keys, ShortcutKeysMappingAction> m_shortcuts = new SortedList<Keys, ShortcutKeysMappingAction>();
        public void SetShorcutsList(SortedList<Keys, ShortcutKeysMappingAction> shortcuts)
        {
            this.m_shortcuts = shortcuts;
        }
        /// <summary>
        /// Every mapped key is consumed by returning true, even when its action is outside the
        /// raised range or nobody listens; unmapped keys fall through to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only handling the cmd in this instead of try forcing use to click it
            // Note: Do NOT call base handling
            if (m_shortcuts.ContainsKey(keyData))
            {
                ShortcutKeysMappingAction action = m_shortcuts[keyData];
                // Relies on the enum's numeric order: only actions above None and up to ZoomOut
                // are forwarded as KeyboardCommand.
                if (action > ShortcutKeysMappingAction.None && action <= ShortcutKeysMappingAction.ZoomOut)
                {
                    if (KeyboardCommand != null)
                        this.KeyboardCommand(this, new KeyboardActionEventArgs(action));
                }
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }
        /// <summary>
        /// Arrow keys count as input keys so that they reach this control's key handling instead of
        /// moving focus.
        /// </summary>
        protected override bool IsInputKey(System.Windows.Forms.Keys key)
        {
            // to make VK_UP etc can be processed in this.ProcessCmdKey()
            if (key == Keys.Left || key == Keys.Right || key == Keys.Up || key == Keys.Down)
            {
                return true;
            }
            else
            {
                return base.IsInputKey(key);
            }
        }

        /// <summary>
        /// Child placement is updated before the zoom is re-applied, so a fit mode computes against
        /// the new viewer size.
        /// </summary>
        private void SingleImageViewerUI_Resize(object sender, EventArgs e)
        {
            this.UpdateUI_ChildControlsPlacement();
            this.UpdateUI_OnSizeChanged();
            //Force repaint of image viewer title bar as label may not be correctly placed after resize.
            imageViewerTitleBarUI.Invalidate();
            imageViewerTitleBarUI.Update();
        }

        /// <summary>
        /// Fit and fixed modes are recomputed for the new size; a user zoom scale keeps its percent
        /// and only queues a layout pass.
        /// </summary>
        private void UpdateUI_OnSizeChanged()
        {
            if (this.Initialized == false)
            {
                return;
            }
            if (this.ZoomMode != ZoomMode.ZoomModeUserZoomScale)
            {
                this.UpdateUI_ApplyZoomMode();
            }
            else
            {
                // If not clear old image first, the control will paint the new image
                // stretched to the new size
                this.Request_UpdateUIOnApplicationIdle(UpdateUIRequest.UpdateUI_Layout);
            }
        }

        private int m_nOriginalTooltipInitialDelay;

        /// <summary>
        /// Restores the initial delay saved in Initialize, which ends any one-time override; a
        /// saved delay of zero is never restored.
        /// </summary>
        private void toolTipController_BeforeShow(object sender, ToolTipControllerShowEventArgs e)
        {
            if (this.m_nOriginalTooltipInitialDelay != 0)
            {
                this.toolTipController.InitialDelay = this.m_nOriginalTooltipInitialDelay;
            }
        }

        /// <summary>
        /// Becoming visible runs the full show update; hiding does nothing.
        /// </summary>
        private void SingleImageViewerUI_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible == true)
            {
                this.UpdateUI_OnShowView();
            }
        }

        /// <summary>
        /// Runs on every idle cycle of the UI thread and executes the viewer's pending request when
        /// one exists.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            if (this.ImageViewer.OptimizedUpdateUIRequest != UpdateUIRequest.None)
            {
                this.ImageViewer.ExectueOptimizedUpdateUIRequest();
            }
        }
        private void OwnerForm_Deactivate(object sender, EventArgs e)
        {
            this.CleanupMouseActions();
        }

        private void ImageViewer_ZoomScaleChanged(object sender, EventArgs e)
        {
            Zoom_RequestUpdateZoomScaleUI();
        }

        /// <summary>
        /// A left press held longer than the timer interval in zoom-on-rectangle mode switches to
        /// pan; the timer is stopped first so it fires once per press.
        /// </summary>
        private void timerSwitchToPanMode_Tick(object sender, System.EventArgs e)
        {
            timerSwitchToPanMode.Stop();
            if (this.ViewMode == Tools.ImageViewModes.ImageViewModeZoomOnRect)
            {
                this.LastViewMode = this.ViewMode;
                this.ViewMode = Tools.ImageViewModes.ImageViewModePan;
                ImageViewer.Action = ViewerControl.eAction.ACTIONPAN;
            }
        }

        /// <summary>
        /// The title control must pass MouseEventArgs; the direct cast throws InvalidCastException
        /// for any other args type.
        /// </summary>
        private void SIVTitle_DoubleClick(object sender, EventArgs e)
        {
            if (((MouseEventArgs)e).Button == MouseButtons.Left)
            {
                if (this.PageDblClick != null)
                    this.PageDblClick(this, e);
            }
        }

        private void SIVTitle_Click(object sender, EventArgs e)
        {
            this.toolTipController.HideHint();
        }

        /// <summary>
        /// A click counts only if the press started inside the image, the release point is inside
        /// it, no drag is in progress, the button is not the right one and the viewer is not in pan
        /// mode.
        /// </summary>
        private void ImageViewer_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.toolTipController.HideHint();
            if (this.ImageViewer.MouseDownInsideImageRectangle == false)
            {
                return;
            }
            if (this.ImageViewer.IsInsideImageRectangle(this.ImageViewer.PointToScreen(e.Location)) == false)
            {
                return;
            }
            if (this.ImageViewer.DragInProgress == true)
            {
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                return;
            }
            if (this.ViewMode == Tools.ImageViewModes.ImageViewModePan)
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // A left click starts the single-click wait unless the viewer has mouse clicks
                // disabled.
                this.SingleClicked = !this.ImageViewer.DisableMouseClick;

                // Example: a click at (100,50) with ZoomScale 50 and offsets (200,0) gives
                // ((200+100)/0.5, (0+50)/0.5) = (600,100) in image pixels; the scale used is the
                // rounded percent, not the viewer's exact scale.
                this.ActualClickedPoint = SingleImageViewerUI.ViewedPointToActualPoint(e.Location,
                    ConvertZoomScaleToCKVIewZoomScale(this.ZoomScale), new Point(this.ImageViewer.HorizontalOffset,
                    this.ImageViewer.VerticalOffset));

                // Clicks that map past the right or bottom edge of the image are ignored.
                if ((this.ActualClickedPoint.X >= this.ImageViewer.ImageWidth) ||
                    (this.ActualClickedPoint.Y >= this.ImageViewer.ImageHeight))
                {
                    // Clicking outside of the image.
                    return;
                }

                if (this.SingleClicked == true)
                {
                    // On a single click, only proceed if a double-click does not happen.
                    // Start timer to check for double-click.
                    timerCheckDoubleClick.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Repaints the custom title when focus enters, and the Leave handler below does the same
        /// when it leaves.
        /// </summary>
        private void SingleImageViewerUI_Enter(object sender, EventArgs e)
        {
            if (SIVTitle != null)
            {
                SIVTitle.Control.Invalidate();
            }
        }

        private void SingleImageViewerUI_Leave(object sender, EventArgs e)
        {
            if (SIVTitle != null)
            {
                SIVTitle.Control.Invalidate();
            }
        }

        private void ImageViewer_MouseWheel(object sender, MouseEventArgs e)
        {
            this.toolTipController.HideHint();
        }

        /// <summary>
        /// Negative wheel delta means ZoomOut and any other delta, zero included, means ZoomIn; the
        /// control only raises MouseCommand and leaves the zooming to its subscriber.
        /// </summary>
        private void SingleImageViewerUI_MouseWheel(object sender, MouseEventArgs e)
        {
            if (ImageViewer.DragInProgress)
            {
                return;
            }
            ShortcutKeysMappingAction action = ShortcutKeysMappingAction.None;
            if (e.Delta < 0)
            {
                action = ShortcutKeysMappingAction.ZoomOut;
            }
            else
            {
                action = ShortcutKeysMappingAction.ZoomIn;
            }
            if (MouseCommand != null)
            {
                MouseCommand(action);
            }
        }

        /// <summary>
        /// Starts the long-press pan timer only for a left press inside the image, in
        /// zoom-on-rectangle mode, when the image can be panned in some direction and the timer is
        /// not already running.
        /// </summary>
        private void ImageViewer_MouseDownEvent(object sender, MouseEventArgs e)
        {
            this.toolTipController.HideHint();
            if (this.ImageViewer.IsInsideImageRectangle(this.ImageViewer.PointToScreen(e.Location)) == false)
            {
                return;
            }
            if (this.ViewMode == Tools.ImageViewModes.ImageViewModeZoomOnRect)
            {
                if (this.ImageViewer.IsHorizalPanable() || this.ImageViewer.IsVerticalPanable())
                {
                    if (e.Button == MouseButtons.Left && this.timerSwitchToPanMode.Enabled == false)
                    {
                        this.timerSwitchToPanMode.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Left release always cancels a pending pan switch; if the press had switched to pan, the
        /// viewer returns to zoom-on-rectangle, passes through the mouse-up zoom action and ends
        /// with no action.
        /// </summary>
        private void ImageViewer_MouseUpEvent(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                this.timerSwitchToPanMode.Stop();

                if (this.LastViewMode == Tools.ImageViewModes.ImageViewModeZoomOnRect)
                {
                    this.ViewMode = Tools.ImageViewModes.ImageViewModeZoomOnRect;
                    this.ImageViewer.Action = ViewerControl.eAction.ACTIONMOUSEUPZOOM;
                    this.ImageViewer.Action = ViewerControl.eAction.ACTIONNONE;
                    this.LastViewMode = Tools.ImageViewModes.ImageViewModeNone;
                }
            }
        }

        /// <summary>
        /// Switches to user zoom mode at the current scale first, then zooms to the band the user
        /// dragged, if there is one.
        /// </summary>
        private void ImageViewer_ZoomOnRectangle(object sender, System.EventArgs e)
        {
            Zoom_ByUserZoomScale(ZoomScale);

            if (ImageViewer.LastZoomRectangle.IsEmpty)
            {
                return;
            }

            // An empty band, an image with no size or an empty client area leaves the zoom as it
            // is.
            if (ImageViewer.ImageHeight <= 0.0 || ImageViewer.ImageWidth <= 0.0)
            {
                return;
            }

            if (ImageViewer.ClientRectangle.IsEmpty)
            {
                return;
            }

            // Calculate new zoom scale
            double dblNewZoomScale = ImageViewer.Zoom_CalcScaleForBandZoom(ImageViewer.ClientRectangle);
            // The viewer's scale for the band is converted to a percent and then limited to what
            // the viewer can show through GetEffectiveZoomScale.
            int nNewZoomScale = ConvertCKViewZoomScaleToZoomScale(dblNewZoomScale);

            int nEffectiveZoomScale = this.GetEffectiveZoomScale(nNewZoomScale);
            if (this.ZoomScale == nEffectiveZoomScale)
            {
                //no change in zoom scale
                return;
            }

            // The band's top-left corner is mapped to image pixels at the current scale and then
            // to scaled pixels at the new scale; the result becomes the new offset. Example:
            // corner (100,80) at scale 1.0 with zero offsets, new scale 200, gives offset
            // (200,160).
            Point ptZoomFocusActualPoint = ActualPointToScaledPoint(ViewedPointToActualPoint(
                new System.Drawing.Point(ImageViewer.LastZoomRectangle.Left, ImageViewer.LastZoomRectangle.Top),
                            this.ImageViewer.ZoomScale, new Point(this.ImageViewer.HorizontalOffset, this.ImageViewer.VerticalOffset)),
                            ConvertZoomScaleToCKVIewZoomScale(nEffectiveZoomScale));

            // The band centre, mapped to image pixels at the current scale, becomes the new zoom
            // focus point; a band at (100,80) sized 200 by 100 has centre (200,130).
            Point ptZoomRectangleCenterViewedPoint = new Point(ImageViewer.LastZoomRectangle.X + ImageViewer.LastZoomRectangle.Width / 2,
                ImageViewer.LastZoomRectangle.Y + ImageViewer.LastZoomRectangle.Height / 2);
            Point ptZoomRectangleCenterActualPoint = ViewedPointToActualPoint(ptZoomRectangleCenterViewedPoint, ImageViewer.ZoomScale,
                            new Point(this.ImageViewer.HorizontalOffset, this.ImageViewer.VerticalOffset));


            UpdateUI_ViewPreferences(Tools.ZoomMode.ZoomModeUserZoomScale, nEffectiveZoomScale, ptZoomFocusActualPoint, ptZoomRectangleCenterActualPoint);
        }

        private void imageViewerTitleBarUI_DoubleClick(object sender, EventArgs e)
        {
            if (((MouseEventArgs)e).Button == MouseButtons.Left)
            {
                if (this.PageDblClick != null)
                    this.PageDblClick(this, e);
            }
        }

        /// <summary>
        /// A double-click cancels the pending single-click action before raising PageDblClick, so
        /// one gesture never triggers both.
        /// </summary>
        private void ImageViewer_MouseDoubleClick(object sender, System.EventArgs e)
        {
            if (((MouseEventArgs)e).Button == MouseButtons.Left)
            {
                // Removed check for single mouse click. This check addresses a probem where
                // when trying to double click with the pan tool, the timer got reset.
                timerCheckDoubleClick.Enabled = false;
                this.SingleClicked = false;

                if (this.PageDblClick != null)
                    this.PageDblClick(this, e);
            }
        }

        /// <summary>
        /// The single click is confirmed only if no double-click cleared SingleClicked during the
        /// wait.
        /// </summary>
        private void timerCheckDoubleClick_Tick(object sender, EventArgs e)
        {
            timerCheckDoubleClick.Enabled = false;
            if (this.SingleClicked == true)
            {
                this.SingleClicked = false;

                // Do not use Enabled or Visible property to check. Using these caused the click event
                // to be not handled when the viewer was across 2 displays.
                if (this.ZoomMode != Tools.ZoomMode.ZoomModeFitPageToWindow)
                {
                    Zoom_SetZoomMode(Tools.ZoomMode.ZoomModeFitPageToWindow);
                }
                else
                {
                    if (this.LastZoomMode != Tools.ZoomMode.ZoomModeNone)
                    {
                        //Restore previous zoom setting.
                        Zoom_SetZoomSettings(this.LastZoomMode, ConvertCKViewZoomScaleToZoomScale(this.ImageViewer.LastZoomScale));
                        this.SetZoomFocusPoint(this.ActualClickedPoint);
                        this.UpdateUI_CenterZoomFocusPoint();
                    }
                }
            }
        }

        /// <summary>
        /// Dragging with the left button while mouse clicks are disabled in zoom-on-rectangle mode
        /// cancels the pending switch to pan.
        /// </summary>
        private void ImageViewer_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (this.ViewMode == Tools.ImageViewModes.ImageViewModeZoomOnRect &&
                    this.ImageViewer.DisableMouseClick && this.timerSwitchToPanMode.Enabled == true)
                {
                    this.timerSwitchToPanMode.Stop();
                }
            }
        }

        /// <summary>
        /// These mouse handlers only hide any visible tooltip hint.
        /// </summary>
        private void SingleImageViewerUI_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Handles Missing tooltips for "SingleImageViewerUI".
            this.toolTipController.HideHint();
        }

        private void SingleImageViewerUI_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Handles Missing tooltips for "SingleImageViewerUI".
            this.toolTipController.HideHint();
        }

        private void previewImageViewerTitleBarUI_MouseDown(object sender, MouseEventArgs e)
        {
            // Handles Missing tooltips for "previewImageViewerTitleBarUI".
            this.toolTipController.HideHint();
        }

        private void SIVTitle_MouseDown(object sender, MouseEventArgs e)
        {
            // Handles Missing tooltipc for "Title Bar".
            this.toolTipController.HideHint();
        }

        /// <summary>
        /// Raises ViewModeChanged with the new mode when a handler is attached.
        /// </summary>
        private void OnViewModeChanged(Tools.ImageViewModes m_eViewMode)
        {
            if (this.ViewModeChanged != null)
            {
                this.ViewModeChanged.Invoke(m_eViewMode);
            }
        }

        private void CleanupMouseActions()
        {
            this.ImageViewer.CleanupMouseActions();
        }

        /// <summary>
        /// The setter acts only on a real change, configures the viewer for the new mode, then
        /// stores the mode and raises ViewModeChanged.
        /// </summary>
        public Tools.ImageViewModes ViewMode
        {
            get
            {
                return this.m_viewMode;
            }
            set
            {
                if (value != this.m_viewMode)
                {
                    switch (value)
                    {
                        case Tools.ImageViewModes.ImageViewModeZoomOnRect:
                            ImageViewer.BandingMode = ViewerControl.eBandingMode.BANDINGMODEMOUSEUPZOOM;
                            ImageViewer.Action = ViewerControl.eAction.ACTIONNONE;
                            break;
                        case Tools.ImageViewModes.ImageViewModePan:
                            ImageViewer.BandingMode = ViewerControl.eBandingMode.BANDINGMODEPAN;
                            break;
                        // Zoom-in, zoom-out and one-click modes leave the viewer's banding and
                        // action as they are.
                        case Tools.ImageViewModes.ImageViewModeZoomIn:
                        case Tools.ImageViewModes.ImageViewModeZoomOut:
                        case Tools.ImageViewModes.ImageViewModeZoomOneClick:
                            break;
                        // None and any value not listed reset the viewer to normal banding with no
                        // action.
                        case Tools.ImageViewModes.ImageViewModeNone:
                        default:
                            ImageViewer.BandingMode = ViewerControl.eBandingMode.BANDINGMODENORMAL;
                            ImageViewer.Action = ViewerControl.eAction.ACTIONNONE;
                            break;
                    }
                    this.m_viewMode = value;
                    OnViewModeChanged(ViewMode);
                }
            }
        }

        /// <summary>
        /// Unlike the two-colour overload, this one also styles the built-in title bar's font,
        /// caption colour and active and inactive gradients; a custom title is not touched.
        /// </summary>
        public void UpdateUI_Theme(SingleImageViewerTheme currentTheme)
        {

            this.panelImageViewer.BackColor = currentTheme.SingleViewerBackColor;
            this.batchViewerScrollbarUI.BackColor = currentTheme.ViewerScrollBarBackColor;

            this.ImageViewer.BackColor = currentTheme.SingleViewerBackColor;

            this.imageViewerTitleBarUI.Font = currentTheme.SingleViewerCaptionFont;
            this.imageViewerTitleBarUI.CaptionColor = currentTheme.SingleViewerCaptionForeColor;
            this.imageViewerTitleBarUI.ActiveBackColor = currentTheme.SingleViewerActiveTitleBackColor;
            this.imageViewerTitleBarUI.ActiveBackColorGradient = currentTheme.SingleViewerActiveTitleBackColorGradient;
            this.imageViewerTitleBarUI.InactiveBackColor = currentTheme.SingleViewerTitleBackColor;
            this.imageViewerTitleBarUI.InactiveBackColorGradient = currentTheme.SingleViewerTitleBackColorGradient;
            this.imageViewerTitleBarUI.LinearGradientMode = currentTheme.SingleViewerGradientMode;

        }

        /// <summary>
        /// Read-only; Zoom_SetZoomMode is the way to change it, so that LastZoomMode and
        /// ZoomModeChanged stay in step.
        /// </summary>
        public Tools.ZoomMode ZoomMode
        {
            get
            {
                return m_zoomMode;
            }
        }

        internal Point ActualClickedPoint
        {
            get { return m_actualClickedPoint; }
            private set { m_actualClickedPoint = value; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds timerSwitchToPanMode and toolTipController, which
            // InitializeComponent creates with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Galtarix.VRS.UI.Common.ImagesViewers.SingleImageViewerUI));
            this.panelImageViewer = new System.Windows.Forms.Panel();
            this.imageViewerTitleBarUI = new Galtarix.Eclipse.ImagesViewers.ImageViewerTitleBarUI();
            this.batchViewerScrollbarUI = new Galtarix.VRS.UI.Common.Tools.BatchViewerScrollbarUI();
            this.ImageViewer = new Galtarix.VRS.UI.Common.ImagesViewers.ViewerControl();
            this.timerSwitchToPanMode = new System.Windows.Forms.Timer(this.components);
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.panelImageViewer.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelImageViewer
            // 
            this.panelImageViewer.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panelImageViewer.Controls.Add(this.imageViewerTitleBarUI);
            this.panelImageViewer.Controls.Add(this.batchViewerScrollbarUI);
            this.panelImageViewer.Controls.Add(this.ImageViewer);
            resources.ApplyResources(this.panelImageViewer, "panelImageViewer");
            this.panelImageViewer.Name = "panelImageViewer";
            // 
            // imageViewerTitleBarUI
            // 
            this.imageViewerTitleBarUI.ActiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(176)))), ((int)(((byte)(80)))));
            this.imageViewerTitleBarUI.ActiveBackColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(242)))), ((int)(((byte)(228)))));
            this.imageViewerTitleBarUI.BackColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(242)))), ((int)(((byte)(228)))));
            this.imageViewerTitleBarUI.Caption = "";
            this.imageViewerTitleBarUI.CaptionColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.imageViewerTitleBarUI, "imageViewerTitleBarUI");
            this.imageViewerTitleBarUI.InactiveBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(176)))), ((int)(((byte)(80)))));
            this.imageViewerTitleBarUI.InactiveBackColorGradient = System.Drawing.Color.FromArgb(((int)(((byte)(254)))), ((int)(((byte)(242)))), ((int)(((byte)(228)))));
            this.imageViewerTitleBarUI.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.imageViewerTitleBarUI.Name = "imageViewerTitleBarUI";
            // 
            // batchViewerScrollbarUI
            // 
            resources.ApplyResources(this.batchViewerScrollbarUI, "batchViewerScrollbarUI");
            this.batchViewerScrollbarUI.Name = "batchViewerScrollbarUI";
            // 
            // ImageViewer
            // 
            resources.ApplyResources(this.ImageViewer, "ImageViewer");
            this.ImageViewer.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ImageViewer.Cursor = System.Windows.Forms.Cursors.Default;
            this.ImageViewer.IsRefreshingZoomScales = false;
            this.ImageViewer.LastZoomScale = 0.1D;
            this.ImageViewer.Name = "ImageViewer";
            this.ImageViewer.OptimizableUpdateUIRequestLevel = Galtarix.VRS.UI.Common.ImagesViewers.UpdateUIRequest.None;
            this.ImageViewer.OptimizedPaint = false;
            this.ImageViewer.Tag = "";
            this.ImageViewer.ZoneAction = Galtarix.VRS.UI.Common.ImagesViewers.ViewerControl.eZoneAction.ZONEACTIONNONE;
            this.ImageViewer.ZoomType = Galtarix.VRS.UI.Common.ImagesViewers.ViewerControl.eZoomType.ZOOMTYPEFROMTOPLEFT;
            this.ImageViewer.DoubleClick += new System.EventHandler(this.ImageViewer_MouseDoubleClick);
            this.ImageViewer.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ImageViewer_MouseClick);
            this.ImageViewer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ImageViewer_MouseMove);
            // 
            // timerSwitchToPanMode
            // 
            this.timerSwitchToPanMode.Tick += new System.EventHandler(this.timerSwitchToPanMode_Tick);
            // 
            // toolTipController
            // 
            this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.Standard;
            // 
            // SingleImageViewerUI
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelImageViewer);
            this.Name = "SingleImageViewerUI";
            this.Enter += new System.EventHandler(this.SingleImageViewerUI_Enter);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SingleImageViewerUI_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.SingleImageViewerUI_MouseMove);
            this.Leave += new System.EventHandler(this.SingleImageViewerUI_Leave);
            this.Resize += new System.EventHandler(this.SingleImageViewerUI_Resize);
            this.panelImageViewer.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Zooming interfaces

        /// <summary>
        /// The viewer's own scale as a fraction, where 1.0 shows the image at 100 percent.
        /// </summary>
        private double ImageViewerZoomScale
        {
            get
            {
                return this.ImageViewer.ZoomScale;
            }
        }
        /// <summary>
        /// The viewer scale as a rounded percent, for example 1.234 becomes 123.
        /// </summary>
        public int ZoomScale
        {
            get
            {
                return ConvertCKViewZoomScaleToZoomScale(this.ImageViewerZoomScale);
            }
        }

        internal static int ConvertCKViewZoomScaleToZoomScale(double dblZoomScale)
        {
            // Math.Round uses banker's rounding by default, so an exact 0.125 scale becomes 12,
            // not 13.
            return (int)Math.Round(dblZoomScale * 100.0);
        }

        internal static double ConvertZoomScaleToCKVIewZoomScale(int nSliderValue)
        {
            // Example: 150 percent becomes a viewer scale of 1.5.
            return nSliderValue * 0.01;
        }

        /// <summary>
        /// Finds the step nearest to the current percent: the first step at or above it, or the one
        /// before if that lies strictly closer, with ties going to the higher step.
        /// </summary>
        private int GetCurrentZoomScaleStep()
        {
            int i;
            for (i = 0; i < this.ZoomScaleStepValues.Length; i++)
            {
                int nZoomScale = this.ZoomScaleStepValues[i];
                if (nZoomScale >= this.ZoomScale)
                {
                    // Example: at 65 the first step at or above is 80 (index 9); 80-65=15 is more
                    // than 65-60=5, so index 8 (60) is returned. At 70 both sides differ by 10 and
                    // index 9 (80) is kept.
                    if (nZoomScale != this.ZoomScale &&
                        i != 0 &&
                        nZoomScale - this.ZoomScale > this.ZoomScale - this.ZoomScaleStepValues[i - 1])
                    {
                        i--;
                    }
                    break;
                }
            }
            return (i);
        }

        /// <summary>
        /// Snaps to the nearest step and then moves one step, staying put at either end of the
        /// table; from 65 a zoom-in gives 80 and a zoom-out gives 50.
        /// </summary>
        private int GetNextZoomScaleStep(bool bZoomIn)
        {
            int i = this.GetCurrentZoomScaleStep();
            if (bZoomIn == true)
            {
                if (i < this.ZoomScaleStepValues.Length - 1)
                {
                    i++;
                }
            }
            else
            {
                if (i > 0)
                {
                    i--;
                }
            }
            return (this.ZoomScaleStepValues[i]);
        }

        /// <summary>
        /// True only while ZoomScaleChanged is being raised; any Zoom_ByUserZoomScale call made
        /// from a handler then returns at once, so a subscriber that feeds the new scale back does
        /// not zoom again.
        /// </summary>
        private bool m_bUpdateZoomScaleTrackbarUIOnlyFlag;
        private bool FlagUpdateZoomScaleTrackbarUIOnly
        {
            get { return m_bUpdateZoomScaleTrackbarUIOnlyFlag; }
            set { m_bUpdateZoomScaleTrackbarUIOnlyFlag = value; }
        }

        public event EventHandler ZoomScaleChanged;
        /// <summary>
        /// The flag is cleared in finally so that an exception in a subscriber cannot leave user
        /// zoom blocked.
        /// </summary>
        internal void Zoom_RequestUpdateZoomScaleUI()
        {
            try
            {
                this.FlagUpdateZoomScaleTrackbarUIOnly = true;
                if (this.ZoomScaleChanged != null)
                {
                    this.ZoomScaleChanged(this, new EventArgs());
                }
            }
            finally
            {
                this.FlagUpdateZoomScaleTrackbarUIOnly = false;
            }
        }

        /// <summary>
        /// Raised on every viewer offset change, whether or not this viewer is active.
        /// </summary>
        public event EventHandler OffsetChanged;
        internal void Zoom_RequestUpdateOffsetUI()
        {
            if (this.OffsetChanged != null)
            {
                this.OffsetChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Zoom focus in image pixels; Point.Empty, that is (0,0), counts as not set, and both
        /// ImageViewer_OffsetChanged and UpdateUI_ViewPreferences then replace it with the current
        /// view centre.
        /// </summary>
        private Point m_ptZoomFocusActualPoint = Point.Empty;
        internal System.Drawing.Point ZoomFocusPoint
        {
            get { return m_ptZoomFocusActualPoint; }
        }
        /// <summary>
        /// Set while this class changes zoom or offsets itself, so the offset events those changes
        /// cause do not set a new focus point; every user saves and restores the old value, so
        /// nested uses work.
        /// </summary>
        private bool m_bDisableAutoSetZoomFocusPoint = false;
        private bool DisableAutoSetZoomFocusPoint
        {
            get { return m_bDisableAutoSetZoomFocusPoint; }
            set { m_bDisableAutoSetZoomFocusPoint = value; }
        }

        /// <summary>
        /// The offset UI is always notified; a new focus point is taken from the view centre only
        /// when this viewer is active, no programmatic change is running and no focus point is set
        /// yet.
        /// </summary>
        private void ImageViewer_OffsetChanged(object sender, ViewerControl.OffsetChangedEventArgs e)
        {
            this.Zoom_RequestUpdateOffsetUI();
            if (this.Active == false)
            {
                return;
            }
            if (this.DisableAutoSetZoomFocusPoint == false)
            {
                if (this.ZoomFocusPoint == Point.Empty)
                {
                    // User not holding down anything i.e. no pt determined yet. 
                    // Click naturally then drag will also fall into here.
                    this.SetZoomFocusPointToCKViewCenterPoint();
                }
            }
        }

        /// <summary>
        /// actual = (offset + viewed) / scale, truncated toward zero; example: viewed (100,50),
        /// offset (200,0) and scale 0.5 give (600,100).
        /// </summary>
        internal static System.Drawing.Point ViewedPointToActualPoint(System.Drawing.Point ptViewedPoint, double dblZoomScale, System.Drawing.Point ptOffset)
        {
            Point ptActualPoint = new Point();
            ptActualPoint.X = (int)((ptOffset.X + ptViewedPoint.X) / dblZoomScale);
            ptActualPoint.Y = (int)((ptOffset.Y + ptViewedPoint.Y) / dblZoomScale);
            return ptActualPoint;
        }
        /// <summary>
        /// scaled = actual × scale, truncated toward zero; example: (600,100) at 2.0 gives
        /// (1200,200).
        /// </summary>
        private static System.Drawing.Point ActualPointToScaledPoint(System.Drawing.Point ptActualPoint, double dblZoomScale)
        {
            Point ptScaledPoint = new Point();
            ptScaledPoint.X = (int)(ptActualPoint.X * dblZoomScale);
            ptScaledPoint.Y = (int)(ptActualPoint.Y * dblZoomScale);
            return ptScaledPoint;
        }

        /// <summary>
        /// A user zoom scale goes through Zoom_ByUserZoomScale; any other mode ignores nZoomScale.
        /// </summary>
        public void Zoom_SetZoomSettings(Tools.ZoomMode zoomMode, int nZoomScale)
        {
            if (zoomMode == Tools.ZoomMode.ZoomModeUserZoomScale)
            {
                this.Zoom_ByUserZoomScale(nZoomScale);
            }
            else
            {
                this.Zoom_SetZoomMode(zoomMode);
            }
        }

        /// <summary>
        /// Switching into user mode first re-applies the current percent, then the requested
        /// percent is set only if it differs from the current one.
        /// </summary>
        public void Zoom_ByUserZoomScale(int nZoomScale)
        {
            if (this.FlagUpdateZoomScaleTrackbarUIOnly == true)
            {
                return;
            }
            if (this.ZoomMode != Tools.ZoomMode.ZoomModeUserZoomScale)
            {
                this.Zoom_SetZoomMode(Tools.ZoomMode.ZoomModeUserZoomScale);
            }
            if (this.ZoomScale != nZoomScale)
            {
                this.Zoom_SetZoomScale(nZoomScale);
            }
        }

        /// <summary>
        /// Does nothing when the mode is unchanged; otherwise records the old mode, applies the new
        /// one and raises ZoomModeChanged, with automatic focus updates held off throughout.
        /// </summary>
        public void Zoom_SetZoomMode(Tools.ZoomMode zoomMode)
        {
            if (this.ZoomMode != zoomMode)
            {
                bool bDisableAutoSetZoomFocusPoint = this.DisableAutoSetZoomFocusPoint;
                this.DisableAutoSetZoomFocusPoint = true;
                try
                {
                    this.LastZoomMode = this.ZoomMode;
                    this.m_zoomMode = zoomMode;
                    this.UpdateUI_ApplyZoomMode();
                    if (this.ZoomModeChanged != null)
                    {
                        this.ZoomModeChanged(this, new EventArgs());
                    }
                }
                finally
                {
                    this.DisableAutoSetZoomFocusPoint = bDisableAutoSetZoomFocusPoint;
                }
            }
        }

        /// <summary>
        /// Clamps to 10..800, so 1000 becomes 800 and 5 becomes 10, and returns early when the
        /// clamped value is already the current percent.
        /// </summary>
        private void Zoom_SetZoomScale(int nZoomScale)
        {
            int nDesireZoomScale = nZoomScale;
            if (nDesireZoomScale > cm_nMaxZoomScale)
            {
                nDesireZoomScale = cm_nMaxZoomScale;
            }
            else if (nDesireZoomScale < cm_nMinZoomScale)
            {
                nDesireZoomScale = cm_nMinZoomScale;
            }

            if (nDesireZoomScale == this.ZoomScale)
            {
                return;
            }

            bool bDisableAutoSetZoomFocusPoint = this.DisableAutoSetZoomFocusPoint;
            this.DisableAutoSetZoomFocusPoint = true;
            try
            {
                // Focus updates stay off while the viewer rescales, and the zoom display is
                // refreshed before the flag is restored.
                this.ImageViewer.Zoom_SetZoomScale(ConvertZoomScaleToCKVIewZoomScale(nDesireZoomScale));
                this.Zoom_RequestUpdateZoomScaleUI();
            }
            finally
            {
                this.DisableAutoSetZoomFocusPoint = bDisableAutoSetZoomFocusPoint;
            }
        }

        /// <summary>
        /// Returns false only when the viewer cannot zoom further in the requested direction;
        /// otherwise true, even if clamping leaves the percent unchanged.
        /// </summary>
        public bool Zoom(bool bZoomIn, bool bUseStep)
        {
            if (bZoomIn == true)
            {
                if (this.ImageViewer.IsZoomInCapable == false)
                {
                    return false;
                }
            }
            else
            {
                if (this.ImageViewer.IsZoomOutCapable == false)
                {
                    return false;
                }
            }
            int nDesireZoomScale;
            // Stepped zoom uses the step table, for example 100 to 120 when zooming in; otherwise
            // the viewer proposes the next scale.
            if (bUseStep == true)
            {
                nDesireZoomScale = this.GetNextZoomScaleStep(bZoomIn);
            }
            else
            {
                double dblNextZoomScale = this.ImageViewer.Zoom_GetNextZoomScale(bZoomIn);
                nDesireZoomScale = ConvertCKViewZoomScaleToZoomScale(dblNextZoomScale);
            }

            UpdateUIRequest bakUpdateUIRequestLevel = ImageViewer.OptimizableUpdateUIRequestLevel;
            if (ImageViewer.OptimizableUpdateUIRequestLevel < UpdateUIRequest.UpdateUI_Layout)
            {
                ImageViewer.OptimizableUpdateUIRequestLevel = UpdateUIRequest.UpdateUI_Layout;
            }

            try
            {
                this.Zoom_SetZoomSettings(Tools.ZoomMode.ZoomModeUserZoomScale, nDesireZoomScale);
            }
            finally
            {
                if (ImageViewer.OptimizableUpdateUIRequestLevel != bakUpdateUIRequestLevel)
                {
                    ImageViewer.OptimizableUpdateUIRequestLevel = bakUpdateUIRequestLevel;
                }
            }

            // Recentres on the zoom focus point after the update level has been restored.
            this.UpdateUI_CenterZoomFocusPoint();

            return (true);
        }

        /// <summary>
        /// Converts the percent to a viewer scale, lets the viewer limit it, and converts back; the
        /// safe margins the viewer returns are discarded.
        /// </summary>
        public int GetEffectiveZoomScale(int nDesireZoomScale)
        {
            int nHorizontalSafeMargin;
            int nVerticalSafeMargin;
            double dblCropZoomScale = this.ImageViewer.GetEffectiveZoomScale(out nHorizontalSafeMargin, out nVerticalSafeMargin,
                SingleImageViewerUI.ConvertZoomScaleToCKVIewZoomScale(nDesireZoomScale));
            return SingleImageViewerUI.ConvertCKViewZoomScaleToZoomScale(dblCropZoomScale);
        }

        /// <summary>
        /// Scrolls so that the zoom focus point sits at the centre of the viewer's client area.
        /// </summary>
        private void UpdateUI_CenterZoomFocusPoint()
        {
            // Returns without scrolling while the update level is at or above UpdateUI_Offset; if
            // a request at that level is pending, it is run instead.
            if (ImageViewer.OptimizableUpdateUIRequestLevel >= UpdateUIRequest.UpdateUI_Offset)
            {
                // Let optmimiation layer do the update soon.
                return;
            }
            if (ImageViewer.OptimizedUpdateUIRequest >= UpdateUIRequest.UpdateUI_Offset)
            {
                // Process key requests first.
                ImageViewer.ExectueOptimizedUpdateUIRequest();
                return;
            }

            // Proper zoom focus point condition setup is done here.
            SetZoomFocusPoint(this.ZoomFocusPoint);
            // In the fit modes every pending viewer request is run first, so the offsets below are
            // computed against the fitted scale.
            if (this.ZoomMode == ZoomMode.ZoomModeFitPageToWindow ||
                this.ZoomMode == ZoomMode.ZoomModeFitWidth ||
                this.ZoomMode == ZoomMode.ZoomModeFitHeight)
            {
                // Only dependents to zoom focus point condition
                ImageViewer.ExectueAllOptimizedUpdateUIRequest();
            }

            // offset = focus in scaled pixels minus half the client size; example: focus (600,400)
            // at 0.5 gives (300,200), and a 400 by 300 client gives offset (100,50).
            Point zoomFocusScaledPoint = ActualPointToScaledPoint(ZoomFocusPoint, this.ImageViewerZoomScale);
            System.Drawing.Point offsetPoint = new Point(0, 0);
            System.Drawing.Point centerViewedPoint = this.GetCenterViewedPoint();
            offsetPoint.X = zoomFocusScaledPoint.X - centerViewedPoint.X;
            offsetPoint.Y = zoomFocusScaledPoint.Y - centerViewedPoint.Y;

            bool disableAutoSetZoomFocusPoint = DisableAutoSetZoomFocusPoint;
            DisableAutoSetZoomFocusPoint = true;
            try
            {
                ImageViewer.SetHorizontalOffset(offsetPoint.X);
                ImageViewer.SetVerticalOffset(offsetPoint.Y);
                ImageViewer.UpdateUI_LayoutHelper();
            }
            finally
            {
                DisableAutoSetZoomFocusPoint = disableAutoSetZoomFocusPoint;
            }
        }

        /// <summary>
        /// Pushes the current ZoomMode into the viewer; fit-page only sets the fit flag, while
        /// fixed, fit-width and fit-height also recentre on the focus point.
        /// </summary>
        internal void UpdateUI_ApplyZoomMode()
        {
            switch (this.ZoomMode)
            {
                // Fixed size clears all fit flags and shows the image at 100 percent.
                case Tools.ZoomMode.ZoomModeNoResize:
                    if (this.ImageViewer.FitPage == true)
                    {
                        this.ImageViewer.SetFitPage(false);
                    }
                    if (this.ImageViewer.FitWidth == true)
                    {
                        this.ImageViewer.SetFitWidth(false);
                    }
                    if (this.ImageViewer.FitHeight == true)
                    {
                        this.ImageViewer.SetFitHeight(false);
                    }
                    this.Zoom_SetZoomScale(100);
                    this.UpdateUI_CenterZoomFocusPoint();
                    break;
                case Tools.ZoomMode.ZoomModeFitPageToWindow:
                    this.ImageViewer.SetFitPage(true);
                    break;
                case Tools.ZoomMode.ZoomModeFitWidth:
                    this.ImageViewer.SetFitWidth(true);
                    this.UpdateUI_CenterZoomFocusPoint();
                    break;
                case Tools.ZoomMode.ZoomModeFitHeight:
                    this.ImageViewer.SetFitHeight(true);
                    this.UpdateUI_CenterZoomFocusPoint();
                    break;
                // User scale clears the fit flags and re-applies the current percent, which
                // changes nothing unless the clamp to 10..800 moves it.
                case Tools.ZoomMode.ZoomModeUserZoomScale:
                    if (this.ImageViewer.FitPage == true)
                    {
                        this.ImageViewer.SetFitPage(false);
                    }
                    if (this.ImageViewer.FitWidth == true)
                    {
                        this.ImageViewer.SetFitWidth(false);
                    }
                    if (this.ImageViewer.FitHeight == true)
                    {
                        this.ImageViewer.SetFitHeight(false);
                    }
                    this.Zoom_SetZoomScale(this.ZoomScale);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Applies saved view settings in one go: zoom, then offsets, then focus point, falling
        /// back to the view centre when the focus is (0,0), and finishes with one layout pass.
        /// </summary>
        public void UpdateUI_ViewPreferences(Tools.ZoomMode zoomMode, int nZoomScale, System.Drawing.Point offsetPoint, System.Drawing.Point zoomFocusPoint)
        {
            UpdateUIRequest bakUpdateUIRequestLevel = this.ImageViewer.OptimizableUpdateUIRequestLevel;
            if (this.ImageViewer.OptimizableUpdateUIRequestLevel < UpdateUIRequest.UpdateUI_Layout)
            {
                this.ImageViewer.OptimizableUpdateUIRequestLevel = UpdateUIRequest.UpdateUI_Layout;
            }

            try
            {
                this.Zoom_SetZoomSettings(zoomMode, nZoomScale);
                this.ImageViewer.SetHorizontalOffset(offsetPoint.X);
                this.ImageViewer.SetVerticalOffset(offsetPoint.Y);
                this.SetZoomFocusPoint(zoomFocusPoint);
                if (this.ZoomFocusPoint == Point.Empty)
                {
                    this.SetZoomFocusPointToCKViewCenterPoint();
                }
            }
            finally
            {
                if (this.ImageViewer.OptimizableUpdateUIRequestLevel != bakUpdateUIRequestLevel)
                {
                    this.ImageViewer.OptimizableUpdateUIRequestLevel = bakUpdateUIRequestLevel;
                }
            }

            this.ImageViewer.UpdateUI_Layout();
        }

        /// <summary>
        /// Half the client size, integer-divided, so a 401 by 301 client gives (200,150).
        /// </summary>
        private Point GetCenterViewedPoint()
        {
            Point centerViewedPoint = new Point();
            centerViewedPoint.X = ImageViewer.RectClient.Width / 2;
            centerViewedPoint.Y = ImageViewer.RectClient.Height / 2;
            return centerViewedPoint;
        }

        /// <summary>
        /// Maps the centre of the visible area to image pixels using the current offsets and the
        /// viewer's exact scale.
        /// </summary>
        private void SetZoomFocusPointToCKViewCenterPoint()
        {
            int nHorizontalOffset = this.ImageViewer.HorizontalOffset;
            int nVerticalOffset = this.ImageViewer.VerticalOffset;
            Point offsetPt = new Point(nHorizontalOffset, nVerticalOffset);
            Point centerActualPoint = SingleImageViewerUI.ViewedPointToActualPoint(this.GetCenterViewedPoint(), this.ImageViewerZoomScale, offsetPt);
            this.SetZoomFocusPoint(centerActualPoint);
        }

        /// <summary>
        /// An X at or past the image width becomes the width, and in that case Y is taken from the
        /// current focus point; a Y at or past the height becomes the height, with X then taken
        /// from the current focus point. Example: image 1000 by 800, current focus (10,20) and
        /// argument (1200,300) give (1000,20).
        /// </summary>
        internal void SetZoomFocusPoint(System.Drawing.Point zoomFocusActualPoint)
        {
            Point correctedZoomFocusActualPoint = zoomFocusActualPoint;
            // Need to update offset in some case where ZoomFocuseActualPoint far beyond image dimention
            if (correctedZoomFocusActualPoint.X >= this.ImageViewer.ImageWidth)
            {
                correctedZoomFocusActualPoint = new Point(this.ImageViewer.ImageWidth, this.ZoomFocusPoint.Y);
            }
            if (correctedZoomFocusActualPoint.Y >= this.ImageViewer.ImageHeight)
            {
                correctedZoomFocusActualPoint = new Point(this.ZoomFocusPoint.X, this.ImageViewer.ImageHeight);
            }
            if (this.m_ptZoomFocusActualPoint != correctedZoomFocusActualPoint)
            {
                this.m_ptZoomFocusActualPoint = correctedZoomFocusActualPoint;
            }
        }
        #endregion
    }
}
