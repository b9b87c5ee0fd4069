/*
 * Builds RTF export parameters from the engine that keep lines, pages, text color and portrait
 * orientation, with no background color and PNG pictures at resolution 150. If any property
 * assignment throws, the partly built COM object is released before the exception is rethrown. On
 * success the caller receives the object and is responsible for releasing it.
 */
using System.Runtime.InteropServices;

namespace Galtarix.VRS.UI.Common.OCR.FR 
{
	internal class DOCParamsCreator : GenericParamsCreator
	{
    public override object CreateExportParamsForDocument(FREngine.IEngine engine)
	  {
      FREngine.RTFExportParams docExportParams = null;
      try
      {
        docExportParams = engine.CreateRTFExportParams();

        docExportParams.KeepLines = true;
        docExportParams.KeepPages = true;
        docExportParams.PageSynthesisMode = FREngine.RTFPageSynthesisModeEnum.REFPSM_WORD;
        docExportParams.PageOrientation = FREngine.PageOrientationEnum.POE_PORTRAIT;
        docExportParams.KeepTextColor = true;
        docExportParams.BackgroundColorMode = FREngine.BackgroundColorModeEnum.BCM_NONE;

        docExportParams.PictureExportParams.ColorPictureFormats = (int)FREngine.PictureFormatEnum.PF_PNG;
        docExportParams.PictureExportParams.GrayPictureFormats = (int)FREngine.PictureFormatEnum.PF_PNG;
        docExportParams.PictureExportParams.JpegQuality = 100;
        docExportParams.PictureExportParams.Resolution = 150;
      }
      catch
      {
        // The null check covers a failure inside CreateRTFExportParams itself, when there is no
        // object to release.
        if (docExportParams != null)
          Marshal.ReleaseComObject(docExportParams);
        throw;
      }

			return docExportParams;
	  }
	}
}
