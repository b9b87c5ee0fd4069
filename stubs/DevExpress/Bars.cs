// Stand-in for DevExpress.XtraBars: bar items and their links shown as WinForms ToolStrip items in bars, menus and popups; a click raises ItemClick.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
	public enum BarItemVisibility { Always, Never, OnlyInCustomizing, OnlyInRuntime }

	public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }

	public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

	[Flags]
	public enum BarLinkUserDefines { None = 0, Caption = 1, Glyph = 2, PaintStyle = 4, Width = 8, KeyTip = 16 }

	public enum BarItemLinkAlignment { Default, Left, Right }

	public enum MenuDrawMode { Default, SmallImagesText, LargeImagesText, LargeImagesTextDescription }

	public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }

	public enum BarAutoPopupMode { Default, All, OnlyMenu, None }

	/// <summary>A key combination that runs an item.</summary>
	public class BarShortcut
	{
		public BarShortcut(Keys key) { Key = key; }
		public static readonly BarShortcut Empty = new BarShortcut(Keys.None);
		public Keys Key { get; private set; }
		public bool IsExist { get { return Key != Keys.None; } }
		public override string ToString() { return IsExist ? new KeysConverter().ConvertToString(Key) : string.Empty; }
	}

	public class BarItemImageOptions
	{
		internal Action Changed;
		Image image, largeImage;
		public Image Image { get { return image; } set { image = value; if (Changed != null) Changed(); } }
		public Image LargeImage { get { return largeImage; } set { largeImage = value; if (Changed != null) Changed(); } }
		public Image DisabledImage { get; set; }
		public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
	}

	public class BarItemAppearances
	{
		public AppearanceObject Normal { get; } = new AppearanceObject();
		public AppearanceObject Hovered { get; } = new AppearanceObject();
		public AppearanceObject Pressed { get; } = new AppearanceObject();
		public AppearanceObject Disabled { get; } = new AppearanceObject();
	}

	/// <summary>A command of a bar, ribbon or menu. Every place it shows in is a link with its own ToolStrip item, kept up to date when the item changes.</summary>
	public class BarItem : Component
	{
		readonly List<KeyValuePair<BarItemLink, ToolStripItem>> views = new List<KeyValuePair<BarItemLink, ToolStripItem>>();
		readonly List<BarItemLink> links = new List<BarItemLink>();
		readonly BarItemImageOptions imageOptions = new BarItemImageOptions();
		readonly BarItemAppearances itemAppearance = new BarItemAppearances();
		string caption;
		bool enabled = true;
		BarItemVisibility visibility;
		SuperToolTip superTip;
		BarShortcut itemShortcut = BarShortcut.Empty;
		int updateCount;

		public BarItem()
		{
			imageOptions.Changed = Refresh;
			itemAppearance.Normal.Changed += (s, e) => Refresh();
		}

		public event ItemClickEventHandler ItemClick;
		public event ItemClickEventHandler ItemPress;

		public string Name { get; set; }
		public int Id { get; set; }
		public object Tag { get; set; }
		public Guid CategoryGuid { get; set; }
		public string Description { get; set; }
		public int Width { get; set; }
		public BarManager Manager { get; internal set; }
		public BarItemImageOptions ImageOptions { get { return imageOptions; } }
		public BarItemAppearances ItemAppearance { get { return itemAppearance; } }
		public Image Glyph { get { return imageOptions.Image; } set { imageOptions.Image = value; } }
		public Image LargeGlyph { get { return imageOptions.LargeImage; } set { imageOptions.LargeImage = value; } }
		public BarItemPaintStyle PaintStyle { get; set; }
		public BarItemLinkAlignment Alignment { get; set; }
		public Ribbon.RibbonItemStyles RibbonStyle { get; set; }

		public string Caption { get { return caption; } set { caption = value; Refresh(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; Refresh(); } }
		public BarItemVisibility Visibility { get { return visibility; } set { visibility = value; Refresh(); } }
		public SuperToolTip SuperTip { get { return superTip; } set { superTip = value; Refresh(); } }
		public BarShortcut ItemShortcut { get { return itemShortcut; } set { itemShortcut = value ?? BarShortcut.Empty; Refresh(); } }

		/// <summary>The places this item is shown in.</summary>
		public ReadOnlyCollection<BarItemLink> Links { get { return links.AsReadOnly(); } }

		internal bool IsShown { get { return visibility == BarItemVisibility.Always || visibility == BarItemVisibility.OnlyInRuntime; } }

		internal virtual BarItemLink CreateLink() { return new BarItemLink(); }

		internal void AddLink(BarItemLink link) { links.Add(link); }
		internal void RemoveLink(BarItemLink link) { links.Remove(link); }

		public void BeginUpdate() { updateCount++; }

		public void EndUpdate() { if (--updateCount <= 0) { updateCount = 0; Refresh(); } }

		/// <summary>Shows the item's current state in every place it is shown in.</summary>
		public void Refresh()
		{
			if (updateCount > 0) return;
			foreach (KeyValuePair<BarItemLink, ToolStripItem> v in views.ToArray()) UpdateView(v.Value, v.Key);
		}

		public void PerformClick() { OnClick(null); }

		/// <summary>Runs the item as a click on the given link does.</summary>
		internal virtual void OnClick(BarItemLink link)
		{
			if (!enabled) return;
			ItemClickEventArgs e = new ItemClickEventArgs(this, link);
			if (ItemPress != null) ItemPress(this, e);
			if (Manager != null) Manager.RaiseItemPress(e);
			if (ItemClick != null) ItemClick(this, e);
			if (Manager != null) Manager.RaiseItemClick(e);
		}

		/// <summary>Creates the ToolStrip item that shows a link of this item in a bar (inMenu false) or a menu.</summary>
		internal ToolStripItem CreateView(BarItemLink link, bool inMenu)
		{
			ToolStripItem t = CreateToolStripItem(link, inMenu);
			t.Tag = inMenu;
			KeyValuePair<BarItemLink, ToolStripItem> pair = new KeyValuePair<BarItemLink, ToolStripItem>(link, t);
			views.Add(pair);
			link.View = t;
			t.Disposed += (s, e) => { views.Remove(pair); if (link.View == t) link.View = null; };
			UpdateView(t, link);
			return t;
		}

		internal virtual ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
		{
			ToolStripItem t = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			t.Click += (s, e) => OnClick(link);
			return t;
		}

		/// <summary>Shows caption, image, state and tooltip of the item on one of its ToolStrip items.</summary>
		internal virtual void UpdateView(ToolStripItem t, BarItemLink link)
		{
			bool inMenu = (bool)t.Tag;
			// Every glyph is a blank placeholder, so an item shows its caption wherever it shows (whatever its style says), or, with no caption of its own, its tooltip's first line.
			bool named = string.IsNullOrEmpty(link.Caption) && superTip != null && superTip.GetText() != string.Empty;
			t.Text = named ? superTip.GetText().Split('\n')[0].TrimEnd('\r') : link.Caption;
			t.Enabled = enabled;
			t.Visible = IsShown && link.Visible;
			Image img = link.UseLargeImage && LargeGlyph != null ? LargeGlyph : Glyph ?? LargeGlyph;
			t.Image = img;
			if (!inMenu)
			{
				t.DisplayStyle = img == null ? ToolStripItemDisplayStyle.Text : !string.IsNullOrEmpty(t.Text) ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
				if (link.UseLargeImage) { t.TextImageRelation = TextImageRelation.ImageAboveText; t.ImageScaling = ToolStripItemImageScaling.None; }
				t.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
			}
			t.ToolTipText = superTip != null ? superTip.GetText() : link.Caption;
			if (itemAppearance.Normal.Options.UseBackColor) t.BackColor = itemAppearance.Normal.BackColor;
			if (itemAppearance.Normal.Options.UseForeColor) t.ForeColor = itemAppearance.Normal.ForeColor;
			ToolStripMenuItem mi = t as ToolStripMenuItem;
			if (mi != null && itemShortcut.IsExist) mi.ShortcutKeyDisplayString = itemShortcut.ToString();
		}

		/// <summary>Runs the item if the key is its shortcut.</summary>
		internal bool ProcessShortcut(Keys key)
		{
			if (!itemShortcut.IsExist || itemShortcut.Key != key || !enabled || !IsShown) return false;
			OnClick(null);
			return true;
		}
	}

	/// <summary>A button or check button; with ButtonStyle DropDown its DropDownControl opens from an arrow.</summary>
	public class BarBaseButtonItem : BarItem
	{
		bool down;
		BarButtonStyle buttonStyle;

		public event ItemClickEventHandler DownChanged;

		public int GroupIndex { get; set; }
		public bool AllowAllUp { get; set; }

		/// <summary>False keeps the menu open when the item is clicked in it.</summary>
		public DefaultBoolean CloseSubMenuOnClickMode { get; set; }
		public BarButtonStyle ButtonStyle { get { return buttonStyle; } set { buttonStyle = value; Refresh(); } }

		public bool Down
		{
			get { return down; }
			set { SetDown(value, null); }
		}

		internal void SetDown(bool value, BarItemLink link)
		{
			if (down == value) return;
			down = value;
			if (down && GroupIndex != 0 && Manager != null)
				foreach (BarItem other in Manager.Items)
				{
					BarBaseButtonItem b = other as BarBaseButtonItem;
					if (b != null && b != this && b.GroupIndex == GroupIndex && b.Down) b.SetDown(false, null);
				}
			Refresh();
			OnDownChanged(link);
		}

		internal virtual void OnDownChanged(BarItemLink link)
		{
			if (DownChanged != null) DownChanged(this, new ItemClickEventArgs(this, link));
		}

		internal bool IsCheck { get { return buttonStyle == BarButtonStyle.Check || buttonStyle == BarButtonStyle.CheckDropDown || GroupIndex != 0; } }

		internal override void OnClick(BarItemLink link)
		{
			if (!Enabled) return;
			if (IsCheck && (!down || AllowAllUp || GroupIndex == 0)) SetDown(!down, link);
			base.OnClick(link);
		}

		internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
		{
			ToolStripItem t = base.CreateToolStripItem(link, inMenu);
			if (inMenu) KeepMenuOpen(t);
			return t;
		}

		/// <summary>Cancels the closing of the menu that a click on the item starts, if the item says so.</summary>
		internal void KeepMenuOpen(ToolStripItem t)
		{
			bool clicked = false;
			t.Click += (s, e) => clicked = true;
			ToolStripDropDownClosingEventHandler closing = (s, e) =>
			{
				if (clicked && e.CloseReason == ToolStripDropDownCloseReason.ItemClicked && CloseSubMenuOnClickMode == DefaultBoolean.False) e.Cancel = true;
				clicked = false;
			};
			ToolStripDropDown owner = null;
			t.OwnerChanged += (s, e) =>
			{
				if (owner != null) owner.Closing -= closing;
				owner = t.Owner as ToolStripDropDown;
				if (owner != null) owner.Closing += closing;
			};
		}

		internal override void UpdateView(ToolStripItem t, BarItemLink link)
		{
			base.UpdateView(t, link);
			ToolStripButton b = t as ToolStripButton;
			if (b != null) b.Checked = down;
			ToolStripMenuItem m = t as ToolStripMenuItem;
			if (m != null) m.Checked = down;
			ToolStripSplitButton sb = t as ToolStripSplitButton;
			if (sb != null) sb.BackColor = down ? SystemColors.ControlLightLight : Color.Empty;
		}
	}

	/// <summary>A button; with ButtonStyle DropDown and a DropDownControl it shows as a split button.</summary>
	public class BarButtonItem : BarBaseButtonItem
	{
		public PopupControl DropDownControl { get; set; }
		public bool ActAsDropDown { get; set; }
		public bool VisibleInSearchMenu { get; set; } = true;

		internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
		{
			if ((ButtonStyle == BarButtonStyle.DropDown || ButtonStyle == BarButtonStyle.CheckDropDown) && DropDownControl != null)
			{
				if (inMenu)
				{
					ToolStripMenuItem mi = new ToolStripMenuItem();
					mi.Click += (s, e) => OnClick(link);
					KeepMenuOpen(mi);
					return mi;
				}
				ToolStripSplitButton sb = new ToolStripSplitButton();
				sb.ButtonClick += (s, e) => { if (ActAsDropDown) ShowDropDown(sb); else OnClick(link); };
				sb.DropDownOpening += (s, e) => ShowDropDown(sb);
				return sb;
			}
			return base.CreateToolStripItem(link, inMenu);
		}

		void ShowDropDown(ToolStripItem t)
		{
			Control owner = t.Owner;
			if (owner == null || DropDownControl == null) return;
			DropDownControl.ShowPopup(owner.PointToScreen(new Point(t.Bounds.Left, t.Bounds.Bottom)));
		}
	}

	public class BarCheckItem : BarBaseButtonItem
	{
		public BarCheckItem() { ButtonStyle = BarButtonStyle.Check; AllowAllUp = true; }

		public event ItemClickEventHandler CheckedChanged;

		public bool Checked { get { return Down; } set { Down = value; } }
		public bool BindableChecked { get { return Down; } set { Down = value; } }

		internal override void OnDownChanged(BarItemLink link)
		{
			base.OnDownChanged(link);
			if (CheckedChanged != null) CheckedChanged(this, new ItemClickEventArgs(this, link));
		}
	}

	/// <summary>Text (and image) that can't be clicked into a command, as in a status bar.</summary>
	public class BarStaticItem : BarItem
	{
		public StringAlignment TextAlignment { get; set; }
		public DevExpress.XtraEditors.Controls.BorderStyles Border { get; set; }

		internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
		{
			ToolStripLabel l = new ToolStripLabel();
			l.Click += (s, e) => OnClick(link);
			return l;
		}

		internal override void UpdateView(ToolStripItem t, BarItemLink link)
		{
			base.UpdateView(t, link);
			if (Width > 0) { t.AutoSize = false; t.Width = Width; }
			t.TextAlign = TextAlignment == StringAlignment.Center ? ContentAlignment.MiddleCenter : TextAlignment == StringAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
		}
	}

	/// <summary>An item holding links to other items: shown as a drop-down (sub item) or inline.</summary>
	public class BarLinkContainerItem : BarItem
	{
		readonly BarItemLinkCollection itemLinks;
		readonly LinksInfo linksPersistInfo;

		public BarLinkContainerItem()
		{
			itemLinks = new BarItemLinkCollection();
			linksPersistInfo = new LinksInfo(itemLinks);
		}

		public event EventHandler Popup;

		public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
		public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }
		public MenuDrawMode MenuDrawMode { get; set; }

		public BarItemLink AddItem(BarItem item) { return itemLinks.Add(item); }

		public void ClearLinks() { itemLinks.Clear(); }

		internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
		{
			ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			t.DropDownItems.Add(new ToolStripMenuItem());
			t.DropDownOpening += (s, e) =>
			{
				if (Popup != null) Popup(this, EventArgs.Empty);
				LinksView.Fill(t.DropDownItems, itemLinks, true);
				if (t.DropDownItems.Count == 0) t.DropDownItems.Add(new ToolStripMenuItem { Enabled = false });
			};
			return t;
		}
	}

	public class BarSubItem : BarLinkContainerItem
	{
		public bool ShowMenuCaption { get; set; }
	}

	/// <summary>A list of strings shown as menu entries; a click picks one.</summary>
	public class BarListItem : BarItem
	{
		public StringCollectionEx Strings { get; } = new StringCollectionEx();
		public bool ShowChecks { get; set; }
		public bool ShowNumbers { get; set; }
		public int ItemIndex { get; set; } = -1;
		public MenuDrawMode MenuDrawMode { get; set; }

		internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
		{
			ToolStripDropDownItem t = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
			t.DropDownItems.Add(new ToolStripMenuItem());
			t.DropDownOpening += (s, e) =>
			{
				t.DropDownItems.Clear();
				for (int i = 0; i < Strings.Count; i++)
				{
					int index = i;
					ToolStripMenuItem mi = new ToolStripMenuItem((ShowNumbers ? (i + 1) + " " : string.Empty) + Strings[i]) { Checked = ShowChecks && i == ItemIndex };
					mi.Click += (s2, e2) => { ItemIndex = index; OnClick(link); };
					t.DropDownItems.Add(mi);
				}
			};
			return t;
		}
	}

	public class StringCollectionEx : Collection<object>
	{
		public void AddRange(object[] items) { foreach (object o in items) Add(o); }
	}

	/// <summary>An editor in a bar or ribbon: each link shows an editor made from Edit; EditValue is shared by all of them.</summary>
	public class BarEditItem : BarItem
	{
		object editValue;
		RepositoryItem edit;

		public event EventHandler EditValueChanged;
		public event ItemClickEventHandler ShownEditor;
		public event ItemClickEventHandler HiddenEditor;

		public int EditHeight { get; set; }
		public bool AutoHideEdit { get; set; } = true;
		public Font Font { get; set; }
		public HorzAlignment CaptionAlignment { get; set; }

		/// <summary>A link already shown has the editor of the Edit it was shown with: a new Edit has the links' owner show them again.</summary>
		public RepositoryItem Edit
		{
			get { return edit; }
			set { edit = value; foreach (BarItemLink l in Links) if (l.View != null && l.Owner != null) l.Owner.Raise(CollectionChangeAction.Refresh, l); Refresh(); }
		}

		public object EditValue
		{
			get { return editValue; }
			set
			{
				if (Equals(editValue, value)) return;
				editValue = value;
				foreach (BarItemLink l in Links)
				{
					BarEditItemLink el = l as BarEditItemLink;
					// Only the editor being edited raises its repository item's events; the others just show the value.
					if (el != null && el.ActiveEditor != null) { if (Manager is Ribbon.RibbonBarManager m && m.ActiveEditItemLink == el) el.ActiveEditor.EditValue = value; else el.ActiveEditor.ShowEditValue(value); }
				}
				if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
			}
		}

		internal override BarItemLink CreateLink() { return new BarEditItemLink(); }

		internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
		{
			Panel panel = new Panel { Height = EditHeight > 0 ? EditHeight : 22 };
			// The caption is measured in the font of the window the bar is on.
			if (Manager != null && Manager.Form != null) panel.Font = Manager.Form.Font;
			Label label = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(0, 4, 4, 0) };
			BaseEdit editor = edit != null ? edit.CreateEditor() : new TextEdit();
			editor.Dock = DockStyle.Fill;
			editor.ShowEditValue(editValue);
			// The value reaches the item when the edit ends, as the real control posts it: a pick from a list, a spin, a track bar
			// or a check ends it at once; typed text on Return, Tab or when the box is left.
			TextEdit text = editor as TextEdit;
			editor.EditValueChanged += (s, e) => { if (text == null || !text.Typing) EditValue = editor.EditValue; };
			editor.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Tab) EditValue = editor.EditValue; };
			BarEditItemLink editLink = (BarEditItemLink)link;
			editor.Enter += (s, e) =>
			{
				Ribbon.RibbonBarManager m = Manager as Ribbon.RibbonBarManager;
				if (m != null) m.SetActive(editLink, true);
				if (ShownEditor != null) ShownEditor(this, new ItemClickEventArgs(this, editLink));
			};
			editor.Leave += (s, e) =>
			{
				EditValue = editor.EditValue;
				Ribbon.RibbonBarManager m = Manager as Ribbon.RibbonBarManager;
				if (m != null) m.SetActive(editLink, false);
				if (HiddenEditor != null) HiddenEditor(this, new ItemClickEventArgs(this, editLink));
			};
			panel.Controls.Add(editor);
			panel.Controls.Add(label);
			((BarEditItemLink)link).ActiveEditor = editor;
			ToolStripControlHost host = new ControlHost(panel);
			return host;
		}

		internal override void UpdateView(ToolStripItem t, BarItemLink link)
		{
			t.Visible = IsShown && link.Visible;
			t.Enabled = Enabled;
			Panel panel = (Panel)((ToolStripControlHost)t).Control;
			Label label = (Label)panel.Controls[1];
			label.Text = link.Caption;
			label.Visible = !string.IsNullOrEmpty(link.Caption);
			int w = Width > 0 ? Width : 100;
			panel.MinimumSize = panel.Size = new Size(w + (label.Visible ? label.PreferredWidth : 0), EditHeight > 0 ? EditHeight : 22);
			t.Size = panel.Size;
			t.ToolTipText = SuperTip != null ? SuperTip.GetText() : link.Caption;
		}
	}

	public class BarEditItemLink : BarItemLink
	{
		public new BarEditItem Item { get { return (BarEditItem)base.Item; } }

		/// <summary>The editor shown for this link.</summary>
		public BaseEdit ActiveEditor { get; internal set; }
	}

	/// <summary>Buttons shown side by side as one group.</summary>
	public class BarButtonGroup : BarLinkContainerItem
	{
		internal override ToolStripItem CreateToolStripItem(BarItemLink link, bool inMenu)
		{
			ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = true, CanOverflow = false };
			LinksView.Fill(strip.Items, ItemLinks, false);
			ItemLinks.Changed += (s, e) => { if (!strip.IsDisposed) LinksView.Fill(strip.Items, ItemLinks, false); };
			ToolStripControlHost host = new ControlHost(strip);
			return host;
		}

		internal override void UpdateView(ToolStripItem t, BarItemLink link)
		{
			t.Visible = IsShown && link.Visible;
			t.Enabled = Enabled;
		}
	}

	/// <summary>One place an item is shown in.</summary>
	public class BarItemLink
	{
		bool visible = true;

		internal BarItemLinkCollection Owner;
		internal ToolStripItem View;

		public BarItem Item { get; internal set; }
		internal bool BeginGroup;
		public string KeyTip { get; set; }
		public BarLinkUserDefines UserDefine { get; set; }
		public BarItemPaintStyle UserPaintStyle { get; set; }
		public string UserCaption { get; set; }

		/// <summary>Large image with text below, as ribbon groups show large items.</summary>
		internal bool UseLargeImage;

		public bool Visible
		{
			get { return visible; }
			set { visible = value; if (View != null) Item.UpdateView(View, this); }
		}

		public string Caption { get { return (UserDefine & BarLinkUserDefines.Caption) != 0 && UserCaption != null ? UserCaption : Item.Caption; } }

		public void Focus()
		{
			if (View == null) return;
			ToolStripControlHost host = View as ToolStripControlHost;
			if (host != null) host.Control.Focus();
			else View.Select();
		}
	}

	/// <summary>Links of a bar, menu, group or container; Changed lets the owner show them again.</summary>
	public class BarItemLinkCollection : IEnumerable<BarItemLink>
	{
		readonly List<BarItemLink> links = new List<BarItemLink>();

		public event EventHandler Changed;
		public event CollectionChangeEventHandler CollectionChanged;

		public int Count { get { return links.Count; } }
		public BarItemLink this[int index] { get { return links[index]; } }

		public BarItemLink Add(BarItem item) { return Insert(links.Count, item); }

		public BarItemLink Add(BarItem item, bool beginGroup) { BarItemLink l = Add(item); l.BeginGroup = beginGroup; Raise(CollectionChangeAction.Refresh, l); return l; }

		public BarItemLink Add(BarItem item, string keyTip) { BarItemLink l = Add(item); l.KeyTip = keyTip; return l; }

		public BarItemLink Add(BarItem item, string keyTip, string dropDownKeyTip) { return Add(item, keyTip); }

		public BarItemLink Add(BarItem item, bool beginGroup, string keyTip) { BarItemLink l = Add(item, beginGroup); l.KeyTip = keyTip; return l; }

		public void AddRange(BarItem[] items) { foreach (BarItem i in items) Add(i); }

		public BarItemLink Insert(int index, BarItem item)
		{
			BarItemLink l = item.CreateLink();
			l.Item = item;
			l.Owner = this;
			item.AddLink(l);
			links.Insert(index, l);
			Raise(CollectionChangeAction.Add, l);
			return l;
		}

		public void Remove(BarItemLink link)
		{
			if (!links.Remove(link)) return;
			link.Item.RemoveLink(link);
			Raise(CollectionChangeAction.Remove, link);
		}

		public void Clear()
		{
			foreach (BarItemLink l in links) l.Item.RemoveLink(l);
			links.Clear();
			Raise(CollectionChangeAction.Refresh, null);
		}

		internal void Raise(CollectionChangeAction action, BarItemLink link)
		{
			if (Changed != null) Changed(this, EventArgs.Empty);
			if (CollectionChanged != null) CollectionChanged(this, new CollectionChangeEventArgs(action, link));
		}

		public IEnumerator<BarItemLink> GetEnumerator() { return links.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return links.GetEnumerator(); }
	}

	/// <summary>How the designer lists links; adding one adds the link to its owner at once.</summary>
	public class LinkPersistInfo
	{
		public LinkPersistInfo(BarItem item) { Item = item; }
		public LinkPersistInfo(BarItem item, bool beginGroup) { Item = item; BeginGroup = beginGroup; }
		public LinkPersistInfo(BarLinkUserDefines userDefine, BarItem item, string caption, bool beginGroup, bool visible, bool mostRecentlyUsed, int width, Image glyph, BarItemPaintStyle paintStyle, string keyTip = null, string dropDownKeyTip = null)
		{
			UserDefine = userDefine; Item = item; Caption = caption; BeginGroup = beginGroup; Visible = visible; PaintStyle = paintStyle; KeyTip = keyTip;
		}

		internal BarItem Item;
		internal bool BeginGroup;
		internal bool Visible = true;
		internal BarLinkUserDefines UserDefine;
		internal string Caption;
		internal BarItemPaintStyle PaintStyle;
		internal string KeyTip;
	}

	public class LinksInfo : Collection<LinkPersistInfo>
	{
		readonly BarItemLinkCollection target;

		internal LinksInfo(BarItemLinkCollection target) { this.target = target; }

		public void AddRange(LinkPersistInfo[] items) { foreach (LinkPersistInfo i in items) Add(i); }

		protected override void InsertItem(int index, LinkPersistInfo info)
		{
			base.InsertItem(index, info);
			BarItemLink l = target.Add(info.Item);
			l.BeginGroup = info.BeginGroup;
			l.UserDefine = info.UserDefine;
			l.UserCaption = info.Caption;
			l.UserPaintStyle = info.PaintStyle;
			l.KeyTip = info.KeyTip;
			l.Visible = info.Visible;
			target.Raise(CollectionChangeAction.Refresh, l);
		}
	}

	/// <summary>Fills ToolStrip items from links, a separator before each group.</summary>
	internal static class LinksView
	{
		internal static void Fill(ToolStripItemCollection items, BarItemLinkCollection links, bool inMenu)
		{
			Clear(items);
			foreach (BarItemLink l in links)
			{
				if (l.BeginGroup && items.Count > 0) items.Add(new ToolStripSeparator());
				items.Add(l.Item.CreateView(l, inMenu));
			}
		}

		internal static void Clear(ToolStripItemCollection items)
		{
			ToolStripItem[] old = new ToolStripItem[items.Count];
			items.CopyTo(old, 0);
			items.Clear();
			foreach (ToolStripItem t in old) t.Dispose();
		}

		/// <summary>
		/// Gives the keyboard back when the drop-down closes. Mono's drop-down takes the keyboard when it shows and lets it go
		/// only when a click or key dismisses it, not when code closes it: keys would go nowhere, and once the drop-down is
		/// disposed the message loop fails on it (ObjectDisposedException 'ToolStripDropDown').
		/// </summary>
		internal static void ReleaseKeyboardOnClose(ToolStripDropDown dropDown)
		{
			System.Reflection.PropertyInfo active = typeof(ToolStrip).GetProperty("KeyboardActive", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
			if (active != null) dropDown.Closed += (s, e) => active.SetValue(dropDown, false, null);
		}
	}

	/// <summary>
	/// A ToolStripControlHost that disposes its control only when code disposes it, as .NET's does. Mono's disposes the control
	/// from the finalizer too, on the finalizer's thread, which fails ('Cross-thread access of handle detected') and ends the
	/// program, e.g. at exit for the host of a drop-down whose disposal, posted when it closed, never ran.
	/// </summary>
	internal class ControlHost : ToolStripControlHost
	{
		internal ControlHost(Control c) : base(c) { }

		protected override void Dispose(bool disposing) { if (disposing) base.Dispose(disposing); }
	}

	public class ItemClickEventArgs : EventArgs
	{
		public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
		public BarItem Item { get; private set; }
		public BarItemLink Link { get; private set; }
	}

	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	/// <summary>Something that pops up at a screen point: a menu or a container of controls.</summary>
	public abstract class PopupControl : Component, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }

		public event EventHandler Popup;
		public event EventHandler CloseUp;

		public abstract void ShowPopup(Point screenPoint);
		public abstract void HidePopup();

		internal void RaisePopup() { if (Popup != null) Popup(this, EventArgs.Empty); }
		internal void RaiseCloseUp() { if (CloseUp != null) CloseUp(this, EventArgs.Empty); }
	}

	/// <summary>A context menu of item links.</summary>
	public class PopupMenu : PopupControl
	{
		readonly BarItemLinkCollection itemLinks = new BarItemLinkCollection();
		readonly LinksInfo linksPersistInfo;
		ContextMenuStrip menu;

		public PopupMenu() { linksPersistInfo = new LinksInfo(itemLinks); }
		public PopupMenu(IContainer container) : this() { if (container != null) container.Add(this); }

		public string Name { get; set; }
		public BarManager Manager { get; set; }
		public Ribbon.RibbonControl Ribbon { get; set; }
		public MenuDrawMode MenuDrawMode { get; set; }
		public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
		public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }

		public BarItemLink AddItem(BarItem item) { return itemLinks.Add(item); }

		public override void ShowPopup(Point screenPoint)
		{
			HidePopup();
			menu = new ContextMenuStrip();
			LinksView.ReleaseKeyboardOnClose(menu);
			LinksView.Fill(menu.Items, itemLinks, true);
			ContextMenuStrip mine = menu;
			menu.Closed += (s, e) => { RaiseCloseUp(); mine.BeginInvoke((MethodInvoker)mine.Dispose); if (menu == mine) menu = null; };
			RaisePopup();
			menu.Show(screenPoint);
		}

		public override void HidePopup() { if (menu != null && menu.Visible) menu.Close(); }
	}

	/// <summary>A panel of controls shown as a drop-down; hidden while not popped up.</summary>
	public class PopupControlContainer : Panel, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }

		readonly AppearanceObject appearance = new AppearanceObject();
		readonly Popper popper;
		bool inPopup;

		public PopupControlContainer() { popper = new Popper(this); appearance.Changed += (s, e) => appearance.ApplyTo(this); }
		public PopupControlContainer(IContainer container) : this() { if (container != null) container.Add(popper); }

		public event EventHandler Popup { add { popper.Popup += value; } remove { popper.Popup -= value; } }
		public event EventHandler CloseUp { add { popper.CloseUp += value; } remove { popper.CloseUp -= value; } }

		public BarManager Manager { get; set; }
		public Ribbon.RibbonControl Ribbon { get; set; }
		public AppearanceObject Appearance { get { return appearance; } }

		public new DevExpress.XtraEditors.Controls.BorderStyles BorderStyle
		{
			get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Default; }
			set { base.BorderStyle = value == DevExpress.XtraEditors.Controls.BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}

		protected override void SetVisibleCore(bool value) { base.SetVisibleCore(value && inPopup); }

		/// <summary>Shows the container as a pane of another popup.</summary>
		internal void ShowIn(Control parent, DockStyle dock)
		{
			inPopup = true;
			Dock = dock;
			Parent = parent;
			Visible = true;
		}

		internal void HideIn()
		{
			inPopup = false;
			Visible = false;
			Parent = null;
			Dock = DockStyle.None;
		}

		public void ShowPopup(Point screenPoint) { popper.ShowPopup(screenPoint); }
		public void HidePopup() { popper.HidePopup(); }

		/// <summary>Hosts the container in a ToolStripDropDown, made once and kept.</summary>
		internal class Popper : PopupControl
		{
			readonly PopupControlContainer owner;
			ToolStripDropDown dropDown;
			ToolStripControlHost host;

			internal Popper(PopupControlContainer owner) { this.owner = owner; }

			public override void ShowPopup(Point screenPoint)
			{
				HidePopup();
				owner.inPopup = true;
				owner.Visible = true;
				if (dropDown == null)
				{
					host = new ControlHost(owner) { AutoSize = false, Margin = Padding.Empty, Padding = Padding.Empty };
					dropDown = new ToolStripDropDown { Padding = Padding.Empty };
					dropDown.Items.Add(host);
					LinksView.ReleaseKeyboardOnClose(dropDown);
					dropDown.Closed += (s, e) =>
					{
						owner.inPopup = false;
						owner.Visible = false;
						RaiseCloseUp();
					};
				}
				host.Size = owner.Size;
				RaisePopup();
				dropDown.Show(screenPoint);
			}

			public override void HidePopup() { if (dropDown != null && dropDown.Visible) dropDown.Close(); }

			/// <summary>The drop-down goes with its form (left to the finalizer, its host would dispose the container on another thread).</summary>
			protected override void Dispose(bool disposing)
			{
				if (disposing && dropDown != null) dropDown.Dispose();
				base.Dispose(disposing);
			}
		}

		public static implicit operator PopupControl(PopupControlContainer c) { return c == null ? null : c.popper; }
	}
}
