/*
 * Registers or unregisters the COM components of an export connector (a setup module and a release
 * module) and, when registering, checks that each ProgID really resolves to that module and
 * exposes the expected script members. RegisterConnector first stores the connector in a static
 * field, then runs RegisterModule once for each module. Native DLLs go through their
 * DllRegisterServer/DllUnregisterServer exports, executables through /regserver and /unregserver,
 * and anything that fails there is retried as a .NET assembly through RegistrationServices.
 * Validation then reads HKEY_CLASSES_ROOT\CLSID, loads the type or calls ComHelper.dll, and
 * records the CLSID in LastInstalledSetupScriptGUID or LastInstalledReleaseScriptGUID. Because the
 * connector and the results are static, concurrent calls would overwrite each other's state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.JobsManagement.Properties;
using Galtarix.VRS.UI.Common.Tools;
using Microsoft.Win32;

namespace Galtarix.Eclipse.JobsManagement.KCECRelease
{
    internal class COMRegister
    {
        /// <summary>
        /// Longest connector name accepted; a name of 256 or more characters is rejected before
        /// anything touches the registry.
        /// </summary>
        private const Int32 NAME_MAX_LEN = 255;

        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", CharSet = CharSet.Ansi, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procName);

        [DllImport("kernel32.dll", EntryPoint = "FreeLibrary", CharSet = CharSet.Unicode, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        public static extern bool FreeLibrary(IntPtr hModule);

        /// <summary>
        /// Native helper from the application directory that validates a setup ProgID;
        /// ValidateScriptInterface treats -1 as failed creation, 0 as a missing interface, and any
        /// other value as success.
        /// </summary>
        [DllImport("ComHelper.dll", EntryPoint = "ValidateSetupInterface", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        internal static extern int ValidateSetupInterface(string progID);

        [DllImport("ComHelper.dll", EntryPoint = "ValidateReleaseInterface", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.AssemblyDirectory)]
        internal static extern int ValidateReleaseInterface(string progID);

        /// <summary>
        /// Signature of DllRegisterServer and DllUnregisterServer; the UInt32 return is an HRESULT
        /// in which 0 means success.
        /// </summary>
        private delegate UInt32 REGCOMFUNC();

        /// <summary>
        /// Connector currently being processed; ThrowRegistrationException reads its LocalizedName
        /// and the native validation reads its ProgIDs, so it must be set before either is reached.
        /// </summary>
        private static ExportConnectorInfo m_oConnector;

        public static Guid LastInstalledSetupScriptGUID { get; private set; }

        public static Guid LastInstalledReleaseScriptGUID { get; private set; }

        /// <summary>
        /// Failures while unregistering are swallowed, so unregistration is best effort. Failures
        /// while registering are rethrown as they are when already an EclipseCommonException, and
        /// otherwise wrapped through ThrowRegistrationException with the original message.
        /// </summary>
        public static void RegisterConnector(ExportConnectorInfo connector, Boolean bRegister)
        {
            // Must come first: the name-length check below already throws through
            // ThrowRegistrationException, which needs m_oConnector.
            m_oConnector = connector;

            if (connector.Name.Length > NAME_MAX_LEN)
                ThrowRegistrationException(Resources.Ex_KCEC_NameTooLong);

            try
            {
                // The setup pass runs before the release pass, so a failed setup registration
                // stops the whole call before the release module is touched.
                RegisterModule(connector, bRegister, true);
            }
            catch (Exception ex)
            {
                if (bRegister)
                {
                    if (ex is EclipseCommonException)
                        throw;

                    ThrowRegistrationException(ex.Message);
                }
            }

            try
            {
                // A connector whose setup and release components live in the same module (compared
                // case-insensitively) is unregistered only once, by the setup pass above; when
                // registering, the module is passed again so the release ProgID is validated.
                if (bRegister || !connector.SetupModule.Equals(connector.ReleaseModule, StringComparison.InvariantCultureIgnoreCase))
                {
                    RegisterModule(connector, bRegister, false);
                }
            }
            catch (Exception ex)
            {
                if (bRegister)
                {
                    if (ex is EclipseCommonException)
                        throw;

                    ThrowRegistrationException(ex.Message);
                }
            }
        }

        /// <summary>
        /// Picks the setup or the release module and ProgID by bSetupModule. A null or empty module
        /// is skipped without error, so a connector may leave either part out.
        /// </summary>
        private static void RegisterModule(ExportConnectorInfo connector, Boolean bRegister, Boolean bSetupModule)
        {
            Boolean bIsDll = false;
            Boolean bIsDotNet = false;
            String module = bSetupModule ? connector.SetupModule : connector.ReleaseModule;
            String progID = bSetupModule ? connector.SetupProgID : connector.ReleaseProgID;

            if (!String.IsNullOrEmpty(module))
            {
                // The file extension alone decides the route: "Conn.DLL" goes in-process, while
                // "Conn.exe" or a name without an extension is launched as an out-of-process
                // server.
                bIsDll = module.EndsWith(".dll", StringComparison.InvariantCultureIgnoreCase);

                try
                {
                    if (bIsDll)
                        RegisterInProc(module, bRegister);
                    else
                        RegisterOutOfProc(module, bRegister);
                }
                catch
                {
                    bIsDotNet = false;
                    RegAsm(module, bRegister);
                    // Set only after RegAsm returns, so validation treats the module as .NET only
                    // when the managed registration actually succeeded.
                    bIsDotNet = true;
                }


				// Flushes the registry so the CLSID keys just written are on disk before
				// validation reads them back.
				Registry.ClassesRoot.Flush();



                // Verify that everything has worked correctly.
                if (bRegister)
                    ValidateInterface(module, progID, bIsDll, bSetupModule, bIsDotNet);
            }
        }

        /// <summary>
        /// SetCodeBase makes the registration write a CodeBase value holding the assembly's path,
        /// which ValidateModuleAssociation later matches against the module file name. Any error is
        /// logged and replaced by the generic "register function failed" message.
        /// </summary>
        private static void RegAsm(String strAsmName, Boolean bRegister)
        {
            try
            {
                RegistrationServices asmReg = new RegistrationServices();

                Assembly asm = Assembly.LoadFrom(strAsmName);
                if (bRegister)
                    asmReg.RegisterAssembly(asm, AssemblyRegistrationFlags.SetCodeBase);
                else
                    asmReg.UnregisterAssembly(asm);
            }
            catch (Exception e)
            {
                LogManager.GetInstance().Log(null, e, LogLevel2.eLevel1);

                ThrowRegistrationException(Resources.Ex_KCEC_RegisterFuncFailed);
            }
        }

        /// <summary>
        /// The server is always unregistered first and registered again only when bRegister is
        /// true, so re-registering replaces old entries rather than adding to them. The finally
        /// block frees the library even when an export throws or fails.
        /// </summary>
        private static void RegisterInProc(String module, Boolean bRegister)
        {
            //Load the inproc server into memory and call the register/unregister functions.
            IntPtr moduleHandle = IntPtr.Zero;

            try
            {
                moduleHandle = LoadLibrary(module);

                // A zero handle means the file could not be loaded as a DLL; the exception sends
                // RegisterModule to its RegAsm fallback.
                if (moduleHandle == IntPtr.Zero)
                    ThrowRegistrationException(Resources.Ex_KCEC_InvalidCOMServerDLL);

                // UnRegister the server.
                CallRegFunction(moduleHandle, false);

                // Register the server.
                if (bRegister)
                    CallRegFunction(moduleHandle, true);
            }
            finally
            {
                if (moduleHandle != IntPtr.Zero)
                    FreeLibrary(moduleHandle);
            }
        }

        /// <summary>
        /// Resolves the export by name, wraps the raw pointer in a REGCOMFUNC delegate and calls
        /// it. A missing export and a nonzero return both throw, each with a message chosen by
        /// direction.
        /// </summary>
        private static void CallRegFunction(IntPtr hLibrary, Boolean bRegister)
        {
            String funcName = (bRegister) ? "DllRegisterServer" : "DllUnregisterServer";

            IntPtr RegisterFunc = GetProcAddress(hLibrary, funcName);

            if (RegisterFunc == IntPtr.Zero)
            {
                if (bRegister)
                    ThrowRegistrationException(Resources.Ex_KCEC_NoRegisterFunc);
                else
                    ThrowRegistrationException(Resources.Ex_KCEC_NoUnRegisterFunc);
            }

            REGCOMFUNC regFunc = (REGCOMFUNC)Marshal.GetDelegateForFunctionPointer(RegisterFunc, typeof(REGCOMFUNC));

            //Call the function
            UInt32 hRet = regFunc();
            // Any value other than 0 counts as failure, including positive HRESULT codes.
            if (hRet != 0)
            {
                if (bRegister)
                    ThrowRegistrationException(Resources.Ex_KCEC_RegisterFuncFailed);
                else
                    ThrowRegistrationException(Resources.Ex_KCEC_UnRegisterFuncFailed);
            }
        }

        /// <summary>
        /// Uses the usual command-line switches of out-of-process COM servers, unregistering first
        /// just as RegisterInProc does.
        /// </summary>
        private static void RegisterOutOfProc(String strServer, Boolean bRegister)
        {
            // Unregister the out of proc server
            LaunchExecutable(strServer, "/unregserver");

            // Register the out of proc server
            if (bRegister)
            {
                LaunchExecutable(strServer, "/regserver");
            }
        }

        /// <summary>
        /// Runs the server with a visible window and waits at most 20000 ms, that is 20 seconds.
        /// Only a timeout is reported; the exit code is not read, and if Start returns false
        /// nothing is thrown.
        /// </summary>
        private static void LaunchExecutable(String strFileName, String strArguments)
        {
            // Create the process for the given executable and arguments
            Process Proc = new Process();
            Proc.StartInfo.FileName = strFileName;
            Proc.StartInfo.Arguments = strArguments;
            Proc.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

            // Wait until the process is done
            Boolean bSuccess = Proc.Start();
            if (bSuccess)
            {
                Boolean bDone = Proc.WaitForExit(20000);
                if (!bDone)
                    ThrowRegistrationException(Resources.Ex_KCEC_ExecuteFailed);
            }
        }

        /// <summary>
        /// Checks in three steps: the ProgID resolves to a CLSID, that CLSID's server key points at
        /// this module, and the component exposes the expected members. Only when all three pass is
        /// the CLSID stored as the last installed setup or release GUID.
        /// </summary>
        private static void ValidateInterface(String strModule, String progID, Boolean bIsDll, Boolean bSetupModule, Boolean bIsDotNet)
        {
            // Test whether the ProgID given is valid by trying to instantiate an COM object.
            Type cls = Type.GetTypeFromProgID(progID, true);
            if (cls == null)
            {
                if (bSetupModule)
                    ThrowRegistrationException(Resources.Ex_KCEC_InvalidSetupProgID);
                else
                    ThrowRegistrationException(Resources.Ex_KCEC_InvalidReleaseProgID);
            }

            // Further validate that for this ProgID the given executable is actually registered.
            // If not, it is most certainly a side effect from another (existing) registration.
            if (!ValidateModuleAssociation(strModule, cls.GUID, bIsDll, bIsDotNet))
            {
                if (bSetupModule)
                    ThrowRegistrationException(Resources.Ex_KCEC_NoAssocSetupProgID);
                else
                    ThrowRegistrationException(Resources.Ex_KCEC_NoAssocReleaseProgID);
            }

            // Managed modules are inspected by reflection without creating an instance; native
            // ones go through ComHelper.dll with the connector's ProgID.
            if (bIsDotNet)
                ValidateScriptInterface(strModule, bSetupModule, progID);
            else
                ValidateScriptInterface(cls, bSetupModule, bIsDotNet);

            if (bSetupModule)
                LastInstalledSetupScriptGUID = cls.GUID;
            else
                LastInstalledReleaseScriptGUID = cls.GUID;
        }

        /// <summary>
        /// Returns false rather than throwing on any problem, so a missing key or value shows up as
        /// the "no association" message in ValidateInterface.
        /// </summary>
        private static Boolean ValidateModuleAssociation(String strModule, Guid clsid, Boolean bIsDll, Boolean bIsDotNet)
        {
            RegistryKey regKey = null;

            try
            {
                // Guid.ToString() gives the bare "D" form without braces, so they are added here;
                // the key then looks like "CLSID\{xxxxxxxx-...}" under HKEY_CLASSES_ROOT.
                String key = "CLSID\\{" + clsid.ToString() + "}";

                // Try first to open the Inproc registry key.
                regKey = OpenModuleKey(key, bIsDll);

                if (regKey == null)
                    return (false);

                // Native servers keep their path in the key's default value (the empty name);
                // RegAsm with SetCodeBase writes a CodeBase value holding a file URL.
                String ElemName = bIsDotNet ? "CodeBase" : string.Empty;

                // When the value is missing this is null, and EndsWith throws; the catch below
                // turns that into false.
                String executable = (String)regKey.GetValue(ElemName, null);

                // Extract the file name.
                String strName = Path.GetFileName(strModule);

                return (executable.EndsWith(strName, StringComparison.InvariantCultureIgnoreCase));
            }
            catch
            {
                return false;
            }
            finally
            {
                if (regKey != null)
                    regKey.Close();
            }
        }

        /// <summary>
        /// The managed branch creates an instance, including through a non-public constructor, and
        /// checks its public members. The native branch delegates to ComHelper.dll and maps its
        /// return codes to messages.
        /// </summary>
        private static void ValidateScriptInterface(Type cls, Boolean bSetupModule, Boolean bIsDotNet)
        {
            // Saved so the finally block can put it back; any change the created object or the
            // native helper makes to this thread's UI culture does not outlive the validation.
            CultureInfo orginalCultureInfo = Thread.CurrentThread.CurrentUICulture;

            try
            {
                if (bIsDotNet)
                {
                    object obj = null;
                    try
                    {
                        obj = Activator.CreateInstance(cls, true);
                    }
                    catch (Exception e)
                    {
                        // Creation errors are only logged here; obj stays null, and the check
                        // below turns that into the "object failed" message.
                        string message = LogManager.GetInstance().GetExceptionMessageChain(e);
                        LogManager.GetInstance().Log(null, message, LogLevel2.eLevel1);
                    }

                    // Test whether ProgID obtained instantiates an valid object
                    // and supports the appropriate interface.
                    if (obj == null)
                    {
                        if (bSetupModule)
                            ThrowRegistrationException(Resources.Ex_KCEC_SetupObjectFailed);
                        else
                            ThrowRegistrationException(Resources.Ex_KCEC_ReleaseObjectFailed);
                    }

                    // Test if the resulting object supports the appropriate interface
                    if (bSetupModule)
                    {
                        // A setup script must expose public instance methods OpenScript, RunUI,
                        // ActionEvent and CloseScript and a public SetupData property. Only
                        // presence by name is checked, not parameters or types.
                        if (obj.GetType().GetMethod("OpenScript", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                            obj.GetType().GetMethod("RunUI", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                            obj.GetType().GetMethod("ActionEvent", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                            obj.GetType().GetMethod("CloseScript", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                            obj.GetType().GetProperty("SetupData", BindingFlags.Instance | BindingFlags.Public) == (PropertyInfo)null)
                        {
                            ThrowRegistrationException(Resources.Ex_KCEC_InvalidSetupScript);
                            return;
                        }
                    }
                    else if (obj.GetType().GetMethod("OpenScript", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                        obj.GetType().GetMethod("CloseScript", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                        obj.GetType().GetMethod("ReleaseDoc", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                        obj.GetType().GetProperty("DocumentData", BindingFlags.Instance | BindingFlags.Public) == (PropertyInfo)null)
                    {
                        ThrowRegistrationException(Resources.Ex_KCEC_InvalidReleaseScript);
                        return;
                    }
                }
                else
                {
                    int hr = 0;
                    // Test if the resulting object supports the appropriate interface
                    if (bSetupModule)
                    {
                        // The ProgID comes from m_oConnector rather than from cls, so it matches
                        // the ProgID that ValidateInterface resolved only because RegisterModule
                        // reads the same connector.
                        hr = ValidateSetupInterface(m_oConnector.SetupProgID);

                        if (hr == -1)
                        {
                            ThrowRegistrationException(Resources.Ex_KCEC_SetupObjectFailed);
                            return;
                        }
                        else if (hr == 0)
                        {
                            ThrowRegistrationException(Resources.Ex_KCEC_InvalidSetupScript);
                            return;
                        }
                    }
                    else
                    {
                        hr = ValidateReleaseInterface(m_oConnector.ReleaseProgID);

                        if (hr == -1)
                        {
                            ThrowRegistrationException(Resources.Ex_KCEC_ReleaseObjectFailed);
                            return;
                        }
                        else if (hr == 0)
                        {
                            ThrowRegistrationException(Resources.Ex_KCEC_InvalidReleaseScript);
                            return;
                        }
                    }
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = orginalCultureInfo;
            }
        }

        /// <summary>
        /// Finds the managed type by its ProgId attribute instead of creating it. If no COM-visible
        /// type carries the requested ProgID, the method returns without error, because the earlier
        /// registry check has already passed.
        /// </summary>
        private static void ValidateScriptInterface(String strModule, Boolean bSetupModule, String strProgId)
        {
            Assembly assembly = Assembly.LoadFile(strModule);
            Type type = null;

            // does the assembly declare ComVisible attribute?
            Object[] arrayOfComVisibleAttribs = assembly.GetCustomAttributes(typeof(ComVisibleAttribute), false);
            Boolean isAssemblyComVisible = false;
            // Without an assembly-level ComVisible attribute the assembly counts as not visible,
            // so only types that carry their own ComVisible(true) are considered.
            if (arrayOfComVisibleAttribs.Length > 0)
            {
                // get the ComVisible bool value assigned in the ComVisible attribute
                isAssemblyComVisible = ((ComVisibleAttribute)(arrayOfComVisibleAttribs[0])).Value;
            }
            // look for exported type which is visible to com
            // and has the id we're interested in
            foreach (Type definedType in assembly.GetTypes())
            {
                // is this exported type accessible to com?
                Boolean isTypeVisible = isAssemblyComVisible;
                // A type-level ComVisible, inherited ones included, overrides the assembly default
                // in either direction.
                arrayOfComVisibleAttribs = definedType.GetCustomAttributes(typeof(ComVisibleAttribute), true);
                if (arrayOfComVisibleAttribs.Length > 0)
                {
                    isTypeVisible = ((ComVisibleAttribute)(arrayOfComVisibleAttribs[0])).Value;
                }
                // if it IS com type, check progID as well
                if (isTypeVisible)
                {
                    // look for progID attribute
                    Object[] arrayOfProgIdAttribs = definedType.GetCustomAttributes(typeof(ProgIdAttribute), true);
                    if (arrayOfProgIdAttribs.Length > 0)
                    {
                        ProgIdAttribute progIdAttrib = (ProgIdAttribute)(arrayOfProgIdAttribs[0]);
                        String progId = progIdAttrib.Value;
                        // Takes the first visible type whose non-empty ProgId equals the requested
                        // one, ignoring case; "Acme.Setup" matches "ACME.SETUP".
                        if (!String.IsNullOrEmpty(progId) && (String.Compare(progId, strProgId, StringComparison.OrdinalIgnoreCase) == 0))
                        {
                            type = definedType;
                            break;
                        }
                    }
                }
            }

            if (type != (Type)null)
            {
                if (bSetupModule)
                {
                    // The same member lists as the managed branch of the other overload, checked
                    // on the type itself.
                    if (type.GetMethod("OpenScript", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                        type.GetMethod("RunUI", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                        type.GetMethod("ActionEvent", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                        type.GetMethod("CloseScript", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                        type.GetProperty("SetupData", BindingFlags.Instance | BindingFlags.Public) == (PropertyInfo)null)
                    {
                        ThrowRegistrationException(Resources.Ex_KCEC_InvalidSetupScript);
                        return;
                    }
                }
                else if (type.GetMethod("OpenScript", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                    type.GetMethod("CloseScript", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                    type.GetMethod("ReleaseDoc", BindingFlags.Instance | BindingFlags.Public) == (MethodInfo)null ||
                    type.GetProperty("DocumentData", BindingFlags.Instance | BindingFlags.Public) == (PropertyInfo)null)
                {
                    ThrowRegistrationException(Resources.Ex_KCEC_InvalidReleaseScript);
                }
            }
        }

        /// <summary>
        /// Tries the current key name first, "InprocServer32" for DLLs or "LocalServer32" for
        /// executables, then the older "InprocServer" or "LocalServer". Both keys are opened
        /// read-only, and the result is null when neither exists; the caller must close it.
        /// </summary>
        private static RegistryKey OpenModuleKey(String strKey, Boolean bIsDll)
        {
            String key = strKey;

            if (bIsDll)
                key += "\\InprocServer32";
            else
                key += "\\LocalServer32";

            RegistryKey regkey = Registry.ClassesRoot.OpenSubKey(key, false);

            if (regkey == null)
            {
                key = strKey;

                if (bIsDll)
                    key += "\\InprocServer";
                else
                    key += "\\LocalServer";

                regkey = Registry.ClassesRoot.OpenSubKey(key, false);
            }

            return regkey;
        }

        /// <summary>
        /// Always throws: wraps the message together with the connector's localized name in the
        /// generic script-failure exception from ExceptionFactory. Callers that write a return
        /// after it never reach that line.
        /// </summary>
        private static void ThrowRegistrationException(String innerException)
        {
            Dictionary<ReleaseExceptionParamEnum, Object> diclerrParams = new Dictionary<ReleaseExceptionParamEnum, Object>();
            diclerrParams.Add(ReleaseExceptionParamEnum.eErrParamMethodOrScriptName, m_oConnector.LocalizedName);
            diclerrParams.Add(ReleaseExceptionParamEnum.eErrParamErrorMessage, innerException);

            throw ExceptionFactory.CreateException(ReleaseExceptionEnum.eException_Script_GenericFailure, diclerrParams);
        }
    }
}
