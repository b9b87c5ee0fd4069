/*
 * Wraps one WinForms control that displays images, together with an identifier for it, as a base
 * class whose subclasses must supply the packed-layout behavior. Initialize stores the identifier
 * and the control, then shows or hides the control. The show, hide, enable and disable methods
 * each re-post themselves to the control's UI thread when called from another thread. Exit clears
 * both values, so a control must be set again before any view method runs. Page double-clicks and
 * view-mode changes reach subscribers through events.
 */
using System;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Tools
{
    public abstract class ImageViewersManager
    {
        #region Props

        public ImageViewerID ImageViewerID { get; set; } = ImageViewerID.None;

        #endregion

        #region Methods

        #region Public

        public delegate void ViewModeChangedEvent(ImageViewModes eViewMode);
        public event EventHandler<PageDblClickEventArgs> PageDblClickEvent;
        public event ViewModeChangedEvent ViewModeChanged;

        /// <summary>
        /// The control is stored before ShowView or HideView runs, since both read ImageViewerUI.
        /// </summary>
        public virtual void Initialize(Control imageViewerUI, ImageViewerID imageViewerID, bool bShowView)
        {
            this.ImageViewerID = imageViewerID;

            ImageViewerUI = imageViewerUI;
            if (bShowView)
            {
                ShowView();
            }
            else
            {
                HideView();
            }
        }

        public virtual void ShowView()
        {
            if (ImageViewerUI.InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once, so the control may still be
                // hidden when this method returns; on the UI thread the re-entered call takes the
                // else branch.
                UpdateUICallback d = new UpdateUICallback(ShowView);
                ImageViewerUI.BeginInvoke(d);
            }
            else
            {
                ImageViewerUI.Show();
            }
        }

        public virtual void HideView()
        {
            if (ImageViewerUI.InvokeRequired)
            {
                UpdateUICallback d = new UpdateUICallback(HideView);
                ImageViewerUI.BeginInvoke(d);
            }
            else
            {
                ImageViewerUI.Hide();
            }
        }

        public virtual void EnableView()
        {
            if (ImageViewerUI.InvokeRequired)
            {
                ImageViewerUI.BeginInvoke(new MethodInvoker(EnableView));
            }
            else
            {
                ImageViewerUI.Enabled = true;
            }
        }

        public virtual void DisableView()
        {
            if (ImageViewerUI.InvokeRequired)
            {
                ImageViewerUI.BeginInvoke(new MethodInvoker(DisableView));
            }
            else
            {
                ImageViewerUI.Enabled = false;
            }
        }

        public abstract void ShowPackedLayout(bool isPacked);

        public virtual void Exit()
        {
            ImageViewerID = ImageViewerID.None;
            // After this, every view method dereferences a null control until Initialize or the
            // setter supplies a new one.
            ImageViewerUI = null;
         }

        public virtual void OnCommand(ViewerCommand eViewerCommand)
        {
        }
        public virtual void OnPageDblClick(int nDocumentNumber, int nPageNumber)
        {
            if (PageDblClickEvent != null)
            {
                // The sender is this manager, and the arguments carry the document and page
                // numbers unchanged.
                PageDblClickEvent(this, new PageDblClickEventArgs(nDocumentNumber, nPageNumber));
            }
        }

        public void OnViewModeChanged(ImageViewModes eViewMode)
        {
            if (ViewModeChanged != null)
            {
                ViewModeChanged(eViewMode);
            }
        }

        #endregion Public

        #endregion

        #region private 
        #region Props
        private Control m_imageViewerUI = null;
        public Control ImageViewerUI
        {
            get
            {
                return m_imageViewerUI;
            }
            set
            {
                m_imageViewerUI = value;
            }
        }
        #endregion

        private delegate void UpdateUICallback();
        #endregion
    }
}
