using System;

namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// Enum defining image viewer parameters
    /// </summary>
    public enum ViewParameters
    {
        /// <summary>
        /// Names the fit or scale value stored for an image view, including its offset.
        /// </summary>
        None,
        FullSize,
        PageFit,
        WidthFit,
        HeightFit,
        ZoomScale,
        Offset
    };
}
