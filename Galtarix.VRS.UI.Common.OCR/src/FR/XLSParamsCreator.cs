/*
 * Spreadsheet-export variant of GenericParamsCreator that turns off separator-only table splitting
 * and asks the engine to convert strings to numbers while keeping formatting and non-table
 * content. Each override builds engine COM objects inside a try block. If any step throws, the
 * partly built object is released with Marshal.ReleaseComObject and the exception is rethrown, so
 * the caller receives either a fully configured object or an exception.
 */
using System.Runtime.InteropServices;
namespace Galtarix.VRS.UI.Common.OCR.FR
{
    class XLSParamsCreator : GenericParamsCreator
    {
        public override FREngine.PageProcessingParams CreatePageProcessingParams(FREngine.IEngine engine,
                    bool bZonalOCR,
                    ref FREngine.PageAnalysisParams oPAP,
                    ref FREngine.RecognizerParams oRP,
                    ref FREngine.SynthesisParamsForPage oPSP,
                    ref FREngine.ObjectsExtractionParams oOEP,
                    ref FREngine.TableAnalysisParams oTAP,
                    ref FREngine.TextLanguage textlanguage)
        {
            FREngine.PageProcessingParams oPPP = null;
            try
            {

                // After the base call, oTAP, which may be null, is set to split tables by more
                // than separators and is then attached to the page analysis params, replacing
                // whatever table params were there.
                oPPP = base.CreatePageProcessingParams(engine, bZonalOCR, ref oPAP, ref oRP, ref oPSP, ref oOEP, ref oTAP, ref textlanguage);

                if (oTAP != null)
                    oTAP.SplitOnlyBySeparators = false;

                oPPP.PageAnalysisParams.TableAnalysisParams = oTAP;
            }

            catch
            {
                // Release drops this wrapper's COM reference so a failed build does not keep the
                // engine object alive; the bare throw keeps the original stack trace.
                if (oPPP != null)
                    Marshal.ReleaseComObject(oPPP);

                throw;
            }
            return oPPP;
        }

        public override object CreateExportParamsForDocument(FREngine.IEngine engine)
        {
            FREngine.XLExportParams exportParams = null;
            try
            {
                exportParams = engine.CreateXLExportParams();

                // Numeric-looking cell text becomes numbers, formatting is kept, and text outside
                // tables is exported too.
                exportParams.ConvertStringsToNumbers = true;
                exportParams.RemoveFormatting = false;
                exportParams.TablesOnly = false;
            }
            catch
            {
                if (exportParams != null)
                    Marshal.ReleaseComObject(exportParams);

                throw;

            }

            return exportParams;

        }
        public override FREngine.SynthesisParamsForPage CreateSynthesisParamsForPage(FREngine.IEngine engine, bool bZonalOCR)
        {

            FREngine.SynthesisParamsForPage synthesisPrms = null;

            try
            {

                synthesisPrms = base.CreateSynthesisParamsForPage(engine, bZonalOCR);
            }

            catch
            {
                if (synthesisPrms != null)
                    Marshal.ReleaseComObject(synthesisPrms);

                throw;
            }

            return synthesisPrms;
        }
        protected override FREngine.TableAnalysisParams CreateTableAnalysisParams(FREngine.IEngine engine)
        {
            FREngine.TableAnalysisParams oTAP = null;
            try
            {
                oTAP = engine.CreateTableAnalysisParams();
                oTAP.SplitOnlyBySeparators = false;
            }

            catch
            {
                if (oTAP != null)
                    Marshal.ReleaseComObject(oTAP);

                throw;
            }

            return oTAP;
        }
    }
}
