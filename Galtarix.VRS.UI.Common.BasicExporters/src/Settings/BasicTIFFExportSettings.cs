/*
 * Holds one mutable TIFF export choice, a TiffJpegStyle value that defaults to KFClassic and is
 * set without any checks.
 */
namespace Galtarix.VRS.UI.Common.BasicExporters.Settings
{
    public class BasicTIFFExportSettings
    {
        private TiffJpegStyle m_TiffImageFormat = TiffJpegStyle.KFClassic;

        public TiffJpegStyle TiffImageFormat
        {
            get { return m_TiffImageFormat; }
            set { m_TiffImageFormat = value; }
        }
    }
}
