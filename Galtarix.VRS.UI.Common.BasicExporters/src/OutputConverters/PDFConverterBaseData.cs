/*
 * Resolves which document and page of a release are current, and answers names, page paths and
 * counts for them. The constructor chooses one of two modes. The dictionary-only constructor
 * builds document and page lists from the release entries themselves. The other reads 1-based
 * numbers and looks everything up in a supplied IDocument list. Each property checks whether that
 * list is null to pick its source.
 */
using System;
using System.Collections.Generic;
using Galtarix.Eclipse.Base;

namespace Galtarix.VRS.UI.Common.BasicExporters.OutputConverters
{
    #region PDFConverterBaseData
    /// <summary>
    ///  Gathers and holds input parameters for PDFSettingsConverter
    /// </summary>
    public class PDFConverterBaseData
    {
        /// <summary>
        /// Set only by the second constructor; while it is null, the getters read m_documents and
        /// m_pages instead.
        /// </summary>
        private List<IDocument> m_DocList;

        #region private fields
        private List<string> m_documents = new List<string>();
        /// <summary>
        /// Parallel to m_documents: m_pages[i] holds the page paths of the document at
        /// m_documents[i].
        /// </summary>
        private List<List<string>> m_pages = new List<List<string>>();
        private string m_DocNameFormat = string.Empty;

        #endregion
        #region ctor
        /// <summary>
        /// Every entry other than the two current_ keys is read as a page path (key) mapped to a
        /// document name (value), in enumeration order. For example, entries Doc1=Doc1,
        /// p1.tif=Doc1, p2.tif=Doc1 and current_page_file_path=p2.tif give documents [Doc1], pages
        /// [[p1.tif, p2.tif]], document index 0 and page index 1.
        /// </summary>
        public PDFConverterBaseData(IDictionary<string, string> releaseData)
        {
            string documentName = string.Empty;
            string pagePath = string.Empty;
            m_documents = new List<string>();
            m_pages = new List<List<string>>();

            // Both indices stay -1 when no document is found; the page index also stays -1 when
            // the chosen document has no pages.
            CurrentDocumentIndex = -1;
            CurrentPageIndex = -1;

            foreach (KeyValuePair<string, string> param in releaseData)
            {
                // Get current document and page
                if (param.Key == "current_document_name")
                {
                    documentName = param.Value;
                }
                else if (param.Key == "current_page_file_path")
                {
                    pagePath = param.Value;
                }
                else
                {
                    int ind = -1;

                    // Gathers all documents params
                    if (!m_documents.Contains(param.Value))
                    {
                        m_documents.Add(param.Value);
                        m_pages.Add(new List<string>());
                        ind = m_documents.Count - 1;
                    }
                    else
                    {
                        ind = m_documents.IndexOf(param.Value);
                    }

                    // Gathers all pages params
                    if (!param.Key.Equals(param.Value))
                    {
                        // An entry whose key equals its value only registers the document, so a
                        // document can end up with no pages.
                        m_pages[ind].Add(param.Key);
                    }
                }
            }

            // An unknown or missing name falls back to the first document, and an unknown page
            // path falls back to the first page.
            if (m_documents.Count > 0)
            {
                // Set current document
                if (m_documents.Contains(documentName))
                    CurrentDocumentIndex = m_documents.IndexOf(documentName);
                else
                    CurrentDocumentIndex = 0;

                // Set current page
                if (m_pages[CurrentDocumentIndex].Count > 0)
                {
                    if (m_pages[CurrentDocumentIndex].Contains(pagePath))
                        CurrentPageIndex = m_pages[CurrentDocumentIndex].IndexOf(pagePath);
                    else
                        CurrentPageIndex = 0;
                }
            }
        }

        /// <summary>
        /// current_document_number and current_page_number are 1-based and are stored minus one;
        /// int.Parse throws FormatException on non-numeric values.
        /// </summary>
        public PDFConverterBaseData(IDictionary<string, string> releaseData, List<IDocument> documents)
        {
            m_DocList = documents;

            CurrentDocumentIndex = -1;
            CurrentPageIndex = -1;

            foreach (KeyValuePair<string, string> param in releaseData)
            {
                // Get current document and page
                if (param.Key == "current_document_number")
                {
                    CurrentDocumentIndex = int.Parse(param.Value) - 1;
                }
                else if (param.Key == "current_page_number")
                {
                    CurrentPageIndex = int.Parse(param.Value) - 1;
                }
                else if (param.Key == "document_name_format")
                {
                    m_DocNameFormat = param.Value;
                }
            }

            // check input consistency
            if (m_DocList.Count <= 0) { return; }

            // check document index
            if (CurrentDocumentIndex >= m_DocList.Count)
            {
                // A number past the end, or no number at all, selects the first document. For
                // example, number 3 with two documents gives index 2, which is reset to 0. An
                // empty list has already returned with both indices at -1.
                CurrentDocumentIndex = 0;
            }
            else if (CurrentDocumentIndex < 0 && m_DocList.Count > 0)
            {
                CurrentDocumentIndex = 0;
            }

            // For a document without pages, the method returns before the page index is
            // range-checked.
            if (m_DocList[CurrentDocumentIndex].PageCount <= 0)
            {
                return;
            }

            // check page index
            if (CurrentPageIndex >= m_DocList[CurrentDocumentIndex].PageCount)
            {
                CurrentPageIndex = 0;
            }
            else if (CurrentPageIndex < 0 && m_DocList[CurrentDocumentIndex].PageCount > 0)
            {
                CurrentPageIndex = 0;
            }
        }
        #endregion
        #region properties
        public int CurrentDocumentIndex
        {
            get;
            set;
        }

        public int CurrentPageIndex
        {
            get;
            set;
        }

        /// <summary>
        /// In list mode, m_DocNameFormat is formatted with the document's Number, so the format
        /// Doc_{0} and Number 7 give Doc_7.
        /// </summary>
        public string CurrentDocumentName
        {
            get
            {
                if (m_DocList == null)
                {
                    return m_documents[CurrentDocumentIndex];
                }
                else
                {
                    return string.Format(m_DocNameFormat, m_DocList[CurrentDocumentIndex].Number);
                }
            }
        }

        public string CurrentPageImagePath
        {
            get
            {
                if (m_DocList == null)
                {
                    return m_pages[CurrentDocumentIndex][CurrentPageIndex];
                }
                else
                {
                    // GetPage is 1-based, hence CurrentPageIndex + 1.
                    return m_DocList[CurrentDocumentIndex].GetPage(CurrentPageIndex + 1).OutputFileName;
                }
            }
        }

        public int CurrentDocumentPageCount
        {
            get
            {
                if (m_DocList == null)
                {
                    return m_pages[CurrentDocumentIndex].Count;
                }
                else
                {
                    return m_DocList[CurrentDocumentIndex].PageCount;
                }
            }
        }

        public int DocumentCount
        {
            get
            {
                if (m_DocList == null)
                {
                    return m_documents.Count;
                }
                else
                {
                    return m_DocList.Count;
                }
            }
        }
        #endregion

        /// <summary>
        /// Drops all three lists. With m_DocList now null, the getters fall back to the nulled
        /// dictionary-mode lists, so none of them may be read after this call.
        /// </summary>
        public void Dispose()
        {
            m_documents = null;
            m_pages = null;
            m_DocList = null;
        }
    }
    #endregion
}
