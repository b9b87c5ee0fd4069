/*
 * Base message for streamed transfers: the stream is the only body member, and Length travels as a
 * header the receiver must understand.
 */
using System;
using System.IO;
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class RemoteStream : IDisposable
    {
        [MessageHeader(MustUnderstand = true)]
        public long Length { get; set; }

        [MessageBodyMember]
        public Stream DataStream;

        public void Dispose()
        {
            // Disposing with no stream set does nothing.
            if (null != DataStream)
            { 
                DataStream.Close(); 
            }
        }
    }
}
