namespace Galtarix.Eclipse.EclipseStorage
{
    using System.IO;
    using System.ServiceModel;

    /// <summary>
    /// A stream sent by the server (the client twin of the server's Message.RemoteStream): its
    /// length travels as a header, the data as the only body member. Shared by the clients of
    /// every service.
    /// </summary>
    [MessageContract(WrapperName = "RemoteStream", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class RemoteStream
    {
        [MessageHeader(Namespace = "http://tempuri.org/")]
        public long Length;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public Stream DataStream;
    }
}
