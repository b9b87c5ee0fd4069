using System;

namespace Galtarix.Eclipse.EclipseTools
{
    #region Export Confirmation Enum
    /// <summary>
    /// Values are explicit so stored or compared numbers stay stable. None marks a viewer with no
    /// recorded choice.
    /// </summary>
    public enum EnumDisableExportConfirmation
    {
        None = 0,//It means this viewer has not been disabled for export confirmation.
        No = 1,
        Yes = 2,
        Error = 3,

        // Names other parts use for the values above.
        Disable = Yes,
        Enable = No
    }
    #endregion
}
