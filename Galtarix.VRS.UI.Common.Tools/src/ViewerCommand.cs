using System;

namespace Galtarix.VRS.UI.Common.Tools
{
    /// <summary>
    /// Enum defining ImageViewer commands added in Release 1A/2
    /// </summary>
    public enum ViewerCommand
    {
        /// <summary>
        /// Keep these in step with the Pan and ZoomOnRectangle view modes.
        /// </summary>
        cmdZoomOnRectangle,
        cmdPan
    };
}
