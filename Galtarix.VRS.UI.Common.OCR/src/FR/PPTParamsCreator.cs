/*
 * Supplies PowerPoint export settings and matching page analysis settings by overriding two
 * members of GenericParamsCreator. Export keeps lines and saves color and gray pictures as PNG
 * with resolution -1. Page analysis starts from the base creator's object and turns off text
 * extraction mode. Both methods release their COM object if a later step throws and then rethrow,
 * so a returned object has every setting applied.
 */
using System.Runtime.InteropServices;

namespace Galtarix.VRS.UI.Common.OCR.FR 
{
	internal class PPTParamsCreator : GenericParamsCreator
	{
    public override object CreateExportParamsForDocument(FREngine.IEngine engine)
	  {
			FREngine.PPTExportParams pptExportParams = null;
      try
      {
        pptExportParams = engine.CreatePPTExportParams();

        pptExportParams.KeepLines = true;
        pptExportParams.PictureExportParams.ColorPictureFormats = (int)(FREngine.PictureFormatEnum.PF_PNG);
        pptExportParams.PictureExportParams.GrayPictureFormats = (int)FREngine.PictureFormatEnum.PF_PNG;
        pptExportParams.PictureExportParams.Resolution = -1;
        pptExportParams.PictureExportParams.JpegQuality = 100;
      }
      catch
      {
        if (pptExportParams != null)
          Marshal.ReleaseComObject(pptExportParams);
        throw;
      }

			return pptExportParams;
	  }

    /// <summary>
    /// The base object is created first and then adjusted. If setting the property throws, the
    /// object returned by the base is released here rather than leaked.
    /// </summary>
    protected override FREngine.PageAnalysisParams CreatePageAnalysisParams(FREngine.IEngine engine)
    {
      FREngine.PageAnalysisParams pageAnalysisParams = null;
      try
      {
        pageAnalysisParams = base.CreatePageAnalysisParams(engine);
        //Do not extract text
        pageAnalysisParams.EnableTextExtractionMode = false;
      }
      catch
      {
        if (pageAnalysisParams != null)
          Marshal.ReleaseComObject(pageAnalysisParams);
        throw;
      }
      return pageAnalysisParams;
    }
	}
}
