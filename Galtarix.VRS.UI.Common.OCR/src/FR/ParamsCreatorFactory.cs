/*
 * Maps an export format to the parameter creator for it: PDF, PDF/A, PPTX, XLSX and DOCX get
 * dedicated subclasses, and every other format falls back to GenericParamsCreator.
 */
namespace Galtarix.VRS.UI.Common.OCR.FR
{
    class ParamsCreatorFactory
    {
        public static GenericParamsCreator GetParamsCreator(FileExportFormatType oFormat)
        {
            GenericParamsCreator oParamsCreator = null;
            switch (oFormat)
            {
                case FileExportFormatType.PDF:
                    oParamsCreator = new PDFParamsCreator();
                    break;
                case FileExportFormatType.PDFA:
                    oParamsCreator = new PDFAParamsCreator();
                    break;
                case FileExportFormatType.PPTX:
                    oParamsCreator = new PPTParamsCreator();
                    break;
                case FileExportFormatType.XLSX:
                    oParamsCreator = new XLSParamsCreator();
                    break;
                case FileExportFormatType.DOCX:
                    oParamsCreator = new DOCParamsCreator();
                    break;
                default:
                    oParamsCreator = new GenericParamsCreator();
                    break;
            }
            // Each call attaches a fresh DocumentProperties, so every returned creator has
            // non-null Settings that no other creator shares.
            oParamsCreator.Settings = new DocumentProperties();
            return oParamsCreator;
        }
    }
}
