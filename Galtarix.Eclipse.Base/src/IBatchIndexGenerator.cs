/*
 * Declares a staged batch index exporter: StartIndex returns an opaque handle, AppendIndex takes
 * one document per call, and EndIndex receives that handle with the ReleaseResult.
 */
using System.Collections.Generic;
using System.IO;

namespace Galtarix.Eclipse.Base
{
    public interface IBatchIndexGenerator : IExporter
    {
        ReleaseMode WorkingMode { get; set;}
        bool IsSupported(ReleaseMode mode);

        void SerializeSample(IDictionary<string, string> releaseData, Stream output);
        object StartIndex(IBatch batch, IDictionary<string, string> releaseData, string outputFileName);
        void AppendIndex(IDocument document, string outputFileName);
        void EndIndex(object handle, ReleaseResult result, string outputFileName);
    }
}
