/*
 * Picture compression choices for PDF export, each pinned to an explicit number starting at zero.
 */
namespace Galtarix.VRS.UI.Common.PDFSettings
{
    public enum PDFPictureCompressionFormat
    {
        CCITT4 = 0,
        JPEG = 1,
        JPEG2000 = 2
    }
}
