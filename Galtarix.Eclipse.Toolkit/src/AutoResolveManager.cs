using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// Tracks one recoverable scanner fault at a time: which error is active, whether the operator
	/// canceled, ignored or resumed, and when the dialog has closed. State changes go through
	/// m_Lock so a scanning thread and the UI thread see the same values.
	/// </summary>
	public class AutoResolveManager
	{
		#region Private Fields
		private List<AutoResolveItem> m_AutoResolveItemList = new List<AutoResolveItem>();
		private ScannerSettings m_ScannerSettings;
		private ScannerCapabilities m_ScannerCapabilities;
		private AutoResolveItem m_CurrentAutoResolveItem;
		private int m_CurrentErrorCode;
		private bool m_Canceled;
		private bool m_Ignored;
		private bool m_Resumed;
		private bool m_Closed;
		private object m_Lock = new object();
		public AutoResolveDialogManager m_AutoResolveDialogManager;
		#endregion Private Fields
		#region Public Properties
		public int CurrentErrorCode { get { return m_CurrentErrorCode; } }
		public AutoResolveItem CurrentAutoResolveItem { get { return m_CurrentAutoResolveItem; } }
		public bool AutoResolveCanceled { get { return m_Canceled; } set { m_Canceled = value; } }
		public bool AutoResolveIgnored { get { return m_Ignored; } set { m_Ignored = value; } }
		public bool AutoResolveResumed { get { return m_Resumed; } set { m_Resumed = value; } }
		#endregion Public Properties
		#region Public Events
		public event EventHandler<AutoResolveArgs> AutoResolveStarted;
		public event EventHandler<AutoResolveArgs> AutoResolveFinished;
		#endregion Public Events
		#region Public Methods
		/// <summary>
		/// This method should be used before/or when a scanning operation is initiated.
		/// </summary>
		/// <param name="settings">The current scanner settings.</param>
		/// <param name="capabilities">The current scanner capabilites.</param>
		public void StartScan(ScannerSettings settings, ScannerCapabilities capabilities)
		{
			m_ScannerSettings = settings;
			m_ScannerCapabilities = capabilities;
			m_CurrentErrorCode = 0;
			m_CurrentAutoResolveItem = null;
			m_Ignored = false;
			m_Resumed = false;
			m_Canceled = false;
			// Starts as true because no dialog is open yet, so a CloseAutoResolveDialog call
			// before any dialog is shown does not wait.
			m_Closed = true;
			BuildAutoResolveList();
		}
		/// <summary>
		/// This method should be used when a scanning error that could have been resolved
		/// by auto-resolve occurs. This should not be called before a getPage call in a file based
		/// paging manner.
		/// </summary>
		public bool CheckAutoResolveError(int errorCode, Page page)
		{
			// Returns true when the caller should treat the error as handled by auto-resolve and
			// keep waiting or retrying, and false when the error should go through as a normal
			// failure.
			lock (m_Lock)
			{
				// A zero code means the scan got going again, so any open dialog is closed and the
				// cancel and resume flags are reset for the next fault.
				if (errorCode == 0)
				{
					m_Canceled = false;
					m_Resumed = false;
					if (m_CurrentErrorCode != 0)
					{
						CloseAutoResolve();
					}
					return false;
				}
				// Once resumed, later errors in the same episode are not held back, so they go to
				// the caller.
				if (m_Resumed)
				{
					return false;
				}
				if (m_Canceled)
				{
					return true;
				}
				// While a fault is active, a repeat of the same code, or a follow-on code from
				// RetryOnErrorCode, stays in the current episode instead of opening a new dialog.
				if (m_CurrentErrorCode != 0)
				{
					if (RetryOnErrorCode(errorCode) || m_CurrentErrorCode == errorCode)
					{
						return true;
					}
				}
				// A -366 after a -306 fault only marks the fault as ignored; it then falls through
				// to CloseAutoResolve and returns false.
				if (m_CurrentErrorCode == -306 &&
					errorCode == -366)
				{
					m_Ignored = true;
				}
				else if (errorCode == -39)
				{
					m_Canceled = true;
				}
				else
				{
					foreach (AutoResolveItem item in m_AutoResolveItemList)
					{
						if (item.ErrorCode == errorCode)
						{
							// An item not set to auto-resolve is still taken when another fault is
							// already active, so one fault replacing another keeps the dialog flow
							// going.
							if (item.AutoResolve || m_CurrentErrorCode != 0)
							{
								if (m_CurrentErrorCode == 0)
								{
									m_Canceled = false;
									m_Ignored = false;
									m_Resumed = false;
								}
								else
								{
									// The earlier fault's dialog is closed and its finished event
									// raised before the new item is recorded.
									CloseAutoResolve();
								}
								m_CurrentAutoResolveItem = item;
								m_CurrentErrorCode = errorCode;
								RaiseAutoResolveStarted(page);
								// In folder scan mode no dialog is shown; the started event is
								// raised and the episode ends through CloseAutoResolve, which
								// calls AutoResolveClosed directly.
								if (!ScannerSource.UsingFolderScan)
								{
									ShowAutoResolveDialog(page);
								}
								return true;
							}
						}
					}
				}
				// Reached for codes with no matching item, including -39 after it sets m_Canceled,
				// so any open episode is closed and the error goes back to the caller.
				CloseAutoResolve();
				return false;
			}
		}
		/// <summary>
		/// This method can be called after a scanning operation has completed to ensure the auto-resolve
		/// dialog has been closed and all events have been raised. This method does not need to be called
		/// after all scanning operations just when the last page retrieved from a call to ProcessCaptureSource
		/// is less than expected.
		/// </summary>
		public void CloseAutoResolve()
		{
			// Ends the episode in both modes; in dialog mode this blocks until the dialog's close
			// handler has set m_Closed.
			lock (m_Lock)
			{
				if (ScannerSource.UsingFolderScan)
				{
					AutoResolveClosed();
				}
				else
				{
					CloseAutoResolveDialog();
				}
				m_CurrentErrorCode = 0;
				m_CurrentAutoResolveItem = null;
			}
		}
		#endregion Public Methods
		#region Private Methods
		private delegate void DoDialogMethod();

		/// <summary>
		/// Creates the auto-resolve dialog and shows it.
		/// </summary>
		private void ShowAutoResolveDialog(Page page)
		{
			// A new dialog manager is made for each fault, so CloseAutoResolveDialog always closes
			// the latest dialog.
			m_AutoResolveDialogManager = new AutoResolveDialogManager(this);
			m_AutoResolveDialogManager.Load();
			// Cleared before the dialog is shown so that CloseAutoResolveDialog waits for
			// AutoResolveClosed to run after ShowDialog returns.
			m_Closed = false;

			Form autoResolveDialog = null;
			if (!ToolkitManager.InvokeRequired)
			{
				autoResolveDialog = ToolkitManager.CreateAutoResolveDialog(m_AutoResolveDialogManager);
			}
			else
			{
				// The form is created synchronously on the UI thread so that autoResolveDialog is
				// set before the queued show delegate uses it.
				ToolkitManager.Invoke(new DoDialogMethod(
					delegate ()
					{
						autoResolveDialog = ToolkitManager.CreateAutoResolveDialog(m_AutoResolveDialogManager);
					}));
			}
			if (ToolkitManager.InvokeRequired)
			{
				// Queued with BeginInvoke because ShowDialog blocks until the dialog closes; the
				// calling thread holds m_Lock and must not be blocked here.
				ToolkitManager.BeginInvoke(new DoDialogMethod(
					delegate ()
					{
						if (ToolkitManager.CurrentControl == null)
						{
							autoResolveDialog.ShowDialog();
						}
						else
						{
							autoResolveDialog.ShowDialog(ToolkitManager.CurrentControl);
						}
						AutoResolveClosed();
					}));
			}
			else
			{
				if (ToolkitManager.CurrentControl == null)
				{
					autoResolveDialog.ShowDialog();
				}
				else
				{
					autoResolveDialog.ShowDialog(ToolkitManager.CurrentControl);
				}
				AutoResolveClosed();
			}
		}

		/// <summary>
		/// This method should be called after the auto-resolve dialog is closed.
		/// </summary>
		private void AutoResolveClosed()
		{
			// Runs on whichever thread closed the dialog; the Pulse wakes any thread waiting in
			// CloseAutoResolveDialog.
			lock (m_Lock)
			{
				RaiseAutoResolveFinished();
				m_CurrentAutoResolveItem = null;
				m_CurrentErrorCode = 0;
				m_Closed = true;
				Monitor.Pulse(m_Lock);
			}
		}

		/// <summary>
		/// This method is used to close the auto-resolve dialog.
		/// </summary>
		private void CloseAutoResolveDialog()
		{
			lock (m_Lock)
			{
				if (m_AutoResolveDialogManager != null)
				{
					if (ToolkitManager.InvokeRequired)
					{
						AutoResolveDialogManager dialogManager = m_AutoResolveDialogManager;
						ToolkitManager.BeginInvoke(new DoDialogMethod(
							delegate ()
							{
								dialogManager.CloseDialog();
							}));
					}
					else
					{
						m_AutoResolveDialogManager.CloseDialog();
					}
					// Monitor.Wait gives up m_Lock while it waits, which lets AutoResolveClosed
					// take the lock, set m_Closed and pulse. The loop guards against waking early.
					while (!m_Closed)
					{
						Monitor.Wait(m_Lock);
					}
				}
			}
		}

		/// <summary>
		/// This method checks for additional errors that should be retried when they occur.
		/// </summary>
		private bool RetryOnErrorCode(int errorCode)
		{
			// Device-specific follow-on codes that count as part of the current fault. Most need a
			// fault already active; the -38 after -306 case holds for any scanner.
			if (ScannerSource.CurrentScanner.ScannerInfo.ScannerName.Contains("Bell & Howell 8000") &&
				errorCode == -165 && m_CurrentErrorCode != 0)
			{
				return true;
			}
			if (ScannerSource.CurrentScanner.ScannerInfo.ScannerName.Contains("Bell & Howell 8000") &&
				errorCode == -53 &&
				m_CurrentErrorCode == -38)
			{
				return true;
			}
			if (errorCode == -38 && m_CurrentErrorCode == -306)
			{
				return true;
			}
			if (ScannerSource.CurrentScanner.ScannerInfo.ScannerName.Contains("HP Scanjet 7000") &&
				errorCode == -217 &&
				m_CurrentErrorCode == -38)
			{
				return true;
			}
			if (ScannerSource.CurrentScanner.ScannerInfo.ScannerName.Contains("Epson GT-S80") &&
				errorCode == -217 &&
				m_CurrentErrorCode != 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// This method raises the auto-resolve started event.
		/// </summary>
		private void RaiseAutoResolveStarted(Page page)
		{
			ToolkitManager.RaiseEvent(AutoResolveStarted, this, new AutoResolveArgs(m_CurrentAutoResolveItem, page));
		}

		/// <summary>
		/// This method raises the auto-resolve stopped event.
		/// </summary>
		private void RaiseAutoResolveFinished()
		{
			AutoResolveArgs args = new AutoResolveArgs(m_CurrentAutoResolveItem);
			args.Canceled = m_Canceled;
			ToolkitManager.RaiseEvent(AutoResolveFinished, this, args);
		}

		/// <summary>
		/// This method builds an auto-resolve list based on the current scanner, its settings and capabilities.
		/// </summary>
		private void BuildAutoResolveList()
		{
			// The list is rebuilt on every StartScan so that it matches the current settings and
			// capabilities. An item is added only when the scanner supports auto-resolve for that
			// fault, and its AutoResolve flag comes from the user's chosen action.
			m_CurrentAutoResolveItem = null;
			m_AutoResolveItemList.Clear();
			if (m_ScannerCapabilities.HasHVRS)
			{
				m_AutoResolveItemList.Add(new AutoResolveItem(-356,
					true, Toolkit.Resources.WaitingForOperator, Toolkit.Resources.OperatorActionRequired));
			}
			if (m_ScannerCapabilities.OutOfPaperActions.Contains(ErrorAction.AutoResolve))
			{
				m_AutoResolveItemList.Add(new AutoResolveItem(-37,
					m_ScannerSettings.OutOfPaperAction == ErrorAction.AutoResolve, Toolkit.Resources.OutOfPaper, Toolkit.Resources.LoadMorePaper));
			}
			if (m_ScannerCapabilities.PaperJamActions.Contains(ErrorAction.AutoResolve))
			{
				m_AutoResolveItemList.Add(new AutoResolveItem(-38,
					m_ScannerSettings.PaperJamAction == ErrorAction.AutoResolve, Toolkit.Resources.PaperJam, Toolkit.Resources.ClearPaperJam));
			}
			if (m_ScannerCapabilities.CoverOpenActions.Contains(ErrorAction.AutoResolve))
			{
				m_AutoResolveItemList.Add(new AutoResolveItem(-122,
					m_ScannerSettings.CoverOpenAction == ErrorAction.AutoResolve, Toolkit.Resources.CoverOpen, Toolkit.Resources.CloseScannerCover));
			}
			if (m_ScannerCapabilities.MultiFeedActions.Contains(ErrorAction.AutoResolve))
			{
				// For a multifeed, the scanner's ignore and resume support picks the operator
				// message and the message shown after an ignore.
				bool hasResume = ScannerSource.CurrentScanner.IsHVRSAndRequiresResume;
				m_AutoResolveItemList.Add(new AutoResolveItem(-306,
					m_ScannerSettings.MultiFeedActionE == ErrorAction.AutoResolve, Toolkit.Resources.Multifeed,
					ScannerSource.CurrentScanner.IsHVRSAndCanIgnoreMF ? (hasResume ? Toolkit.Resources.IgnoreStopOrLoadPagesAndResume : Toolkit.Resources.LoadPagesForRescanHVRS) : Toolkit.Resources.LoadPagesForRescan,
					ScannerSource.CurrentScanner.IsHVRSAndCanIgnoreMF, hasResume,
					hasResume ? Toolkit.Resources.MultifeedIgnoredStopOrResume : Toolkit.Resources.MultifeedIgnored));
			}
		}
		#endregion Private Methods
	}
}
