/*
 * Runs as a one-shot install step that writes product configuration values through the native
 * KCIO_ functions in ZalnoNo.dll, then reads an install directory from that same configuration
 * store and deploys assemblies from its bin folder. Main drives the whole sequence: it records the
 * executing assembly's informational version, writes the integer 1 under IGNORECAPTURELICENSE,
 * looks up InstallDirectory, and calls InstallAssembliesToGAC and RegAsm only when that lookup
 * yields text. Every step writes to one shared log writer that is opened when the class is first
 * used and closed at the end of Main, so nothing can log after Main finishes. Exceptions in the
 * helpers are logged and swallowed rather than rethrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;

namespace FixPackInstallUtil
{
    class Program
    {
        /// <summary>
        /// Category paths passed to the KCIO_ functions; each is a KFXREGISTRY prefix followed by a
        /// registry-style key path, the first under the machine hive and the second under the
        /// current user hive.
        /// </summary>
        const string c_CategoryCondor = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix\Condor";
        const string c_CategoryCondor2 = @"KFXREGISTRY\Registry\HKEY_CURRENT_USER\Software\Galtarix\Condor\V1.0\SETTINGS";
        const string c_CategoryVRS = @"KFXREGISTRY\Registry\HKEY_LOCAL_MACHINE\Software\Galtarix Image Products\VirtualReScan";
        const string c_GaltarixVersion = @"GaltarixVersion";
        const string c_InstallDirectory = "InstallDirectory";
        const string c_EclipseModule_dll = @"EvvoNor.EclipseModule.dll";
        const string c_ScriptInterface_dll = @"EvvoNor.ScriptInterface.dll";
        const string c_VariablesAdapter_dll = @"KCEC.VariablesAdapter.dll";
        const string c_IGNORECAPTURELICENSE = @"IGNORECAPTURELICENSE";
        /// <summary>
        /// Status values where 0 means success, the same value GetConfigParamStr compares native
        /// results against.
        /// </summary>
        const int c_errSuccess = 0;
        const int c_errFail = -1;

        /// <summary>
        /// Static initializers open the log before Main runs; FileMode.Append keeps entries from
        /// earlier runs, and the folder comes from the temp environment variable.
        /// </summary>
        static FileStream fStream = new System.IO.FileStream(Path.Combine(Environment.GetEnvironmentVariable("temp"), "KXPFixPackInstallUtil.log"), FileMode.Append, FileAccess.Write);
        static StreamWriter sWriter = new System.IO.StreamWriter(fStream);

        /// <summary>
        /// Native configuration setters and getter; their int results are either logged or compared
        /// against 0 as a status.
        /// </summary>
        [DllImport("ZalnoNo.dll", EntryPoint = "KCIO_SetConfigParamStr")]
        static extern int KCIO_SetConfigParamStr(string pszCategoryPath, string pszParamName, string pszParamValue);

        [DllImport("ZalnoNo.dll", EntryPoint = "KCIO_SetConfigParamInt")]
        static extern int KCIO_SetConfigParamInt(string pszCategoryPath, string pszParamName, int pszParamValue);

        [DllImport("ZalnoNo.dll", EntryPoint = "KCIO_GetConfigParamStr")]
        static extern int KCIO_GetConfigParamStr(string pszCategoryPath, string pszParamName, StringBuilder pszParamValue, ref int pnParamSize, string pszParamDfltValue);

        static int Main(string[] args)
        {
            int iStatus = c_errFail;

            sWriter.WriteLine(@"{0} Begin", DateTime.Now.ToString());

            // When the assembly carries no AssemblyInformationalVersionAttribute, an empty string
            // is logged and written as the version.
            Attribute attribInfo = Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(),typeof(AssemblyInformationalVersionAttribute));
            string strGaltarixVersion = attribInfo == null ? String.Empty : ((AssemblyInformationalVersionAttribute)attribInfo).InformationalVersion;

            sWriter.WriteLine(@"Galtarix Version = {0}", strGaltarixVersion);
            iStatus = KCIO_SetConfigParamStr(c_CategoryCondor, c_GaltarixVersion, strGaltarixVersion);
            sWriter.WriteLine(@"Return value = {0}", iStatus);

            sWriter.WriteLine(@"Write the IGNORECAPTURELICENSE to HKEY_CURRENT_USER\SOFTWARE\GALTARIX\CONDOR");
            sWriter.WriteLine(@"IGNORECAPTURELICENSE = 1");
            // iStatus is overwritten here, so the process exit code is the status of this write
            // alone; the version write's status only reaches the log.
            iStatus = KCIO_SetConfigParamInt(c_CategoryCondor2, c_IGNORECAPTURELICENSE, 1);
            sWriter.WriteLine(@"Return value = {0}", iStatus);

            string sValue = string.Empty;
            // An empty result covers a missing value and a failure in either lookup call alike,
            // and in every such case all deployment is skipped.
            GetConfigParamStr(c_CategoryVRS, c_InstallDirectory, out sValue);

            if (!string.IsNullOrEmpty(sValue))
            {
                // For example, an install directory of C:\App becomes C:\App\bin, the folder that
                // both the cache installs and the COM registration read from.
                sValue = Path.Combine(sValue, "bin");
                sWriter.WriteLine(@"Install directory = {0}", sValue);
                InstallAssembliesToGAC(sValue);
                RegAsm(Path.Combine(sValue, c_VariablesAdapter_dll));
            }
            else
            {
                sWriter.WriteLine(@"Install directory not found");
            }

            sWriter.WriteLine(@"{0} End", DateTime.Now.ToString());
            // Flushing first makes buffered log lines reach the file; the writer is closed before
            // the stream it wraps.
            sWriter.Flush();
            sWriter.Close();
            fStream.Close();
            return iStatus;
        }

        /// <summary>
        /// Add the Galtarix Express assemblies to the Global Assembly Cache
        /// </summary>
        private static void InstallAssembliesToGAC(string assemblyBasePath)
        {
            // A missing bin folder skips both assemblies with a single log line.
            if (!Directory.Exists(assemblyBasePath))
            {
                sWriter.WriteLine(@"InstallAssembliesToGAC, assemblyBasePath {0} does not exist", assemblyBasePath);
                return;
            }

            AddAssemblyToCache(assemblyBasePath, c_EclipseModule_dll);
            AddAssemblyToCache(assemblyBasePath, c_ScriptInterface_dll);
        }

        /// <summary>
        /// Add an assembly to the Global Assembly Cache
        /// </summary>
        private static void AddAssemblyToCache(string assemblyBasePath, string evvoNorEclipsemoduleDll)
        {
            string assemblyPath;
            try
            {
                // Despite its name, the second parameter carries whichever file name the caller
                // passes, so this serves both assemblies.
                assemblyPath = Path.Combine(assemblyBasePath, evvoNorEclipsemoduleDll);
                sWriter.WriteLine(@"AddAssemblyToCache, assemblyPath = {0}", assemblyPath);
                if (File.Exists(assemblyPath))
                {
                    // The success line is written whenever this call returns without throwing; any
                    // exception lands in the catch below.
                    FusionInstall.AddAssemblyToCache(assemblyPath);
                    sWriter.WriteLine(@"Assembly file {0} added to Global Assembly Cache", evvoNorEclipsemoduleDll);
                }
                else
                {
                    sWriter.WriteLine(@"Error: Assembly file not found in {0}", assemblyBasePath);
                }
            }
            catch (Exception ex)
            {
                sWriter.WriteLine(@"Error adding {0} ({1})", evvoNorEclipsemoduleDll, ex.Message);
            }
        }

        /// <summary>
        /// Try to retrieve a string registry parameter value.
        /// </summary>
        /// <param name="strCategoryPath">Registry category</param>
        /// <param name="strParamName">Registry parameter</param>
        /// <param name="strParamValue">Returned parameter value</param>
        private static void GetConfigParamStr(string strCategoryPath, string strParamName, out string strParamValue)
        {
            strParamValue = string.Empty;

            int size = 0;
            // The first call passes a null buffer and size 0 so the native side can report the
            // needed length back through size.
            int status = KCIO_GetConfigParamStr(strCategoryPath, strParamName, null, ref size, null);

            if (status == 0)
            {
                // The length reported by the first call sets the builder's capacity, and the
                // second call then fills that buffer.
                StringBuilder strbValue = new StringBuilder(size);
                status = KCIO_GetConfigParamStr(strCategoryPath, strParamName, strbValue, ref size, null);

                if (status == 0)
                {
                    strParamValue = strbValue.ToString();
                }
                else
                {
                    sWriter.WriteLine(@"GetConfigParamStr (second call): {0} not found, status = {1}", strParamName, status);
                }
            }
            else
            {
                sWriter.WriteLine(@"GetConfigParamStr (first call): {0} not found, status = {1}", strParamName, status);
            }
        }

        #region class FusionInstall
        /// <summary>
        /// Wraps the Fusion assembly cache: each method obtains a fresh IAssemblyCache through
        /// CreateAssemblyCache and stops early if that creation returns a nonzero HRESULT.
        /// </summary>
        public class FusionInstall
        {
            [DllImport("Fusion.dll", SetLastError = true, CharSet = CharSet.Auto)]
            internal static extern int CreateAssemblyCache(out IAssemblyCache ppAsmCache, uint dwReserved);

            internal static int AddAssemblyToCache(String assembly)
            {
                IAssemblyCache ac = null;
                int hr = CreateAssemblyCache(out ac, 0);

                if (hr != 0)
                    return hr;

                // Flags 0 are passed, and the HRESULT is handed straight back to the caller.
                return ac.InstallAssembly(0, assembly, IntPtr.Zero);
            }

            internal static int RemoveAssemblyFromCache(string assembly)
            {
                IAssemblyCache ac = null;
                uint disp;

                int hr = CreateAssemblyCache(out ac, 0);

                if (hr != 0)
                    return hr;

                int status = ac.UninstallAssembly(0, assembly, IntPtr.Zero, out disp);

                if (status == 0)
                    return 0;

                // On failure the caller receives the disposition value rather than the HRESULT, so
                // a nonzero result here must not be read as an HRESULT.
                return (int)disp;
            }

            public static string QueryAssemblyInfo(string assemblyName)
            {
                ASSEMBLY_INFO info = new ASSEMBLY_INFO();
                // cchBuf gives the path buffer length in characters, and the string of 512 null
                // characters provides that much room for the native side to write the path.
                info.cchBuf = 512;
                info.currentAssemblyPath = new String('\0', info.cchBuf);

                IAssemblyCache ac = null;
                int hr = CreateAssemblyCache(out ac, 0);

                if (hr == 0)
                {
                    // Both a failed cache creation and a failed query surface as exceptions
                    // through Marshal.ThrowExceptionForHR, unlike the two methods above, which
                    // return codes.
                    hr = ac.QueryAssemblyInfo(1, assemblyName, ref info);
                    if (hr != 0)
                        Marshal.ThrowExceptionForHR(hr);
                }
                else
                {
                    Marshal.ThrowExceptionForHR(hr);
                }

                return info.currentAssemblyPath;
            }

            /// <summary>
            /// Methods must stay in this order, because a COM interop interface maps them to vtable
            /// slots by position; PreserveSig makes each return its HRESULT instead of throwing.
            /// </summary>
            [ComImport]
            [Guid("e707dcde-d1cd-11d2-bab9-00c04f8eceae")]
            [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
            internal interface IAssemblyCache
            {
                [PreserveSig]
                int UninstallAssembly(
                    uint dwFlags,
                    [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName,
                    IntPtr pvReserved,
                    out uint pulDisposition);

                [PreserveSig]
                int QueryAssemblyInfo(
                    uint dwFlags,
                    [MarshalAs(UnmanagedType.LPWStr)] string pszAssemblyName,
                    ref ASSEMBLY_INFO pAsmInfo);

                [PreserveSig]
                int CreateAssemblyCacheItem(
                    uint dwFlags,
                    IntPtr pvReserved,
                    out IntPtr ppAsmItem,
                    [MarshalAs(UnmanagedType.LPWStr)]
                       string pszAssemblyName);

                [PreserveSig]
                int CreateAssemblyScavenger(
                    out object ppAsmScavenger);

                [PreserveSig]
                int InstallAssembly(
                    uint dwFlags,
                    [MarshalAs(UnmanagedType.LPWStr)] string pszManifestFilePath,
                    IntPtr pvReserved);
            }

            /// <summary>
            /// C# structs default to sequential layout, so field order here must match the native
            /// structure passed by ref to QueryAssemblyInfo.
            /// </summary>
            internal struct ASSEMBLY_INFO
            {
                public int cbAssemblyInfo;
                public int assemblyFlags;
                public long assemblySizeInKB;
                [MarshalAs(UnmanagedType.LPWStr)]
                public String currentAssemblyPath;
                public int cchBuf; // size of path buf.
            }
        }
        #endregion

        /// <summary>
        /// Registers assembly 
        /// </summary>
        private static void RegAsm(string strAsmName)
        {
            // Loads the assembly from the given path and registers its COM-visible types; a
            // missing file or a failed registration is logged and not rethrown.
            try
            {
                sWriter.WriteLine(@"RegAsm, strAsmName = {0}", strAsmName);
                // Register the assembly
                System.Runtime.InteropServices.RegistrationServices regAsm = new System.Runtime.InteropServices.RegistrationServices();
                System.Reflection.Assembly myAsm = System.Reflection.Assembly.LoadFrom(strAsmName);
                regAsm.RegisterAssembly(myAsm, System.Runtime.InteropServices.AssemblyRegistrationFlags.None);
            }
            catch (Exception ex)
            {
                sWriter.WriteLine(@"Error registering {0} ({1})", strAsmName, ex.Message);
            }
        }
    }
}
