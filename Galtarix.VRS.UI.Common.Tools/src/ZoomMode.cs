using System;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Tools
{
    #region public enum ZoomMode

    /// <summary>
    /// Enum defining zoom mode operations
    /// </summary>
    public enum ZoomMode
    {
        /// <summary>
        /// ZoomMode not available
        /// </summary>
        NotAvailable,
        /// <summary>
        /// ZoomMode FullSize
        /// </summary>
        FullSize,
        /// <summary>
        /// ZoomMode PageFit
        /// </summary>
        PageFit,
        /// <summary>
        /// ZoomMode HorizontalFit
        /// </summary>
        HorizontalFit,
        /// <summary>
        /// ZoomMode VerticalFit
        /// </summary>
        VerticalFit,
        /// <summary>
        /// ZoomMode UseZoomScale
        /// </summary>
        UseZoomScale,

        // The names the image viewers use.
        ZoomModeNone = NotAvailable,
        ZoomModeNoResize = FullSize,
        ZoomModeFitPageToWindow = PageFit,
        ZoomModeFitWidth = HorizontalFit,
        ZoomModeFitHeight = VerticalFit,
        ZoomModeUserZoomScale = UseZoomScale
    };

    # endregion

}
