/*
 * Event arguments for batch callbacks that can be sent as data contracts. Each one carries the
 * batch header involved and the connection ID of the sender, which may be null.
 */
using System;
using System.Runtime.Serialization;

namespace Galtarix.Eclipse.DataContract
{
    [DataContract()]
    public class BatchCallBackArgs : EventArgs
    {
        public BatchCallBackArgs()
        {
        }

        public BatchCallBackArgs(string senderConnectionID, BatchHeader batch)
        {
            this.Batch = batch;
            this.ConnectionID = senderConnectionID; // can be null
        }

        [DataMember()]
        public string ConnectionID;

        [DataMember()]
        public BatchHeader Batch;
    }

    [DataContract()]
    public class BatchRenamedCallBackArgs : BatchCallBackArgs
    {
        /// <summary>
        /// For a rename, Batch holds the new header and OldBatch holds the previous one, so a
        /// handler can match the old name to the new.
        /// </summary>
        public BatchRenamedCallBackArgs(string senderConnectionID, BatchHeader oldBatch, BatchHeader newBatch)
        {
           this.Batch = newBatch;
           this.OldBatch = oldBatch;
           this.ConnectionID = senderConnectionID; // can be null
        }

        [DataMember()]
        public BatchHeader OldBatch;
    }
}
