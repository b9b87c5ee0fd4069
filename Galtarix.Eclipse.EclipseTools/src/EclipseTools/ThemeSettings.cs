/*
 * Holds the colours and fonts that the drawing code reads for document titles, pages, previews,
 * the single viewer and the thumbnail viewer. Every colour property starts from the static
 * ThemeColor mapping of a DevExColors role to a SystemColors value, and every font starts as
 * SystemFonts.DefaultFont. A theme then overwrites single properties through their setters.
 * GetColor exposes the same role mapping and reads none of the properties, so it is not affected
 * by what a theme has set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// Colours and fonts of the current theme, read by the viewers and the main form. Each colour
    /// starts from the theme colour of the same role (see GetColor).
    /// </summary>
    public class ThemeSettings
    {
        /// <summary>
        /// Starts as an empty string rather than null, so callers can show or compare the name
        /// without a null check.
        /// </summary>
        public string Name { get; set; } = String.Empty;

        public Font SystemFont { get; set; } = SystemFonts.DefaultFont;

        /// <summary>
        /// Property initializers run for each new instance and cannot call instance members, which
        /// is why they go through the static ThemeColor and not through GetColor.
        /// </summary>
        public Color ActiveDocumentBackColor { get; set; } = ThemeColor(DevExColors.Info);
        public Color DocumentBackColor { get; set; } = ThemeColor(DevExColors.Window);
        public Font DocumentCaptionFont { get; set; } = SystemFonts.DefaultFont;
        public Color DocumentCaptionForeColor { get; set; } = ThemeColor(DevExColors.ControlText);
        public Color DocumentTitleBackColor { get; set; } = ThemeColor(DevExColors.Control);
        /// <summary>
        /// Paired with DocumentTitleBackColor as the second colour of the title gradient; by
        /// default the pair runs from the Control role to the Window role.
        /// </summary>
        public Color DocumentTitleBackColorGradient { get; set; } = ThemeColor(DevExColors.Window);
        public Color LassoColor { get; set; } = ThemeColor(DevExColors.Highlight);
        public Font PageNumberCaptionFont { get; set; } = SystemFonts.DefaultFont;
        public Color PageBoundaryColor { get; set; } = ThemeColor(DevExColors.ControlText);
        public Color PageShadowColor { get; set; } = ThemeColor(DevExColors.DisabledText);
        public Color PageNumberCaptionForeColor { get; set; } = ThemeColor(DevExColors.ControlText);
        public Color PageNumberCaptionForeColorInActiveDoc { get; set; } = ThemeColor(DevExColors.InfoText);
        public Font PreviewDescriptionFont { get; set; } = SystemFonts.DefaultFont;
        public Font PreviewPageNumberFont { get; set; } = SystemFonts.DefaultFont;
        public Font PreviewTextFont { get; set; } = SystemFonts.DefaultFont;
        public Color PreviewDescriptionForeColor { get; set; } = ThemeColor(DevExColors.ControlText);
        public Color PreviewPageNumberForeColor { get; set; } = ThemeColor(DevExColors.ControlText);
        public Color PreviewTextForeColor { get; set; } = ThemeColor(DevExColors.ControlText);
        public Color PreviewTitleBackColor { get; set; } = ThemeColor(DevExColors.Control);
        public Color PreviewTitleBackColorGradient { get; set; } = ThemeColor(DevExColors.Window);
        public Color PreviewActiveTitleBackColor { get; set; } = ThemeColor(DevExColors.Highlight);
        public Color PreviewActiveTitleBackColorGradient { get; set; } = ThemeColor(DevExColors.Window);
        public Color SelectedDocumentCaptionForeColor { get; set; } = ThemeColor(DevExColors.HighlightText);
        public Color SelectedDocumentTitleBackColor { get; set; } = ThemeColor(DevExColors.Highlight);
        /// <summary>
        /// Both colours of the selected title start at Highlight, so a gradient drawn between them
        /// is a flat fill until a theme changes one of them.
        /// </summary>
        public Color SelectedDocumentTitleBackColorGradient { get; set; } = ThemeColor(DevExColors.Highlight);
        public Color SelectionColor { get; set; } = ThemeColor(DevExColors.Highlight);
        public Color SingleViewerBackColor { get; set; } = ThemeColor(DevExColors.DisabledControl);
        public Font SingleViewerCaptionFont { get; set; } = SystemFonts.DefaultFont;
        public Color SingleViewerCaptionForeColor { get; set; } = ThemeColor(DevExColors.ControlText);
        /// <summary>
        /// Vertical is the System.Drawing mode in which the gradient runs from top to bottom.
        /// </summary>
        public LinearGradientMode SingleViewerGradientMode { get; set; } = LinearGradientMode.Vertical;
        public Color SingleViewerTitleBackColor { get; set; } = ThemeColor(DevExColors.Control);
        public Color SingleViewerTitleBackColorGradient { get; set; } = ThemeColor(DevExColors.Window);
        public Color SingleViewerActiveTitleBackColor { get; set; } = ThemeColor(DevExColors.Highlight);
        public Color SingleViewerActiveTitleBackColorGradient { get; set; } = ThemeColor(DevExColors.Window);
        public Color ThumbnailViewerBackColor { get; set; } = ThemeColor(DevExColors.Window);
        public Color ViewerScrollBarBackColor { get; set; } = ThemeColor(DevExColors.Control);

        /// <summary>
        /// The colour that the theme gives to a role; None has no colour and gives Color.Empty.
        /// </summary>
        public Color GetColor(DevExColors devExColors)
        {
            // Goes straight to the static mapping, so after a theme sets LassoColor to red,
            // GetColor(DevExColors.Highlight) still returns SystemColors.Highlight.
            return ThemeColor(devExColors);
        }

        private static Color ThemeColor(DevExColors devExColors)
        {
            switch (devExColors)
            {
                case DevExColors.Control: return SystemColors.Control;
                case DevExColors.ControlText: return SystemColors.ControlText;
                // DisabledControl maps to ControlLight, and DisabledText below maps to GrayText.
                case DevExColors.DisabledControl: return SystemColors.ControlLight;
                case DevExColors.DisabledText: return SystemColors.GrayText;
                case DevExColors.HideSelection: return SystemColors.ControlDark;
                case DevExColors.Highlight: return SystemColors.Highlight;
                case DevExColors.HighlightText: return SystemColors.HighlightText;
                case DevExColors.Info: return SystemColors.Info;
                case DevExColors.InfoText: return SystemColors.InfoText;
                case DevExColors.Menu: return SystemColors.Menu;
                case DevExColors.MenuText: return SystemColors.MenuText;
                // ReadOnly shares SystemColors.Control with the Control role, so the two roles
                // look the same by default.
                case DevExColors.ReadOnly: return SystemColors.Control;
                case DevExColors.Window: return SystemColors.Window;
                case DevExColors.WindowText: return SystemColors.WindowText;
                // Every value that is not listed above, None included, lands here; Color.Empty has
                // alpha 0 and IsEmpty set, so callers can test for it.
                default: return Color.Empty;
            }
        }
    }
}
