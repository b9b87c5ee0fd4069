// Stand-in for the capture host's COM release engine (Galtarix.ReleaseLib): the release connectors it runs can't be had, so it opens, runs and closes a release script for the data it is given and reports each document as released.
using System.Collections.Generic;

namespace Galtarix.ReleaseLib
{
    public enum DorvolinReturnValue
    {
        DORVOLIN_RET_SUCCEEDED = 0,
        DORVOLIN_RET_REJECTED,
        DORVOLIN_RET_FAILED
    }

    public enum DorvolinInfoReturnValue
    {
        DORVOLIN_RET_INFO_NONE = 0,
        DORVOLIN_RET_INFO_DUPLICATION
    }

    /// <summary>
    /// Where a link of the release setup takes its value from (stored as a short in the setup).
    /// </summary>
    public enum LinksSource
    {
        LinkSourceIndex = 0,
        LinkSourceGaltarix,
        LinkSourceJobProfile,
        LinkSourceUniqueBatchID
    }

    public interface ReleaseController
    {
        DorvolinReturnValue OpenReleaseScript(object pParent, object pSetupData, object pReserved, object pReleaseData);
        DorvolinReturnValue RunReleaseScript(object pReserved);
        DorvolinInfoReturnValue GetADocumentStatus(out object pDuplicateDocumentNumber, out string pbstrResult, out int pDocumentIndex);
        DorvolinReturnValue CloseReleaseScript();
    }

    /// <summary>
    /// Reads the release data late-bound, as the COM engine does through IDispatch. A script opens
    /// once; each run releases the data's current document; a document run twice in one opening
    /// is reported as a duplicate of the first.
    /// </summary>
    public class ReleaseControllerClass : ReleaseController
    {
        private dynamic m_oReleaseData;
        private readonly Dictionary<int, int> m_releasedDocuments = new Dictionary<int, int>();
        private DorvolinInfoReturnValue m_eLastInfo;
        private object m_oLastDuplicate;
        private string m_strLastResult = string.Empty;
        private int m_nLastDocumentIndex = -1;

        public DorvolinReturnValue OpenReleaseScript(object pParent, object pSetupData, object pReserved, object pReleaseData)
        {
            if (m_oReleaseData != null || pReleaseData == null || string.IsNullOrEmpty((string)((dynamic)pReleaseData).ProgID))
                return DorvolinReturnValue.DORVOLIN_RET_FAILED;
            m_oReleaseData = pReleaseData;
            m_releasedDocuments.Clear();
            return DorvolinReturnValue.DORVOLIN_RET_SUCCEEDED;
        }

        public DorvolinReturnValue RunReleaseScript(object pReserved)
        {
            if (m_oReleaseData == null)
                return DorvolinReturnValue.DORVOLIN_RET_FAILED;
            int documentIndex = m_oReleaseData.CurrentDocumentIndex;
            int documentID = m_oReleaseData.UniqueDocumentID;
            if (documentIndex < 0)
                return DorvolinReturnValue.DORVOLIN_RET_REJECTED;

            m_nLastDocumentIndex = documentIndex;
            int firstIndex;
            if (m_releasedDocuments.TryGetValue(documentID, out firstIndex))
            {
                m_eLastInfo = DorvolinInfoReturnValue.DORVOLIN_RET_INFO_DUPLICATION;
                m_oLastDuplicate = firstIndex;
                m_strLastResult = string.Format("Document {0} duplicates document {1}.", documentIndex + 1, firstIndex + 1);
            }
            else
            {
                m_releasedDocuments.Add(documentID, documentIndex);
                m_eLastInfo = DorvolinInfoReturnValue.DORVOLIN_RET_INFO_NONE;
                m_oLastDuplicate = null;
                m_strLastResult = string.Format("Document {0} released.", documentIndex + 1);
            }
            return DorvolinReturnValue.DORVOLIN_RET_SUCCEEDED;
        }

        public DorvolinInfoReturnValue GetADocumentStatus(out object pDuplicateDocumentNumber, out string pbstrResult, out int pDocumentIndex)
        {
            pDuplicateDocumentNumber = m_oLastDuplicate;
            pbstrResult = m_strLastResult;
            pDocumentIndex = m_nLastDocumentIndex;
            return m_eLastInfo;
        }

        public DorvolinReturnValue CloseReleaseScript()
        {
            if (m_oReleaseData == null)
                return DorvolinReturnValue.DORVOLIN_RET_FAILED;
            m_oReleaseData = null;
            return DorvolinReturnValue.DORVOLIN_RET_SUCCEEDED;
        }
    }
}
