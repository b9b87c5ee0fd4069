using System.Collections.Generic;
using System.Windows.Forms;
using Galtarix.Eclipse.Toolkit.Pages;
using Galtarix.Eclipse.Toolkit.ScannerSetting;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// This class is used to represent a scanner found event.
	/// </summary>
	public class ScannersFoundEventArgs : System.EventArgs
	{
		/// <summary>
		/// Copies the list, so later changes to the caller's list do not show in the event.
		/// </summary>
		public ScannersFoundEventArgs(List<ScannerInfo> scannerInfos)
		{
			ScannerInfoList = new List<ScannerInfo>();
			ScannerInfoList.AddRange(scannerInfos);
		}
		public List<ScannerInfo> ScannerInfoList;
	}

	/// <summary>
	/// This class is used to represent an error.
	/// </summary>
	public class ErrorArgs : System.EventArgs
	{
		private int m_KerrCode;
		private string m_Message = string.Empty;
		/// <summary>
		/// Defaults to true, so the scan is canceled unless a handler sets Cancel to false.
		/// </summary>
		private bool m_Cancel = true;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ErrorArgs(int kerrCode, string message)
		{
			m_KerrCode = kerrCode;
			m_Message = message;
		}

		/// <summary>
		/// Gets or sets the error code.
		/// </summary>
		public int KerrCode
		{
			get { return m_KerrCode; }
			set { m_KerrCode = value; }
		}

		/// <summary>
		/// Gets the message.
		/// </summary>
		public string Message
		{
			get { return m_Message; }
			set { m_Message = value; }
		}

		/// <summary>
		/// Gets or sets whether the scanner should be cancelled.
		/// </summary>
		public bool Cancel
		{
			get { return m_Cancel; }
			set { m_Cancel = value; }
		}

	}

	/// <summary>
	/// This class is used to represent a scan error.
	/// </summary>
	public class ScanErrorArgs : ErrorArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public ScanErrorArgs(ScannerSource scannerSource, int kerrCode, string message, FolderScan folderScan)
			: base(kerrCode, message)
		{
			m_ScannerSource = scannerSource;
			m_FolderScan = folderScan;
		}

		private ScannerSource m_ScannerSource;
		/// <summary>
		/// Gets the scanner source.
		/// </summary>
		public ScannerSource ScannerSource { get { return m_ScannerSource; } }

		private FolderScan m_FolderScan;
		/// <summary>
		/// Hides nothing visible: Message still reads the base class field set by the constructor.
		/// </summary>
		private string m_Message = string.Empty;

		/// <summary>
		/// Gets or sets the folder scan that was used when the error was encountered.
		/// </summary>
		public FolderScan FolderScan
		{
			get { return m_FolderScan; }
			set { m_FolderScan = value; }
		}
	}

	/// <summary>
	/// This class represents the scanner selected event.
	/// </summary>
	public class ScannerSelectedArgs : ScannerInfoArgs
	{
		private bool m_Canceled;
		public ScannerSelectedArgs(ScannerInfo scannerInfo)
			: base(scannerInfo)
		{
		}
		/// <summary>
		/// Gets or sets whether the scanner selected event was canceled.
		/// </summary>
		public bool Canceled
		{
			get { return m_Canceled; }
			set { m_Canceled = value; }
		}
	}

	/// <summary>
	/// This class represents the auto-resolve event.
	/// </summary>
	public class AutoResolveArgs : System.EventArgs
	{
		public AutoResolveArgs(AutoResolveItem item)
		{
			m_AutoResolveItem = item;
		}

		public AutoResolveArgs(AutoResolveItem item, Page page) : this(item)
		{
			m_Page = page;
		}

		private AutoResolveItem m_AutoResolveItem;
		/// <summary>
		/// Gets or sets the auto-resolve item
		/// </summary>
		public AutoResolveItem AutoResolveItem
		{
			get
			{
				return m_AutoResolveItem;
			}
			set
			{
				m_AutoResolveItem = value;
			}
		}

		private bool m_Canceled;
		/// <summary>
		/// Gets or sets whether auto-resolved was cancelled
		/// </summary>
		public bool Canceled
		{
			get
			{
				return m_Canceled;
			}
			set
			{
				m_Canceled = value;
			}
		}

		private Page m_Page;
		/// <summary>
		/// Gets or sets the page associated with this event.
		/// </summary>
		public Page Page
		{
			get { return m_Page; }
			set { m_Page = value; }
		}
	}

	/// <summary>
	/// This class represents the scanner information event.
	/// </summary>
	public class ScannerInfoArgs : System.EventArgs
	{
		private ScannerInfo m_scannerInfo;
		/// <summary>
		/// Constructor.
		/// </summary>
		public ScannerInfoArgs(ScannerInfo scannerInfo)
		{
			m_scannerInfo = scannerInfo;
		}
		/// <summary>
		/// Gets the scanner info.
		/// </summary>
		public ScannerInfo ScannerInfo { get { return m_scannerInfo; } }
		/// <summary>
		/// Gets the scanner name
		/// </summary>
		public string ScannerName { get { return m_scannerInfo.ScannerName; } }
	}

	/// <summary>
	/// This class represents an available sheet that was retrieved from the scanner.
	/// </summary>
	public class SheetAvailableEventArgs : System.EventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public SheetAvailableEventArgs(Sheet sheet)
		{
			m_sheet = sheet;
		}
		public Sheet m_sheet;
	}

	/// <summary>
	/// This class represents a scanner capabilities event.
	/// </summary>
	public class CapabilitiesArgs : System.EventArgs
	{
		private ScannerSource m_scannerSource;
		/// <summary>
		/// Constructor.
		/// </summary>
		public CapabilitiesArgs(ScannerSource scannerSource)
		{
			m_scannerSource = scannerSource;
		}
		/// <summary>
		/// Gets the scanner capabilites.
		/// </summary>
		public ScannerCapabilities Capabilities { get { return m_scannerSource.ScannerCapabilities; } }
		/// <summary>
		/// Gets the scanner source.
		/// </summary>
		public ScannerSource ScannerSource { get { return m_scannerSource; } }
		/// <summary>
		/// Gets the scanner info.
		/// </summary>
		public ScannerInfo ScannerInfo { get { return m_scannerSource.ScannerInfo; } }
		/// <summary>
		/// Gets the scanner name.
		/// </summary>
		public string ScannerName { get { return m_scannerSource.ScannerInfo.ScannerName; } }
	}

	/// <summary>
	/// This class represents a settings event.
	/// </summary>
	public class SettingsArgs : System.EventArgs
	{
		private ScannerSource m_scannerSource;
		/// <summary>
		/// Constructor.
		/// </summary>
		public SettingsArgs(ScannerSource scannerSource)
		{
			m_scannerSource = scannerSource;
		}
		/// <summary>
		/// Gets the scanner settigns.
		/// </summary>
		public ScannerSettings Settings { get { return m_scannerSource.ScannerSettings; } }
		/// <summary>
		/// Gets the scanner source.
		/// </summary>
		public ScannerSource ScannerSource { get { return m_scannerSource; } }
		/// <summary>
		/// Gets the scanner info.
		/// </summary>
		public ScannerInfo ScannerInfo { get { return m_scannerSource.ScannerInfo; } }
		/// <summary>
		/// Gets the scanner name.
		/// </summary>
		public string ScannerName { get { return m_scannerSource.ScannerInfo.ScannerName; } }
	}

	/// <summary>
	/// This class represents a scanner source event.
	/// </summary>
	public class ScannerSourceArgs : System.EventArgs
	{
		private ScannerSource m_ScannerSource;
		private ScanStatus m_ScanStatus;

		/// <summary>
		/// Constructor.
		/// </summary>
		public ScannerSourceArgs(ScannerSource scannerSource)
		{
			m_ScannerSource = scannerSource;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ScannerSourceArgs(ScannerSource scannerSource, ScanStatus scanStatus)
		{
			m_ScannerSource = scannerSource;
			m_ScanStatus = scanStatus;
		}

		/// <summary>
		/// Gets the scanner source.
		/// </summary>
		public ScannerSource ScannerSource { get { return m_ScannerSource; } }

		/// <summary>
		/// Gets the scanner info.
		/// </summary>
		public ScannerInfo ScannerInfo { get { return m_ScannerSource.ScannerInfo; } }

		/// <summary>
		/// Gets the scanner name.
		/// </summary>
		public string ScannerName { get { return m_ScannerSource.ScannerInfo.ScannerName; } }

		/// <summary>
		/// Gets or sets the scan status of the scanner source.
		/// </summary>
		public ScanStatus ScanStatus
		{
			get { return m_ScanStatus; }
			set { m_ScanStatus = value; }
		}


	}

	/// <summary>
	/// This class represents a status changed event.
	/// </summary>
	public class StatusChangedEventArgs : System.EventArgs
	{
		public enum StatusChanged
		{
			Unknown = 0,
			Reserved,
			Unreserved
		}

		public StatusChanged m_StatusChanged;

		/// <summary>
		/// Constructor.
		/// </summary>
		public StatusChangedEventArgs(StatusChanged StatusChanged)
		{
			m_StatusChanged = StatusChanged;
		}
	}

	/// <summary>
	/// This class represents a scanner info event.
	/// </summary>
	internal class ScannerListArgs
	{
		private List<ScannerInfo> m_scannerList;
		/// <summary>
		/// Constructor.
		/// </summary>
		public ScannerListArgs(List<ScannerInfo> scannerList)
		{
			m_scannerList = scannerList;
		}
		/// <summary>
		/// A list of scanners
		/// </summary>
		public List<ScannerInfo> ScannerList { get { return m_scannerList; } }
	}

	public class OutOfPaperArgs : System.EventArgs
	{
		/// <summary>
		/// Defaults to true, so the operation is canceled unless a handler clears it.
		/// </summary>
		private bool m_cancel = true;
		public bool Cancel
		{
			get { return m_cancel; }
			set { m_cancel = value; }
		}
	}
}
