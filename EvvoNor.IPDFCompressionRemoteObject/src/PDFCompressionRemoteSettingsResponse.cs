/*
 * Carries compression settings along with the inherited page count, error code and message fields.
 */
using System;

namespace EvvoNor.IPDFCompressionRemoteObject
{
    [Serializable()]
    public class PDFCompressionRemoteSettingsResponse : PDFRemoteObjectResponse
    {
        public PDFCompressionRemoteSettings PDFCompressionRemoteSettings { get; set; }

    }
}
