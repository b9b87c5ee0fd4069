/*
 * Backs the server driver dialog: it registers setting and button controllers, fills them from the
 * shared ScannerSource.ServerDriverSettings in Load, and writes the user's edits back to that
 * object through change handlers. The buttons browse for the source image folder, load or save the
 * settings as XML, set DialogResult to OK, signal the running image feeder to stop, or delete the
 * files in the input folders. Which buttons are enabled depends on whether the feeder thread is
 * alive. Load reads the shared settings object, so that object must be set up before Load is
 * called.
 */
using Toolkit_Controllers = global::Galtarix.Eclipse.Toolkit.Controllers;
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using Toolkit_Controllers_Controller = global::Galtarix.Eclipse.Toolkit.Controllers.Controller;

namespace Galtarix.Eclipse.Toolkit
{
	/// <summary>
	/// Summary description for ServerDriverManager.
	/// </summary>
	public class ServerDriverManager: Toolkit_Controllers.DialogManager
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ServerDriverManager()
		{
			// The status label and image folder are registered without a handler, so changes to
			// them write nothing back. Each other setting and button sends its changes to the
			// matching Action method below.
			DoInAction(
				new Toolkit_Controllers_Controller.ControllerAction(
					delegate
					{
						AddController(m_DriverStatusLabel);
						AddController(m_ImageFolder);
						AddController(m_Seconds, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(SecondsAction));
						AddController(m_Minutes, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(MinutesAction));
						AddController(m_ImageCount, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(ImageCountAction));
						AddController(m_RandomDeliveryRate, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(RandomDeliveryRateAction));
						AddController(m_RandomInputFolder, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(RandomInputFolderAction));
						AddController(m_OpenSettingsFile, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(OpenSettingsFileAction));
						AddController(m_SaveSettingsFile, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(SaveSettingsFileAction));
						AddController(m_BrowseImageFolder, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(BrowseImageFolderAction));
						AddController(m_Go, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(GoAction));
						AddController(m_Stop, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(StopAction));
						AddController(m_Reset, new EventHandler<Toolkit_Controllers.ChangedEventArgs>(ResetAction));
					}));
		}

		#region Public methods...
		public void Load()
		{
			// Copies each persisted value of the shared settings into its controller inside one
			// Transaction. The integers are turned into strings because the numeric fields are
			// StringSettings.
			Transaction(
				new Toolkit_Controllers_Controller.ControllerAction(
					delegate
					{
						this.Seconds.Value = ScannerSource.ServerDriverSettings.DeliveryRate.ToString();
						this.Minutes.Value = ScannerSource.ServerDriverSettings.SessionTime.ToString();
						this.ImageCount.Value = ScannerSource.ServerDriverSettings.ImageCount.ToString();
						this.RandomDeliveryRate.Value = ScannerSource.ServerDriverSettings.RandomDeliveryRate;
						this.RandomInputFolder.Value = ScannerSource.ServerDriverSettings.RandomInputFolder;
						this.ImageFolder.Value = ScannerSource.ServerDriverSettings.SourceImageFolder;
						// While the feeder thread is alive, only Stop is enabled, so settings
						// cannot be opened, saved, reset or started again during a run. Otherwise
						// the button states are the reverse.
						if (ScannerSource.ServerDriverSettings.ThreadImageFeeder.IsAlive)
						{
							this.DriverStatusLabel.Value = "Running";
							this.OpenSettingsFile.Enabled = false;
							this.SaveSettingsFile.Enabled = false;
							this.Go.Enabled = false;
							this.Reset.Enabled = false;
							this.Stop.Enabled = true;
						}
						else
						{
							this.DriverStatusLabel.Value = "Stopped";
							this.OpenSettingsFile.Enabled = true;
							this.SaveSettingsFile.Enabled = true;
							this.Go.Enabled = true;
							this.Reset.Enabled = true;
							this.Stop.Enabled = false;
						}
					}));
		}
		#endregion Public methods...

		#region Private members...
		// Settings...
		private readonly Toolkit_Controllers.StringSetting m_ImageFolder = new Toolkit_Controllers.StringSetting(string.Empty);
		/// <summary>
		/// Numbers are held as text and parsed in the Action handlers, so text that is not a number
		/// can reach these controllers and is reverted there.
		/// </summary>
		private readonly Toolkit_Controllers.StringSetting m_Seconds = new Toolkit_Controllers.StringSetting(string.Empty);
		private readonly Toolkit_Controllers.StringSetting m_Minutes = new Toolkit_Controllers.StringSetting(string.Empty);
		private readonly Toolkit_Controllers.StringSetting m_ImageCount = new Toolkit_Controllers.StringSetting(string.Empty);

		public Toolkit_Controllers.StringSetting ImageFolder
		{
			get
			{
				return m_ImageFolder;
			}
		}
		public Toolkit_Controllers.StringSetting Seconds
		{
			get
			{
				return m_Seconds;
			}
		}
		public Toolkit_Controllers.StringSetting Minutes
		{
			get
			{
				return m_Minutes;
			}
		}
		public Toolkit_Controllers.StringSetting ImageCount
		{
			get
			{
				return m_ImageCount;
			}
		}
		private readonly Toolkit_Controllers.LabelSetting m_DriverStatusLabel = new Toolkit_Controllers.LabelSetting(string.Empty);
		private readonly Toolkit_Controllers.LabelSetting m_ImagesDeliveredLabel = new Toolkit_Controllers.LabelSetting(string.Empty);
		private readonly Toolkit_Controllers.LabelSetting m_TimeRemainingLabel = new Toolkit_Controllers.LabelSetting(string.Empty);
		public Toolkit_Controllers.LabelSetting DriverStatusLabel
		{
			get
			{
				return m_DriverStatusLabel;
			}
		}
		public Toolkit_Controllers.LabelSetting ImagesDeliveredLabel
		{
			get
			{
				return m_ImagesDeliveredLabel;
			}
		}
		public Toolkit_Controllers.LabelSetting TimeRemainingLabel
		{
			get
			{
				return m_TimeRemainingLabel;
			}
		}
		// Buttons...
		private readonly Toolkit_Controllers.ButtonController m_OpenSettingsFile = new Toolkit_Controllers.ButtonController();
		private readonly Toolkit_Controllers.ButtonController m_SaveSettingsFile = new Toolkit_Controllers.ButtonController();
		private readonly Toolkit_Controllers.ButtonController m_BrowseImageFolder = new Toolkit_Controllers.ButtonController();
		private readonly Toolkit_Controllers.ButtonController m_Go = new Toolkit_Controllers.ButtonController();
		private readonly Toolkit_Controllers.ButtonController m_Stop = new Toolkit_Controllers.ButtonController();
		private readonly Toolkit_Controllers.ButtonController m_Reset = new Toolkit_Controllers.ButtonController();
		private readonly Toolkit_Controllers.ToggleSetting m_RandomDeliveryRate = new Toolkit_Controllers.ToggleSetting(false);
		private readonly Toolkit_Controllers.ToggleSetting m_RandomInputFolder = new Toolkit_Controllers.ToggleSetting(false);

		public Toolkit_Controllers.ButtonController OpenSettingsFile
		{
			get
			{
				return m_OpenSettingsFile;
			}
		}
		public Toolkit_Controllers.ButtonController SaveSettingsFile
		{
			get
			{
				return m_SaveSettingsFile;
			}
		}
		public Toolkit_Controllers.ButtonController BrowseImageFolder
		{
			get
			{
				return m_BrowseImageFolder;
			}
		}
		public Toolkit_Controllers.ButtonController Go
		{
			get
			{
				return m_Go;
			}
		}
		public Toolkit_Controllers.ButtonController Stop
		{
			get
			{
				return m_Stop;
			}
		}
		public Toolkit_Controllers.ButtonController Reset
		{
			get
			{
				return m_Reset;
			}
		}
		public Toolkit_Controllers.ToggleSetting RandomDeliveryRate
		{
			get
			{
				return m_RandomDeliveryRate;
			}
		}
		public Toolkit_Controllers.ToggleSetting RandomInputFolder
		{
			get
			{
				return m_RandomInputFolder;
			}
		}
		// other data...
		private string m_BrowseFolderDescription = string.Empty;
		/// <summary>
		/// Shared by BrowseImageFolderAction and ShowFolderBrowserDialog: the caller sets the
		/// description and clears the path, and the dialog fills in the path on OK.
		/// </summary>
		private string m_BrowseFolderSelectedPath = string.Empty;
		#endregion Private members...

		#region Delegates
		/// <summary>
		/// Has the same signature as ShowFolderBrowserDialog, so that method can be passed through
		/// ToolkitManager.Invoke.
		/// </summary>
		private delegate DialogResult ShowDialogDelegate(IWin32Window owner);
		#endregion Delegates

		#region Actions
		private DialogResult ShowFolderBrowserDialog(IWin32Window owner)
		{
			// When called off the UI thread, the call goes back into this same method on the UI
			// thread and its boxed DialogResult is unboxed and returned.
			if (ToolkitManager.InvokeRequired)
			{
				return (DialogResult)ToolkitManager.Invoke(new ShowDialogDelegate(ShowFolderBrowserDialog), new object[] { owner });
			}
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			fbd.Description = m_BrowseFolderDescription;
			fbd.ShowNewFolderButton = true;
			// The dialog always opens at C:\, not at the current ImageFolder value.
			fbd.SelectedPath = "C:\\";
			// If owner is null and we have a current control, use that
			if(owner == null && ToolkitManager.CurrentControl != null)
			{
				owner = ToolkitManager.CurrentControl;
			}
			// Only an OK result updates m_BrowseFolderSelectedPath, and the caller reads that
			// field only after an OK.
			DialogResult result = fbd.ShowDialog(owner);
			if (result == DialogResult.OK)
			{
				m_BrowseFolderSelectedPath = fbd.SelectedPath;
			}
			return result;
		}

		/// <summary>
		/// Hooked up only while a settings file is being read. It warns about each XML element the
		/// settings type does not recognise, and the serializer skips that element and goes on.
		/// </summary>
		private void serializer_UnknownNode(object sender, XmlNodeEventArgs e)
		{
			MessageBox.Show("Unknown Node: " + e.Name + ", " + e.Text, "VRS Server Driver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	
		private void serializer_UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			System.Xml.XmlAttribute attr = e.Attr;
			MessageBox.Show("Unknown attribute " + attr.Name + "='" + attr.Value + "'", "VRS Server Driver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		// Browse image folder
		private void BrowseImageFolderAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			// Handlers get every change on their controller, so each one checks Pushed first and
			// acts only on the press.
			if (BrowseImageFolder.Pushed)
			{
				m_BrowseFolderDescription = "Browse for input images";
				m_BrowseFolderSelectedPath = string.Empty;
				// The check uses ArrayList.Contains, so a folder is refused only when its path
				// string equals one of the InputFolders entries.
				if (ShowFolderBrowserDialog(ToolkitManager.CurrentControl) == DialogResult.OK)
				{
					// Make sure the source folder is not one of the re-route folders
					if (ScannerSource.ServerDriverSettings.InputFolders.Contains(m_BrowseFolderSelectedPath))
					{
						MessageBox.Show("Sorry, the source image folder cannot be an input folder.", "VRS Server Driver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					}
					else
					{
						// Both the controller and the shared settings are updated here, because
						// the ImageFolder controller has no handler to write the value back.
						ImageFolder.Value = m_BrowseFolderSelectedPath;
						ScannerSource.ServerDriverSettings.SourceImageFolder = m_BrowseFolderSelectedPath;
					}
				}
			}
		}

		// Open settings file
		private void OpenSettingsFileAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			if (OpenSettingsFile.Pushed)
			{
				OpenFileDialog open = new OpenFileDialog();
				open.DefaultExt = "xml";
				open.Filter = "XML files|*.xml";
				open.RestoreDirectory = true;
				open.Title = "Open Driver Settings";
				if (open.ShowDialog() == DialogResult.OK)
				{
					try
					{
						// The unknown-node and unknown-attribute handlers only warn and do not
						// stop the read.
						XmlSerializer serializer = new XmlSerializer (typeof(VRSServerDriverSettings));
						serializer.UnknownNode += new XmlNodeEventHandler(serializer_UnknownNode);
						serializer.UnknownAttribute += new XmlAttributeEventHandler(serializer_UnknownAttribute);
						using (FileStream fs = new FileStream (open.FileName, FileMode.Open))
						{
							// The deserialized object is assigned to
							// ScannerSource.ServerDriverSettings. Its XmlIgnore members come from
							// its constructor, not from the file. So it starts with an empty
							// InputFolders list, a new unstarted feeder thread and no ImageFeeder.
							ScannerSource.ServerDriverSettings = serializer.Deserialize (fs) as VRSServerDriverSettings;
						}
						// Load is not run again, so the controllers are refreshed here from the
						// newly assigned settings.
						ImageFolder.Value = ScannerSource.ServerDriverSettings.SourceImageFolder;
						Seconds.Value = ScannerSource.ServerDriverSettings.DeliveryRate.ToString();
						Minutes.Value = ScannerSource.ServerDriverSettings.SessionTime.ToString();
						ImageCount.Value = ScannerSource.ServerDriverSettings.ImageCount.ToString();
						RandomDeliveryRate.Value = ScannerSource.ServerDriverSettings.RandomDeliveryRate;
						RandomInputFolder.Value = ScannerSource.ServerDriverSettings.RandomInputFolder;
					}
					catch (Exception exception)
					{
						// A failure anywhere in the try block, from opening the file to refreshing
						// the controllers, is reported with the exception's message. Nothing is
						// retried.
						MessageBox.Show("Sorry, could not open the settings file." + Environment.NewLine + Environment.NewLine + exception.Message, "VRS Server Driver", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		// Save settings file
		private void SaveSettingsFileAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			if (SaveSettingsFile.Pushed)
			{
				SaveFileDialog save = new SaveFileDialog();
				save.DefaultExt = "xml";
				save.Filter = "XML files|*.xml";
				save.RestoreDirectory = true;
				save.Title = "Save Driver Settings";
				if (save.ShowDialog() == DialogResult.OK)
				{
					try
					{
						XmlSerializer serializer = new XmlSerializer (typeof(VRSServerDriverSettings));
						TextWriter writer = new StreamWriter(save.FileName);
						// Only the six public members without XmlIgnore are written:
						// SourceImageFolder, DeliveryRate, SessionTime, ImageCount,
						// RandomDeliveryRate and RandomInputFolder. Input folders and thread state
						// are left out.
						serializer.Serialize(writer, ScannerSource.ServerDriverSettings);
						writer.Close();
					}
					catch(Exception exception)
					{
						MessageBox.Show("Sorry, could not save the settings file." + Environment.NewLine + Environment.NewLine + exception.Message, "VRS Server Driver", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		// Go
		private void GoAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			if (Go.Pushed)
			{
				// Go starts nothing itself; it only sets DialogResult to OK.
				DialogResult = DialogResult.OK;
			}
		}

		// Stop
		private void StopAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			if (Stop.Pushed)
			{
				// Stopping is cooperative: the static ImageFeeder.StopImporting flag is set, but
				// the thread is neither joined nor aborted here. The feeder may still be running
				// when the buttons below are enabled again.
				if (ScannerSource.ServerDriverSettings.ThreadImageFeeder.IsAlive)
				{
					ImageFeeder.StopImporting = true;
				}
				this.OpenSettingsFile.Enabled = true;
				this.SaveSettingsFile.Enabled = true;
				this.Go.Enabled = true;
				this.Reset.Enabled = true;
				this.Stop.Enabled = false;
				this.DriverStatusLabel.Value = "Stopped";
			}
			// This runs even when Stop was not pushed, so any change on this controller leaves
			// DialogResult at None.
			DialogResult = DialogResult.None;
		}

		// Reset
		private void ResetAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			// Nothing happens unless at least one input folder is listed.
			if (Reset.Pushed && ScannerSource.ServerDriverSettings.InputFolders.Count > 0)
			{
				// Delete the images in all of the input folders
				Cursor myCurrent = Cursor.Current;
				// Each folder has its own try block, so a failure in one folder shows a message
				// and the loop goes on to the next. The wait cursor is set for each folder and
				// restored in finally.
				foreach (string inputFolderName in ScannerSource.ServerDriverSettings.InputFolders)
				{
					Cursor.Current = Cursors.WaitCursor;
					try 
					{
						DirectoryInfo inputFolderInfo = new DirectoryInfo(inputFolderName);
						if (inputFolderInfo.Exists)
						{
							// Delete the files
							FileInfo [] files = inputFolderInfo.GetFiles();
							// GetFiles with no arguments returns only the files directly inside
							// the folder, so subfolders are left alone. The first file that cannot
							// be deleted ends the work on that folder.
							foreach (FileInfo file in files)
							{
								file.Delete ();
							}
						}
					}
					catch(Exception exception)
					{
						MessageBox.Show("Sorry, could not do the reset." + Environment.NewLine + Environment.NewLine + exception.Message, "VRS Server Driver", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					finally
					{
						Cursor.Current = myCurrent;
					}
				}
			}
			DialogResult = DialogResult.None;
		}

		// Delivery rate
		private void SecondsAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			// Changes are ignored while m_Initialized is false, so nothing is written to the
			// settings until it is set.
			if(Seconds.ValueChanged && m_Initialized)
			{
				int seconds = 0;
				// For example, "abc" fails to parse, so the field goes back to the stored rate (5
				// by default) and a warning is shown. "12" stores 12, and a negative number parses
				// and is stored as it is.
				if (int.TryParse(Seconds.Value, out seconds))
				{	// caused by user
					ScannerSource.ServerDriverSettings.DeliveryRate = seconds;
					// If the current value of the delivery rate is 0, restore it to 1
					// or the feeder will never deliver an image.
					if (ScannerSource.ServerDriverSettings.RandomDeliveryRate && ScannerSource.ServerDriverSettings.DeliveryRate == 0)
					{
						ScannerSource.ServerDriverSettings.DeliveryRate = 1;
						Seconds.Value = ScannerSource.ServerDriverSettings.DeliveryRate.ToString();
					}
				}
				else
				{
					Seconds.Value = ScannerSource.ServerDriverSettings.DeliveryRate.ToString();
					MessageBox.Show("Numbers only, please.", "VRS Server Driver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		// Session time
		private void MinutesAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			if(Minutes.ValueChanged && m_Initialized)
			{
				int minutes = 0;
				// Same pattern as SecondsAction, without the lower-bound check: text that is not a
				// number reverts to the stored session time (60 by default).
				if (int.TryParse(Minutes.Value, out minutes))
				{	// caused by user
					ScannerSource.ServerDriverSettings.SessionTime = minutes;
				}
				else
				{
					Minutes.Value = ScannerSource.ServerDriverSettings.SessionTime.ToString();
					MessageBox.Show("Numbers only, please.", "VRS Server Driver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		// Image count
		private void ImageCountAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			if (ImageCount.ValueChanged && m_Initialized)
			{
				int imageCount = 0;
				// Text that is not a number reverts to the stored count (1000 by default).
				if (int.TryParse(ImageCount.Value, out imageCount))
				{	// caused by user
					ScannerSource.ServerDriverSettings.ImageCount = imageCount;
				}
				else
				{
					ImageCount.Value = ScannerSource.ServerDriverSettings.ImageCount.ToString();
					MessageBox.Show("Numbers only, please.", "VRS Server Driver", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		// Random delivery rate
		private void RandomDeliveryRateAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			if(RandomDeliveryRate.ValueChanged && m_Initialized)
			{
				ScannerSource.ServerDriverSettings.RandomDeliveryRate = RandomDeliveryRate.Value;
				// If the current value of the delivery rate is 0, restore it to 1
				// or the feeder will never deliver an image.
				if (ScannerSource.ServerDriverSettings.RandomDeliveryRate && ScannerSource.ServerDriverSettings.DeliveryRate == 0)
				{
					ScannerSource.ServerDriverSettings.DeliveryRate = 1;
					Seconds.Value = ScannerSource.ServerDriverSettings.DeliveryRate.ToString();
				}
			}
		}

		// Random input folder
		private void RandomInputFolderAction(Object sender, Toolkit_Controllers.ChangedEventArgs e)
		{
			if(RandomInputFolder.ValueChanged && m_Initialized)
			{
				ScannerSource.ServerDriverSettings.RandomInputFolder = RandomInputFolder.Value;
			}
		}

		#endregion Actions
	}
}
