/*
 * Checks how Utilities.SetPDFSettings maps export settings onto the shared engine. The isPDF flag
 * picks the format and whether PDF/A compliance applies, while the picture compression is mapped
 * in both cases.
 */
using Galtarix.VRS.UI.Common.IOCR;
using Galtarix.VRS.UI.Common.OCR;
using Galtarix.VRS.UI.Common.PDFSettings;
using Xunit;

public class PDFSettingsTests
{
	// Plain PDF never claims PDF/A compliance; PDF/A takes the level chosen in the settings.
	[Theory]
	[InlineData(true, FileExportFormatType.PDF, ComplianceModeEnum.PCM_None)]
	[InlineData(false, FileExportFormatType.PDFA, ComplianceModeEnum.PCM_Pdfa_1b)]
	public void EngineGetsTheFormatAndComplianceOfTheExport(bool isPDF, FileExportFormatType format, ComplianceModeEnum compliance)
	{
		IOCREngine engine = OCREngineLoader.GetInstance().GetOCREngine();
		// The shared engine may come without settings, and SetPDFSettings writes into them.
		if (engine.Settings == null)
			engine.Settings = new DocumentProperties();
		var settings = new PDFExportSettings { PDFACompliance = ComplianceModeEnum.PCM_Pdfa_1b, PictureFormat = PDFPictureCompressionFormat.JPEG2000 };

		Utilities.SetPDFSettings(settings, isPDF, engine);

		Assert.Equal(format, engine.Format);
		Assert.Equal(compliance, engine.Settings.Compliance);
		// JPEG2000 maps to CPF_J2K whichever format is chosen.
		Assert.Equal(ColorPictureFormatsEnum.CPF_J2K, engine.Settings.ColorPictureFormat);
	}
}
