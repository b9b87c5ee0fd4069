/*
 * Holds the per-job header that is stored as text through the toolkit serializer and exchanged as
 * a data contract. When the static ConvertRootPath flag is set, Serialize writes JobsBatchesPath
 * with the machine's common application data folder replaced by a %CommonApplicationData% token,
 * and Deserialize swaps it back. GetStream and Load set that flag for one call and restore the
 * previous value afterwards.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using Galtarix.Eclipse.Toolkit;
using Galtarix.Eclipse.DataContract.Properties;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.DataContract
{
    [DataContract()]
    public class JobHeader : ISerialize
    {
        #region ISerialize_Net members

        public static string DefaultJobName
        {
            get
            {
                return Resources.DefaultJobName;
            }
        }

        #region flags
        [DataMember()]
        public string JobsBatchesPath = string.Empty;
        /// <summary>
        /// Starts at the default first batch name, which is the resource prefix with "001"
        /// appended.
        /// </summary>
        [DataMember()]
        public string NextBatchName = BatchHeader.DefaultBatchName;
        #region computed fields
        [DataMember()]
        public string JobName;
        [DataMember()]
        public int JobID;
        [DataMember()]
        public int BatchCount;
        [DataMember()]
        public int DocumentCount;
        [DataMember()]
        public int PageCount;
        [DataMember()]
        public DateTime LastWriteTime;
        #endregion
        #endregion

        /// <summary>
        /// Static, so it is shared by every JobHeader; GetStream and Load change it only for the
        /// duration of their own call.
        /// </summary>
        public static bool ConvertRootPath;

        public int ClassVersion
        {
            get 
            {
                return 2; 
            }
        }

        public void Deserialize(Deserializer deserializer, int classVersion)
        {
            // JobID is present only from class version 2 onward; data of version 1 leaves it at 0.
            if (classVersion >= 2)
            {
                this.JobID = deserializer.Read<int>("JobID");
            }
            this.JobsBatchesPath = deserializer.Read<string>("JobsBatchesPath");
            if (ConvertRootPath)
            {
                JobsBatchesPath = Utilities.ConvertRoot(JobsBatchesPath, "%CommonApplicationData%", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            }
            this.BatchCount = deserializer.Read<int>("BatchCount");
            this.DocumentCount = deserializer.Read<int>("DocumentCount");
            this.PageCount = deserializer.Read<int>("PageCount");
            this.NextBatchName = deserializer.Read<string>("NextBatchName");
            this.LastWriteTime = deserializer.Read<DateTime>("LastWriteTime");
        }

        public void Serialize(Serializer serializer)
        {
            serializer.Write("JobID", this.JobID);

            // The path is converted into a local copy, so the object's own JobsBatchesPath keeps
            // the machine path.
            string strJobsBatchesPath = this.JobsBatchesPath;
            if (ConvertRootPath)
            {
                strJobsBatchesPath = Utilities.ConvertRoot(JobsBatchesPath, Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "%CommonApplicationData%");
            }
            serializer.Write("JobsBatchesPath", strJobsBatchesPath);

            serializer.Write("BatchCount", this.BatchCount);
            serializer.Write("DocumentCount", this.DocumentCount);
            serializer.Write("PageCount", this.PageCount);
            serializer.Write("NextBatchName", this.NextBatchName);
            serializer.Write("LastWriteTime", this.LastWriteTime);
        
        }
        #endregion

        /// <summary>
        /// Returns the serialized text using the root conversion the caller chooses rather than the
        /// current static flag.
        /// </summary>
        public Stream GetStream(bool bConvertRootPath)
        {
            bool bSave = JobHeader.ConvertRootPath;
            try
            {
                JobHeader.ConvertRootPath = bConvertRootPath;
                return TextSerializer.WriteStream("JobHeader", this);
            }

            finally
            {
                JobHeader.ConvertRootPath = bSave;
            }
        }
        /// <summary>
        /// JobName is not stored in the text, so it comes from the caller. The flag is restored and
        /// the stream closed even when reading throws.
        /// </summary>
        public static JobHeader Load(string jobName, Stream stream, bool bConvertRootPath)
        {
            bool bSave = JobHeader.ConvertRootPath;
            try
            {
                JobHeader.ConvertRootPath = bConvertRootPath;
                JobHeader jobHeader = TextDeserializer.ReadStream<JobHeader>(stream, "JobHeader", true);
                jobHeader.JobName = jobName;
                return jobHeader;
            }

            finally
            {
                JobHeader.ConvertRootPath = bSave;
                stream.Close();
            }
        }
    }
}
