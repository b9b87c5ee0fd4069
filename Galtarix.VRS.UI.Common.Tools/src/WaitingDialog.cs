/*
 * Progress dialog form whose labels, bars, cancel button and show timer are built by
 * InitializeComponent.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Timer = System.Windows.Forms.Timer;

namespace Galtarix.VRS.UI.Common.Tools
{
    public partial class WaitingDialog: DevExpress.XtraEditors.XtraForm
    {
        public WaitingDialog()
        {
            InitializeComponent();
        }
    }
}
