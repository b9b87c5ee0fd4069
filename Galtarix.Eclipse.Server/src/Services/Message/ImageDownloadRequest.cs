/*
 * Carries an image download's parameters as message headers, which the image service checks before
 * it opens the image stream.
 */
using System.ServiceModel;

namespace Galtarix.Eclipse.Server.Services.Message
{
    [MessageContract(IsWrapped = true)]
    public class ImageDownloadRequest
    {
        [MessageHeader]
        public string ConnectionID;
        [MessageHeader]
        public string JobName;
        [MessageHeader]
        public string BatchPath;
        [MessageHeader]
        public string ImageName;
        /// <summary>
        /// Cast to PageMetaData to choose which page metadata type is read.
        /// </summary>
        [MessageHeader]
        public int MetaDataType;
    }
}
