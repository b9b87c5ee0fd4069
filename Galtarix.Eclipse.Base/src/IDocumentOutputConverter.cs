/*
 * Declares an exporter that converts one IDocument into a named output file.
 */
namespace Galtarix.Eclipse.Base
{
    public interface IDocumentOutputConverter:IExporter
    {
        void Convert(IDocument doc, string outputFileName);
    }
}
