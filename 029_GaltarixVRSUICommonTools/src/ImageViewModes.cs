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
        ClickZone
    };
}
