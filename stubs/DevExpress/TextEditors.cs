// Stand-in for DevExpress.XtraEditors text, button, popup and combo editors, built on a WinForms TextBox with buttons and a drop-down.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	/// <summary>A one-line text editor; EditValue follows the text as it is typed.</summary>
	public class TextEdit : BaseEdit
	{
		internal readonly TextBox box;
		bool showing;

		/// <summary>True while a change typed in the box is reported.</summary>
		internal bool Typing { get; private set; }

		public TextEdit()
		{
			box = CreateTextBox();
			AttachInner(box);
			box.TextChanged += Box_TextChanged;
			box.KeyPress += Box_KeyPress;
		}

		internal virtual TextBox CreateTextBox() { return new TextBox { BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle }; }

		public new RepositoryItemTextEdit Properties { get { return (RepositoryItemTextEdit)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemTextEdit(); }

		internal override void OnPropertiesChanged()
		{
			box.ReadOnly = Properties.ReadOnly;
			// A MaxLength of 0 leaves the box at the TextBox default of 32767 characters, whereas
			// DevExpress treats 0 as no limit.
			box.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767;
			box.PasswordChar = Properties.PasswordChar;
			Properties.Appearance.ApplyTo(box);
		}

		public override string Text
		{
			// WinForms reads Text from the base constructor, before the box exists.
			get { return box?.Text ?? ""; }
			set { box.Text = value; }
		}

		void Box_TextChanged(object sender, EventArgs e)
		{
			if (showing) return;
			OnTextChanged(e);
			Typing = true;
			try { ChangeValue(box.Text, true); }
			finally { Typing = false; }
		}

		/// <summary>A numeric mask lets only digits, sign and decimal separator in.</summary>
		void Box_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Only a Numeric mask has any effect here, and it just drops typed characters other
			// than digits, '-' and the decimal separator. EditMask and the other mask types are
			// ignored, unlike DevExpress, which formats and checks input against the mask.
			if (Properties.Mask.MaskType != MaskType.Numeric || char.IsControl(e.KeyChar)) return;
			string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			if (!char.IsDigit(e.KeyChar) && e.KeyChar != '-' && sep.IndexOf(e.KeyChar) < 0) e.Handled = true;
		}

		/// <summary>The text that shows a value.</summary>
		internal virtual string DisplayText(object value) { return value == null ? string.Empty : Convert.ToString(value, CultureInfo.CurrentCulture); }

		internal override void ShowValue(object value)
		{
			string s = DisplayText(value);
			if (box.Text == s) return;
			showing = true;
			try { box.Text = s; }
			finally { showing = false; }
			OnTextChanged(EventArgs.Empty);
		}

		public int SelectionStart { get { return box.SelectionStart; } set { box.SelectionStart = value; } }
		public int SelectionLength { get { return box.SelectionLength; } set { box.SelectionLength = value; } }
		public bool IsEditorActive { get { return box.Focused; } }

		public void SelectAll() { box.SelectAll(); }
		public void Select(int start, int length) { box.Select(start, length); }
		public void DeselectAll() { box.DeselectAll(); }
		public void ScrollToCaret() { box.ScrollToCaret(); }
	}

	/// <summary>A multi-line text editor.</summary>
	public class MemoEdit : TextEdit
	{
		internal override TextBox CreateTextBox() { return new TextBox { Multiline = true, AcceptsReturn = true, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle }; }

		public new RepositoryItemMemoEdit Properties { get { return (RepositoryItemMemoEdit)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemMemoEdit(); }

		internal override void OnPropertiesChanged()
		{
			base.OnPropertiesChanged();
			box.ScrollBars = Properties.ScrollBars;
		}
	}

	/// <summary>A text editor with the buttons of Properties.Buttons at its right; a click raises ButtonClick.</summary>
	public class ButtonEdit : TextEdit
	{
		static readonly ToolTip ToolTipShared = new ToolTip();
		readonly List<Control> buttonControls = new List<Control>();

		public ButtonEdit()
		{
			LayoutButtons();
		}

		public event ButtonPressedEventHandler ButtonClick;

		public new RepositoryItemButtonEdit Properties { get { return (RepositoryItemButtonEdit)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemButtonEdit(); }

		internal override void OnPropertiesChanged()
		{
			base.OnPropertiesChanged();
			box.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard;
			box.Visible = Properties.TextEditStyle != TextEditStyles.HideTextEditor;
			LayoutButtons();
		}

		/// <summary>Puts one small button a visible editor button at the right edge.</summary>
		void LayoutButtons()
		{
			foreach (Control c in buttonControls) { Controls.Remove(c); c.Dispose(); }
			buttonControls.Clear();
			IEnumerable<EditorButton> buttons = Properties.Buttons;
			// Properties.Buttons starts out empty in this stub, and an empty collection still
			// shows one Combo or Ellipsis button. DevExpress instead starts with one default
			// button in the collection, and clearing that collection leaves the editor with no
			// buttons.
			if (Properties.Buttons.Count == 0) buttons = new[] { new EditorButton(this is PopupBaseEdit ? ButtonPredefines.Combo : ButtonPredefines.Ellipsis) };
			foreach (EditorButton eb in buttons)
			{
				if (!eb.Visible) continue;
				EditorButton b = eb;
				GlyphButton c = new GlyphButton { Dock = DockStyle.Right, Text = b.GetText(), Enabled = b.Enabled };
				c.Width = b.Width > 0 ? b.Width : Math.Max(18, TextRenderer.MeasureText(c.Text, c.Font).Width + 8);
				if (!string.IsNullOrEmpty(b.ToolTip)) ToolTipShared.SetToolTip(c, b.ToolTip);
				c.Click += (s, e) => PerformButtonClick(b);
				buttonControls.Add(c);
				Controls.Add(c);
			}
		}

		internal void PerformButtonClick(EditorButton button)
		{
			if (Properties.ReadOnly) return;
			OnButtonClick(new ButtonPressedEventArgs(button));
		}

		protected virtual void OnButtonClick(ButtonPressedEventArgs e)
		{
			if (ButtonClick != null) ButtonClick(this, e);
		}
	}

	/// <summary>A small button of an editor: draws its glyph text itself and clicks on the mouse.</summary>
	internal class GlyphButton : Control
	{
		bool pressed;

		public GlyphButton() { SetStyle(ControlStyles.Selectable, false); SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true); }

		protected override void OnMouseDown(MouseEventArgs e) { pressed = e.Button == MouseButtons.Left; Invalidate(); base.OnMouseDown(e); }

		protected override void OnMouseUp(MouseEventArgs e) { pressed = false; Invalidate(); base.OnMouseUp(e); }

		protected override void OnPaint(PaintEventArgs e)
		{
			ControlPaint.DrawButton(e.Graphics, ClientRectangle, !Enabled ? ButtonState.Inactive : pressed ? ButtonState.Pushed : ButtonState.Normal);
			TextRenderer.DrawText(e.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
		}
	}

	/// <summary>An editor that drops a popup below itself from its Combo button, F4 or Alt+Down.</summary>
	public class PopupBaseEdit : ButtonEdit
	{
		ToolStripDropDown dropDown;
		ToolStripControlHost host;
		bool acceptOnClose;

		public PopupBaseEdit()
		{
			box.KeyDown += (s, e) =>
			{
				if (e.KeyCode == Keys.F4 || (e.Alt && e.KeyCode == Keys.Down)) { if (IsPopupOpen) ClosePopup(); else ShowPopup(); e.Handled = true; }
				else if (e.KeyCode == Keys.Escape && IsPopupOpen) { CancelPopup(); e.Handled = true; }
			};
			box.MouseDown += (s, e) => { if (Properties.TextEditStyle == TextEditStyles.DisableTextEditor && e.Button == MouseButtons.Left) ShowPopup(); };
		}

		public event CancelEventHandler QueryPopUp;
		public event EventHandler Popup;
		public event CloseUpEventHandler CloseUp;

		public bool IsPopupOpen { get { return dropDown != null && dropDown.Visible; } }

		/// <summary>The control shown in the popup.</summary>
		internal virtual Control GetPopupControl() { return null; }

		/// <summary>The value the popup would give if closed now with acceptance.</summary>
		internal virtual object GetPopupValue() { return EditValue; }

		protected override void OnButtonClick(ButtonPressedEventArgs e)
		{
			base.OnButtonClick(e);
			if (e.Button.Kind == ButtonPredefines.Combo || e.Button.Kind == ButtonPredefines.DropDown)
			{
				if (IsPopupOpen) ClosePopup(); else ShowPopup();
			}
		}

		/// <summary>Drops the popup control down; the drop-down that hosts it is kept for the next time.</summary>
		public void ShowPopup()
		{
			if (IsPopupOpen || Properties.ReadOnly || !Enabled) return;
			CancelEventArgs q = new CancelEventArgs();
			if (QueryPopUp != null) QueryPopUp(this, q);
			if (q.Cancel) return;
			Control content = GetPopupControl();
			if (content == null) return;
			if (host == null || host.Control != content)
			{
				host = new DevExpress.XtraBars.ControlHost(content) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false };
				dropDown = new ToolStripDropDown { Padding = Padding.Empty, AutoClose = true };
				dropDown.Items.Add(host);
				DevExpress.XtraBars.LinksView.ReleaseKeyboardOnClose(dropDown);
				dropDown.Closed += (s, e) => OnDropDownClosed();
			}
			PopupContainerControl pc = content as PopupContainerControl;
			if (pc != null) pc.InPopup = true;
			content.Visible = true;
			host.Size = content.Size;
			acceptOnClose = false;
			dropDown.Show(this, new Point(0, Height));
			if (Popup != null) Popup(this, EventArgs.Empty);
		}

		void OnDropDownClosed()
		{
			PopupContainerControl pc = host.Control as PopupContainerControl;
			if (pc != null) pc.InPopup = false;
			CloseUpEventArgs a = new CloseUpEventArgs(GetPopupValue(), acceptOnClose);
			if (CloseUp != null) CloseUp(this, a);
			if (a.AcceptValue) ChangeValue(a.Value, true);
		}

		/// <summary>Closes the popup and takes its value.</summary>
		public void ClosePopup()
		{
			if (!IsPopupOpen) return;
			acceptOnClose = true;
			dropDown.Close(ToolStripDropDownCloseReason.CloseCalled);
		}

		/// <summary>Closes the popup and drops its value.</summary>
		internal void CancelPopup()
		{
			if (!IsPopupOpen) return;
			acceptOnClose = false;
			dropDown.Close(ToolStripDropDownCloseReason.CloseCalled);
		}
	}

	/// <summary>Drops down the PopupContainerControl given in Properties.PopupControl.</summary>
	public class PopupContainerEdit : PopupBaseEdit
	{
		public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemPopupContainerEdit(); }

		internal override Control GetPopupControl() { return Properties.PopupControl; }
	}

	/// <summary>Drops down the list of Properties.Items; the item picked becomes EditValue.</summary>
	public class ComboBoxEdit : PopupBaseEdit
	{
		ListBox list;

		public ComboBoxEdit()
		{
			box.KeyDown += (s, e) =>
			{
				if (e.Alt || Properties.ReadOnly) return;
				if (e.KeyCode == Keys.Down && SelectedIndex < Properties.Items.Count - 1) { SelectItemByUser(SelectedIndex + 1); e.Handled = true; }
				else if (e.KeyCode == Keys.Up && SelectedIndex > 0) { SelectItemByUser(SelectedIndex - 1); e.Handled = true; }
			};
			box.MouseWheel += (s, e) =>
			{
				if (Properties.ReadOnly || !box.Focused) return;
				int i = SelectedIndex + (e.Delta < 0 ? 1 : -1);
				if (i >= 0 && i < Properties.Items.Count) SelectItemByUser(i);
			};
		}

		public event EventHandler SelectedIndexChanged;

		public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemComboBox(); }

		/// <summary>The value an item stands for.</summary>
		internal virtual object ItemValue(object item) { return item; }

		int IndexOfValue(object value)
		{
			for (int i = 0; i < Properties.Items.Count; i++) if (Equals(ItemValue(Properties.Items[i]), value)) return i;
			return -1;
		}

		public int SelectedIndex
		{
			get { return IndexOfValue(EditValue); }
			set { EditValue = value >= 0 && value < Properties.Items.Count ? ItemValue(Properties.Items[value]) : null; }
		}

		public object SelectedItem
		{
			get { int i = SelectedIndex; return i < 0 ? null : Properties.Items[i]; }
			set { EditValue = value; }
		}

		void SelectItemByUser(int index) { ChangeValue(ItemValue(Properties.Items[index]), true); }

		protected override void OnEditValueChanged()
		{
			base.OnEditValueChanged();
			if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
		}

		internal override Control GetPopupControl()
		{
			if (list == null)
			{
				list = new ListBox { IntegralHeight = false, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };
				list.MouseClick += (s, e) => { int i = list.IndexFromPoint(e.Location); if (i >= 0) { list.SelectedIndex = i; ClosePopup(); } };
				list.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { ClosePopup(); e.Handled = true; } else if (e.KeyCode == Keys.Escape) { CancelPopup(); e.Handled = true; } };
			}
			list.Items.Clear();
			foreach (object o in Properties.Items) list.Items.Add(o);
			list.SelectedIndex = SelectedIndex;
			int rows = Math.Max(1, Math.Min(Properties.Items.Count, Properties.DropDownRows));
			list.Size = new Size(Width, rows * list.ItemHeight + 4);
			Properties.AppearanceDropDown.ApplyTo(list);
			return list;
		}

		internal override object GetPopupValue() { return list != null && list.SelectedIndex >= 0 ? ItemValue(list.SelectedItem) : EditValue; }
	}

	/// <summary>A combo box whose items stand for values and show descriptions.</summary>
	internal class ImageComboBoxEdit : ComboBoxEdit
	{
		public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemImageComboBox(); }

		internal override object ItemValue(object item) { ImageComboBoxItem i = item as ImageComboBoxItem; return i != null ? i.Value : item; }

		internal override string DisplayText(object value)
		{
			foreach (object o in Properties.Items) if (Equals(ItemValue(o), value)) return o.ToString();
			return base.DisplayText(value);
		}
	}

	/// <summary>A numeric editor (inner NumericUpDown) between Properties.MinValue and MaxValue.</summary>
	public class SpinEdit : BaseEdit
	{
		readonly SpinBox spin = new SpinBox { Minimum = decimal.MinValue, Maximum = decimal.MaxValue };
		bool showing;

		public SpinEdit()
		{
			AttachInner(spin);
			spin.ValueChanged += (s, e) => { if (!showing) ChangeValue(spin.Value, true); };
			foreach (Control c in spin.Controls) c.PreviewKeyDown += (s, e) => { if (e.KeyCode == Keys.Tab) spin.TakeText(); };
			EditValue = 0m;
		}

		public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemSpinEdit(); }

		internal override void OnPropertiesChanged()
		{
			RepositoryItemSpinEdit p = Properties;
			showing = true;
			try
			{
				bool limited = p.MinValue != 0 || p.MaxValue != 0;
				spin.Minimum = limited ? p.MinValue : decimal.MinValue;
				spin.Maximum = limited ? p.MaxValue : decimal.MaxValue;
				spin.Increment = p.Increment;
				// The number of decimals shown is fixed at 2 when IsFloatValue is set and 0
				// otherwise. DisplayFormat and SpinStyle are never read, and no spin buttons from
				// Buttons are laid out, unlike DevExpress, which formats through DisplayFormat.
				spin.DecimalPlaces = p.IsFloatValue ? 2 : 0;
				spin.ReadOnly = p.ReadOnly;
			}
			finally { showing = false; }
		}

		public decimal Value
		{
			get { return Convert.ToDecimal(EditValue ?? 0m, CultureInfo.CurrentCulture); }
			set { EditValue = value; }
		}

		protected override void OnLeave(EventArgs e)
		{
			spin.TakeText();
			base.OnLeave(e);
		}

		/// <summary>
		/// Takes a number typed on Tab and when the box is left, as on Return: Mono's box takes it on Return only, and on reading
		/// Value only if it saw the typing (a value shown again unchanged leaves it deaf to the next).
		/// </summary>
		class SpinBox : NumericUpDown
		{
			internal void TakeText() { ValidateEditText(); }
		}

		internal override void ShowValue(object value)
		{
			decimal d = Convert.ToDecimal(value ?? 0m, CultureInfo.CurrentCulture);
			showing = true;
			try { spin.Value = Math.Max(spin.Minimum, Math.Min(spin.Maximum, d)); }
			finally { showing = false; }
		}
	}
}

namespace DevExpress.XtraEditors
{
	public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }
}

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, OK, Plus, Minus, Redo, Undo, Delete, Ellipsis, Combo, DropDown, SpinUp, SpinDown, SpinRight, SpinLeft, Search, Clear }

	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	/// <summary>A button of a ButtonEdit.</summary>
	public class EditorButton
	{
		public EditorButton() : this(ButtonPredefines.Ellipsis) { }
		public EditorButton(ButtonPredefines kind) { Kind = kind; Visible = true; Enabled = true; }
		public EditorButton(ButtonPredefines kind, string caption) : this(kind) { Caption = caption; }
		/// <summary>
		/// This constructor ignores isLeft, imageLocation and image, and Shortcut is only stored.
		/// Every visible button is docked at the right edge as text, while DevExpress puts left
		/// buttons on the left, draws the image and reacts to the shortcut.
		/// </summary>
		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, string toolTip)
			: this(kind, caption) { Width = width; Enabled = enabled; Visible = visible; Shortcut = shortcut; ToolTip = toolTip; }

		internal EditorButtonCollection Collection;
		public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }
		public KeyShortcut Shortcut { get; set; }
		public string ToolTip { get; set; }

		internal Action Changed;
		bool visible, enabled;
		public ButtonPredefines Kind { get; set; }
		public string Caption { get; set; }
		public int Width { get; set; }
		public object Tag { get; set; }
		public bool Visible { get { return visible; } set { visible = value; if (Changed != null) Changed(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; if (Changed != null) Changed(); } }

		internal string GetText()
		{
			switch (Kind)
			{
				case ButtonPredefines.Glyph: return Caption ?? string.Empty;
				case ButtonPredefines.Combo: case ButtonPredefines.DropDown: case ButtonPredefines.SpinDown: case ButtonPredefines.Down: return "v";
				case ButtonPredefines.SpinUp: case ButtonPredefines.Up: return "^";
				case ButtonPredefines.Left: case ButtonPredefines.SpinLeft: return "<";
				case ButtonPredefines.Right: case ButtonPredefines.SpinRight: return ">";
				case ButtonPredefines.Plus: return "+";
				case ButtonPredefines.Minus: return "-";
				case ButtonPredefines.Close: case ButtonPredefines.Delete: case ButtonPredefines.Clear: return "x";
				case ButtonPredefines.OK: return "OK";
				default: return "...";
			}
		}
	}

	public class EditorButtonCollection : Collection<EditorButton>
	{
		public event EventHandler Changed;

		public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) Add(b); }

		void Raise() { if (Changed != null) Changed(this, EventArgs.Empty); }

		protected override void InsertItem(int index, EditorButton item) { base.InsertItem(index, item); item.Changed = Raise; item.Collection = this; Raise(); }
		protected override void SetItem(int index, EditorButton item) { base.SetItem(index, item); item.Changed = Raise; item.Collection = this; Raise(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); Raise(); }
		protected override void ClearItems() { base.ClearItems(); Raise(); }
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }
		public EditorButton Button { get; private set; }
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	public class CloseUpEventArgs : EventArgs
	{
		public CloseUpEventArgs(object value, bool acceptValue) { Value = value; AcceptValue = acceptValue; }
		/// <summary>
		/// Value and AcceptValue can only be read inside this assembly and cannot be set by a
		/// CloseUp handler. In DevExpress both are public and writable, so a handler can replace or
		/// reject the popup value; here the value and acceptance fixed in OnDropDownClosed always
		/// stand.
		/// </summary>
		internal object Value { get; private set; }
		internal bool AcceptValue { get; private set; }
	}

	public delegate void CloseUpEventHandler(object sender, CloseUpEventArgs e);

	/// <summary>Items of a combo box; a change is reported so the open editors show it.</summary>
	public class ComboBoxItemCollection : Collection<object>
	{
		public void AddRange(ICollection items) { foreach (object o in items) Add(o); }
	}

	public class ImageComboBoxItemCollection : ComboBoxItemCollection
	{
	}

	public enum SpinStyles { Vertical, Horizontal }

	public enum EditValueChangedFiringMode { Default, Buffered }

	public enum StyleIndeterminate { Unchecked, Grayed, Inactive }
}

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

	public class MaskProperties
	{
		public MaskType MaskType { get; set; }
		public string EditMask { get; set; }
		public bool UseMaskAsDisplayFormat { get; set; }
		public bool ShowPlaceHolders { get; set; } = true;
	}
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItemTextEdit : RepositoryItem
	{
		readonly MaskProperties mask = new MaskProperties();
		int maxLength;
		char passwordChar;
		public MaskProperties Mask { get { return mask; } }
		public int MaxLength { get { return maxLength; } set { maxLength = value; OnChanged(); } }
		public char PasswordChar { get { return passwordChar; } set { passwordChar = value; OnChanged(); } }

		internal override BaseEdit CreateEditor() { TextEdit e = new TextEdit(); e.UseProperties(this); return e; }
	}

	public class RepositoryItemMemoEdit : RepositoryItemTextEdit
	{
		ScrollBars scrollBars;
		public ScrollBars ScrollBars { get { return scrollBars; } set { scrollBars = value; OnChanged(); } }
		public int LinesCount { get; set; }

		internal override BaseEdit CreateEditor() { MemoEdit e = new MemoEdit(); e.UseProperties(this); return e; }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		readonly EditorButtonCollection buttons = new EditorButtonCollection();
		TextEditStyles textEditStyle;

		public RepositoryItemButtonEdit()
		{
			buttons.Changed += (s, e) => OnChanged();
		}

		public EditorButtonCollection Buttons { get { return buttons; } }
		public TextEditStyles TextEditStyle { get { return textEditStyle; } set { textEditStyle = value; OnChanged(); } }

		internal override BaseEdit CreateEditor() { ButtonEdit e = new ButtonEdit(); e.UseProperties(this); return e; }
	}

	public class RepositoryItemPopupBase : RepositoryItemButtonEdit
	{
	}

	public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase
	{
		public PopupContainerControl PopupControl { get; set; }
		public Size PopupFormMinSize { get; set; }
		/// <summary>
		/// PopupSizeable, ShowPopupCloseButton, PopupFormMinSize and UsePopupControlMinSize are
		/// only stored. The drop-down gets no size grip and no close button, and it is simply sized
		/// to the control, unlike DevExpress.
		/// </summary>
		public bool PopupSizeable { get; set; } = true;
		public bool ShowPopupCloseButton { get; set; } = true;
		public bool UsePopupControlMinSize { get; set; }

		internal override BaseEdit CreateEditor() { PopupContainerEdit e = new PopupContainerEdit(); e.UseProperties(this); return e; }
	}

	public class RepositoryItemComboBox : RepositoryItemPopupBase
	{
		readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
		readonly AppearanceObject appearanceDropDown = new AppearanceObject();
		public ComboBoxItemCollection Items { get { return ItemList; } }
		internal virtual ComboBoxItemCollection ItemList { get { return items; } }
		public int DropDownRows { get; set; } = 7;
		public DefaultBoolean AllowNullInput { get; set; }
		public AppearanceObject AppearanceDropDown { get { return appearanceDropDown; } }

		internal override BaseEdit CreateEditor() { ComboBoxEdit e = new ComboBoxEdit(); e.UseProperties(this); return e; }
	}

	public class RepositoryItemImageComboBox : RepositoryItemComboBox
	{
		readonly ImageComboBoxItemCollection items = new ImageComboBoxItemCollection();
		public new ImageComboBoxItemCollection Items { get { return items; } }
		internal override ComboBoxItemCollection ItemList { get { return items; } }

		internal override BaseEdit CreateEditor() { ImageComboBoxEdit e = new ImageComboBoxEdit(); e.UseProperties(this); return e; }
	}

	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
	{
		decimal minValue, maxValue, increment = 1;
		bool isFloatValue = true;
		public decimal MinValue { get { return minValue; } set { minValue = value; OnChanged(); } }
		public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnChanged(); } }
		public decimal Increment { get { return increment; } set { increment = value; OnChanged(); } }
		public bool IsFloatValue { get { return isFloatValue; } set { isFloatValue = value; OnChanged(); } }
		public FormatInfo DisplayFormat { get; } = new FormatInfo();
		public SpinStyles SpinStyle { get; set; }

		internal override BaseEdit CreateEditor() { SpinEdit e = new SpinEdit(); e.UseProperties(this); return e; }
	}
}
