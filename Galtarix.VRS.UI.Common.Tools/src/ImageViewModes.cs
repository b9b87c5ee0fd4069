using System;

namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// Enum defining image view modes
    /// </summary>
    public enum ImageViewModes
    {
        /// <summary>
        /// Selects how mouse input on the image is handled.
        /// </summary>
        None,
        Pan,
        ZoomOnRectangle,
        DrawZone,
        ResizeZone,
        ClickZone,
        ZoomIn,
        ZoomOut,
        ZoomOneClick,

        // The names the image viewers use.
        ImageViewModeNone = None,
        ImageViewModePan = Pan,
        ImageViewModeZoomOnRect = ZoomOnRectangle,
        ImageViewModeZoomIn = ZoomIn,
        ImageViewModeZoomOut = ZoomOut,
        ImageViewModeZoomOneClick = ZoomOneClick
    };
}
