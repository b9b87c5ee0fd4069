using Galtarix.OmniPageCSDK.CAPI;
using Galtarix.VRS.UI.Common.IOCR;

namespace Galtarix.VRS.UI.Common.OmniPageOCR
{
    /// <summary>
    /// Feeds the image files to the OCR engine one per callback, in array order, and reports
    /// progress before each hand-off.
    /// </summary>
    internal class OmniPageExportCallback : Galtarix.OmniPageCSDK.ArgTypes.ONETOUCH_CB
    {
        #region Private Data Members

        private ImageFileInfo[] m_oImageInfo;
        /// <summary>
        /// Position of the next entry in m_oImageInfo to hand out; it only moves forward.
        /// </summary>
        private int m_iIndex;
        private ProgressTracker m_oProgTracker;
        private System.Threading.CancellationToken m_token;

        private int m_nTotalImages;
        /// <summary>
        /// Running page total, not file count, of the entries already handed out.
        /// </summary>
        private int m_nFileProcessed;
        private double m_dLastPercentage;
        /// <summary>
        /// Serializes CallBack so the index and page counter advance together for each call.
        /// </summary>
        private object m_oLockObject = new object();

        #endregion Private Data Members

        #region Constructor

        public OmniPageExportCallback(
            ImageFileInfo[] oImageInfos,
            int nTotalPages,
            ProgressTracker oProgTracker,
            System.Threading.CancellationToken token)
        {
            m_oImageInfo = oImageInfos;
            m_oProgTracker = oProgTracker;
            m_token = token;
            m_nTotalImages = nTotalPages;
        }

        #endregion Constructor


        public override bool CallBack(bool bMore, out string imageFile)
        {
            lock (m_oLockObject)
            {
                // Shows the pages handed out before this file, so the first call reads 0 of the
                // total.
                m_oProgTracker.CurrentOperationDescription = string.Format(Galtarix.VRS.UI.Common.OmniPageOCR.Properties.Resources.RECOGNIZE_PAGE_MSG, m_nFileProcessed, m_nTotalImages);
                m_oProgTracker.CurrentOperationPercentage = 1;
                m_oProgTracker.CurrentOperationComplete();
                m_oProgTracker.ReportProgress();
                // Post-increment: the first call returns entry 0, the next call entry 1.
                ImageFileInfo oInfo = m_oImageInfo[m_iIndex++];
                imageFile = oInfo.FileName;
                // A three-page file adds 3, matching m_nTotalImages, which counts pages.
                m_nFileProcessed += oInfo.PageCount;
                // Once cancellation is requested this returns false, though a file name has still
                // been output.
                return !m_token.IsCancellationRequested;
            }
        }
    }
}
