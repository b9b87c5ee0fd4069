/*
 * Declares an exporter that builds a header for a whole IBatch into a named output file, under a
 * settable ReleaseMode.
 */
using System.Collections.Generic;
using System.IO;

namespace Galtarix.Eclipse.Base
{
    public interface IBatchHeaderGenerator: IExporter
    {
        ReleaseMode WorkingMode { get; set;}
        bool IsSupported(ReleaseMode mode);

        void SerializeSample(IDictionary<string, string> releaseData, Stream output);
        void CreateHeader(IBatch batch, IDictionary<string, string> releaseData, string outputFileName);
    }
}
