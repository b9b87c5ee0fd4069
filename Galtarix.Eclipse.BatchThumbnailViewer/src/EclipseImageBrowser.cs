/*
 * Supplies thumbnails to the browser. GetBitmap builds a page identifier from the document number
 * and page number and asks the current disk batch for a thumbnail at the item size. It returns
 * null until a batch is assigned. Each paint runs the base hook first, then begins or ends the
 * image utility's batch process.
 */
using System.Drawing;


namespace Galtarix.Eclipse.BatchThumbnailViewer
{
    /// <summary>
    /// Represents an image browser.
    /// </summary>
    public class EclipseImageBrowser : ImageBrowser<GroupId, ItemId>
    {
        #region members
        protected Galtarix.Eclipse.JobsManagement.DiskBatch m_currentBatch;
        #endregion

        #region properties
        public Galtarix.Eclipse.JobsManagement.DiskBatch CurrentBatch { get { return m_currentBatch; } set { m_currentBatch = value; } }
        #endregion

        protected override Bitmap GetBitmap(GroupId gId, ItemId iId)
        {
            if (m_currentBatch == null)
                return null;
            // The item's sheet number plays no part in the lookup.
            return m_currentBatch.GetThumbnail(new Galtarix.Eclipse.JobsManagement.PageID(gId.DocNumber, iId.PageNumber), m_itemSize);
        }

        protected override void BeginOnPaint()
        {
            base.BeginOnPaint();
            Galtarix.VRS.UI.Common.JobBaseManager.ImageUtility.BeginBatchProcess();
        }

        protected override void EndOnPaint()
        {
            base.EndOnPaint();
            Galtarix.VRS.UI.Common.JobBaseManager.ImageUtility.EndBatchProcess();
        }
    }
}
