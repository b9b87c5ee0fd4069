namespace Galtarix.Eclipse.EclipseStorage.ProfileSvc
{
    using System.IO;
    using System.ServiceModel;

    /// <summary>
    /// Uploads a scanner's capabilities: the values as headers, the capabilities as the body.
    /// </summary>
    [MessageContract(WrapperName = "ScannerCapsMetadataUploadRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class ScannerCapsMetadataUploadRequest
    {
        [MessageHeader(Namespace = "http://tempuri.org/")]
        public string ConnectionID;

        [MessageHeader(Namespace = "http://tempuri.org/")]
        public long Length;

        [MessageHeader(Namespace = "http://tempuri.org/")]
        public string ScanProfilePath;

        [MessageHeader(Namespace = "http://tempuri.org/")]
        public string ScannerName;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public Stream DataStream;
    }

    /// <summary>
    /// The empty replies of the profile uploads.
    /// </summary>
    [MessageContract(IsWrapped = false)]
    public class SaveScanProfileResponse
    {
    }

    [MessageContract(IsWrapped = false)]
    public class CreateScannerCapabilitiesResponse
    {
    }
}
