/*
 * Declares the identity, description and stream-persisted settings that every exporter kind
 * shares, plus Setup from string release data.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Galtarix.Eclipse.Base
{
	public interface IExporter
	{
		Guid Id { get;}
		string Name { get;}
		string Description { get;}
		string DefaultExtension { get;}
		void SerializeSettings (Stream output);
	    void DeserializeSettings (Stream input);
	    void Setup(IDictionary<string, string> releaseData);
	    bool IsCustomizable { get; }
	}

    public interface IExporterEx : IExporter
    {
        /// <summary>
        /// Overload of Setup that also receives the list of documents.
        /// </summary>
        void Setup(IDictionary<string, string> releaseData, List<IDocument> documents  );
    }
}
