// Stand-in for DevExpress.XtraBars.Ribbon: the ribbon shows its pages as tabs and the selected page's groups with their items as clickable ToolStrip items; the application menu, quick access toolbar and status bar likewise.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
	/// <summary>Holds the look and feel that bars and ribbons use.</summary>
	public class BarAndDockingController : Component
	{
		public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel(null);
	}
}

namespace DevExpress.XtraBars.Ribbon
{
	[Flags]
	public enum RibbonItemStyles { Default = 0, Large = 1, SmallWithText = 2, SmallWithoutText = 4, All = 7 }

	public enum RibbonPageGroupState { Auto, Expanded, Collapsed }

	public enum RibbonPageGroupItemsLayout { Default, OneRow, TwoRows, ThreeRows }

	public enum RibbonQuickAccessToolbarLocation { Default, Above, Below, Hidden }

	/// <summary>A group of a page: its item links, shown in columns under a caption.</summary>
	public class RibbonPageGroup : Component
	{
		readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
		string text;
		bool visible = true;

		public RibbonPageGroup() { itemLinks.Changed += (s, e) => Changed(); }

		public string Name { get; set; }
		public object Tag { get; set; }
		public string KeyTip { get; set; }
		public Image Glyph { get { return ImageOptions.Image; } set { ImageOptions.Image = value; } }
		public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
		/// <summary>
		/// CaptionButtonVisible, ShowCaptionButton, State and AllowTextClipping are only stored in
		/// this stub. No group is ever drawn with a caption button or collapsed, unlike DevExpress,
		/// where State set to Collapsed shrinks the group to a single drop-down button.
		/// </summary>
		public DefaultBoolean CaptionButtonVisible { get; set; }
		public bool ShowCaptionButton { get; set; } = true;
		public RibbonPageGroupState State { get; set; }
		public bool AllowTextClipping { get; set; }
		public RibbonPageGroupItemsLayout ItemsLayout { get; set; }
		public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
		public RibbonPage Page { get; internal set; }

		public string Text { get { return text; } set { text = value; Changed(); } }
		public bool Visible { get { return visible; } set { if (visible != value) { visible = value; Changed(); } } }

		void Changed() { if (Page != null) Page.Changed(); }
	}

	public class RibbonPageGroupCollection : Collection<RibbonPageGroup>
	{
		readonly RibbonPage page;

		internal RibbonPageGroupCollection(RibbonPage page) { this.page = page; }

		public void AddRange(RibbonPageGroup[] groups) { foreach (RibbonPageGroup g in groups) Add(g); }

		protected override void InsertItem(int index, RibbonPageGroup item) { base.InsertItem(index, item); item.Page = page; page.Changed(); }
		protected override void RemoveItem(int index) { this[index].Page = null; base.RemoveItem(index); page.Changed(); }
	}

	/// <summary>A tab of the ribbon with its groups.</summary>
	public class RibbonPage : Component
	{
		string text;
		bool visible = true;

		public RibbonPage()
		{
			Groups = new RibbonPageGroupCollection(this);
		}

		public string Name { get; set; }
		public object Tag { get; set; }
		public string KeyTip { get; set; }
		public RibbonPageGroupCollection Groups { get; private set; }
		public RibbonControl Ribbon { get; internal set; }

		public string Text { get { return text; } set { text = value; if (Ribbon != null) Ribbon.Changed(); } }
		// An unchanged value rebuilds nothing, so a box being typed in keeps its focus.
		public bool Visible { get { return visible; } set { if (visible == value) return; visible = value; if (Ribbon != null) Ribbon.Changed(); } }

		internal ToolStripItem Tab;

		internal void Changed() { if (Ribbon != null) Ribbon.Changed(); }
	}

	public class RibbonPageCollection : Collection<RibbonPage>
	{
		readonly RibbonControl ribbon;

		internal RibbonPageCollection(RibbonControl ribbon) { this.ribbon = ribbon; }

		public void AddRange(RibbonPage[] pages) { foreach (RibbonPage p in pages) Add(p); }

		protected override void InsertItem(int index, RibbonPage item) { base.InsertItem(index, item); item.Ribbon = ribbon; ribbon.Changed(); }
		protected override void RemoveItem(int index) { this[index].Ribbon = null; base.RemoveItem(index); ribbon.Changed(); }
		protected override void ClearItems() { foreach (RibbonPage p in this) p.Ribbon = null; base.ClearItems(); ribbon.Changed(); }
	}

	/// <summary>The quick access toolbar: item links shown above or below the ribbon.</summary>
	public class RibbonQuickAccessToolbar
	{
		internal RibbonQuickAccessToolbar(BarItemLinkCollection links) { ItemLinks = links; }
		public BarItemLinkCollection ItemLinks { get; private set; }
	}

	/// <summary>The ribbon's bar manager: owns its items and knows which edit item is being edited.</summary>
	public class RibbonBarManager : BarManager
	{
		readonly RibbonControl ribbon;
		BarEditItemLink activeEditItemLink;

		internal RibbonBarManager(RibbonControl ribbon) { this.ribbon = ribbon; }

		/// <summary>The edit item link whose editor has the focus.</summary>
		public BarEditItemLink ActiveEditItemLink
		{
			get { return activeEditItemLink != null && activeEditItemLink.ActiveEditor != null && !activeEditItemLink.ActiveEditor.IsDisposed ? activeEditItemLink : null; }
		}

		internal void SetActive(BarEditItemLink link, bool active)
		{
			if (active) activeEditItemLink = link;
			else if (activeEditItemLink == link) activeEditItemLink = null;
		}

		/// <summary>Moves the focus to the link; null takes the focus off the edit item being edited.</summary>
		public void SelectLink(BarItemLink link)
		{
			if (link != null) { link.Focus(); return; }
			activeEditItemLink = null;
			Form f = ribbon.FindForm();
			if (f != null && f.ActiveControl != null && ribbon.Contains(f.ActiveControl)) f.ActiveControl = null;
		}
	}

	/// <summary>
	/// The ribbon: a header row (application button, quick access toolbar, page tabs, page header items),
	/// the selected page's groups (hidden while minimized) and the toolbar below when placed there.
	/// Items are ToolStrip items; a click raises ItemClick, a right click offers the customization menu.
	/// </summary>
	public class RibbonControl : Control, ISupportInitialize
	{
		readonly RibbonPageCollection pages;
		readonly RibbonBarManager manager;
		readonly BarItemLinkCollection toolbarLinks = new BarItemLinkCollection();
		readonly BarItemLinkCollection pageHeaderItemLinks = new BarItemLinkCollection();
		readonly ToolStrip header = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, CanOverflow = true };
		// The groups' height, and under them the scroll bar that reaches the groups a narrow window does not show.
		readonly Panel pagePanel = new Panel { Dock = DockStyle.Top, Height = 112 + SystemInformation.HorizontalScrollBarHeight };
		readonly FlowLayoutPanel groupsPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoScroll = true };
		readonly ToolStrip toolbarBelow = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top, Visible = false };
		readonly BarAndDockingController controller = new BarAndDockingController();
		RibbonPage selectedPage, shownPage;
		RibbonQuickAccessToolbarLocation toolbarLocation;
		bool minimized, dirty, rebuildPosted;
		int initCount;
		ToolTipController toolTipController;

		public RibbonControl()
		{
			pages = new RibbonPageCollection(this);
			manager = new RibbonBarManager(this);
			Toolbar = new RibbonQuickAccessToolbar(toolbarLinks);
			ExpandCollapseItem = new BarButtonItem { Caption = "^" };
			ExpandCollapseItem.ItemClick += (s, e) => Minimized = !Minimized;
			SearchEditItem = new BarEditItem { Edit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit() };
			toolbarLinks.Changed += (s, e) => Changed();
			pageHeaderItemLinks.Changed += (s, e) => Changed();
			pagePanel.Controls.Add(groupsPanel);
			Controls.Add(toolbarBelow);
			Controls.Add(pagePanel);
			Controls.Add(header);
			Dock = DockStyle.Top;
			foreach (Control c in new Control[] { header, pagePanel, groupsPanel, toolbarBelow }) Forward(c);
			UpdateHeight();
		}

		public event EventHandler SelectedPageChanged;
		public event RibbonCustomizationMenuEventHandler ShowCustomizationMenu;

		public RibbonPageCollection Pages { get { return pages; } }
		public RibbonBarManager Manager { get { return manager; } }
		public BarItems Items { get { return manager.Items; } }
		public RepositoryItemCollection RepositoryItems { get { return manager.RepositoryItems; } }
		public List<BarManagerCategory> Categories { get; } = new List<BarManagerCategory>();
		public RibbonQuickAccessToolbar Toolbar { get; private set; }
		public BarItemLinkCollection QuickToolbarItemLinks { get { return toolbarLinks; } }
		public BarItemLinkCollection PageHeaderItemLinks { get { return pageHeaderItemLinks; } }
		public BarButtonItem ExpandCollapseItem { get; private set; }
		public BarEditItem SearchEditItem { get; private set; }
		public int MaxItemId { get; set; }
		/// <summary>
		/// Key tips, on the application button, pages and groups, are only stored. This stub shows
		/// none when Alt is pressed, unlike the DevExpress ribbon.
		/// </summary>
		public string ApplicationButtonKeyTip { get; set; }
		public Bitmap ApplicationIcon { get; set; }
		public BarItemImageOptions ApplicationButtonImageOptions { get; } = new BarItemImageOptions();
		public PopupControl ApplicationButtonDropDownControl { get; set; }
		public DefaultBoolean TransparentEditorsMode { get; set; }
		public RibbonStatusBar StatusBar { get; set; }

		public ToolTipController ToolTipController
		{
			get { return toolTipController; }
			set { toolTipController = value; if (value != null) value.Attach(this); }
		}

		public BarAndDockingController GetController() { return controller; }

		public RibbonPage SelectedPage
		{
			get { return selectedPage; }
			set
			{
				if (selectedPage == value) return;
				selectedPage = value;
				Changed();
				if (SelectedPageChanged != null) SelectedPageChanged(this, EventArgs.Empty);
			}
		}

		public bool Minimized
		{
			get { return minimized; }
			set
			{
				if (minimized == value) return;
				minimized = value;
				Changed();
			}
		}

		public RibbonQuickAccessToolbarLocation ToolbarLocation
		{
			get { return toolbarLocation; }
			set { toolbarLocation = value; Changed(); }
		}

		public void BeginInit() { initCount++; }

		public void EndInit() { if (--initCount <= 0) { initCount = 0; Changed(); } }

		/// <summary>Notes that the ribbon must be shown again; done once, after the current changes.</summary>
		internal void Changed()
		{
			dirty = true;
			if (initCount > 0 || !IsHandleCreated || rebuildPosted) return;
			rebuildPosted = true;
			BeginInvoke((MethodInvoker)(() => { rebuildPosted = false; Rebuild(); }));
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Rebuild();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			manager.Form = FindForm();
		}

		/// <summary>The page shown: the selected one if visible, else the first visible one.</summary>
		RibbonPage CurrentPage()
		{
			if (selectedPage != null && selectedPage.Visible && selectedPage.Ribbon == this) return selectedPage;
			foreach (RibbonPage p in pages) if (p.Visible) return p;
			return null;
		}

		void Rebuild()
		{
			if (!dirty || initCount > 0) return;
			dirty = false;
			SuspendLayout();
			BuildHeader();
			RibbonPage page = CurrentPage();
			if (page != selectedPage && page != null) { selectedPage = page; if (SelectedPageChanged != null) SelectedPageChanged(this, EventArgs.Empty); }
			BuildGroups(page);
			pagePanel.Visible = !minimized;
			bool below = toolbarLocation == RibbonQuickAccessToolbarLocation.Below;
			toolbarBelow.Visible = below;
			if (below) LinksView.Fill(toolbarBelow.Items, toolbarLinks, false);
			else LinksView.Clear(toolbarBelow.Items);
			UpdateHeight();
			ResumeLayout();
		}

		void BuildHeader()
		{
			LinksView.Clear(header.Items);
			ToolStripItem appButton = ApplicationButtonDropDownControl == null ? null : new ToolStripButton("Menu", ApplicationButtonImageOptions.Image) { ToolTipText = "Menu" };
			if (appButton != null)
			{
				appButton.Click += (s, e) => ApplicationButtonDropDownControl.ShowPopup(header.PointToScreen(new Point(appButton.Bounds.Left, appButton.Bounds.Bottom)));
				header.Items.Add(appButton);
			}
			if (toolbarLocation == RibbonQuickAccessToolbarLocation.Default || toolbarLocation == RibbonQuickAccessToolbarLocation.Above)
			{
				foreach (BarItemLink l in toolbarLinks) header.Items.Add(l.Item.CreateView(l, false));
				header.Items.Add(new ToolStripSeparator());
			}
			RibbonPage current = CurrentPage();
			foreach (RibbonPage p in pages)
			{
				p.Tab = null;
				if (!p.Visible) continue;
				RibbonPage page = p;
				ToolStripButton tab = new ToolStripButton(p.Text) { Checked = p == current };
				// While minimized, a click on the selected page's tab expands the ribbon here. The
				// DevExpress ribbon instead shows the page in a popup and stays minimized.
				tab.Click += (s, e) => { if (minimized && SelectedPage == page) Minimized = false; SelectedPage = page; };
				tab.DoubleClick += (s, e) => Minimized = !Minimized;
				tab.DoubleClickEnabled = true;
				p.Tab = tab;
				header.Items.Add(tab);
			}
			ToolStripItem collapse = ExpandCollapseItem.CreateView(new BarItemLink { Item = ExpandCollapseItem, UserCaption = minimized ? "v" : "^", UserDefine = BarLinkUserDefines.Caption }, false);
			collapse.Alignment = ToolStripItemAlignment.Right;
			header.Items.Add(collapse);
			foreach (BarItemLink l in pageHeaderItemLinks)
			{
				ToolStripItem t = l.Item.CreateView(l, false);
				t.Alignment = ToolStripItemAlignment.Right;
				header.Items.Add(t);
			}
		}

		void BuildGroups(RibbonPage page)
		{
			// A page shown again keeps the place it was scrolled to.
			Point scroll = page == shownPage ? groupsPanel.AutoScrollPosition : Point.Empty;
			foreach (Control c in groupsPanel.Controls.Cast()) DisposeView(c);
			groupsPanel.Controls.Clear();
			shownPage = page;
			if (page == null || minimized) return;
			foreach (RibbonPageGroup g in page.Groups)
			{
				if (!g.Visible) continue;
				groupsPanel.Controls.Add(BuildGroup(g));
			}
			groupsPanel.PerformLayout();
			groupsPanel.AutoScrollPosition = new Point(-scroll.X, -scroll.Y);
		}

		/// <summary>A group: its links in columns (a large item alone, small ones up to three a column) over its caption.</summary>
		Control BuildGroup(RibbonPageGroup g)
		{
			int rows = g.ItemsLayout == RibbonPageGroupItemsLayout.OneRow ? 1 : g.ItemsLayout == RibbonPageGroupItemsLayout.TwoRows ? 2 : 3;
			Panel box = new Panel { Height = 104, Margin = new Padding(2), BorderStyle = BorderStyle.FixedSingle };
			FlowLayoutPanel columns = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false, AutoSize = false, Padding = Padding.Empty };
			Label caption = new Label { Dock = DockStyle.Bottom, Text = g.Text, TextAlign = ContentAlignment.MiddleCenter, Height = 16, ForeColor = SystemColors.GrayText };
			box.Controls.Add(columns);
			box.Controls.Add(caption);
			ToolStrip column = null;
			int inColumn = 0;
			foreach (BarItemLink l in g.ItemLinks)
			{
				bool large = (l.Item.RibbonStyle & RibbonItemStyles.Large) != 0 || l.Item is SkinRibbonGalleryBarItem;
				l.UseLargeImage = large;
				if (column == null || large || inColumn >= rows || l.BeginGroup)
				{
					column = NewColumn();
					columns.Controls.Add(column);
					inColumn = 0;
				}
				column.Items.Add(l.Item.CreateView(l, false));
				inColumn++;
				if (large) { column = null; }
			}
			// A column takes the width its items need whenever they change (a caption, an image, an item shown or hidden), and the group the width of its columns.
			int captionWidth = TextRenderer.MeasureText(g.Text ?? string.Empty, Font).Width + 24;
			EventHandler fit = (s, e) =>
			{
				int width = 0;
				foreach (Control c in columns.Controls)
				{
					if (c.Size != c.PreferredSize) c.Size = c.PreferredSize;
					width += c.Width + c.Margin.Horizontal;
				}
				box.Width = Math.Max(width + 6, captionWidth);
			};
			foreach (Control c in columns.Controls) ((ToolStrip)c).LayoutCompleted += fit;
			fit(null, EventArgs.Empty);
			Forward(box);
			Forward(columns);
			return box;
		}

		ToolStrip NewColumn()
		{
			ToolStrip t = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = true, CanOverflow = false, Margin = Padding.Empty, Padding = Padding.Empty };
			t.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
			t.RenderMode = ToolStripRenderMode.System;
			Forward(t);
			return t;
		}

		static void DisposeView(Control c)
		{
			foreach (Control child in c.Controls.Cast()) DisposeView(child);
			ToolStrip t = c as ToolStrip;
			if (t != null) LinksView.Clear(t.Items);
			c.Dispose();
		}

		void UpdateHeight()
		{
			int h = header.Height + (pagePanel.Visible ? pagePanel.Height : 0) + (toolbarBelow.Visible ? toolbarBelow.Height : 0);
			if (Height != h) Height = h;
		}

		/// <summary>Reports a child's mouse as the ribbon's own: moves, clicks, leaving, and the right click that opens the customization menu.</summary>
		void Forward(Control c)
		{
			c.MouseMove += (s, e) => OnMouseMove(Translate(c, e));
			c.MouseClick += (s, e) => OnMouseClick(Translate(c, e));
			c.MouseLeave += (s, e) => { if (!RectangleToScreen(ClientRectangle).Contains(Cursor.Position)) OnMouseLeave(e); };
			c.MouseUp += (s, e) => { if (e.Button == MouseButtons.Right) ShowCustomization(Translate(c, e).Location); };
		}

		MouseEventArgs Translate(Control c, MouseEventArgs e)
		{
			Point p = PointToClient(c.PointToScreen(e.Location));
			return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
		}

		/// <summary>The item link under a point of the ribbon, if any.</summary>
		public RibbonHitInfo CalcHitInfo(Point point)
		{
			// The hit info here only ever reports an item link: pages, page groups and the other
			// parts of the ribbon are never found, unlike the DevExpress RibbonHitInfo, which also
			// tells the page, the group and the kind of element under the point.
			RibbonHitInfo hit = new RibbonHitInfo();
			Point screen = PointToScreen(point);
			foreach (BarItemLink l in AllLinks())
			{
				ToolStripItem v = l.View;
				if (v == null || v.Owner == null || !v.Visible || !v.Owner.Visible) continue;
				if (v.Owner.RectangleToScreen(v.Bounds).Contains(screen)) { hit.Item = l; hit.InItem = true; break; }
			}
			return hit;
		}

		IEnumerable<BarItemLink> AllLinks()
		{
			foreach (BarItemLink l in toolbarLinks) yield return l;
			foreach (BarItemLink l in pageHeaderItemLinks) yield return l;
			if (shownPage != null)
				foreach (RibbonPageGroup g in shownPage.Groups)
					foreach (BarItemLink l in g.ItemLinks) yield return l;
		}

		/// <summary>Offers: add the item under the pointer to the toolbar, remove it from there, move the toolbar, minimize.</summary>
		void ShowCustomization(Point point)
		{
			RibbonHitInfo hit = CalcHitInfo(point);
			BarItem target = hit.Item == null ? null : hit.Item.Item;
			PopupMenu menu = new PopupMenu { Ribbon = this };
			BarButtonItem add = new BarButtonItem { Caption = "Add to Quick Access Toolbar", Enabled = target != null };
			BarButtonItem remove = new BarButtonItem { Caption = "Remove from Quick Access Toolbar", Enabled = target != null };
			BarButtonItem move = new BarButtonItem { Caption = toolbarLocation == RibbonQuickAccessToolbarLocation.Below ? "Show Quick Access Toolbar Above the Ribbon" : "Show Quick Access Toolbar Below the Ribbon" };
			BarButtonItem minimize = new BarButtonItem { Caption = "Minimize the Ribbon", ButtonStyle = BarButtonStyle.Check, Down = minimized };
			add.ItemClick += (s, e) => { bool there = false; foreach (BarItemLink l in toolbarLinks) there |= l.Item == target; if (!there) toolbarLinks.Add(target); };
			remove.ItemClick += (s, e) => { foreach (BarItemLink l in new List<BarItemLink>(toolbarLinks)) if (l.Item == target) toolbarLinks.Remove(l); };
			move.ItemClick += (s, e) => ToolbarLocation = toolbarLocation == RibbonQuickAccessToolbarLocation.Below ? RibbonQuickAccessToolbarLocation.Above : RibbonQuickAccessToolbarLocation.Below;
			minimize.ItemClick += (s, e) => Minimized = !minimized;
			menu.ItemLinks.Add(add);
			menu.ItemLinks.Add(remove);
			menu.ItemLinks.Add(move, true);
			menu.ItemLinks.Add(minimize);
			RibbonCustomizationMenuEventArgs a = new RibbonCustomizationMenuEventArgs(hit, menu);
			if (ShowCustomizationMenu != null) ShowCustomizationMenu(this, a);
			if (!a.ShowCustomizationMenu) return;
			menu.CloseUp += (s, e) => BeginInvoke((MethodInvoker)menu.Dispose);
			menu.ShowPopup(PointToScreen(point));
		}
	}

	internal static class ControlListExtensions
	{
		internal static Control[] Cast(this Control.ControlCollection controls)
		{
			Control[] a = new Control[controls.Count];
			controls.CopyTo(a, 0);
			return a;
		}
	}

	public class RibbonCustomizationMenuEventArgs : EventArgs
	{
		public RibbonCustomizationMenuEventArgs(RibbonHitInfo hitInfo, PopupMenu menu) { HitInfo = hitInfo; CustomizationMenu = menu; ShowCustomizationMenu = true; }
		public RibbonHitInfo HitInfo { get; private set; }
		public PopupMenu CustomizationMenu { get; private set; }
		public bool ShowCustomizationMenu { get; set; }
	}

	public delegate void RibbonCustomizationMenuEventHandler(object sender, RibbonCustomizationMenuEventArgs e);

	/// <summary>The bar at the bottom of a ribbon form: its links as a status strip.</summary>
	public class RibbonStatusBar : Control
	{
		readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
		// The items wrap onto another row when the window is too narrow for them, and the bar grows to show every row.
		readonly StatusStrip strip = new StatusStrip { Dock = DockStyle.Fill, SizingGrip = false, LayoutStyle = ToolStripLayoutStyle.Flow };
		bool posted;

		public RibbonStatusBar()
		{
			Controls.Add(strip);
			Dock = DockStyle.Bottom;
			itemLinks.Changed += (s, e) => Changed();
			strip.LayoutCompleted += (s, e) =>
			{
				int bottom = 0;
				foreach (ToolStripItem t in strip.Items) if (t.Available) bottom = Math.Max(bottom, t.Bounds.Bottom + t.Margin.Bottom);
				Height = Math.Max(DefaultSize.Height, bottom + strip.Padding.Bottom);
			};
		}

		protected override Size DefaultSize { get { return new Size(200, 24); } }

		public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
		public RibbonControl Ribbon { get; set; }
		public bool ShowSizeGrip { get { return strip.SizingGrip; } set { strip.SizingGrip = value; } }

		void Changed()
		{
			if (!IsHandleCreated || posted) return;
			posted = true;
			BeginInvoke((MethodInvoker)(() => { posted = false; Fill(); }));
		}

		void Fill()
		{
			LinksView.Fill(strip.Items, itemLinks, false);
		}

		protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); Fill(); }
	}

	/// <summary>A form with a ribbon at its top and a status bar at its bottom.</summary>
	public class RibbonForm : Form
	{
		UserLookAndFeel lookAndFeel;
		bool hadKeyboard;

		public RibbonControl Ribbon { get; set; }
		public RibbonStatusBar StatusBar { get; set; }
		/// <summary>
		/// AllowFormGlass is only stored. This form keeps the standard Windows frame and does not
		/// draw the ribbon into its title bar, as the DevExpress RibbonForm does.
		/// </summary>
		public DefaultBoolean AllowFormGlass { get; set; }
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel ?? (lookAndFeel = new UserLookAndFeel(this)); } }

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			hadKeyboard = XtraForm.TakeKeyboardBack(this, hadKeyboard);
		}
	}

	/// <summary>The menu of the application button: its links at the left, the right pane beside them and the bottom pane under them.</summary>
	public class ApplicationMenu : PopupMenu
	{
		ToolStripDropDown dropDown;

		public ApplicationMenu() { }
		public ApplicationMenu(IContainer container) : base(container) { }

		public int RightPaneWidth { get; set; } = 250;
		public int MinWidth { get; set; }
		public bool ShowRightPane { get; set; }
		public PopupControlContainer RightPaneControlContainer { get; set; }
		public PopupControlContainer BottomPaneControlContainer { get; set; }

		public override void ShowPopup(Point screenPoint)
		{
			HidePopup();
			Panel content = new Panel();
			MenuStrip left = new MenuStrip { Dock = DockStyle.Left, LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow, AutoSize = true };
			LinksView.Fill(left.Items, ItemLinks, true);
			int width = Math.Max(MinWidth, left.PreferredSize.Width + 8), height = left.PreferredSize.Height;
			if (ShowRightPane && RightPaneControlContainer != null)
			{
				RightPaneControlContainer.ShowIn(content, DockStyle.Fill);
				width += RightPaneWidth;
				height = Math.Max(height, RightPaneControlContainer.Height);
			}
			content.Controls.Add(left);
			if (BottomPaneControlContainer != null)
			{
				BottomPaneControlContainer.ShowIn(content, DockStyle.Bottom);
				height += BottomPaneControlContainer.Height;
			}
			content.Size = new Size(width, height);
			ToolStripControlHost host = new ControlHost(content) { AutoSize = false, Size = content.Size, Margin = Padding.Empty, Padding = Padding.Empty };
			dropDown = new ToolStripDropDown { Padding = Padding.Empty };
			dropDown.Items.Add(host);
			LinksView.ReleaseKeyboardOnClose(dropDown);
			ToolStripDropDown mine = dropDown;
			ItemClickEventHandler close = (s, e) => HidePopup();
			BarManager manager = Ribbon != null ? Ribbon.Manager : Manager;
			if (manager != null) manager.ItemPress += close;
			dropDown.Closed += (s, e) =>
			{
				if (manager != null) manager.ItemPress -= close;
				if (RightPaneControlContainer != null) RightPaneControlContainer.HideIn();
				if (BottomPaneControlContainer != null) BottomPaneControlContainer.HideIn();
				RaiseCloseUp();
				mine.BeginInvoke((MethodInvoker)(() => { LinksView.Clear(left.Items); mine.Dispose(); }));
				if (dropDown == mine) dropDown = null;
			};
			RaisePopup();
			dropDown.Show(screenPoint);
		}

		public override void HidePopup()
		{
			if (dropDown != null && dropDown.Visible) dropDown.Close();
			else base.HidePopup();
		}
	}

	/// <summary>An entry of a gallery.</summary>
	public class GalleryItem
	{
		public string Caption { get; set; }
		public object Value { get; set; }
		public string Hint { get; set; }
		public string Description { get; set; }
		public object Tag { get; set; }
		public bool Checked { get; set; }
	}

	public class GalleryItemCollection : Collection<GalleryItem>
	{
	}

	public class GalleryItemGroup
	{
		public string Caption { get; set; }
		public GalleryItemCollection Items { get; } = new GalleryItemCollection();
	}

	public class GalleryItemGroupCollection : Collection<GalleryItemGroup>
	{
	}

	/// <summary>The entries of a gallery item, in groups.</summary>
	public class InRibbonGallery
	{
		public GalleryItemGroupCollection Groups { get; } = new GalleryItemGroupCollection();
		public bool AllowHoverImages { get; set; }
		/// <summary>
		/// ColumnCount, the image settings, ItemCheckMode and the items' Description are only
		/// stored. The drop-down list that this stub builds from the gallery ignores all of them.
		/// </summary>
		public int ColumnCount { get; set; }
		public bool FixedHoverImageSize { get; set; }
		public Size ImageSize { get; set; }
		public Gallery.ItemCheckMode ItemCheckMode { get; set; }
		public DevExpress.Utils.Drawing.ImageLayoutMode ItemImageLayout { get; set; }
		public Locations ItemImageLocation { get; set; }
		public DevExpress.Skins.SkinPaddingEdges ItemImagePadding { get; set; }

		public List<GalleryItem> GetAllItems()
		{
			List<GalleryItem> all = new List<GalleryItem>();
			foreach (GalleryItemGroup g in Groups) all.AddRange(g.Items);
			return all;
		}
	}

	public class GalleryItemClickEventArgs : EventArgs
	{
		public GalleryItemClickEventArgs(GalleryItem item) { Item = item; }
		public GalleryItem Item { get; private set; }
	}

	public delegate void GalleryItemClickEventHandler(object sender, GalleryItemClickEventArgs e);
}

namespace DevExpress.XtraBars.Ribbon.Gallery
{
	public enum ItemCheckMode { None, SingleCheck, SingleRadio, Multiple, SingleRadioInGroup }
}

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
	/// <summary>What lies under a point of the ribbon: the item link, if any.</summary>
	public class RibbonHitInfo
	{
		public BarItemLink Item { get; internal set; }
		public bool InItem { get; internal set; }
	}
}

namespace DevExpress.XtraBars
{
	using DevExpress.XtraBars.Ribbon;

	/// <summary>A gallery of the known skins; picking one applies it to the whole program and raises GalleryItemClick.</summary>
	public class SkinRibbonGalleryBarItem : BarItem
	{
		public SkinRibbonGalleryBarItem()
		{
			GalleryItemGroup group = new GalleryItemGroup { Caption = "Skins" };
			foreach (DevExpress.Skins.SkinContainer s in DevExpress.Skins.SkinManager.Default.Skins) group.Items.Add(new GalleryItem { Caption = s.SkinName, Value = s.SkinName, Hint = s.SkinName });
			Gallery.Groups.Add(group);
		}

		public event GalleryItemClickEventHandler GalleryItemClick;

		public InRibbonGallery Gallery { get; } = new InRibbonGallery();

		internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
		{
			// The skins are offered as a plain drop-down list of names with the active one
			// checked. The DevExpress item shows them as an in-ribbon gallery of skin images.
			ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			t.DropDownItems.Add(new ToolStripMenuItem());
			t.DropDownOpening += (s, e) =>
			{
				t.DropDownItems.Clear();
				string current = UserLookAndFeel.Default.ActiveSkinName;
				foreach (GalleryItemGroup g in Gallery.Groups)
					foreach (GalleryItem gi in g.Items)
					{
						GalleryItem item = gi;
						ToolStripMenuItem mi = new ToolStripMenuItem(gi.Caption) { ToolTipText = gi.Hint, Checked = string.Equals(current, gi.Value as string ?? gi.Caption, StringComparison.OrdinalIgnoreCase) };
						mi.Click += (s2, e2) => OnGalleryItemClick(item);
						t.DropDownItems.Add(mi);
					}
			};
			return t;
		}

		void OnGalleryItemClick(GalleryItem item)
		{
			UserLookAndFeel.Default.SetSkinStyle(item.Value as string ?? item.Caption);
			if (GalleryItemClick != null) GalleryItemClick(this, new GalleryItemClickEventArgs(item));
		}
	}
}

namespace DevExpress.Utils
{
	public enum Locations { Default, Top, Left, Right, Bottom }
}

namespace DevExpress.Utils.Drawing
{
	public enum ImageLayoutMode { Default, MiddleCenter, Stretch, ZoomInside }
}
