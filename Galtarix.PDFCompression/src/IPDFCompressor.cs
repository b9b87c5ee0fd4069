using System;
using System.Runtime.InteropServices;
using System.IO;

using Datalogics;

namespace Galtarix.PDFCompression
{
    [Guid("D37A783C-95A0-4704-8E49-E28475F53F2A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IPDFCompressor
    {
        /// <summary>
        /// Returns a settings object with the defaults from PDFCompressionSettings, so callers can
        /// change only the values they care about before passing it to CompressPDF.
        /// </summary>
        IPDFCompressionSettings CreatePDFCompressionSettings();
        /// <summary>
        /// This function returns the number of pages that are in the output pdf or where the processing stopped.
        /// -1 means something worked terribly wrong
        /// </summary>
        int CompressPDF(string strSourcePDFPath, string strDestPDFPath, IPDFCompressionSettings oPDFCompressionSettings);
        /// <summary>
        /// Second overload of the same name; COM does not support overloading, so COM clients see
        /// only one of these under the plain name.
        /// </summary>
        int CompressPDF(MemoryStream oSourceStream, MemoryStream oDestStream, IPDFCompressionSettings oPDFCompressionSettings);
        /// <summary>
        /// Exposed as an interface member so COM callers, which cannot use a using block, can
        /// release the native PDF resources explicitly.
        /// </summary>
        void Dispose();
        /// <summary>
        /// Creates a PDFManipulator.
        /// The caller is responsible for making sure that only one PDFManipulator exists per PDFCompressor.
        /// </summary>
        IPDFManipulator CreatePDFManipulator();
    }
}
