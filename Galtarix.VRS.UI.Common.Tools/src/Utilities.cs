using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.Tools.Properties;

namespace Galtarix.VRS.UI.Common.Tools
{
	/// <summary>
	/// Helpers shared by the application, its services and its plug-ins: files and folders, release
	/// file names, the release script and exporter plug-ins of the program's folder, and the user,
	/// station and language of this session.
	/// </summary>
	public static class Utilities
	{
		#region Constants

		/// <summary>
		/// The folders GetSpecialFolderPath resolves.
		/// </summary>
		public enum SpecialFolder
		{
			ApplicationData,
			CommonApplicationData,
			/// <summary>Machine-wide scanner profiles copied into each new profiles folder.</summary>
			COMMON_APPDATA,
			MyPictures,
			/// <summary>The shared files the installation left beside the program.</summary>
			ProgramFilesCommon,
			CommonPredefinedJobs,
			CommonPredefinedBatches,
			CommonPredefinedJobTemplates
		}

		/// <summary>
		/// Longest full path the storage accepts (the Windows MAX_PATH).
		/// </summary>
		public const int MaxPath = 260;

		/// <summary>TIFF G4 converter of the basic exporters.</summary>
		public static readonly Guid DefaultOutputConverterId = new Guid("{DE32AE85-FF8D-42e5-A8E7-D8EF23684E27}");

		/// <summary>TXT index generator of the basic exporters.</summary>
		public static readonly Guid DefaultIndexGeneratorId = new Guid("{7AA83868-58ED-4b35-B758-3ADE3107917E}");

		public const string DefaultIndexGeneratorExtension = "TXT";

		public const string DefaultBatchHeaderFileName = "BatchHeader";

		public const string DefaultBatchHeaderExtension = "DAT";

		/// <summary>Batch header generator of the basic exporters.</summary>
		private static readonly Guid DefaultBatchHeaderGeneratorId = new Guid("{48AD8B23-B207-4b71-9BA1-57EB34AC1305}");

		/// <summary>
		/// Process name of the capture application (its exe without extension).
		/// </summary>
		private const string ExpressProcessName = "Galtarix.Eclipse";

		/// <summary>
		/// Release settings SavedIn values: the release folder, the batch folder under it, or the
		/// custom folder.
		/// </summary>
		private const int SavedInReleasePath = 0;
		private const int SavedInBatchFolder = 1;

		/// <summary>
		/// Release settings Name values: batch name, custom name, document file name, index field.
		/// </summary>
		private const int NameUsingBatchName = 0;
		private const int NameUsingCustomName = 1;
		private const int NameUsingDocumentName = 2;

		/// <summary>
		/// Characters Windows refuses in a file or folder name; '\' and '/' separate the names.
		/// </summary>
		private static readonly char[] InvalidNameChars = new char[] { '<', '>', ':', '"', '|', '?', '*' };

		#endregion

		#region Files and folders

		/// <summary>
		/// Deletes the folder with everything in it, read-only files included. A missing folder
		/// is left as it is.
		/// </summary>
		public static void DeleteDirectory(string path)
		{
			if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
				return;
			foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
				File.SetAttributes(file, FileAttributes.Normal);
			Directory.Delete(path, true);
		}

		/// <summary>
		/// Copies the folder with its subfolders into target, overwriting files of the same name.
		/// </summary>
		public static void CopyDirectory(string source, string target)
		{
			Directory.CreateDirectory(target);
			foreach (string file in Directory.GetFiles(source))
				File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
			foreach (string folder in Directory.GetDirectories(source))
				CopyDirectory(folder, Path.Combine(target, Path.GetFileName(folder)));
		}

		public static void DeleteFile(string fileName)
		{
			if (!File.Exists(fileName))
				return;
			File.SetAttributes(fileName, FileAttributes.Normal);
			File.Delete(fileName);
		}

		/// <summary>
		/// Moves the file, replacing a file that already has the target name.
		/// </summary>
		public static void MoveFile(string source, string target)
		{
			DeleteFile(target);
			File.Move(source, target);
		}

		/// <summary>
		/// Deletes the folder when it holds neither files nor folders.
		/// </summary>
		public static void DeleteIfEmpty(string folder)
		{
			if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder)
				&& Directory.GetFileSystemEntries(folder).Length == 0)
				Directory.Delete(folder);
		}

		/// <summary>
		/// Creates an empty file unless one exists; false when it cannot be created.
		/// </summary>
		public static bool TryCreateFile(string fileName)
		{
			try
			{
				if (!File.Exists(fileName))
					File.Create(fileName).Close();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the name itself when no file has it, else the first free "name(n).ext" from 2 on.
		/// </summary>
		public static string UniqueFileName(string fileName)
		{
			if (!File.Exists(fileName))
				return fileName;
			string folder = Path.GetDirectoryName(fileName);
			string name = Path.GetFileNameWithoutExtension(fileName);
			string extension = Path.GetExtension(fileName);
			string unique;
			int i = 2;
			do
			{
				unique = Path.Combine(folder, string.Format("{0}({1}){2}", name, i++, extension));
			}
			while (File.Exists(unique));
			return unique;
		}

		/// <summary>
		/// Lets every user of the machine use the file or folder (the application's data is shared
		/// by all users). File rights are Windows ACLs; elsewhere the file keeps its rights.
		/// </summary>
		public static void UpdateSecurityFile(string path)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT)
				return;
			SecurityIdentifier users = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
			if (Directory.Exists(path))
			{
				DirectorySecurity security = Directory.GetAccessControl(path);
				security.AddAccessRule(new FileSystemAccessRule(users, FileSystemRights.FullControl,
					InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.None, AccessControlType.Allow));
				Directory.SetAccessControl(path, security);
			}
			else if (File.Exists(path))
			{
				FileSecurity security = File.GetAccessControl(path);
				security.AddAccessRule(new FileSystemAccessRule(users, FileSystemRights.FullControl, AccessControlType.Allow));
				File.SetAccessControl(path, security);
			}
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
		private static extern int GetShortPathName(string longPath, StringBuilder shortPath, int bufferSize);

		/// <summary>
		/// The 8.3 form of an existing path, for the native imaging engines. Other file systems
		/// have no short names, and there the path is returned as it is.
		/// </summary>
		public static string ToShortPathName(string path)
		{
			if (Environment.OSVersion.Platform != PlatformID.Win32NT || string.IsNullOrEmpty(path))
				return path;
			StringBuilder shortPath = new StringBuilder(MaxPath);
			int length = GetShortPathName(path, shortPath, shortPath.Capacity);
			return length > 0 && length < shortPath.Capacity ? shortPath.ToString() : path;
		}

		/// <summary>
		/// True when the drive of the path has at least the stop level of free space (500 MB).
		/// </summary>
		public static bool IsSufficientDiskSpace(string path)
		{
			DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path)));
			return drive.AvailableFreeSpace >= 500L * 1024 * 1024;
		}

		public static string GetSpecialFolderPath(SpecialFolder folder)
		{
			switch (folder)
			{
				case SpecialFolder.ApplicationData:
					return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				case SpecialFolder.CommonApplicationData:
					return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				case SpecialFolder.COMMON_APPDATA:
					return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Galtarix", "Scanners", "Profiles");
				case SpecialFolder.MyPictures:
					return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
				case SpecialFolder.ProgramFilesCommon:
					return AppDomain.CurrentDomain.BaseDirectory;
				case SpecialFolder.CommonPredefinedJobs:
					return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Install", "Predefined", "Jobs");
				case SpecialFolder.CommonPredefinedBatches:
					return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Install", "Predefined", "Batches");
				case SpecialFolder.CommonPredefinedJobTemplates:
					return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Install", "Predefined", "Templates", "Jobs");
			}
			throw new ArgumentOutOfRangeException("folder");
		}

		/// <summary>
		/// Release folders are stored with the desktop or the data drive written as %Desktop% or
		/// %ExpressDataDrive%, so settings move between users and machines. toFile true puts the
		/// tokens in, false takes them out.
		/// </summary>
		public static string ConvertRoot(bool toFile, string path)
		{
			string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
			string dataDrive = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
			if (toFile)
				return ConvertRoot(ConvertRoot(path, desktop, "%Desktop%"), dataDrive, "%ExpressDataDrive%");
			return ConvertRoot(ConvertRoot(path, "%Desktop%", desktop), "%ExpressDataDrive%", dataDrive);
		}

		/// <summary>
		/// Replaces the leading oldRoot of the path (any case) with newRoot. The root must end at
		/// a separator: "C:\Data" is not the root of "C:\Data2".
		/// </summary>
		public static string ConvertRoot(string path, string oldRoot, string newRoot)
		{
			if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(oldRoot)
				|| !path.StartsWith(oldRoot, StringComparison.OrdinalIgnoreCase))
				return path;
			string rest = path.Substring(oldRoot.Length);
			if (rest.Length > 0 && "\\/%".IndexOf(oldRoot[oldRoot.Length - 1]) < 0 && rest[0] != '\\' && rest[0] != '/')
				return path;
			return newRoot + rest;
		}

		/// <summary>
		/// Trims the spaces around the path and around each folder name in it (Windows drops
		/// them from names).
		/// </summary>
		public static string TrimSpaceForFileFolderPath(string path)
		{
			if (path == null)
				return null;
			string[] names = path.Trim().Split('\\');
			for (int i = 0; i < names.Length; i++)
				names[i] = names[i].Trim();
			return string.Join("\\", names);
		}

		/// <summary>
		/// True when a file or folder name in the path holds a character Windows refuses. The
		/// drive ("C:") is not a name.
		/// </summary>
		public static bool IsContainsInvalidChars(string path)
		{
			string[] names = path.Split('\\', '/');
			for (int i = 0; i < names.Length; i++)
			{
				string name = (i == 0 && names[i].Length == 2 && names[i][1] == ':') ? string.Empty : names[i];
				if (name.IndexOfAny(InvalidNameChars) >= 0)
					return true;
				foreach (char c in name)
				{
					if (c < ' ')
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Checks a folder typed by the user: trimmed, it must be a full path with valid names.
		/// </summary>
		public static bool IsFolderPathValid(string path, out string adjustedPath, out Exception error)
		{
			adjustedPath = TrimSpaceForFileFolderPath(path);
			error = null;
			if (string.IsNullOrEmpty(adjustedPath) || !Path.IsPathRooted(adjustedPath) || IsContainsInvalidChars(adjustedPath))
			{
				error = new ArgumentException(string.Format(Resources.Ex_PathInvalid, path));
				return false;
			}
			return true;
		}

		#endregion

		#region Release file names

		/// <summary>
		/// name.extension; a leading dot of the extension is not doubled.
		/// </summary>
		public static string BuildName(string name, string extension)
		{
			if (string.IsNullOrEmpty(extension))
				return name;
			return name + "." + extension.TrimStart('.');
		}

		/// <summary>
		/// A document number as an 8 digit file name ("1" gives "00000001"); other names stay.
		/// </summary>
		public static string FileName(string documentName)
		{
			int number;
			if (int.TryParse(documentName, NumberStyles.None, CultureInfo.InvariantCulture, out number))
				return number.ToString("D8", CultureInfo.InvariantCulture);
			return documentName;
		}

		public static string BuildFullBatchHeaderName(string batchName, AdvancedReleaseSettings settings)
		{
			string name = settings.BatchHeader_Name == NameUsingBatchName ? batchName : settings.BatchHeader_CustomName;
			return Path.Combine(ReleaseFolder(settings.BatchHeader_SavedIn, settings.BatchHeader_CustomFolderName, batchName, settings),
				BuildName(name, settings.BatchHeader_Extension));
		}

		/// <summary>
		/// The index file of the whole batch: named after the batch or the custom name.
		/// </summary>
		public static string BuildFullBatchIndexName(string batchName, AdvancedReleaseSettings settings)
		{
			string name = settings.DocumentIndex_Name == NameUsingCustomName ? settings.DocumentIndex_CustomName : batchName;
			return Path.Combine(ReleaseFolder(settings.DocumentIndex_SavedIn, settings.DocumentIndex_CustomFolderName, batchName, settings),
				BuildName(name, settings.DocumentIndex_Extension));
		}

		/// <summary>
		/// The index file of one document: named after the batch, the custom name, the document
		/// (its number or file name) or the value of the chosen index field.
		/// </summary>
		public static string BuildFullDocumentIndexName(string batchName, string documentName, string indexValue, AdvancedReleaseSettings settings)
		{
			string name;
			switch (settings.DocumentIndex_Name)
			{
				case NameUsingBatchName:
					name = batchName;
					break;
				case NameUsingCustomName:
					name = settings.DocumentIndex_CustomName;
					break;
				case NameUsingDocumentName:
					name = FileName(documentName);
					break;
				default:
					name = indexValue;
					break;
			}
			return Path.Combine(ReleaseFolder(settings.DocumentIndex_SavedIn, settings.DocumentIndex_CustomFolderName, batchName, settings),
				BuildName(name, settings.DocumentIndex_Extension));
		}

		private static string ReleaseFolder(int savedIn, string customFolder, string batchName, AdvancedReleaseSettings settings)
		{
			if (savedIn == SavedInReleasePath)
				return settings.Images_ReleasePath;
			if (savedIn == SavedInBatchFolder)
				return Path.Combine(settings.Images_ReleasePath, batchName);
			return customFolder;
		}

		#endregion

		#region Release scripts and exporters

		/// <summary>
		/// The exporter with this Id, when it is a T; else null.
		/// </summary>
		public static T Locate<T>(IEnumerable<IExporter> exporters, Guid id) where T : class
		{
			foreach (IExporter exporter in exporters)
			{
				if (exporter.Id == id && exporter is T)
					return (T)exporter;
			}
			return null;
		}

		public static IBatchHeaderGenerator LocateDefaultBatchHeaderGenerator(IEnumerable<IExporter> exporters)
		{
			return Locate<IBatchHeaderGenerator>(exporters, DefaultBatchHeaderGeneratorId);
		}

		/// <summary>
		/// One instance of every public exporter class of the assemblies in the program's folder.
		/// </summary>
		public static List<IExporter> LoadExporterAssemblies(bool showError)
		{
			return LoadPlugIns<IExporter>(showError, Resources.Ex_LoadExporterError);
		}

		/// <summary>
		/// One instance of every public release script class of the assemblies in the program's
		/// folder.
		/// </summary>
		public static List<IReleaseScript> LoadReleaseScriptsAssemblies(bool showError)
		{
			return LoadPlugIns<IReleaseScript>(showError, Resources.Ex_LoadingExportConnectorError);
		}

		/// <summary>
		/// Only assemblies built against the plug-in contracts are searched; a plug-in needs a
		/// public constructor without arguments. An assembly that fails to load its types is
		/// logged, and shown when showError is set, and the search goes on.
		/// </summary>
		private static List<T> LoadPlugIns<T>(bool showError, string errorFormat) where T : class
		{
			List<T> plugIns = new List<T>();
			string contracts = typeof(T).Assembly.GetName().Name;
			string[] files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll");
			Array.Sort(files, StringComparer.OrdinalIgnoreCase);
			foreach (string file in files)
			{
				Assembly assembly;
				try
				{
					assembly = Assembly.LoadFrom(file);
				}
				catch (BadImageFormatException)
				{
					// A native library, not an assembly.
					continue;
				}
				if (!Array.Exists(assembly.GetReferencedAssemblies(), name => name.Name == contracts))
					continue;
				try
				{
					foreach (Type type in assembly.GetExportedTypes())
					{
						if (type.IsClass && !type.IsAbstract && typeof(T).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
							plugIns.Add((T)Activator.CreateInstance(type));
					}
				}
				catch (Exception ex)
				{
					string message = string.Format(errorFormat, Path.GetFileName(file));
					if (LogManager.Initialized)
						LogManager.GetInstance().Log(typeof(Utilities), message + " " + ex.Message, LogLevel2.Error);
					if (showError)
						EclipseMessageBox.ShowError(message);
				}
			}
			return plugIns;
		}

		/// <summary>
		/// The text an exporter is listed under.
		/// </summary>
		public static string ExporterDisplayString(IExporter exporter)
		{
			return exporter.Name;
		}

		/// <summary>
		/// The key of the item selected in a combo box filled from the list; default when none is.
		/// </summary>
		public static TKey GetSelectedKey<TKey, TValue>(ComboBoxEdit comboBox, SortedList<TKey, TValue> list)
		{
			int index = comboBox.SelectedIndex;
			return index >= 0 && index < list.Count ? list.Keys[index] : default(TKey);
		}

		public static TValue GetSelectedValue<TKey, TValue>(ComboBoxEdit comboBox, SortedList<TKey, TValue> list)
		{
			int index = comboBox.SelectedIndex;
			return index >= 0 && index < list.Count ? list.Values[index] : default(TValue);
		}

		/// <summary>
		/// The release data value under the key formatted with args ("IndexField[{0:D}]", 1);
		/// empty when the data has no such key.
		/// </summary>
		public static string GetData(IDictionary<string, string> data, string key, params object[] args)
		{
			string value;
			if (data != null && data.TryGetValue(string.Format(key, args), out value))
				return value;
			return string.Empty;
		}

		#endregion

		#region Session

		public static string GetStationID()
		{
			return Environment.MachineName;
		}

		public static string GetUserName()
		{
			return Environment.UserName;
		}

		/// <summary>
		/// DOMAIN\user.
		/// </summary>
		public static string GetFullUserName()
		{
			return Environment.UserDomainName + "\\" + Environment.UserName;
		}

		public static bool IsUserAdministrator()
		{
			return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
		}

		/// <summary>
		/// True when another process of the capture application runs.
		/// </summary>
		public static bool IsExpressAlreadyRunning
		{
			get
			{
				int currentId = Process.GetCurrentProcess().Id;
				foreach (Process process in Process.GetProcessesByName(ExpressProcessName))
				{
					if (process.Id != currentId)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// The VRS language of a UI culture name ("fr-FR"); System for an empty, unknown or
		/// unsupported one.
		/// </summary>
		public static VrsLanguage GetVRSLanguage(string uiLanguage)
		{
			if (string.IsNullOrEmpty(uiLanguage))
				return VrsLanguage.System;
			string language;
			try
			{
				language = new CultureInfo(uiLanguage).TwoLetterISOLanguageName;
			}
			catch (ArgumentException)
			{
				return VrsLanguage.System;
			}
			foreach (VrsLanguageCultureIdentifier id in Enum.GetValues(typeof(VrsLanguageCultureIdentifier)))
			{
				if (id != VrsLanguageCultureIdentifier.System && new CultureInfo((int)id).TwoLetterISOLanguageName == language)
					return (VrsLanguage)Enum.Parse(typeof(VrsLanguage), id.ToString());
			}
			return VrsLanguage.System;
		}

		/// <summary>
		/// Shows the messages of this thread (and of the VRS processing it runs) in the language.
		/// </summary>
		public static void SetVrsLanguage(VrsLanguage language)
		{
			VrsLanguageCultureIdentifier id = (VrsLanguageCultureIdentifier)Enum.Parse(typeof(VrsLanguageCultureIdentifier), language.ToString());
			Thread.CurrentThread.CurrentUICulture = id == VrsLanguageCultureIdentifier.System
				? CultureInfo.InstalledUICulture : new CultureInfo((int)id);
		}

		/// <summary>
		/// Ribbon key tips are letters; UI languages written in other scripts go without them.
		/// </summary>
		public static bool IsClearAllKeyTipByCurrentUICulture()
		{
			switch (Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "ar":
				case "ja":
				case "ru":
				case "zh":
					return true;
			}
			return false;
		}

		/// <summary>
		/// Doubles each occurrence of value in text ("&amp;" gives "&amp;&amp;", shown as one
		/// ampersand in a caption).
		/// </summary>
		public static string DoubleValue(string value, string text)
		{
			return string.IsNullOrEmpty(text) ? text : text.Replace(value, value + value);
		}

		/// <summary>
		/// Width in pixels of the text drawn with the font on the window.
		/// </summary>
		public static int GetStringWidth(IntPtr hWnd, string text, Font font)
		{
			using (Graphics graphics = Graphics.FromHwnd(hWnd))
			{
				return TextRenderer.MeasureText(graphics, text, font).Width;
			}
		}

		#endregion
	}
}
