/*
 * Declares an exporter that indexes one IPage into a named file and can serialize a sample to a
 * stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Galtarix.Eclipse.Base
{
    public interface IPageIndexGenerator:IExporter
    {
        void SerializeSample(IDictionary<string, string> releaseData, Stream output);
        void CreateIndex(IPage page, IDictionary<string, string> releaseData, string outputFileName);
    }
}
