using System;
using System.Collections.Generic;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Working mode and viewer layout of the main window: the Eclipse form of
    /// Galtarix.VRS.UI.Common.Tools.ViewersManager, kept on EclipseViewerState. Each working mode
    /// holds a Current and a Last layout; KeyFromImage remembers its own ribbon tab and image
    /// viewer, every other mode shares those of Normal.
    /// </summary>
    public class EclipseViewersManager
    {
        /// <summary>
        /// The modes that have a layout of their own.
        /// </summary>
        private static readonly EclipseWorkingMode[] sm_WorkingModes =
        {
            EclipseWorkingMode.NoJob, EclipseWorkingMode.Normal, EclipseWorkingMode.Releasing,
            EclipseWorkingMode.KeyFromImage, EclipseWorkingMode.Scanning
        };

        private static EclipseViewersManager m_ViewersManager = null;

        public Dictionary<EclipseWorkingMode, Dictionary<EclipseWorkingModeStateID, EclipseViewerState>> WorkingModesList =
            new Dictionary<EclipseWorkingMode, Dictionary<EclipseWorkingModeStateID, EclipseViewerState>>();

        private EclipseImageViewerID m_currImageViewerIDInKFIMode = EclipseImageViewerID.SingleImage;
        private EclipseRibbonTabID m_currRibbonTabIDInKFIMode = EclipseRibbonTabID.tabHome;
        private EclipseImageViewerID m_lastImageViewerIDInNormalRibbonTabInKFIMode = EclipseImageViewerID.BatchThumbnail;
        private EclipseRibbonTabID m_lastNormalRibbonTabIDInKFIMode = EclipseRibbonTabID.tabHome;
        private EclipseImageViewerID m_ThumbnailViewerUsedInKFIMode = EclipseImageViewerID.BatchThumbnail;

        private EclipseImageViewerID m_currImageViewerIDInNormalMode = EclipseImageViewerID.BatchThumbnail;
        private EclipseRibbonTabID m_currRibbonTabIDInNormalMode = EclipseRibbonTabID.tabHome;
        private EclipseImageViewerID m_lastImageViewerIDInNormalRibbonTabInNormalMode = EclipseImageViewerID.BatchThumbnail;
        private EclipseRibbonTabID m_lastNormalRibbonTabIDInNormalMode = EclipseRibbonTabID.tabHome;
        private EclipseImageViewerID m_ThumbnailViewerUsedInNormalMode = EclipseImageViewerID.BatchThumbnail;

        private AppSettingsManager m_AppSettingsManager;

        private bool bSwitchingToVRSScanSettings;

        public EclipseWorkingMode WorkingMode;

        public EclipseImageViewerID CurrentImageViewerID
        {
            get { return WorkingMode == EclipseWorkingMode.KeyFromImage ? m_currImageViewerIDInKFIMode : m_currImageViewerIDInNormalMode; }
        }

        public EclipseRibbonTabID CurrentRibbonTabID
        {
            get { return WorkingMode == EclipseWorkingMode.KeyFromImage ? m_currRibbonTabIDInKFIMode : m_currRibbonTabIDInNormalMode; }
        }

        public event EventHandler<EclipseRibbonTabChangedEventArgs> RibbonTabChanged;

        public event EventHandler<EclipseImageViewerChangedEventArgs> ImageViewerChanged;

        public event EventHandler<EclipseWorkingModeChangedEventArgs> WorkingModeChanged;

        public static EclipseViewersManager GetInstance()
        {
            if (m_ViewersManager == null)
            {
                m_ViewersManager = new EclipseViewersManager();
            }
            return m_ViewersManager;
        }

        public void Initialize(AppSettingsManager appSettingsManager)
        {
            m_AppSettingsManager = appSettingsManager;
            Load(EclipseWorkingMode.NoJob, null);
        }

        public void Exit()
        {
        }

        /// <summary>
        /// Takes the layouts of a job's session. A missing list, or one without every mode, gives
        /// the default layouts. currentWorkingMode is set by the caller through
        /// SetCurrentWorkingMode.
        /// </summary>
        public void Load(EclipseWorkingMode currentWorkingMode, List<EclipseViewerState> workingModesList)
        {
            WorkingModesList = new Dictionary<EclipseWorkingMode, Dictionary<EclipseWorkingModeStateID, EclipseViewerState>>();
            if (workingModesList != null)
            {
                // The first state saved for a mode and state ID wins.
                foreach (EclipseViewerState savedState in workingModesList)
                {
                    if (!WorkingModesList.ContainsKey(savedState.WorkingMode))
                    {
                        WorkingModesList.Add(savedState.WorkingMode, new Dictionary<EclipseWorkingModeStateID, EclipseViewerState>());
                    }
                    if (!WorkingModesList[savedState.WorkingMode].ContainsKey(savedState.WorkingModeStateID))
                    {
                        WorkingModesList[savedState.WorkingMode].Add(savedState.WorkingModeStateID, savedState.Clone() as EclipseViewerState);
                    }
                }
            }

            foreach (EclipseWorkingMode workingMode in sm_WorkingModes)
            {
                if (!WorkingModesList.ContainsKey(workingMode) || WorkingModesList[workingMode].Count < 2)
                {
                    CreateDefaultWorkingModeList();
                    break;
                }
            }
            LoadStates();
        }

        /// <summary>
        /// Appends a copy of every Current and Last layout, stamped with its mode and state ID.
        /// </summary>
        public void Save(List<EclipseViewerState> workingModesList)
        {
            if (workingModesList == null)
            {
                return;
            }
            foreach (KeyValuePair<EclipseWorkingMode, Dictionary<EclipseWorkingModeStateID, EclipseViewerState>> workingMode in WorkingModesList)
            {
                foreach (KeyValuePair<EclipseWorkingModeStateID, EclipseViewerState> state in workingMode.Value)
                {
                    EclipseViewerState viewerState = state.Value.Clone() as EclipseViewerState;
                    viewerState.WorkingMode = workingMode.Key;
                    viewerState.WorkingModeStateID = state.Key;
                    workingModesList.Add(viewerState);
                }
            }
        }

        public void CreateDefaultWorkingModeList()
        {
            WorkingModesList = new Dictionary<EclipseWorkingMode, Dictionary<EclipseWorkingModeStateID, EclipseViewerState>>();
            AddDefaultLayout(EclipseWorkingMode.NoJob, EclipseImageViewerID.BatchThumbnail, false);
            AddDefaultLayout(EclipseWorkingMode.Normal, EclipseImageViewerID.BatchThumbnail, false);
            AddDefaultLayout(EclipseWorkingMode.Scanning, EclipseImageViewerID.BatchThumbnail, false);
            AddDefaultLayout(EclipseWorkingMode.KeyFromImage, EclipseImageViewerID.SingleImage, true);
            AddDefaultLayout(EclipseWorkingMode.Releasing, EclipseImageViewerID.BatchThumbnail, false);
        }

        /// <summary>
        /// Home tab, the given image viewer focused, and the indexing panel shown only for key from
        /// image; Current and Last start equal.
        /// </summary>
        private void AddDefaultLayout(EclipseWorkingMode workingMode, EclipseImageViewerID imageViewerID, bool showIndexingPanel)
        {
            EclipseViewerState viewerState = new EclipseViewerState();
            viewerState.WorkingMode = workingMode;
            viewerState.SelectedTab = EclipseRibbonTabID.tabHome;
            viewerState.SelectedImageViewer = imageViewerID;
            viewerState.IndexingPanelState.Visible = showIndexingPanel;
            viewerState.SingleImageViewerState.Focused = imageViewerID == EclipseImageViewerID.SingleImage;
            viewerState.BatchThumbnailViewerState.Focused = imageViewerID != EclipseImageViewerID.SingleImage;

            Dictionary<EclipseWorkingModeStateID, EclipseViewerState> states = new Dictionary<EclipseWorkingModeStateID, EclipseViewerState>();
            states.Add(EclipseWorkingModeStateID.Current, viewerState.Clone() as EclipseViewerState);
            viewerState.WorkingModeStateID = EclipseWorkingModeStateID.Last;
            states.Add(EclipseWorkingModeStateID.Last, viewerState);
            WorkingModesList.Add(workingMode, states);
        }

        /// <summary>
        /// Replaces the stored layout by reference and makes the given viewer the focused one.
        /// </summary>
        public void UpdateWorkingModeState(EclipseWorkingMode workingMode, EclipseWorkingModeStateID workingModeStateID, EclipseViewerID viewerID, EclipseViewerState viewerState)
        {
            WorkingModesList[workingMode][workingModeStateID] = viewerState;
            MakeImageViewersConsistent(viewerState, viewerID);
        }

        /// <summary>
        /// The current layout becomes Last before the new one is stored as Current.
        /// </summary>
        public void UpdateCurrentWorkingModeState(EclipseViewerID viewerID, EclipseViewerState viewerState)
        {
            WorkingModesList[WorkingMode][EclipseWorkingModeStateID.Last] = WorkingModesList[WorkingMode][EclipseWorkingModeStateID.Current].Clone() as EclipseViewerState;
            WorkingModesList[WorkingMode][EclipseWorkingModeStateID.Current] = viewerState;
            MakeImageViewersConsistent(viewerState, viewerID);
        }

        public EclipseViewerState GetViewerState(EclipseWorkingMode workingMode, EclipseWorkingModeStateID workingModeStateID)
        {
            return WorkingModesList[workingMode][workingModeStateID];
        }

        public EclipseViewerState GetCurrentViewerState(EclipseViewerID viewerID)
        {
            return WorkingModesList[WorkingMode][EclipseWorkingModeStateID.Current];
        }

        /// <summary>
        /// A new state holding the current mode, tab and image viewer, as undo records it.
        /// </summary>
        public EclipseViewerState GetCurrentViewerState()
        {
            EclipseViewerState result = new EclipseViewerState();
            result.WorkingMode = WorkingMode;
            result.SelectedTab = CurrentRibbonTabID;
            result.SelectedImageViewer = CurrentImageViewerID;
            return result;
        }

        public EclipseViewerState GetCurrentImageViewerState()
        {
            return WorkingModesList[WorkingMode][EclipseWorkingModeStateID.Current].Clone() as EclipseViewerState;
        }

        /// <summary>
        /// Exactly the given viewer is focused; focusing the single image viewer or the thumbnail
        /// viewer also hides the other one.
        /// </summary>
        private static void MakeImageViewersConsistent(EclipseViewerState viewerState, EclipseViewerID focusedViewerID)
        {
            viewerState.SingleImageViewerState.Focused = focusedViewerID == EclipseViewerID.SingleImage;
            viewerState.BatchThumbnailViewerState.Focused = focusedViewerID == EclipseViewerID.BatchThumbnail;
            viewerState.IndexingPanelState.Focused = focusedViewerID == EclipseViewerID.KeyFormImage;
            if (focusedViewerID == EclipseViewerID.SingleImage)
            {
                viewerState.SingleImageViewerState.Visible = true;
                viewerState.BatchThumbnailViewerState.Visible = false;
            }
            else if (focusedViewerID == EclipseViewerID.BatchThumbnail)
            {
                viewerState.SingleImageViewerState.Visible = false;
                viewerState.BatchThumbnailViewerState.Visible = true;
            }
        }

        /// <summary>
        /// Every tab except scan settings and corrections counts as normal.
        /// </summary>
        private static bool IsNormalTab(EclipseRibbonTabID ribbonTabID)
        {
            return ribbonTabID != EclipseRibbonTabID.tabScanSettings && ribbonTabID != EclipseRibbonTabID.tabVrsCorrections;
        }

        private static EclipseImageViewerID ThumbnailViewerOf(EclipseViewerState viewerState)
        {
            return viewerState.Compact ? EclipseImageViewerID.CompactBatchThumbnail : EclipseImageViewerID.BatchThumbnail;
        }

        /// <summary>
        /// Sets the ribbon tab of the active mode, remembering the last normal tab and the viewer
        /// shown on it, and stores the tabs in the mode's layouts. Nothing changes while no job is
        /// open.
        /// </summary>
        private void SetCurrent(EclipseRibbonTabID ribbonTabID, bool sendUpdate)
        {
            if (WorkingMode == EclipseWorkingMode.NoJob)
            {
                return;
            }
            bool kfi = WorkingMode == EclipseWorkingMode.KeyFromImage;
            EclipseRibbonTabID current = kfi ? m_currRibbonTabIDInKFIMode : m_currRibbonTabIDInNormalMode;
            if (current == ribbonTabID && !sendUpdate)
            {
                return;
            }

            if (!IsNormalTab(ribbonTabID) && IsNormalTab(current))
            {
                if (kfi) m_lastImageViewerIDInNormalRibbonTabInKFIMode = m_currImageViewerIDInKFIMode;
                else m_lastImageViewerIDInNormalRibbonTabInNormalMode = m_currImageViewerIDInNormalMode;
            }
            if (IsNormalTab(current))
            {
                if (kfi) m_lastNormalRibbonTabIDInKFIMode = current;
                else m_lastNormalRibbonTabIDInNormalMode = current;
            }
            if (kfi) m_currRibbonTabIDInKFIMode = ribbonTabID;
            else m_currRibbonTabIDInNormalMode = ribbonTabID;

            if (ribbonTabID != EclipseRibbonTabID.tabNone && RibbonTabChanged != null)
            {
                RibbonTabChanged(this, new EclipseRibbonTabChangedEventArgs(ribbonTabID, current));
            }
            SaveRibbonTabStates(kfi ? EclipseWorkingMode.KeyFromImage : EclipseWorkingMode.Normal);
        }

        /// <summary>
        /// Sets the image viewer of the active mode; any viewer other than the single image viewer
        /// is remembered as the thumbnail viewer to go back to.
        /// </summary>
        private void SetCurrent(EclipseImageViewerID imageViewerID, bool sendUpdate, bool isRequiredFocus = false)
        {
            if (WorkingMode == EclipseWorkingMode.NoJob)
            {
                return;
            }
            bool kfi = WorkingMode == EclipseWorkingMode.KeyFromImage;
            EclipseImageViewerID current = kfi ? m_currImageViewerIDInKFIMode : m_currImageViewerIDInNormalMode;
            if (current == imageViewerID && !sendUpdate)
            {
                return;
            }

            if (kfi)
            {
                m_currImageViewerIDInKFIMode = imageViewerID;
                if (imageViewerID != EclipseImageViewerID.SingleImage) m_ThumbnailViewerUsedInKFIMode = imageViewerID;
            }
            else
            {
                m_currImageViewerIDInNormalMode = imageViewerID;
                if (imageViewerID != EclipseImageViewerID.SingleImage) m_ThumbnailViewerUsedInNormalMode = imageViewerID;
            }

            // Thumbnails can be shown only while a normal tab is current.
            if (ImageViewerChanged != null)
            {
                ImageViewerChanged(this, new EclipseImageViewerChangedEventArgs(imageViewerID, IsNormalTab(CurrentRibbonTabID), isRequiredFocus));
            }
            SaveImageViewerStates(kfi ? EclipseWorkingMode.KeyFromImage : EclipseWorkingMode.Normal);
        }

        /// <summary>
        /// Reads the remembered tabs and viewers back from the KeyFromImage and Normal layouts.
        /// </summary>
        private void LoadStates()
        {
            EclipseViewerState kfiCurrent = WorkingModesList[EclipseWorkingMode.KeyFromImage][EclipseWorkingModeStateID.Current];
            EclipseViewerState kfiLast = WorkingModesList[EclipseWorkingMode.KeyFromImage][EclipseWorkingModeStateID.Last];
            m_currImageViewerIDInKFIMode = kfiCurrent.SelectedImageViewer;
            m_currRibbonTabIDInKFIMode = kfiCurrent.SelectedTab;
            m_lastImageViewerIDInNormalRibbonTabInKFIMode = kfiLast.SelectedImageViewer;
            m_lastNormalRibbonTabIDInKFIMode = kfiLast.SelectedTab;
            m_ThumbnailViewerUsedInKFIMode = ThumbnailViewerOf(kfiCurrent);

            EclipseViewerState normalCurrent = WorkingModesList[EclipseWorkingMode.Normal][EclipseWorkingModeStateID.Current];
            EclipseViewerState normalLast = WorkingModesList[EclipseWorkingMode.Normal][EclipseWorkingModeStateID.Last];
            m_currImageViewerIDInNormalMode = normalCurrent.SelectedImageViewer;
            m_currRibbonTabIDInNormalMode = normalCurrent.SelectedTab;
            m_lastImageViewerIDInNormalRibbonTabInNormalMode = normalLast.SelectedImageViewer;
            m_lastNormalRibbonTabIDInNormalMode = normalLast.SelectedTab;
            m_ThumbnailViewerUsedInNormalMode = ThumbnailViewerOf(normalCurrent);
        }

        /// <summary>
        /// Current takes the active tab, Last the last normal tab.
        /// </summary>
        private void SaveRibbonTabStates(EclipseWorkingMode workingMode)
        {
            bool kfi = workingMode == EclipseWorkingMode.KeyFromImage;
            EclipseViewerState current = GetViewerState(workingMode, EclipseWorkingModeStateID.Current).Clone() as EclipseViewerState;
            current.SelectedTab = kfi ? m_currRibbonTabIDInKFIMode : m_currRibbonTabIDInNormalMode;
            UpdateWorkingModeState(workingMode, EclipseWorkingModeStateID.Current, EclipseViewerID.Ribbonbar, current);

            EclipseViewerState last = GetViewerState(workingMode, EclipseWorkingModeStateID.Last).Clone() as EclipseViewerState;
            last.SelectedTab = kfi ? m_lastNormalRibbonTabIDInKFIMode : m_lastNormalRibbonTabIDInNormalMode;
            UpdateWorkingModeState(workingMode, EclipseWorkingModeStateID.Last, EclipseViewerID.Ribbonbar, last);
        }

        /// <summary>
        /// Current takes the active image viewer, Last the viewer shown on the last normal tab.
        /// </summary>
        private void SaveImageViewerStates(EclipseWorkingMode workingMode)
        {
            bool kfi = workingMode == EclipseWorkingMode.KeyFromImage;
            EclipseImageViewerID currentViewer = kfi ? m_currImageViewerIDInKFIMode : m_currImageViewerIDInNormalMode;
            EclipseImageViewerID lastViewer = kfi ? m_lastImageViewerIDInNormalRibbonTabInKFIMode : m_lastImageViewerIDInNormalRibbonTabInNormalMode;

            EclipseViewerState current = GetViewerState(workingMode, EclipseWorkingModeStateID.Current).Clone() as EclipseViewerState;
            current.SelectedImageViewer = currentViewer;
            UpdateWorkingModeState(workingMode, EclipseWorkingModeStateID.Current, ViewerOf(currentViewer), current);

            EclipseViewerState last = GetViewerState(workingMode, EclipseWorkingModeStateID.Last).Clone() as EclipseViewerState;
            last.SelectedImageViewer = lastViewer;
            UpdateWorkingModeState(workingMode, EclipseWorkingModeStateID.Last, ViewerOf(lastViewer), last);
        }

        private static EclipseViewerID ViewerOf(EclipseImageViewerID imageViewerID)
        {
            return imageViewerID == EclipseImageViewerID.SingleImage ? EclipseViewerID.SingleImage : EclipseViewerID.BatchThumbnail;
        }

        public void SetCurrentWorkingMode(EclipseWorkingMode nWorkingMode)
        {
            SetCurrentWorkingMode(nWorkingMode, true);
        }

        /// <summary>
        /// Switching to another mode raises WorkingModeChanged and, with relayout, brings back the
        /// mode's tab and viewer; without it the layout goes back to Home with the thumbnails.
        /// </summary>
        public void SetCurrentWorkingMode(EclipseWorkingMode nWorkingMode, bool relayout)
        {
            // A mode this window has no layout for, such as the Review a job's session starts in, shows as the normal mode.
            if (Array.IndexOf(sm_WorkingModes, nWorkingMode) < 0)
            {
                nWorkingMode = EclipseWorkingMode.Normal;
            }
            if (WorkingMode == nWorkingMode && nWorkingMode != EclipseWorkingMode.NoJob)
            {
                return;
            }
            // Read before the mode is set: the first EclipseToolsManager resets the mode to NoJob.
            IRibbonForm ribbonForm = EclipseToolsManager.GetInstance().RibbonForm;
            WorkingMode = nWorkingMode;
            if (ribbonForm != null)
            {
                ribbonForm.HideBalloonEx();
            }
            if (WorkingModeChanged != null)
            {
                WorkingModeChanged(this, new EclipseWorkingModeChangedEventArgs(WorkingMode, WorkingModesList[WorkingMode]));
            }

            if (!relayout)
            {
                SetCurrent(EclipseRibbonTabID.tabHome, true);
                SetCurrent(m_ThumbnailViewerUsedInNormalMode, true);
            }
            else if (WorkingMode == EclipseWorkingMode.KeyFromImage)
            {
                SwitchToKFI();
            }
            else if (WorkingMode != EclipseWorkingMode.NoJob)
            {
                SetCurrent(m_currRibbonTabIDInNormalMode, true);
                SetCurrent(m_currImageViewerIDInNormalMode, true);
            }
        }

        public void SetCurrentImageViewer(EclipseImageViewerID imageViewerID)
        {
            SetCurrent(imageViewerID, true);
        }

        /// <summary>
        /// Scan settings and corrections always bring up the single image viewer. Moving between
        /// a normal tab and one of those brings back the viewer that the normal tab showed.
        /// </summary>
        public void SetCurrentRibbonTab(EclipseRibbonTabID ribbonTabID)
        {
            if (ribbonTabID == EclipseRibbonTabID.tabScanSettings)
            {
                SwitchToVRSScanSetting();
                return;
            }
            if (ribbonTabID == EclipseRibbonTabID.tabVrsCorrections)
            {
                SwitchToVRSCorrection(false);
                return;
            }

            bool kfi = WorkingMode == EclipseWorkingMode.KeyFromImage;
            bool crossing = IsNormalTab(CurrentRibbonTabID) != IsNormalTab(ribbonTabID);
            SetCurrent(ribbonTabID, true);
            if (crossing)
            {
                SetCurrent(kfi ? m_lastImageViewerIDInNormalRibbonTabInKFIMode : m_lastImageViewerIDInNormalRibbonTabInNormalMode, true);
            }
            else
            {
                SetCurrent(CurrentImageViewerID, true);
            }
        }

        /// <summary>
        /// A double-click toggles the view: from corrections or scan settings back to the last
        /// normal tab, from the single image back to the thumbnails, and from the thumbnails to
        /// the corrections with the single image.
        /// </summary>
        public void ReceiveDoubleClick()
        {
            bool kfi = WorkingMode == EclipseWorkingMode.KeyFromImage;
            if (!IsNormalTab(CurrentRibbonTabID))
            {
                SetCurrent(kfi ? m_lastNormalRibbonTabIDInKFIMode : m_lastNormalRibbonTabIDInNormalMode, false);
                SetCurrent(kfi ? m_lastImageViewerIDInNormalRibbonTabInKFIMode : m_lastImageViewerIDInNormalRibbonTabInNormalMode, false);
            }
            else if (CurrentImageViewerID == EclipseImageViewerID.SingleImage)
            {
                SetCurrent(kfi ? m_ThumbnailViewerUsedInKFIMode : m_ThumbnailViewerUsedInNormalMode, false);
            }
            else
            {
                SwitchToVRSCorrection(false);
            }
        }

        /// <summary>
        /// Key from image keeps the corrections tab if it was open and otherwise starts on Home;
        /// the single image is always shown.
        /// </summary>
        private void SwitchToKFI()
        {
            SetCurrent(m_currRibbonTabIDInNormalMode != EclipseRibbonTabID.tabVrsCorrections ? EclipseRibbonTabID.tabHome : m_currRibbonTabIDInNormalMode, true);
            SetCurrent(EclipseImageViewerID.SingleImage, true);
        }

        /// <summary>
        /// Opens the corrections tab with the single image; isRequiredFocus asks the viewer to take
        /// the focus.
        /// </summary>
        public void SwitchToVRSCorrection(bool isRequiredFocus)
        {
            SetCurrent(EclipseRibbonTabID.tabVrsCorrections, false);
            SetCurrent(EclipseImageViewerID.SingleImage, true, isRequiredFocus);
        }

        /// <summary>
        /// The flag stops a handler of the events raised here from starting the same switch again.
        /// </summary>
        public void SwitchToVRSScanSetting()
        {
            if (bSwitchingToVRSScanSettings)
            {
                return;
            }
            bSwitchingToVRSScanSettings = true;
            try
            {
                SetCurrent(EclipseRibbonTabID.tabScanSettings, false);
                SetCurrent(EclipseImageViewerID.SingleImage, true);
            }
            finally
            {
                bSwitchingToVRSScanSettings = false;
            }
        }

        public void SwitchToHome()
        {
            SetCurrent(EclipseRibbonTabID.tabHome, false);
            SetCurrent(WorkingMode == EclipseWorkingMode.KeyFromImage ? m_ThumbnailViewerUsedInKFIMode : m_ThumbnailViewerUsedInNormalMode, true);
        }

        public void SwitchToHelp()
        {
            SetCurrent(EclipseRibbonTabID.tabHelp, false);
        }
    }
}
