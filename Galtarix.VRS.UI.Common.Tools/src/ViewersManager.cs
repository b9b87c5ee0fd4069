/*
 * Keeps the layout state of the main window's viewers (Ribbonbar, BatchesList, KeyFormImage,
 * BatchThumbnail, SingleImage) for each working mode, plus the selected ribbon tab and image
 * viewer. There are two sets of tab and viewer fields: one used only in KeyFromImage mode and one
 * shared by every other mode. Load turns a flat list of ViewerState into a nested table and falls
 * back to built-in defaults, and Save flattens the table back into a list. Public navigation calls
 * (SetCurrentRibbonTab, ReceiveDoubleClick, the SwitchTo methods, SetCurrentWorkingMode) all go
 * through the two private SetCurrent overloads. These update the fields, raise RibbonTabChanged or
 * ImageViewerChanged, and write the result back into the table through SaveRibbonTabStates or
 * SaveImageViewerStates, UpdateWorkingModeState and MakeImageViewersConsistent. Initialize (or
 * Load) must run before any lookup, because the indexers throw KeyNotFoundException on an empty
 * table.
 */
using System;
using System.Collections.Generic;

namespace Galtarix.VRS.UI.Common.Tools
{
	public class ViewersManager
	{
		/// <summary>
		/// Nested layout table: working mode, then Current or Last state, then one ViewerState per
		/// viewer. Load and CreateDefaultWorkingModeList replace it as a whole, and the other
		/// methods edit entries in place.
		/// </summary>
		public Dictionary<WorkingMode, Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>> WorkingModesList = new Dictionary<WorkingMode, Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>>();

		/// <summary>
		/// Tab and image viewer fields used only while WorkingMode is KeyFromImage. Both getters
		/// below and both SetCurrent overloads choose between this group and the Normal group in
		/// the same way.
		/// </summary>
		private ImageViewerID m_currImageViewerIDInKFIMode = ImageViewerID.SingleImage;

		private RibbonTabID m_currRibbonTabIDInKFIMode = RibbonTabID.tabHome;

		/// <summary>
		/// Image viewer that was active when the last move from a normal tab to tabScanSettings or
		/// tabVrsCorrections happened. SetCurrentRibbonTab and ReceiveDoubleClick restore it when
		/// returning to a normal tab.
		/// </summary>
		private ImageViewerID m_lastImageViewerIDInNormalRibbonTabInKFIMode = ImageViewerID.BatchThumbnail;

		private RibbonTabID m_lastNormalRibbonTabIDInKFIMode = RibbonTabID.tabHome;

		/// <summary>
		/// Last image viewer chosen that was not SingleImage, FileStructureViewer included. A
		/// double click on SingleImage returns to it.
		/// </summary>
		private ImageViewerID m_ThumbnailViewerUsedInKFIMode = ImageViewerID.BatchThumbnail;

		/// <summary>
		/// Tab and image viewer fields for every working mode other than KeyFromImage (NoJob,
		/// Normal, Scanning, Releasing). Their changes are stored under WorkingMode.Normal in the
		/// table.
		/// </summary>
		private ImageViewerID m_currImageViewerIDInNormalMode = ImageViewerID.FileStructureViewer;

		private RibbonTabID m_currRibbonTabIDInNormalMode = RibbonTabID.tabHome;

		private ImageViewerID m_lastImageViewerIDInNormalRibbonTabInNormalMode = ImageViewerID.FileStructureViewer;

		private RibbonTabID m_lastNormalRibbonTabIDInNormalMode = RibbonTabID.tabHome;

		private ImageViewerID m_ThumbnailViewerUsedInNormalMode = ImageViewerID.BatchThumbnail;

		private static ViewersManager m_ViewersManager = null;

		private AppSettingsManagerBase m_AppSettingsManager;

		public WorkingMode WorkingMode;

		/// <summary>
		/// Re-entrancy guards for SwitchToVRSScanSetting and SwitchToServerSetup. Event handlers
		/// reached from SetCurrent may call the same method again, and the nested call then does
		/// nothing.
		/// </summary>
		private bool bSwitchingToVRSScanSettings;

		private bool bSwitchingToServerSetup;

		/// <summary>
		/// Read from the KFI fields only when WorkingMode is KeyFromImage, and from the Normal
		/// fields in every other mode, NoMode included.
		/// </summary>
		public ImageViewerID CurrentImageViewerID
		{
			get
			{
				if (WorkingMode == WorkingMode.KeyFromImage)
				{
					return m_currImageViewerIDInKFIMode;
				}
				return m_currImageViewerIDInNormalMode;
			}
		}

		public RibbonTabID CurrentRibbonTabID
		{
			get
			{
				if (WorkingMode == WorkingMode.KeyFromImage)
				{
					return m_currRibbonTabIDInKFIMode;
				}
				return m_currRibbonTabIDInNormalMode;
			}
		}

		public event EventHandler<RibbonTabChangedEventArgs> RibbonTabChanged;

		public event EventHandler<ImageViewerChangedEventArgs> ImageViewerChanged;

		public event EventHandler<WorkingModeChangedEventArgs> WorkingModeChanged;

		[Obsolete("CreateInstance() method is obsoleted.")]
		public static ViewersManager CreateInstance()
		{
			if (m_ViewersManager == null)
			{
				m_ViewersManager = new ViewersManager();
			}
			return m_ViewersManager;
		}

		/// <summary>
		/// Lazily creates the one shared instance on first call and returns that same object
		/// afterwards. CreateInstance above does exactly the same.
		/// </summary>
		public static ViewersManager GetInstance()
		{
			if (m_ViewersManager == null)
			{
				m_ViewersManager = new ViewersManager();
			}
			return m_ViewersManager;
		}

		/// <summary>
		/// Load with a null list only builds the defaults. It returns before LoadStates, so the tab
		/// and viewer fields keep their field initializers.
		/// </summary>
		public void Initialize(AppSettingsManagerBase appSettingsManager)
		{
			m_AppSettingsManager = appSettingsManager;
			Load(WorkingMode.NoJob, null);
		}

		public void Exit()
		{
		}

		/// <summary>
		/// Rebuilds WorkingModesList from a flat list in which each ViewerState carries its own
		/// WorkingMode, WorkingModeStateID and ViewerID. The state fields are then refreshed from
		/// the Current and Last entries of KeyFromImage and Normal.
		/// </summary>
		public void Load(WorkingMode currentWorkingMode, List<ViewerState> workingModesList)
		{
			// Null or empty input means nothing was saved. The defaults are built, and an empty
			// non-null list is filled with them through Save. A null list is left alone because
			// Save returns on null.
			if (workingModesList == null || workingModesList.Count <= 0)
			{
				CreateDefaultWorkingModeList();
				Save(workingModesList);
				return;
			}
			// The table is replaced rather than merged, so entries from an earlier load or from
			// the defaults do not survive.
			WorkingModesList = new Dictionary<WorkingMode, Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>>();
			foreach (ViewerState workingModes in workingModesList)
			{
				// Each entry is cloned, so later edits to the table do not touch the caller's list
				// objects.
				ViewerState viewerState = workingModes.Clone() as ViewerState;
				Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> dictionary = new Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>();
				Dictionary<ViewerID, ViewerState> dictionary2 = new Dictionary<ViewerID, ViewerState>();
				// The fresh inner dictionary can hold at most the one current entry here, so the
				// ContainsKey tests are always false. The checks below add the entry anyway,
				// including for a viewer ID outside these five.
				if (viewerState.ViewerID == ViewerID.Ribbonbar && !dictionary2.ContainsKey(ViewerID.Ribbonbar))
				{
					dictionary2.Add(ViewerID.Ribbonbar, viewerState);
				}
				else if (viewerState.ViewerID == ViewerID.BatchesList && !dictionary2.ContainsKey(ViewerID.BatchesList))
				{
					dictionary2.Add(ViewerID.BatchesList, viewerState);
				}
				else if (viewerState.ViewerID == ViewerID.KeyFormImage && !dictionary2.ContainsKey(ViewerID.KeyFormImage))
				{
					dictionary2.Add(ViewerID.KeyFormImage, viewerState);
				}
				else if (viewerState.ViewerID == ViewerID.BatchThumbnail && !dictionary2.ContainsKey(ViewerID.BatchThumbnail))
				{
					dictionary2.Add(ViewerID.BatchThumbnail, viewerState);
				}
				else if (viewerState.ViewerID == ViewerID.SingleImage && !dictionary2.ContainsKey(ViewerID.SingleImage))
				{
					dictionary2.Add(ViewerID.SingleImage, viewerState);
				}
				if (!dictionary.ContainsKey(viewerState.WorkingModeStateID))
				{
					dictionary.Add(viewerState.WorkingModeStateID, dictionary2);
				}
				// A new mode takes the dictionary that already holds this entry. For a mode or
				// state seen before, only missing keys are added. So for duplicate (mode, state,
				// viewer) triples the first one in the list wins and later ones are dropped.
				if (!WorkingModesList.ContainsKey(viewerState.WorkingMode))
				{
					WorkingModesList.Add(viewerState.WorkingMode, dictionary);
				}
				if (!WorkingModesList[viewerState.WorkingMode].ContainsKey(viewerState.WorkingModeStateID))
				{
					WorkingModesList[viewerState.WorkingMode].Add(viewerState.WorkingModeStateID, dictionary2);
				}
				if (!WorkingModesList[viewerState.WorkingMode][viewerState.WorkingModeStateID].ContainsKey(viewerState.ViewerID))
				{
					WorkingModesList[viewerState.WorkingMode][viewerState.WorkingModeStateID].Add(viewerState.ViewerID, viewerState);
				}
			}
			// Completeness check: the table needs at least as many modes as WorkingMode has
			// distinct values. For example, a list covering only Normal and KeyFromImage gives a
			// count of 2, which is below the enum's count, so all loaded entries are discarded for
			// the defaults.
			if (WorkingModesList.Count < new HashSet<WorkingMode>((WorkingMode[])Enum.GetValues(typeof(WorkingMode))).Count)
			{
				CreateDefaultWorkingModeList();
				// The caller's list is emptied first because Save appends. Without this, the
				// defaults would be added after the stale entries.
				workingModesList.Clear();
				Save(workingModesList);
			}
			// Needs Current and Last entries for both KeyFromImage and Normal, each with
			// SingleImage, BatchThumbnail and Ribbonbar, or the indexers throw.
			LoadStates();
		}

		/// <summary>
		/// Appends clones of every Current and Last entry to the given list without clearing it
		/// first. Calling it twice on the same list duplicates each entry. A null list is ignored.
		/// </summary>
		public void Save(List<ViewerState> workingModesList)
		{
			if (workingModesList == null)
			{
				return;
			}
			foreach (KeyValuePair<WorkingMode, Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>> workingModes in WorkingModesList)
			{
				List<ViewerState> list = new List<ViewerState>();
				list = BuildWorkingModesFrom(workingModes.Value, workingModes.Key);
				for (int i = 0; i < list.Count; i++)
				{
					ViewerState viewerState = list[i].Clone() as ViewerState;
					workingModesList.Add(viewerState);
				}
			}
		}

		/// <summary>
		/// Flattens one mode's states into a list of clones. Before cloning, it writes WorkingMode,
		/// WorkingModeStateID and ViewerID onto the stored objects themselves, so after a Save each
		/// stored entry's ViewerID matches its key. State IDs other than Current and Last are
		/// skipped.
		/// </summary>
		private List<ViewerState> BuildWorkingModesFrom(Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> workingModeStates, WorkingMode workingMode)
		{
			List<ViewerState> list = new List<ViewerState>();
			ViewerState viewerState = new ViewerState();
			foreach (KeyValuePair<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> workingModeState in workingModeStates)
			{
				if (workingModeState.Key == WorkingModeStateID.Current)
				{
					foreach (KeyValuePair<ViewerID, ViewerState> item in workingModeState.Value)
					{
						viewerState = item.Value;
						viewerState.WorkingMode = workingMode;
						viewerState.WorkingModeStateID = WorkingModeStateID.Current;
						viewerState.ViewerID = item.Key;
						list.Add(viewerState.Clone() as ViewerState);
					}
				}
				else
				{
					if (workingModeState.Key != WorkingModeStateID.Last)
					{
						continue;
					}
					foreach (KeyValuePair<ViewerID, ViewerState> item2 in workingModeState.Value)
					{
						viewerState = item2.Value;
						viewerState.WorkingMode = workingMode;
						viewerState.WorkingModeStateID = WorkingModeStateID.Last;
						viewerState.ViewerID = item2.Key;
						list.Add(viewerState.Clone() as ViewerState);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Builds the built-in layout for NoJob, Normal, Scanning, KeyFromImage and Releasing, each
		/// with a Current and a Last map holding the same five viewers. The five template states
		/// are reused and changed between blocks. Every Add stores a clone, so earlier entries keep
		/// their values.
		/// </summary>
		public void CreateDefaultWorkingModeList()
		{
			WorkingModesList = new Dictionary<WorkingMode, Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>>();
			// Properties that a block does not set again carry over from the previous block.
			// viewerState4 never gets a ViewerID here, so its ViewerID is the enum default until
			// Save writes the key onto it.
			ViewerState viewerState = new ViewerState();
			ViewerState viewerState2 = new ViewerState();
			ViewerState viewerState3 = new ViewerState();
			ViewerState viewerState4 = new ViewerState();
			ViewerState viewerState5 = new ViewerState();
			viewerState.ViewerID = ViewerID.Ribbonbar;
			viewerState2.ViewerID = ViewerID.BatchesList;
			viewerState3.ViewerID = ViewerID.KeyFormImage;
			viewerState5.ViewerID = ViewerID.SingleImage;
			Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> dictionary = null;
			Dictionary<ViewerID, ViewerState> dictionary2 = null;
			Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> dictionary3 = new Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>();
			Dictionary<ViewerID, ViewerState> dictionary4 = new Dictionary<ViewerID, ViewerState>();
			Dictionary<ViewerID, ViewerState> dictionary5 = new Dictionary<ViewerID, ViewerState>();
			viewerState.SelectedTab = RibbonTabID.tabHome;
			viewerState.Visible = true;
			// NoJob layout: only the Ribbonbar on tabHome is visible, and no viewer is focused.
			viewerState2.Focused = false;
			viewerState2.Visible = false;
			viewerState3.Focused = false;
			viewerState3.Visible = false;
			viewerState4.Focused = false;
			viewerState4.Visible = false;
			viewerState4.Compact = false;
			viewerState5.Focused = false;
			viewerState5.Visible = false;
			dictionary4.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary4.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary4.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary4.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary4.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			dictionary5.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary5.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary5.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary5.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary5.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			dictionary3.Add(WorkingModeStateID.Current, dictionary4);
			dictionary3.Add(WorkingModeStateID.Last, dictionary5);
			WorkingModesList.Add(WorkingMode.NoJob, dictionary3);
			Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> dictionary6 = new Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>();
			Dictionary<ViewerID, ViewerState> dictionary7 = new Dictionary<ViewerID, ViewerState>();
			Dictionary<ViewerID, ViewerState> dictionary8 = new Dictionary<ViewerID, ViewerState>();
			// Normal layout: BatchesList is focused and visible next to the full BatchThumbnail.
			// LoadStates therefore resolves Normal's image viewer to BatchThumbnail.
			viewerState.SelectedTab = RibbonTabID.tabHome;
			viewerState.Visible = true;
			viewerState2.Focused = true;
			viewerState2.Visible = true;
			viewerState3.Focused = false;
			viewerState3.Visible = false;
			// KeyFormImage Width is set here and never reset. The Scanning and Releasing clones
			// inherit 200, while NoJob, built earlier, keeps the default width.
			viewerState3.Width = 200;
			viewerState4.Focused = false;
			viewerState4.Visible = true;
			viewerState4.Compact = false;
			viewerState5.Focused = false;
			viewerState5.Visible = false;
			dictionary7.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary7.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary7.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary7.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary7.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			dictionary8.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary8.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary8.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary8.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary8.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			dictionary6.Add(WorkingModeStateID.Current, dictionary7);
			dictionary6.Add(WorkingModeStateID.Last, dictionary8);
			WorkingModesList.Add(WorkingMode.Normal, dictionary6);
			Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> dictionary9 = new Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>();
			Dictionary<ViewerID, ViewerState> dictionary10 = new Dictionary<ViewerID, ViewerState>();
			Dictionary<ViewerID, ViewerState> dictionary11 = new Dictionary<ViewerID, ViewerState>();
			// Scanning layout: like Normal, but the BatchThumbnail has the focus instead of
			// BatchesList.
			viewerState.SelectedTab = RibbonTabID.tabHome;
			viewerState.Visible = true;
			viewerState2.Focused = false;
			viewerState2.Visible = true;
			viewerState3.Focused = false;
			viewerState3.Visible = false;
			viewerState4.Focused = true;
			viewerState4.Visible = true;
			viewerState4.Compact = false;
			viewerState5.Focused = false;
			viewerState5.Visible = false;
			dictionary10.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary10.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary10.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary10.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary10.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			dictionary11.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary11.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary11.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary11.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary11.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			dictionary9.Add(WorkingModeStateID.Current, dictionary10);
			dictionary9.Add(WorkingModeStateID.Last, dictionary11);
			WorkingModesList.Add(WorkingMode.Scanning, dictionary9);
			dictionary = new Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>();
			dictionary2 = new Dictionary<ViewerID, ViewerState>();
			viewerState.SelectedTab = RibbonTabID.tabScanSettings;
			viewerState.Visible = true;
			viewerState2.Focused = false;
			viewerState2.Visible = true;
			viewerState3.Focused = false;
			viewerState3.Visible = false;
			viewerState4.Focused = false;
			viewerState4.Visible = false;
			viewerState4.Compact = false;
			viewerState5.Focused = false;
			viewerState5.Visible = true;
			dictionary2.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary2.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary2.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary2.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary2.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			dictionary.Add(WorkingModeStateID.Current, dictionary2);
			dictionary.Add(WorkingModeStateID.Last, dictionary2);
			dictionary = new Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>();
			dictionary2 = new Dictionary<ViewerID, ViewerState>();
			viewerState.SelectedTab = RibbonTabID.tabVrsCorrections;
			viewerState.Visible = true;
			viewerState2.Focused = false;
			viewerState2.Visible = true;
			viewerState3.Focused = false;
			viewerState3.Visible = false;
			viewerState4.Focused = false;
			viewerState4.Visible = false;
			viewerState4.Compact = false;
			viewerState5.Focused = true;
			viewerState5.Visible = true;
			dictionary2.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary2.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary2.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary2.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary2.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			dictionary.Add(WorkingModeStateID.Current, dictionary2);
			dictionary.Add(WorkingModeStateID.Last, dictionary2);
			Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> dictionary12 = new Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>();
			Dictionary<ViewerID, ViewerState> dictionary13 = new Dictionary<ViewerID, ViewerState>();
			Dictionary<ViewerID, ViewerState> dictionary14 = new Dictionary<ViewerID, ViewerState>();
			// KeyFromImage layout: KeyFormImage is focused and visible with SingleImage shown.
			// LoadStates therefore resolves KFI's image viewer to SingleImage.
			viewerState.SelectedTab = RibbonTabID.tabHome;
			viewerState.Visible = true;
			viewerState2.Focused = false;
			viewerState2.Visible = false;
			viewerState3.Focused = true;
			viewerState3.Visible = true;
			viewerState3.Width = 200;
			viewerState4.Focused = false;
			viewerState4.Visible = false;
			viewerState4.Compact = false;
			viewerState5.Focused = false;
			viewerState5.Visible = true;
			dictionary13.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary13.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary13.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary13.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary13.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			dictionary14.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary14.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary14.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary14.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary14.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			dictionary12.Add(WorkingModeStateID.Current, dictionary13);
			dictionary12.Add(WorkingModeStateID.Last, dictionary14);
			WorkingModesList.Add(WorkingMode.KeyFromImage, dictionary12);
			dictionary = new Dictionary<WorkingModeStateID, Dictionary<ViewerID, ViewerState>>();
			dictionary2 = new Dictionary<ViewerID, ViewerState>();
			viewerState.SelectedTab = RibbonTabID.tabHome;
			viewerState.Visible = true;
			viewerState2.Focused = true;
			viewerState2.Visible = true;
			viewerState3.Focused = false;
			viewerState3.Visible = false;
			viewerState4.Focused = false;
			viewerState4.Visible = true;
			viewerState4.Compact = false;
			viewerState5.Focused = false;
			viewerState5.Visible = false;
			dictionary2.Add(ViewerID.Ribbonbar, viewerState.Clone() as ViewerState);
			dictionary2.Add(ViewerID.BatchesList, viewerState2.Clone() as ViewerState);
			dictionary2.Add(ViewerID.KeyFormImage, viewerState3.Clone() as ViewerState);
			dictionary2.Add(ViewerID.BatchThumbnail, viewerState4.Clone() as ViewerState);
			dictionary2.Add(ViewerID.SingleImage, viewerState5.Clone() as ViewerState);
			// For Releasing, Current and Last are the same dictionary object. A write through
			// either key is seen through the other, and UpdateCurrentWorkingModeState copies
			// Current onto itself.
			dictionary.Add(WorkingModeStateID.Current, dictionary2);
			dictionary.Add(WorkingModeStateID.Last, dictionary2);
			WorkingModesList.Add(WorkingMode.Releasing, dictionary);
		}

		/// <summary>
		/// Replaces one entry by reference and then marks that viewer as the only focused one in
		/// the same state map. The caller's object is stored as is and later changed by
		/// MakeImageViewersConsistent.
		/// </summary>
		public void UpdateWorkingModeState(WorkingMode workingMode, WorkingModeStateID workingModeStateID, ViewerID viewerID, ViewerState viewerState)
		{
			WorkingModesList[workingMode][workingModeStateID][viewerID] = viewerState;
			MakeImageViewersConsistent(workingMode, workingModeStateID, viewerID);
		}

		public void UpdateCurrentWorkingModeState(ViewerID viewerID, ViewerState viewerState)
		{
			// Current is copied into Last before being overwritten, so Last keeps the previous
			// value. Reversing these two lines would make Last equal the new state.
			WorkingModesList[WorkingMode][WorkingModeStateID.Last][viewerID] = (WorkingModesList[WorkingMode][WorkingModeStateID.Current][viewerID].Clone() as ViewerState);
			WorkingModesList[WorkingMode][WorkingModeStateID.Current][viewerID] = viewerState;
			MakeImageViewersConsistent(WorkingMode, WorkingModeStateID.Current, viewerID);
		}

		/// <summary>
		/// Returns the stored object itself, not a copy. Callers in this class clone it before
		/// changing it. Missing keys throw KeyNotFoundException.
		/// </summary>
		public ViewerState GetViewerState(WorkingMode workingMode, WorkingModeStateID workingModeStateID, ViewerID viewerID)
		{
			return WorkingModesList[workingMode][workingModeStateID][viewerID];
		}

		public ViewerState GetCurrentViewerState(ViewerID viewerID)
		{
			return WorkingModesList[WorkingMode][WorkingModeStateID.Current][viewerID];
		}

		/// <summary>
		/// Builds a fresh summary object from the field-based current tab and image viewer, not
		/// from the table, so no other properties are filled in.
		/// </summary>
		public ViewerState GetCurrentViewerState()
		{
			ViewerState result = new ViewerState();
			result.WorkingMode = WorkingMode;
			result.SelectedTab = CurrentRibbonTabID;
			result.SelectedImageViewer = CurrentImageViewerID;
			return result;
		}

		/// <summary>
		/// Returns a clone of the first visible SingleImage or BatchThumbnail in the current mode's
		/// Current map. If neither is visible, it returns a new default ViewerState.
		/// </summary>
		public ViewerState GetCurrentImageViewerState()
		{
			ViewerState result = new ViewerState();
			foreach (KeyValuePair<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> workingModeState in WorkingModesList[WorkingMode])
			{
				if (workingModeState.Key != WorkingModeStateID.Current)
				{
					continue;
				}
				foreach (KeyValuePair<ViewerID, ViewerState> item in workingModeState.Value)
				{
					// Matches on the state's own ViewerID property rather than the dictionary key.
					// Default entries whose ViewerID was never written are not recognised until
					// Save has written the keys onto them.
					if ((item.Value.ViewerID == ViewerID.BatchThumbnail || item.Value.ViewerID == ViewerID.SingleImage) && item.Value.Visible)
					{
						return item.Value.Clone() as ViewerState;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Sets Focused only on focusedViewerID within one mode and state map, clearing it on all
		/// others. When the focused viewer is SingleImage or BatchThumbnail, that one is made
		/// visible and the other hidden. Focusing any other viewer leaves visibility unchanged.
		/// </summary>
		private void MakeImageViewersConsistent(WorkingMode workingMode, WorkingModeStateID workingModeStateID, ViewerID focusedViewerID)
		{
			foreach (KeyValuePair<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> workingModeState in WorkingModesList[workingMode])
			{
				if (workingModeState.Key != workingModeStateID)
				{
					continue;
				}
				foreach (KeyValuePair<ViewerID, ViewerState> item in workingModeState.Value)
				{
					if (item.Key == focusedViewerID)
					{
						item.Value.Focused = true;
					}
					else
					{
						item.Value.Focused = false;
					}
				}
			}
			foreach (KeyValuePair<WorkingModeStateID, Dictionary<ViewerID, ViewerState>> workingModeState2 in WorkingModesList[workingMode])
			{
				if (workingModeState2.Key != workingModeStateID)
				{
					continue;
				}
				foreach (KeyValuePair<ViewerID, ViewerState> item2 in workingModeState2.Value)
				{
					// These assignments do not depend on item2 and repeat once per viewer with the
					// same result. Both SingleImage and BatchThumbnail keys must exist in the map
					// or the indexer throws.
					if (focusedViewerID == ViewerID.SingleImage)
					{
						WorkingModesList[workingMode][workingModeStateID][ViewerID.SingleImage].Visible = true;
						WorkingModesList[workingMode][workingModeStateID][ViewerID.BatchThumbnail].Visible = false;
					}
					else if (focusedViewerID == ViewerID.BatchThumbnail)
					{
						WorkingModesList[workingMode][workingModeStateID][ViewerID.SingleImage].Visible = false;
						WorkingModesList[workingMode][workingModeStateID][ViewerID.BatchThumbnail].Visible = true;
					}
				}
			}
		}

		private RibbonTabID GetAvailableRibbonTabIDBasedOnAppLogic(RibbonTabID ribbonTabID)
		{
			return ribbonTabID;
		}

		/// <summary>
		/// Only tabScanSettings and tabVrsCorrections count as special. Every other tab, tabNone
		/// and tabServerSetup included, is normal.
		/// </summary>
		private bool IsNormalTab(RibbonTabID ribbonTabID)
		{
			if (ribbonTabID != RibbonTabID.tabScanSettings && ribbonTabID != RibbonTabID.tabVrsCorrections)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Records a new ribbon tab for the active mode. It runs only when the tab changes or
		/// sendUpdate forces it. It updates the last-normal-tab bookkeeping first, then raises
		/// RibbonTabChanged and writes the result into the table. It does nothing in NoMode.
		/// </summary>
		private void SetCurrent(RibbonTabID ribbonTabID, bool sendUpdate)
		{
			if (WorkingMode == WorkingMode.NoMode)
			{
				return;
			}
			if (WorkingMode == WorkingMode.KeyFromImage)
			{
				if (m_currRibbonTabIDInKFIMode != ribbonTabID || sendUpdate)
				{
					// On leaving a normal tab for tabScanSettings or tabVrsCorrections, the image
					// viewer in use is remembered so the normal side can get it back later. Moving
					// between two special tabs keeps the earlier value.
					if (!IsNormalTab(ribbonTabID) && IsNormalTab(m_currRibbonTabIDInKFIMode))
					{
						m_lastImageViewerIDInNormalRibbonTabInKFIMode = m_currImageViewerIDInKFIMode;
					}
					// Reads the outgoing tab, so this must run before the assignment below. For
					// example, from tabHome to tabVrsCorrections it stores tabHome, and from
					// tabVrsCorrections back to tabHome it keeps tabHome.
					if (IsNormalTab(m_currRibbonTabIDInKFIMode))
					{
						m_lastNormalRibbonTabIDInKFIMode = m_currRibbonTabIDInKFIMode;
					}
					m_currRibbonTabIDInKFIMode = ribbonTabID;
					// The tab is stored even when no event is raised. The event needs a subscriber
					// and a tab other than tabNone.
					if (GetAvailableRibbonTabIDBasedOnAppLogic(ribbonTabID) != RibbonTabID.tabNone && this.RibbonTabChanged != null)
					{
						m_currRibbonTabIDInKFIMode = GetAvailableRibbonTabIDBasedOnAppLogic(ribbonTabID);
						this.RibbonTabChanged(this, new RibbonTabChangedEventArgs(m_currRibbonTabIDInKFIMode));
					}
					// Writes both the Current tab and the last normal tab into the Ribbonbar
					// entries of KeyFromImage.
					SaveRibbonTabStates(WorkingMode.KeyFromImage, ViewerID.Ribbonbar);
				}
			}
			else if (m_currRibbonTabIDInNormalMode != ribbonTabID || sendUpdate)
			{
				// Same bookkeeping for every mode other than KeyFromImage, using the Normal
				// fields.
				if (!IsNormalTab(ribbonTabID) && IsNormalTab(m_currRibbonTabIDInNormalMode))
				{
					m_lastImageViewerIDInNormalRibbonTabInNormalMode = m_currImageViewerIDInNormalMode;
				}
				if (IsNormalTab(m_currRibbonTabIDInNormalMode))
				{
					m_lastNormalRibbonTabIDInNormalMode = m_currRibbonTabIDInNormalMode;
				}
				m_currRibbonTabIDInNormalMode = ribbonTabID;
				if (GetAvailableRibbonTabIDBasedOnAppLogic(ribbonTabID) != RibbonTabID.tabNone && this.RibbonTabChanged != null)
				{
					m_currRibbonTabIDInNormalMode = GetAvailableRibbonTabIDBasedOnAppLogic(ribbonTabID);
					this.RibbonTabChanged(this, new RibbonTabChangedEventArgs(m_currRibbonTabIDInNormalMode));
				}
				// Saved under WorkingMode.Normal even while the active mode is NoJob, Scanning or
				// Releasing, so those modes' table entries are not changed by tab moves.
				SaveRibbonTabStates(WorkingMode.Normal, ViewerID.Ribbonbar);
			}
		}

		/// <summary>
		/// Records a new image viewer for the active mode. It runs only on a change or when
		/// sendUpdate forces it, raises ImageViewerChanged and saves into the table. It does
		/// nothing in NoMode.
		/// </summary>
		private void SetCurrent(ImageViewerID imageViewerID, bool sendUpdate)
		{
			if (WorkingMode == WorkingMode.NoMode)
			{
				return;
			}
			if (WorkingMode == WorkingMode.KeyFromImage)
			{
				if (m_currImageViewerIDInKFIMode != imageViewerID || sendUpdate)
				{
					m_currImageViewerIDInKFIMode = imageViewerID;
					// Any viewer other than SingleImage becomes the fallback for a double click,
					// FileStructureViewer included. So after SwitchToHome, a double click on
					// SingleImage returns to FileStructureViewer.
					if (m_currImageViewerIDInKFIMode != ImageViewerID.SingleImage)
					{
						m_ThumbnailViewerUsedInKFIMode = m_currImageViewerIDInKFIMode;
					}
					// The flag sent with the event is true only while the current tab is normal
					// (the IsNormalTab test). The SwitchTo methods therefore set the tab before
					// the image viewer.
					bool sendUpdate2 = m_currRibbonTabIDInKFIMode != RibbonTabID.tabScanSettings && m_currRibbonTabIDInKFIMode != RibbonTabID.tabVrsCorrections;
					if (this.ImageViewerChanged != null)
					{
						this.ImageViewerChanged(this, new ImageViewerChangedEventArgs(m_currImageViewerIDInKFIMode, sendUpdate2));
					}
					SaveImageViewerStates(WorkingMode.KeyFromImage);
				}
			}
			else if (m_currImageViewerIDInNormalMode != imageViewerID || sendUpdate)
			{
				m_currImageViewerIDInNormalMode = imageViewerID;
				if (m_currImageViewerIDInNormalMode != ImageViewerID.SingleImage)
				{
					m_ThumbnailViewerUsedInNormalMode = m_currImageViewerIDInNormalMode;
				}
				bool sendUpdate3 = m_currRibbonTabIDInNormalMode != RibbonTabID.tabScanSettings && m_currRibbonTabIDInNormalMode != RibbonTabID.tabVrsCorrections;
				if (this.ImageViewerChanged != null)
				{
					this.ImageViewerChanged(this, new ImageViewerChangedEventArgs(m_currImageViewerIDInNormalMode, sendUpdate3));
				}
				SaveImageViewerStates(WorkingMode.Normal);
			}
		}

		/// <summary>
		/// Derives the state fields from the table. SingleImage is used if visible. Otherwise
		/// CompactBatchThumbnail is used if BatchThumbnail is visible and compact, and
		/// BatchThumbnail in every other case. With the defaults this gives SingleImage on tabHome
		/// for KeyFromImage and BatchThumbnail on tabHome for Normal. FileStructureViewer is never
		/// produced here.
		/// </summary>
		private void LoadStates()
		{
			m_currImageViewerIDInKFIMode = ((!WorkingModesList[WorkingMode.KeyFromImage][WorkingModeStateID.Current][ViewerID.SingleImage].Visible) ? ((WorkingModesList[WorkingMode.KeyFromImage][WorkingModeStateID.Current][ViewerID.BatchThumbnail].Visible && WorkingModesList[WorkingMode.KeyFromImage][WorkingModeStateID.Current][ViewerID.BatchThumbnail].Compact) ? ImageViewerID.CompactBatchThumbnail : ImageViewerID.BatchThumbnail) : ImageViewerID.SingleImage);
			m_currRibbonTabIDInKFIMode = WorkingModesList[WorkingMode.KeyFromImage][WorkingModeStateID.Current][ViewerID.Ribbonbar].SelectedTab;
			m_lastImageViewerIDInNormalRibbonTabInKFIMode = ((!WorkingModesList[WorkingMode.KeyFromImage][WorkingModeStateID.Last][ViewerID.SingleImage].Visible) ? ((WorkingModesList[WorkingMode.KeyFromImage][WorkingModeStateID.Last][ViewerID.BatchThumbnail].Visible && WorkingModesList[WorkingMode.KeyFromImage][WorkingModeStateID.Last][ViewerID.BatchThumbnail].Compact) ? ImageViewerID.CompactBatchThumbnail : ImageViewerID.BatchThumbnail) : ImageViewerID.SingleImage);
			m_lastNormalRibbonTabIDInKFIMode = WorkingModesList[WorkingMode.KeyFromImage][WorkingModeStateID.Last][ViewerID.Ribbonbar].SelectedTab;
			// The thumbnail fallback depends only on Compact, whatever the visibility: Compact
			// true gives CompactBatchThumbnail, and false gives BatchThumbnail.
			m_ThumbnailViewerUsedInKFIMode = (WorkingModesList[WorkingMode.KeyFromImage][WorkingModeStateID.Current][ViewerID.BatchThumbnail].Compact ? ImageViewerID.CompactBatchThumbnail : ImageViewerID.BatchThumbnail);
			m_currImageViewerIDInNormalMode = ((!WorkingModesList[WorkingMode.Normal][WorkingModeStateID.Current][ViewerID.SingleImage].Visible) ? ((WorkingModesList[WorkingMode.Normal][WorkingModeStateID.Current][ViewerID.BatchThumbnail].Visible && WorkingModesList[WorkingMode.Normal][WorkingModeStateID.Current][ViewerID.BatchThumbnail].Compact) ? ImageViewerID.CompactBatchThumbnail : ImageViewerID.BatchThumbnail) : ImageViewerID.SingleImage);
			m_currRibbonTabIDInNormalMode = WorkingModesList[WorkingMode.Normal][WorkingModeStateID.Current][ViewerID.Ribbonbar].SelectedTab;
			m_lastImageViewerIDInNormalRibbonTabInNormalMode = ((!WorkingModesList[WorkingMode.Normal][WorkingModeStateID.Last][ViewerID.SingleImage].Visible) ? ((WorkingModesList[WorkingMode.Normal][WorkingModeStateID.Last][ViewerID.BatchThumbnail].Visible && WorkingModesList[WorkingMode.Normal][WorkingModeStateID.Last][ViewerID.BatchThumbnail].Compact) ? ImageViewerID.CompactBatchThumbnail : ImageViewerID.BatchThumbnail) : ImageViewerID.SingleImage);
			m_lastNormalRibbonTabIDInNormalMode = WorkingModesList[WorkingMode.Normal][WorkingModeStateID.Last][ViewerID.Ribbonbar].SelectedTab;
			m_ThumbnailViewerUsedInNormalMode = (WorkingModesList[WorkingMode.Normal][WorkingModeStateID.Current][ViewerID.BatchThumbnail].Compact ? ImageViewerID.CompactBatchThumbnail : ImageViewerID.BatchThumbnail);
		}

		/// <summary>
		/// Writes the current tab into the Current Ribbonbar entry and the last normal tab into the
		/// Last entry. Each is cloned before editing, and UpdateWorkingModeState then moves Focused
		/// onto Ribbonbar in both maps, clearing it on the other viewers.
		/// </summary>
		private void SaveRibbonTabStates(WorkingMode workingMode, ViewerID viewerID)
		{
			ViewerState viewerState = GetViewerState(workingMode, WorkingModeStateID.Current, viewerID).Clone() as ViewerState;
			if (workingMode == WorkingMode.KeyFromImage)
			{
				viewerState.SelectedTab = m_currRibbonTabIDInKFIMode;
			}
			else
			{
				viewerState.SelectedTab = m_currRibbonTabIDInNormalMode;
			}
			UpdateWorkingModeState(workingMode, WorkingModeStateID.Current, viewerID, viewerState);
			ViewerState viewerState2 = GetViewerState(workingMode, WorkingModeStateID.Last, viewerID).Clone() as ViewerState;
			if (workingMode == WorkingMode.KeyFromImage)
			{
				viewerState2.SelectedTab = m_lastNormalRibbonTabIDInKFIMode;
			}
			else
			{
				viewerState2.SelectedTab = m_lastNormalRibbonTabIDInNormalMode;
			}
			UpdateWorkingModeState(workingMode, WorkingModeStateID.Last, viewerID, viewerState2);
		}

		/// <summary>
		/// Stores the current and last image viewers as Compact flags on the SingleImage or
		/// BatchThumbnail entry. UpdateWorkingModeState then focuses that entry, and
		/// MakeImageViewersConsistent shows it and hides its counterpart.
		/// </summary>
		private void SaveImageViewerStates(WorkingMode workingMode)
		{
			if (workingMode == WorkingMode.KeyFromImage)
			{
				// Everything except SingleImage maps to the BatchThumbnail entry,
				// FileStructureViewer included. Compact is true only for CompactBatchThumbnail.
				ViewerID viewerID = ((m_currImageViewerIDInKFIMode == ImageViewerID.SingleImage) ? ViewerID.SingleImage : ViewerID.BatchThumbnail);
				ViewerState viewerState = GetViewerState(workingMode, WorkingModeStateID.Current, viewerID).Clone() as ViewerState;
				viewerState.Compact = (m_currImageViewerIDInKFIMode == ImageViewerID.CompactBatchThumbnail);
				UpdateWorkingModeState(workingMode, WorkingModeStateID.Current, viewerID, viewerState);
			}
			else
			{
				ViewerID viewerID2 = ((m_currImageViewerIDInNormalMode == ImageViewerID.SingleImage) ? ViewerID.SingleImage : ViewerID.BatchThumbnail);
				ViewerState viewerState2 = GetViewerState(workingMode, WorkingModeStateID.Current, viewerID2).Clone() as ViewerState;
				viewerState2.Compact = (m_currImageViewerIDInNormalMode == ImageViewerID.CompactBatchThumbnail);
				UpdateWorkingModeState(workingMode, WorkingModeStateID.Current, viewerID2, viewerState2);
			}
			if (workingMode == WorkingMode.KeyFromImage)
			{
				// The Last map takes the viewer remembered on leaving a normal tab, so LoadStates
				// can later restore m_lastImageViewerIDInNormalRibbonTab from it.
				ViewerID viewerID3 = ((m_lastImageViewerIDInNormalRibbonTabInKFIMode == ImageViewerID.SingleImage) ? ViewerID.SingleImage : ViewerID.BatchThumbnail);
				ViewerState viewerState3 = GetViewerState(workingMode, WorkingModeStateID.Last, viewerID3).Clone() as ViewerState;
				viewerState3.Compact = (m_lastImageViewerIDInNormalRibbonTabInKFIMode == ImageViewerID.CompactBatchThumbnail);
				UpdateWorkingModeState(workingMode, WorkingModeStateID.Last, viewerID3, viewerState3);
			}
			else
			{
				ViewerID viewerID4 = ((m_lastImageViewerIDInNormalRibbonTabInNormalMode == ImageViewerID.SingleImage) ? ViewerID.SingleImage : ViewerID.BatchThumbnail);
				ViewerState viewerState4 = GetViewerState(workingMode, WorkingModeStateID.Last, viewerID4).Clone() as ViewerState;
				viewerState4.Compact = (m_lastImageViewerIDInNormalRibbonTabInNormalMode == ImageViewerID.CompactBatchThumbnail);
				UpdateWorkingModeState(workingMode, WorkingModeStateID.Last, viewerID4, viewerState4);
			}
		}

		public void SetCurrentWorkingMode(WorkingMode nWorkingMode)
		{
			SetCurrentWorkingMode(nWorkingMode, relayout: true);
		}

		/// <summary>
		/// Switches the working mode and re-applies the stored layout. It runs only when the mode
		/// changes, but a request for NoMode always runs, even when already in NoMode.
		/// </summary>
		public void SetCurrentWorkingMode(WorkingMode nWorkingMode, bool relayout)
		{
			if (WorkingMode != nWorkingMode || WorkingMode == WorkingMode.NoMode)
			{
				// The field is set before the event so that handlers and the SetCurrent calls
				// below see the new mode.
				WorkingMode = nWorkingMode;
				EclipseToolsManager.GetInstance().RibbonForm?.HideBalloonEx();
				if (this.WorkingModeChanged != null)
				{
					// While a handler is subscribed, the new mode must have an entry in
					// WorkingModesList, or the indexer throws before any relayout.
					this.WorkingModeChanged(this, new WorkingModeChangedEventArgs(WorkingMode, WorkingModesList[WorkingMode]));
				}
				if (relayout)
				{
					if (WorkingMode == WorkingMode.KeyFromImage)
					{
						SwitchToKFI();
					}
					else if (nWorkingMode != WorkingMode.NoMode)
					{
						// Replays the stored Normal-side tab and viewer with sendUpdate true, so
						// both events fire even when the values did not change.
						SetCurrent(m_currRibbonTabIDInNormalMode, sendUpdate: true);
						SetCurrent(m_currImageViewerIDInNormalMode, sendUpdate: true);
					}
				}
				else
				{
					// Without relayout, the active side is reset to tabHome and
					// FileStructureViewer. In NoMode both calls return at once.
					SetCurrent(RibbonTabID.tabHome, sendUpdate: true);
					SetCurrent(ImageViewerID.FileStructureViewer, sendUpdate: true);
				}
			}
		}

		public void SetCurrentImageViewer(ImageViewerID imageViewerID)
		{
			SetCurrent(imageViewerID, sendUpdate: true);
		}

		/// <summary>
		/// The two special tabs get their own switch methods. For any other tab the image viewer is
		/// restored according to whether the tab moves from the special group back to the normal
		/// group.
		/// </summary>
		public void SetCurrentRibbonTab(RibbonTabID ribbonTabID)
		{
			if (ribbonTabID == RibbonTabID.tabScanSettings)
			{
				SwitchToVRSScanSetting();
				return;
			}
			if (ribbonTabID == RibbonTabID.tabVrsCorrections)
			{
				SwitchToVRSCorrection();
				return;
			}
			bool flag;
			if (WorkingMode == WorkingMode.KeyFromImage)
			{
				// The new tab is always normal here, so flag is true only when the current tab is
				// special. For example, in Normal mode on tabVrsCorrections with
				// m_lastImageViewerIDInNormalRibbonTabInNormalMode = BatchThumbnail, choosing
				// tabHome sets tabHome and then BatchThumbnail.
				flag = (IsNormalTab(m_currRibbonTabIDInKFIMode) != IsNormalTab(ribbonTabID));
				SetCurrent(ribbonTabID, sendUpdate: true);
				if (flag)
				{
					SetCurrent(m_lastImageViewerIDInNormalRibbonTabInKFIMode, sendUpdate: true);
				}
				else
				{
					SetCurrent(m_currImageViewerIDInKFIMode, sendUpdate: true);
				}
			}
			else
			{
				flag = (IsNormalTab(m_currRibbonTabIDInNormalMode) != IsNormalTab(ribbonTabID));
				SetCurrent(ribbonTabID, sendUpdate: true);
				if (flag)
				{
					SetCurrent(m_lastImageViewerIDInNormalRibbonTabInNormalMode, sendUpdate: true);
				}
				else
				{
					SetCurrent(m_currImageViewerIDInNormalMode, sendUpdate: true);
				}
			}
		}

		/// <summary>
		/// Toggles between the normal layout and the VRS corrections view. In KeyFromImage: on
		/// tabHome with BatchThumbnail, the first click gives tabVrsCorrections with SingleImage
		/// and remembers BatchThumbnail and tabHome. The second click restores tabHome and
		/// BatchThumbnail. On tabHome with SingleImage, it returns to the last thumbnail viewer.
		/// Other KFI tabs do nothing.
		/// </summary>
		public void ReceiveDoubleClick()
		{
			if (WorkingMode == WorkingMode.KeyFromImage)
			{
				if (m_currRibbonTabIDInKFIMode == RibbonTabID.tabVrsCorrections)
				{
					SetCurrent(RibbonTabID.tabHome, sendUpdate: false);
					SetCurrent(m_lastImageViewerIDInNormalRibbonTabInKFIMode, sendUpdate: false);
				}
				else if (m_currRibbonTabIDInKFIMode == RibbonTabID.tabHome)
				{
					if (m_currImageViewerIDInKFIMode == ImageViewerID.SingleImage)
					{
						SetCurrent(m_ThumbnailViewerUsedInKFIMode, sendUpdate: false);
					}
					else
					{
						SetCurrent(RibbonTabID.tabVrsCorrections, sendUpdate: false);
						SetCurrent(ImageViewerID.SingleImage, sendUpdate: true);
					}
				}
			}
			else if (m_currRibbonTabIDInNormalMode == RibbonTabID.tabVrsCorrections || m_currRibbonTabIDInNormalMode == RibbonTabID.tabScanSettings)
			{
				// Outside KeyFromImage, both special tabs return to the last normal tab. The
				// viewer is always reset to FileStructureViewer rather than to the remembered
				// image viewer.
				SetCurrent(m_lastNormalRibbonTabIDInNormalMode, sendUpdate: false);
				SetCurrent(ImageViewerID.FileStructureViewer, sendUpdate: false);
			}
			else if (m_currImageViewerIDInNormalMode == ImageViewerID.SingleImage)
			{
				SetCurrent(m_ThumbnailViewerUsedInNormalMode, sendUpdate: false);
			}
			else
			{
				SetCurrent(RibbonTabID.tabVrsCorrections, sendUpdate: false);
				SetCurrent(ImageViewerID.SingleImage, sendUpdate: true);
			}
		}

		/// <summary>
		/// Entering KeyFromImage always shows SingleImage. The tab becomes tabHome unless the
		/// Normal side was on tabVrsCorrections, which is then carried over.
		/// </summary>
		private void SwitchToKFI()
		{
			if (m_currRibbonTabIDInNormalMode != RibbonTabID.tabVrsCorrections)
			{
				SetCurrent(RibbonTabID.tabHome, sendUpdate: true);
			}
			else
			{
				SetCurrent(m_currRibbonTabIDInNormalMode, sendUpdate: true);
			}
			SetCurrent(ImageViewerID.SingleImage, sendUpdate: true);
		}

		/// <summary>
		/// The tab is set first so the SingleImage change carries a false update flag. The image
		/// viewer call is forced so ImageViewerChanged is always raised.
		/// </summary>
		public void SwitchToVRSCorrection()
		{
			SetCurrent(RibbonTabID.tabVrsCorrections, sendUpdate: false);
			SetCurrent(ImageViewerID.SingleImage, sendUpdate: true);
		}

		/// <summary>
		/// Guarded against re-entry: a nested call made from an event handler during the switch
		/// returns at once. finally clears the guard even if a handler throws.
		/// </summary>
		public void SwitchToVRSScanSetting()
		{
			if (!bSwitchingToVRSScanSettings)
			{
				bSwitchingToVRSScanSettings = true;
				try
				{
					SetCurrent(RibbonTabID.tabScanSettings, sendUpdate: false);
					SetCurrent(ImageViewerID.SingleImage, sendUpdate: true);
				}
				finally
				{
					bSwitchingToVRSScanSettings = false;
				}
			}
		}

		/// <summary>
		/// Same guard pattern as SwitchToVRSScanSetting. This switch moves to tabServerSetup, which
		/// counts as a normal tab, with FileStructureViewer.
		/// </summary>
		public void SwitchToServerSetup()
		{
			if (!bSwitchingToServerSetup)
			{
				bSwitchingToServerSetup = true;
				try
				{
					SetCurrent(RibbonTabID.tabServerSetup, sendUpdate: false);
					SetCurrent(ImageViewerID.FileStructureViewer, sendUpdate: true);
				}
				finally
				{
					bSwitchingToServerSetup = false;
				}
			}
		}

		/// <summary>
		/// Tab first, then a forced image viewer update. ImageViewerChanged always fires, but
		/// RibbonTabChanged fires only when the tab actually changes.
		/// </summary>
		public void SwitchToHome()
		{
			SetCurrent(RibbonTabID.tabHome, sendUpdate: false);
			SetCurrent(ImageViewerID.FileStructureViewer, sendUpdate: true);
		}

		public void SwitchToHelp()
		{
			SetCurrent(RibbonTabID.tabHelp, sendUpdate: false);
			SetCurrent(ImageViewerID.FileStructureViewer, sendUpdate: true);
		}
	}
}
