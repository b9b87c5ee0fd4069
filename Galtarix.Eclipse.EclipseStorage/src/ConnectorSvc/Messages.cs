namespace Galtarix.Eclipse.EclipseStorage.ConnectorSvc
{
    using System.IO;
    using System.ServiceModel;

    /// <summary>
    /// Asks for the registered export connectors; the connection ID travels as a header.
    /// </summary>
    [MessageContract(WrapperName = "ConnectorsDownloadRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class ConnectorsDownloadRequest
    {
        [MessageHeader(Namespace = "http://tempuri.org/")]
        public string ConnectionID;
    }

    /// <summary>
    /// Uploads the export connectors list: the values as headers, the list as the body.
    /// </summary>
    [MessageContract(WrapperName = "ConnectorUploadRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class ConnectorUploadRequest
    {
        [MessageHeader(Namespace = "http://tempuri.org/")]
        public string ConnectionID;

        [MessageHeader(Namespace = "http://tempuri.org/")]
        public long Length;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public Stream DataStream;
    }

    /// <summary>
    /// The empty reply of Register.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class RegisterResponse
    {
    }
}
