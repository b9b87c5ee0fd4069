/*
 * Turns one document, live or sample, into its serializable form: the document number, the page
 * count, index label/value pairs, and the output file name or names taken from release data. Build
 * reads the live IDocument into plain arrays and hands off to BuildSample, so both paths share one
 * code path. The subclass instance passed in decides whether a single FileName or a per-page
 * FileNames array is filled.
 */
using System.Collections.Generic;
using Galtarix.Eclipse.Base;
using Galtarix.VRS.UI.Common.BasicExporters.IndexGenerators;
using System.Xml.Serialization;

namespace Galtarix.VRS.UI.Common.BasicExporters
{
    /// <summary>
    /// Build and BuildSample must receive a MultiPageDocumentInfo for MultiPage and a
    /// SinglePageDocumentInfo otherwise, or the cast below throws InvalidCastException.
    /// </summary>
    public class DocumentInfo
    {
        public int Number;
        public int PageCount;
        [XmlArrayItem(ElementName = "IndexValue")]
        public IndexValueInfo[] IndexValues;

        public static DocumentInfo Build(DocumentInfo newInfo, IDocument doc, IDictionary<string, string> releaseData, ReleaseMode releaseMode)
        {
            // Labels and values are read by the same index, so position i in each array describes
            // one index entry.
            string[] labels = new string[doc.IndexDataCount];
            string[] values = new string[doc.IndexDataCount];
            for (int i = 0; i < doc.IndexDataCount; i++)
            {
                labels[i] = doc.GetIndexDataLabel(i);
                values[i] = doc.GetIndexDataValue(i);
            }
            return BuildSample(newInfo, doc.Number, doc.PageCount, doc.IndexDataCount, labels, values, releaseData, releaseMode);
        }

        /// <summary>
        /// labels and values must hold at least indexCount entries, or the loop throws
        /// IndexOutOfRangeException; an indexCount of 0 gives an empty IndexValues array.
        /// </summary>
        public static DocumentInfo BuildSample(DocumentInfo newInfo, int docNumber, int pageCount, int indexCount, string[] labels, string[] values, IDictionary<string, string> releaseData, ReleaseMode releaseMode)
        {
            newInfo.Number = docNumber;
            newInfo.PageCount = pageCount;
            IndexValueInfo[] newValues = new IndexValueInfo[indexCount];
            for (int i = 0; i < indexCount; i++)
            {
                newValues[i] = new IndexValueInfo();
                newValues[i].Label = labels[i];
                newValues[i].Value = values[i];
            }

            newInfo.IndexValues = newValues;
            // Any mode other than MultiPage is treated as single-page.
            if (releaseMode == ReleaseMode.MultiPage)
            {
                ((MultiPageDocumentInfo)newInfo).FileName = XMLUtil.GetData(releaseData, "DocumentOutputFileName[{0:D}]", docNumber);
            }
            else
            {
                // Page numbers in the release-data key are 1-based while the array is 0-based: for
                // docNumber 3 with 2 pages, GetData is called with (3, 1) and (3, 2), filling
                // slots 0 and 1.
                string[] fileNames = new string[pageCount];
                for (int i = 1; i <= pageCount; i++)
                {
                    fileNames[i - 1] = XMLUtil.GetData(releaseData, "PageOutputFileName[{0:D}][{1:D}]", docNumber, i);
                }

                ((SinglePageDocumentInfo)newInfo).FileNames = fileNames;
            }

            return newInfo;
        }
    }

    /// <summary>
    /// Both document subclasses use the Document root name, so their XML differs only in the
    /// file-name fields.
    /// </summary>
    [XmlRoot(ElementName = "Document")]
    public class MultiPageDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Set only in MultiPage mode, from the DocumentOutputFileName key for this document.
        /// </summary>
        public string FileName;
    }

    [XmlRoot(ElementName = "Document")]
    public class SinglePageDocumentInfo : DocumentInfo
    {
        /// <summary>
        /// Holds one entry per page, in page order; each entry becomes a FileName element.
        /// </summary>
        [XmlArrayItem(ElementName = "FileName")]
        public string[] FileNames;
    }

    public class IndexValueInfo
    {
        public string Label;
        public string Value;
    }
}
