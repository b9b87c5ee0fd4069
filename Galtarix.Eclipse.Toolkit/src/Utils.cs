using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using MiveZa.Exception;
using ZalnoNo;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Helpers of the Toolkit and of the programs built on it: installation settings from the
    /// configuration store, paths and names, enum values, colour modes and master image names.
    /// </summary>
    public static class Utils
    {
        /// <summary>The left-to-right mark, put in front of codes and names so they keep their order in right-to-left text.</summary>
        public const string c_LRM = "\u200E";

        /// <summary>The configuration category of a scanner's VRS information; {0} is the scanner name.</summary>
        public const string ScannerVRSInfo = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix Image Products\VirtualReScan\Scanners\{0}";

        private const string c_CategoryCondor = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor";
        private const string c_CategoryExpress = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Galtarix Express";
        private const long c_MinimumFreeDiskSpace = 50L * 1024 * 1024;

        private static string m_VersionInfo;

        /// <summary>Every member of the enum, in declaration order.</summary>
        public static List<T> AllValues<T>()
        {
            return new List<T>((T[])Enum.GetValues(typeof(T)));
        }

        /// <summary>The Windows 8.3 form of a path; Linux paths have no short form, so the path is returned as it is.</summary>
        public static string ToShortPathName(string path)
        {
            return path;
        }

        /// <summary>Deletes a folder with everything in it; a missing folder is no error.</summary>
        public static void DeleteDirectory(string path)
        {
            if (!String.IsNullOrEmpty(path) && Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                {
                    File.SetAttributes(file, FileAttributes.Normal);
                }
                Directory.Delete(path, true);
            }
        }

        /// <summary>A scanner name made fit for a folder name: characters a file name cannot hold become '_'.</summary>
        public static string ConvertScannerNameToDirectoryName(string scannerName)
        {
            return Regex.Replace(scannerName ?? String.Empty, "[\\\\/:*?\"<>|]", "_");
        }

        /// <summary>
        /// Whether an image in colorMode can be made from an image in sourceColorMode: black and
        /// white from any, grayscale from grayscale or colour, colour only from colour.
        /// </summary>
        public static bool IsAvailableFromColor(ColorMode colorMode, ColorMode sourceColorMode)
        {
            return (int)colorMode <= (int)sourceColorMode;
        }

        /// <summary>
        /// Whether the image file is the master image of a front side ("Master0001A.tif"); if so,
        /// backMasterFilename is the master image of the back of the same sheet ("Master0001B.tif").
        /// </summary>
        public static bool IsMasterImage(string filename, out string backMasterFilename)
        {
            backMasterFilename = String.Empty;
            string name = Path.GetFileName(filename ?? String.Empty);
            Match match = Regex.Match(name, "^(" + Pages.Page.ImageType.Master + "\\d+)A(\\.\\w+)$", RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                return false;
            }
            backMasterFilename = Path.Combine(Path.GetDirectoryName(filename), match.Groups[1].Value + "B" + match.Groups[2].Value);
            return true;
        }

        /// <summary>
        /// 0 when the image folder's drive has room for bytesNeeded more and a reserve of 50 MB, else
        /// KER_DISKORDIRFULL. name is the file or item the space is wanted for.
        /// </summary>
        public static int SufficientDiskSpace(long bytesNeeded, string name)
        {
            string folder = String.IsNullOrEmpty(ToolkitManager.ImageFolder) ? Path.GetTempPath() : ToolkitManager.ImageFolder;
            DriveInfo drive = new DriveInfo(Path.GetPathRoot(Path.GetFullPath(folder)));
            if (drive.AvailableFreeSpace >= bytesNeeded + c_MinimumFreeDiskSpace)
            {
                return 0;
            }
            ToolkitManager.LogAppend(String.Format("Not enough disk space for {0} on {1}", name, drive.Name));
            return KPM.KER_DISKORDIRFULL;
        }

        /// <summary>
        /// Gives the folder that an import from folder reads instead, when it is redirected. Only a
        /// Windows mapped network drive is redirected (to its network path); there are none here.
        /// </summary>
        public static bool RedirectFolderImport(string folder, ref string redirectedFolder)
        {
            redirectedFolder = folder;
            return false;
        }

        /// <summary>Reads the installed VRS version ("Version" of the Condor settings) for GetVersionInfo.</summary>
        public static void SetVersionInfo()
        {
            m_VersionInfo = GetConfigString(c_CategoryCondor, "Version", String.Empty);
        }

        /// <summary>The installed VRS version; empty when none is recorded.</summary>
        public static string GetVersionInfo()
        {
            if (m_VersionInfo == null)
            {
                SetVersionInfo();
            }
            return m_VersionInfo;
        }

        /// <summary>The installation type the installer recorded: STANDALONE (the default), CLIENT, SERVER or CLIENTSERVER.</summary>
        public static string GetInstallationType()
        {
            return GetConfigString(c_CategoryExpress, "InstallType", "STANDALONE");
        }

        /// <summary>The shared database folder of a client-server installation; empty when there is none.</summary>
        public static string GetDatabasePath()
        {
            return GetConfigString(c_CategoryExpress, "ServerDatabase", String.Empty);
        }

        /// <summary>The server that holds the shared elements; this machine when none is recorded.</summary>
        public static string GetServerName()
        {
            return GetConfigString(c_CategoryExpress, "SharedElementServer", "localhost");
        }

        /// <summary>The registry key (under HKLM) of the capture host; nativeView false gives the 32-bit view on a 64-bit system.</summary>
        public static string GetAscentCaptureKeyPath(bool nativeView)
        {
            return RegistryView32(nativeView) + @"Galtarix Image Products\Ascent Capture";
        }

        /// <summary>The registry key (under HKLM) of the product; nativeView false gives the 32-bit view on a 64-bit system.</summary>
        public static string GetExpressKeyPath(bool nativeView)
        {
            return RegistryView32(nativeView) + @"Galtarix\Galtarix Express";
        }

        /// <summary>Whether the capture host is installed: its key is there and was not made by this product's installer.</summary>
        public static bool KCInstalled()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(GetAscentCaptureKeyPath(true)))
            {
                return key != null && !1.Equals(key.GetValue("Galtarix Express Installation"));
            }
        }

        private static string RegistryView32(bool nativeView)
        {
            return !nativeView && Environment.Is64BitOperatingSystem ? @"Software\WOW6432Node\" : @"Software\";
        }

        private static string GetConfigString(string category, string name, string defaultValue)
        {
            try
            {
                string value;
                KCIOConfigParam.GetConfigParamStr(category, name, out value, defaultValue);
                return String.IsNullOrEmpty(value) ? defaultValue : value;
            }
            catch (KCIOException)
            {
                return defaultValue;
            }
        }
    }
}
