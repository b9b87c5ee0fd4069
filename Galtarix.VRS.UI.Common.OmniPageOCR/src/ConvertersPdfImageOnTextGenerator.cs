/*
 * Binds the shared PDF converter generator to the "Converters.Text.PDFImageOnText" output
 * converter; all settings and generation come from the base class.
 */
using System.Threading;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    internal class ConvertersPdfImageOnTextGenerator : PdfConvertersBaseGenerator
    {
        public ConvertersPdfImageOnTextGenerator(int nSid, EngineFileLogger engineLogger, CancellationToken oCancellationToken)
            : base("Converters.Text.PDFImageOnText", nSid, engineLogger, oCancellationToken)
        {

        }
    }
}
