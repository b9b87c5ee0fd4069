/*
 * Represents a batch status that is either free text or a BatchStatusCode number stored as a
 * decimal string, with an optional FaultData for failures. It round-trips through the toolkit
 * serializer and data contracts. Message turns a code into a localized resource string and appends
 * the fault text for a failed export.
 */
using System;
using System.Runtime.Serialization;
using Galtarix.Eclipse.DataContract.Properties;
using Galtarix.Eclipse.Toolkit;

namespace Galtarix.Eclipse.DataContract
{
    [DataContract()]
    public class BatchStatus : ISerialize, IEquatable<BatchStatus>
    {
        #region ISerialize members
        int ISerialize.ClassVersion
        {
            get
            {
                return 1; // current class version
            }
        }
        void ISerialize.Serialize(Serializer serializer)
        {
            serializer.Write("Status", Status);
            serializer.Write("Type", StatusType);
            serializer.Write("Fault", Fault);
        }
        void ISerialize.Deserialize(Deserializer deserializer, int classVersion)
        {
            Status = deserializer.Read<string>("Status");
            StatusType = deserializer.Read<BatchStatusType>("Type");
            Fault = deserializer.Read<FaultData>("Fault");
        }
        /// <summary>
        /// Equality covers only StatusType and the Status string and ignores Fault, so two
        /// failed-export statuses with different faults are equal.
        /// </summary>
        public bool Equals(BatchStatus other)
        {
            if (other == null) return false;

            return ((this.StatusType == other.StatusType) &&
                (this.Status == other.Status));
        }

        #endregion

        [DataMember()]
        public string Status = string.Empty;

        [DataMember()]
        public BatchStatusType StatusType;

        [DataMember()]
        public FaultData Fault;

        /// <summary>
        /// Returns a new instance on every call, so changing the result never affects another
        /// caller's empty status.
        /// </summary>
        public static BatchStatus Empty
        {
            get
            {
                return new BatchStatus(string.Empty, BatchStatusType.Text);
            }
        }

        public BatchStatus()
        {
        }

        public BatchStatus(string strStatus, BatchStatusType eType)
        {
            this.Status = strStatus;
            this.StatusType = eType;
        }

        /// <summary>
        /// Stores the enum's number as text, so EXPORT_FAILED becomes "4"; IsCode and Message parse
        /// it back.
        /// </summary>
        public BatchStatus(BatchStatusCode code)
        {
            this.StatusType = BatchStatusType.Code;
            this.Status = ((int)code).ToString();
        }

        public string Message
        {
            get
            {
                if (BatchStatusType.Text == this.StatusType)
                {
                    return this.Status;
                }

                // Enum.Parse accepts a number or a member name and throws on any other text. A
                // number with no matching member, such as "99", passes through the switch, and the
                // raw text is returned below.
                BatchStatusCode code = (BatchStatusCode)Enum.Parse(typeof(BatchStatusCode), this.Status);
                switch (code)
                {
                    case BatchStatusCode.EXPORT_SCHEDULED:
                        return Resources.BatchStatus_Export_Scheduled;
                    case BatchStatusCode.EXPORTING:
                        return Resources.BatchStatus_Export_Running;
                    case BatchStatusCode.EXPORT_CANCELLING:
                        return Resources.BatchStatus_Export_Cancelling;
                    case BatchStatusCode.EXPORT_FAILED:
                        if (this.Fault == null)
                        {
                            return Resources.BatchStatus_Export_Failed;
                        }
                        else
                        {
                            // The fault text is appended after a colon to the generic failure
                            // message.
                            return Resources.BatchStatus_Export_Failed + ":" + this.Fault.Message;
                        }
                    case BatchStatusCode.EXPORT_COMPLETED:
                        return Resources.BatchStatus_Export_Completed;

                    case BatchStatusCode.INDEX_CONSISTENCY_FAILED:
                        return Resources.BatchStatus_IndexConsistencyLost;
                    case BatchStatusCode.INDEX_VALIDATION_FAILED:
                        return Resources.BatchStatus_IndexValidationFailed;
                }
                return this.Status;
            }
        }

        /// <summary>
        /// Returns false for a text status without parsing it. A code status is parsed as in
        /// Message, so text that is neither numeric nor a member name throws.
        /// </summary>
        public bool IsCode(BatchStatusCode code)
        {
            if (BatchStatusType.Code == this.StatusType)
            {
                BatchStatusCode curCode = (BatchStatusCode)Enum.Parse(typeof(BatchStatusCode), this.Status);
                return curCode == code;
            }
            return false;
        }
    }
}
