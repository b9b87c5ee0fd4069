/*
 * Defines a WCF message contract for an image upload, sending each of its fields as a SOAP message
 * header next to any body members that RemoteStream contributes.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class ImageUploadRequest : RemoteStream
    {
        [MessageHeader]
        public string ConnectionID;

        [MessageHeader]
        public string JobName;

        [MessageHeader]
        public string BatchPath;

        [MessageHeader]
        public string ImageName;

        [MessageHeader]
        public int MetaDataType;

        [MessageHeader]
        public bool OverWrite;
    }

}
