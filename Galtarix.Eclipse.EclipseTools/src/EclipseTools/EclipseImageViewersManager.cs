using System.Windows.Forms;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.EclipseTools
{
    /// <summary>
    /// ImageViewersManager with the Eclipse viewer IDs, view modes and commands. The Eclipse image
    /// viewer IDs carry the same numbers as ImageViewerID.
    /// </summary>
    public abstract class EclipseImageViewersManager : ImageViewersManager
    {
        public delegate void EclipseViewModeChangedEvent(EclipseImageViewModes eViewMode);

        public new event EclipseViewModeChangedEvent ViewModeChanged;

        /// <summary>
        /// A viewer asks for another view mode, e.g. panning after a zoom on a rectangle.
        /// </summary>
        public event EclipseViewModeChangedEvent RequestChangeViewMode;

        public new EclipseImageViewerID ImageViewerID
        {
            get { return (EclipseImageViewerID)base.ImageViewerID; }
            set { base.ImageViewerID = (ImageViewerID)value; }
        }

        public virtual void Initialize(Control imageViewerUI, EclipseImageViewerID imageViewerID, bool bShowView)
        {
            base.Initialize(imageViewerUI, (ImageViewerID)imageViewerID, bShowView);
        }

        /// <summary>
        /// Does nothing by default; viewers override it to handle commands.
        /// </summary>
        public virtual void OnCommand(EclipseViewerCommand eViewerCommand)
        {
        }

        public void OnViewModeChanged(EclipseImageViewModes eViewMode)
        {
            if (ViewModeChanged != null)
            {
                ViewModeChanged(eViewMode);
            }
        }

        public void OnRequestChangeViewMode(EclipseImageViewModes eViewMode)
        {
            if (RequestChangeViewMode != null)
            {
                RequestChangeViewMode(eViewMode);
            }
        }
    }
}
