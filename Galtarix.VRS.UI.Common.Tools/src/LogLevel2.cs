namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// Enum defining log levels
    /// </summary>
    public enum LogLevel2
    {
        /// <summary>
        /// Debug
        /// </summary>
        Debug = 0,
        /// <summary>
        /// Warning
        /// </summary>
        Warning = 1,
        /// <summary>
        /// Error
        /// </summary>
        Error = 2,
        /// <summary>
        /// Application
        /// </summary>
        Application = 3,
        /// <summary>
        /// Fatal
        /// </summary>
        Fatal = 4,
        /// <summary>
        /// Above every level: as the level of a LogManager, nothing is written.
        /// </summary>
        LogNone = 5,

        // The names the parts log under, as second names of the levels above.
        DEBUG = Debug, LOGLEVEL_DEBUG = Debug, DEBUG_1 = Debug, VERBOSE = Debug, Fine = Debug, all = Debug, DebugLogging = Debug,
        Warn = Warning, LogLevelWarning = Warning, MinorError = Warning,
        error = Error, ERROR = Error, LogLevelError = Error, Exceptions = Error, Exception = Error, LogLevelCommonException = Error,
        ErrorLogging = Error, eLevel1 = Error,
        Info = Application, INFO = Application, INFORM = Application, Information = Application, LOGLEVEL_INFO = Application,
        LOG_INFORMATION = Application, MODULE_INFO = Application, Normal = Application, LogGeneral = Application,
        critical = Fatal, Critical = Fatal, CriticalError = Fatal, SERIOUS = Fatal, SevereLogging = Fatal
    }
}
