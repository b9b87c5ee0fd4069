// Stand-in for DevExpress.XtraBars bar managers: each Bar is a WinForms ToolStrip placed in the form's BarDockControl for its side; item shortcuts run on the form's keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
	/// <summary>Owns the items and bars of a form and runs their shortcuts.</summary>
	public class BarManager : Component, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }

		readonly BarItems items;
		readonly Bars bars;
		readonly BarDockControls dockControls;
		readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
		Control form;

		public BarManager() { items = new BarItems(this); bars = new Bars(this); dockControls = new BarDockControls(this); }
		public BarManager(IContainer container) : this() { if (container != null) container.Add(this); }

		public event ItemClickEventHandler ItemClick;
		public event ItemClickEventHandler ItemPress;

		public BarItems Items { get { return items; } }
		public Bars Bars { get { return bars; } }
		public BarDockControls DockControls { get { return dockControls; } }
		public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
		public int MaxItemId { get; set; }
		public bool AllowCustomization { get; set; }
		public bool AllowQuickCustomization { get; set; }
		public bool AllowMoveBarOnToolbar { get; set; }
		public bool AllowShowToolbarsPopup { get; set; }
		public bool CloseButtonAffectAllTabs { get; set; }
		public bool ShowFullMenusAfterDelay { get; set; }
		public bool UseAltKeyForMenu { get; set; }
		public bool UseF10KeyForMenu { get; set; }
		public Bar MainMenu { get; set; }
		public ToolTipController ToolTipController { get; set; }
		public DefaultBoolean RightToLeft { get; set; }

		/// <summary>The services the manager offers: link selection.</summary>
		public object InternalGetService(Type serviceType)
		{
			return serviceType == typeof(ViewInfo.BarSelectionInfo) ? new ViewInfo.BarSelectionInfo() : null;
		}

		/// <summary>The form the bars show on; its key presses reach ProcessCommandKey.</summary>
		public Control Form
		{
			get { return form; }
			set
			{
				if (form != null) form.KeyDown -= Form_KeyDown;
				form = value;
				Form f = value as Form;
				if (f != null) f.KeyPreview = true;
				if (form != null) form.KeyDown += Form_KeyDown;
				foreach (Bar b in bars) b.Place();
			}
		}

		void Form_KeyDown(object sender, KeyEventArgs e)
		{
			if (!e.Handled && ProcessCommandKey(e.KeyData)) e.Handled = true;
		}

		/// <summary>Runs the item whose shortcut is the key; true if one ran.</summary>
		protected virtual bool ProcessCommandKey(Keys key)
		{
			foreach (BarItem i in items) if (i.ProcessShortcut(key)) return true;
			return false;
		}

		internal void RaiseItemClick(ItemClickEventArgs e) { if (ItemClick != null) ItemClick(this, e); }

		internal void RaiseItemPress(ItemClickEventArgs e) { if (ItemPress != null) ItemPress(this, e); }

		internal BarDockControl GetDockControl(BarDockStyle style)
		{
			DockStyle d = style == BarDockStyle.Bottom ? DockStyle.Bottom : style == BarDockStyle.Left ? DockStyle.Left : style == BarDockStyle.Right ? DockStyle.Right : DockStyle.Top;
			foreach (BarDockControl c in dockControls) if (c.Dock == d) return c;
			return null;
		}
	}

	public class BarItems : IEnumerable<BarItem>
	{
		readonly List<BarItem> items = new List<BarItem>();
		readonly BarManager manager;

		internal BarItems(BarManager manager) { this.manager = manager; }

		public int Count { get { return items.Count; } }
		public BarItem this[int index] { get { return items[index]; } }

		public void Add(BarItem item) { if (items.Contains(item)) return; items.Add(item); item.Manager = manager; }
		public void AddRange(BarItem[] newItems) { foreach (BarItem i in newItems) Add(i); }
		public void Clear() { items.Clear(); }

		public IEnumerator<BarItem> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
	}

	public class Bars : Collection<Bar>
	{
		readonly BarManager manager;

		internal Bars(BarManager manager) { this.manager = manager; }

		public void AddRange(Bar[] bars) { foreach (Bar b in bars) Add(b); }

		protected override void InsertItem(int index, Bar item) { base.InsertItem(index, item); item.Manager = manager; item.Place(); }
	}

	public class BarDockControls : Collection<BarDockControl>
	{
		readonly BarManager manager;

		internal BarDockControls(BarManager manager) { this.manager = manager; }

		// The designer adds the four dock controls of a form top, bottom, left, right, and gives them no side of their own.
		static readonly DockStyle[] sides = { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right };

		protected override void InsertItem(int index, BarDockControl item)
		{
			if (item.Dock == DockStyle.None && index < sides.Length) item.Dock = sides[index];
			base.InsertItem(index, item);
			item.Manager = manager;
			foreach (Bar b in manager.Bars) b.Place();
		}
	}

	public class OptionsBar
	{
		public bool AllowQuickCustomization { get; set; }
		public bool DisableCustomization { get; set; }
		public bool DrawDragBorder { get; set; }
		internal Action Changed;
		bool multiLine;

		/// <summary>True wraps the bar's links into more rows where one row is too short.</summary>
		public bool MultiLine { get { return multiLine; } set { multiLine = value; if (Changed != null) Changed(); } }
		public bool UseWholeRow { get; set; }
		public bool DisableClose { get; set; }
		public BarAutoPopupMode AutoPopupMode { get; set; }
	}

	[Flags]
	public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }

	/// <summary>A toolbar: its links shown as a ToolStrip in the dock control of its side.</summary>
	public class Bar : Component
	{
		readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
		readonly LinksInfo linksPersistInfo;
		readonly ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Stretch = true };
		readonly AppearanceObject appearance = new AppearanceObject();
		readonly OptionsBar optionsBar = new OptionsBar();
		BarDockStyle dockStyle = BarDockStyle.Top;
		bool visible = true;

		public Bar()
		{
			linksPersistInfo = new LinksInfo(itemLinks);
			itemLinks.Changed += (s, e) => LinksView.Fill(strip.Items, itemLinks, false);
			appearance.Changed += (s, e) => appearance.ApplyTo(strip);
			optionsBar.Changed = Place;
			// The links show their items as they are when the bar shows (a tooltip's text, set after the tooltip, names a glyph-only item).
			strip.VisibleChanged += (s, e) => { if (strip.Visible) foreach (BarItemLink l in itemLinks) l.Item.Refresh(); };
			// Mono's overflow drop-down lays out, after the bar, an item that has come back from it onto the bar, and puts it
			// at the bar's left edge over the others: the bar's items are placed again once its layout is done.
			strip.LayoutCompleted += (s, e) => strip.LayoutEngine.Layout(strip, new LayoutEventArgs(strip, null));
		}

		public string BarName { get { return strip.Text; } set { strip.Text = value; } }
		public string Text { get { return strip.Text; } set { strip.Text = value; } }
		public int DockCol { get; set; }
		public int DockRow { get; set; }
		public BarCanDockStyle CanDockStyle { get; set; }
		public BarManager Manager { get; internal set; }
		public OptionsBar OptionsBar { get { return optionsBar; } }
		public AppearanceObject Appearance { get { return appearance; } }
		public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
		public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }

		public BarDockStyle DockStyle { get { return dockStyle; } set { dockStyle = value; Place(); } }

		internal ToolStrip Strip { get { return strip; } }

		public bool Visible { get { return visible; } set { visible = value; strip.Visible = value; } }

		/// <summary>Moves the ToolStrip into the dock control of its side, in row order.</summary>
		internal void Place()
		{
			if (Manager == null) return;
			BarDockControl dc = Manager.GetDockControl(dockStyle);
			if (dc == null) return;
			bool vertical = dockStyle == BarDockStyle.Left || dockStyle == BarDockStyle.Right;
			strip.LayoutStyle = optionsBar.MultiLine && !vertical ? ToolStripLayoutStyle.Flow : vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
			strip.Dock = vertical ? System.Windows.Forms.DockStyle.Left : System.Windows.Forms.DockStyle.Top;
			dc.AddBar(this, strip);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) strip.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>The band at one side of the form that holds the bars docked there; sized to them.</summary>
	public class BarDockControl : Control
	{
		readonly List<Bar> bars = new List<Bar>();

		public BarDockControl() { SetStyle(ControlStyles.Selectable, false); }

		public BarManager Manager { get; set; }

		internal void AddBar(Bar bar, ToolStrip strip)
		{
			if (!bars.Contains(bar)) bars.Add(bar);
			if (strip.Parent != this) Controls.Add(strip);
			// Docking runs from the highest child index, so the first row gets the highest index.
			bars.Sort((a, b) => a.DockRow != b.DockRow ? b.DockRow.CompareTo(a.DockRow) : b.DockCol.CompareTo(a.DockCol));
			for (int i = 0; i < bars.Count; i++) if (bars[i].Strip.Parent == this) Controls.SetChildIndex(bars[i].Strip, i);
			strip.SizeChanged -= Strip_SizeChanged;
			strip.SizeChanged += Strip_SizeChanged;
			FitToBars();
		}

		void Strip_SizeChanged(object sender, EventArgs e) { FitToBars(); }

		void FitToBars()
		{
			int size = 0;
			foreach (Bar b in bars) if (b.Visible && b.Strip.Parent == this) size += Dock == DockStyle.Left || Dock == DockStyle.Right ? b.Strip.Width : b.Strip.Height;
			if (Dock == DockStyle.Left || Dock == DockStyle.Right) Width = size; else Height = size;
			// A window that holds nothing but bars (a mini toolbar) is as tall as its bars.
			Form form = Parent as Form;
			if (form == null || Dock == DockStyle.Left || Dock == DockStyle.Right) return;
			int height = 0;
			foreach (Control c in form.Controls)
			{
				if (!(c is BarDockControl)) return;
				if (c.Dock == DockStyle.Top || c.Dock == DockStyle.Bottom) height += c.Height;
			}
			if (height > 0) form.ClientSize = new Size(form.ClientSize.Width, height);
		}

		protected override void OnDockChanged(EventArgs e) { base.OnDockChanged(e); FitToBars(); }
	}

	public class BarManagerCategory
	{
		public BarManagerCategory(string name, Guid guid) { Name = name; Guid = guid; }
		public string Name { get; private set; }
		public Guid Guid { get; private set; }
	}
}

namespace DevExpress.XtraBars.ViewInfo
{
	/// <summary>Selects and clicks links as the mouse would.</summary>
	public class BarSelectionInfo
	{
		public void ClickLink(BarItemLink link) { if (link != null) link.Item.OnClick(link); }
	}
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItemCollection : System.Collections.ObjectModel.Collection<RepositoryItem>
	{
		public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem i in items) Add(i); }
	}
}
