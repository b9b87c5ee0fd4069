// Stand-in for DevExpress.XtraTab (tab control and pages) on the WinForms TabControl.
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
	public class XtraTabControl : TabControl
	{
	}

	public class XtraTabPage : TabPage
	{
	}
}
