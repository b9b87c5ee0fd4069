using System;

namespace Galtarix.VRS.UI.Common.Tools
{
    #region public enum ToolTips

    /// <summary>
    /// Enum defining tooltip persistence setting, whether in diagnostic mode or during development
    /// </summary>
    public enum ToolTips
    {
        /// <summary>
        /// Display when in DiagnosticMode
        /// </summary>
        Introduction,
        /// <summary>
        /// Always
        /// </summary>
        Always,
        /// <summary>
        /// Never
        /// </summary>
        Never
    };

    # endregion
}
