/*
 * Extends the DevExpress bar manager so pressing Escape hides the owning form, while every other
 * key goes through the normal base handling.
 */
using DevExpress.XtraBars;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galtarix.Eclipse.BatchThumbnailViewer
{

    public class MiniToolbarBarManager : BarManager
    {
        public MiniToolbarBarManager(IContainer container) : base(container)
        { }

        protected override bool ProcessCommandKey(Keys key)
        {
            if (key == Keys.Escape)
            {
                this.Form.Hide();
                // Returning true marks Escape as handled, so the base manager never processes it.
                return true;
            }
            return base.ProcessCommandKey(key);
        }
    }

}
