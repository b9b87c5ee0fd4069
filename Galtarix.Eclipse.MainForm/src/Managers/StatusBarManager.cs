/*
 * Keeps the main window's status bar in step with the jobs manager and with the zooming image
 * viewers. GetInstance creates one shared instance. Initialize must run before any event arrives,
 * because every handler reads the tools manager it stores; it subscribes to the three batch events
 * and writes the counts once. SetImageViewerManagerList hooks the zoom events of each single image
 * viewer in the list. Exit unhooks both kinds of event and drops the shared instance, so the next
 * GetInstance builds a fresh one.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.EclipseScanManagement;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.ImagesViewers;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.Tools;
using EclipseToolsManager = Galtarix.Eclipse.EclipseTools.EclipseToolsManager;

namespace Galtarix.Eclipse.GeneralUI
{
    /// <summary>
    /// The main window's status bar: the current batch's document and page counts, and the zoom
    /// of the single image viewer (its scale text and the zoom track bar).
    /// </summary>
    public class StatusBarManager
    {
        private const string DocumentCountFormat = "Documents: {0}";
        private const string PageCountFormat = "Pages: {0}";

        /// <summary>
        /// Created lazily by GetInstance and set back to null by Exit.
        /// </summary>
        private static StatusBarManager sm_instance;

        private EclipseToolsManager m_eclipseToolsManager;
        private JobsManager m_jobsManager;
        /// <summary>
        /// Holds the viewers this instance subscribed to, so that Exit can unsubscribe exactly
        /// those.
        /// </summary>
        private readonly List<SingleImageViewerManager> m_zoomViewers = new List<SingleImageViewerManager>();

        public static StatusBarManager GetInstance()
        {
            if (sm_instance == null)
            {
                sm_instance = new StatusBarManager();
            }
            return sm_instance;
        }

        /// <summary>
        /// Stores the managers and routes all three batch events to one handler, since each of them
        /// only needs the two counts redrawn.
        /// </summary>
        public void Initialize(LogManager logManager, EclipseToolsManager eclipseToolsManager, EclipseViewersManager viewersManager,
            EclipseScanManager eclipseScanManager, JobsManager jobsManager)
        {
            m_eclipseToolsManager = eclipseToolsManager;
            m_jobsManager = jobsManager;
            m_jobsManager.CurrentBatchChanged += JobsManager_CountsChanged;
            m_jobsManager.BatchDocumentCountChanged += JobsManager_CountsChanged;
            m_jobsManager.BatchPageCountChanged += JobsManager_CountsChanged;
            // Shows the counts of the batch that is already current, because no event may arrive
            // until the batch changes.
            UpdateCounts();
        }

        /// <summary>
        /// The image viewers whose zoom the status bar shows (those that zoom: the single image viewer).
        /// </summary>
        public void SetImageViewerManagerList(List<EclipseImageViewersManager> imageViewers)
        {
            // Only SingleImageViewerManager entries are kept; any other viewer in the list is
            // skipped without error.
            foreach (EclipseImageViewersManager viewer in imageViewers)
            {
                SingleImageViewerManager zoomViewer = viewer as SingleImageViewerManager;
                if (zoomViewer != null)
                {
                    zoomViewer.RequestUpdateZoomScaleUI += Viewer_ZoomChanged;
                    zoomViewer.RequestUpdateZoomModeUI += Viewer_ZoomChanged;
                    m_zoomViewers.Add(zoomViewer);
                }
            }
        }

        /// <summary>
        /// Also works before Initialize: a null jobs manager is skipped, and an empty viewer list
        /// unhooks nothing.
        /// </summary>
        public void Exit()
        {
            if (m_jobsManager != null)
            {
                m_jobsManager.CurrentBatchChanged -= JobsManager_CountsChanged;
                m_jobsManager.BatchDocumentCountChanged -= JobsManager_CountsChanged;
                m_jobsManager.BatchPageCountChanged -= JobsManager_CountsChanged;
                // With the field null, UpdateCounts returns at once, even for a count update that
                // was queued by BeginInvoke before Exit and runs after it.
                m_jobsManager = null;
            }
            foreach (SingleImageViewerManager viewer in m_zoomViewers)
            {
                viewer.RequestUpdateZoomScaleUI -= Viewer_ZoomChanged;
                viewer.RequestUpdateZoomModeUI -= Viewer_ZoomChanged;
            }
            m_zoomViewers.Clear();
            // Lets GetInstance create a new instance next time.
            sm_instance = null;
        }

        /// <summary>
        /// When the event is raised off the main form's thread, the handler posts itself back with
        /// the same arguments through BeginInvoke and returns; the posted call then runs on the
        /// form's thread and reaches UpdateCounts.
        /// </summary>
        private void JobsManager_CountsChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.Form form = m_eclipseToolsManager.RibbonForm.GetMainForm();
            if (form.InvokeRequired)
            {
                form.BeginInvoke(new EventHandler(JobsManager_CountsChanged), sender, e);
                return;
            }
            UpdateCounts();
        }

        /// <summary>
        /// Works with or without a current batch: a batch with 3 documents and 12 pages shows
        /// "Documents: 3" and "Pages: 12", and no current batch empties both texts.
        /// </summary>
        private void UpdateCounts()
        {
            if (m_jobsManager == null)
            {
                return;
            }
            DiskBatch batch = m_jobsManager.CurrentBatch;
            IRibbonForm ribbonForm = m_eclipseToolsManager.RibbonForm;
            ribbonForm.SetText(EclipseRibbonItemID.BarStaticItemDocumentCount, batch == null ? string.Empty : string.Format(DocumentCountFormat, batch.DocumentCount));
            ribbonForm.SetText(EclipseRibbonItemID.BarStaticItemTotalImageCount, batch == null ? string.Empty : string.Format(PageCountFormat, batch.PageCount));
        }

        /// <summary>
        /// Both the scale event and the mode event land here, and each one refreshes the scale text
        /// and the track bar value together.
        /// </summary>
        private void Viewer_ZoomChanged(object sender, EventArgs e)
        {
            // The cast holds because SetImageViewerManagerList subscribes only
            // SingleImageViewerManager instances.
            SingleImageViewerManager viewer = (SingleImageViewerManager)sender;
            IRibbonForm ribbonForm = m_eclipseToolsManager.RibbonForm;
            ribbonForm.SetText(EclipseRibbonItemID.BarStaticItemImageZoomScale, viewer.Zoom_GetZoomScaleText());
            ribbonForm.SetValue(EclipseRibbonItemID.BarEditItemTrackBarImageZoomScale, viewer.Zoom_GetZoomScale());
        }
    }
}
