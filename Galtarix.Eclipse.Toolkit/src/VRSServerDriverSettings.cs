/*
 * Holds the server driver's values that XmlSerializer saves and loads, along with runtime state
 * marked XmlIgnore: the input folder list, the feeder thread and the feeder. ShowTestDriverDialog
 * fills in the shared settings' input folders and shows the driver dialog. On an OK result it
 * creates an ImageFeeder and starts a new thread that runs ImageFeeder.Go.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Threading;
using System.Collections.Generic;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// Summary description for VRSServerDriverSettings.
	/// </summary>
	[Serializable()]
	public class VRSServerDriverSettings
	{
		private string sourceImageFolder = string.Empty;
		/// <summary>
		/// These defaults apply to a new object and to any field missing from a loaded XML file:
		/// rate 5, session 60, count 1000, random rate off, random folder on.
		/// </summary>
		private int deliveryRate = 5;
		private int sessionTime = 60;
		private int imageCount = 1000;
		private bool randomDeliveryRate = false;
		private bool randomInputFolder = true;

		[XmlIgnore]
		private ArrayList inputFolders = new ArrayList();
		[XmlIgnore]
		private Thread m_ThreadImageFeeder = new Thread(new ThreadStart(ImageFeeder.Go));

		[XmlIgnore]
		private ImageFeeder m_ImageFeeder = null;

		/// <summary>
		/// Default constructor
		/// </summary>
		public VRSServerDriverSettings()
		{
		}

		public string SourceImageFolder
		{
			get
			{
				return sourceImageFolder;
			}
			set
			{
				sourceImageFolder = value;
			}
		}

		[XmlIgnore]
		public ArrayList InputFolders
		{
			get
			{
				return inputFolders;
			}
			set
			{
				inputFolders = value;
			}
		}

		public int DeliveryRate
		{
			get
			{
				return deliveryRate;
			}
			set
			{
				deliveryRate = value;
			}
		}

		public int SessionTime
		{
			get
			{
				return sessionTime;
			}
			set
			{
				sessionTime = value;
			}
		}

		public int ImageCount
		{
			get
			{
				return imageCount;
			}
			set
			{
				imageCount = value;
			}
		}

		public bool RandomDeliveryRate
		{
			get
			{
				return randomDeliveryRate;
			}
			set
			{
				randomDeliveryRate = value;
			}
		}

		public bool RandomInputFolder
		{
			get
			{
				return randomInputFolder;
			}
			set
			{
				randomInputFolder = value;
			}
		}

		[XmlIgnore]
		public Thread ThreadImageFeeder
		{
			get
			{
				return m_ThreadImageFeeder;
			}
			set
			{
				m_ThreadImageFeeder = value;
			}
		}

		[XmlIgnore]
		public ImageFeeder ImageFeeder
		{
			get
			{
				return m_ImageFeeder;
			}
			set
			{
				m_ImageFeeder = value;
			}
		}

		public void ShowTestDriverDialog(List<string> inputFolderList)
		{
			// Works on the shared ScannerSource.ServerDriverSettings, not on this instance. The
			// list is cleared first, so folders from an earlier call do not remain.
			ScannerSource.ServerDriverSettings.InputFolders.Clear();
			ScannerSource.ServerDriverSettings.InputFolders.AddRange(inputFolderList);

			ServerDriverManager serverDriverManager = new ServerDriverManager();
			Form form = ToolkitManager.CreateServerDriverDialog(serverDriverManager);
			// Load runs after the form is created and before Init and ShowDialog, so the
			// controllers hold the current values when the form is shown.
			serverDriverManager.Load();
			ServerDriverDialog serverDriverDialog = form as ServerDriverDialog;
			serverDriverDialog.Init();
			DialogResult dr = ToolkitManager.CurrentControl != null ? form.ShowDialog(ToolkitManager.CurrentControl) : form.ShowDialog();
			if (dr == DialogResult.OK)
			{
				ScannerSource.ServerDriverSettings.ImageFeeder = new ImageFeeder(ScannerSource.ServerDriverSettings);
				// A Thread can be started only once, so each OK creates a new one, which takes the
				// caller's UI culture before Start.
				ScannerSource.ServerDriverSettings.ThreadImageFeeder = new Thread(new ThreadStart(ImageFeeder.Go));
				ScannerSource.ServerDriverSettings.ThreadImageFeeder.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
				ScannerSource.ServerDriverSettings.ThreadImageFeeder.Start();
			}
		}
	}
}
