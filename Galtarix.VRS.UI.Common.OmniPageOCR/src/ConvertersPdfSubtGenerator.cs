/*
 * Binds the shared PDF converter generator to the "Converters.Text.PDF" output converter; settings
 * and generation are inherited unchanged.
 */
using System.Threading;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    internal class ConvertersPdfSubtGenerator : PdfConvertersBaseGenerator
    {
        public ConvertersPdfSubtGenerator(int nSid, EngineFileLogger engineLogger, CancellationToken oCancellationToken)
            : base("Converters.Text.PDF", nSid, engineLogger, oCancellationToken)
        {
        }
    }
}
