/*
 * Builds the XML-serializable batch header that exporters write as a Batch element, either from a
 * live IBatch plus release data or from sample values supplied by the caller. Build and
 * BuildSample fill an instance passed in rather than creating one, so the MultiPageBatchInfo and
 * SinglePageBatchInfo subclasses can pass themselves and then add their own Documents array.
 * Header statistics go into a BatchStatisticsInfo and each index field definition into an
 * IndexFieldInfo. XmlSerializer writes every public field, so adding or renaming one changes the
 * XML output.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.BasicExporters.IndexGenerators;
using System.Security.Principal;
using System.Xml.Serialization;

namespace Galtarix.VRS.UI.Common.BasicExporters
{
    [XmlRoot(ElementName = "Batch")]
    public class BatchHeaderInfo
    {
        /// <summary>
        /// As a field initializer this runs in the constructor, so every instance starts at 1,
        /// including one created by XmlSerializer before it reads an XML value.
        /// </summary>
        public int Version = 1;

        /// <summary>
        /// Custom format masks shared by Build and BuildSample; in .NET custom formats, '/' and ':'
        /// become the current culture's date and time separators, and HH gives a 24-hour clock.
        /// </summary>
        private const string c_DateMask = "yyyy/MM/dd";
        private const string c_TimeMask = "HH:mm:ss";

        public string Name;
        public string ReleasePath;
        public string CreationDate;
        public string CreationTime;
        public string ProcessStartDate;
        public string ProcessStartTime;
        public string User;

        public BatchStatisticsInfo Statistics;
        [XmlArrayItem(ElementName = "IndexField")]
        public IndexFieldInfo[] IndexFields;

        /// <summary>
        /// Fills newInfo in place and returns the same reference. Name and ReleasePath are looked
        /// up in releaseData under the BatchName and ReleasePath keys. The creation stamp comes
        /// from the batch, while the process-start stamp is the local clock at the time of the
        /// call.
        /// </summary>
        public static BatchHeaderInfo Build(BatchHeaderInfo newInfo, IBatch batch, IDictionary<string, string> releaseData)
        {
            newInfo.Name = XMLUtil.GetData(releaseData, "BatchName");
            newInfo.ReleasePath = XMLUtil.GetData(releaseData, "ReleasePath");
            newInfo.CreationDate = batch.CreationDateTime.ToString(c_DateMask);
            newInfo.CreationTime = batch.CreationDateTime.ToString(c_TimeMask);
            newInfo.ProcessStartDate = DateTime.Now.ToString(c_DateMask);
            newInfo.ProcessStartTime = DateTime.Now.ToString(c_TimeMask);
            // User is the current Windows account name, or an empty string when GetCurrent returns
            // null.
            WindowsIdentity user = WindowsIdentity.GetCurrent();
            newInfo.User = user != null ? user.Name : string.Empty;
            newInfo.Statistics = new BatchStatisticsInfo();
            newInfo.Statistics.DocumentCount = batch.DocumentCount;
            newInfo.Statistics.FirstDocument = batch.FirstDocumentNumber;
            newInfo.Statistics.LastDocument = batch.LastDocumentNumber;
            // The page and image counts come only from batches that also implement IBatchEx; for
            // any other batch they keep the int default of 0.
            if (batch is IBatchEx)
            {
                IBatchEx batchEx = batch as IBatchEx;
                newInfo.Statistics.VRSDeletedPagesCount = batchEx.VRSDeletedPagesCount;
                newInfo.Statistics.ManuallyDeletedPagesCount = batchEx.ManuallyDeletedPagesCount;
                newInfo.Statistics.ColorImagesCount = batchEx.ColorImagesCount;
                newInfo.Statistics.BitonalImagesCount = batchEx.BitonalImagesCount;
                newInfo.Statistics.GrayscaleImagesCount = batchEx.GrayscaleImagesCount;
                newInfo.Statistics.TotalPagesCount = batchEx.TotalPagesCount;
                newInfo.Statistics.TotalImagesCount = batchEx.TotalImagesCount;
            }
            // The array length equals IndexFieldCount, so a batch with no index fields yields an
            // empty array rather than null.
            newInfo.IndexFields = new IndexFieldInfo[batch.IndexFieldCount];
            for (int i = 0; i < batch.IndexFieldCount; i++)
            {
                newInfo.IndexFields[i] = IndexFieldInfo.Create(batch.GetIndexField(i));
            }

            return newInfo;
        }

        /// <summary>
        /// Produces a header without a live batch. docCount and firstDoc set the document range,
        /// all page and image counts are fixed constants, and the index fields are the caller's
        /// array.
        /// </summary>
        public static BatchHeaderInfo BuildSample(BatchHeaderInfo newInfo, int docCount, int firstDoc, IndexFieldInfo[] indexFields, IDictionary<string, string> releaseData)
        {
            newInfo.Name = XMLUtil.GetData(releaseData, "BatchName");
            newInfo.ReleasePath = XMLUtil.GetData(releaseData, "ReleasePath");
            Random ranGen = new Random();
            // The creation time is placed before now by a random span: Next(2) gives 0 or 1 hour,
            // and each Next(60) gives 0 to 59 minutes or seconds, so the gap runs from 0 to
            // 1:59:59.
            DateTime creationDate = DateTime.Now.Subtract(new TimeSpan(ranGen.Next(2), ranGen.Next(60), ranGen.Next(60)));
            newInfo.CreationDate = creationDate.ToString(c_DateMask);
            newInfo.CreationTime = creationDate.ToString(c_TimeMask);
            newInfo.ProcessStartDate = DateTime.Now.ToString(c_DateMask);
            newInfo.ProcessStartTime = DateTime.Now.ToString(c_TimeMask);
            WindowsIdentity user = WindowsIdentity.GetCurrent();
            newInfo.User = user != null ? user.Name : string.Empty;
            newInfo.Statistics = new BatchStatisticsInfo();
            newInfo.Statistics.DocumentCount = docCount;
            newInfo.Statistics.FirstDocument = firstDoc;
            // The range end is inclusive: firstDoc 5 with docCount 3 covers documents 5, 6 and 7,
            // so LastDocument is 7; a docCount of 0 gives firstDoc - 1.
            newInfo.Statistics.LastDocument = firstDoc + docCount - 1;
            // These sample statistics are fixed and are written whatever docCount is.
            newInfo.Statistics.VRSDeletedPagesCount = 4;
            newInfo.Statistics.ManuallyDeletedPagesCount = 2;
            newInfo.Statistics.ColorImagesCount = 0;
            newInfo.Statistics.BitonalImagesCount = 8;
            newInfo.Statistics.GrayscaleImagesCount = 0;
            newInfo.Statistics.TotalPagesCount = 4;
            newInfo.Statistics.TotalImagesCount = 8;
            // Stores the caller's array reference itself, so later changes to that array show in
            // this header.
            newInfo.IndexFields = indexFields;

            return newInfo;
        }
    }

    /// <summary>
    /// Counts serialized inside the header's Statistics element. Build sets the three document
    /// fields for any batch and the seven page and image counts only for IBatchEx batches.
    /// </summary>
    public class BatchStatisticsInfo
    {
        public int DocumentCount;

        public int FirstDocument;

        public int LastDocument;

        public int VRSDeletedPagesCount;

        public int ManuallyDeletedPagesCount;

        public int ColorImagesCount;

        public int BitonalImagesCount;

        public int GrayscaleImagesCount;

        public int TotalPagesCount;

        public int TotalImagesCount;
    }

    /// <summary>
    /// Serializable copy of one index field's definition, written as an IndexField element of the
    /// header.
    /// </summary>
    public class IndexFieldInfo
    {
        public string Label;

        public string Default;

        public bool Sticky;

        public bool ReadOnly;

        public string Format;

        public int MinimumLength;

        public bool Required;

        /// <summary>
        /// Copies the seven settings of a live IIndexField one to one into a new plain object.
        /// </summary>
        public static IndexFieldInfo Create(IIndexField field)
        {
            IndexFieldInfo ret = new IndexFieldInfo();
            ret.Label = field.Label;
            ret.Default = field.Default;
            ret.Sticky = field.Sticky;
            ret.ReadOnly = field.ReadOnly;
            ret.Format = field.Format;
            ret.MinimumLength = field.MinimumLength;
            ret.Required = field.Required;
            return ret;
        }

        /// <summary>
        /// Has the same shape as Create, but the values come straight from the arguments, for
        /// sample headers.
        /// </summary>
        public static IndexFieldInfo CreateSample(string label, string defaultValue, bool sticky, bool readOnly, string format, int minimumLength, bool required)
        {
            IndexFieldInfo ret = new IndexFieldInfo();
            ret.Label = label;
            ret.Default = defaultValue;
            ret.Sticky = sticky;
            ret.ReadOnly = readOnly;
            ret.Format = format;
            ret.MinimumLength = minimumLength;
            ret.Required = required;

            return ret;
        }
    }
}
