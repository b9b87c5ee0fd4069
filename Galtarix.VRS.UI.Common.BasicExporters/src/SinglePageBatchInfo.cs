/*
 * Batch header for single-page release, where each document lists one output file per page. Build
 * fills the header from the live batch and then sizes Documents to its DocumentCount. Add and
 * AddSample build a SinglePageDocumentInfo and store it at index document number minus
 * Statistics.FirstDocument: with FirstDocument 1, document 1 lands in slot 0. Numbers outside the
 * range throw, and slots that are never filled stay null.
 */
using System.Collections.Generic;
using Galtarix.Eclipse.Base;
using System.Xml.Serialization;

namespace Galtarix.VRS.UI.Common.BasicExporters
{
    [XmlRoot(ElementName = "Batch")]
    public class SinglePageBatchInfo : BatchHeaderInfo
    {
        [XmlArrayItem(ElementName = "Document")]
        public SinglePageDocumentInfo[] Documents;

        public static SinglePageBatchInfo Build(IBatch batch, IDictionary<string, string> releaseData)
        {
            SinglePageBatchInfo newInfo = new SinglePageBatchInfo();
            BatchHeaderInfo.Build(newInfo, batch, releaseData);
            return BuildSample(newInfo, batch.DocumentCount);
        }

        public static SinglePageBatchInfo BuildSample(SinglePageBatchInfo newInfo, int docCount)
        {
            newInfo.Documents = new SinglePageDocumentInfo[docCount];
            return newInfo;
        }

        public static void Add(SinglePageBatchInfo newInfo, IDocument doc, IDictionary<string, string> releaseData)
        {
            // Add relies on Build having set both Statistics and Documents; without them it fails
            // with NullReferenceException.
            newInfo.Documents[doc.Number - newInfo.Statistics.FirstDocument] = (SinglePageDocumentInfo)DocumentInfo.Build(new SinglePageDocumentInfo(), doc, releaseData, ReleaseMode.SinglePage);
        }

        public static void AddSample(SinglePageBatchInfo newInfo, int docNumber, int pageCount, int indexCount, string[] labels, string[] values, IDictionary<string, string> releaseData)
        {
            newInfo.Documents[docNumber - newInfo.Statistics.FirstDocument] = (SinglePageDocumentInfo)DocumentInfo.BuildSample(new SinglePageDocumentInfo(), docNumber, pageCount, indexCount, labels, values, releaseData, ReleaseMode.SinglePage);
        }
    }
}
