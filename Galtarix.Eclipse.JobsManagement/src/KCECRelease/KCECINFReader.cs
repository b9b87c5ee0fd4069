/*
 * Reads connector descriptions from an INI-style INF file through the kernel32 profile functions
 * and turns each into an ExportConnectorInfo. The constructor fixes one absolute file path, and
 * every later read uses it. GetScriptNames lists the lines of the Scripts section. ReadScript then
 * treats a script name as a section name and reads its keys one call at a time. It resolves module
 * paths against the INF file's folder and follows the Languages key to further sections, each of
 * which becomes a per-culture language entry. Missing keys read as empty strings or false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text;
using System.IO;
using Galtarix.Eclipse.EclipseStorage.Metadata;


namespace Galtarix.Eclipse.JobsManagement.KCECRelease
{
    internal class KCECINFReader
    {
        /// <summary>
        /// ReadScript uses its argument as a section name, so each line returned from this section
        /// names a script section.
        /// </summary>
        private const string SECTION_SCRIPTS = "Scripts";

        private const string KEY_SETUP_MODULE = "SetupModule";
        private const string KEY_SETUP_PROGID = "SetupProgID";
        private const string KEY_SETUP_VERSION = "SetupVersion";
        private const string KEY_RELEASE_MODULE = "ReleaseModule";
        private const string KEY_RELEASE_PROGID = "ReleaseProgID";
        private const string KEY_RELEASE_VERSION = "ReleaseVersion";
        private const string KEY_SUPPORT_NONIMAGE = "SupportsNonImageFiles";
        private const string KEY_SUPPORT_KOFAXPDF = "SupportsGaltarixPDF";
        private const string KEY_REMAIN_LOADED = "RemainLoaded";
        private const string KEY_SUPPORT_ORIG_FILENAME = "SupportsOriginalFileName";
        private const string KEY_SUPPORT_MULTI_INSTANCES = "SupportsMultipleInstances";
        private const string KEY_DISPLAY_NAME = "DisplayName";
        private const string KEY_DATA_SUBSTITUTION = "DataSubstitution";
        private const string KEY_PATH_SUBSTITUTION = "PathSubstitution";
        private const string KEY_LANGUAGES = "Languages";

        /// <summary>
        /// Keys read from each language section that the Languages key leads to. DisplayName is
        /// shared with the script keys.
        /// </summary>
        private const string KEY_LANGUAGE_CULTURE_INFO = "CultureInfoName";
        private const string KEY_LANGUAGE_NAME = "Name";
        private const string KEY_LANGUAGE_DESC = "Description";

        // we are not concerned about the size of each section (would matter only in extreme cases)
        const int MAX_STRING_SIZE = 5000;

        /// <summary>
        /// Only this text, in any letter case, reads as true. Any other value, including an empty
        /// one, is false.
        /// </summary>
        private const string BOOL_TRUE = "True";

        /// <summary>
        /// Absolute path of the INF file, set once in the constructor and passed to every profile
        /// call.
        /// </summary>
        private string m_INFFile;

        #region INF DLL Imports

        /// <summary>
        /// Unicode entry point. When the section or key is missing, the function copies lpDefault,
        /// and a value longer than nSize is cut to fit.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        internal static extern uint GetPrivateProfileString(
            string lpAppName,
            string lpKeyName,
            string lpDefault,
            StringBuilder lpReturnedString,
            uint nSize,
            string lpFileName);

        /// <summary>
        /// Declared without CharSet, so it binds with ANSI marshalling and fills the buffer with
        /// single-byte characters, which is why GetSectionStringValues reads it byte by byte.
        /// </summary>
        [DllImport("kernel32", CallingConvention = CallingConvention.StdCall)]
        [DefaultDllImportSearchPaths(DllImportSearchPath.System32)]
        static extern int GetPrivateProfileSection(string section,
            IntPtr lpReturnedString, int nSize, string lpFileName);

        #endregion

        #region Public KCECINFReader methods

        /// <summary>
        /// A relative name is resolved against the folder of the executing assembly, not the
        /// current directory. For example, "connectors.inf" becomes the full path of that file
        /// inside the assembly's folder.
        /// </summary>
        public KCECINFReader(string INFFile)
        {
            if (Path.IsPathRooted(INFFile))
            {
                m_INFFile = INFFile;
            }
            else
            {
                string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string inf = Path.Combine(path, INFFile);
                m_INFFile = Path.GetFullPath(inf);
            }
        }

        /// <summary>
        /// An empty or missing Scripts section yields a list holding one empty string, not an empty
        /// list.
        /// </summary>
        public List<string> GetScriptNames()
        {
            return GetSectionStringValues(SECTION_SCRIPTS);
        }

        /// <summary>
        /// Each field costs a separate read of the file, and nothing is cached. A section that does
        /// not exist gives a connector with empty strings, false flags and no languages.
        /// </summary>
        public ExportConnectorInfo ReadScript(string ScriptName)
        {
            ExportConnectorInfo connector = new ExportConnectorInfo();

            connector.Name = ScriptName;
            connector.DisplayName = GetInfString(ScriptName, KEY_DISPLAY_NAME);

            connector.SetupModule = GetModulePath(GetInfString(ScriptName, KEY_SETUP_MODULE));
            connector.SetupProgID = GetInfString(ScriptName, KEY_SETUP_PROGID);
            connector.SetupVersion = GetInfString(ScriptName, KEY_SETUP_VERSION);
            connector.ReleaseModule = GetModulePath(GetInfString(ScriptName, KEY_RELEASE_MODULE));
            connector.ReleaseProgID = GetInfString(ScriptName, KEY_RELEASE_PROGID);
            connector.ReleaseVersion = GetInfString(ScriptName, KEY_RELEASE_VERSION);

            connector.SupportsNonImageFiles = GetInfBool(ScriptName, KEY_SUPPORT_NONIMAGE);
            connector.SupportsGaltarixPDF = GetInfBool(ScriptName, KEY_SUPPORT_KOFAXPDF);
            connector.SupportsOriginalFileName = GetInfBool(ScriptName, KEY_SUPPORT_ORIG_FILENAME);
            connector.SupportsMultipleInstances = GetInfBool(ScriptName, KEY_SUPPORT_MULTI_INSTANCES);

            connector.RemainLoaded = GetInfBool(ScriptName, KEY_REMAIN_LOADED);

            connector.DataSubstitution = GetInfString(ScriptName, KEY_DATA_SUBSTITUTION);
            connector.PathSubstitution = GetInfString(ScriptName, KEY_PATH_SUBSTITUTION);

            connector.Languages = GetTranslationValues(ScriptName);

            return connector;
        }

        /// <summary>
        /// A null or empty value is returned unchanged. A relative module is resolved against the
        /// INF file's folder, not the assembly folder the constructor uses, and GetFullPath
        /// collapses any ".." segments.
        /// </summary>
        private string GetModulePath(string strModuleFromINF)
        {
            if (Path.IsPathRooted(strModuleFromINF) || string.IsNullOrEmpty(strModuleFromINF))
            {
                return strModuleFromINF;
            }
            else
            {
                string path = Path.GetDirectoryName(m_INFFile);
                string module = Path.Combine(path, strModuleFromINF);
                return Path.GetFullPath(module);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A missing section or key comes back as an empty string, because the default passed to
        /// the function is empty.
        /// </summary>
        private string GetInfString(string Section, string Key)
        {
            StringBuilder result = new StringBuilder(MAX_STRING_SIZE);
            GetPrivateProfileString(Section, Key, String.Empty, result, MAX_STRING_SIZE, m_INFFile);

            return result.ToString();
        }

        private bool GetInfBool(string Section, string Key)
        {
            string result = GetInfString(Section, Key);
            return BOOL_TRUE.Equals(result, StringComparison.InvariantCultureIgnoreCase);
        }

        
        /// <summary>
        /// The Languages key names a section whose lines are themselves section names, and each of
        /// those yields one entry keyed by its CultureInfoName. Dictionary.Add throws if two
        /// entries share a culture name. With no Languages key the dictionary stays empty, while an
        /// empty language section gives one entry keyed by an empty string.
        /// </summary>
        private Dictionary<string, ExportConnectorLanguageInfo> GetTranslationValues(string ScriptName)
        {
            Dictionary<string, ExportConnectorLanguageInfo> result = new Dictionary<string, ExportConnectorLanguageInfo>();

            // get the translation sections
            string translations = GetInfString(ScriptName, KEY_LANGUAGES);
            if (!String.IsNullOrEmpty(translations))
            {
                List<string> languageEntries = GetSectionStringValues(translations);

                foreach (string entry in languageEntries)
                {
                    ExportConnectorLanguageInfo inf = new ExportConnectorLanguageInfo();
                    inf.Name = GetInfString(entry, KEY_LANGUAGE_NAME);
                    inf.DisplayName = GetInfString(entry, KEY_DISPLAY_NAME);
                    inf.Description = GetInfString(entry, KEY_LANGUAGE_DESC);
                    inf.CultureInfoName = GetInfString(entry, KEY_LANGUAGE_CULTURE_INFO);

                    result.Add(inf.CultureInfoName, inf);
                }

            }

            return result;
        }

        /// <summary>
        /// Splits the section on the null separators placed between lines. The copy stops one
        /// character short of the returned count, which drops the separator after the last line.
        /// For example, "a=1\0b=2\0" with a count of 8 gives ["a=1", "b=2"]. A count of 0 gives one
        /// empty string.
        /// </summary>
        private List<string> GetSectionStringValues(string section)
        {
            StringBuilder result = new StringBuilder();

            // Unmanaged buffer of MAX_STRING_SIZE bytes, enough for that many ANSI characters. The
            // finally block frees it even when the read throws.
            IntPtr buffer = Marshal.AllocCoTaskMem(MAX_STRING_SIZE);
            try
            {
                int bufferSize = GetPrivateProfileSection(section, buffer, MAX_STRING_SIZE, m_INFFile);

                for (int i = 0; i < bufferSize - 1; i++)
                {
                    result.Append((char)(Marshal.ReadByte(buffer, i)));
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(buffer);
            }

            return new List<string>(result.ToString().Split('\0'));
        }

        #endregion

    }
}
