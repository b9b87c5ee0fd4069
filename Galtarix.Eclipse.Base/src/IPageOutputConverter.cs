/*
 * Declares an exporter that converts one IPage into a named output file.
 */
namespace Galtarix.Eclipse.Base
{
    public interface IPageOutputConverter:IExporter
    {
        void Convert(IPage page, string outputFileName);
    }
}
