/*
 * Batch header for multi-page release, holding one MultiPageDocumentInfo per document. Build, or
 * header setup followed by BuildSample, must run first, because it allocates Documents with one
 * slot per document. Add or AddSample then places each document at its number minus
 * Statistics.FirstDocument: with FirstDocument 101, document 103 goes into slot 2. A number
 * outside the batch range throws IndexOutOfRangeException, and slots that are never filled stay
 * null.
 */
using System.Collections.Generic;
using Galtarix.Eclipse.Base;
using System.Xml.Serialization;

namespace Galtarix.VRS.UI.Common.BasicExporters
{
    [XmlRoot(ElementName = "Batch")]
    public class MultiPageBatchInfo : BatchHeaderInfo
    {
        [XmlArrayItem(ElementName = "Document")]
        public MultiPageDocumentInfo[] Documents;

        public static MultiPageBatchInfo Build(IBatch batch, IDictionary<string, string> releaseData)
        {
            MultiPageBatchInfo newInfo = new MultiPageBatchInfo();
            BatchHeaderInfo.Build(newInfo, batch, releaseData);
            return BuildSample(newInfo, batch.DocumentCount);
        }

        /// <summary>
        /// Allocates only the Documents array. Statistics must already be set, for example by
        /// BatchHeaderInfo.BuildSample, before AddSample can compute a slot.
        /// </summary>
        public static MultiPageBatchInfo BuildSample(MultiPageBatchInfo newInfo, int docCount)
        {
            newInfo.Documents = new MultiPageDocumentInfo[docCount];
            return newInfo;
        }

        public static void Add(MultiPageBatchInfo newInfo, IDocument doc, IDictionary<string, string> releaseData)
        {
            newInfo.Documents[doc.Number - newInfo.Statistics.FirstDocument] = (MultiPageDocumentInfo)DocumentInfo.Build(new MultiPageDocumentInfo(), doc, releaseData, ReleaseMode.MultiPage);
        }

        public static void AddSample(MultiPageBatchInfo newInfo, int docNumber, int pageCount, int indexCount, string[] labels, string[] values, IDictionary<string, string> releaseData)
        {
            newInfo.Documents[docNumber - newInfo.Statistics.FirstDocument] = (MultiPageDocumentInfo)DocumentInfo.BuildSample(new MultiPageDocumentInfo(), docNumber, pageCount, indexCount, labels, values, releaseData, ReleaseMode.MultiPage);
        }
    }
}
