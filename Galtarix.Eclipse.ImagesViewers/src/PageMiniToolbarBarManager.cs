/*
 * Intercepts command keys for a bar manager tied to the single image viewer's mini toolbar. Escape
 * and F1/Help are handled first. Any other key is matched against the SuperTip text of the bar
 * items, and the first matching item is clicked. Keys left unmatched reach the base BarManager.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraBars;
using Galtarix.Eclipse.EclipseTools;

namespace Galtarix.Eclipse.ImagesViewers
{
    public class PageMiniToolbarBarManager : BarManager
    {
        public PageMiniToolbarBarManager(IContainer container)
            :base(container) { }

        protected override bool ProcessCommandKey(Keys key)
        {
            SingleImageViewerUI singleImageViewerUI = SingleImageViewerManager.Instance.SingleImageViewerUI;
            if (key == Keys.Escape)
            {
                if (singleImageViewerUI != null)
                {
                    singleImageViewerUI.HideMiniToolbar();
                    singleImageViewerUI.ImageViewer.ResetCropRectangle(true);
                }
                // Escape is consumed even when no viewer is present.
                return true;
            }

            if ((key == Keys.F1) || (key == Keys.Help))
            {
                if (singleImageViewerUI != null)
                    singleImageViewerUI.HideMiniToolbar();

                HelpManager.GetInstance().ShowHelp(HelpID.HELP_FILE);

                return true;
            }

            BarItems barItems = base.Items;
            if (barItems != null)
            {
                bool fExecutedUI = false;

                foreach (BarItem barItem in barItems)
                {
                    // A match is any SuperTip whose text contains the key's name, so the first
                    // such item in collection order wins.
                    if ((barItem.SuperTip != null) && (barItem.SuperTip.ToString().Contains(key.ToString())))
                    {
                        barItem.PerformClick();
                        fExecutedUI = true;
                        break;
                    }
                }

                // The toolbar is hidden after any other key whenever Items exists, whether or not
                // an item was clicked.
                if (singleImageViewerUI != null)
                    singleImageViewerUI.HideMiniToolbar();

                if (fExecutedUI)
                    return true;
            }

            return base.ProcessCommandKey(key);
        }

    }
}
