/*
 * Declares an exporter that writes an index for one IDocument into a named file, under a settable
 * ReleaseMode.
 */
using System.Collections.Generic;
using System.IO;

namespace Galtarix.Eclipse.Base
{
	public interface IDocumentIndexGenerator: IExporter
	{
		ReleaseMode WorkingMode { get; set;}
		bool IsSupported(ReleaseMode mode);
		void SerializeSample(IDictionary<string, string> releaseData, Stream output);
		void CreateIndex(IDocument document, IDictionary<string, string> releaseData, string outputFileName);
	}
}
