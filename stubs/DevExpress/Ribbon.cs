// Stand-in for DevExpress.XtraBars.Ribbon: the ribbon shows its pages as tabs and the selected page's groups with their items as clickable ToolStrip items.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace DevExpress.XtraBars.Ribbon
{
	[Flags]
	public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

	public class RibbonPageGroup : Component
	{
	}

	public class RibbonPage : Component
	{
	}

	public class RibbonControl : Control
	{
	}

	public class ApplicationMenu : PopupMenu
	{
	}
}

namespace DevExpress.XtraBars.Docking
{
	public class DockPanel : Panel
	{
	}
}
