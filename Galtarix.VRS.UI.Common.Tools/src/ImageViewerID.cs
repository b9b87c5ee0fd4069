using System;

namespace Galtarix.VRS.UI.Common.Tools
{
    #region public enum ImageViewerID

    /// <summary>
    /// Enum defining image viewer ID's
    /// </summary>
    public enum ImageViewerID
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Job thumbnail viewer 
        /// </summary>
        BatchThumbnail,
        /// <summary>
        /// Compact Job thumbnail viewer 
        /// </summary>
        CompactBatchThumbnail,
        /// <summary>
        /// Single image viewer
        /// </summary>
        SingleImage,
        /// <summary>
        /// Dual image viewer
        /// </summary>
        DualImage,
        /// <summary>
        /// File structure viewer
        /// </summary>
        FileStructureViewer
    }
    # endregion
}
