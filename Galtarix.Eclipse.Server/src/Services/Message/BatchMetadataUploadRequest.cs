/*
 * Describes a batch metadata upload: the inherited stream body carries the file content, while
 * connection, job, batch path, metadata type and transaction travel as SOAP headers beside it.
 */
using System.ServiceModel;

using Galtarix.Eclipse.DataContract;

namespace Galtarix.Eclipse.Server.Services.Message
{
    /// <summary>
    /// WCF message to support Batch Metadata upload files.
    /// </summary>
    [MessageContract(IsWrapped = true)]
    public class BatchMetadataUploadRequest : RemoteStream
    {
        [MessageHeader]
        public string ConnectionID;

        [MessageHeader]
        public string JobName;

        [MessageHeader]
        public string BatchPath;

        [MessageHeader]
        public int MetaDataType;

		[MessageHeader]
        public TransactionInfo Transaction;
	}
}
