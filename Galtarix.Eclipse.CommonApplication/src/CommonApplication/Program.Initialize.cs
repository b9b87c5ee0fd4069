using System;
using System.Windows.Forms;

using Galtarix.VRS.UI.Common.Tools;
using Galtarix.VRS.UI.Common.OEMBase;

using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseTools;

namespace Galtarix.Eclipse.CommonApplication
{
    static partial class Program
    {
        /// <summary>
        /// Prepares what Main needs before the main window: the branding, the app data paths, the log,
        /// the application settings and their theme, and the handlers of unhandled exceptions and of
        /// idle time. Any failure is raised as an EclipseCommonException, which Main shows.
        /// </summary>
        static void Initialize()
        {
            try
            {
                // ExpressResources, created first in Main, made itself the instance.
                sm_OEMResourceManager = OEMResourceManager.GetInstance();

                CalcAppDataPaths();

                sm_LogManager = LogManager.GetInstance();
                sm_LogManager.Initialize(sm_OEMResourceManager.ApplicationName, sm_strAppDataPath, LogLevel2.Application);

                LoadAppSettings();
                sm_LogManager.LogLevel = sm_AppSettingsManager.LogLevel;

                // The main form takes ThemesManager.CurrentTheme, so the saved theme is loaded first.
                ThemesManager.GetInstance().LoadTheme(sm_AppSettingsManager.ThemeName);

                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Application_ThreadException);
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
                Application.Idle += new EventHandler(Application_Idle);
            }
            catch (EclipseCommonException)
            {
                throw;
            }
            catch (Exception exp)
            {
                throw new EclipseCommonException((int)GeneralExceptionEnum.GeneralException, exp.Message);
            }
        }
    }
}
