namespace Galtarix.Eclipse.ExportService.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Galtarix.Eclipse.ExportService.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Galtarix Express is running on this computer. The export service cannot start while it runs..
        /// </summary>
        internal static string EvvoNorIsRunning {
            get {
                return ResourceManager.GetString("EvvoNorIsRunning", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Usage: QuariFen.exe [/install | /uninstall | /help] [/silent]
        ///
        ////install	Installs and starts the export service.
        ////uninstall	Uninstalls the export service.
        ////help	Shows this help.
        ////silent	Shows no message after installing or uninstalling..
        /// </summary>
        internal static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service could not be installed: {0}.
        /// </summary>
        internal static string InstallFail {
            get {
                return ResourceManager.GetString("InstallFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service is already installed..
        /// </summary>
        internal static string InstallFailAlreadyInstalled {
            get {
                return ResourceManager.GetString("InstallFailAlreadyInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The license does not allow the export service..
        /// </summary>
        internal static string InstallFailLicenseLevel {
            get {
                return ResourceManager.GetString("InstallFailLicenseLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service cannot be installed on a standalone installation..
        /// </summary>
        internal static string InstallFailOnStandalone {
            get {
                return ResourceManager.GetString("InstallFailOnStandalone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Administrator rights are needed to install the export service..
        /// </summary>
        internal static string InstallFailPermission {
            get {
                return ResourceManager.GetString("InstallFailPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service has been installed..
        /// </summary>
        internal static string InstallSuccess {
            get {
                return ResourceManager.GetString("InstallSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Invalid switch: {0}.
        /// </summary>
        internal static string InvalidSwitch {
            get {
                return ResourceManager.GetString("InvalidSwitch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export of batch {0} of job {1} was canceled. Batch state: {2}..
        /// </summary>
        internal static string LogBatchExportCanceled {
            get {
                return ResourceManager.GetString("LogBatchExportCanceled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export of batch {0} of job {1} failed..
        /// </summary>
        internal static string LogBatchExportFailed {
            get {
                return ResourceManager.GetString("LogBatchExportFailed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Batch {0} of job {1} has been exported..
        /// </summary>
        internal static string LogBatchExportSuccess {
            get {
                return ResourceManager.GetString("LogBatchExportSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export of batch {0} of job {1} has started..
        /// </summary>
        internal static string LogBatchStartExport {
            get {
                return ResourceManager.GetString("LogBatchStartExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service has started..
        /// </summary>
        internal static string LogServiceStart {
            get {
                return ResourceManager.GetString("LogServiceStart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service has stopped..
        /// </summary>
        internal static string LogServiceStop {
            get {
                return ResourceManager.GetString("LogServiceStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exports the batches of all jobs and users automatically..
        /// </summary>
        internal static string ServiceDescription {
            get {
                return ResourceManager.GetString("ServiceDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Galtarix Express Export Service.
        /// </summary>
        internal static string ServiceDisplayName {
            get {
                return ResourceManager.GetString("ServiceDisplayName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service cannot start while it is being installed or uninstalled..
        /// </summary>
        internal static string StartFailByInstalling {
            get {
                return ResourceManager.GetString("StartFailByInstalling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service cannot start: the license does not allow it..
        /// </summary>
        internal static string StartFailByLicenseLevel {
            get {
                return ResourceManager.GetString("StartFailByLicenseLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service cannot start on a standalone installation..
        /// </summary>
        internal static string StartFailByStandalone {
            get {
                return ResourceManager.GetString("StartFailByStandalone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service could not be uninstalled: {0}.
        /// </summary>
        internal static string UninstallFail {
            get {
                return ResourceManager.GetString("UninstallFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service is not installed..
        /// </summary>
        internal static string UninstallFailNotExist {
            get {
                return ResourceManager.GetString("UninstallFailNotExist", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Administrator rights are needed to uninstall the export service..
        /// </summary>
        internal static string UninstallFailPermission {
            get {
                return ResourceManager.GetString("UninstallFailPermission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The export service has been uninstalled..
        /// </summary>
        internal static string UninstallSuccess {
            get {
                return ResourceManager.GetString("UninstallSuccess", resourceCulture);
            }
        }
    }
}
