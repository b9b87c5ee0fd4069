namespace Galtarix.Eclipse.CommonException
{
    /// <summary>
    /// Error ID 368 to 383 are reserved for Scan Management component
    /// </summary>
    public enum ScanManagementExceptionEnum : int
    {
        // Galtarix Capture.Net faces with error 368.
        // We do not bother to change the effective range.
        SetScanSetingsException = 368,
        /// <summary>
        /// Value 369.
        /// </summary>
        SettingValueIsNotCapable,

        // Names the map and the callers use for the errors above.
        MustProvideLoginException = SetScanSetingsException,
        SCAN_MANAGEMENT_INVALIDARGUMENT = SetScanSetingsException,
        SettingValueIsNotCapablelException = SettingValueIsNotCapable,
    }
}
