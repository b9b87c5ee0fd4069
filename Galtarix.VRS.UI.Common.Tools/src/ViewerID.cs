using System;

namespace Galtarix.VRS.UI.Common.Tools
{
    #region public enum ViewerID

    /// <summary>
    /// Enum defining image viewer ID's
    /// </summary>
    public enum ViewerID
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Job list viewer
        /// </summary>
        BatchesList,
        /// <summary>
        /// Key form image viewer
        /// </summary>
        KeyFormImage,
        /// <summary>
        /// Single image viewer
        /// </summary>
        SingleImage,
        /// <summary>
        /// Dual image viewer
        /// </summary>
        DualImage,
        /// <summary>
        /// Job thumbnail viewer 
        /// </summary>
        BatchThumbnail,
        /// <summary>
        /// Ribbonbar
        /// </summary>
        Ribbonbar
    }

    # endregion
}
