using System.Runtime.InteropServices;
using System.Text;

namespace Galtarix.Eclipse.Toolkit
{
  // VRS autoprofile support

  /// <summary>
  /// Provides methods for controlling the VrsAutoProfile operation.
  /// </summary>
  /// <remarks>
  /// The functions expressed in this class respectively control 
  /// the loading, configuring, and saving of autoprofile activity 
  /// associated with a specified KCP platform application. 
  /// </remarks>
  public class AutoProfileConfig
  {
    /// <summary>
    /// For internal use only.
    /// </summary>
    /// <param name="notUsed">For internal use only.</param>
    /// <returns>For internal use only.</returns>
    [DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    public static extern int APCFG_Initialize(string notUsed);

    /// <summary>
    /// Sets memory allocated for the reference identified by 
    /// <paramref name="filename"/> to local path of autoprofile project 
    /// name file with size limited by value in <paramref name="buffersize"/>
    /// and returns a result status code.
    /// </summary>
    /// <param name="filename">
    /// String identifier for memory allocated to receive name and local path of autoprofile project file.
    /// </param>
    /// <param name="buffersize">Integer value denoting maximum size for allocated memory.</param>
    /// <returns>Success or Failure result status code
    /// </returns>
    [DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    public static extern int APCFG_GetProjectFileName(StringBuilder filename, int buffersize);

    /// <summary>
    /// Sets memory allocated for the reference identified by 
    /// <paramref name="filename"/> to name and local path of autoprofile log file with size 
    /// limited by value in <paramref name="buffersize"/> and returns a result status code.
    /// </summary>
    /// <param name="filename">
    /// String identifier for memory allocated to receive name and local path of autoprofile log file.
    /// </param>
    /// <param name="buffersize">Integer value denoting maximum size for allocated memory.</param>
    /// <returns>Success or Failure result status code</returns>
    [DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    public static extern int APCFG_GetLogFileName(StringBuilder filename, int buffersize);

    /// <summary>
    /// Sets <paramref name="foldername"/>— memory allocated with local path of autoprofile
    /// project folder with size limited by value in <paramref name="buffersize"/> and
    /// returns a result status code.
    /// </summary>
    /// <param name="foldername">allocated local path of autoprofile project folder.</param>
    /// <param name="buffersize">Integer value denoting maximum size for allocated memory.</param>
    /// <returns>Success or Failure result status code.</returns>
    [DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    public static extern int APCFG_GetProjectFolderName(StringBuilder foldername, int buffersize);

		/// <summary>
		/// Sets <paramref name="foldername"/>— memory allocated with local path of autoprofile training set 
		/// folder with size limited by value in <paramref name="buffersize"/> and returns 
		/// a result status code.
		/// </summary>
		/// <param name="foldername">allocated local path of autoprofile training set folder.</param>
		/// <param name="buffersize">Integer value denoting maximum size for allocated memory.</param>
		/// <returns>Success or Failure result status code.</returns>
		[DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
		[DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
		public static extern int APCFG_GetTrainSetFolderName(StringBuilder foldername, int buffersize);

    /// <summary>
    /// Reads one numeric setting by ID. The value comes back through the out parameter.
    /// </summary>
    [DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    public static extern int APCFG_GetSettingDword(int nSettingID, out int dwValue);

    [DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    public static extern int APCFG_SetSettingDword(int nSettingID, int dwValue);

    [DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    public static extern int APCFG_Terminate();

    [DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    public static extern int APCFG_RemoveData(int nRemoveOpt);

    [DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    public static extern int APCLS_Retrain();

    /// <summary>
    /// These values are passed to APCFG_RemoveData.
    /// </summary>
    private struct APCFG_RemoveDataOpt
    {
      public const int ALL = 1;
      public const int NONPROJECT = 2;
    };

    /// <summary>
    /// These setting IDs are used with APCFG_GetSettingDword and APCFG_SetSettingDword.
    /// </summary>
    private struct APCFG_SettingID
    {
      public const int AUTOPROFILE_ENABLED = 1;
      public const int TRAINMODE_ENABLED = 2;
      public const int EXTERNALLOG_ENABLED = 3;
    };

    private string projectFolder;
    private string trainRootFolder;
    private string logFile;
    private bool externalLogEnable;
    private string projectFile;
    private bool trainEnable;
    private bool autoProfileEnable;

    /// <summary>
    /// Defines result status values.
    /// </summary>
    public struct Errors
    {
      /// <summary>
      /// Indicates success.
      /// </summary>
      public const int SUCCESS = 0;
      /// <summary>
      /// Indicates that the application has not yet loaded.
      /// </summary>
      public const int NOTLOADED = 1;
    }

    /// <summary>
    /// Gets or sets the full path and name of the log file 
		/// that contains autoprofile results for the current project.
    /// </summary>
    /// <value>Path and name of the log file.</value>
    public string LogFile
    {
      get
      {
        return logFile;
      }

      set
      {
        logFile = value;
      }
    }

		/// <summary>
		/// Indicates whether a log file of autoprofile results 
		/// for the current project is reported to another application 
		/// while autoprofile is monitoring batch creation.
		/// The default is <c>false</c>.
		/// </summary>
		/// <value><c>true</c> reporting is enabled; <c>false</c> otherwise.</value>
    public bool ExternalLogEnable
    {
      get
      {
        return externalLogEnable;
      }

      set
      {
        externalLogEnable = value;
      }
    }

		/// <summary>
		/// Indicates whether autoprofile is monitoring the creation batches 
		/// of test and trial images. The default is <c>false</c>.
		/// </summary>
		/// <value><c>true</c> autoprofile is enabled; <c>false</c> otherwise.</value>
    public bool AutoProfileEnable
    {
      get
      {
        return autoProfileEnable;
      }

      set
      {
        autoProfileEnable = value;
      }
    }

		/// <summary>
		/// Indicates whether autoprofile training mode is enabled.
		/// </summary>
		/// <value><c>true</c> training mode is enabled; <c>false</c> otherwise.</value>
		public bool TrainEnable
    {
      get
      {
        return trainEnable;
      }

      set
      {
        trainEnable = value;
      }
    }

    /// <summary>
		/// Gets or sets the local path of the autoprofile project folder.
		/// </summary>
		/// <value>Path to the project folder.</value>
		public string ProjectFolder
    {
      get
      {
        return projectFolder;
      }

      set
      {
        projectFolder = value;
      }
    }

    /// <summary>
    /// Gets or sets path to the file containing autoprofile results 
    /// for the current project.
    /// </summary>
    /// <value>Path to the project file.</value>
    public string ProjectFile
    {
      get
      {
        return projectFile;
      }

      set
      {
        projectFile = value;
      }
    }

    /// <summary>
    /// Gets or sets the root folder of the autoprofile training sets
    /// for the current project.
    /// </summary>
		public string TrainRootFolder
		{
			get
			{
				return trainRootFolder;
			}

			set
			{
				trainRootFolder = value;
			}
		}

    /// <summary>
		/// Initializes a new instance of the <see cref="AutoProfileConfig"/> class.
    /// </summary>
    public AutoProfileConfig()
    {
      // The one-time native preliminary call is postponed until the first retrain.
      _needs_init = true;
    }

		/// <summary>
		/// Gets autoprofile's current project settings.
		/// </summary>
		/// <returns>Success or Failure result status code.</returns>
    public int load()
    {
      // Each native call overwrites result, so the value returned is the status of APCFG_Terminate
      // alone.
      int result = 0;

      // Every native session is opened with APCFG_Initialize and closed with APCFG_Terminate, and
      // all calls go between the two.
      result = APCFG_Initialize("");
      int bufferLen = 1024;
      // One buffer with 1024 characters of capacity is reused for every path. ToString is taken
      // after each call, before the next call overwrites the buffer.
      StringBuilder szBuffer = new StringBuilder(bufferLen);
      result = APCFG_GetProjectFolderName(szBuffer, bufferLen);
      projectFolder = szBuffer.ToString();

      result = APCFG_GetLogFileName(szBuffer, bufferLen);
      logFile = szBuffer.ToString();

      result = APCFG_GetProjectFileName(szBuffer, bufferLen);
      projectFile = szBuffer.ToString();

			result = APCFG_GetTrainSetFolderName(szBuffer, bufferLen);
			trainRootFolder = szBuffer.ToString();

			// A nonzero value means enabled. For example, 2 reads as true.
			int dwValue = 0;
      result = APCFG_GetSettingDword(APCFG_SettingID.TRAINMODE_ENABLED, out dwValue);
      trainEnable = dwValue != 0;

      result = APCFG_GetSettingDword(APCFG_SettingID.AUTOPROFILE_ENABLED, out dwValue);
      autoProfileEnable = dwValue != 0;

      result = APCFG_GetSettingDword(APCFG_SettingID.EXTERNALLOG_ENABLED, out dwValue);
      externalLogEnable = dwValue != 0;

      result = APCFG_Terminate();

      return result;
    }
			
		/// <summary>
		/// Saves autoprofile's current settings.
		/// </summary>
		/// <returns>Success or Failure result status code.</returns>
    public int save()
    {
      int result = 0;
      // Only training mode and autoprofile enabled are written. The external log flag and the
      // paths are not saved.
      result = APCFG_Initialize("");
      int dwValue = trainEnable ? 1 : 0;
      result = APCFG_SetSettingDword(APCFG_SettingID.TRAINMODE_ENABLED, dwValue);
      dwValue = autoProfileEnable ? 1 : 0;
      result = APCFG_SetSettingDword(APCFG_SettingID.AUTOPROFILE_ENABLED, dwValue);
      result = APCFG_Terminate();

      return result;
    }

    /// <summary>
    /// Retrains the autoprofile project with its sample images.
    /// </summary>
    /// <returns>Success or Failure result status code.</returns>
    public int retrain()
    {
      int result = 0;
      result = APCFG_Initialize("");
      // The one-time preliminary call runs inside the native session before the retrain.
      result = APCLS_init();
      result = APCLS_Retrain();
      result = APCFG_Terminate();

      return result;
    }

		/// <summary>
		/// Deletes autoprofile data for the current project.
		/// </summary>
		/// <returns> Indicator for deleting autoprofile data, success or failure.</returns>
    public int removeAllData()
    {
      // Training sets are removed from trainRootFolder, which load must have filled in. The
      // project files come from projectFolder.
      string foldername = trainRootFolder;
      int result = 0;

      // A status of 1 is returned when projectFolder is empty or does not exist, and nothing is
      // deleted.
      if (projectFolder.Length > 0)
      {
				if (System.IO.Directory.Exists(projectFolder))
				{

					result = APCFG_Initialize("");
          // The native data is cleared with the NONPROJECT option before files are deleted on
          // disk.
          result = APCFG_RemoveData(APCFG_RemoveDataOpt.NONPROJECT);

          result = APCFG_Terminate();

					// Remove all the files in the project data folder
					string[] files = System.IO.Directory.GetFiles(projectFolder);

					// Only files at the top level of the project folder are deleted. Subfolders
					// there are kept, and a failed delete throws out of this method.
					foreach (string file in files)
					{
						System.IO.File.Delete(file);
					}

					// Remove all the subdirectories in the training folder store
					bool hadDeleteError = false;
					string[] directories = System.IO.Directory.GetDirectories(foldername);

					// A failed delete is reported for each folder, and the loop goes on to the
					// remaining folders.
					foreach (string folder in directories)
					{
						try
						{
							System.IO.Directory.Delete(folder, true);	// 2nd arg indicates we recursively delete
						}
						catch (System.Exception ex)
						{
							hadDeleteError = true;
							string message;
							message = string.Format(Resources.AutoProfileUnableToDeleteTrainingSet, folder, ex.Message);
							ToolkitMessageBox.Show(message, Resources.AutoProfileCaption);
						}
					}

					// When no delete reported an error, the folder is checked again. Any folder
					// still there is reported once, for the root folder, with an empty reason.
					if (!hadDeleteError)
					{
						directories = System.IO.Directory.GetDirectories(foldername);
						if (directories.GetLength(0) > 0)
						{
							string message;
							message = string.Format(Resources.AutoProfileUnableToDeleteTrainingSet, foldername, "");
							ToolkitMessageBox.Show(message, Resources.AutoProfileCaption);
						}
					}
				}
				else
				{
					result = 1;
				}
      }
      else
      {
        result = 1;
      }

      return result;
    }

    [DllImportAttribute("AutoProfileUtil.dll", CallingConvention = CallingConvention.StdCall)]
    [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
    public static extern int fnprelim();

    ////
    // private
    ////
    private int APCLS_init()
    {
      int result = 0;
      // fnprelim runs only until it first returns 0. After a failure it is tried again on the next
      // retrain.
      if (_needs_init)
      {
        result = fnprelim();
        if (0 == result)
        {
          _needs_init = false;
        }
      }
      return result;
    }

    private bool _needs_init;
  }
}
