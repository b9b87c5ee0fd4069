/*
 * Holds the editable theme defaults as plain auto-properties. Each colour starts as an
 * EclipseColor built from a DevExColors role, each font starts as SystemFonts.DefaultFont, and the
 * Category attribute sorts the properties into groups when an instance is shown in a PropertyGrid.
 * The initializers run per instance, so every new object starts from the same defaults, and
 * assigning a property on one object does not change another. No setter checks its value, so
 * anything assigned, null included, is stored as given.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// The theme colours and fonts as the look-and-feel property grid edits them. Each colour is
    /// either a theme role (DevExColors) or an explicit colour; ThemesManager copies them into
    /// ThemeSettings.
    /// </summary>
    public class LookAndFeelProperties
    {
        /// <summary>
        /// The Category strings are the group captions of the grid; properties that share a string
        /// are listed together, so changing one string moves that property into another group.
        /// </summary>
        [Category("Document")] public EclipseColor ActiveDocumentBackColor { get; set; } = new EclipseColor(DevExColors.Info);
        [Category("Document")] public EclipseColor DocumentBackColor { get; set; } = new EclipseColor(DevExColors.Window);
        [Category("Document")] public Font DocumentCaptionFont { get; set; } = SystemFonts.DefaultFont;
        [Category("Document")] public EclipseColor DocumentCaptionForeColor { get; set; } = new EclipseColor(DevExColors.ControlText);
        [Category("Document")] public EclipseColor DocumentTitleBackColor { get; set; } = new EclipseColor(DevExColors.Control);
        [Category("Document")] public EclipseColor DocumentTitleBackColorGradient { get; set; } = new EclipseColor(DevExColors.Window);
        [Category("Document")] public EclipseColor SelectedDocumentCaptionForeColor { get; set; } = new EclipseColor(DevExColors.HighlightText);
        [Category("Document")] public EclipseColor SelectedDocumentTitleBackColor { get; set; } = new EclipseColor(DevExColors.Highlight);
        /// <summary>
        /// Defaults to the Highlight role, the same as SelectedDocumentTitleBackColor, while the
        /// unselected title pair defaults to two different roles, Control and Window.
        /// </summary>
        [Category("Document")] public EclipseColor SelectedDocumentTitleBackColorGradient { get; set; } = new EclipseColor(DevExColors.Highlight);
        [Category("Page")] public EclipseColor LassoColor { get; set; } = new EclipseColor(DevExColors.Highlight);
        [Category("Page")] public Font PageNumberCaptionFont { get; set; } = SystemFonts.DefaultFont;
        [Category("Page")] public EclipseColor PageBoundaryColor { get; set; } = new EclipseColor(DevExColors.ControlText);
        [Category("Page")] public EclipseColor PageShadowColor { get; set; } = new EclipseColor(DevExColors.DisabledText);
        [Category("Page")] public EclipseColor PageNumberCaptionForeColor { get; set; } = new EclipseColor(DevExColors.ControlText);
        /// <summary>
        /// Uses the InfoText role, the text role that goes with Info, which is the default of
        /// ActiveDocumentBackColor.
        /// </summary>
        [Category("Page")] public EclipseColor PageNumberCaptionForeColorInActiveDoc { get; set; } = new EclipseColor(DevExColors.InfoText);
        [Category("Page")] public EclipseColor SelectionColor { get; set; } = new EclipseColor(DevExColors.Highlight);
        /// <summary>
        /// The three preview fonts are separate properties, each initialized on its own from
        /// SystemFonts.DefaultFont, so one can be changed without affecting the others.
        /// </summary>
        [Category("Preview")] public Font PreviewDescriptionFont { get; set; } = SystemFonts.DefaultFont;
        [Category("Preview")] public Font PreviewPageNumberFont { get; set; } = SystemFonts.DefaultFont;
        [Category("Preview")] public Font PreviewTextFont { get; set; } = SystemFonts.DefaultFont;
        [Category("Preview")] public EclipseColor PreviewDescriptionForeColor { get; set; } = new EclipseColor(DevExColors.ControlText);
        [Category("Preview")] public EclipseColor PreviewPageNumberForeColor { get; set; } = new EclipseColor(DevExColors.ControlText);
        [Category("Preview")] public EclipseColor PreviewTextForeColor { get; set; } = new EclipseColor(DevExColors.ControlText);
        [Category("Preview")] public EclipseColor PreviewTitleBackColor { get; set; } = new EclipseColor(DevExColors.Control);
        [Category("Preview")] public EclipseColor PreviewTitleBackColorGradient { get; set; } = new EclipseColor(DevExColors.Window);
        [Category("Preview")] public EclipseColor PreviewActiveTitleBackColor { get; set; } = new EclipseColor(DevExColors.Highlight);
        [Category("Preview")] public EclipseColor PreviewActiveTitleBackColorGradient { get; set; } = new EclipseColor(DevExColors.Window);
        /// <summary>
        /// DisabledControl is used only here; every other background in the class starts from
        /// Window, Control, Info or Highlight.
        /// </summary>
        [Category("Single viewer")] public EclipseColor SingleViewerBackColor { get; set; } = new EclipseColor(DevExColors.DisabledControl);
        [Category("Single viewer")] public Font SingleViewerCaptionFont { get; set; } = SystemFonts.DefaultFont;
        [Category("Single viewer")] public EclipseColor SingleViewerCaptionForeColor { get; set; } = new EclipseColor(DevExColors.ControlText);
        /// <summary>
        /// The only gradient direction property in the class, so the gradient colour pairs of the
        /// other groups have no direction setting here; Vertical is the System.Drawing mode that
        /// blends from top to bottom.
        /// </summary>
        [Category("Single viewer")] public LinearGradientMode SingleViewerGradientMode { get; set; } = LinearGradientMode.Vertical;
        [Category("Single viewer")] public EclipseColor SingleViewerTitleBackColor { get; set; } = new EclipseColor(DevExColors.Control);
        [Category("Single viewer")] public EclipseColor SingleViewerTitleBackColorGradient { get; set; } = new EclipseColor(DevExColors.Window);
        [Category("Single viewer")] public EclipseColor SingleViewerActiveTitleBackColor { get; set; } = new EclipseColor(DevExColors.Highlight);
        [Category("Single viewer")] public EclipseColor SingleViewerActiveTitleBackColorGradient { get; set; } = new EclipseColor(DevExColors.Window);
        /// <summary>
        /// ViewerScrollBarBackColor is listed in the Thumbnail viewer group, so the grid shows it
        /// there and not with the Single viewer properties.
        /// </summary>
        [Category("Thumbnail viewer")] public EclipseColor ThumbnailViewerBackColor { get; set; } = new EclipseColor(DevExColors.Window);
        [Category("Thumbnail viewer")] public EclipseColor ViewerScrollBarBackColor { get; set; } = new EclipseColor(DevExColors.Control);
    }
}
