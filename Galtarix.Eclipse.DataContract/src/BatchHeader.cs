/*
 * Holds the per-batch header that is written to and read from storage through the toolkit's text
 * serializer, and that is also exchanged as a data contract. Serialize and Deserialize exchange a
 * fixed set of named fields that does not include JobName or BatchName, so Load fills those in
 * from its arguments after reading. StorageStream and ServerStorageStream write the same text but
 * temporarily blank runtime export statuses and the lock flag, restoring them in finally blocks so
 * the live object ends up unchanged. IsAccessible uses the license level, owner and state to
 * decide whether a user may take the batch.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.DataContract.Properties;

namespace Galtarix.Eclipse.DataContract
{
    [DataContract()]
    public class BatchHeader : ISerialize
    {
        #region ISerialize_Net members
        public int ClassVersion
        {
            get 
            { 
                return 2; 
            }
        }

        /// <summary>
        /// Reads the same named fields that Serialize writes; classVersion is not consulted, so
        /// data of every version is read with this layout.
        /// </summary>
        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            this.CreationDateTime = deserializer.Read<DateTime>("CreationDateTime");
            this.DocumentCount = deserializer.Read<int>("DocumentCount");
            this.PageCount = deserializer.Read<int>("PageCount");
            this.Status = deserializer.Read<BatchStatus>("Status");
            this.Locked = deserializer.Read<bool>("Locked");
            this.Opened = deserializer.Read<bool>("Opened");
            this.OpenedDateTime = deserializer.Read<DateTime>("OpenedDateTime");
            this.Owner = deserializer.Read<string>("Owner");
            this.Workstation = deserializer.Read<string>("Workstation");

            this.State = deserializer.Read<BatchHeaderState>("State");
            this.ExportState = deserializer.Read<BatchExportState>("ExportState");
            this.LastWriteTime = deserializer.Read<DateTime>("LastWriteTime");
        }

        public void Serialize(Serializer serializer)
        {
            serializer.Write("CreationDateTime", this.CreationDateTime);
            serializer.Write("DocumentCount", this.DocumentCount);
            serializer.Write("PageCount", this.PageCount);
            serializer.Write("Status", this.Status);
            serializer.Write("Locked", this.Locked);
            serializer.Write("Opened", this.Opened);
            serializer.Write("OpenedDateTime", this.OpenedDateTime);
            serializer.Write("Owner", this.Owner);
            serializer.Write("Workstation", this.Workstation);

            serializer.Write("State", this.State);
            serializer.Write("ExportState", this.ExportState);
            serializer.Write("LastWriteTime", this.LastWriteTime);
        }
        #endregion
        #region flags
        [DataMember()]
        public BatchStatus Status = BatchStatus.Empty;
        [DataMember()]
        public string Owner = string.Empty;
        [DataMember()]
        public string Workstation = string.Empty;

        /// <summary>
        /// Built fresh on each call from the resource prefix and the number 1 padded to three
        /// digits, so a prefix P gives P001.
        /// </summary>
        public static string DefaultBatchName
        {
            get
            {
                return string.Format("{0}{1:D3}", Resources.DefaultBatchName, 1);
            }
        }
        #region computed fields
        [DataMember()]
        public string BatchName;
        [DataMember()]
        public string JobName;
        [DataMember()]
        public DateTime CreationDateTime;
        [DataMember()]
        public int DocumentCount;
        [DataMember()]
        public int PageCount;
        [DataMember()]
        public bool Locked;
        [DataMember()]
        public bool Opened;
        [DataMember()]
        public DateTime OpenedDateTime;
        [DataMember()]
        public BatchHeaderState State;
        [DataMember()]
        public BatchExportState ExportState;
        [DataMember()]
        public DateTime LastWriteTime;
        #endregion
        #endregion

        /// <summary>
        /// Writes the storage form with Locked forced to false, so the saved text never records the
        /// lock; the flag is restored in finally even if writing throws.
        /// </summary>
        public Stream ServerStorageStream
        {
            get
            {
                bool bLocked = Locked;
                try
                {
                    Locked = false;
                    return StorageStream;
                }

                finally
                {
                    Locked = bLocked;
                }
            }
        }

        /// <summary>
        /// Writes every serialized field as it stands, including the runtime export statuses that
        /// StorageStream would blank.
        /// </summary>
        public Stream FullStream
        {
            get
            {
                return TextSerializer.WriteStream("BatchHeader", this);
            }
        }

        /// <summary>
        /// While writing, statuses that only describe a running export (scheduled, exporting,
        /// cancelling) are replaced by an empty status, so a reloaded batch does not look
        /// mid-export; the original Status is restored in finally.
        /// </summary>
        public Stream StorageStream
        {
            get
            {
                BatchStatus status = Status;
                try
                {
                    if (IsRuntimeStatus)
                    {
                        Status = BatchStatus.Empty;
                    }
                    return TextSerializer.WriteStream("BatchHeader", this);
                }

                finally
                {
                    Status = status;
                }
            }
        }

        /// <summary>
        /// The stream is closed in every case, even when reading throws. The names come from the
        /// caller because the stored text has none.
        /// </summary>
        public static BatchHeader Load(string jobName, string batchName, Stream stream)
        {
            try
            {
                BatchHeader batch = TextDeserializer.ReadStream<BatchHeader>(stream, "BatchHeader", true);
                batch.JobName = jobName;
                batch.BatchName = batchName;
                return batch;
            }

            finally
            {
                stream.Close();
            }
        }

        /// <summary>
        /// True only for a code status whose number is 0, 1 or 2. For example, new
        /// BatchStatus(BatchStatusCode.EXPORTING) stores "1" and gives true, while EXPORT_FAILED
        /// stores "4" and gives false; a text status is always false.
        /// </summary>
        public bool IsRuntimeStatus
        {
            get
            {
                bool bRet = false;
                if (Status != null && Status.StatusType == BatchStatusType.Code)
                {
                    int nValue = -1;
                    int.TryParse(Status.Status, out nValue);
                    if (nValue == (int)BatchStatusCode.EXPORT_SCHEDULED
                    || nValue == (int)BatchStatusCode.EXPORTING
                    || nValue == (int)BatchStatusCode.EXPORT_CANCELLING)
                    {
                        bRet = true;
                    }
                }
                return bRet;
            }
        }

        /// <summary>
        /// Copies field by field. Status is a class, so the clone shares the same BatchStatus
        /// object rather than a copy of it.
        /// </summary>
        public BatchHeader Clone()
        {
            BatchHeader retBatch = new BatchHeader();
            retBatch.BatchName = this.BatchName;
            retBatch.CreationDateTime = this.CreationDateTime;
            retBatch.DocumentCount = this.DocumentCount;
            retBatch.ExportState = this.ExportState;
            retBatch.JobName = this.JobName;
            retBatch.LastWriteTime = this.LastWriteTime;
            retBatch.Locked = this.Locked;
            retBatch.OpenedDateTime = this.OpenedDateTime;
            retBatch.Opened = this.Opened;
            retBatch.Owner = this.Owner;
            retBatch.PageCount = this.PageCount;
            retBatch.State = this.State;
            retBatch.Status = this.Status;
            retBatch.Workstation = this.Workstation;
            return retBatch;
        }		
        
        /// <summary>
        /// A Scan license is always refused. Index and Export are refused only when the batch has a
        /// non-empty owner other than the given one and is not in the Error state. For example,
        /// Owner "a" with owner "b" and State Index gives false, while State Error gives true. None
        /// and any other level are allowed.
        /// </summary>
        public bool IsAccessible(EclipseLicenseLevel license, string owner)
        {
            switch(license)
            {
                case EclipseLicenseLevel.Scan:
                case EclipseLicenseLevel.Index:
                case EclipseLicenseLevel.Export:
                    if(EclipseLicenseLevel.Scan == license)
                        return false;
                    else if(!string.IsNullOrEmpty(this.Owner) && this.Owner != owner && this.State != BatchHeaderState.Error)
                        return false;
                    return true;
                case EclipseLicenseLevel.None:
                    return true;
                default:
                    return true;
            }
        }
    }
}
