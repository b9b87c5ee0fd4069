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
        Fatal = 4
    }
}
