using System.Drawing;
using System.Drawing.Drawing2D;
using DevExpress.Skins;
using DevExpress.LookAndFeel;

namespace Galtarix.VRS.UI.Common.ImagesViewers
{
    /// <summary>
    /// Theme for SingleImageViewer control.
    /// </summary>
    public class SingleImageViewerTheme
    {
        /// <summary>
        /// The back color for the control.
        /// </summary>
        public Color SingleViewerBackColor { get; set; }
         
        /// <summary>
        /// The back color for the scroll bar.
        /// </summary>
        public Color ViewerScrollBarBackColor { get; set; }

        /// <summary>
        /// The font for the title.
        /// </summary>
        public Font SingleViewerCaptionFont { get; set; }

        /// <summary>
        /// The fore color for the title.
        /// </summary>
        public Color SingleViewerCaptionForeColor { get; set; }

        /// <summary>
        /// Like every colour here, this stays Color.Empty until assigned, since the class sets no
        /// defaults.
        /// </summary>
        public Color SingleViewerActiveTitleBackColor { get; set; }

        public Color SingleViewerActiveTitleBackColorGradient { get; set; }

        /// <summary>
        /// The title colour when the viewer is not active.
        /// </summary>
        public Color SingleViewerTitleBackColor { get; set; }

        public Color InactiveBackColorGradient { get; set; }

        /// <summary>
        /// The second colour of the inactive title gradient.
        /// </summary>
        public Color SingleViewerTitleBackColorGradient { get; set; }

        /// <summary>
        /// Unless set, this is Horizontal, the enum's zero value, so gradients run left to right by
        /// default.
        /// </summary>
        public LinearGradientMode SingleViewerGradientMode { get; set; }
    }
}
