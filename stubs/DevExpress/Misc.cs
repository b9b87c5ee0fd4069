// Stand-in for DevExpress.XtraTab (tab control) on the WinForms TabControl.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraTab
{
	public class XtraTabPage : TabPage
	{
	}

	/// <summary>A tab control; SelectedTabPage and SelectedPageChanged as the code names them.</summary>
	public class XtraTabControl : TabControl
	{
		public XtraTabPage SelectedTabPage { get { return SelectedTab as XtraTabPage; } set { SelectedTab = value; } }
		public int SelectedTabPageIndex { get { return SelectedIndex; } set { SelectedIndex = value; } }
	}
}
