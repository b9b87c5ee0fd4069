/*
 * Static helpers that copy user-chosen PDF export settings onto an OCR engine and onto remote
 * compression settings, and that prepare the output folder. SetPDFSettings picks the output
 * format, the compliance level and the picture encoder for colour, gray and black-and-white
 * images. SetOCRSettings sets the OCR mode flags and rebuilds the language list, reading one flag
 * from the shared application settings singleton. Convert starts from default settings created by
 * the remote object and overwrites their quality fields. No state is kept between calls; each
 * method writes straight into the object passed to it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Galtarix.Eclipse.EclipseTools;
using EvvoNor.IPDFCompressionRemoteObject;
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.OCR;

namespace Galtarix.VRS.UI.Common.PDFSettings
{

	public class Utilities
	{
        /// <summary>
        /// Set the Export PDF Settings
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="isPDF"></param>
        /// <param name="engine"></param>
        public static void SetPDFSettings( PDFExportSettings settings, bool isPDF, IOCREngine engine )
        {
            // Set the output format first,
            // Each format will be assigned a set of default values
            engine.Format = isPDF ? FileExportFormatType.PDF : FileExportFormatType.PDF_A;
            // Plain PDF always gets no compliance mode; only the PDF/A path takes its compliance
            // level from the export settings.
            engine.Settings.Compliance = isPDF ? ComplianceModeEnum.ComplianceModeNone : settings.PDFACompliance;

            // The three colour depths always receive encoders from the same family, chosen by the
            // picture format.
            if ( settings.PictureFormat == PDFPictureCompressionFormat.JPEG2000 )
            {
                engine.Settings.ColorPictureFormat = ColorPictureFormatsEnum.ColorPictureFormatJaiJpeg2000;
                engine.Settings.GrayPictureFormat = GrayPictureFormatsEnum.GrayPictureFormatJaiJpeg2000;
                engine.Settings.BwPictureFormat = BwPictureFormatsEnum.BwPictureFormatJaiJpeg2000;
            }
            else if ( settings.PictureFormat == PDFPictureCompressionFormat.JPEG )
            {
                engine.Settings.ColorPictureFormat = ColorPictureFormatsEnum.ColorPictureFormatJpeg;
                engine.Settings.GrayPictureFormat = GrayPictureFormatsEnum.GrayPictureFormatJpeg;
                engine.Settings.BwPictureFormat = BwPictureFormatsEnum.BwPictureFormatJpeg;
            }
            else if ( settings.PictureFormat == PDFPictureCompressionFormat.CCITT4 )
            {
                // CCITT4 selects the same JPEG encoders as the JPEG branch.
                engine.Settings.ColorPictureFormat = ColorPictureFormatsEnum.ColorPictureFormatJpeg;
                engine.Settings.GrayPictureFormat = GrayPictureFormatsEnum.GrayPictureFormatJpeg;
                engine.Settings.BwPictureFormat = BwPictureFormatsEnum.BwPictureFormatJpeg;
            }
            else
            {
                // Reached by any value outside the three named enum members, since an enum field
                // can hold any integer; such values get Flate encoding.
                engine.Settings.ColorPictureFormat = ColorPictureFormatsEnum.ColorPictureFormatFlate;
                engine.Settings.GrayPictureFormat = GrayPictureFormatsEnum.GrayPictureFormatFlate;
                engine.Settings.BwPictureFormat = BwPictureFormatsEnum.BwPictureFormatFlate;
            }
        }
        /// <summary>
        /// Set the Export OCR Settings
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="engine"></param>
        public static void SetOCRSettings( PDFExportSettings settings, IOCREngine engine )
        {
            OCREngineLoader loader = OCREngineLoader.GetInstance();

            // OCR Settings
            engine.Settings.FastMode = settings.FastMode;
            engine.Settings.ImageOverText = settings.ImageOverText;
            // Clearing first means languages from an earlier call never carry over; with a null or
            // empty selection the list stays empty.
            engine.Settings.Languages.Clear();

            if ( settings.SelectedLanguages != null && settings.SelectedLanguages.Count > 0 )
            {
                foreach ( LanguageSettings lang in settings.SelectedLanguages )
                {
                    OCRLanguage ocrLang = loader.GetLanguage( lang.InternalName );
                    // A selected language whose loaded entry has an empty display name is skipped
                    // rather than added.
                    if ( !String.IsNullOrEmpty( ocrLang.DisplayName ) )
                    {
                        engine.Settings.Languages.Add( ocrLang );
                    }
                }
            }

            // Performance mode follows the same FastMode setting as the speed flag, so the two
            // always match.
            engine.Settings.MaximizePerformance = settings.FastMode;
            // Zonal OCR is always turned off by this method, whatever its earlier value.
            engine.Settings.DoingZonalOCR = false;
            engine.Settings.CorrectSkewByBlackSquaresVertically =
                                AppSettingsManager.GetInstance().CorrectSkewByBlackSquaresVertically;
        }

        /// <summary>
        /// Builds remote compression settings by overwriting the remote object's defaults; fields
        /// not assigned here keep those defaults.
        /// </summary>
        public static PDFCompressionRemoteSettings Convert( IPDFRemoteObject eVRS, PDFExportSettings pdfExportSettings )
        {
            PDFCompressionRemoteSettings settings = eVRS.CreatePDFCompressionDefaultSettings().PDFCompressionRemoteSettings;

            settings.BackgroundQuality = pdfExportSettings.BackgroundQuality;
            // JBIG2 quality and weight are fixed at 0.90 and 1, independent of the export
            // settings; whether JBIG2 is used comes from application settings.
            settings.Jbig2Quality = 0.90;
            settings.Jbig2Weight = 1;
            settings.PictureDetection = pdfExportSettings.DetectPicture;
            settings.PictureQuality = pdfExportSettings.PictureQuality;
            settings.WhiteBalance = pdfExportSettings.SnapToWhite;
            settings.Sensitivity = pdfExportSettings.TextQuality;
            // The export's ImageOverText flag is mapped onto TextUnderImage.
            settings.TextUnderImage = pdfExportSettings.ImageOverText;
            settings.UseJbig2 = AppSettingsManager.GetInstance().SuperCompressionUseJBIG2;

            return settings;
        }

        /// <summary>
        /// Create the output directory, if it does not exist
        /// </summary>
        /// <param name="outputFileName"></param>
        /// <returns></returns>
        public static string CreateOutputDir( string outputFileName )
        {
            // For example, "C:\out\a.pdf" yields "C:\out"; that directory is returned whether it
            // already existed or was just created.
            string outputDir = Path.GetDirectoryName( outputFileName );
            if ( !Directory.Exists( outputDir ) )
            {
                // CreateDirectory also creates any missing parent directories along the path.
                Directory.CreateDirectory( outputDir );
            }

            return outputDir;
        }
	}
}
