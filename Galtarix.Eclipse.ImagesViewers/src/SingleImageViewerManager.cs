/*
 * Drives the single-page image viewer of a scanning and indexing application. It wires a
 * SingleImageViewerUI control to the jobs, scan, settings, theme, shortcut and viewer managers,
 * turns their events into viewer updates, and turns keyboard, mouse, scrollbar and mini toolbar
 * input back into job navigation and page edits. The eleven-argument Initialize stores the
 * managers, the override Initialize then subscribes to their events and the control's events, and
 * Exit detaches the handlers and saves zoom mode and scale into application settings. Handlers for
 * job, scan, theme and viewer events check InvokeRequired and re-invoke themselves on the control,
 * so those events can be raised from any thread. Zoom state lives in the control and is mirrored
 * into application settings and the current job's session, except while the UseJobsViewSettings
 * flag says a newly current job's saved view is still waiting to be applied.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraBars;

using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.Controllers;
using Galtarix.VRS.UI.Common.Tools;

using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.ImagesViewers.Properties;
using Galtarix.Eclipse.EclipseTools.ShortcutKey;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.Eclipse.Base;
using Galtarix.Eclipse.EclipseTools.Events;
using DevExpress.Utils;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;
using KeyboardActionEventArgs = Galtarix.Eclipse.EclipseTools.KeyboardActionEventArgs;

namespace Galtarix.Eclipse.ImagesViewers
{
    /// <summary>
    /// Keeps no image data of its own. Every view operation goes to the SingleImageViewerUI
    /// control, which is cast from the base class's ImageViewerUI. Job state is read from
    /// JobsManager at the moment each handler runs. GetInstance creates one instance lazily and
    /// returns that same object afterwards.
    /// </summary>
    public class SingleImageViewerManager : EclipseImageViewersManager, IEclipseZoomManager
    {
        #region Single image viewer manager

        #region Zoom manager

        #region properties

        /// <summary>
        /// Supported zoom mode list
        /// </summary>
        private List<EclipseZoomMode> m_listZoomMode;
        /// <summary>
        /// Zoom modes this viewer accepts. Initialize fills it with five modes and None is not
        /// among them; Zoom_SetZoomMode throws for any mode not in this list. The setter replaces
        /// the whole list, so assigning null makes the next Zoom_SetZoomMode call fail when it
        /// calls Contains.
        /// </summary>
        public List<EclipseZoomMode> ZoomModeList
        {
            get
            {
                return m_listZoomMode;
            }
            set
            {
                m_listZoomMode = value;
            }
        }

        #endregion properties

        #region events

        /// <summary>
        /// Occurs when [request update zoom mode UI].
        /// </summary>
        public event EventHandler<EventArgs> RequestUpdateZoomModeUI;
        /// <summary>
        /// Occurs when [request update zoom scale UI].
        /// </summary>
        public event EventHandler<EventArgs> RequestUpdateZoomScaleUI;

        #endregion events

        #region methods

        /// <summary>
        /// Gets the supported zoom mode list.
        /// </summary>
        /// <returns>List of supported zoom modes</returns>
        public List<EclipseZoomMode> Zoom_GetSupportedZoomModeList()
        {
            // Hands back the stored list object itself, so a caller that adds or removes entries
            // changes which modes Zoom_SetZoomMode accepts.
            return ZoomModeList;
        }

        /// <summary>
        /// Gets the zoom mode.
        /// </summary>
        /// <returns>The current zoom mode</returns>
        public EclipseZoomMode Zoom_GetZoomMode()
        {
            // A mode of None means no mode has been applied to the control yet. When a job is
            // open, the mode and scale saved in its session are restored first, so callers get the
            // job's zoom instead of None.
            if (SingleImageViewerUI.ZoomMode == EclipseZoomMode.None &&
                JobsManager.CurrentJob != null)
            {
                EclipseZoomMode loadedZoomMode = JobsManager.CurrentJob.Session.SingleImageViewer_ZoomMode;
                int loadedZoomScale = JobsManager.CurrentJob.Session.SingleImageViewer_ZoomScale;
                // The mode is set first because the saved scale only matters for
                // UserDefinedZoomScale. A saved mode outside ZoomModeList, None included, makes
                // Zoom_SetZoomMode throw ArgumentException out of this getter.
                Zoom_SetZoomMode(loadedZoomMode);
                if (loadedZoomMode == EclipseZoomMode.UserDefinedZoomScale)
                {
                    // Zoom_SetZoomScale ignores values outside 10 to 800 and leaves a hidden
                    // control alone. So a saved scale of 900, or a hidden viewer, leaves the
                    // control's scale unchanged.
                    Zoom_SetZoomScale(loadedZoomScale);
                }
            }
            // Read back from the control, so the result includes any restore just done above.
            return SingleImageViewerUI.ZoomMode;
        }

        /// <summary>
        /// Sets the zoom mode.
        /// </summary>
        /// <param name="zoomMode">The zoom mode.</param>
        public void Zoom_SetZoomMode(EclipseZoomMode zoomMode)
        {
            // Modes outside ZoomModeList are rejected with the localized not-supported message
            // before anything reaches the control.
            if (!Zoom_GetSupportedZoomModeList().Contains(zoomMode))
            {
                throw new ArgumentException(Resources.SIVM_ZoomModeIsNotSupported);
            }
            SingleImageViewerUI.Zoom_SetZoomMode(zoomMode);
        }

        /// <summary>
        /// Sets the zoom scale.
        /// </summary>
        /// <param name="nZoomScale">The zoom scale.</param>
        /// <returns>
        /// True - if the zoom scale is supported, otherwise - False
        /// </returns>
        public bool Zoom_SetZoomScale(int nZoomScale)
        {
            try
            {
                // Both bounds are inclusive: 10 and 800 are accepted, while 9 and 801 return false
                // without touching the control.
                if (nZoomScale >= Zoom_GetMinZoomScale() && nZoomScale <= Zoom_GetMaxZoomScale())
                {
                    // A hidden control is not rescaled, yet the method still returns true because
                    // the value is in range.
                    if (SingleImageViewerUI.Visible)
                    {
                        SingleImageViewerUI.Zoom_ByUserZoomScale(nZoomScale);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            finally
            {
                // Runs on every exit path, the false one included. Whenever the requested scale
                // differs from the control's current ZoomScale, listeners are told to refresh
                // their scale display. This lets a rejected entry such as 900 be redrawn back to
                // the real scale.
                if (nZoomScale != ZoomScale && RequestUpdateZoomScaleUI != null)
                {
                    RequestUpdateZoomScaleUI(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// Gets the zoom scale.
        /// </summary>
        /// <returns>Zoom Scale</returns>
        public int Zoom_GetZoomScale()
        {
            // With no current job the minimum, 10, is reported whatever value the control holds.
            if (JobsManager.CurrentJob == null)
            {
                return Zoom_GetMinZoomScale();
            }
            return SingleImageViewerUI.ZoomScale;
        }

        /// <summary>
        /// Gets the current percent zoom string of the viewer
        /// Example: " 85%"
        /// </summary>
        /// <returns>zoom string formatted to percents</returns>
        public string Zoom_GetZoomScaleText()
        {
            // The number is padded to three characters before formatting, so 85 becomes " 85" and
            // 100 stays "100". This keeps the width steady across the whole 10 to 800 range.
            string scaleString = Zoom_GetZoomScale().ToString().PadLeft(3);
            string text = string.Format(Resources.SIVM_ZoomScaleFormat, scaleString);
            return text;
        }

        /// <summary>
        /// Gets the min zoom scale.
        /// </summary>
        /// <returns>min zoom scale</returns>
        public int Zoom_GetMinZoomScale()
        {
            // Lower bound for Zoom_SetZoomScale's range check, and the scale reported when no job
            // is open.
            return Convert.ToInt32(10);
        }

        /// <summary>
        /// Gets the max zoom scale.
        /// </summary>
        /// <returns>max zoom scale</returns>
        public int Zoom_GetMaxZoomScale()
        {
            // Inclusive upper bound for Zoom_SetZoomScale's range check.
            return Convert.ToInt32(800);
        }

        /// <summary>
        /// Zooms in.
        /// </summary>
        /// <param name="bUseStep">if set to <c>true</c> [b use step].</param>
        /// <returns>
        /// True - if successes
        /// </returns>
        public bool Zoom_ZoomIn(bool bUseStep)
        {
            // The first argument sets the direction, true here and false in Zoom_ZoomOut. The step
            // flag and the success result pass straight through to and from the control.
            return SingleImageViewerUI.Zoom(true, bUseStep);
        }

        /// <summary>
        /// Zooms out.
        /// </summary>
        /// <param name="bUseStep">if set to <c>true</c> [b use step].</param>
        /// <returns>
        /// True - if successes
        /// </returns>
        public bool Zoom_ZoomOut(bool bUseStep)
        {
            return SingleImageViewerUI.Zoom(false, bUseStep);
        }

        /// <summary>
        /// Raises RequestUpdateZoomScaleUI every time, unlike Zoom_SetZoomScale, which raises it
        /// only when the requested scale differs from the current one.
        /// </summary>
        public void Zoom_RequestUpdateZoomScaleUI()
        {
            if (RequestUpdateZoomScaleUI != null)
            {
                RequestUpdateZoomScaleUI(this, new EventArgs());
            }
        }

        /// <summary>
        /// Saves each mode change in two places: application settings, which Initialize passes to
        /// the control on the next start, and the current job's session. Zoom UI listeners are then
        /// told to refresh.
        /// </summary>
        private void Zoom_SingleImageViewerUI_ZoomModeChanged(object sender, EventArgs e)
        {
            AppSettingsManager.SingleImageViewer_ZoomMode = Zoom_GetZoomMode();
            if (JobsManager.CurrentJob != null)
            {
                JobsManager.CurrentJob.Session.SingleImageViewer_ZoomMode = Zoom_GetZoomMode();
            }
            if (RequestUpdateZoomModeUI != null)
            {
                RequestUpdateZoomModeUI(this, e);
            }
        }

        private void ImageViewer_ZoomScaleChanged(object sender, EventArgs e)
        {
            // While UseJobsViewSettings is set, a job's saved view is still pending. Scale changes
            // caused by loading are therefore not written over the session values that
            // ApplyJobsViewSettings is about to apply.
            if (UseJobsViewSettings == false)
            {
                AppSettingsManager.SingleImageViewer_ZoomScale = Zoom_GetZoomScale();
                if (JobsManager.CurrentJob != null)
                {
                    JobsManager.CurrentJob.Session.SingleImageViewer_ZoomScale = Zoom_GetZoomScale();
                }
            }
        }

        #endregion methods

        #endregion Zoom manager

        #region SaveViewPreferences

        /// <summary>
        /// Sets the view properties.
        /// </summary>
        /// <param name="zoomMode">The zoom mode.</param>
        /// <param name="nZoomScale">The zoom scale.</param>
        /// <param name="offsetPoint">The offset point.</param>
        /// <param name="zoomFocusPoint">The zoom focus point.</param>
        public void SetViewPreferences(EclipseZoomMode zoomMode, int nZoomScale, Point offsetPoint, Point zoomFocusPoint)
        {
            // Hands all four values to the control in one call. Both callers in this class pass
            // Point.Empty as the zoom focus point.
            SingleImageViewerUI.UpdateUI_ViewPreferences(zoomMode, nZoomScale, offsetPoint, zoomFocusPoint);
        }

        #endregion SaveViewPreferences

        #region Initialize

        /// <summary>
        /// Manager references supplied by the eleven-argument Initialize. The override Initialize
        /// and almost every handler reach them through the properties below, so they must be set
        /// before the override runs.
        /// </summary>
        private LogManager m_logManager;
        private EclipseToolsManager m_eclipseToolsManager;
        private AppSettingsManager m_appSettingsManager;
        private ShortcutKeysManager m_shortcutKeysManager;
        private ThemesManager m_themesManager;
        private EclipseViewersManager m_viewersManager;
        private EclipseScanManager m_eclipseScanManager;
        private JobsManager m_jobsManager;
        /// <summary>
        /// View mode picked through OnCommand while in Indexing working mode.
        /// ViewersManager_WorkingModeChanged puts it back on return to Indexing, but only when it
        /// was DrawZone.
        /// </summary>
        private EclipseImageViewModes m_lastIndexingViewMode;

        /// <summary>
        /// Reached through the scan manager, and null when no scan manager was supplied. GetPage,
        /// IsPageNavigationAllow and the VRS helpers use it without a null check.
        /// </summary>
        internal EScanSettingsManager EScanSettingsManager
        {
            get
            {
                if (m_eclipseScanManager != null)
                {
                    return m_eclipseScanManager.EScanSettingsManager;
                }
                return null;
            }
        }

        internal ECorrectionsManager ECorrectionsManager
        {
            get
            {
                if (m_eclipseScanManager != null)
                {
                    return m_eclipseScanManager.ECorrectionsManager;
                }
                return null;
            }
        }

        /// <summary>
        /// Plain accessors over the fields above. Each one stays null until the eleven-argument
        /// Initialize assigns it.
        /// </summary>
        internal LogManager LogManager { get { return m_logManager; } }
        internal EclipseToolsManager EclipseToolsManager { get { return m_eclipseToolsManager; } }
        internal AppSettingsManager AppSettingsManager { get { return m_appSettingsManager; } }
        protected ShortcutKeysManager ShortcutKeysManager { get { return m_shortcutKeysManager; } }
        internal ThemesManager ThemesManager { get { return m_themesManager; } }
        internal EclipseViewersManager ViewersManager { get { return m_viewersManager; } }
        internal EclipseScanManager EclipseScanManager { get { return m_eclipseScanManager; } }
        internal JobsManager JobsManager { get { return m_jobsManager; } }
        /// <summary>
        /// Set when a job becomes current and cleared by ApplyJobsViewSettings once that job's
        /// saved zoom and offsets are applied. While it is set, zoom scale and offset changes are
        /// not saved.
        /// </summary>
        private bool m_bUseJobsViewSettings = false;
        internal bool UseJobsViewSettings { get { return m_bUseJobsViewSettings; } set { m_bUseJobsViewSettings = value; } }

        /// <summary>
        /// Re-raised from the image control's ProcessingMouseDown and ProcessingMouseUp, passing
        /// the image control as sender, not this manager.
        /// </summary>
        public event EventHandler SingleImageViewerMouseDown;
        public event EventHandler SingleImageViewerMouseUp;

        #region Initialization

        /// <summary>
        /// Second stage of setup, reached from the eleven-argument Initialize after the managers
        /// are stored. The zoom list is filled before base.Initialize, then the manager
        /// subscriptions are made. The control is initialized with the saved zoom before its zoom
        /// events are wired, so anything it raises during its own Initialize does not reach this
        /// class's zoom handlers.
        /// </summary>
        public override void Initialize(Control viewerUI, EclipseImageViewerID viewerID, bool bShowView)
        {
            // None is not in the list, so Zoom_SetZoomMode refuses it.
            this.ZoomModeList = new List<EclipseZoomMode>(new EclipseZoomMode[]{EclipseZoomMode.FitWidth,
                                                              EclipseZoomMode.FitWindow,
                                                              EclipseZoomMode.FitHeight,
                                                              EclipseZoomMode.ActualSize,
                                                              EclipseZoomMode.UserDefinedZoomScale});

            // Runs before the remaining steps, which all go through SingleImageViewerUI, a cast of
            // the base class's ImageViewerUI.
            base.Initialize(viewerUI, viewerID, bShowView);

            // Every subscription made in this method is removed again in Exit; keep the two lists
            // paired when adding a handler.
            AppSettingsManager.ApplicationSettingsChanged += new EventHandler(appSettingsManager_ApplicationSettingsChanged);
            EclipseScanManager.ScanStatusChanged += new EventHandler<ScanStatusChangedEventArgs>(eclipseScanManager_ScanStatusChanged);
            JobsManager.CurrentJobChanged += new EventHandler(jobsManager_CurrentJobChanged);
            JobsManager.BatchPageCountChanged += new EventHandler<BatchPageCountChangedEventArgs>(jobsManager_BatchPageCountChanged);
            JobsManager.DocumentsChanged += new EventHandler<DocumentsChangedEventArgs>(jobsManager_DocumentsChanged);
            JobsManager.BatchDocumentCountChanged += new EventHandler<BatchDocumentCountChangedEventArgs>(jobsManager_BatchDocumentCountChanged);
            JobsManager.IndexValueChanged += new EventHandler<IndexValueChangedEventArgs>(jobsManager_IndexValueChanged);
            JobsManager.CurrentIndexFieldSettingsChanged += new EventHandler<IndexFieldSettingChangedEventArgs>(jobsManager_CurrentIndexFieldSettingsChanged);
            JobsManager.CurrentIndexFieldChanged += new EventHandler(jobsManager_CurrentIndexFieldChanged);
            JobsManager.CurrentDocumentZonesUpdated += new EventHandler<OcrZonesUpdatedEventArgs>(jobsManager_CurrentDocumentZonesUpdated);
            JobsManager.CurrentPageChanged += new EventHandler(JobsManager_CurrentPageChanged);
            JobsManager.ImageUpdated += new EventHandler<JobImageUpdatedEventArgs>(JobsManager_ImageUpdated);
            JobsManager.PreviewImageUpdated += new EventHandler<ImageUpdatedEventArgs>(JobsManager_PreviewImageUpdated);
            JobsManager.DocumentsCreated += new EventHandler<DocumentsCreatedEventArgs>(JobsManager_DocumentsCreated);
           
            JobsManager.PagesDeleted += new EventHandler<PagesDeletedEventArgs>(JobsManager_PagesDeleted);
            JobsManager.OcrRotatedPageCompleted += new EventHandler<EventArgs>(JobsManager_OcrRotatedPageCompleted);
            ViewersManager.WorkingModeChanged += new EventHandler<EclipseWorkingModeChangedEventArgs>(ViewersManager_WorkingModeChanged);
            ViewersManager.ImageViewerChanged += new EventHandler<EclipseImageViewerChangedEventArgs>(ViewersManager_ImageViewerChanged);


            #region Single image viewer initialized
            // Single image viewer initialized
            base.ImageViewerUI.Dock = DockStyle.Fill;
            // Starts the control with the zoom mode and scale kept in application settings. Exit
            // and Zoom_SingleImageViewerUI_ZoomModeChanged write those same settings.
            SingleImageViewerUI.Initialize(this, AppSettingsManager.SingleImageViewer_ZoomMode, AppSettingsManager.SingleImageViewer_ZoomScale);

            #endregion Single image viewer initialized

            // Needs ShortcutKeysManager, so it depends on the manager assignment done by the
            // eleven-argument Initialize.
            AssignShortcuts();

            SingleImageViewerUI.ViewModeChanged += new SingleImageViewerUI.ViewModeEvent(base.OnViewModeChanged);
            SingleImageViewerUI.MouseCommand += new SingleImageViewerUI.NavigateEventHandler(SingleImageViewerUI_MouseCommand);
            SingleImageViewerUI.KeyboardCommand += new EventHandler<KeyboardActionEventArgs>(SingleImageViewerUI_KeyboardCommand);
            SingleImageViewerUI.PageDblClick += new EventHandler<EventArgs>(SingleImageViewerUI_PageDblClick);
            SingleImageViewerUI.ItemClicked += new EventHandler<ItemClickEventArgs>(MiniToolbar_ItemClicked);
            SingleImageViewerUI.ZoomModeChanged += Zoom_SingleImageViewerUI_ZoomModeChanged;
            SingleImageViewerUI.ImageViewer.ViewParameterChanged += new EventHandler<ViewParameterChangedEventArgs>(ImageViewer_ViewParameterChanged);
            SingleImageViewerUI.ImageViewer.CurrentZoneChanged += new EventHandler<CurrentZoneChangedEventArgs>(ImageViewer_CurrentZoneChanged);
            SingleImageViewerUI.ImageViewer.MouseLeave += new EventHandler(ImageViewer_MouseLeave);
            SingleImageViewerUI.ImageViewer.MouseMove += new MouseEventHandler(ImageViewer_MouseMove);
            SingleImageViewerUI.ImageViewer.ProcessingMouseDown += new EventHandler(ImageViewer_ProcessingMouseDown);
            SingleImageViewerUI.ImageViewer.ProcessingMouseUp += ImageViewer_ProcessingMouseUp;

            // Wraps the scrollbar control inside the UI. Most navigation methods read this
            // manager's button-enabled flags as their first guard, so it must exist before any
            // navigation runs; Exit sets it back to null.
            BatchScrollbarManager = new BatchViewerScrollbarManager(SingleImageViewerUI.batchViewerScrollbarUI);
            BatchScrollbarManager.GoToBottom += new EventHandler(batchScrollbar_GoToBottom);
            BatchScrollbarManager.GoToNextDoc += new EventHandler(batchScrollbar_GoToNextDoc);
            BatchScrollbarManager.GoToNextPage += new EventHandler(batchScrollbar_GoToNextPage);
            BatchScrollbarManager.GoToPrevDoc += new EventHandler(batchScrollbar_GoToPrevDoc);
            BatchScrollbarManager.GoToPrevPage += new EventHandler(batchScrollbar_GoToPrevPage);
            BatchScrollbarManager.GoToTop += new EventHandler(batchScrollbar_GoToTop);
            BatchScrollbarManager.ScrollPropertiesChanged += new EventHandler<BatchViewerScrollbarManager.ScrollPropertiesChangedEventArgs>(batchScrollbar_ScrollPropertiesChanged);
            // The scrollbar's GoTo request goes through ExecuteCommand like the other scrollbar
            // requests and opens the same dialog as the shortcut.
            BatchScrollbarManager.GoToFormShown += batchScrollbar_SetDocAndPage;

            ThemesManager.ThemeChanged += new EventHandler<EventArgs>(themesManager_ThemeChanged);
            SingleImageViewerUI.ImageViewer.RequestShowView += ImageViewer_RequestShowView;
            EclipseToolsManager.VrsViewModeChanged += new EventHandler(EclipseToolsManager_VrsViewModeChanged);
            SingleImageViewerUI.ImageViewer.ZoomScaleChanged += new EventHandler<EventArgs>(ImageViewer_ZoomScaleChanged);
            SingleImageViewerUI.ImageViewer.OffsetChanged += new EventHandler<ViewerControl.OffsetChangedEventArgs>(ImageViewer_OffsetChanged);
            SingleImageViewerUI.ImageViewer.ImageFileLoaded += new EventHandler<EventArgs>(ImageViewer_ImageFileLoaded);
            // Applies the visibility for the current VRS view mode once at startup.
            // EclipseToolsManager_VrsViewModeChanged repeats this on each later mode change.
            Vrs_ChecktoVisibleVrs();
        }

        /// <summary>
        /// After an OCR-driven page rotation, the index zones are pushed to the control first and
        /// the image is refreshed after that.
        /// </summary>
        private void JobsManager_OcrRotatedPageCompleted(object sender, EventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired)
            {
                // Control.Invoke blocks the raising thread until this handler has run again on the
                // UI thread. The return stops the body from also running on the calling thread.
                this.SingleImageViewerUI.Invoke(new EventHandler<EventArgs>(JobsManager_OcrRotatedPageCompleted), new object[] { sender, e });
                return;
            }

            UpdateImageViewerZones();
            this.SingleImageViewerUI.ImageViewer.UpdateUI_RefreshImage(false);
        }

        /// <summary>
        /// Passes the image control's press on to whoever subscribed to SingleImageViewerMouseDown;
        /// nothing is raised when no one has.
        /// </summary>
        private void ImageViewer_ProcessingMouseDown(object sender, EventArgs e)
        {
            if (SingleImageViewerMouseDown != null)
            {
                SingleImageViewerMouseDown(sender, e);
            }
        }

        private void ImageViewer_ProcessingMouseUp(object sender, EventArgs e)
        {
            if (SingleImageViewerMouseUp != null)
            {
                SingleImageViewerMouseUp(sender, e);
            }
        }

        /// <summary>
        /// A pending job view is applied only here, after the control reports that an image file
        /// has loaded, so the saved offsets act on a page that is already loaded.
        /// </summary>
        private void ImageViewer_ImageFileLoaded(object sender, EventArgs e)
        {
            if (UseJobsViewSettings)
            {
                ApplyJobsViewSettings();
            }
        }

        /// <summary>
        /// Only the axis that moved is copied into the job session. Nothing is saved while a job's
        /// view is pending or when no job is open.
        /// </summary>
        private void ImageViewer_OffsetChanged(object sender, ViewerControl.OffsetChangedEventArgs e)
        {
            if (UseJobsViewSettings == false && JobsManager.CurrentJob != null)
            {
                if (e.HorizontalOffsetChanged)
                {
                    JobsManager.CurrentJob.Session.HorizontalOffset = SingleImageViewerUI.ImageViewer.HorizontalOffset;
                }
                if (e.VerticalOffsetChanged)
                {
                    JobsManager.CurrentJob.Session.VerticalOffset = SingleImageViewerUI.ImageViewer.VerticalOffset;
                }
            }
        }

        /// <summary>
        /// A change in the document count only requires the scrollbar range to be recomputed.
        /// </summary>
        private void jobsManager_BatchDocumentCountChanged(object sender, BatchDocumentCountChangedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<BatchDocumentCountChangedEventArgs>(jobsManager_BatchDocumentCountChanged), new Object[] { sender, e });
                return;
            }

            SingleImageViewerUI.UpdateUI_ScrollBar();
        }

        private void jobsManager_DocumentsChanged(object sender, DocumentsChangedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<DocumentsChangedEventArgs>(jobsManager_DocumentsChanged), new Object[] { sender, e });
                return;
            }

            this.SingleImageViewerUI.UpdateUI_ScrollBar();
        }

        /// <summary>
        /// Gives keyboard focus back to the viewer after documents are created.
        /// </summary>
        private void JobsManager_DocumentsCreated(object sender, DocumentsCreatedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<DocumentsCreatedEventArgs>(JobsManager_DocumentsCreated), new Object[] { sender, e });
                return;
            }
            this.SingleImageViewerUI.Focus();
        }

        /// <summary>
        /// Initializes the manager by the specified method call parameters.
        /// </summary>
        /// <param name="viewerUI">The Viewer UI.</param>
        /// <param name="viewerID">The Viewer ID.</param>
        /// <param name="bShowView">flag to indicate if the view should be shown</param>
        /// <param name="logManager">The log manager.</param>
        /// <param name="eclipseToolsManager">The scan tools manager.</param>
        /// <param name="appSettingsManager">The application settings manager.</param>
        /// <param name="shortcutKeysManager">The shortcut keys manager.</param>
        /// <param name="themesManager">The theme manager.</param>
        /// <param name="viewersManager">The viewers manager.</param>
        /// <param name="eclipseScanManager">The scan manager.</param>
        /// <param name="jobsManager">The jobs manager.</param>
        public void Initialize(Control viewerUI, EclipseImageViewerID viewerID, bool bShowView,
            LogManager logManager, EclipseToolsManager eclipseToolsManager,
            AppSettingsManager appSettingsManager, ShortcutKeysManager shortcutKeysManager,
            ThemesManager themesManager, EclipseViewersManager viewersManager,
            EclipseScanManager eclipseScanManager, JobsManager jobsManager)
        {
            // All eight references are stored before the override Initialize runs, because that
            // method subscribes to their events at once.
            m_logManager = logManager;
            m_eclipseToolsManager = eclipseToolsManager;
            m_appSettingsManager = appSettingsManager;
            m_shortcutKeysManager = shortcutKeysManager;
            m_themesManager = themesManager;
            m_viewersManager = viewersManager;
            m_eclipseScanManager = eclipseScanManager;
            m_jobsManager = jobsManager;

            // Continues with the override above, which makes the subscriptions and sets up the
            // control.
            Initialize(viewerUI, viewerID, bShowView);
        }
        #endregion

        #endregion Initialize

        #region Exit

        /// <summary>
        /// Undoes Initialize in this order: scrollbar handlers are detached and the scrollbar
        /// manager dropped, zoom is saved to application settings, control events are detached, the
        /// control and the base class exit, and the job, viewer and settings handlers are removed
        /// last.
        /// </summary>
        public override void Exit()
        {
            ThemesManager.ThemeChanged -= new EventHandler<EventArgs>(themesManager_ThemeChanged);
            EclipseScanManager.ScanStatusChanged -= new EventHandler<ScanStatusChangedEventArgs>(eclipseScanManager_ScanStatusChanged);
            BatchScrollbarManager.GoToBottom -= new EventHandler(batchScrollbar_GoToBottom);
            BatchScrollbarManager.GoToNextDoc -= new EventHandler(batchScrollbar_GoToNextDoc);
            BatchScrollbarManager.GoToNextPage -= new EventHandler(batchScrollbar_GoToNextPage);
            BatchScrollbarManager.GoToPrevDoc -= new EventHandler(batchScrollbar_GoToPrevDoc);
            BatchScrollbarManager.GoToPrevPage -= new EventHandler(batchScrollbar_GoToPrevPage);
            BatchScrollbarManager.GoToTop -= new EventHandler(batchScrollbar_GoToTop);
            BatchScrollbarManager.ScrollPropertiesChanged -= new EventHandler<BatchViewerScrollbarManager.ScrollPropertiesChangedEventArgs>(batchScrollbar_ScrollPropertiesChanged);
            BatchScrollbarManager.GoToFormShown -= batchScrollbar_SetDocAndPage;
            // From here on, any navigation method that checks scrollbar button state would hit a
            // null reference, so none may run after Exit.
            BatchScrollbarManager = null;
            // Zoom is read while the control still exists, before SingleImageViewerUI.Exit. If the
            // control's mode is None, Zoom_GetZoomMode may first restore the job session's zoom.
            AppSettingsManager.SingleImageViewer_ZoomMode = Zoom_GetZoomMode();
            AppSettingsManager.SingleImageViewer_ZoomScale = Zoom_GetZoomScale();

            SingleImageViewerUI.ImageViewer.MouseLeave -= new EventHandler(ImageViewer_MouseLeave);
            SingleImageViewerUI.ImageViewer.MouseMove -= new MouseEventHandler(ImageViewer_MouseMove);
            SingleImageViewerUI.ImageViewer.ProcessingMouseDown -= new EventHandler(ImageViewer_ProcessingMouseDown);
            SingleImageViewerUI.ImageViewer.ProcessingMouseUp -= ImageViewer_ProcessingMouseUp;
            SingleImageViewerUI.ImageViewer.ViewParameterChanged -= new EventHandler<ViewParameterChangedEventArgs>(ImageViewer_ViewParameterChanged);
            SingleImageViewerUI.ImageViewer.CurrentZoneChanged -= new EventHandler<CurrentZoneChangedEventArgs>(ImageViewer_CurrentZoneChanged);
            SingleImageViewerUI.ImageViewer.RequestShowView -= ImageViewer_RequestShowView;
            SingleImageViewerUI.ImageViewer.ZoomScaleChanged -= new EventHandler<EventArgs>(ImageViewer_ZoomScaleChanged);
            SingleImageViewerUI.ImageViewer.OffsetChanged -= new EventHandler<ViewerControl.OffsetChangedEventArgs>(ImageViewer_OffsetChanged);
            SingleImageViewerUI.ImageViewer.ImageFileLoaded -= new EventHandler<EventArgs>(ImageViewer_ImageFileLoaded);

            SingleImageViewerUI.ViewModeChanged -= new SingleImageViewerUI.ViewModeEvent(base.OnViewModeChanged);
            SingleImageViewerUI.MouseCommand -= new SingleImageViewerUI.NavigateEventHandler(SingleImageViewerUI_MouseCommand);
            SingleImageViewerUI.KeyboardCommand -= new EventHandler<KeyboardActionEventArgs>(SingleImageViewerUI_KeyboardCommand);
            SingleImageViewerUI.PageDblClick -= new EventHandler<EventArgs>(SingleImageViewerUI_PageDblClick);
            SingleImageViewerUI.ItemClicked -= new EventHandler<ItemClickEventArgs>(MiniToolbar_ItemClicked);
            SingleImageViewerUI.ZoomModeChanged -= Zoom_SingleImageViewerUI_ZoomModeChanged;
            EclipseToolsManager.VrsViewModeChanged -= new EventHandler(EclipseToolsManager_VrsViewModeChanged);

            SingleImageViewerUI.Exit();
            base.Exit();

            JobsManager.CurrentJobChanged -= new EventHandler(jobsManager_CurrentJobChanged);
            JobsManager.BatchPageCountChanged -= new EventHandler<BatchPageCountChangedEventArgs>(jobsManager_BatchPageCountChanged);
            JobsManager.DocumentsChanged -= new EventHandler<DocumentsChangedEventArgs>(jobsManager_DocumentsChanged);
            JobsManager.BatchDocumentCountChanged -= new EventHandler<BatchDocumentCountChangedEventArgs>(jobsManager_BatchDocumentCountChanged);
            JobsManager.CurrentPageChanged -= new EventHandler(JobsManager_CurrentPageChanged);
            JobsManager.IndexValueChanged -= new EventHandler<IndexValueChangedEventArgs>(jobsManager_IndexValueChanged);
            JobsManager.CurrentIndexFieldSettingsChanged -= new EventHandler<IndexFieldSettingChangedEventArgs>(jobsManager_CurrentIndexFieldSettingsChanged);
            JobsManager.CurrentDocumentZonesUpdated -= new EventHandler<OcrZonesUpdatedEventArgs>(jobsManager_CurrentDocumentZonesUpdated);
            JobsManager.CurrentIndexFieldChanged -= new EventHandler(jobsManager_CurrentIndexFieldChanged);
            JobsManager.ImageUpdated -= new EventHandler<JobImageUpdatedEventArgs>(JobsManager_ImageUpdated);
            JobsManager.PreviewImageUpdated -= new EventHandler<ImageUpdatedEventArgs>(JobsManager_PreviewImageUpdated);
            JobsManager.PagesDeleted -= new EventHandler<PagesDeletedEventArgs>(JobsManager_PagesDeleted);
            JobsManager.DocumentsCreated -= new EventHandler<DocumentsCreatedEventArgs>(JobsManager_DocumentsCreated);
            JobsManager.OcrRotatedPageCompleted -= new EventHandler<EventArgs>(JobsManager_OcrRotatedPageCompleted);
            
            ViewersManager.WorkingModeChanged -= new EventHandler<EclipseWorkingModeChangedEventArgs>(ViewersManager_WorkingModeChanged);
            ViewersManager.ImageViewerChanged -= new EventHandler<EclipseImageViewerChangedEventArgs>(ViewersManager_ImageViewerChanged);
            AppSettingsManager.ApplicationSettingsChanged -= new EventHandler(appSettingsManager_ApplicationSettingsChanged);
        }
        #endregion

        #region Assign shortcuts

        /// <summary>
        /// Builds this viewer's key-to-action table from the user's configured shortcuts and gives
        /// it to the control. The control then raises KeyboardCommand with the mapped action, and
        /// ExecuteCommand carries it out.
        /// </summary>
        private void AssignShortcuts()
        {
            //Get short cut key action manager
            ShortcutKeyActionManager Action = new ShortcutKeyActionManager();

            // Each lookup uses the SingleImageViewer scope, so the same keys can be bound
            // differently in other scopes.
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.Delete).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_Delete);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.Cut).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_Cut);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.Copy).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_Copy);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.Paste).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_Paste);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.GoToForm).Keys, EclipseShortcutKeysMappingAction.GoToForm);

            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.GoToBeginningOfDocument).Keys, EclipseShortcutKeysMappingAction.GoToBeginningofDocument);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.GoToEndOfDocument).Keys, EclipseShortcutKeysMappingAction.GoToEndofDocument);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.GoToNextDocument).Keys, EclipseShortcutKeysMappingAction.GoToNextDoc);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.GoToPreviousDocument).Keys, EclipseShortcutKeysMappingAction.GoToPrevDoc);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.GoToBottom).Keys, EclipseShortcutKeysMappingAction.GoToBottom);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.GoToTop).Keys, EclipseShortcutKeysMappingAction.GoToTop);

            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.GoToNextPage).Keys, EclipseShortcutKeysMappingAction.GoToNextPage);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.GoToPreviousPage).Keys, EclipseShortcutKeysMappingAction.GoToPrevPage);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.PageUp).Keys, EclipseShortcutKeysMappingAction.GoToPageUp);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.PageDown).Keys, EclipseShortcutKeysMappingAction.GoToPageDown);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.NextWindowDown).Keys, EclipseShortcutKeysMappingAction.GoToNextWindowDown);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.NextWindowUp).Keys, EclipseShortcutKeysMappingAction.GoToNextWindowUp);

            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.ColorMode).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_Color);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.GrayMode).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_Gray);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.BlackWhiteMode).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_BW);
            // Rotate180 and RotateUpsideDown map to separate actions, but ExecuteCommand performs
            // the same 180 degree rotation for both.
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.Rotate180).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_Rotate180);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.RotateUpsideDown).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_RotateUpsideDown);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.Rotate270).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_Rotate270);
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.SingleImageViewer, EclipseKeysAction.Rotate90).Keys, EclipseShortcutKeysMappingAction.SingleImageViewer_Rotate90);

            // The mini toolbar key is the one shortcut here taken from the Common scope rather
            // than the viewer's own scope.
            Action.Assign(ShortcutKeysManager.GetShortcut(EclipseKeysActionScope.Common, EclipseKeysAction.ShowMiniToolbar).Keys, EclipseShortcutKeysMappingAction.ShowMiniToolbar);

            //Assign short cut action menu into short cut action manager
            SingleImageViewerUI.SetShorcutsList(Action.m_shortcuts);
        }

        /// <summary>
        /// Keyboard actions from the control go through the same dispatcher as mouse, scrollbar and
        /// GoTo requests.
        /// </summary>
        private void SingleImageViewerUI_KeyboardCommand(object sender, KeyboardActionEventArgs e)
        {
            ExecuteCommand(e.Action);
        }

        #endregion

        #region Events handler

        /// <summary>
        /// A newly current job marks its saved view as pending; ImageViewer_ImageFileLoaded applies
        /// it. With no job and a ready application, the view is reset to mode None at scale 100
        /// with no offset, and Zoom_GetZoomMode treats None as not yet set.
        /// </summary>
        private void jobsManager_CurrentJobChanged(object sender, EventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired == true)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler(jobsManager_CurrentJobChanged), new object[] { sender, e });
                return;
            }
            if (JobsManager.CurrentJob != null)
            {
                UseJobsViewSettings = true;
            }
            else
            {
                // Before the application is ready nothing is reset, which leaves the zoom that
                // Initialize restored from application settings.
                if (EclipseToolsManager.ApplicationInitStatus == InitStatus.Ready)
                {
                    SetViewPreferences(EclipseZoomMode.None, 100, Point.Empty, Point.Empty);
                }
            }
        }

        /// <summary>
        /// Applies the current job session's zoom mode, scale and offsets through
        /// SetViewPreferences, then clears the pending flag so later changes are saved again. With
        /// no job the flag stays set until a job exists and an image loads.
        /// </summary>
        internal void ApplyJobsViewSettings()
        {
            var job = JobsManager.CurrentJob;

            if (UseJobsViewSettings && job != null)
            {
                SetViewPreferences(job.Session.SingleImageViewer_ZoomMode, job.Session.SingleImageViewer_ZoomScale,
                    new Point(job.Session.HorizontalOffset, job.Session.VerticalOffset), Point.Empty);
                // Cleared before the layout refresh, so any zoom or offset events raised by that
                // refresh are written into the session.
                UseJobsViewSettings = false;
                SingleImageViewerUI.ImageViewer.UpdateUI_LayoutHelper();
            }
        }

        /// <summary>
        /// In Indexing mode every zoom or scroll change is stored on the current index field.
        /// jobsManager_CurrentIndexFieldChanged reads these values back to show the field at the
        /// same scale and offset.
        /// </summary>
        private void ImageViewer_ViewParameterChanged(object sender, ViewParameterChangedEventArgs e)
        {
            if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                if (JobsManager.CurrentJob != null && JobsManager.CurrentDocument != null)
                {
                    IndexField curIndexField = JobsManager.CurrentJob.CurrentIndexField;
                    if (curIndexField != null)
                    {
                        JobsManager.SetCurrentIndexFieldZoomScale(Zoom_GetZoomScale());
                        JobsManager.SetCurrentIndexFieldOffset(GetViewOffset());
                    }
                }
            }
        }

        /// <summary>
        /// A zone drawn in the viewer becomes the current index field's zone. This happens only in
        /// Indexing mode, only for a field that is not locked, and only while a page is current.
        /// </summary>
        private void ImageViewer_CurrentZoneChanged(object sender, CurrentZoneChangedEventArgs e)
        {
            if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                // A field counts as locked only when ReadOnly and ReadOnlyEnabled are both true.
                if (JobsManager == null || JobsManager.CurrentIndexField == null || (JobsManager.CurrentIndexField.ReadOnly && JobsManager.CurrentIndexField.ReadOnlyEnabled))
                {
                    return;
                }

                if (JobsManager.CurrentPageNumber <= 0)
                {
                    return;
                }

                // The field is bound to the current page first, so the zone is stored against the
                // page the user drew on.
                if (!JobsManager.IsCurrentIndexFieldOnPage())
                {
                    JobsManager.SetCurrentIndexFieldOnPage(JobsManager.CurrentPageNumber);
                }

                JobsManager.SetCurrentIndexFieldZone(e.NewZone, e.Clip);
            }
        }

        /// <summary>
        /// Gets the view offset.
        /// </summary>
        /// <returns></returns>
        public Point GetViewOffset()
        {
            // The horizontal offset becomes X and the vertical offset Y, the same layout
            // ApplyJobsViewSettings builds from the session.
            return new Point(this.SingleImageViewerUI.GetHorizontalOffset(), this.SingleImageViewerUI.GetVerticalOffset());
        }

        public void eclipseScanManager_ScanStatusChanged(object sender, ScanStatusChangedEventArgs e)
        {
            if (SingleImageViewerUI.InvokeRequired == true)
            {
                SingleImageViewerUI.Invoke(new EventHandler<ScanStatusChangedEventArgs>(eclipseScanManager_ScanStatusChanged), new Object[] { sender, e });
                return;
            }

            switch (e.Mode)
            {
                // Failed and stopped scans only need the scrollbar range refreshed.
                case EclipseScanStatus.ScanFailed:
                case EclipseScanStatus.ScanStopped:
                    SingleImageViewerUI.UpdateUI_ScrollBar();
                    break;

                case EclipseScanStatus.ScanStarted:
                    if (SingleImageViewerUI.Visible == true && JobsManager.CurrentPage != null)
                    {
                        SortedList<int, List<int>> selectedPages = JobsManager.CurrentBatch.SelectedPages();
                        // Example: if document 2 page 3 is the only selected page and also the
                        // current page, the move is skipped. Two selected pages, or a single
                        // different page, lead to MoveToPage, which also cancels any crop in
                        // progress.
                        if (!(JobsManager.CurrentBatch.SelectedPageCount == 1 &&
                            selectedPages.ContainsKey(JobsManager.CurrentDocumentNumber) &&
                            selectedPages[JobsManager.CurrentDocumentNumber].Contains(JobsManager.CurrentPageNumber)))
                        {
                            MoveToPage(JobsManager.CurrentDocumentNumber, JobsManager.CurrentPageNumber);
                        }
                    }
                    SingleImageViewerUI.UpdateUI_ScrollBar();
                    break;                

                default:
                    break;
            }
        }

        #region themesManager

        // Callback for themesManager_ThemeChanged
        private delegate void UpdateThemeCallback(System.Object sender, System.EventArgs evt);

        // Event indicates that the color scheme has changed
        private void themesManager_ThemeChanged(Object sender, EventArgs evt)
        {
            // Repaints the control for the new theme. The title bar is rebuilt for the current VRS
            // mode only while the control is visible.
            if (this.SingleImageViewerUI.InvokeRequired)
            {
                UpdateThemeCallback d = new UpdateThemeCallback(themesManager_ThemeChanged);
                this.SingleImageViewerUI.Invoke(d, new object[] { sender, evt });
                return;
            }


            this.SingleImageViewerUI.UpdateUI_Theme();
            if (this.SingleImageViewerUI.Visible)
            {
                this.SingleImageViewerUI.UpdateUI_BuildUpImageViewerTitleBarLayout(EclipseToolsManager.VrsViewMode);
            }
        }
        #endregion themesManager

        /// <summary>
        /// Shows the Packed Layout of the popup window
        /// </summary>
        /// <param name="isPacked">Determines whether to show packed</param>
        public override void ShowPackedLayout(bool isPacked)
        {
            // Always throws the not-supported exception built by ExceptionFactory.
            throw ExceptionFactory.CreateException(UIExceptionEnum.SingleImageViewerManager_ShowPackedLayout_IsNotSupported);
        }

        /// <summary>
        /// Called to activate the command 
        /// </summary>
        /// <param name="eViewerCommand">Image viewer command</param>
        public override void OnCommand(EclipseViewerCommand eViewerCommand)
        {
            // Maps ribbon viewer commands to control view modes. A command not listed leaves the
            // mode unchanged, but in Indexing mode the mode is still recorded below.
            switch (eViewerCommand)
            {
                case EclipseViewerCommand.Panning:
                    SingleImageViewerUI.ViewMode = EclipseImageViewModes.Pan;
                    break;


                case EclipseViewerCommand.CroppingZoomOut:
                    SingleImageViewerUI.ViewMode = EclipseImageViewModes.ZoomOut;
                    break;

                case EclipseViewerCommand.DrawZone:
                    SingleImageViewerUI.ViewMode = EclipseImageViewModes.DrawZone;
                    break;

                // Works as a toggle: from Crop it returns to None, and from any other mode, Pan
                // included, it enters Crop.
                case EclipseViewerCommand.CroppingNone:
                    if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
                    {
                        SingleImageViewerUI.ViewMode = EclipseImageViewModes.None;
                    }
                    else
                    {
                        SingleImageViewerUI.ViewMode = EclipseImageViewModes.Crop;
                    }
                    break;
            }
            // Recording the mode lets ViewersManager_WorkingModeChanged restore DrawZone when
            // Indexing mode is entered again.
            if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                m_lastIndexingViewMode = SingleImageViewerUI.ViewMode;
            }
        }


        /// <summary>
        /// The clicked item's Tag must hold a MinitoolbarXtraForm.ButtonID, or the cast throws. The
        /// colour, rotation and rescan buttons act on the current page through JobsManager.
        /// </summary>
        private void MiniToolbar_ItemClicked(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            MinitoolbarXtraForm.ButtonID id = (MinitoolbarXtraForm.ButtonID)e.Item.Tag;
            switch (id)
            {
                case MinitoolbarXtraForm.ButtonID.BW:
                    JobsManager.SetOutputColorOfCurrentPage(ColorMode.BW, true);
                    break;

                case MinitoolbarXtraForm.ButtonID.Gray:
                    JobsManager.SetOutputColorOfCurrentPage(ColorMode.Grayscale, true);
                    break;

                case MinitoolbarXtraForm.ButtonID.Color:
                    JobsManager.SetOutputColorOfCurrentPage(ColorMode.Color, true);
                    break;

                case MinitoolbarXtraForm.ButtonID.Rotate270:
                    JobsManager.RotateCurrentPage(CorrectionsSettingsID.Rotate270);
                    break;

                case MinitoolbarXtraForm.ButtonID.Rotate090:
                    JobsManager.RotateCurrentPage(CorrectionsSettingsID.Rotate090);
                    break;

                case MinitoolbarXtraForm.ButtonID.Rotate180:
                    JobsManager.RotateCurrentPage(CorrectionsSettingsID.Rotate180);
                    break;

                case MinitoolbarXtraForm.ButtonID.RescanPage:
                    JobsManager.Rescan();
                    break;

                // The VRS view mode is set to corrections and the toolbar hidden before the
                // viewers manager switches to the correction view.
                case MinitoolbarXtraForm.ButtonID.Vrs:
                    EclipseToolsManager.VrsViewMode = EclipseVrsViewMode.SingleCorrectionImages;
                    this.SingleImageViewerUI.HideMiniToolbar();
                    ViewersManager.SwitchToVRSCorrection(true);
                    break;

                case MinitoolbarXtraForm.ButtonID.Save:
                    // Collect supported exporters and construct file filter
                    List<int> indexOfExporters = new List<int>();
                    SaveFileDialog saveFileDlg = new SaveFileDialog();

                    List<string> filters = new List<string>();
                    // Only exporters that also implement IPageOutputConverter are offered.
                    // indexOfExporters records each one's position in JobsManager.Exporters, one
                    // entry per filter and in the same order.
                    for (int i = 0; i < JobsManager.Exporters.Count; i++)
                    {
                        IExporter exporter = JobsManager.Exporters[i];
                        if (exporter is IPageOutputConverter)
                        {
                            indexOfExporters.Add(i);

                            // Each filter entry pairs a label of the form "Description (*.ext)"
                            // with a pattern of the form "*.EXT". Only the label's extension is
                            // lowercased; the pattern keeps the extension exactly as stored.
                            filters.Add(string.Format("{0}|*.{1}",
                                string.Format("{0} (*.{1})", exporter.Description, exporter.DefaultExtension.ToLower()),
                                exporter.DefaultExtension));
                        }
                    }

                    saveFileDlg.Filter = string.Join("|", filters.ToArray());

                    saveFileDlg.RestoreDirectory = true;
                    // With overwrite prompting off, an existing file name is accepted without
                    // asking.
                    saveFileDlg.OverwritePrompt = false;
                    if (saveFileDlg.ShowDialog(null) == DialogResult.OK)
                    {
                        // FilterIndex is one-based. Example: exporters [A, B, C] where only B and
                        // C convert pages produce filters 1 and 2. Choosing filter 2 gives
                        // selectedIndex 1, indexOfExporters[1] is 2, so C is used.
                        int selectedIndex = saveFileDlg.FilterIndex - 1;
                        IPageOutputConverter selectedExporter = JobsManager.Exporters[indexOfExporters[selectedIndex]] as IPageOutputConverter;

                        string saveFilePath = saveFileDlg.FileName;
                        // The extension is appended unless the chosen name already ends with it,
                        // ignoring case. With extension png, "page1" becomes "page1.png" while
                        // "PAGE1.PNG" is kept as typed.
                        if (!saveFilePath.EndsWith(selectedExporter.DefaultExtension, StringComparison.CurrentCultureIgnoreCase))
                        {
                            saveFilePath = saveFilePath + "." + selectedExporter.DefaultExtension;
                        }
                        JobsManager.SaveCurrentPageAs(selectedExporter, saveFilePath);

                    }
                    break;

                // Zone removal is ignored outside Indexing mode.
                case MinitoolbarXtraForm.ButtonID.RemoveCurrentZone:
                    if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
                    {
                        m_jobsManager.RemoveCurrentIndexFieldZone();
                    }
                    break;

                case MinitoolbarXtraForm.ButtonID.DrawZone:
                    // DrawZone is requested through the base class rather than set on the control
                    // directly.
                    base.OnRequestChangeViewMode(EclipseImageViewModes.DrawZone);
                    break;

                case MinitoolbarXtraForm.ButtonID.OCRSetup:
                    JobsManager.RaiseOCRSetupForm(true);
                    break;
            }
        }

        /// <summary>
        /// When the current index field changes in Indexing mode, the viewer jumps to the page the
        /// field is on and restores the zoom that ImageViewer_ViewParameterChanged stored for it.
        /// With no job, batch or document, nothing happens.
        /// </summary>
        private void jobsManager_CurrentIndexFieldChanged(object sender, EventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired == true)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler(jobsManager_CurrentIndexFieldChanged), new object[] { sender, e });
                return;
            }

            if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                if (JobsManager.CurrentJob == null)
                {
                    return;
                }

                if (JobsManager.CurrentBatch == null)
                {
                    return;
                }

                if (JobsManager.CurrentDocument == null)
                {
                    return;
                }

                IndexField curIndexField = JobsManager.CurrentJob.CurrentIndexField;
                if (curIndexField != null)
                {
                    // Example: a field on page 3 of a two-page document falls back to the top of
                    // the document instead.
                    if (curIndexField.OnPage <= JobsManager.CurrentDocument.PageCount)
                    {
                        MoveToPage(JobsManager.CurrentDocumentNumber, curIndexField.OnPage);
                    }
                    else
                    {
                        JobsManager.MoveToTopOfDoc();
                    }

                    // A stored scale of 0 falls back to FitWidth. Any other value restores the
                    // saved scale and both offsets together.
                    if (curIndexField.ZoomScale != 0.0)
                    {
                        int nZoomScale = curIndexField.ZoomScale;
                        int newHOffset = curIndexField.Offset.X;
                        int newVOffset = curIndexField.Offset.Y;

                        ((SingleImageViewerUI)this.ImageViewerUI).SetIndexFieldInfo(nZoomScale, newHOffset, newVOffset);
                    }
                    else
                    {
                        Zoom_SetZoomMode(EclipseZoomMode.FitWidth);
                    }

                    // The field's id is set as the control's current zone id.
                    if (m_viewersManager.WorkingMode == EclipseWorkingMode.Indexing)
                    {
                        SingleImageViewerUI.ImageViewer.SetCurrentZoneId(curIndexField.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Index values can be part of the title, so the title line is redrawn in the style the VRS
        /// mode uses. In preview mode nothing is redrawn here.
        /// </summary>
        private void jobsManager_IndexValueChanged(object sender, IndexValueChangedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired == true)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<IndexValueChangedEventArgs>(jobsManager_IndexValueChanged), new object[] { sender, e });
                return;
            }

            if (base.ImageViewerUI != null && base.ImageViewerUI.Visible)
            {
                if (EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.SingleCorrectionImages)
                {
                    this.SingleImageViewerUI.UpdateUI_RedrawCorrectionTitle(GetPage(), ECorrectionsManager.VrsImageManager.ImageStatus);
                }
                else if (EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.NormalScannedImages)
                {
                    this.SingleImageViewerUI.UpdateUI_RedrawNormalTitle(GetPage());
                }
            }
        }

        /// <summary>
        /// Redraws the title the same way as jobsManager_IndexValueChanged. In Indexing mode, a
        /// change to a field's zone or page also refreshes the current zone and the DrawZone and
        /// RemoveCurrentZone toolbar items.
        /// </summary>
        private void jobsManager_CurrentIndexFieldSettingsChanged(object sender, IndexFieldSettingChangedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired == true)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<IndexFieldSettingChangedEventArgs>(jobsManager_CurrentIndexFieldSettingsChanged), new object[] { sender, e });
                return;
            }

            if (base.ImageViewerUI != null && base.ImageViewerUI.Visible)
            {
                if (EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.SingleCorrectionImages)
                {
                    this.SingleImageViewerUI.UpdateUI_RedrawCorrectionTitle(GetPage(), ECorrectionsManager.VrsImageManager.ImageStatus);
                }
                else if (EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.NormalScannedImages)
                {
                    this.SingleImageViewerUI.UpdateUI_RedrawNormalTitle(GetPage());
                }
            }

            if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                if (e.ChangedType == IndexFieldSettingChangedType.Zone
                    || e.ChangedType == IndexFieldSettingChangedType.OnPage)
                {
                    UpdateImageViewerCurrentZone();
                    SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.DrawZone);
                    SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.RemoveCurrentZone);
                }
            }
        }

        /// <summary>
        /// Pushes every index field's zone to the control, but only while indexing.
        /// </summary>
        private void jobsManager_CurrentDocumentZonesUpdated(object sender, OcrZonesUpdatedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired == true)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<OcrZonesUpdatedEventArgs>(jobsManager_CurrentDocumentZonesUpdated), new object[] { sender, e });
                return;
            }
            if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                UpdateImageViewerZones();
            }
        }

        #region ViewersManager

        /// <summary>
        /// On a viewer switch, zones are refreshed in Indexing mode, and whether the switch asks
        /// for focus is recorded. Focus is taken only when it is requested.
        /// </summary>
        private void ViewersManager_ImageViewerChanged(object sender, EclipseImageViewerChangedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<EclipseImageViewerChangedEventArgs>(ViewersManager_ImageViewerChanged), new object[] { sender, e });
                return;
            }

            if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                UpdateImageViewerZones();
            }

            // The flag is stored on the control every time, whether or not focus is requested this
            // time.
            SingleImageViewerUI.IsRequiredFocus = e.IsRequiredFocus;
            if (e.IsRequiredFocus)
            {
                SingleImageViewerUI.SetFocus();
            }
        }

        /// <summary>
        /// Scan mode, or having no job, hides the viewer. Otherwise, once the application is ready,
        /// the scrollbar buttons are refreshed. In Indexing mode all zones are also rebuilt as
        /// hidden, DrawZone is restored if it was the last mode used, and the current field's zone
        /// is selected.
        /// </summary>
        private void ViewersManager_WorkingModeChanged(object sender, EclipseWorkingModeChangedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<EclipseWorkingModeChangedEventArgs>(ViewersManager_WorkingModeChanged), new object[] { sender, e });
                return;
            }

            if (ViewersManager.WorkingMode == EclipseWorkingMode.Scan || JobsManager.CurrentJob == null)
            {
                HideView();
            }
            else
            {
                // Before the application is ready the view is left as it is, except that Scan mode
                // or no job still hides it above.
                if (EclipseToolsManager.ApplicationInitStatus != InitStatus.Ready)
                {
                    return;
                }

                SingleImageViewerUI.UpdateUI_ScrollBarButtons();

                if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
                {
                    InitImageViewerZones();
                    if (m_lastIndexingViewMode == EclipseImageViewModes.DrawZone)
                    {
                        this.SingleImageViewerUI.ViewMode = m_lastIndexingViewMode;
                    }
                    // Dereferences the job's current index field, so entering Indexing mode
                    // requires one to exist.
                    SingleImageViewerUI.ImageViewer.SetCurrentZoneId(JobsManager.CurrentJob.CurrentIndexField.Id);
                }

                SingleImageViewerUI.ImageViewer.DisabledCheckForPanabled = (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing);
            }
        }


        #endregion

        /// <summary>
        /// Double-clicks are passed on to the viewers manager without any handling here.
        /// </summary>
        private void SingleImageViewerUI_PageDblClick(object sender, EventArgs e)
        {
            ViewersManager.ReceiveDoubleClick();
        }

        /// <summary>
        /// A change in the page count only requires the scrollbar range to be recomputed.
        /// </summary>
        private void jobsManager_BatchPageCountChanged(object sender, BatchPageCountChangedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired == true)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<BatchPageCountChangedEventArgs>(jobsManager_BatchPageCountChanged), new object[] { sender, e });
                return;
            }

            SingleImageViewerUI.UpdateUI_ScrollBar();
        }

        /// <summary>
        /// Role or ribbon settings may have changed, so each mini toolbar item is evaluated again.
        /// If the indexing zones ribbon group is now hidden while DrawZone is active, the viewer is
        /// switched to Pan.
        /// </summary>
        private void appSettingsManager_ApplicationSettingsChanged(object sender, EventArgs e)
        {
            // initializing for items corresponding to AppSettings
            SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.Rotate180);
            SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.Rotate090);
            SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.Rotate270);
            SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.Color);
            SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.Gray);
            SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.BW);
            SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.RescanPage);
            SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.OCRSetup);
            SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.DrawZone);
            SingleImageViewerUI.UpdateUI_MiniToolbarItem(EclipseSingleViewerPageMinitoolbarItemID.RemoveCurrentZone);

            bool roleDrawZoneVisible = AppSettingsManager.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.Indexing_Zones);
            if (roleDrawZoneVisible == false && SingleImageViewerUI.ViewMode == EclipseImageViewModes.DrawZone)
            {
                base.OnRequestChangeViewMode(EclipseImageViewModes.Pan);
            }
        }

        // Wrapper functions for JobsManager functions
        private void Cut()
        {
            try
            {
                JobsManager.Cut();
            }
            catch (EclipseException e)
            {
                // Only EclipseException is caught here: it is logged as critical and shown to the
                // user. Any other exception reaches the caller of ExecuteCommand.
                m_logManager.Log(this, e.Message, LogLevel2.Critical);
                EclipseMessageBox.ShowException(this, e);
            }
        }

        private void Copy()
        {
            try
            {
                JobsManager.Copy();
            }
            catch (EclipseException e)
            {
                m_logManager.Log(this, e.Message, LogLevel2.Critical);
                EclipseMessageBox.ShowException(this, e);
            }
        }

        /// <summary>
        /// Pastes at the current page number. An EclipseCommonException with error code 260 opens
        /// ImportedFilesForm, and one with any other code is rethrown. A throw inside a catch is
        /// not caught by the sibling catch clauses, so it goes to the caller instead of the
        /// EclipseException handler below.
        /// </summary>
        private void Paste()
        {
            try
            {
                JobsManager.Paste(JobsManager.CurrentPageNumber);
            }
            catch (EclipseCommonException e)
            {
                if (e.ErrorCode == 260)
                {
                    ImportedFilesForm form = new ImportedFilesForm();
                    // The three Data entries are keyed by ImageExceptionParamEnum names. The first
                    // two must be SortedList<string, string>; the third is turned into a string.
                    form.Show((SortedList<string, string>)e.Data[ImageExceptionParamEnum.Table.ToString()],
                        (SortedList<string, string>)e.Data[ImageExceptionParamEnum.IncompatibleImages.ToString()],
                        e.Data[ImageExceptionParamEnum.CompatibleImages.ToString()].ToString());
                }
                else
                {
                    throw e;
                }
            }
            catch (EclipseException e)
            {
                m_logManager.Log(this, e.Message, LogLevel2.Critical);
                EclipseMessageBox.ShowException(this, e);
            }
        }

        private void Delete()
        {
            try
            {
                JobsManager.DeleteSelected();
            }
            catch (EclipseException e)
            {
                m_logManager.Log(this, e.Message, LogLevel2.Critical);
                EclipseMessageBox.ShowException(this, e);
            }
        }

        /// <summary>
        /// Central dispatcher for keyboard, mouse, scrollbar and GoTo requests. Edit actions run
        /// only when the user's role allows them, and colour and rotation only when the matching
        /// ribbon page and group are visible. Actions that match no case fall to the default branch
        /// and do nothing.
        /// </summary>
        private void ExecuteCommand(EclipseShortcutKeysMappingAction action)
        {
            switch (action)
            {
                default:
                    break;

                case EclipseShortcutKeysMappingAction.SingleImageViewer_Cut:
                    // Copy and Paste share the QATCopyPaste permission, while Cut and Delete each
                    // have their own.
                    if (m_appSettingsManager.Role.QATCut == true)
                    {
                        Cut();
                    }
                    break;

                case EclipseShortcutKeysMappingAction.SingleImageViewer_Copy:
                    if (m_appSettingsManager.Role.QATCopyPaste == true)
                    {
                        Copy();
                    }
                    break;

                case EclipseShortcutKeysMappingAction.SingleImageViewer_Delete:
                    if (m_appSettingsManager.Role.AppMenuDelete == true)
                    {
                        Delete();
                    }
                    break;

                case EclipseShortcutKeysMappingAction.SingleImageViewer_Paste:
                    if (m_appSettingsManager.Role.QATCopyPaste == true)
                    {
                        Paste();
                    }
                    break;

                case EclipseShortcutKeysMappingAction.GoToBeginningofDocument:
                    GoToBeginningofDocument();
                    break;

                case EclipseShortcutKeysMappingAction.GoToBottom:
                    GoToBottom();
                    break;

                case EclipseShortcutKeysMappingAction.GoToForm:
                    ShowGoToForm();
                    break;

                case EclipseShortcutKeysMappingAction.GoToEndofDocument:
                    GoToEndofDocument();
                    break;

                case EclipseShortcutKeysMappingAction.GoToNextDoc:
                    GoToNextDoc();
                    break;

                // These actions all go to GoToNextPage. For PageDown and NextWindowDown, it
                // scrolls within the page before moving to another page.
                case EclipseShortcutKeysMappingAction.GoToNextPage:
                case EclipseShortcutKeysMappingAction.GoToPageDown:
                case EclipseShortcutKeysMappingAction.GoToNextWindowDown:
                    GoToNextPage(action);
                    break;

                case EclipseShortcutKeysMappingAction.GoToPrevDoc:
                    GoToPrevDoc();
                    break;

                case EclipseShortcutKeysMappingAction.GoToPrevPage:
                case EclipseShortcutKeysMappingAction.GoToPageUp:
                case EclipseShortcutKeysMappingAction.GoToNextWindowUp:
                    GoToPrevPage(action);
                    break;

                case EclipseShortcutKeysMappingAction.GoToTop:
                    GoToTop();
                    break;

                case EclipseShortcutKeysMappingAction.SingleImageViewer_Color:
                    // Colour changes need the Potrait ribbon page and its extraction group to be
                    // visible. The rotations below check the same page but the RemoveSEG group.
                    if (m_appSettingsManager.GetRibbonPageVisible(EclipseRibbonTabID.Potrait) && m_appSettingsManager.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.Potrait_Extraction))
                    {
                        JobsManager.SetOutputColorOfCurrentPage(ColorMode.Color, true);
                    }
                    break;

                case EclipseShortcutKeysMappingAction.SingleImageViewer_Gray:
                    if (m_appSettingsManager.GetRibbonPageVisible(EclipseRibbonTabID.Potrait) && m_appSettingsManager.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.Potrait_Extraction))
                    {
                        JobsManager.SetOutputColorOfCurrentPage(ColorMode.Grayscale, true);
                    }
                    break;

                case EclipseShortcutKeysMappingAction.SingleImageViewer_BW:
                    if (m_appSettingsManager.GetRibbonPageVisible(EclipseRibbonTabID.Potrait) && m_appSettingsManager.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.Potrait_Extraction))
                    {
                        JobsManager.SetOutputColorOfCurrentPage(ColorMode.BW, true);
                    }
                    break;

                // Both 180 degree actions perform the same rotation.
                case EclipseShortcutKeysMappingAction.SingleImageViewer_Rotate180:
                case EclipseShortcutKeysMappingAction.SingleImageViewer_RotateUpsideDown:
                    if (m_appSettingsManager.GetRibbonPageVisible(EclipseRibbonTabID.Potrait) && m_appSettingsManager.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.Potrait_RemoveSEG))
                    {
                        JobsManager.RotateCurrentPage(CorrectionsSettingsID.Rotate180);
                    }
                    break;

                case EclipseShortcutKeysMappingAction.SingleImageViewer_Rotate270:
                    if (m_appSettingsManager.GetRibbonPageVisible(EclipseRibbonTabID.Potrait) && m_appSettingsManager.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.Potrait_RemoveSEG))
                    {
                        JobsManager.RotateCurrentPage(CorrectionsSettingsID.Rotate270);
                    }
                    break;

                case EclipseShortcutKeysMappingAction.SingleImageViewer_Rotate90:
                    if (m_appSettingsManager.GetRibbonPageVisible(EclipseRibbonTabID.Potrait) && m_appSettingsManager.GetRibbonPageGroupVisible(EclipseRibbonTabGroupID.Potrait_RemoveSEG))
                    {
                        JobsManager.RotateCurrentPage(CorrectionsSettingsID.Rotate090);
                    }
                    break;
            }
        }

        #region ImageViewer event handler

        /// <summary>
        /// Hides the mini toolbar once the pointer moves well away from it, unless the toolbar was
        /// opened with the apps key.
        /// </summary>
        private void ImageViewer_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.SingleImageViewerUI.miniToolbar != null)
            {
                // The event location is in image control coordinates and is converted to screen
                // coordinates for the comparison with the toolbar's Bounds.
                Point pt = this.SingleImageViewerUI.ImageViewer.PointToScreen(e.Location);
                if (this.SingleImageViewerUI.miniToolbar != null && this.SingleImageViewerUI.miniToolbar.Visible)
                {
                    Rectangle ToolbarRect = this.SingleImageViewerUI.miniToolbar.Bounds;
                    // Inflate grows each side by 100 pixels. A toolbar at (500, 300) sized 200 by
                    // 40 keeps a zone from (400, 200) sized 400 by 240, and the toolbar is hidden
                    // once the pointer leaves that zone.
                    ToolbarRect.Inflate(100, 100);
                    if (!ToolbarRect.Contains(pt))
                    {
                        // if mouse is out of suflicient distance from MiniTool Bar, it'll be hidden
                        if (this.SingleImageViewerUI.MiniToolbarShownInAppsKey == false)
                        {
                            this.SingleImageViewerUI.HideMiniToolbar();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Leaving the image control also hides any hint the tooltip controller is showing.
        /// </summary>
        private void ImageViewer_MouseLeave(object sender, EventArgs e)
        {
            this.SingleImageViewerUI.toolTipController.HideHint();
        }
        #endregion ImageViewer event handler


        /// <summary>
        /// Thread safe calling for EclipseToolsManager_VrsViewModeChanged
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void EclipseToolsManager_VrsViewModeChanged(object sender, EventArgs e)
        {
            if (SingleImageViewerUI.InvokeRequired)
            {
                SingleImageViewerUI.Invoke(new EventHandler<EventArgs>(EclipseToolsManager_VrsViewModeChanged), new Object[] { sender, e });
                return;
            }

            Vrs_ChecktoVisibleVrs();
            SingleImageViewerUI.UpdateUI_BuildUpImageViewerTitleBarLayout(EclipseToolsManager.VrsViewMode);

            // Only the current viewer reloads a normal image for the new mode. Preview and
            // correction images are not loaded by this handler.
            if (ViewersManager.CurrentImageViewerID == EclipseImageViewerID.SingleImageViewer
                && EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.NormalScannedImages)
            {
                SingleImageViewerUI.UpdateUI_LoadNormalImageFile(GetPage(), true);
            }

            // Cropping is kept only in correction mode; choosing any other mode clears it.
            if (EclipseToolsManager.VrsViewMode != EclipseVrsViewMode.SingleCorrectionImages)
            {
                SingleImageViewerUI.ImageViewer_ClearCropping();
            }
            SingleImageViewerUI.UpdateUI_ScrollBar();
        }

        #region Batch viewer scroll bar navigation

        /// <summary>
        /// Go to an top slice.(Indexing mode)
        /// </summary>
        public void GoToTopInKFI()
        {
            // Check Jobs manager instance
            if (JobsManager.CurrentBatch == null || BatchScrollbarManager.TopButtonEnabled == false)
            {
                return;
            }

            // Moves only when the current document is not already the first one; with no current
            // document it also jumps to the first document.
            if (JobsManager.CurrentDocument == null ||
                JobsManager.CurrentBatch.FirstDocumentNumber != JobsManager.CurrentDocument.Number)
            {
                DiskDocument firstDoc = JobsManager.CurrentBatch.GetDocument(JobsManager.CurrentBatch.FirstDocumentNumber);
                if (firstDoc != null)
                {
                    GoToDocInKFI(firstDoc);
                }
            }
        }

        /// <summary>
        /// Go to an bottom slice.(Indexing mode)
        /// </summary>
        public void GoToBottomInKFI()
        {
            // Check Jobs manager instance
            if (JobsManager.CurrentBatch == null || BatchScrollbarManager.BottomButtonEnabled == false)
            {
                return;
            }

            // Same as GoToTopInKFI but for the last document of the batch.
            if (JobsManager.CurrentDocument == null ||
                JobsManager.CurrentBatch.LastDocumentNumber != JobsManager.CurrentDocument.Number)
            {
                DiskDocument lastDoc = JobsManager.CurrentBatch.GetDocument(JobsManager.CurrentBatch.LastDocumentNumber);
                if (lastDoc != null)
                {
                    GoToDocInKFI(lastDoc);
                }
            }
        }


        /// <summary>
        /// Go to an next slice.(Indexing mode)
        /// </summary>
        public void GoToNextDocInKFI()
        {
            // Check Jobs manager instance
            if (JobsManager.CurrentBatch == null || BatchScrollbarManager.NextDocButtonEnabled == false)
            {
                return;
            }

            // Next and previous need a current document to start from, unlike top and bottom.
            if (JobsManager.CurrentDocument == null)
            {
                return;
            }

            DiskDocument nextDoc = JobsManager.CurrentBatch.GetNextDocument(JobsManager.CurrentDocumentNumber);
            if (nextDoc != null)
            {
                GoToDocInKFI(nextDoc);
            }
        }

        /// <summary>
        /// Go to an previous slice.(Indexing mode)
        /// </summary>
        public void GoToPrevDocInKFI()
        {
            // Check Jobs manager instance
            if (JobsManager.CurrentBatch == null || BatchScrollbarManager.PrevDocButtonEnabled == false)
            {
                return;
            }

            if (JobsManager.CurrentDocument == null)
            {
                return;
            }

            DiskDocument previousDoc = JobsManager.CurrentBatch.GetPreviousDocument(JobsManager.CurrentDocumentNumber);
            if (previousDoc != null)
            {
                GoToDocInKFI(previousDoc);
            }
        }

        /// <summary>
        /// Shared by the KFI navigation methods. It moves to the target document and keeps the
        /// current index field's page when the document is long enough.
        /// </summary>
        private void GoToDocInKFI(DiskDocument documentToGo)
        {
            if (BatchScrollbarManager.JumpToDocButtonEnabled == false)
            {
                return;
            }

            // Page 0 is passed when there is no current index field, and also for an empty target
            // document.
            int nMovePage = 0;
            if (JobsManager.CurrentIndexField != null)
            {
                if (JobsManager.CurrentIndexField.OnPage <= documentToGo.PageCount)
                {
                    nMovePage = JobsManager.CurrentIndexField.OnPage;
                }
                else
                {
                    // Example: a field on page 3 with a two-page target document gives page 1, and
                    // with an empty target document gives 0.
                    nMovePage = documentToGo.PageCount > 0 ? 1 : 0;
                }
            }

            JobsManager.SetCurrent(documentToGo.Number, nMovePage);
        }

        /// <summary>
        /// Scrollbar buttons reuse the keyboard dispatcher, so the same permission and state checks
        /// apply.
        /// </summary>
        private void batchScrollbar_GoToNextPage(object sender, EventArgs e)
        {
            ExecuteCommand(EclipseShortcutKeysMappingAction.GoToNextPage);
        }

        private void batchScrollbar_GoToPrevPage(object sender, EventArgs e)
        {
            ExecuteCommand(EclipseShortcutKeysMappingAction.GoToPrevPage);
        }

        private void batchScrollbar_GoToTop(object sender, EventArgs e)
        {
            ExecuteCommand(EclipseShortcutKeysMappingAction.GoToTop);
        }

        private void batchScrollbar_GoToBottom(object sender, EventArgs e)
        {
            ExecuteCommand(EclipseShortcutKeysMappingAction.GoToBottom);
        }

        private void batchScrollbar_GoToNextDoc(object sender, EventArgs e)
        {
            ExecuteCommand(EclipseShortcutKeysMappingAction.GoToNextDoc);
        }

        private void batchScrollbar_GoToPrevDoc(object sender, EventArgs e)
        {
            ExecuteCommand(EclipseShortcutKeysMappingAction.GoToPrevDoc);
        }

        /// <summary>
        /// Maps the scrollbar value to a document and page through the batch. In Indexing mode, if
        /// the target is in another document, GoToPrevDoc or GoToNextDoc first steps one document
        /// in that direction, then MoveToPage goes to the exact page.
        /// </summary>
        private void batchScrollbar_ScrollPropertiesChanged(object sender, BatchViewerScrollbarManager.ScrollPropertiesChangedEventArgs e)
        {
            if (JobsManager.CurrentBatch != null)
            {
                PageID pageID = JobsManager.CurrentBatch.GetPageID(e.ScrollProperties.Value);

                if (m_viewersManager.WorkingMode == EclipseWorkingMode.Indexing)
                {
                    // Indexing mode expects a current document here. Its number is compared with
                    // the target's to choose the step direction.
                    int currentDocumentNumber = JobsManager.CurrentDocument.Number;

                    if (currentDocumentNumber > pageID.DocumentNumber)
                    {
                        ExecuteCommand(EclipseShortcutKeysMappingAction.GoToPrevDoc);
                    }
                    else if (currentDocumentNumber < pageID.DocumentNumber)
                    {
                        ExecuteCommand(EclipseShortcutKeysMappingAction.GoToNextDoc);
                    }
                }
                MoveToPage(pageID.DocumentNumber, pageID.PageNumber);
            }
        }

        /// <summary>
        /// The scrollbar's GoTo request opens the same dialog as the GoToForm shortcut.
        /// </summary>
        private void batchScrollbar_SetDocAndPage(object sender, EventArgs e)
        {
            ExecuteCommand(EclipseShortcutKeysMappingAction.GoToForm);
        }
        #endregion Batch viewer scroll bar navigation

        #region Go to form

        /// <summary>
        /// Shows the GoToForm.
        /// </summary>
        private void ShowGoToForm()
        {
            // Shows a modal dialog preset to the current document and page, then moves to the
            // chosen place. Nothing happens when jump-to-document is disabled.
            if (BatchScrollbarManager.JumpToDocButtonEnabled == false)
            {
                return;
            }
            using (GoToForm goToForm = new GoToForm())
            {
                // Read before the dialog opens and used to clamp the answer.
                int maxDocNumber = JobsManager.CurrentBatch.DocumentCount;
                goToForm.SetCurrentDocAndPage(JobsManager.CurrentDocumentNumber, JobsManager.CurrentPageNumber);

                DialogResult result = goToForm.ShowDialog(this.SingleImageViewerUI);
                if (result == DialogResult.OK)
                {
                    try
                    {
                        // Clamped into the range 1 to the document count: 0 or a negative number
                        // becomes 1, and 7 in a five-document batch becomes 5. It ends up 0 only
                        // when the batch has no documents and the entry is 1 or more, and then no
                        // move is made.
                        int doc = goToForm.m_Doc;
                        if (doc < 1)
                            doc = 1;
                        else if (doc > maxDocNumber)
                            doc = maxDocNumber;

                        int page = goToForm.m_Page;

                        if (doc != 0)
                        {
                            // page has been hopped
                            if (JobsManager.CurrentPageNumber != page || JobsManager.CurrentDocument.Number != doc)
                            {
                                // Cancel Cropping, if it is in edit mode
                                if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
                                {
                                    this.SingleImageViewerUI.ImageViewer.CancelCropping(false);
                                }
                            }

                            // In Indexing mode a change of document is first stepped through the
                            // document commands, as in the scrollbar handler, before the exact
                            // page is set.
                            if (m_viewersManager.WorkingMode == EclipseWorkingMode.Indexing)
                            {
                                int currentDocumentNumber = JobsManager.CurrentDocument.Number;

                                if (currentDocumentNumber > doc)
                                {
                                    ExecuteCommand(EclipseShortcutKeysMappingAction.GoToPrevDoc);
                                }
                                else if (currentDocumentNumber < doc)
                                {
                                    ExecuteCommand(EclipseShortcutKeysMappingAction.GoToNextDoc);
                                }

                            }

                            // A page of 0 selects the document as a whole rather than a page
                            // within it.
                            if (page != 0)
                            {
                                JobsManager.SetCurrentPage(new PageID(doc, page));
                            }
                            else
                            {
                                JobsManager.SetCurrentDocument(doc);
                            }
                        }
                    }
                    catch (EclipseException e)
                    {
                        // Navigation errors are logged and shown as a balloon on the ribbon form,
                        // not as a message box.
                        m_logManager.Log(this, e.Message, LogLevel2.Critical);
                        m_eclipseToolsManager.RibbonForm.ShowBalloonEx(e.Message, ToolTipLocation.TopCenter, PlaceID.None);
                    }
                }
            }
        }
        #endregion Go to form

       

        #region Single Image viewer UI event handler
        /// <summary>
        /// Mouse navigation is limited to the four page-wise actions; the control's other actions
        /// are ignored here.
        /// </summary>
        private void SingleImageViewerUI_MouseCommand(EclipseShortcutKeysMappingAction action)
        {
            switch (action)
            {
                case EclipseShortcutKeysMappingAction.GoToPrevPage:
                case EclipseShortcutKeysMappingAction.GoToNextWindowUp:
                case EclipseShortcutKeysMappingAction.GoToNextPage:
                case EclipseShortcutKeysMappingAction.GoToNextWindowDown:
                    ExecuteCommand(action);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// For GoToNextPage it moves straight to the next page. For PageDown and NextWindowDown it
        /// first scrolls one window within the page, moves on only when that scroll returns false,
        /// and then shows the new page from its top. Any other action returns without moving.
        /// </summary>
        private void GoToNextPage(EclipseShortcutKeysMappingAction shortcutKeysMappingAction)
        {
            if (BatchScrollbarManager.DownButtonEnabled == false)
            {
                return;
            }

            // Captured before the move so it can be compared afterwards to tell whether the page
            // really changed.
            DiskPage curPageBeforeMove = JobsManager.CurrentPage;
            if (IsPageNavigationAllow() == false)
            {
                return;
            }

            // A true result from MoveOneWindowVertical means the scroll stayed inside the page, so
            // the method ends without changing pages.
            switch (shortcutKeysMappingAction)
            {
                case EclipseShortcutKeysMappingAction.GoToNextPage:
                    break;
                case EclipseShortcutKeysMappingAction.GoToPageDown:
                case EclipseShortcutKeysMappingAction.GoToNextWindowDown:
                    //first scroll around the stationary image
                    bool moveOneWindow = this.SingleImageViewerUI.MoveOneWindowVertical(true);

                    if (moveOneWindow) //scroll only, don't hop to next page
                    {
                        return;
                    }
                    break;
                default:
                    return;
            };

            //must move to next page...
            bool ignoreInactive = (ViewersManager.WorkingMode != EclipseWorkingMode.Indexing);
            // Outside Indexing mode JobsManager is asked to ignore inactive pages; in Indexing
            // mode it is not.
            JobsManager.MoveToNextPage(ignoreInactive);
            DiskPage curPageAfterMove = JobsManager.CurrentPage;

            // Only window-wise moves reposition the new page; a plain next-page move leaves the
            // position to the control.
            switch (shortcutKeysMappingAction)
            {
                case EclipseShortcutKeysMappingAction.GoToNextPage:
                    break;
                case EclipseShortcutKeysMappingAction.GoToPageDown:
                case EclipseShortcutKeysMappingAction.GoToNextWindowDown:
                    //check if the next page is different...
                    if (curPageAfterMove != null && curPageBeforeMove != curPageAfterMove)
                    {
                        this.SingleImageViewerUI.MoveToTopOfPage();
                    }
                    break;
                default:
                    return;
            };
            // Cancel Cropping, if it is in edit mode
            if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
            {
                this.SingleImageViewerUI.ImageViewer.CancelCropping(false);
            }
        }

        /// <summary>
        /// Mirror of GoToNextPage. For PageUp and NextWindowUp it first scrolls up one window, and
        /// after reaching a different page it shows that page from its bottom.
        /// </summary>
        private void GoToPrevPage(EclipseShortcutKeysMappingAction shortcutKeysMappingAction)
        {
            if (BatchScrollbarManager.UpButtonEnabled == false)
            {
                return;
            }

            DiskPage curPageBeforeMove = JobsManager.CurrentPage;
            if (IsPageNavigationAllow() == false)
            {
                return;
            }
            switch (shortcutKeysMappingAction)
            {
                case EclipseShortcutKeysMappingAction.GoToPrevPage:
                    break;
                case EclipseShortcutKeysMappingAction.GoToPageUp:
                case EclipseShortcutKeysMappingAction.GoToNextWindowUp:
                    //first scroll around the stationary image
                    bool moveOneWindow = this.SingleImageViewerUI.MoveOneWindowVertical(false);

                    if (moveOneWindow) //scroll only, don't hop to previous page
                    {
                        return;
                    }
                    break;
                default:
                    return;
            };

            //must move to previous page...
            bool ignoreInactive = (ViewersManager.WorkingMode != EclipseWorkingMode.Indexing);
            JobsManager.MoveToPrevPage(ignoreInactive);
            DiskPage curPageAfterMove = JobsManager.CurrentPage;

            switch (shortcutKeysMappingAction)
            {
                case EclipseShortcutKeysMappingAction.GoToPrevPage:
                    break;
                case EclipseShortcutKeysMappingAction.GoToPageUp:
                case EclipseShortcutKeysMappingAction.GoToNextWindowUp:
                    //check if the previous page is different...
                    if (curPageAfterMove != null && curPageBeforeMove != curPageAfterMove)
                    {
                        //move to bottom of the new page
                        this.SingleImageViewerUI.MoveToBottomOfPage();
                    }
                    break;
                default:
                    return;
            };

            // Cancel Cropping, if it is in edit mode
            if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
            {
                this.SingleImageViewerUI.ImageViewer.CancelCropping(false);
            }
        }

        /// <summary>
        /// In Indexing mode the ribbon form performs the document move. Otherwise JobsManager moves
        /// to the top of the batch and, if the page changed, the view starts at its top-left
        /// corner. Cropping in progress is cancelled in both cases.
        /// </summary>
        public void GoToTop()
        {
            if (BatchScrollbarManager.TopButtonEnabled == false)
            {
                return;
            }
            if (m_viewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                m_eclipseToolsManager.RibbonForm.FirstDocument();
            }
            else
            {
                DiskPage firstPageBeforeMove = JobsManager.CurrentPage;
                JobsManager.MoveToTopOfBatch();
                DiskPage firstPageAfterMove = JobsManager.CurrentPage;
                if (firstPageAfterMove != null && firstPageBeforeMove != firstPageAfterMove)
                {
                    this.SingleImageViewerUI.MoveToTopLeftOfPage();
                }
            }

            // Cancel Cropping, if it is in edit mode
            if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
            {
                this.SingleImageViewerUI.ImageViewer.CancelCropping(false);
            }
        }

        /// <summary>
        /// Same pattern as GoToTop, going to the bottom of the batch; the new page is still shown
        /// from its top-left corner.
        /// </summary>
        public void GoToBottom()
        {
            if (BatchScrollbarManager.BottomButtonEnabled == false)
            {
                return;
            }
            if (m_viewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                m_eclipseToolsManager.RibbonForm.LastDocument();
            }
            else
            {
                DiskPage lastPageBeforeMove = JobsManager.CurrentPage;
                JobsManager.MoveToBottomOfBatch();
                DiskPage lastPageAfterMove = JobsManager.CurrentPage;
                if (lastPageAfterMove != null && lastPageBeforeMove != lastPageAfterMove)
                {
                    this.SingleImageViewerUI.MoveToTopLeftOfPage();
                }
            }

            // Cancel Cropping, if it is in edit mode
            if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
            {
                this.SingleImageViewerUI.ImageViewer.CancelCropping(false);
            }
        }

        /// <summary>
        /// Same pattern as GoToTop, stepping to the next document.
        /// </summary>
        public void GoToNextDoc()
        {
            if (BatchScrollbarManager.NextDocButtonEnabled == false)
            {
                return;
            }
            if (m_viewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                m_eclipseToolsManager.RibbonForm.NextDocument();
            }
            else
            {
                DiskPage firstPageBeforeMove = JobsManager.CurrentPage;
                JobsManager.MoveToNextDoc();
                DiskPage firstPageAfterMove = JobsManager.CurrentPage;
                if (firstPageAfterMove != null && firstPageBeforeMove != firstPageAfterMove)
                {
                    this.SingleImageViewerUI.MoveToTopLeftOfPage();
                }
            }

            // Cancel Cropping, if it is in edit mode
            if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
            {
                this.SingleImageViewerUI.ImageViewer.CancelCropping(false);
            }
        }

        /// <summary>
        /// Same pattern as GoToTop, stepping to the previous document.
        /// </summary>
        public void GoToPrevDoc()
        {
            if (BatchScrollbarManager.PrevDocButtonEnabled == false)
            {
                return;
            }
            if (m_viewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                m_eclipseToolsManager.RibbonForm.PreviousDocument();
            }
            else
            {
                DiskPage firstPageBeforeMove = JobsManager.CurrentPage;
                JobsManager.MoveToPrevDoc();
                DiskPage firstPageAfterMove = JobsManager.CurrentPage;
                if (firstPageAfterMove != null && firstPageBeforeMove != firstPageAfterMove)
                {
                    this.SingleImageViewerUI.MoveToTopLeftOfPage();
                }
            }

            // Cancel Cropping, if it is in edit mode
            if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
            {
                this.SingleImageViewerUI.ImageViewer.CancelCropping(false);
            }
        }

        /// <summary>
        /// Unlike the batch and document-step methods, this method and GoToEndofDocument check no
        /// scrollbar button state and behave the same in every working mode.
        /// </summary>
        private void GoToBeginningofDocument()
        {
            DiskPage firstPageBeforeMove = JobsManager.CurrentPage;
            JobsManager.MoveToTopOfDoc();
            DiskPage firstPageAfterMove = JobsManager.CurrentPage;
            if (firstPageAfterMove != null && firstPageBeforeMove != firstPageAfterMove)
            {
                this.SingleImageViewerUI.MoveToTopLeftOfPage();
            }
            // Cancel Cropping, if it is in edit mode
            if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
            {
                this.SingleImageViewerUI.ImageViewer.CancelCropping(false);
            }
        }

        /// <summary>
        /// The last page is shown from its top-left corner too.
        /// </summary>
        private void GoToEndofDocument()
        {
            DiskPage firstPageBeforeMove = JobsManager.CurrentPage;
            JobsManager.MoveToBottomOfDoc();
            DiskPage firstPageAfterMove = JobsManager.CurrentPage;
            if (firstPageAfterMove != null && firstPageBeforeMove != firstPageAfterMove)
            {
                this.SingleImageViewerUI.MoveToTopLeftOfPage();
            }
            // Cancel Cropping, if it is in edit mode
            if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
            {
                this.SingleImageViewerUI.ImageViewer.CancelCropping(false);
            }
        }
        #endregion Single Image viewer UI event handler

        /// <summary>
        /// Makes sure a page is current. With none, Indexing mode goes to the current index field's
        /// page, in the current document or else in the last document of the batch, falling back to
        /// the last page when that document is too short. Other modes go to the last page of the
        /// document or of the batch. If a page is already current, it moves there again, which
        /// cancels cropping.
        /// </summary>
        internal void ChecktoSetCurrentPage()
        {
            if (JobsManager.CurrentPage == null)
            {
                if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
                {

                    if (JobsManager.CurrentDocument != null)
                    {
                        // Dereferences the current index field, so Indexing mode requires one.
                        if (JobsManager.CurrentIndexField.OnPage <= JobsManager.CurrentDocument.PageCount)
                        {
                            JobsManager.MoveToPage(JobsManager.CurrentDocumentNumber, JobsManager.CurrentIndexField.OnPage);
                        }
                        else
                        {
                            JobsManager.MoveToLastPageOfDoc(true);
                        }
                    }
                    else if (JobsManager.CurrentBatch != null)
                    {
                        // Example: a field on page 4 and a last document of 3 pages moves to the
                        // last page of the batch instead.
                        DiskDocument lastDocument = JobsManager.CurrentBatch.GetDocument(JobsManager.CurrentBatch.LastDocumentNumber);
                        if (JobsManager.CurrentIndexField.OnPage <= lastDocument.PageCount)
                        {
                            JobsManager.MoveToPage(JobsManager.CurrentBatch.LastDocumentNumber, JobsManager.CurrentIndexField.OnPage);
                        }
                        else
                        {
                            JobsManager.MoveToLastPageOfBatch(true);
                        }
                    }
                }
                else
                {
                    if (JobsManager.CurrentDocument != null)
                    {
                        JobsManager.MoveToLastPageOfDoc(true);
                    }
                    else if (JobsManager.CurrentBatch != null)
                    {
                        JobsManager.MoveToLastPageOfBatch(true);
                    }
                }
            }
            else
            {
                MoveToPage(JobsManager.CurrentDocumentNumber, JobsManager.CurrentPageNumber);
            }
        }

        /// <summary>
        /// Fills a resource format with document number, batch document count, page number and
        /// document page count, then the document number again. Without a page the shorter format
        /// is used, and with neither page nor document the result is empty.
        /// </summary>
        private string Calc_CurrentDocumentAndPageTitle()
        {
            string sTitle = string.Empty;
            DiskPage curPage = JobsManager.CurrentPage;
            DiskDocument curDoc = JobsManager.CurrentDocument;
            if (curPage != null)
            {
                // The counts come from the page's own document and batch, while the document
                // number comes from JobsManager.CurrentDocument, which must be non-null whenever a
                // page is current.
                sTitle = string.Format(Resources.SIVM_ImageTitleFormat,
                                       curDoc.Number, curPage.OfDocument.OfBatch.Documents.Count,
                                       curPage.Number, curPage.OfDocument.Pages.Count, curDoc.Number);
                return sTitle;
            }
            if (curDoc != null)
            {
                sTitle = string.Format(Resources.SIVM_ImageTitleFormatWithoutImages,
                                       curDoc.Number, curDoc.OfBatch.Documents.Count, curDoc.Number);
                return sTitle;
            }
            return sTitle;
        }

        /// <summary>
        /// Appends the values of fields flagged ShowInDocTitle. The first flagged field uses the
        /// first-value format with a space, its label and its value; later ones use the next-value
        /// format. Fields are walked by position up to the document's IndexDataCount, pairing the
        /// job's field i with the document's value i.
        /// </summary>
        private string Calc_ShowInDocumentTitleIndexValues()
        {
            string sAdditionalText = string.Empty;
            if (JobsManager.CurrentJob != null && JobsManager.CurrentDocument != null)
            {
                int index = 0;
                for (int i = 0; i < JobsManager.CurrentDocument.IndexDataCount; ++i)
                {
                    IndexField indexField = JobsManager.CurrentJob.IndexFields[i];
                    string sFormat = Resources.SIVM_ShowFirstIndexValueInDocumentTitleFormat;
                    if (indexField.ShowInDocTitle)
                    {
                        index++;
                        // Thick clients read the value by position; other role types look it up by
                        // the field's Id.
                        string value = m_appSettingsManager.RoleType == RoleType.ThickClient
                        ? JobsManager.CurrentDocument.GetIndexDataValue(i)
                        : JobsManager.CurrentDocument.GetIndexValueData(indexField.Id).Value;

                        // A null value adds nothing, yet the field has already been counted. So if
                        // the first flagged field has no value, the next flagged one is written
                        // with the next-value format.
                        if (value != null)
                        {
                            if (1 == index)
                            {
                                sFormat = string.Format(sFormat, " ", indexField.Label, value);
                                sAdditionalText += sFormat;
                            }
                            else if (1 < index)
                            {
                                string strFormat = Resources.SIVM_ShowNextIndexValueInDocumentTitleFormat;
                                strFormat = string.Format(strFormat, indexField.Label, value);
                                sAdditionalText += strFormat;
                            }
                        }
                    }
                }
            }
            return sAdditionalText;
        }

        /// <summary>
        /// Picks the Page to show for the current VRS mode. Preview mode uses the scan settings
        /// output page when the status is TargetPage or LastPageScanned, correction mode uses the
        /// corrections output page only for TargetPage, and every other mode uses the current job
        /// page. The result is null when no batch is open or the status yields no page.
        /// </summary>
        internal Page GetPage()
        {
            if (JobsManager.CurrentBatch == null)
            {
                return null;
            }

            Page page = null;

            switch (EclipseToolsManager.VrsViewMode)
            {
                case EclipseVrsViewMode.SinglePreviewImages:
                    switch (EScanSettingsManager.VrsImageManager.ImageStatus)
                    {
                        case Toolkit.ImageStatus.TargetPage:
                            page = EScanSettingsManager.VrsImageManager.OutputPage;
                            break;

                        case Toolkit.ImageStatus.LastPageScanned:
                            page = EScanSettingsManager.VrsImageManager.OutputPage;
                            break;
                    }
                    break;

                case EclipseVrsViewMode.SingleCorrectionImages:
                    Toolkit.ImageStatus status = ECorrectionsManager.VrsImageManager.ImageStatus;
                    if (status == Toolkit.ImageStatus.TargetPage)
                    {
                        page = ECorrectionsManager.VrsImageManager.OutputPage;
                    }
                    break;

                default:
                    if (JobsManager.CurrentPage != null)
                    {
                        page = JobsManager.CurrentPage.Page;
                    }
                    break;
            }
            return page;
        }

        /// <summary>
        /// Side text read straight from the page's own type; a null page or an unknown type gives
        /// empty text.
        /// </summary>
        internal string Calc_PreviewPageSide(Page page)
        {
            if (page == null)
            {
                return string.Empty;
            }

            if (page.TypeOf == Page.Type.Unknown)
            {
                return string.Empty;
            }

            Page.Type pageSideType = page.TypeOf;
            string pageSide = GetSideFrom(pageSideType);

            return pageSide;
        }

        /// <summary>
        /// Correction pages use the same side calculation as normal pages.
        /// </summary>
        internal string Calc_CorrectionPageSide(Page page)
        {
            return Calc_NormalPageSide(page);
        }

        /// <summary>
        /// Asks the batch to compute the side from the document and page numbers instead of
        /// trusting the page's type. The page's Tag must hold a DiskPage, or ArgumentException is
        /// thrown. That page must belong to a document within a batch, or InvalidOperationException
        /// is thrown. CalcPageSideInfo must return 0; any other result becomes ArgumentException.
        /// </summary>
        internal string Calc_NormalPageSide(Page page)
        {
            if (page == null)
            {
                return string.Empty;
            }

            if (page.TypeOf == Page.Type.Unknown)
            {
                return string.Empty;
            }
            //using JobManager, let's try to find the page side from the tag
            if (null == page.Tag ||
                !(page.Tag is DiskPage))
            {
                throw new System.ArgumentException();
            }

            Page.Type pageSideType;
            DiskPage dp = page.Tag as DiskPage;
            if (dp.OfDocument == null || dp.OfDocument.OfBatch == null)
            {
                throw new System.InvalidOperationException();
            }

            Page.Type pageSideTypeDoubleCheck;
            if (dp.OfDocument.OfBatch.CalcPageSideInfo(dp.OfDocument.Number, dp.Number, out pageSideTypeDoubleCheck) == 0)
            {
                pageSideType = pageSideTypeDoubleCheck;
            }
            else
            {
                throw new System.ArgumentException();
            }
            string pageSide = GetSideFrom(pageSideType);

            return pageSide;
        }

        /// <summary>
        /// Anything other than FrontSide is reported as the back side; the callers filter out
        /// Unknown before calling.
        /// </summary>
        private string GetSideFrom(Page.Type pageSide)
        {
            if (pageSide == Page.Type.FrontSide)
            {
                return Resources.SIVM_Title_FrontSide;
            }
            else
            {
                return Resources.SIVM_Title_BackSide;
            }
        }

        internal string Calc_PageSize(Page page)
        {
            if ((page != null) && (page.OutputImage != null) && (File.Exists(page.OutputImage.Filename)))
            {
                FileInfo fileInfo = new FileInfo(page.OutputImage.Filename);
                // Size in whole kilobytes by integer division: 1536 bytes shows as 1 and 1023
                // bytes as 0. A missing file or a missing output image gives empty text.
                return string.Format(Resources.PreviewImageViewerTitleBar_FileSizeFormat, fileInfo.Length / 1024);
            }
            return string.Empty;
        }

        /// <summary>
        /// Title for the scan preview, chosen by image status. Statuses without a case give empty
        /// text, and statuses tied to a page add the position text in parentheses.
        /// </summary>
        internal string Calc_PreviewImageTitle(Page page, Toolkit.ImageStatus imageStatus)
        {
            string textTitleFormat = string.Empty;

            switch (imageStatus)
            {
                case Toolkit.ImageStatus.Disabled:
                    textTitleFormat += EScanSettingsManager.DisabledMessage;
                    break;

                case Toolkit.ImageStatus.TargetPage:
                    // "Image: (page / total @ doc / total)"
                    textTitleFormat += Calc_CurrentDocumentAndPageTitle();
                    break;

                case Toolkit.ImageStatus.LastPageScanned:
                    textTitleFormat += Resources.SIVM_LastPageScanned;
                    break;

                case Toolkit.ImageStatus.NoPageProvided:
                case Toolkit.ImageStatus.NoImageInScanner:
                    textTitleFormat += Resources.SIVM_ScanTestPage;
                    break;
                case Toolkit.ImageStatus.NoRawImageInPage:
                    textTitleFormat += Resources.SIVM_NoRawImage + " (" + Calc_CurrentDocumentAndPageTitle() + ")";
                    break;
                case Toolkit.ImageStatus.NoRawColorForOutputColor:
                    textTitleFormat += Resources.SIVM_CannotConvertRawImageToTheSelectedColor + " (" + Calc_CurrentDocumentAndPageTitle() + ")";
                    break;
            }
            return textTitleFormat;
        }

        /// <summary>
        /// Correction title: a fixed prefix, then the status text, then the file size and the page
        /// side, each joined with the hyphen format when present, and finally any index values
        /// shown in titles.
        /// </summary>
        internal string Calc_CorrectionImageTitle(Page page, Toolkit.ImageStatus imageStatus)
        {
            string textTitleFormat = Resources.SIVM_VrsCorrectionsTitlePrefix;
            switch (imageStatus)
            {
                case Toolkit.ImageStatus.Disabled:
                    textTitleFormat += ECorrectionsManager.DisabledMessage;
                    break;

                case Toolkit.ImageStatus.TargetPage:
                    // "Image: (page / total @ doc / total)"
                    textTitleFormat += Calc_CurrentDocumentAndPageTitle();
                    break;

                case Toolkit.ImageStatus.NoPageProvided:
                    textTitleFormat += Resources.SIVM_NoCurrentImageToCorrect;
                    break;
                case Toolkit.ImageStatus.NoRawImageInPage:
                    textTitleFormat += Resources.SIVM_NoRawImage + " (" + Calc_CurrentDocumentAndPageTitle() + ")";
                    break;

                case Toolkit.ImageStatus.NoRawColorForOutputColor:
                    textTitleFormat += Resources.SIVM_CannotConvertRawImageToTheSelectedColor + " (" + Calc_CurrentDocumentAndPageTitle() + ")";
                    break;
            }

            // The file size needs the file on disk, but the side is added whenever an output image
            // exists. Calc_CorrectionPageSide throws when the page's Tag is not a DiskPage.
            if ((page != null) && (page.OutputImage != null))
            {
                if (File.Exists(page.OutputImage.Filename))
                {
                    string fileSize = Calc_PageSize(page);
                    if (fileSize != string.Empty)
                        textTitleFormat = string.Format(Resources.SIVM_Title_HyphenFormat, textTitleFormat, fileSize);
                }

                // read page side information and record it into textTitleFormat
                string side = Calc_CorrectionPageSide(page);
                if (side != string.Empty)
                {
                    textTitleFormat = string.Format(Resources.SIVM_Title_HyphenFormat, textTitleFormat, side);
                }
            }

            textTitleFormat += Calc_ShowInDocumentTitleIndexValues();
            return textTitleFormat;
        }

        /// <summary>
        /// Normal title: the position text, or a document-only or no-document text, followed by
        /// file size, side and index values as in the correction title. Here the side comes from
        /// the page's own type, not from the batch.
        /// </summary>
        internal string Calc_NormalImageTitle(Page page)
        {
            string textTitleFormat;
            if (JobsManager.CurrentDocument == null)
            {
                textTitleFormat = string.Format(Resources.SIVM_ImageTitleFormatWithoutDocument);
            }
            else if (JobsManager.CurrentPage == null)
            {
                textTitleFormat = string.Format(Resources.SIVM_ImageTitleFormatWithoutImages, JobsManager.CurrentDocument.Number);
            }
            else
            {
                // "Image: (page / total @ doc / total)"
                textTitleFormat = Calc_CurrentDocumentAndPageTitle();
            }

            if ((page != null) && (page.OutputImage != null))
            {
                if (File.Exists(page.OutputImage.Filename))
                {
                    string fileSize = Calc_PageSize(page);

                    if (fileSize != string.Empty)
                        textTitleFormat = string.Format(Resources.SIVM_Title_HyphenFormat, textTitleFormat, fileSize);
                }

                string side = Calc_PreviewPageSide(page);
                if (side != string.Empty)
                {
                    textTitleFormat = string.Format(Resources.SIVM_Title_HyphenFormat, textTitleFormat, side);
                }
            }

            textTitleFormat += Calc_ShowInDocumentTitleIndexValues();
            return textTitleFormat;
        }

        internal string GetFilePath(Page page)
        {
            if (null == page)
            {
                return string.Empty;
            }
            return page.OutputImage.Filename;
        }

        /// <summary>
        /// Preview tooltip with colour mode, pixel size, file size in kilobytes, the file's
        /// creation time and the barcode count. It is empty when there is no page or no output
        /// image.
        /// </summary>
        internal string Calc_PreviewPageToolTip(Page page)
        {
            if (page == null || page.OutputImage == null)
            {
                return string.Empty;
            }

            String sColorMode = GetColorModeFrom(page.OutputImage.ColorMode);
            FileInfo fileInfo = new FileInfo(page.OutputImage.Filename);
            string dateInfo = fileInfo.CreationTime.ToString();
            string tip = string.Format(Resources.SIVM_ImageToolTip,
                                            sColorMode,
                                            page.OutputImage.SizeInPixels.Width, page.OutputImage.SizeInPixels.Height,
                                            fileInfo.Length / 1024, dateInfo,
                                            page.VrsResults.BarcodeNumFound);
            return tip;
        }

        internal string Calc_CorrectionPageToolTip(Page page)
        {
            return Calc_NormalPageToolTip(page);
        }

        /// <summary>
        /// Normal tooltip with the same fields as the preview tooltip, but the time is the
        /// DiskPage's creation time, and a Tag that is not a DiskPage raises ArgumentException. A
        /// status line and an input-file line are put in front, each followed by a blank line; the
        /// input file is added last, so it ends up on top.
        /// </summary>
        internal string Calc_NormalPageToolTip(Page page)
        {
            if (page == null)
            {
                return string.Empty;
            }

            String sColorMode = GetColorModeFrom(page.OutputImage.ColorMode);
            FileInfo fileInfo = new FileInfo(page.OutputImage.Filename);
            if (null == page.Tag ||
                !(page.Tag is DiskPage))
            {
                throw new System.ArgumentException();
            }

            string dateInfo, tip;
            DiskPage dp = page.Tag as DiskPage;
            dateInfo = dp.CreationDateTime.ToString();
            tip = string.Format(Resources.SIVM_ImageToolTip,
                                            sColorMode,
                                            page.OutputImage.SizeInPixels.Width, page.OutputImage.SizeInPixels.Height,
                                            fileInfo.Length / 1024, dateInfo,
                                            page.VrsResults.BarcodeNumFound);
            if (page != null && !string.IsNullOrEmpty(page.StatusMessage))
            {
                tip = string.Format(Resources.SIVM_ImageToolTipStatus, page.Status,
                                            page.StatusMessage) + "\r\n\r\n" + tip;
            }
            
            if (page != null && !string.IsNullOrEmpty(page.InputFilePath))
            {
                // Example: page 2 of a five-page input file named scan.tif gives "scan.tif - 2 /
                // 5" as the first line.
                tip = string.Format("{0} - {1} / {2}", Path.GetFileName(page.InputFilePath),
                                             page.InputFilePageNumber, page.InputFilePageCount) + "\r\n\r\n" + tip;
            }
            return tip;
        }

        /// <summary>
        /// Colour modes without a case give empty text.
        /// </summary>
        private string GetColorModeFrom(Toolkit.ColorMode colorMode)
        {
            string result;
            switch (colorMode)
            {
                case Toolkit.ColorMode.BW:
                    result = Resources.SIVM_ColorModeBW;
                    break;

                case Toolkit.ColorMode.Grayscale:
                    result = Resources.SIVM_ColorModeGray;
                    break;

                case Toolkit.ColorMode.Color:
                    result = Resources.SIVM_ColorModeColor;
                    break;

                default:
                    result = string.Empty;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Page movement needs a job and a batch with at least one document or page. It is refused
        /// in preview mode when UseHVRS is on.
        /// </summary>
        internal bool IsPageNavigationAllow()
        {
            if (JobsManager.CurrentJob == null)
            {
                return false;
            }

            // Documents and pages are added together, so a batch with documents but no pages still
            // allows navigation.
            if (JobsManager.CurrentBatch == null ||
                ((JobsManager.CurrentBatch.DocumentCount + JobsManager.CurrentBatch.PageCount) == 0))
            {
                return false;
            }

            if (EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.SinglePreviewImages
                && EScanSettingsManager.UseHVRS.Value)
            {
                return false;
            }

            return true;
        }

        public void SetTooltipInitialDelayOneTime(int nInitialDelay)
        {
            this.SingleImageViewerUI.SetTooltipInitialDelayOneTime(nInitialDelay);
        }


        #region viewerUI Handler

        /// <summary>
        /// Moves made through this helper also cancel any crop in progress after the move.
        /// </summary>
        private void MoveToPage(int documentNumber, int pageNumber)
        {
            JobsManager.MoveToPage(documentNumber, pageNumber);
            // Cancel Cropping, if it is in edit mode
            if (this.SingleImageViewerUI.ViewMode == EclipseImageViewModes.Crop)
            {
                this.SingleImageViewerUI.ImageViewer.CancelCropping(false);
            }
        }

        /// <summary>
        /// After a deletion the viewer stays near the gap. It moves to the first page number listed
        /// for the current document and, if no page is current afterwards, to the page before it.
        /// Example: deleting pages 4 and 5 of a five-page document tries page 4, finds none, and
        /// settles on page 3. Nothing happens while the viewer is hidden.
        /// </summary>
        private void JobsManager_PagesDeleted(object sender, PagesDeletedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired == true)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<PagesDeletedEventArgs>(JobsManager_PagesDeleted), new object[] { sender, e });
                return;
            }

            if (this.ImageViewerUI.Visible == false)
            {
                return;
            }

            // Requires a current document and an entry for it in e.Pages.
            int docNum = JobsManager.CurrentDocument.Number;
            MoveToPage(docNum, e.Pages[docNum][0]);
            if (JobsManager.CurrentPage == null)
            {
                MoveToPage(JobsManager.CurrentDocument.Number, e.Pages[docNum][0] - 1);
            }
        }

        /// <summary>
        /// Zones are refreshed in Indexing mode and barcode zones every time, even when this viewer
        /// is not current. The image and scrollbar update only for the current viewer, and only
        /// normal mode loads the page image here.
        /// </summary>
        private void JobsManager_CurrentPageChanged(object sender, EventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired == true)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler(JobsManager_CurrentPageChanged), new object[] { sender, e });
                return;

            }
            if (m_viewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                UpdateImageViewerZones();
            }
            UpdateBarcodeZones();

            if (ViewersManager.CurrentImageViewerID != EclipseImageViewerID.SingleImageViewer)
            {
                return;
            }

            if (EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.NormalScannedImages)
            {
                SingleImageViewerUI.UpdateUI_LoadNormalImageFile(GetPage(), true);
            }

            SingleImageViewerUI.UpdateUI_ScrollBar();
        }

        /// <summary>
        /// Reloads the image only when the update is for the displayed page and comes from a source
        /// the current VRS mode shows. Corrections output counts only in correction mode,
        /// background corrections in normal or correction mode, and any other source in any mode.
        /// </summary>
        private void JobsManager_ImageUpdated(object sender, JobImageUpdatedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired == true)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<JobImageUpdatedEventArgs>(JobsManager_ImageUpdated), new object[] { sender, e });
                return;
            }

            // Zones and barcodes are recomputed for the updated page even when this viewer is not
            // current.
            if (ViewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                JobsManager.UpdateCurrentDocumentZones(e.PageID.PageNumber);
                UpdateBarcodeZones();
            }

            if (ViewersManager.CurrentImageViewerID != EclipseImageViewerID.SingleImageViewer)
            {
                return;
            }

            if (e.ImageUpdatedEventArgs.ECGMID == ECGMIDs.ECorrectionsManager
                && EclipseToolsManager.VrsViewMode != EclipseVrsViewMode.SingleCorrectionImages)
            {
                return;
            }

            if (e.ImageUpdatedEventArgs.ECGMID == ECGMIDs.EBackgroundCorrectionsManager
                && EclipseToolsManager.VrsViewMode != EclipseVrsViewMode.NormalScannedImages
                && EclipseToolsManager.VrsViewMode != EclipseVrsViewMode.SingleCorrectionImages)
            {
                return;
            }

            int currentDocNum = JobsManager.CurrentDocumentNumber;
            int currentPageNum = JobsManager.CurrentPageNumber;

            // Updates for other pages are dropped, after the zone refresh above has already run.
            if (e.PageID.DocumentNumber != currentDocNum || e.PageID.PageNumber != currentPageNum)
            {
                return;
            }

            Page page = null;
            if (JobsManager.CurrentDocument != null)
            {
                DiskPage curPage = JobsManager.CurrentDocument.GetPage(currentPageNum);
                if (curPage != null)
                {
                    page = curPage.Page;
                }
            }

            if (EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.SingleCorrectionImages)
            {
                try
                {
                    this.SingleImageViewerUI.UpdateUI_LoadCorrectionImageFile(page, true);
                }
                finally
                {
                    // Runs even if loading throws. When the control still shows a correction
                    // image, its ImageInfo is rebuilt with the same file path and mode and false
                    // for the two other arguments.
                    if (this.SingleImageViewerUI.ImageViewer.ImageInfo.VrsViewMode == EclipseVrsViewMode.SingleCorrectionImages)
                        this.SingleImageViewerUI.ImageViewer.ImageInfo = new ImageInfo(this.SingleImageViewerUI.ImageViewer.ImageInfo.FilePath, false, this.SingleImageViewerUI.ImageViewer.ImageInfo.VrsViewMode, false);
                }
            }
            else
            {
                this.SingleImageViewerUI.UpdateUI_LoadNormalImageFile(page, true);
            }

            if (m_viewersManager.WorkingMode == EclipseWorkingMode.Indexing)
            {
                UpdateImageViewerZones();
            }
        }

        /// <summary>
        /// Preview images are shown only when this viewer is current and in preview mode. The
        /// shared PageBlankState is set from the page, and to NotAvailable when there is no page.
        /// </summary>
        private void JobsManager_PreviewImageUpdated(object sender, ImageUpdatedEventArgs e)
        {
            if (this.SingleImageViewerUI.InvokeRequired == true)
            {
                this.SingleImageViewerUI.Invoke(new EventHandler<ImageUpdatedEventArgs>(JobsManager_PreviewImageUpdated), new object[] { sender, e });
                return;
            }

            if (ViewersManager.CurrentImageViewerID != EclipseImageViewerID.SingleImageViewer ||
                EclipseToolsManager.VrsViewMode != EclipseVrsViewMode.SinglePreviewImages)
            {
                return;
            }
            try
            {
                if (this.SingleImageViewerUI.Visible)
                {
                    Page page = e.Page;
                    if (null == page)
                    {
                        PageBlankState = PageBlankStateType.NotAvailable;
                    }
                    else
                    {
                        PageBlankState = (page.IsBlank ? SingleImageViewerManager.PageBlankStateType.Blank : SingleImageViewerManager.PageBlankStateType.NotBlank);
                    }
                    this.SingleImageViewerUI.UpdateUI_LoadPreviewImageFile(page, true);
                }
            }
            finally
            {
                // As in JobsManager_ImageUpdated, the preview ImageInfo is rebuilt with its path
                // and mode and false for the two other arguments, even if the viewer was hidden or
                // loading threw.
                if (this.SingleImageViewerUI.ImageViewer.ImageInfo.VrsViewMode == EclipseVrsViewMode.SinglePreviewImages)
                    this.SingleImageViewerUI.ImageViewer.ImageInfo = new ImageInfo(this.SingleImageViewerUI.ImageViewer.ImageInfo.FilePath, false, this.SingleImageViewerUI.ImageViewer.ImageInfo.VrsViewMode, false);
            }
        }
        #endregion viewerUI Handler

        #region Start/Stop of updating UI

        /// <summary>
        /// OptimizedPaint is switched on around the base call, with a control Update before and
        /// after it. The finally block switches it off again even if the base method throws.
        /// </summary>
        public override void EnableView()
        {
            this.SingleImageViewerUI.ImageViewer.Update();
            this.SingleImageViewerUI.ImageViewer.OptimizedPaint = true;
            try
            {
                base.EnableView();
                this.SingleImageViewerUI.ImageViewer.Update();
            }
            finally
            {
                this.SingleImageViewerUI.ImageViewer.OptimizedPaint = false;
            }
        }

        /// <summary>
        /// Same wrapping as EnableView, around the base DisableView.
        /// </summary>
        public override void DisableView()
        {
            this.SingleImageViewerUI.ImageViewer.Update();
            this.SingleImageViewerUI.ImageViewer.OptimizedPaint = true;
            try
            {
                base.DisableView();
                this.SingleImageViewerUI.ImageViewer.Update();
            }
            finally
            {
                this.SingleImageViewerUI.ImageViewer.OptimizedPaint = false;
            }
        }

        /// <summary>
        /// Nothing is shown directly here. When the control is hidden, a ShowView request is queued
        /// on it to run when the application is idle; a visible viewer is left as it is.
        /// </summary>
        public override void ShowView()
        {
            if (this.SingleImageViewerUI.Visible == false)
            {
                SingleImageViewerUI.Request_UpdateUIOnApplicationIdle(UpdateUIRequest.ShowView);
            }
        }

        /// <summary>
        /// The pending request is dropped when another viewer is current. Requests at or above
        /// UpdateViewMode in the enum order run through the control's optimized path. Lower ones
        /// are cleared, and the base class shows the view if it is hidden.
        /// </summary>
        private void ImageViewer_RequestShowView(object sender, EventArgs e)
        {
            if (ViewersManager.CurrentImageViewerID != EclipseImageViewerID.SingleImageViewer)
            {
                this.SingleImageViewerUI.ImageViewer.OptimizedUpdateUIRequest = UpdateUIRequest.None;
                return;
            }
            if (this.SingleImageViewerUI.ImageViewer.OptimizedUpdateUIRequest >= UpdateUIRequest.UpdateViewMode)
            {
                this.SingleImageViewerUI.ImageViewer.ExectueOptimizedUpdateUIRequest();
            }
            else
            {
                this.SingleImageViewerUI.ImageViewer.OptimizedUpdateUIRequest = UpdateUIRequest.None;
                if (this.SingleImageViewerUI.Visible == false)
                {
                    base.ShowView();
                }
            }
        }
        #endregion Start/Stop of updating UI

        #region helper functions

        /// <summary>
        /// At most one VRS manager is made visible, the one matching the VRS view mode, and only
        /// while the control itself is visible. Normal mode hides both.
        /// </summary>
        internal void Vrs_ChecktoVisibleVrs()
        {
            if (EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.SinglePreviewImages)
            {
                EScanSettingsManager.SetVisible(this.SingleImageViewerUI.Visible);
                ECorrectionsManager.SetVisible(false);
            }
            else if (EclipseToolsManager.VrsViewMode == EclipseVrsViewMode.SingleCorrectionImages)
            {
                EScanSettingsManager.SetVisible(false);
                ECorrectionsManager.SetVisible(this.SingleImageViewerUI.Visible);
            }
            else
            {
                EScanSettingsManager.SetVisible(false);
                ECorrectionsManager.SetVisible(false);
            }
        }

        /// <summary>
        /// Sends every index field's zone to the control with its user-defined, visible-on-page and
        /// confidence flags. With no current document the zone is Rectangle.Empty, and null entries
        /// in the list are skipped.
        /// </summary>
        private void UpdateImageViewerZones()
        {
            if (m_jobsManager == null || m_jobsManager.IndexFieldsList == null || m_jobsManager.IndexFieldsList.Length < 0)
            {
                return;
            }

            for (int i = 0; i < m_jobsManager.IndexFieldsList.Length; i++)
            {
                if (m_jobsManager.IndexFieldsList[i] != null)
                {
                    Guid idfUniqueIdentifier = m_jobsManager.IndexFieldsList[i].Id;
                    Rectangle zone = Rectangle.Empty;
                    if (m_jobsManager.CurrentDocument != null)
                    {
                        zone = m_jobsManager.CurrentDocument.GetIndexAdjustedZone(idfUniqueIdentifier);
                    }
                    bool bIsUserDefined = m_jobsManager.IsUserDefinedZone(idfUniqueIdentifier);
                    bool bIsVisible = m_jobsManager.IsIndexFieldZoneVisibleOnCurrentPage(idfUniqueIdentifier);
                    bool bIsConfidence = m_jobsManager.IsPassedConfidenceOnCurrentPage(idfUniqueIdentifier);

                    SingleImageViewerUI.ImageViewer.SetZone(idfUniqueIdentifier, zone, bIsUserDefined, bIsVisible, bIsConfidence);
                }
            }
        }

        /// <summary>
        /// Refreshes only the current index field's zone and flags; it is used when just that
        /// field's zone or page changed.
        /// </summary>
        private void UpdateImageViewerCurrentZone()
        {
            if (m_jobsManager == null || m_jobsManager.CurrentIndexField == null)
            {
                return;
            }

            Rectangle zone = Rectangle.Empty;

            if (m_jobsManager.CurrentDocument != null)
            {
                zone = m_jobsManager.CurrentDocument.GetIndexAdjustedZone(m_jobsManager.CurrentIndexField.Id);
            }

            bool bIsUserDefined = m_jobsManager.IsUserDefinedZone(m_jobsManager.CurrentIndexField.Id);
            bool bIsVisible = m_jobsManager.IsIndexFieldZoneVisibleOnCurrentPage(m_jobsManager.CurrentIndexField.Id);
            bool bIsConfidence = m_jobsManager.IsPassedConfidenceOnCurrentPage(m_jobsManager.CurrentIndexField.Id);
            SingleImageViewerUI.ImageViewer.SetCurrentZone(zone, bIsUserDefined, bIsVisible, bIsConfidence);
        }

        /// <summary>
        /// Clears all zones and adds each field's zone back with visibility false. It is used on
        /// entering Indexing mode; UpdateImageViewerZones is what sets visibility per page.
        /// </summary>
        private void InitImageViewerZones()
        {
            SingleImageViewerUI.ImageViewer.ClearZones();
            if (m_jobsManager == null || m_jobsManager.IndexFieldsList == null || m_jobsManager.IndexFieldsList.Length < 0)
            {
                return;
            }

            for (int i = 0; i < m_jobsManager.IndexFieldsList.Length; i++)
            {
                if (m_jobsManager.IndexFieldsList[i] != null)
                {
                    Guid idfUniqueIdentifier = m_jobsManager.IndexFieldsList[i].Id;
                    Rectangle zone = Rectangle.Empty;
                    if (m_jobsManager.CurrentDocument != null)
                    {
                        zone = m_jobsManager.CurrentDocument.GetIndexAdjustedZone(idfUniqueIdentifier);
                    }

                    bool bIsUserDefined = m_jobsManager.IsUserDefinedZone(idfUniqueIdentifier);
                    bool bIsConfidence = m_jobsManager.IsPassedConfidenceOnCurrentPage(idfUniqueIdentifier);

                    SingleImageViewerUI.ImageViewer.SetZone(idfUniqueIdentifier, zone, bIsUserDefined, false, bIsConfidence);
                }
            }
        }


        /// <summary>
        /// When ShowBarcodeZones is off, this returns at once and touches no barcode zones.
        /// Otherwise the current page's detected barcodes replace the previous zones, one rectangle
        /// each.
        /// </summary>
        private void UpdateBarcodeZones()
        {
            if (!m_appSettingsManager.ShowBarcodeZones)
                return;

            SingleImageViewerUI.ImageViewer.ClearBarcodeZones();
            if (m_jobsManager == null || m_jobsManager.CurrentPage == null || m_jobsManager.CurrentPage.Page.VrsResults == null)
            {
                return;
            }

            foreach (BarcodeDetected barcode in m_jobsManager.CurrentPage.Page.VrsResults.BarcodesDetected)
            {
                Rectangle zone = new Rectangle(barcode.X, barcode.Y, barcode.Width, barcode.Height);

                SingleImageViewerUI.ImageViewer.AddBarcodeZone(zone, true);
            }
        }
        #endregion helper functions

        #endregion

        /// <summary>
        /// Focuses the inner image control rather than the whole UI control.
        /// </summary>
        public void Focus()
        {
            this.SingleImageViewerUI.ImageViewer.Focus();
        }
        #endregion Single image viewer manager

        public void Test()
        {
            this.SingleImageViewerUI.ImageViewer.Test();
        }

        /// <summary>
        /// True when the UI control or any of its child controls has focus, as WinForms
        /// ContainsFocus reports.
        /// </summary>
        public bool ContainsFocus { get { return this.SingleImageViewerUI.ContainsFocus; } }

        /// <summary>
        /// Created in Initialize from the UI's scrollbar control and set to null in Exit. Most
        /// navigation methods check its button-enabled flags first.
        /// </summary>
        internal BatchViewerScrollbarManager m_batchScrollbarManager;
        internal BatchViewerScrollbarManager BatchScrollbarManager { get { return m_batchScrollbarManager; } set { m_batchScrollbarManager = value; } }
        /// <summary>
        /// The current zoom mode.
        /// </summary>
        public EclipseZoomMode ZoomMode
        {
            // Reads the control directly, without the session restore that Zoom_GetZoomMode does
            // for mode None.
            get { return SingleImageViewerUI.ZoomMode; }
        }

        /// <summary>
        /// The current zoom scale.
        /// </summary>
        public int ZoomScale
        {
            // Reads the control directly; unlike Zoom_GetZoomScale it does not report 10 when no
            // job is open. Zoom_SetZoomScale compares requests against this value.
            get { return SingleImageViewerUI.ZoomScale; }
        }

        /// <summary>
        /// Blank state of the last previewed page, set by JobsManager_PreviewImageUpdated;
        /// NotAvailable when the preview had no page.
        /// </summary>
        public enum PageBlankStateType
        {
            NotAvailable,
            Blank,
            NotBlank
        }

        /// <summary>
        /// Static, so one value is shared across instances and can be read without an instance.
        /// </summary>
        static PageBlankStateType m_pageBlankState = PageBlankStateType.NotAvailable;

        /// <summary>
        /// The setter writes only when the value differs, and it raises no event.
        /// </summary>
        public static PageBlankStateType PageBlankState
        {
            get { return m_pageBlankState; }
            set
            {
                if (m_pageBlankState != value)
                {
                    m_pageBlankState = value;
                }
            }
        }

        /// <summary>
        /// Delegate type that takes the new PageBlankStateType as its only argument.
        /// </summary>
        public delegate void PageBlankStateChangedEvent(PageBlankStateType pageBlankStateType);

        /// <summary>
        /// Gets the singleimageviewer manager.
        /// </summary>
        public SingleImageViewerUI SingleImageViewerUI
        {
            // Cast of the base class's control, so a control of another type throws
            // InvalidCastException here.
            get { return (SingleImageViewerUI)this.ImageViewerUI; }
        }

        /// <summary>
        /// The same shared object that GetInstance returns.
        /// </summary>
        internal static SingleImageViewerManager Instance { get { return GetInstance(); } }

        /// <summary>
        /// Create singleimageviewer manager.
        /// </summary>
        public static SingleImageViewerManager CreateInstance()
        {
            // Returns GetInstance's shared object and creates it only on the first call, so later
            // calls get the existing instance.
            return GetInstance();
        }

        /// <summary>
        /// Creates the instance lazily under sm_oLock, so two threads calling at the same time get
        /// the same instance. The field read after the lock returns what was set inside it.
        /// </summary>
        public static SingleImageViewerManager GetInstance()
        {
            lock (sm_oLock)
            {
                if (m_singleImageViewerManager == null)
                {
                    m_singleImageViewerManager = new SingleImageViewerManager();
                }
            }

            return m_singleImageViewerManager;
        }

        /// <summary>
        /// The shared instance, created on first request; no code in this class sets it back to
        /// null.
        /// </summary>
        private static SingleImageViewerManager m_singleImageViewerManager = null;
        /// <summary>
        /// Lock object used only by GetInstance.
        /// </summary>
        private static object sm_oLock = new object();
    }
}
