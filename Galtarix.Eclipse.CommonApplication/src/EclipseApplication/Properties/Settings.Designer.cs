namespace Galtarix.Eclipse.EclipseApplication.Properties
{
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.4.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
		private static Settings defaultInstance = ((Settings)((global::System.Configuration.ApplicationSettingsBase)global::System.Configuration.SettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("EvvoNor")]
        public string OEMName
        {
            get
            {
                return ((string)(this["OEMName"]));
            }
            set
            {
                this["OEMName"] = value;
            }
        }
    }
}
