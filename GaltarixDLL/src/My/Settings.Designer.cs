using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace GaltarixDLL.My
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0"), EditorBrowsable(EditorBrowsableState.Advanced)]
    internal sealed class MySettings : ApplicationSettingsBase
    {
        private static MySettings defaultInstance = ((MySettings)SettingsBase.Synchronized(new MySettings()));

        public MySettings()
        {
        }

        public static MySettings Default
        {
            get
            {
                MySettings instance = MySettings.defaultInstance;
                return instance;
            }
        }

        /// <summary>
        /// Manages application settings.
        /// </summary>
        [SpecialSetting(SpecialSetting.ConnectionString), ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("Data Source=dbserver.example\\SQLEXPRESS;Initial Catalog=DrasaTix;User ID=sa;Password=<password>")]
        public string DBmConnectionString
        {
            get
            {
                string value = Conversions.ToString(this["DBmConnectionString"]);
                return value;
            }
        }

        [SpecialSetting(SpecialSetting.ConnectionString), ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("Data Source=dbserver.example\\SQLEXPRESS;Initial Catalog=DrasaTix;User ID=sa;Password=<password>")]
        public string DrasaTixConnectionString
        {
            get
            {
                string value = Conversions.ToString(this["DrasaTixConnectionString"]);
                return value;
            }
        }

        [SpecialSetting(SpecialSetting.ConnectionString), ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("Data Source=dbserver.example\\SQLEXPRESS;Initial Catalog=DrasaTix;User ID=sa;Password=<password>")]
        public string DrasaTixConnectionString1
        {
            get
            {
                string value = Conversions.ToString(this["DrasaTixConnectionString1"]);
                return value;
            }
        }

        [SpecialSetting(SpecialSetting.ConnectionString), ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("Data Source=dbserver.example\\SQLEXPRESS;Initial Catalog=DrasaTix;User ID=sa;Password=<password>")]
        public string DrasaTixConnectionString2
        {
            get
            {
                string value = Conversions.ToString(this["DrasaTixConnectionString2"]);
                return value;
            }
        }

        [SpecialSetting(SpecialSetting.ConnectionString), ApplicationScopedSetting, DebuggerNonUserCode, DefaultSettingValue("Data Source=dbserver.example\\SQLEXPRESS;Initial Catalog=DrasaTix;User ID=sa;Password=<password>")]
        public string DrasaTixConnectionString3
        {
            get
            {
                string value = Conversions.ToString(this["DrasaTixConnectionString3"]);
                return value;
            }
        }

    }

    [HideModuleName, StandardModule, DebuggerNonUserCode]
    internal sealed class MySettingsProperty
    {
        [System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static MySettings Settings
        {
            get
            {
                MySettings instance = GaltarixDLL.My.MySettings.Default;
                return instance;
            }
        }
    }
}
