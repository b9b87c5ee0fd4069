/*
 * Performs one installer step per run and returns that step's code as the process exit code. Main
 * appends the version and arguments to a log in the temp folder, then chooses the step by matching
 * switch patterns against the raw command line. Steps write settings through KCIOConfigParam and
 * the registry, grant the Everyone account access, register or remove Windows services by running
 * InstallUtil.exe or sc.exe, add assemblies to the global assembly cache, configure the licensing
 * client, and copy or delete example folders. GrantAccess must set translatedAccount before the
 * grant helpers run. Several steps skip their work on a fix pack run.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Security.AccessControl;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using System.Diagnostics;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Principal;
using ZalnoNo;
using System.Xml;
using System.Xml.XPath;
using System.Linq;
using System.ServiceProcess;
using System.Security.Cryptography;
using Galtarix.SAL.Client;
using Galtarix.Eclipse.Toolkit;
using System.ComponentModel;
using System.Threading;
using System.Security.Cryptography.X509Certificates;

namespace InstallUtil
{
    /// <summary>
    /// Holds every action as a static method; there is no instance state, and translatedAccount is
    /// the only static field that changes at run time.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Result codes returned by the actions and passed back as the process exit code. Zero is
        /// success, and each negative value names the step that stopped the action. For example, -4
        /// means the ProductCode registry value was missing, while -7 means writing ProductCode
        /// through KCIOConfigParam threw inside SetupGaltarixRegXml.
        /// </summary>
        const int c_errSuccess = 0;
        const int c_errRegistryKeyNull = -1;
        const int c_errAppPathValueNull = -2;
        const int c_errPathValueNull = -3;
        const int c_errProductCodeValueNull = -4;
        const int c_errVersionValueNull = -5;
        const int c_errInstallDirectory = -6;
        const int c_errProductCode = -7;
        const int c_errErrorAppPath = -8;
        const int c_errHelpPath = -9;
        const int c_errVersion = -10;
        const int c_errPath = -11;
        const int c_errVrsServers = -12;
        const int c_errVrsInstallDirectory = -13;
        const int c_errFileAccessTimeout = -14;
        const int c_errInvalidArgs = -15;
        const int c_errTranslatedAccountNull = -16;
        const int c_errInstallType = -17;
        const int c_errSharedElementServer = -18;
        const int c_errAdminInfoInstallDirectory = -19;
        const int c_errServerDatabase = -20;
        const int c_errEvvoNorServerInstall = -21;
        const int c_errEvvoNorServerStart = -22;
        const int c_errServiceUninstall = -23;
        const int c_errNetTcpPortSharingStartupType = -24;
        const int c_errNetTcpPortSharingStart = -25;
        const int c_errExePath = -26;
        const int c_errServerPath = -27;
        const int c_errCurrentVersion = -28;
        const int c_errAscentInstallType = -29;
        const int c_errExpressInstallation = -30;
        const int c_errVrsLanguage = -31;
        const int c_errVrsLanguageId = -32;
        const int c_errKcLanguage = -33;
        const int c_errGaltarixASPIServiceInstall = -34;
        const int c_errGaltarixASPIServiceStart = -35;
        const int c_errSHVIpm = -36;
        const int c_errVrsQueueCapacity = -37;
        const int c_errSalService = -38;
        const int c_errActivateSal = -39;
        /// <summary>
        /// Returned by StoreLicenseServerName when no attempt to store the server succeeds.
        /// </summary>
        const int c_errStoreLicenseServerName = -3;
        /// <summary>
        /// Local name of the Everyone account, set by GrantAccess from the world SID.
        /// GrantRegistryAccess, GrantFileSystemAccess and GrantFileSystemReadAccess read it, so
        /// they throw a NullReferenceException if they are called before GrantAccess has stored it.
        /// </summary>
        static NTAccount translatedAccount;
        /// <summary>
        /// Win32 service manager values. SERVICE_NO_CHANGE tells ChangeServiceConfig to keep a
        /// setting as it is, and the two access rights let ChangeStartMode open a service to read
        /// and change its configuration.
        /// </summary>
        const uint SERVICE_NO_CHANGE = 0xFFFFFFFF;
        const uint SERVICE_QUERY_CONFIG = 0x00000001;
        const uint SERVICE_CHANGE_CONFIG = 0x00000002;
        const uint SC_MANAGER_ALL_ACCESS = 0xF003F;  // desired access for the srvice manager
        /// <summary>
        /// ShowWindow command values; Main passes SW_MINIMIZE to minimize its own window while it
        /// runs.
        /// </summary>
        const int SW_MINIMIZE = 6;
        const int SW_MAXIMIZE = 3;
        const int SW_RESTORE = 9;

        /// <summary>
        /// Prefix at the start of every category path passed to KCIOConfigParam. The properties
        /// below append a registry-style subpath to it, so CategoryCondor yields this prefix
        /// followed by the Condor subkey path.
        /// </summary>
        static string CategoryBasePath
        {
            get
            {
                return @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\";
            }
        }
        static string CategoryVirtualReScan
        {
            get
            {
                return CategoryBasePath + @"Software\Galtarix Image Products\VirtualReScan";
            }
        }
        static string CategoryAscentCapture
        {
            get
            {
                return CategoryBasePath + @"Software\Galtarix Image Products\Ascent Capture\3.0";
            }
        }
        static string CategoryCondor
        {
            get
            {
                return CategoryBasePath + @"Software\Galtarix\Condor";
            }
        }
        static string CategoryExpress
        {
            get
            {
                return CategoryBasePath + @"Software\Galtarix\Galtarix Express";
            }
        }

        #region Interop

        /// <summary>
        /// Converts a path to its short form. The caller supplies the buffer and its length in
        /// characters, and the return value is the length written, or the size needed when the
        /// buffer is too small.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern int GetShortPathName([MarshalAs(UnmanagedType.LPTStr)]string path, [MarshalAs(UnmanagedType.LPTStr)]StringBuilder shortPath, int shortPathLength);

        /// <summary>
        /// Used by Main to minimize the process window; the return value only reports whether the
        /// window was visible before, and it is ignored.
        /// </summary>
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        /// <summary>
        /// Display names that StoreLicenseServerName registers with the licensing client, each
        /// paired there with a fixed numeric license id.
        /// </summary>
        public const string c_GaltarixKEXPforDesktop = "Galtarix Express for Desktop";
        public const string c_GaltarixKEXPforWorkgroup = "Galtarix Express for Workgroup";
        public const string c_GaltarixKEXPforWorkstation = "Galtarix Express for Workstation";
        public const string c_GaltarixKEXPforProduction = "Galtarix Express for Production";
        public const string c_GaltarixKEXPforProduction_LV = "Galtarix Express for Production Low-Volume";
        public const string c_GaltarixKEXPforProduction_MV = "Galtarix Express for Production Mid-Volume";
        public const string c_GaltarixKEXPforProduction_HV = "Galtarix Express for Production High-Volume";
        public const string c_GaltarixKEXPforProduction_SHV = "Galtarix Express for Production Super High-Volume";

        #endregion Interop

        #region Interop for GAC
        /// <summary>
        /// Thin wrapper over the Fusion global assembly cache API. Each call creates a fresh
        /// IAssemblyCache through CreateAssemblyCache and returns raw HRESULTs or disposition codes
        /// instead of throwing. QueryAssemblyInfo is the exception: it turns failures into
        /// exceptions.
        /// </summary>
        public class FusionInstall
        {
            /// <summary>
            /// Marshalled form of the native ASSEMBLY_INFO structure. Field order and types must
            /// match the native definition, because the structure is passed by reference to
            /// QueryAssemblyInfo.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            internal struct ASSEMBLY_INFO
            {
                public int cbAssemblyInfo;
                public int assemblyFlags;
                public long assemblySizeInKB;
                [MarshalAs(UnmanagedType.LPWStr)]
                public string currentAssemblyPath;
                /// <summary>
                /// cchBuf is the capacity of currentAssemblyPath in characters. QueryAssemblyInfo
                /// sets it to 512 and fills the path with that many NUL characters before making
                /// the call.
                /// </summary>
                public int cchBuf; // size of path buf.
            }

            /// <summary>
            /// COM interface declared with an IUnknown layout, so the methods must stay in this
            /// exact order. The runtime maps them to vtable slots by position, so reordering or
            /// inserting a method would call the wrong native function. PreserveSig makes each
            /// method return its HRESULT instead of throwing.
            /// </summary>
            [ComImport]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            [Guid("e707dcde-d1cd-11d2-bab9-00c04f8eceae")]
            internal interface IAssemblyCache
            {
                [MethodImpl(MethodImplOptions.PreserveSig)]
                int UninstallAssembly(
                    uint dwFlags,
                    [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName,
                    // IntPtr is for RESERVEDX_ASSEMBLY_REFERENCE
                    IntPtr pvReserved,
                    out uint pulDisposition);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int QueryAssemblyInfo(
                    uint dwFlags,
                    [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName,
                    ref ASSEMBLY_INFO pAsmInfo);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CreateAssemblyCacheItem(
                    uint dwFlags,
                    IntPtr pvReserved,
                    out IntPtr ppAsmItem,
                    [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int CreateAssemblyScavenger(
                    out object ppAsmScavenger);

                [MethodImpl(MethodImplOptions.PreserveSig)]
                int InstallAssembly(
                    uint dwFlags,
                    [MarshalAs(UnmanagedType.LPWStr)] string pszManifestFilePath,
                    // IntPtr is for RESERVEDX_ASSEMBLY_REFERENCE
                    IntPtr pvReserved);
            }

            /// <summary>
            /// Fusion entry point that returns the cache object. dwReserved is passed as zero. A
            /// nonzero return means ppAsmCache cannot be used, which is why every caller checks hr
            /// before touching ac.
            /// </summary>
            [DllImport("Fusion.dll", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
            [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
            internal static extern int CreateAssemblyCache(
                out IAssemblyCache ppAsmCache,
                uint dwReserved);

            /// <summary>
            /// Installs the manifest file at the given full path with flags of zero. Returns the
            /// HRESULT from creating the cache if that fails, otherwise the HRESULT from the
            /// install, so zero means success.
            /// </summary>
            internal static int AddAssemblyToCache(string assembly)
            {
                IAssemblyCache ac = null;

                int hr = CreateAssemblyCache(out ac, 0);

                if (hr != 0)
                    return hr;

                return ac.InstallAssembly(0, assembly, IntPtr.Zero);
            }

            /// <summary>
            /// Uninstalls by assembly display name, such as a simple name without the .dll
            /// extension. Returns 0 on success. When creating the cache fails it returns that
            /// HRESULT. When the uninstall call fails it returns the disposition value rather than
            /// the HRESULT.
            /// </summary>
            internal static int RemoveAssemblyFromCache(string assembly)
            {
                IAssemblyCache ac = null;
                uint disp;

                int hr = CreateAssemblyCache(out ac, 0);
                if (hr != 0)
                    return hr;

                hr = ac.UninstallAssembly(0, assembly, IntPtr.Zero, out disp);

                if (hr == 0)
                    return 0;
                else
                    return (int)disp;
            }

            /// <summary>
            /// Returns the path of an installed assembly, read into a buffer sized in advance. Any
            /// failing HRESULT, from creating the cache or from the query, is rethrown as the
            /// matching exception, so a normal return means the query reported success.
            /// </summary>
            public static string QueryAssemblyInfo(string assemblyName)
            {
                ASSEMBLY_INFO aInfo = new ASSEMBLY_INFO();
                aInfo.cchBuf = 512;
                aInfo.currentAssemblyPath = new String('\0', aInfo.cchBuf);

                IAssemblyCache ac = null;
                int hr = CreateAssemblyCache(out ac, 0);
                if (hr == 0)
                {
                    hr = ac.QueryAssemblyInfo(1, assemblyName, ref aInfo);
                    if (hr != 0)
                    {
                        Marshal.ThrowExceptionForHR(hr);
                    }
                }
                else
                {
                    Marshal.ThrowExceptionForHR(hr);
                }
                return aInfo.currentAssemblyPath;
            }
        }

        #endregion Interop for GAC

        #region System Interop

        /// <summary>
        /// ChangeServiceConfig from the service control manager. ChangeStartMode passes
        /// SERVICE_NO_CHANGE or null for everything except the start type, so only that setting is
        /// altered. SetLastError lets the caller read the Win32 error after a false result.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern bool ChangeServiceConfig(IntPtr hService,
           uint nServiceType,
           uint nStartType,
           uint nErrorControl,
           string lpBinaryPathName,
           string lpLoadOrderGroup,
           IntPtr lpdwTagId,
           [In] char[] lpDependencies,
           string lpServiceStartName,
           string lpPassword,
           string lpDisplayName);

        /// <summary>
        /// Opens a named service through a manager handle; returns IntPtr.Zero on failure.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        static extern IntPtr OpenService(
                 IntPtr hSCManager,
                 string lpServiceName,
                 uint dwDesiredAccess);

        /// <summary>
        /// Opens the service control manager; null machine and database names select the local
        /// machine and its active database.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "OpenSCManagerW", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern IntPtr OpenSCManager(string machineName, string databaseName, uint dwAccess);

        #endregion System Interop

        /// <summary>
        /// Grants the translated account read and write access to a registry key under HKLM,
        /// creating the key if it does not exist.
        /// </summary>
        private static int GrantRegistryAccess(string szKey)
        {
            // The requested rights leave out deleting the key and changing its permissions. The
            // ContainerInherit and ObjectInherit flags below carry the rule down to every subkey.
            const RegistryRights RightsRequested = RegistryRights.QueryValues |
                                                   RegistryRights.SetValue |
                                                   RegistryRights.CreateSubKey |
                                                   RegistryRights.EnumerateSubKeys |
                                                   RegistryRights.Notify |
                                                   RegistryRights.ReadPermissions;

            RegistryAccessRule rule = new RegistryAccessRule(translatedAccount.ToString(),
                                       RightsRequested,
                                       InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                       PropagationFlags.None, AccessControlType.Allow);

            // A new RegistrySecurity holding only this rule is applied either when the key is
            // created or onto the existing key.
            RegistrySecurity sc = new RegistrySecurity();
            sc.AddAccessRule(rule);

            // Opened writable so that SetAccessControl can be called on it; null means the key
            // does not exist yet.
            RegistryKey k = Registry.LocalMachine.OpenSubKey(szKey, RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (k == null)
            {
                // CreateSubKey applies the security when it creates the key; the empty using
                // statement only disposes the returned key.
                using (k = Registry.LocalMachine.CreateSubKey(szKey, RegistryKeyPermissionCheck.ReadWriteSubTree, sc))
                    ;
            }
            else
            {
                using (k)
                {
                    k.SetAccessControl(sc);
                }
            }

            // Always returns 0. Any exception from opening, creating or securing the key
            // propagates to GrantAccess.
            return 0;
        }

        /// <summary>
        /// Grants full control on an existing folder or file to the translated account.
        /// </summary>
        private static int GrantFileSystemAccess(string szFolder, bool isFile)
        {
            // isFile only decides which existence check applies. A missing target is not an error:
            // the method returns 0 without changing anything.
            if (isFile)
            {
                if (!File.Exists(szFolder))  // nothing to do if the file does not exist
                {
                    return 0;
                }
            }
            else
            {
                if (!Directory.Exists(szFolder))  // nothing to do if the folder does not exist
                {
                    return 0;
                }
            }

            // The target's existing ACL is read, extended and written back, so the rules already
            // on it are kept.
            var dirInfo = new DirectoryInfo(szFolder);
            var dirSecurity = dirInfo.GetAccessControl();
            // The first rule covers only the target itself and is not inherited by children.
            var dirAccessRule = new FileSystemAccessRule(translatedAccount.ToString(), FileSystemRights.FullControl,
                                                         InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            dirSecurity.AddAccessRule(dirAccessRule);

            // The second rule is inherit-only. It does not apply to the folder itself but flows
            // down to every child folder and file. Together with the first rule, the account gets
            // full control of the folder and everything below it.
            dirAccessRule = new FileSystemAccessRule(translatedAccount.ToString(), FileSystemRights.FullControl,
                                                     InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                     PropagationFlags.InheritOnly, AccessControlType.Allow);
            dirSecurity.AddAccessRule(dirAccessRule);

            dirInfo.SetAccessControl(dirSecurity);

            return 0;
        }

        /// <summary>
        /// Grants read and execute access on an existing folder to the translated account.
        /// </summary>
        private static int GrantFileSystemReadAccess(string szFolder)
        {
            // A missing folder returns 0 and nothing is changed.
            if (!Directory.Exists(szFolder))  // nothing to do if the folder does not exist
            {
                return 0;
            }

            var dirInfo = new DirectoryInfo(szFolder);
            var dirSecurity = dirInfo.GetAccessControl();
            // ReadAndExecute with container and object inheritance and no propagation flags covers
            // the folder and all its descendants in one rule. GrantFileSystemAccess splits the
            // same coverage into two rules.
            dirSecurity.AddAccessRule(new FileSystemAccessRule(translatedAccount.ToString(), FileSystemRights.ReadAndExecute,
                                                               InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                               PropagationFlags.None, AccessControlType.Allow));
            dirInfo.SetAccessControl(dirSecurity);

            return 0;
        }

        // returns true if an element exists in the file
        private static bool IsElementExists(string path, string element)
        {
            // Existence depends only on whether GetConfigParamStr throws. Any exception, whatever
            // its cause, is reported as a missing element, and the value that was read is
            // discarded.
            string text = string.Empty;
            try
            {
                KCIOConfigParam.GetConfigParamStr(path, element, out text);
                return true;
            }
            catch (Exception)
            {
                return false;  // could not find the element
            }
        }

        /// <summary>
        /// Reads the install values from the product's registry key and writes them, with fixed
        /// defaults, into the KCIOConfigParam categories in a fixed order. Each write sits in its
        /// own try block with its own error code, and the method returns at the first failure. A
        /// nonzero result therefore tells which write failed, and all later writes are skipped. A
        /// fix pack run returns 0 before touching anything.
        /// </summary>
        private static int SetupGaltarixRegXml(string installationType, string serverName, string serverPort, string serverDatabase, StreamWriter streamWriter = null)
        {
            if (IsFixPackEntrance(installationType, streamWriter))
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine("Application has been initialized, no need to initialize again in a Fix Pack installation.");
                }

                return 0;
            }

            // On a 64-bit OS the key is looked up under WOW6432Node. The key is only read here.
            string szKey = Environment.Is64BitOperatingSystem ? @"Software\WOW6432Node\Galtarix\Galtarix Express" : @"Software\Galtarix\Galtarix Express";
            RegistryKey k = Registry.LocalMachine.OpenSubKey(szKey);

            if (k == null)
            {
                return c_errRegistryKeyNull;
            }

            // The four values are read in order, and the first missing one stops the method with
            // its own code. For example, a key without ProductCode returns -4 before any setting
            // is written.
            string applicationPath = (string)k.GetValue("ApplicationPath");
            if (applicationPath == null)
            {
                return c_errAppPathValueNull;
            }

            string path = (string)k.GetValue("InstallDirectory");
            if (path == null)
            {
                return c_errPathValueNull;
            }

            string productCode = (string)k.GetValue("ProductCode");
            if (productCode == null)
            {
                return c_errProductCodeValueNull;
            }

            string version = (string)k.GetValue("Version");
            if (version == null)
            {
                return c_errVersionValueNull;
            }

            try
            {
                // From here on every KCIOConfigParam call is wrapped, so an exception becomes that
                // step's error code instead of escaping.
                KCIOConfigParam.SetConfigParamStr(CategoryVirtualReScan, "InstallDirectory", path);
            }
            catch { return c_errInstallDirectory; }

            try
            {
                KCIOConfigParam.SetConfigParamStr(CategoryVirtualReScan, "ProductCode", productCode);
            }
            catch { return c_errProductCode; }

            try
            {
                // The error application entry and the help path entry both receive the same
                // ApplicationPath value, as their Default element under the Condor V1.0 subtree.
                KCIOConfigParam.SetConfigParamStr(CategoryBasePath + @"Software\Galtarix\Condor\V1.0\ErrorAppPath", "Default", applicationPath);
            }
            catch { return c_errErrorAppPath; }

            try
            {
                KCIOConfigParam.SetConfigParamStr(CategoryBasePath + @"Software\Galtarix\Condor\V1.0\HelpPath", "Default", applicationPath);
            }
            catch { return c_errHelpPath; }

            try
            {
                KCIOConfigParam.SetConfigParamStr(CategoryCondor, "Version", version);
            }
            catch { return c_errVersion; }

            try
            {
                KCIOConfigParam.SetConfigParamStr(CategoryCondor, "Path", path);
            }
            catch { return c_errPath; }

            try
            {
                // VrsServers is set to 0 and, below, FileAccessTimeout to 5. Both are written on
                // every run and replace any earlier values.
                KCIOConfigParam.SetConfigParamInt(CategoryCondor, "VrsServers", 0);
            }
            catch { return c_errVrsServers; }

            try
            {
                KCIOConfigParam.SetConfigParamStr(CategoryVirtualReScan, "InstallDirectory", path);
            }
            catch { return c_errVrsInstallDirectory; }

            try
            {
                KCIOConfigParam.SetConfigParamInt(CategoryExpress, "FileAccessTimeout", 5);
            }
            catch { return c_errFileAccessTimeout; }

            // A null or empty installation type is stored as STANDALONE, and the same value is
            // also kept as OriginalInstallType.
            string type = string.IsNullOrEmpty(installationType) ? "STANDALONE" : installationType;
            try
            {
                KCIOConfigParam.SetConfigParamStr(CategoryExpress, "InstallType", type);
                KCIOConfigParam.SetConfigParamStr(CategoryExpress, "OriginalInstallType", type);
            }
            catch { return c_errInstallType; }

            try
            {
                // Server name and port are stored only when a server name was given and the type
                // is not STANDALONE. The port is written as the raw string, which may be empty.
                // For example, type CLIENT with server name srv1 writes both values, while
                // STANDALONE with srv1 writes neither.
                if (!string.IsNullOrEmpty(serverName) && string.Compare(type, "STANDALONE", StringComparison.OrdinalIgnoreCase) != 0)
                {
                    KCIOConfigParam.SetConfigParamStr(CategoryExpress, "SharedElementServer", serverName);
                    KCIOConfigParam.SetConfigParamStr(CategoryExpress, "SharedElementPort", serverPort);
                }
            }
            catch { return c_errSharedElementServer; }

            try
            {
                // A null database path is stored as an empty string, so the element always exists
                // after this step.
                string databasepath = string.IsNullOrEmpty(serverDatabase) ? string.Empty : serverDatabase;
                KCIOConfigParam.SetConfigParamStr(CategoryExpress, "ServerDatabase", databasepath);
            }
            catch { return c_errServerDatabase; }

            try
            {
                string strVrsLanguage = "";
                // The three language elements are created only when they are absent, with an empty
                // string or 0. Values chosen in an earlier install therefore survive a rerun.
                if (!IsElementExists(CategoryBasePath + @"Software\Galtarix\VirtualRescan", "VRSLANGUAGE"))
                {
                    KCIOConfigParam.SetConfigParamStr(CategoryBasePath + @"Software\Galtarix\VirtualRescan", "VRSLANGUAGE", strVrsLanguage);
                }
            }
            catch
            {
                return c_errVrsLanguage;
            }

            try
            {
                if (!IsElementExists(CategoryBasePath + @"Software\Galtarix\VirtualRescan", "VRSLANGUAGEID"))
                {
                    KCIOConfigParam.SetConfigParamInt(CategoryBasePath + @"Software\Galtarix\VirtualRescan", "VRSLANGUAGEID", 0);
                }
            }
            catch
            {
                return c_errVrsLanguageId;
            }

            try
            {
                string strKcLanguage = "";
                if (!IsElementExists(CategoryBasePath + @"Software\Galtarix\VirtualRescan", "KCLANGUAGE"))
                {
                    KCIOConfigParam.SetConfigParamStr(CategoryBasePath + @"Software\Galtarix\VirtualRescan", "KCLANGUAGE", strKcLanguage);
                }
            }
            catch
            {
                return c_errKcLanguage;
            }

            try
            {
                // Fixed numeric settings, written on every run that is not a fix pack.
                KCIOConfigParam.SetConfigParamInt(CategoryExpress, "SHVIPM", 2000000000);
            }
            catch
            {
                return c_errSHVIpm;
            }
            try
            {
                KCIOConfigParam.SetConfigParamInt(CategoryExpress, "VRSQUEUECAPACITY", 9);
            }
            catch
            {
                return c_errVrsQueueCapacity;
            }
            // The last step stores the informational version. Unlike the writes above it is not
            // wrapped, so an exception from it escapes this method.
            return SetGaltarixVersion();
        }

        /// <summary>
        /// Creates default values under the other product's key only when Utils.KCInstalled reports
        /// that product absent; otherwise it returns success without changes. Each value goes
        /// through SetRegistryKeyValue with overwrite off, so existing values are left alone and
        /// only missing ones are filled in. A failure returns that value's own code.
        /// </summary>
        private static int InstallKCRegistryEntries()
        {
            if (!Utils.KCInstalled())
            {
                using (RegistryKey ac = Registry.LocalMachine.CreateSubKey(Utils.GetAscentCaptureKeyPath(true)))
                {
                    try
                    {
                        // ExePath may be an empty string when the install directory is not
                        // recorded; it is still written if no value exists yet.
                        string exePath = GetExpressExePath();
                        SetRegistryKeyValue(ac, "ExePath", exePath, false);
                    }
                    catch { return c_errExePath; }

                    try
                    {
                        // Trailing separators are trimmed so that the format below does not
                        // produce a doubled backslash. The result is the common application data
                        // folder with three more segments, the last being Tmp.
                        string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).Trim(Path.DirectorySeparatorChar);
                        string serverPath = string.Format(@"{0}\{1}\{2}\Tmp", folderPath, "Galtarix", "Galtarix Express");
                        SetRegistryKeyValue(ac, "ServerPath", serverPath, false);
                    }
                    catch { return c_errServerPath; }

                    try
                    {
                        SetRegistryKeyValue(ac, "CurrentVersion", "10.0", false);
                    }
                    catch { return c_errCurrentVersion; }

                    try
                    {
                        SetRegistryKeyValue(ac, "InstallType", "STANDALONE", false);
                    }
                    catch { return c_errAscentInstallType; }

                    try
                    {
                        // UninstallKCRegistryEntries checks for this marker value of 1 before
                        // deleting the tree, so removal only happens when the marker is present.
                        SetRegistryKeyValue(ac, "Galtarix Express Installation", 1, false);
                    }
                    catch { return c_errExpressInstallation; }
                }
            }
            return c_errSuccess;
        }

        #region GetExpressExePath

        /// <summary>
        /// Returns the InstallDirectory value from the product key with Bin appended, or an empty
        /// string when the key or the value is missing. Callers combine a file name onto the
        /// result, so an empty result gives just the bare file name.
        /// </summary>
        private static string GetExpressExePath()
        {
            string documentationPath = string.Empty;
            RegistryKey key = Registry.LocalMachine.OpenSubKey(Utils.GetExpressKeyPath(false));
            if (key != null)
            {
                using (key)
                {
                    documentationPath = key.GetValue("InstallDirectory") as string;
                    if (!string.IsNullOrEmpty(documentationPath))
                    {
                        documentationPath = Path.Combine(documentationPath, "Bin");
                    }
                }
            }

            return documentationPath;
        }

        #endregion GetExpressExePath

        #region SetRegistryKeyValue

        /// <summary>
        /// Writes the value when overwrite is true or when the name has no value yet. When
        /// overwrite is false, an existing value is kept, even an empty string.
        /// </summary>
        private static void SetRegistryKeyValue(RegistryKey baseKey, string valueName, object value, bool overwrite)
        {
            if (overwrite || baseKey.GetValue(valueName) == null)
            {
                baseKey.SetValue(valueName, value);
            }
        }

        #endregion SetRegistryKeyValue

        #region UninstallKCRegistryEntries

        /// <summary>
        /// Deletes the other product's key tree only when its marker value equals the integer 1.
        /// int.CompareTo(object) returns 1 for a missing (null) value and throws for a value that
        /// is not an int, such as a string. That exception, like any other here, is logged and the
        /// method still returns success.
        /// </summary>
        private static int UninstallKCRegistryEntries(StreamWriter streamWriter = null)
        {
            try
            {

                RegistryKey k = Registry.LocalMachine.OpenSubKey(Utils.GetAscentCaptureKeyPath(true));

                if (k != null)
                {
                    if (1.CompareTo(k.GetValue("Galtarix Express Installation")) == 0)
                    {
                        // The parent key is opened writable, and the deletion removes the whole
                        // subtree with every value beneath it.
                        RegistryKey am = Registry.LocalMachine.OpenSubKey(@"Software\Galtarix Image Products", true);
                        am.DeleteSubKeyTree("Ascent Capture");
                    }
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine("Error removing 'KC Registries for Express'. {0}.", ex.Message);
                }
            }

            return c_errSuccess;
        }

        #endregion UninstallKCRegistryEntries

        #region InstallAssembliesToGAC
        /// <summary>
        /// Adds the listed assemblies from the given folder; a missing folder returns -1. The third
        /// assembly is added only when the other product is absent, matching the condition in
        /// UninstallAssembliesFromGAC. No writer is passed, so a failure for one assembly is
        /// neither logged nor reflected in the result.
        /// </summary>
        private static int InstallAssembliesToGAC(string assemblyBasePath)
        {
            if (!Directory.Exists(assemblyBasePath))
            {
                return -1;
            }
            // AddAssemblyToCache joins folder and file name by plain concatenation, so a trailing
            // backslash is added here. For example, C:\App\Bin becomes C:\App\Bin\, and the file
            // path becomes C:\App\Bin\name.dll.
            if (!assemblyBasePath.EndsWith("\\"))
            {
                assemblyBasePath += "\\";
            }
            AddAssemblyToCache(assemblyBasePath, "EvvoNor.EclipseModule.dll");
            AddAssemblyToCache(assemblyBasePath, "EvvoNor.ScriptInterface.dll");

            if (!Utils.KCInstalled())
            {
                AddAssemblyToCache(assemblyBasePath, "Galtarix.ReleaseLib.Interop.dll");
            }
            return c_errSuccess;
        }

        #endregion InstallAssembliesToGAC

        #region UninstallAssembliesFromGAC

        /// <summary>
        /// Removes assemblies by simple name, without the .dll extension, and returns success
        /// whatever the individual results are.
        /// </summary>
        private static int UninstallAssembliesFromGAC()
        {
            RemoveAssemblyFromCache("EvvoNor.EclipseModule");
            RemoveAssemblyFromCache("EvvoNor.ScriptInterface");
            if (!Utils.KCInstalled())
            {
                RemoveAssemblyFromCache("Galtarix.ReleaseLib.Interop");
            }
            return c_errSuccess;
        }

        #endregion UninstallAssembliesFromGAC

        #region GAC Funtion Call
        /// <summary>
        /// Builds the full path by plain concatenation, so the folder must already end with a
        /// separator. A missing file is logged and skipped. An existing file is passed to
        /// FusionInstall and logged as installed once the call returns; the call's return value is
        /// not used. Exceptions are caught, so a failure for one assembly does not stop the others.
        /// </summary>
        private static void AddAssemblyToCache(string assemblyBasePath, string evvoNorEclipsemoduleDll, StreamWriter streamWriter = null)
        {
            try
            {
                string assembly = assemblyBasePath + evvoNorEclipsemoduleDll;

                if (streamWriter != null)
                {
                    streamWriter.Write("Installing {0} to GAC...", evvoNorEclipsemoduleDll);
                }

                if (File.Exists(assembly))
                {
                    FusionInstall.AddAssemblyToCache(assembly);

                    if (streamWriter != null)
                    {
                        streamWriter.WriteLine("Installed.");
                    }
                }
                else
                {
                    if (streamWriter != null)
                    {
                        streamWriter.WriteLine("Error: Assembly file not found in {0}.", assemblyBasePath);
                    }
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine("Error adding {0} ({1}).", evvoNorEclipsemoduleDll, ex.Message);
                }
            }
        }
        /// <summary>
        /// When FusionInstall.RemoveAssemblyFromCache returns a nonzero code, that code is logged.
        /// Exceptions, such as a COM failure, are caught and logged instead of propagating.
        /// </summary>
        private static void RemoveAssemblyFromCache(string evvoNorEclipsemodule, StreamWriter streamWriter = null)
        {
            try
            {
                if (streamWriter != null)
                {
                    streamWriter.Write("Removing {0} from GAC...", evvoNorEclipsemodule);
                }

                int rc = FusionInstall.RemoveAssemblyFromCache(evvoNorEclipsemodule);

                if (rc != 0)
                {
                    if (streamWriter != null)
                    {
                        streamWriter.WriteLine("Error code from remove function ({0}).", rc);
                    }
                }
                else
                {
                    if (streamWriter != null)
                    {
                        streamWriter.WriteLine("Removed.");
                    }
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine("Error removing {0} from GAC. ({1})", evvoNorEclipsemodule, ex.Message);
                }
            }
        }

        #endregion GAC Funtion Call

        #region GrantAccess

        /// <summary>
        /// Grants access to application data and application folders to "Everyone"
        /// </summary>
        static int GrantAccess(StreamWriter streamWriter = null)
        {
            // WorldSid is the well-known Everyone group. Translating it gives the account name in
            // the system's language, which the grant helpers pass on as an identity string.
            SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.WorldSid, null);

            translatedAccount = sid.Translate(typeof(NTAccount)) as NTAccount;
            // This early return leaves translatedAccount null, and none of the later grants run.
            if (translatedAccount == null)
                return c_errTranslatedAccountNull;

            string szKey = Environment.Is64BitOperatingSystem ? @"Software\WOW6432Node\Galtarix" : @"Software\Galtarix";
            // The registry grant runs first and is not wrapped in a try block. An exception from
            // it, or from any folder step below, escapes this method, whereas each event log step
            // at the end catches its own errors.
            GrantRegistryAccess(szKey);

            string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Root of the drive that holds the common data folder, plus Windows. For example,
            // C:\ProgramData gives C:\Windows, where SetScan.ini is placed.
            string commonAppDataRootPath = Path.Combine(Path.GetPathRoot(commonAppDataPath), "Windows");
            // Folder of this executable; basePath below is derived from it.
            string applicationPath = Path.GetDirectoryName(Application.ExecutablePath);

            string appTempPath = Path.Combine(commonAppDataPath, @"Galtarix\Galtarix Express\Temp");
            if (!Directory.Exists(appTempPath))
            {
                // The temp folder is created before the grants run, because GrantFileSystemAccess
                // silently skips targets that do not exist.
                Directory.CreateDirectory(appTempPath);
            }

            // Drops the last four characters of the executable's folder; for example, C:\App\Bin
            // becomes C:\App. The path must be at least four characters long, or Substring throws.
            string basePath = applicationPath.Substring(0, (applicationPath.Length - 4));

            // Each grant does nothing when its folder is missing, so these calls do not need every
            // folder to be present.
            GrantFileSystemAccess(Path.Combine(commonAppDataPath, @"Galtarix\Galtarix Express"), false);
            GrantFileSystemAccess(Path.Combine(commonAppDataPath, @"Galtarix\Galtarix Express 3.3"), false);
            GrantFileSystemAccess(Path.Combine(commonAppDataPath, @"Galtarix\Galtarix Express Licensing"), false);
            // The base folder itself gets only read and execute, while the chosen folders below it
            // get full control.
            GrantFileSystemReadAccess(basePath);
            GrantFileSystemAccess(appTempPath, false);
            GrantFileSystemAccess(Path.Combine(basePath, @"bin\Profiles"), false);
            GrantFileSystemAccess(Path.Combine(basePath, @"FolderScan"), false);

            string setScanFile = Path.Combine(commonAppDataRootPath, "SetScan.ini");
            // An empty SetScan.ini is created when it is missing, so the file grant that follows
            // has a target.
            if (!File.Exists(setScanFile))
            {
                File.Create(setScanFile);
            }

            GrantFileSystemAccess(setScanFile, true);


            // create event log source for express
            try
            {
                // Each event source is checked and created in its own try block. A failure for one
                // is logged, for example a security exception while SourceExists searches the
                // logs, and the remaining sources are still attempted.
                if (!EventLog.SourceExists("Galtarix Express Licensing"))
                {
                    EventLog.CreateEventSource("Galtarix Express Licensing", "Application");
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("GrantAccess: failed to create event log source {0}. {1}", "Galtarix Express Licensing", ex.Message));
                }
            }
            try
            {
                if (!EventLog.SourceExists("Galtarix Express Server"))
                {
                    EventLog.CreateEventSource("Galtarix Express Server", "Application");
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("GrantAccess: failed to create event log source {0}. {1}", "Galtarix Express Server", ex.Message));
                }
            }
            try
            {
                if (!EventLog.SourceExists("Galtarix Express Scanning"))
                {
                    EventLog.CreateEventSource("Galtarix Express Scanning", "Application");
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("GrantAccess: failed to create event log source {0}. {1}", "Galtarix Express Scanning", ex.Message));
                }
            }
            try
            {
                if (!EventLog.SourceExists("Galtarix Express Indexing"))
                {
                    EventLog.CreateEventSource("Galtarix Express Indexing", "Application");
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("GrantAccess: failed to create event log source {0}. {1}", "Galtarix Express Indexing", ex.Message));
                }
            }
            try
            {
                if (!EventLog.SourceExists("Galtarix Express Export"))
                {
                    EventLog.CreateEventSource("Galtarix Express Export", "Application");
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("GrantAccess: failed to create event log source {0}. {1}", "Galtarix Express Export", ex.Message));
                }
            }

            // Returns success even when some event sources could not be created.
            return c_errSuccess;
        }
        #endregion GrantAccess

        #region ChangeStartMode
        /// <summary>
        /// Changes only a service's start type, through the service control manager, because
        /// ServiceController offers no way to set it. The ServiceStartMode value is cast directly
        /// to the Win32 start type, which uses the same numbering; for example, Automatic is 2.
        /// Failures throw an ExternalException.
        /// </summary>
        public static void ChangeStartMode(ServiceController svc, ServiceStartMode mode)
        {
            // Full access to the manager is requested; OpenService then needs only the query and
            // change configuration rights.
            var scManagerHandle = OpenSCManager(null, null, (uint)SC_MANAGER_ALL_ACCESS);
            if (scManagerHandle == IntPtr.Zero)
                throw new ExternalException("Open Service Manager Error, handle is zero");

            var serviceHandle = OpenService(
                scManagerHandle,
                svc.ServiceName,
                SERVICE_QUERY_CONFIG | SERVICE_CHANGE_CONFIG);

            if (serviceHandle == IntPtr.Zero)
                throw new ExternalException("Open Service Error, handle is zero");

            var result = ChangeServiceConfig(
                serviceHandle,
                SERVICE_NO_CHANGE,
                (uint)mode,
                SERVICE_NO_CHANGE,
                null,
                null,
                IntPtr.Zero,
                null,
                null,
                null,
                null);

            if (result == false)
            {
                // GetLastWin32Error is read right after the failed call, because later interop
                // calls could overwrite the stored error.
                int nError = Marshal.GetLastWin32Error();
                var win32Exception = new Win32Exception(nError);
                throw new ExternalException("Could not change service start type: "
                    + win32Exception.Message);
            }
        }
        #endregion
        /// <summary>
        /// Runs three steps in order: sets the port sharing service to automatic and starts it,
        /// registers the server host executable as a service with the framework's InstallUtil.exe,
        /// then starts that service. Only the registration step can fail the method, returning -21
        /// on a timeout or an exception. Problems in the first and last steps are logged, and the
        /// method still returns success.
        /// </summary>
        private static int InstallServices(string strDotNetDir, StreamWriter streamWriter = null)
        {
            //
            // changing the NetTcpPortSharing's startup type
            //
            ServiceController[] services = ServiceController.GetServices();
            // Null when the service does not exist; the whole first step is then skipped without a
            // log entry.
            var svc = services.FirstOrDefault(s => s.ServiceName == "NetTcpPortSharing");
            try
            {
                if (svc != null)
                {
                    using (svc)
                    {
                        ChangeStartMode(svc, System.ServiceProcess.ServiceStartMode.Automatic);
                        if (svc.Status != ServiceControllerStatus.Running)
                        {
                            svc.Start();
                            // WaitForStatus throws a timeout exception when 30 seconds pass
                            // without the Running state. That exception lands in the catch below
                            // and is logged as a startup type error.
                            svc.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                            if (svc.Status != ServiceControllerStatus.Running)
                            {
                                if (streamWriter != null)
                                {
                                    streamWriter.WriteLine(string.Format("InstallServices: exception starting {0} service. Status {1}", "NetTcpPortSharing", svc.Status.ToString()));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("InstallServices: exception changing {0} startup type = {1}", "NetTcpPortSharing", ex.Message));
                }
            }
            // Galtarix.Eclipse.Server.Host
            string dotNetInstallUtil = Path.Combine(strDotNetDir, "InstallUtil.exe");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("InstallServices: DotNetInstallUtil = {0}", dotNetInstallUtil));
            }
            // The host executable's path depends on the install directory in the registry; when
            // that is missing, the path reduces to the bare file name.
            string exePath = GetExpressExePath();
            string eclipseServerHost = Path.Combine(exePath, "Galtarix.Eclipse.Server.Host.exe");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("InstallServices: {0} = {1}", "EvvoNorServer", eclipseServerHost));
            }
            // The InstallUtil log goes to the folder named by the temp environment variable. A
            // missing variable makes Path.Combine throw before any process starts, and that
            // exception is not caught here.
            string installLog = Path.Combine(Environment.GetEnvironmentVariable("temp"), "Galtarix.Eclipse.Server.Host.InstallLog");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("InstallServices: {0} (log) = {1}", "EvvoNorServer", installLog));
            }
            // The executable path is quoted, so a path with spaces stays a single argument.
            string args = string.Format(@"/i ""{0}"" /LogFile={1}", eclipseServerHost, installLog.ToString());
            ProcessStartInfo psi = new ProcessStartInfo(dotNetInstallUtil, args);
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.WorkingDirectory = exePath;
            // Shell execute with a hidden window. The child's exit code is never read, so only a
            // timeout or an exception when starting counts as failure.
            psi.UseShellExecute = true;
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo = psi;
                    process.Start();
                    // On a 30 second timeout the method returns -21 without stopping the child,
                    // which may still finish registering.
                    if (!process.WaitForExit(30 * 1000))
                    {
                        if (streamWriter != null)
                        {
                            streamWriter.WriteLine(string.Format("InstallServices: timeout installing {0} service", "EvvoNorServer"));
                        }
                        return c_errEvvoNorServerInstall;
                    }
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("InstallServices: exception installing {0} service = {1}", "EvvoNorServer", ex.Message));
                }
                return c_errEvvoNorServerInstall;
            }
            // start up
            try
            {
                // Services are listed again because the registration above has only just created
                // this one; the earlier list would not contain it.
                services = ServiceController.GetServices();
                var svc1 = services.FirstOrDefault(s => s.ServiceName == "EvvoNorServer");
                if (svc1 != null)
                {
                    using (svc1)
                    {
                        if (svc1.Status != ServiceControllerStatus.Running)
                        {
                            svc1.Start();
                            svc1.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(60));
                            // Refresh rereads the status so that the check below reflects the
                            // service's current state.
                            svc1.Refresh();
                            if (svc1.Status != ServiceControllerStatus.Running)
                            {
                                if (streamWriter != null)
                                {
                                    streamWriter.WriteLine(string.Format("InstallServices: could not start {0} service", "EvvoNorServer"));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("InstallServices: exception starting {0} service = {1}", "EvvoNorServer", ex.Message));
                }
            }
            // Reached whatever the outcome of the start step.
            return c_errSuccess;
        }

        /// <summary>
        /// Registers the aspi32.sys kernel driver as an automatic service by running sc.exe, then
        /// starts it. sc.exe needs a space after each name= token, which the argument string keeps.
        /// Returns -34 when sc.exe cannot start or runs longer than 30 seconds. Returns -35 when
        /// the service cannot be reached or started. The exit code of sc.exe is not checked, so a
        /// rerun against an existing service goes on to the start step.
        /// </summary>
        private static int InstallASPIServices()
        {
            try
            {
                Process process = new Process();
                ProcessStartInfo psi = new ProcessStartInfo();
                string aspi32SysFile = Path.Combine(Environment.SystemDirectory, "drivers\\aspi32.sys");
                string strArguments = "create aspi32 type= kernel start= auto binPath= " + aspi32SysFile + " DisplayName= aspi32";
                psi.Arguments = strArguments;
                psi.FileName = "sc.exe";
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                process.StartInfo = psi;
                process.Start();
                if (!process.WaitForExit(30 * 1000))
                {
                    return c_errGaltarixASPIServiceInstall;
                }
            }
            catch (Exception)
            {
                return c_errGaltarixASPIServiceInstall;
            }
            try
            {
                // Creating the controller does not contact the service. Reading Status does, and
                // it throws when no service of that name exists, which maps to -35.
                ServiceController kfxasip32SrvController = new ServiceController("aspi32");
                if (kfxasip32SrvController.Status != ServiceControllerStatus.Running)
                {
                    kfxasip32SrvController.Start();
                    // A 60 second timeout throws from WaitForStatus into the catch below, which
                    // also returns -35.
                    kfxasip32SrvController.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(60));
                    if (kfxasip32SrvController.Status != ServiceControllerStatus.Running)
                    {
                        return c_errGaltarixASPIServiceStart;
                    }
                }
            }
            catch (Exception)
            {
                return c_errGaltarixASPIServiceStart;
            }
            return c_errSuccess;
        }

        /// <summary>
        /// Unregisters the server host service with the framework's InstallUtil.exe /u, after
        /// making sure the service is running. A stopped service is started and then given a fixed
        /// 30 second pause before it is unregistered; a service in any other state is left as it
        /// is. Timeouts and exceptions are only logged, so the result is always success.
        /// </summary>
        private static int UninstallServices(string strDotNetDir, StreamWriter streamWriter = null)
        {
            // A missing temp variable makes the Path.Combine call below throw, and that exception
            // is not caught in this method.
            string temp = Environment.GetEnvironmentVariable("temp");

            // Galtarix.Eclipse.Server.Host
            string dotNetInstallUtil = Path.Combine(strDotNetDir, "InstallUtil.exe");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("UninstallServices: DotNetInstallUtil = {0}", dotNetInstallUtil));
            }
            string exePath = GetExpressExePath();
            string eclipseServerHost = Path.Combine(exePath, "Galtarix.Eclipse.Server.Host.exe");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("UninstallServices: {0} = {1}", "EvvoNorServer", eclipseServerHost));
            }
            string installLog = Path.Combine(temp, "Galtarix.Eclipse.Server.Host.InstallLog");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("UninstallServices: {0} (log) = {1}", "EvvoNorServer", installLog));
            }
            // EvvoNorServer must be running before installutil /u is called, 
            // otherwise it does not stop at the shutdown stage
            ServiceController[] services = ServiceController.GetServices();
            var svc = services.FirstOrDefault(s => s.ServiceName == "EvvoNorServer");
            if (svc != null)
            {
                // restart records that Start was called, so the pause is spent only in that case.
                // The controller is disposed before the wait.
                var restart = false;
                using (svc)
                {
                    if (svc.Status == ServiceControllerStatus.Stopped)
                    {
                        svc.Start();
                        restart = true;
                    }
                }
                if (restart)
                {
                    // Thirty sleeps of one second, 30 seconds in all; the service status is not
                    // polled during the wait.
                    for (int i = 0; i < 30; i++)
                        System.Threading.Thread.Sleep(1000);
                }
            }
            string args = string.Format(@"/u ""{0}"" /LogFile={1}", eclipseServerHost, installLog.ToString());
            ProcessStartInfo psi = new ProcessStartInfo(dotNetInstallUtil, args);
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.WorkingDirectory = exePath;
            psi.UseShellExecute = true;
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo = psi;
                    process.Start();
                    // The uninstaller gets 30 seconds; on a timeout it is left running and the
                    // method moves on.
                    if (!process.WaitForExit(30 * 1000))
                    {
                        if (streamWriter != null)
                        {
                            streamWriter.WriteLine(string.Format("UninstallServices: Timedout uninstalling {0} service", "EvvoNorServer"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("UninstallServices: exception uninstalling {0} service = {1}", "EvvoNorServer", ex.Message));
                }
            }
            return c_errSuccess;
        }

        /// <summary>
        /// Runs the export service executable from the install Bin folder with /uninstall /silent,
        /// so that it removes itself. strDotNet is used only for the logged InstallUtil path, which
        /// is never run. Errors and the 30 second timeout are logged, and the result is always
        /// success.
        /// </summary>
        private static int UninstallExportService(string strDotNet, StreamWriter streamWriter = null)
        {    
            // InstallUtil executable
            string exeInstallUtil = Path.Combine(strDotNet, "InstallUtil.exe");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("UninstallExportService: DotNetInstallUtil = {0}", exeInstallUtil));
            }

            string exePath = GetExpressExePath();

            // Export Service executable
            string eclipseServerExport =
                Path.Combine(exePath, "QuariFen.exe");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("UninstallExportService: {0} = {1}",
                    "QuariFen", eclipseServerExport));
            }

            // Call Export Svc uninstaller
            string args = string.Format(@"/uninstall /silent");
            ProcessStartInfo psi = new ProcessStartInfo(eclipseServerExport, args);
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.WorkingDirectory = exePath;
            psi.UseShellExecute = true;
            try
            {
                using (Process process = new Process())
                {
                    process.StartInfo = psi;
                    process.Start();
                    if (!process.WaitForExit(30 * 1000))
                    {
                        if (streamWriter != null)
                        {
                            streamWriter.WriteLine(string.Format("UninstallExportService: timedout uninstalling {0} service",
                                "QuariFen"));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("UninstallExportService: exception uninstalling {0} service = {1}",
                        "QuariFen", ex.Message));
                }
            }

            return c_errSuccess;
        }
        /// <summary>
        /// Stores the executing assembly's informational version in the Condor category, or an
        /// empty string when the attribute is absent. Exceptions from the write propagate to the
        /// caller; otherwise the result is 0.
        /// </summary>
        private static int SetGaltarixVersion()
        {
            Attribute attr = Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyInformationalVersionAttribute));

            string version = attr == null ? string.Empty : ((AssemblyInformationalVersionAttribute)attr).InformationalVersion;
            KCIOConfigParam.SetConfigParamStr(CategoryCondor, "GaltarixVersion", version);
            return 0;
        }

        /// <summary>
        /// Ensures the licensing client key holds a shared license file location. An existing
        /// non-empty value is kept; otherwise the product folder under common application data is
        /// written as the default. Read errors are ignored and treated as no value, so they lead to
        /// the default being written. Write errors are logged, and the result is always success.
        /// </summary>
        private static int CreateSalRegEntries(StreamWriter streamWriter = null)
        {
            string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string expressBasePath = Path.Combine(commonAppDataPath, "Galtarix\\Galtarix Express");

            string strKsalOrDistServerSharedPath = Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\Galtarix\SALicClient" : @"SOFTWARE\Galtarix\SALicClient";
            string strUncValue = string.Empty;
            try
            {
                RegistryKey k = Registry.LocalMachine.OpenSubKey(strKsalOrDistServerSharedPath);
                if (k != null)
                {
                    using (k)
                    {
                        // DoNotExpandEnvironmentNames returns an expandable string exactly as
                        // stored, so a value containing an unexpanded variable still counts as
                        // present and is left untouched.
                        strUncValue = (string)k.GetValue("SharedLicenseServerFileUnc", "", RegistryValueOptions.DoNotExpandEnvironmentNames);
                    }
                }
            }
            catch (Exception)
            {
            }
            if (string.IsNullOrEmpty(strUncValue))
            {
                try
                {
                    // create the key if it does not exist
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(strKsalOrDistServerSharedPath, true))
                    {
                        // Written as a plain string value, not an expandable one.
                        key.SetValue("SharedLicenseServerFileUnc", expressBasePath, RegistryValueKind.String);
                    }
                }
                catch (Exception exception)
                {
                    if (streamWriter != null)
                    {
                        streamWriter.WriteLine("Error creating/writing the registry key: {0}\r\n{1}", strKsalOrDistServerSharedPath, exception.Message);
                    }
                }
            }
            return c_errSuccess;
        }

        /// <summary>
        /// Registers or records the licensing service for CLIENT and CLIENTSERVER installs. When
        /// strSalServiceInstalled is 0, no service exists yet: the bundled service executable is
        /// registered with InstallUtil.exe if it is present, and state 1 is recorded. Any other
        /// non-empty value is taken as the name of a service already installed and is recorded with
        /// state 2. An empty value does nothing, and strSilentMode is only logged.
        /// </summary>
        private static int InstallSALService(string strSalServiceInstalled, string strInstallType, string strSilentMode, StreamWriter streamWriter = null)
        {
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("InstallSALService: {0}, {1}, {2}", strSalServiceInstalled, strInstallType, strSilentMode));
            }
            // A non-null type other than CLIENTSERVER or CLIENT, including an empty string, is
            // logged and treated as success. Null passes this check and is caught by the
            // whitespace test below.
            if (strInstallType != null
                && (string.Compare("CLIENTSERVER", strInstallType, StringComparison.OrdinalIgnoreCase) != 0
                    && string.Compare("CLIENT", strInstallType, StringComparison.OrdinalIgnoreCase) != 0))
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("Install Type of '{0}' is not expected!", strInstallType));
                }
                return c_errSuccess;
            }

            if (string.IsNullOrWhiteSpace(strInstallType))
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine("Install Type is not specified!");
                }
                return c_errSuccess;
            }

            string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string expressBasePath = Path.Combine(commonAppDataPath, "Galtarix\\Galtarix Express");

            // KxpSetup.ini in the product's common data folder mirrors the registry state, and
            // AcivateSALLicense later reads KSALINSTALLED back from it.
            string configFilename = Path.Combine(expressBasePath, "KxpSetup.ini");

            /*
             * Register KSAL License Service
             */
            string frameworkDir = RuntimeEnvironment.GetRuntimeDirectory();
            // InstallUtil.exe is taken from the directory of the runtime that is executing this
            // process.
            string dotNetInstallUtil = Path.Combine(frameworkDir, "InstallUtil.exe");

            string strExePath = GetExpressExePath();
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("strExePath: {0}", strExePath));
            }

            // Ordinal comparison with 0. For example, installedsalsvc:0 takes this branch, while
            // installedsalsvc:SomeService takes the branch below.
            if (string.Compare("0", strSalServiceInstalled) == 0)
            {
                string exeKsalService = Path.Combine(strExePath, "KSALicenseService.exe");
                // When the executable is missing, nothing is registered or recorded and the method
                // still returns success.
                if (File.Exists(exeKsalService))
                {
                    if (streamWriter != null)
                    {
                        streamWriter.WriteLine("KSALicenseService Service is not present in the system, registers the service...");
                    }

                    string strArguments = string.Format(@"/i ""{0}""", exeKsalService);
                    if (streamWriter != null)
                    {
                        streamWriter.WriteLine("\"" + dotNetInstallUtil + "\" " + strArguments);
                    }

                    ProcessStartInfo psi = new ProcessStartInfo(dotNetInstallUtil, strArguments);
                    psi.WindowStyle = ProcessWindowStyle.Hidden;
                    psi.WorkingDirectory = strExePath;

                    try
                    {
                        using (Process process = new Process())
                        {
                            process.StartInfo = psi;
                            process.Start();
                            // A timeout returns -38 before any state is recorded. The child's exit
                            // code is not read, so a run that finishes in time counts as
                            // registered.
                            if (!process.WaitForExit(30 * 1000))
                            {
                                if (streamWriter != null)
                                {
                                    streamWriter.WriteLine(string.Format("InstallSALService: timeout installing {0} service", "KSALicenseService"));
                                }
                                return c_errSalService;
                            }
                            if (streamWriter != null)
                            {
                                streamWriter.WriteLine("KSALicenseService Service is registered.");
                            }

                            // State is recorded both through KCIOConfigParam and in the INI file,
                            // as installed 1 and activated 0; activation is left to
                            // AcivateSALLicense.
                            KCIOConfigParam.SetConfigParamInt(CategoryExpress, "KSALINSTALLED", 1);
                            Kernel32Wrapper.WriteIniStringValue("SalSetup", "ServiceName", "KSALicenseService", configFilename);
                            Kernel32Wrapper.WriteIniStringValue("SalSetup", "KSALINSTALLED", "1", configFilename);
                            Kernel32Wrapper.WriteIniStringValue("SalSetup", "KSALACTIVATED", "0", configFilename);

                        }
                    }
                    catch (Exception ex)
                    {
                        if (streamWriter != null)
                        {
                            streamWriter.WriteLine(string.Format("InstallSALService: exception installing {0} service = {1}", "KSALicenseService", ex.Message));
                        }
                        return c_errSalService;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(strSalServiceInstalled))
            {
                // State 2, together with the caller's service name, marks a service that was
                // installed separately; the activated flag is again left at 0.
                KCIOConfigParam.SetConfigParamInt(CategoryExpress, "KSALINSTALLED", 2);
                Kernel32Wrapper.WriteIniStringValue("SalSetup", "ServiceName", strSalServiceInstalled, configFilename);
                Kernel32Wrapper.WriteIniStringValue("SalSetup", "KSALINSTALLED", "2", configFilename);
                Kernel32Wrapper.WriteIniStringValue("SalSetup", "KSALACTIVATED", "0", configFilename);
            }

            return c_errSuccess;
        }

        /// <summary>
        /// Activates an enterprise license for CLIENTSERVER installs by running the license
        /// utility, provided KxpSetup.ini records an installed licensing service.
        /// EnterpriseLicenseInUse is first reset to 0 in both stores, so it ends as 1 only after
        /// the utility exits with code 0. KSALACTIVATED becomes 1 whenever the utility ran,
        /// whatever its exit code. Only an exception while running the utility returns -38.
        /// </summary>
        private static int AcivateSALLicense(string installationType, string strUILevel, string strSalSerialNumber, string strSalProductCode, StreamWriter streamWriter = null)
        {
            if (streamWriter != null)
            {
                // The serial number is masked as **** whenever it is non-empty; an empty one is
                // printed as it is, which shows nothing.
                streamWriter.WriteLine(string.Format("AcivateSALLicense: {0}, {1}, {2}, {3}", installationType, strUILevel, string.IsNullOrEmpty(strSalSerialNumber) ? strSalSerialNumber : "****", strSalProductCode));
            }

            // Only CLIENTSERVER continues. Any other non-null value returns success, and null
            // falls through to the whitespace test.
            if (installationType != null && string.Compare("CLIENTSERVER", installationType, StringComparison.OrdinalIgnoreCase) != 0)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("Install Type of '{0}' is not expected!", installationType));
                }

                return c_errSuccess;
            }

            if (string.IsNullOrWhiteSpace(installationType))
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine("Install Type is not specified!");
                }

                return c_errSuccess;
            }

            // Silent mode means a UI level of exactly 2; for example, uilevel 5 shows the
            // utility's window and leaves out /q.
            bool isSilent = !string.IsNullOrEmpty(strUILevel) && (string.Compare("2", strUILevel) == 0);
            bool isSalActivated = false;

            string strExePath = GetExpressExePath();
            string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string expressBasePath = Path.Combine(commonAppDataPath, "Galtarix\\Galtarix Express");
            string configFilename = Path.Combine(expressBasePath, "KxpSetup.ini");

            // KSALINSTALLED is read from the INI file written by InstallSALService and defaults to
            // 0 when missing, so no activation is attempted without an earlier registration.
            string strKSALINSTALLED = Kernel32Wrapper.ReadIniValue("SalSetup", "KSALINSTALLED", configFilename, "0");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("{0}={1}", "KSALINSTALLED", strKSALINSTALLED));
            }

            Kernel32Wrapper.WriteIniStringValue("SalSetup", "EnterpriseLicenseInUse", "0", configFilename);
            KCIOConfigParam.SetConfigParamInt(CategoryExpress, "EnterpriseLicenseInUse", 0);
            if (!string.IsNullOrEmpty(strKSALINSTALLED) && string.Compare("0", strKSALINSTALLED) != 0)
            {
                // KSAL Service installed
                if (streamWriter != null)
                {
                    streamWriter.WriteLine("Trying to activate...");
                }
                string exeKSALicenseUtility = Path.Combine(strExePath, "KSALicenseUtility.exe");
                string logPath = Path.Combine(strExePath, "activate.log");
                if (File.Exists(exeKSALicenseUtility))
                {
                    string strArguments = string.Format(" /a -LogFile=\"{0}\"", logPath);
                    // Serial number and product code are passed only together; if either is
                    // missing, the utility runs with just /a and the log file.
                    if (!string.IsNullOrEmpty(strSalSerialNumber) && !string.IsNullOrEmpty(strSalProductCode))
                    {
                        strArguments = string.Format(" /a -SerialNumber=\"{0}\" -ProductCode=\"{1}\" -LogFile=\"{2}\"", strSalSerialNumber, strSalProductCode, logPath);
                    }
                    if (isSilent)
                    {
                        strArguments += " /q";
                    }

                    if (streamWriter != null)
                    {
                        // The serial is masked by text replacement for the log only; the arguments
                        // passed to the process still contain it.
                        string strLoggedArguments = string.IsNullOrEmpty(strSalSerialNumber) ? strArguments : strArguments.Replace(strSalSerialNumber, "****");
                        streamWriter.WriteLine("\"" + exeKSALicenseUtility + "\"  " + strLoggedArguments);
                    }

                    ProcessStartInfo psi = new ProcessStartInfo(exeKSALicenseUtility, strArguments);

                    if (isSilent)
                    {
                        psi.WindowStyle = ProcessWindowStyle.Hidden;
                    }

                    psi.WorkingDirectory = strExePath;

                    try
                    {
                        using (Process process = new Process())
                        {
                            process.StartInfo = psi;
                            process.Start();
                            // No timeout: when not silent, the utility may show a window and wait
                            // for the user, and this call blocks until it exits.
                            process.WaitForExit();
                            int exitCode = process.ExitCode;
                            if (exitCode == 0)
                            {
                                // activation succeeded
                                isSalActivated = true;
                                KCIOConfigParam.SetConfigParamInt(CategoryExpress, "EnterpriseLicenseInUse", 1);
                                Kernel32Wrapper.WriteIniStringValue("SalSetup", "EnterpriseLicenseInUse", "1", configFilename);
                            }
                            KCIOConfigParam.SetConfigParamInt(CategoryExpress, "KSALACTIVATED", 1);
                            Kernel32Wrapper.WriteIniStringValue("SalSetup", "KSALACTIVATED", "1", configFilename);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (streamWriter != null)
                        {
                            streamWriter.WriteLine(string.Format("AcivateSALLicense: exception activating enterprise license: {0}", ex.Message));
                        }

                        return c_errSalService;
                    }
                }
            }
            try
            {
                if (isSalActivated)
                {
                    Kernel32Wrapper.WriteIniStringValue("SalSetup", "EnterpriseLicenseInUse", "1", configFilename);
                    KCIOConfigParam.SetConfigParamInt(CategoryExpress, "EnterpriseLicenseInUse", 1);
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("AcivateSALLicense: exception activating enterprise license: {0}", ex.Message));
                }
            }

            return c_errSuccess;
        }

        /// <summary>
        /// Stores the license server address and the product license names in the licensing client
        /// for CLIENT and CLIENTSERVER installs. It tries up to five times, pausing one second
        /// after each failed attempt. A port that does not parse or is not positive is replaced by
        /// 3581. The result starts as the failure code -3 and becomes 0 only after a full
        /// successful pass; strSalInstalled is only logged.
        /// </summary>
        private static int StoreLicenseServerName(string strServerName, string strPortNumber, string strSalInstalled, string strInstallType, StreamWriter streamWriter = null)
        {
            int retryCount = 0;
            int maxRetryLimit = 5;
            int returnNo = c_errSuccess;
            int iPortNumber = 0;
            // TryParse already sets the out value to 0 on failure; for example, an empty port
            // string leaves 0, which later selects 3581.
            if (!int.TryParse(strPortNumber, out iPortNumber))
            {
                iPortNumber = 0;
            }

            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("StoreLicenseServerName: {0}, {1}, {2}, {3}", strServerName, iPortNumber, strSalInstalled, strInstallType));
            }

            if (strInstallType != null
                && (string.Compare("CLIENTSERVER", strInstallType, StringComparison.OrdinalIgnoreCase) != 0
                    && string.Compare("CLIENT", strInstallType, StringComparison.OrdinalIgnoreCase) != 0))
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("Install Type of '{0}' is not expected!", strInstallType));
                }
                return c_errSuccess;
            }

            if (string.IsNullOrWhiteSpace(strInstallType))
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine("Install Type is not specified!");
                }
                return c_errSuccess;
            }

            returnNo = c_errStoreLicenseServerName;
            // The stopwatch starts on the first pass only, so the logged time covers every attempt
            // and the pauses between them.
            var swCounter = new Stopwatch();
            do
            {
                if (!swCounter.IsRunning)
                    swCounter.Start();

                ++retryCount;
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("Trying round {0} of {1}...", retryCount, maxRetryLimit));
                }
                // A new client is created and disposed for each attempt, so a failed attempt
                // carries no client state into the next one.
                using (Galtarix.SAL.Client.SALicClientSimple simpleClient = new Galtarix.SAL.Client.SALicClientSimple())
                {
                    try
                    {
                        // The server list holds just this one server; the numeric constructor
                        // arguments are passed as given.
                        SALicServerInfoArray infoArray = new SALicServerInfoArray(30, 300, false, false);
                        infoArray.Add(new SALicServerInfo(strServerName, (iPortNumber > 0) ? iPortNumber : 3581));
                        simpleClient.SaveServerInfoList(infoArray);

                        // add product name
                        simpleClient.SetLicenseName(3020, c_GaltarixKEXPforDesktop);
                        // Each license id is paired with one display name constant. A failure on
                        // any of these calls fails the whole attempt, and the next attempt saves
                        // the server list again.
                        simpleClient.SetLicenseName(3021, c_GaltarixKEXPforWorkgroup);
                        simpleClient.SetLicenseName(3022, c_GaltarixKEXPforWorkstation);
                        simpleClient.SetLicenseName(3023, c_GaltarixKEXPforProduction_LV);
                        simpleClient.SetLicenseName(3024, c_GaltarixKEXPforProduction_MV);
                        simpleClient.SetLicenseName(3025, c_GaltarixKEXPforProduction_HV);
                        simpleClient.SetLicenseName(3026, c_GaltarixKEXPforProduction_SHV);
                        returnNo = c_errSuccess;
                        // break leaves the do-while loop directly. Together with continue in the
                        // catch, the loop condition retryCount < maxRetryLimit caps the attempts
                        // at five.
                        break;
                    }
                    catch (Exception ex)
                    {
                        if (streamWriter != null)
                        {
                            streamWriter.WriteLine(string.Format("StoreLicenseServerName: Exception occurred {0}.\r\n{1}", ex.Message, ex.StackTrace));
                        }

                        // According to KSAL 2.70 Release Note:
                        // Troubleshooting Client Configure of Shared License error code 9001 and 7001
                        string strException = ex.Message;
                        if (strException != null && strException.IndexOf("[9001]") >= 0)
                        {
                            returnNo = c_errStoreLicenseServerName;
                        }
                        else if (strException != null && strException.IndexOf("[7001]") >= 0)
                        {
                            returnNo = c_errStoreLicenseServerName;
                        }

                        // If every attempt fails, attempts 1 to 4 each sleep one second and
                        // continue, and attempt 5 fails this check and breaks with -3, after about
                        // four seconds of pauses in total.
                        if (retryCount < maxRetryLimit)
                        {
                            // let's wait a bit and retry...
                            Thread.Sleep(1000);
                            continue;
                        }

                        returnNo = c_errStoreLicenseServerName;
                        break;
                    }
                }
            } while (retryCount < maxRetryLimit);

            swCounter.Stop();
            // Formatted as hours:minutes:seconds.milliseconds without padding; for example,
            // 0:0:4.12.
            var strTiming = string.Format("StoreLicenseServerName: {0}:{1}:{2}.{3}", swCounter.Elapsed.Hours, swCounter.Elapsed.Minutes, swCounter.Elapsed.Seconds, swCounter.Elapsed.Milliseconds);
            if (streamWriter != null)
            {
                streamWriter.WriteLine(strTiming);
            }

            return returnNo;  //returns silenly
        }

        /// <summary>
        /// Copies the licensing state passed on the command line into KCIOConfigParam, for CLIENT
        /// installs only. Each of the three strings is trimmed and parsed and defaults to 0 when
        /// empty or not a number. Each write has its own try block, so one failure does not stop
        /// the others, and the result is always success.
        /// </summary>
        private static int SaveSalClientConfiguration(string strInstallType, string strKsalinstalled, string strKsalactivated, string strEnterpriselicenseinuse, StreamWriter streamWriter = null)
        {
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("SaveSalClientConfiguration: {0}, {1}, {2}, {3}", strInstallType, strKsalinstalled, strKsalactivated, strEnterpriselicenseinuse));
            }

            if (string.IsNullOrWhiteSpace(strInstallType))
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine("Install Type is not specified!");
                }
                return c_errSuccess;
            }

            if (string.Compare("CLIENT", strInstallType, StringComparison.OrdinalIgnoreCase) != 0)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("Install Type of '{0}' is not expected!", strInstallType));
                }
                return c_errSuccess;
            }

            int intKsalInstalled = 0;
            int intKsalActivated = 0;
            int intLicenseType = 0;

            if (!string.IsNullOrEmpty(strKsalinstalled))
            {
                // TryParse sets 0 on failure. For example, " 1 " parses to 1 after Trim, while
                // "yes" gives 0.
                int.TryParse(strKsalinstalled.Trim(), out intKsalInstalled);
            }
            if (!string.IsNullOrEmpty(strKsalactivated))
            {
                int.TryParse(strKsalactivated.Trim(), out intKsalActivated);
            }
            if (!string.IsNullOrEmpty(strEnterpriselicenseinuse))
            {
                int.TryParse(strEnterpriselicenseinuse.Trim(), out intLicenseType);
            }

            try
            {
                KCIOConfigParam.SetConfigParamInt(CategoryExpress, "KSALINSTALLED", intKsalInstalled);
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("Error setting element {0}: {1}", "KSALINSTALLED", ex.Message));
                }
            }

            try
            {
                KCIOConfigParam.SetConfigParamInt(CategoryExpress, "KSALACTIVATED", intKsalActivated);
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("Error setting element {0}: {1}", "KSALACTIVATED", ex.Message));
                }
            }

            try
            {
                KCIOConfigParam.SetConfigParamInt(CategoryExpress, "EnterpriseLicenseInUse", intLicenseType);
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("Error setting element {0}: {1}", "EnterpriseLicenseInUse", ex.Message));
                }
            }

            return c_errSuccess;
        }


        /// <summary>
        /// Decides whether this run is a fix pack over an existing install by reading Setup.ini in
        /// the product's common data folder, not the registry. It returns true only when the file
        /// exists, its Maintenance section has a non-empty PackageCode, and its InstallType equals
        /// the requested type ignoring case. For example, a stored CLIENT with a requested client
        /// gives true, while a stored CLIENT with a requested STANDALONE gives false.
        /// </summary>
        private static bool IsFixPackEntrance(string installationType, StreamWriter streamWriter = null)
        {
            bool isRepair = false;
            // check Setup.ini under %AppData%\Galtarix\Galtarix Express and get installation type
            string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string applicationBasePath = Path.Combine(commonAppDataPath, "Galtarix\\Galtarix Express");
            string setupIni = Path.Combine(applicationBasePath, "Setup.ini");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("AppDataDir: {0}, Setup.ini: {1}", applicationBasePath, setupIni));
            }
            
            // Read installation type from INI file to avoid permission issue
            if (File.Exists(setupIni))
            {
                // Missing keys read as empty strings, so a file without a package code never
                // counts as a fix pack.
                string installedPackageCode = Kernel32Wrapper.ReadIniValue("Maintenance", "PackageCode", setupIni, "");
                string installedInstallType = Kernel32Wrapper.ReadIniValue("Maintenance", "InstallType", setupIni, "");
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("InstalledPackage : {0}, InstalledType: {1}", installedPackageCode, installedInstallType));
                }
                if (!string.IsNullOrEmpty(installedPackageCode) &&String.Compare(installedInstallType, installationType, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    isRepair = true;
                }
            }

            return isRepair;
        }

        /// <summary>
        /// Seeds example jobs, batches and scanner profiles from the Templates folder on a first
        /// install. It does nothing on a fix pack run or when the 3.3 data folder does not exist.
        /// CLIENTSERVER copies into the given database folder, and only when that folder exists;
        /// CLIENT copies nothing; STANDALONE copies into the data folder itself. Copies overwrite
        /// existing files, exceptions are logged, and the result is always success.
        /// </summary>
        private static int SetupInitialiseApp(
            string installationType,
            string serverDatabasePath,
            StreamWriter streamWriter = null)
        {
            if (IsFixPackEntrance(installationType, streamWriter))
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine("Application has been initialized, no need to initialize again in a Fix Pack installation.");
                }

                return c_errSuccess;
            }

            string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string expressBasePath = Path.Combine(commonAppDataPath, "Galtarix\\Galtarix Express 3.3");
            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("AppDataDir: {0}", expressBasePath));
            }
            try
            {
                if (Directory.Exists(expressBasePath))
                {
                    if (streamWriter != null)
                    {
                        streamWriter.WriteLine(string.Format("InstallType: {0}, DatabasePath: {1}", installationType, serverDatabasePath));
                    }

                    // An empty installation type skips all copying without logging any type
                    // message.
                    if (!string.IsNullOrEmpty(installationType) && Directory.Exists(expressBasePath))
                    {
                        int CompleteStatus = 0;
                        string strSrcDir = string.Empty;
                        string strDstDir = string.Empty;
                        // Type names are compared ignoring case, so clientserver and ClientServer
                        // both take this branch.
                        if (string.Compare("CLIENTSERVER", installationType, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // A missing or nonexistent database folder leaves CompleteStatus at 0,
                            // so no success line is logged, but the method still returns success.
                            if (!string.IsNullOrEmpty(serverDatabasePath) && Directory.Exists(serverDatabasePath))
                            {
                                strSrcDir = Path.Combine(expressBasePath, @"Templates\Predefined\Jobs");
                                strDstDir = Path.Combine(serverDatabasePath, @"Jobs");
                                if (Directory.Exists(strSrcDir))
                                {
                                    CopyFolder(strSrcDir, strDstDir, true);
                                }

                                strSrcDir = Path.Combine(expressBasePath, @"Templates\Predefined\Batches");
                                strDstDir = Path.Combine(serverDatabasePath, @"Batches");
                                if (Directory.Exists(strSrcDir))
                                {
                                    CopyFolder(strSrcDir, strDstDir, true);
                                }

                                strSrcDir = Path.Combine(expressBasePath, @"Templates\Jobs");
                                strDstDir = Path.Combine(serverDatabasePath, @"Templates\Jobs");
                                if (Directory.Exists(strSrcDir))
                                {
                                    CopyFolder(strSrcDir, strDstDir, true);
                                }

                                strSrcDir = Path.Combine(expressBasePath, @"Templates\Predefined\Scanners");
                                strDstDir = Path.Combine(serverDatabasePath, @"Scanners");
                                if (Directory.Exists(strSrcDir))
                                {
                                    CopyFolder(strSrcDir, strDstDir, true);
                                }

                                // also under Galtarix Express 3.3 folder
                                strSrcDir = Path.Combine(expressBasePath, @"Templates\Predefined\Scanners");
                                // Scanner profiles go both to the database folder and to the local
                                // data folder.
                                strDstDir = Path.Combine(expressBasePath, "Scanners");
                                if (Directory.Exists(strSrcDir))
                                {
                                    CopyFolder(strSrcDir, strDstDir, true);
                                }

                                // update job.jobheader
                                var filename = Path.Combine(serverDatabasePath, @"Jobs\Patient Records\D\Job.JobHeader");
                                // The two example job headers are pointed at the database Batches
                                // folder after the jobs have been copied; a header file that was
                                // not copied is skipped.
                                if (File.Exists(filename))
                                {
                                    strDstDir = Path.Combine(serverDatabasePath, "Batches");
                                    UpdateSeverJobsBatchesPath(filename, strDstDir, streamWriter);
                                }
                                filename = Path.Combine(serverDatabasePath, @"Jobs\Scan to Desktop\D\Job.JobHeader");
                                if (File.Exists(filename))
                                {
                                    strDstDir = Path.Combine(serverDatabasePath, "Batches");
                                    UpdateSeverJobsBatchesPath(filename, strDstDir, streamWriter);
                                }
                                // success...
                                CompleteStatus = 1;
                            }
                        }
                        else if (string.Compare("CLIENT", installationType, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // success...
                            CompleteStatus = 1;
                        }
                        else if (string.Compare("STANDALONE", installationType, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            // copy an example to this user's folder
                            strSrcDir = Path.Combine(expressBasePath, @"Templates\Predefined\Jobs");
                            // Copies the same example set as the server case, but every target is
                            // in the local data folder. The job headers are rewritten before
                            // Batches is copied, which does not matter because the rewrite only
                            // edits the header files.
                            strDstDir = Path.Combine(expressBasePath, @"Jobs");
                            if (Directory.Exists(strSrcDir))
                            {
                                CopyFolder(strSrcDir, strDstDir, true);
                            }

                            // update job.jobheader
                            var filename = Path.Combine(expressBasePath, @"Jobs\Patient Records\D\Job.JobHeader");
                            if (File.Exists(filename))
                            {
                                strDstDir = Path.Combine(expressBasePath, "Batches");
                                UpdateSeverJobsBatchesPath(filename, strDstDir, streamWriter);
                            }
                            filename = Path.Combine(expressBasePath, @"Jobs\Scan to Desktop\D\Job.JobHeader");
                            if (File.Exists(filename))
                            {
                                strDstDir = Path.Combine(expressBasePath, "Batches");
                                UpdateSeverJobsBatchesPath(filename, strDstDir, streamWriter);
                            }
                            strSrcDir = Path.Combine(expressBasePath, @"Templates\Predefined\Batches");
                            strDstDir = Path.Combine(expressBasePath, @"Batches");
                            if (Directory.Exists(strSrcDir))
                            {
                                CopyFolder(strSrcDir, strDstDir, true);
                            }

                            strSrcDir = Path.Combine(expressBasePath, @"Templates\Predefined\Scanners");
                            strDstDir = Path.Combine(expressBasePath, "Scanners");
                            if (Directory.Exists(strSrcDir))
                            {
                                CopyFolder(strSrcDir, strDstDir, true);
                            }

                            // success...
                            CompleteStatus = 1;
                        }
                        else
                        {
                            if (streamWriter != null)
                            {
                                streamWriter.WriteLine(string.Format("Install Type of '{0}' is not expected!", installationType));
                            }
                        }

                        // Success is only logged; the return value does not depend on
                        // CompleteStatus.
                        if (CompleteStatus > 0)
                        {
                            if (streamWriter != null)
                            {
                                streamWriter.WriteLine(string.Format("Install Type of '{0}' is sucessfully initialised.", installationType));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("Error: {0},\r\n{1}", ex.Message, ex.StackTrace));
                }
            }

            return c_errSuccess;
        }

        /// <summary>
        /// Sets the JobsBatchesPath element of a job header XML file to the given folder, then
        /// saves the file. If the XPath finds no such element, a navigator walks the
        /// SerializedRoot, JobHeader, Members chain from the document root and sets or appends the
        /// element under Members. When that chain is missing, nothing changes but the file is still
        /// saved. Load, parse and save errors are logged, not thrown.
        /// </summary>
        private static void UpdateSeverJobsBatchesPath(string strFilename, string strDstDir, StreamWriter streamWriter = null)
        {
            try
            {
                // we will update a specific in the XML file (case sensitive)
                XmlDocument doc = new XmlDocument();
                doc.Load(strFilename);
                // Names are matched case-sensitively and without namespaces, so an element in a
                // namespace is not found.
                XmlNode node = doc.SelectSingleNode("//SerializedRoot/JobHeader/Members/JobsBatchesPath");
                if (node != null)
                {
                    node.InnerText = strDstDir;
                }
                else
                {
                    XPathNavigator navigator = doc.CreateNavigator();
                    // CreateNavigator on the document starts at the root node, so the first
                    // MoveToChild reaches the document element.
                    if (navigator.MoveToChild("SerializedRoot", string.Empty)
                        && navigator.MoveToChild("JobHeader", string.Empty)
                        && navigator.MoveToChild("Members", string.Empty))
                    {
                        if (navigator.MoveToChild("JobsBatchesPath", string.Empty))
                        {
                            navigator.SetValue(strDstDir);
                        }
                        else
                        {
                            // Appended as the last child of Members, with no prefix or namespace;
                            // for example, <JobsBatchesPath>D:\Data\Batches</JobsBatchesPath>.
                            navigator.AppendChildElement(string.Empty, "JobsBatchesPath", string.Empty, strDstDir);
                        }
                    }
                    navigator.MoveToRoot();
                }
                // Save rewrites the file even when the node could not be created.
                doc.Save(strFilename);
            }
            catch (Exception ex)
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("UpdateSeverJobsBatchesPath Error: {0},\r\n{1}", ex.Message, ex.StackTrace));
                }
            }
        }
        /// <summary>
        /// Copies every file, then recurses into each subfolder, creating destination folders as
        /// needed; for example, src\A\b.txt ends up at dst\A\b.txt. With overwrite true, existing
        /// files are replaced; with false, File.Copy throws on the first file that already exists.
        /// Exceptions are not caught here and stop the whole copy.
        /// </summary>
        private static void CopyFolder(string sourceFolder, string destFolder, bool overwrite)
        {
            // Recursive method

            if (!Directory.Exists(destFolder))
            {
                Directory.CreateDirectory(destFolder);
            }

            // Copy all files to destination folder
            string[] fileSet = Directory.GetFiles(sourceFolder);
            foreach (string sourceFile in fileSet)
            {
                string filePath = Path.GetFileName(sourceFile);
                string destFilePath = Path.Combine(destFolder, filePath);
                File.Copy(sourceFile, destFilePath, overwrite);
            }
            // Handle sub folders:
            string[] subFolderSet = Directory.GetDirectories(sourceFolder);
            foreach (string sourceSubFolderPath in subFolderSet)
            {
                string subFolderName = Path.GetFileName(sourceSubFolderPath);
                string destSubFolderPath = Path.Combine(destFolder, subFolderName);
                CopyFolder(sourceSubFolderPath, destSubFolderPath, overwrite);
            }
        }

        /// <summary>
        /// Removes files and example folders left behind at uninstall. Only when the 3.3 data
        /// folder exists does it read the install folder, type and database path from the product
        /// key, delete PDB files, and remove the example jobs, batches and profiles for the
        /// recorded type. On every run it also deletes list, PDB and backup files from the Bin
        /// folder. Each deletion handles its own errors, and the result is always success.
        /// </summary>
        private static int CleanupErasableFiles(StreamWriter streamWriter = null)
        {
            string installationType = string.Empty;
            string databaseServerPath = string.Empty;
            string installFolder = string.Empty;
            string commonAppDataPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            string expressBasePath = Path.Combine(commonAppDataPath, "Galtarix\\Galtarix Express 3.3");
            string strExePath = GetExpressExePath();

            if (streamWriter != null)
            {
                streamWriter.WriteLine(string.Format("AppDataDir: {0}", expressBasePath));
            }
            if (Directory.Exists(expressBasePath))
            {
                RegistryKey express = Registry.LocalMachine.OpenSubKey(Utils.GetExpressKeyPath(false));
                if (express != null)
                {
                    using (express)
                    {
                        // Missing values read as empty strings; the as cast yields null only when
                        // a value has another type.
                        installFolder = express.GetValue("InstallDirectory", string.Empty) as string;
                        installationType = express.GetValue("InstallType", string.Empty) as string;
                        databaseServerPath = express.GetValue("DatabasePath", string.Empty) as string;
                    }
                }

                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("InstallType: {0}, InstallDirectory: {1}, DatabasePath: {2}", installationType, installFolder, databaseServerPath));
                }

                // PDB files are removed throughout the install folder, including its subfolders.
                if (!string.IsNullOrEmpty(installFolder) && Directory.Exists(installFolder))
                {
                    // remove program database (PDB) files
                    EraseFiles(installFolder, "*.pdb", SearchOption.AllDirectories, streamWriter);
                }

                if (!string.IsNullOrEmpty(installationType) && Directory.Exists(expressBasePath))
                {
                    string strSrcDir = string.Empty;
                    if (string.Compare("CLIENTSERVER", installationType, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // remove example batch classes
                        if (!string.IsNullOrEmpty(databaseServerPath) && Directory.Exists(databaseServerPath))
                        {
                            // Deletion runs from the deepest folders upward. Named example folders
                            // are removed with their contents (false), and each parent is removed
                            // only when no file remains anywhere below it (true). For example,
                            // Templates\Jobs\Basic goes first, then Templates\Jobs if it is now
                            // empty, then Templates; a user's own job left there keeps its
                            // parents.
                            strSrcDir = Path.Combine(databaseServerPath, @"Templates\Jobs\Bar Code Indexing");
                            DeleteDirectory(strSrcDir, false, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Templates\Jobs\Basic");
                            DeleteDirectory(strSrcDir, false, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Templates\Jobs\Manual Indexing from Image");
                            DeleteDirectory(strSrcDir, false, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Templates\Jobs");
                            DeleteDirectory(strSrcDir, true, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Templates");
                            DeleteDirectory(strSrcDir, true, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Jobs\Patient Records");
                            DeleteDirectory(strSrcDir, false, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Jobs\Scan to Desktop");
                            DeleteDirectory(strSrcDir, false, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Jobs");
                            DeleteDirectory(strSrcDir, true, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Batches\Patient Records\BATCH001");
                            DeleteDirectory(strSrcDir, false, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Batches\Patient Records");
                            DeleteDirectory(strSrcDir, true, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Batches\Scan to Desktop\BATCH001");
                            DeleteDirectory(strSrcDir, false, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Batches\Scan to Desktop");
                            DeleteDirectory(strSrcDir, true, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Batches");
                            DeleteDirectory(strSrcDir, true, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Scanners\Profiles\FolderScan");
                            DeleteDirectory(strSrcDir, false, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Scanners\Profiles");
                            DeleteDirectory(strSrcDir, true, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Scanners");
                            DeleteDirectory(strSrcDir, true, streamWriter);
                            strSrcDir = Path.Combine(databaseServerPath, @"Tmp");
                            DeleteDirectory(strSrcDir, false, streamWriter);
                            // The database folder itself is removed only when no file is left in
                            // it or in its subfolders.
                            strSrcDir = databaseServerPath;
                            DeleteDirectory(strSrcDir, true, streamWriter);

                            strSrcDir = Path.Combine(expressBasePath, @"Scanners\Profiles\FolderScan");
                            DeleteDirectory(strSrcDir, false, streamWriter);
                            strSrcDir = Path.Combine(expressBasePath, @"Scanners\Profiles");
                            DeleteDirectory(strSrcDir, true, streamWriter);
                            strSrcDir = Path.Combine(expressBasePath, @"Scanners");
                            DeleteDirectory(strSrcDir, true, streamWriter);
                        }
                        // remove client setup
                        strSrcDir = Path.Combine(installFolder, "ClientSetup");
                        // The ClientSetup folder is emptied of files but not removed. Path.Combine
                        // runs before the empty check, so an empty install folder gives a relative
                        // ClientSetup path that the check then skips.
                        if (!string.IsNullOrEmpty(installFolder) && Directory.Exists(strSrcDir))
                        {
                            if (streamWriter != null)
                            {
                                streamWriter.WriteLine(string.Format("{0}...", strSrcDir));
                            }
                            EraseFiles(strSrcDir, "*.*", SearchOption.AllDirectories, streamWriter);
                        }
                    }
                    else if (string.Compare("CLIENT", installationType, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        //nothing to do
                    }
                    else if (string.Compare("STANDALONE", installationType, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // remove example jobs batches
                        strSrcDir = Path.Combine(expressBasePath, @"Jobs\Patient Records");
                        // Same deepest-first order as the server case, applied to the local data
                        // folder; here the Scanners folder itself is kept.
                        DeleteDirectory(strSrcDir, false, streamWriter);
                        strSrcDir = Path.Combine(expressBasePath, @"Jobs\Scan to Desktop");
                        DeleteDirectory(strSrcDir, false, streamWriter);
                        strSrcDir = Path.Combine(expressBasePath, @"Jobs");
                        DeleteDirectory(strSrcDir, true, streamWriter);
                        strSrcDir = Path.Combine(expressBasePath, @"Batches\Patient Records\BATCH001");
                        DeleteDirectory(strSrcDir, false, streamWriter);
                        strSrcDir = Path.Combine(expressBasePath, @"Batches\Patient Records");
                        DeleteDirectory(strSrcDir, true, streamWriter);
                        strSrcDir = Path.Combine(expressBasePath, @"Batches\Scan to Desktop\BATCH001");
                        DeleteDirectory(strSrcDir, false, streamWriter);
                        strSrcDir = Path.Combine(expressBasePath, @"Batches\Scan to Desktop");
                        DeleteDirectory(strSrcDir, true, streamWriter);
                        strSrcDir = Path.Combine(expressBasePath, @"Batches");
                        DeleteDirectory(strSrcDir, true, streamWriter);
                        strSrcDir = Path.Combine(expressBasePath, @"Scanners\Profiles\FolderScan");
                        DeleteDirectory(strSrcDir, false, streamWriter);
                        strSrcDir = Path.Combine(expressBasePath, @"Scanners\Profiles");
                        DeleteDirectory(strSrcDir, true, streamWriter);
                    }
                    else
                    {
                        if (streamWriter != null)
                        {
                            streamWriter.WriteLine(string.Format("Install Type of '{0}' is not expected!", installationType));
                        }
                    }
                }
            }
            //Also remove this folder, in any case if it is a 32 bit package, the 64 bit OFH installer files are being copied in 32 bit.
            //this must be a bug in our installer but this statement is just a workaround that will remove the unwanted files copied in   
            //KokProgFilesFolder by the OFHSetup.msi  
            if (!Environment.Is64BitOperatingSystem)
            {
                // The product folder is removed with all its contents, while its two parents are
                // removed only when no file remains in them.
                string inst86Folder = @"C:\Program Files (x86)\Galtarix\Galtarix Express";
                DeleteDirectory(inst86Folder, false, streamWriter);
                inst86Folder = @"C:\Program Files (x86)\Galtarix";
                DeleteDirectory(inst86Folder, true, streamWriter);
                inst86Folder = @"C:\Program Files (x86)";
                DeleteDirectory(inst86Folder, true, streamWriter);
            }
            // we are done with installed files for this uninstallation (if this is the last one...)
            if (Directory.Exists(strExePath))
            {
                // remove redundant files: language pack .LST files
                EraseFiles(strExePath, "*.lst", SearchOption.AllDirectories, streamWriter);

                // remove redundant files: PDB files
                EraseFiles(strExePath, "*.pdb", SearchOption.AllDirectories, streamWriter);

                // remove redundant files: bak files
                EraseFiles(strExePath, "*.bak", SearchOption.AllDirectories, streamWriter);
            }

            return c_errSuccess;
        }
        /// <summary>
        /// Deletes a folder and all its subfolders. With bEmptyOnly set, it first counts files at
        /// every depth and deletes only when the count is zero, so a tree holding only empty
        /// subfolders is still removed. Null, empty or missing paths are ignored, and errors such
        /// as a locked file are logged.
        /// </summary>
        private static void DeleteDirectory(string strDir, bool bEmptyOnly = true, StreamWriter streamWriter = null)
        {
            if (!string.IsNullOrEmpty(strDir) && Directory.Exists(strDir))
            {
                try
                {
                    if (bEmptyOnly)
                    {
                        // we should not delete the folder unless it is empty 
                        var tmpDir = new DirectoryInfo(strDir);
                        FileInfo[] fileList = tmpDir.GetFiles("*.*", SearchOption.AllDirectories);
                        if (fileList.Length == 0)
                        {
                            Directory.Delete(strDir, true);
                        }
                    }
                    else
                    {
                        Directory.Delete(strDir, true);
                    }
                }
                catch (Exception ex)
                {
                    if (streamWriter != null)
                    {
                        streamWriter.WriteLine(string.Format("Error: {0}\r\n{1}", ex.Message, ex.StackTrace));
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the files matching a search pattern such as *.pdb, in a folder and optionally
        /// its subfolders. Attributes are reset to Normal first, so read-only files can be deleted.
        /// Each file has its own try block, so a failure is logged and the rest continue; errors
        /// while listing the files are not caught.
        /// </summary>
        private static void EraseFiles(
            string strDir,
            string strExtension,
            SearchOption eSearchOption,
            StreamWriter streamWriter = null)
        {
            if (Directory.Exists(strDir))
            {
                var directory = new DirectoryInfo(strDir);
                FileInfo[] fileList = directory.GetFiles(strExtension, eSearchOption);
                foreach (FileInfo file in fileList)
                {
                    try
                    {
                        File.SetAttributes(file.FullName, FileAttributes.Normal);
                        File.Delete(file.FullName);
                    }
                    catch (Exception ex)
                    {
                        if (streamWriter != null)
                        {
                            streamWriter.WriteLine(string.Format("An error has occurred while deleting '{0}': {1}", file.FullName, ex.Message));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the value of the first argument that starts with /name or -name, trimmed of
        /// colons, equals signs, spaces and quotes at both ends. For example, -installtype:CLIENT
        /// and /installtype="CLIENT" both give CLIENT. The test is a case-sensitive prefix match,
        /// so /InstallType is not found and the default is returned.
        /// </summary>
        private static string GetCommandArgumentValue(string[] strArgs, string strParamName, string strDefault)
        {
            string shortParamName = string.Format(@"/{0}", strParamName);
            string longParamName = string.Format(@"-{0}", strParamName);
            foreach (string strArg in strArgs)
            {
                if (strArg.StartsWith(shortParamName) && strArg.Length >= shortParamName.Length)
                {
                    string strValue = strArg.Remove(0, shortParamName.Length);
                    return strValue.Trim(new[] { ':', '=', ' ', '\"' });
                }
                else if (strArg.StartsWith(longParamName) && strArg.Length >= longParamName.Length) //eg. -appname:value -silentmode:true
                {
                    string strValue = strArg.Remove(0, longParamName.Length);
                    return strValue.Trim(new[] { ':', '=', ' ', '\"' });
                }
            }
            return strDefault;
        }  

        /// <summary>
        /// Entry point: opens the log in append mode, records the version and arguments, runs one
        /// action and returns its code as the exit code. The action is chosen by testing regular
        /// expressions, ignoring case, against the whole raw command line in a fixed order, and the
        /// first match wins. When nothing matches, or a matching branch skips its action, the
        /// result stays -15.
        /// </summary>
        static int Main(string[] args)
        {
            // minimize the window while running
            IntPtr hWnd = Process.GetCurrentProcess().MainWindowHandle;
            // Minimizes the process's own window while it runs; a process without a main window
            // has a zero handle.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) // a console window is Windows only
                ShowWindow(hWnd, SW_MINIMIZE);

            int rc = c_errInvalidArgs;

            // Directory of the running framework; the service actions take InstallUtil.exe from
            // it.
            string strDotNet = RuntimeEnvironment.GetRuntimeDirectory();
            string tempPath = Path.Combine(Environment.GetEnvironmentVariable("temp"), "KXPInstallUtil.log");

            // Append mode keeps the log of every earlier step in the same file, so one setup
            // leaves a running history. The writer owns the stream and closes it.
            FileStream fsInstUtil = new FileStream(tempPath, FileMode.Append, FileAccess.Write);
            using (StreamWriter streamWriter = new StreamWriter(fsInstUtil))
            {
                string versionInfo = "";
                // A failure to read the file version is ignored and leaves the version blank in
                // the log.
                try
                {
                    FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                    versionInfo = fvi.FileVersion;
                }
                catch { }

                streamWriter.WriteLine(string.Format("\r\nDorvolinInstUtil.exe [Version {0}]", versionInfo));
                streamWriter.WriteLine(DateTime.Now.ToString() + " Begin");

                for (int i = 0; i < args.Length; i++)
                {
                    streamWriter.WriteLine("args[" + i + "]=" + args[i]);
                }


                // A switch is a dash or slash directly followed by the name, anywhere in the
                // command line. A name preceded by other letters does not match, so
                // -uninstallservices does not trigger the installservices branch.
                if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]createsalreg", RegexOptions.IgnoreCase))
                {
                    // Only CLIENTSERVER or CLIENT creates the licensing entries; any other type
                    // keeps rc at -15.
                    string installationType = GetCommandArgumentValue(args, "installtype", string.Empty);

                    if (!string.IsNullOrEmpty(installationType))
                    {
                        if (string.Compare("CLIENTSERVER", installationType, StringComparison.OrdinalIgnoreCase) == 0 || (string.Compare("CLIENT", installationType, StringComparison.OrdinalIgnoreCase) == 0))
                        {
                            rc = CreateSalRegEntries(streamWriter);
                        }
                    }
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]installsalservice", RegexOptions.IgnoreCase))
                {

                    string installationType = GetCommandArgumentValue(args, "installtype", string.Empty);
                    // Defaults: installedsalsvc 0 registers the bundled service, and uilevel 5 is
                    // only logged.
                    string installedSALSVC = GetCommandArgumentValue(args, "installedsalsvc", "0");
                    string nUILevel = GetCommandArgumentValue(args, "uilevel", "5");

                    if (!string.IsNullOrEmpty(installationType))
                    {
                        // Only CLIENTSERVER runs the service step here, although InstallSALService
                        // itself also accepts CLIENT.
                        if (string.Compare("CLIENTSERVER", installationType, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            rc = InstallSALService(installedSALSVC, installationType, nUILevel, streamWriter);
                        }
                    }
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]kxpreg", RegexOptions.IgnoreCase))
                {
                    string installationType = GetCommandArgumentValue(args, "installtype", string.Empty);
                    string serverName = GetCommandArgumentValue(args, "servername", string.Empty);
                    string serverPort = GetCommandArgumentValue(args, "serverport", string.Empty);
                    string databasePath = GetCommandArgumentValue(args, "databasepath", string.Empty);
                    // Missing arguments default to empty strings, and SetupGaltarixRegXml stores
                    // an empty type as STANDALONE.
                    rc = SetupGaltarixRegXml(installationType, serverName, serverPort, databasePath, streamWriter);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]initapp", RegexOptions.IgnoreCase))
                {
                    // param_initapp=1,param_installtype_disp,param_patharea_databasepath_disp
                    string installationType = GetCommandArgumentValue(args, "installtype", string.Empty);
                    // An empty database path matters only for CLIENTSERVER, where it skips the
                    // copy.
                    string databasePath = GetCommandArgumentValue(args, "databasepath", string.Empty);
                    rc = SetupInitialiseApp(installationType, databasePath, streamWriter);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]cleanupfiles", RegexOptions.IgnoreCase))
                {
                    // clean up files
                    rc = CleanupErasableFiles(streamWriter);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]grant", RegexOptions.IgnoreCase))
                {
                    //Grant access to every user for AppData and App directory
                    rc = GrantAccess(streamWriter);
                }

                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]installservices", RegexOptions.IgnoreCase))
                {
                    // install NT services
                    rc = InstallServices(strDotNet, streamWriter);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]uninstallservices", RegexOptions.IgnoreCase))
                {
                    // uninstall NT services
                    rc = UninstallServices(strDotNet, streamWriter);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]uninstallexportsvc", RegexOptions.IgnoreCase))
                {
                    // uninstall the export service
                    rc = UninstallExportService(strDotNet, streamWriter);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]setkofaxversion", RegexOptions.IgnoreCase))
                {
                    // set galtarix version
                    rc = SetGaltarixVersion();
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]installkcregistry", RegexOptions.IgnoreCase))
                {
                    // create some registry entries for Express when KC is not installed in the system
                    rc = InstallKCRegistryEntries();
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]uninstallkcregistry", RegexOptions.IgnoreCase))
                {
                    // remove the registry entries created for Express
                    rc = UninstallKCRegistryEntries(streamWriter);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]installassembly ", RegexOptions.IgnoreCase))
                {
                    // InstallAssembliesToGAC
                    rc = InstallAssembliesToGAC(args[1]);
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]uninstallassembly", RegexOptions.IgnoreCase))
                {
                    // UninstallAssembliesFromGAC
                    rc = UninstallAssembliesFromGAC();
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]installASPIservices", RegexOptions.IgnoreCase))
                {
                    //Install aspi32.sys driver.
                    rc = InstallASPIServices();
                }
                else if (System.Text.RegularExpressions.Regex.IsMatch(Environment.CommandLine, @"[-/]maintenance", RegexOptions.IgnoreCase))
                {
                    // uilevel defaults to 2 here; InstallMaintenance only logs it.
                    string installationType = GetCommandArgumentValue(args, "installtype", string.Empty);
                    string strPatch = GetCommandArgumentValue(args, "patch", "");
                    string strPatchRemove = GetCommandArgumentValue(args, "patchremove", "");
                    string strUILevel = GetCommandArgumentValue(args, "uilevel", "2");
                    rc = InstallMaintenance(installationType, strPatch, strPatchRemove, strUILevel, streamWriter);
                }
                // The result is written before the writer is disposed, and Flush pushes it to the
                // file.
                streamWriter.WriteLine("Returning " + rc.ToString());
                streamWriter.WriteLine(DateTime.Now.ToString() + " End");
                streamWriter.Flush();
            }
            return rc;
        }

        /// <summary>
        /// On a fix pack run with a non-empty patch argument, makes sure the general application
        /// event source exists and writes one information entry under it; errors are logged.
        /// strPatchRemove and strUILevel are only logged. Every path returns success, and runs that
        /// are not fix packs do nothing.
        /// </summary>
        private static int InstallMaintenance(string installType, string strPatch, string strPatchRemove, string strUILevel, StreamWriter streamWriter)
        {
            if (IsFixPackEntrance(installType, streamWriter))
            {
                if (streamWriter != null)
                {
                    streamWriter.WriteLine(string.Format("Fix Pack installation: installType: {0}, strPatch: {1}, strPatchRemove: {2}, strUILevel: {3}", new object[] { installType, strPatch, strPatchRemove, strUILevel }));
                }

                if (!string.IsNullOrEmpty(strPatch))
                {
                    try
                    {
                        // Due to a .Net 2.0 bug, EventLog.SourceExists() fails when the System\Application logs are empty.
                        // To avoid this issue an entry is written once the source exists.
                        if (EventLog.Exists("Application"))
                        {
                            if (!EventLog.SourceExists("Galtarix Express", Environment.MachineName))
                            {
                                // Create a new event log source name.
                                EventLog.CreateEventSource("Galtarix Express", "Application");
                                if (streamWriter != null)
                                {
                                    streamWriter.WriteLine("Fix Pack installation: 'Galtarix Express' event source name created.");
                                }
                            }

                            using (var eventLog = new EventLog("Application", Environment.MachineName, "Galtarix Express"))
                            {
                                eventLog.WriteEntry("Galtarix Express source created.", EventLogEntryType.Information);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (streamWriter != null)
                        {
                            streamWriter.WriteLine(string.Format("Fix Pack installation: Failed to create Galtarix Express event log source name: {0}", ex.Message));
                        }
                    }
                }

                return c_errSuccess;
            }

            return c_errSuccess;
        }
    }
}
