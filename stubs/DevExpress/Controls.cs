// Stand-in for DevExpress.XtraEditors base controls, forms, labels, buttons and panels, on plain WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
	/// <summary>Base of the stand-in controls: keeps the super tip (shown as a plain tooltip) and hosts an inner WinForms control whose input it reports as its own.</summary>
	public class BaseControl : Control, ISupportInitialize
	{
		static readonly ToolTip sharedTip = new ToolTip();
		SuperToolTip superTip;
		UserLookAndFeel lookAndFeel;
		internal Control inner;

		public BaseControl()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override Size DefaultSize { get { return new Size(100, 20); } }

		public SuperToolTip SuperTip
		{
			get { return superTip; }
			// The super tip is cut down to its text and shown as a plain WinForms tooltip.
			// DevExpress shows it instead as its own formatted tooltip window.
			set { superTip = value; sharedTip.SetToolTip(this, value == null ? null : value.GetText()); }
		}

		public UserLookAndFeel LookAndFeel { get { return lookAndFeel ?? (lookAndFeel = new UserLookAndFeel(this)); } }

		/// <summary>Plain tooltip text, shown on the control and its inner control.</summary>
		public string ToolTip
		{
			get { return sharedTip.GetToolTip(this); }
			set { sharedTip.SetToolTip(this, value); if (inner != null) sharedTip.SetToolTip(inner, value); }
		}

		/// <summary>
		/// This is empty, as is EndInit, so property changes made between the two calls take effect
		/// at once. DevExpress controls hold back updates until EndInit.
		/// </summary>
		public virtual void BeginInit() { }

		public virtual void EndInit() { }

		/// <summary>Fills the control with the inner control and raises its mouse, key and focus events as this control's.</summary>
		internal void AttachInner(Control c)
		{
			inner = c;
			c.Dock = DockStyle.Fill;
			Controls.Add(c);
			c.MouseDown += (s, e) => OnMouseDown(e);
			c.MouseUp += (s, e) => OnMouseUp(e);
			c.MouseMove += (s, e) => OnMouseMove(e);
			c.MouseWheel += (s, e) => OnMouseWheel(e);
			c.MouseEnter += (s, e) => OnMouseEnter(e);
			c.MouseLeave += (s, e) => OnMouseLeave(e);
			c.Click += (s, e) => OnClick(e);
			c.DoubleClick += (s, e) => OnDoubleClick(e);
			c.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
			c.KeyDown += (s, e) => OnKeyDown(e);
			c.KeyUp += (s, e) => OnKeyUp(e);
			c.KeyPress += (s, e) => OnKeyPress(e);
			c.GotFocus += (s, e) => OnGotFocus(e);
			c.LostFocus += (s, e) => OnLostFocus(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			if (inner != null && !inner.Focused && inner.CanFocus) inner.Focus();
		}

		public override bool Focused { get { return base.Focused || (inner != null && inner.ContainsFocus); } }

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}
	}

	/// <summary>A control whose Appearance sets its font, colors and text alignment.</summary>
	public class BaseStyleControl : BaseControl
	{
		readonly AppearanceObject appearance = new AppearanceObject();
		BorderStyles borderStyle;

		public BaseStyleControl()
		{
			appearance.Changed += (s, e) => appearance.ApplyTo(this);
		}

		public AppearanceObject Appearance { get { return appearance; } }

		/// <summary>
		/// The style is only stored, and no paint code here draws it. In DevExpress it chooses the
		/// border drawn around the control.
		/// </summary>
		public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; Invalidate(); } }
	}

	/// <summary>The form's icon settings, handed on to the form.</summary>
	public class FormIconOptions
	{
		readonly Form form;
		internal FormIconOptions(Form form) { this.form = form; }
		public bool ShowIcon { get { return form.ShowIcon; } set { form.ShowIcon = value; } }
		public Icon Icon { get { return form.Icon; } set { form.Icon = value; } }
	}

	public class XtraForm : Form
	{
		readonly AppearanceObject appearance = new AppearanceObject();
		UserLookAndFeel lookAndFeel;
		bool hadKeyboard;

		public XtraForm()
		{
			IconOptions = new FormIconOptions(this);
			appearance.Changed += (s, e) => appearance.ApplyTo(this);
		}

		public UserLookAndFeel LookAndFeel { get { return lookAndFeel ?? (lookAndFeel = new UserLookAndFeel(this)); } }
		public AppearanceObject Appearance { get { return appearance; } }
		public FormIconOptions IconOptions { get; private set; }

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			hadKeyboard = TakeKeyboardBack(this, hadKeyboard);
		}

		/// <summary>
		/// A form that held the keyboard when a modal dialog disabled it takes it back for its active control when the dialog
		/// enables it again, as its activation does on Windows. Mono activates it only through the window manager, and the
		/// dialog's closing leaves no control with the keyboard: with none (Xvfb) keys went nowhere, and a click selected a
		/// control without giving it the keyboard. The innermost active control takes it, since the form itself can still be
		/// disabled in the dialog's modal loop. Returns whether the form holds the keyboard as it is disabled.
		/// </summary>
		internal static bool TakeKeyboardBack(Form form, bool hadKeyboard)
		{
			if (!form.Enabled) return form.ContainsFocus;
			Control control = form;
			while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null) control = ((ContainerControl)control).ActiveControl;
			if (hadKeyboard && !form.ContainsFocus) control.Focus();
			return false;
		}
	}

	public class XtraUserControl : UserControl
	{
		UserLookAndFeel lookAndFeel;
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel ?? (lookAndFeel = new UserLookAndFeel(this)); } }
	}

	public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

	public enum LineLocation { Default, Left, Right, Center, Top, Bottom }

	/// <summary>Draws its text with the appearance's alignment; sizes itself to the text unless AutoSizeMode is None.</summary>
	public class LabelControl : BaseStyleControl
	{
		LabelAutoSizeMode autoSizeMode;
		bool autoEllipsis, lineVisible;
		LineLocation lineLocation;

		public LabelControl()
		{
			SetStyle(ControlStyles.Selectable, false);
			TabStop = false;
		}

		public LabelAutoSizeMode AutoSizeMode { get { return autoSizeMode; } set { autoSizeMode = value; FitToText(); } }
		public bool AutoEllipsis { get { return autoEllipsis; } set { autoEllipsis = value; Invalidate(); } }
		public bool LineVisible { get { return lineVisible; } set { lineVisible = value; Invalidate(); } }
		public LineLocation LineLocation { get { return lineLocation; } set { lineLocation = value; Invalidate(); } }

		bool SizesToText { get { return Dock == DockStyle.None && (autoSizeMode == LabelAutoSizeMode.Default || autoSizeMode == LabelAutoSizeMode.Horizontal); } }

		TextFormatFlags Flags
		{
			get
			{
				TextFormatFlags f = Appearance.TextOptions.GetFlags(HorzAlignment.Near, autoSizeMode == LabelAutoSizeMode.Vertical);
				if (autoEllipsis) f |= TextFormatFlags.EndEllipsis;
				return f;
			}
		}

		public override Size GetPreferredSize(Size proposedSize)
		{
			Size s = TextRenderer.MeasureText(string.IsNullOrEmpty(Text) ? " " : Text, Font, new Size(autoSizeMode == LabelAutoSizeMode.Vertical ? Width : int.MaxValue, int.MaxValue), Flags);
			return new Size(autoSizeMode == LabelAutoSizeMode.Vertical ? Width : s.Width + Padding.Horizontal, s.Height + Padding.Vertical);
		}

		void FitToText()
		{
			if (SizesToText || autoSizeMode == LabelAutoSizeMode.Vertical) Size = GetPreferredSize(Size.Empty);
			Invalidate();
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			if (SizesToText || autoSizeMode == LabelAutoSizeMode.Vertical)
			{
				Size p = GetPreferredSize(Size.Empty);
				width = p.Width;
				height = p.Height;
			}
			base.SetBoundsCore(x, y, width, height, specified);
		}

		protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); FitToText(); }

		protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); FitToText(); }

		protected override void OnDockChanged(EventArgs e) { base.OnDockChanged(e); FitToText(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
			Color fore = Enabled ? ForeColor : SystemColors.GrayText;
			TextRenderer.DrawText(e.Graphics, Text, Font, r, fore, Flags);
			if (lineVisible)
			{
				int w = TextRenderer.MeasureText(Text ?? string.Empty, Font).Width;
				int y = lineLocation == LineLocation.Bottom ? Height - 1 : Height / 2;
				int x0 = lineLocation == LineLocation.Bottom || string.IsNullOrEmpty(Text) ? 0 : w + 4;
				e.Graphics.DrawLine(SystemPens.ControlDark, x0, y, Width, y);
			}
		}
	}

	/// <summary>Image of a button or item; the image is what is drawn.</summary>
	public class ImageOptions
	{
		internal Action Changed;
		Image image;
		public Image Image { get { return image; } set { image = value; if (Changed != null) Changed(); } }
	}

	/// <summary>A push button: draws itself, clicks on mouse, Space or Enter, and closes its form with its DialogResult.</summary>
	public class SimpleButton : BaseStyleControl, IButtonControl
	{
		readonly ImageOptions imageOptions = new ImageOptions();
		bool pressed, hot, isDefault;

		public SimpleButton()
		{
			SetStyle(ControlStyles.Selectable | ControlStyles.StandardClick, true);
			SetStyle(ControlStyles.StandardDoubleClick, false);
			imageOptions.Changed = Invalidate;
		}

		protected override Size DefaultSize { get { return new Size(75, 23); } }

		public DialogResult DialogResult { get; set; }
		public ImageOptions ImageOptions { get { return imageOptions; } }
		public Image Image { get { return imageOptions.Image; } set { imageOptions.Image = value; } }
		/// <summary>
		/// Only stored, and nothing in this stub reads it. A DevExpress layout control uses it to
		/// size the button's width to its content.
		/// </summary>
		public bool AutoWidthInLayoutControl { get; set; }

		public void NotifyDefault(bool value) { isDefault = value; Invalidate(); }

		public void PerformClick()
		{
			if (CanSelect || Enabled) OnClick(EventArgs.Empty);
		}

		public Size CalcBestSize()
		{
			Size t = TextRenderer.MeasureText(Text ?? string.Empty, Font);
			int w = t.Width + 20, h = Math.Max(t.Height + 10, 23);
			if (Image != null) { w += Image.Width + 4; h = Math.Max(h, Image.Height + 8); }
			return new Size(w, h);
		}

		protected override void OnClick(EventArgs e)
		{
			Form f = FindForm();
			if (f != null && DialogResult != DialogResult.None) f.DialogResult = DialogResult;
			base.OnClick(e);
		}

		protected override bool IsInputKey(Keys keyData) { return keyData == Keys.Enter || base.IsInputKey(keyData); }

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled) return;
			if (e.KeyCode == Keys.Space) { pressed = true; Invalidate(); }
			else if (e.KeyCode == Keys.Enter) { e.Handled = true; PerformClick(); }
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);
			if (e.KeyCode == Keys.Space && pressed) { pressed = false; Invalidate(); PerformClick(); }
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left) { pressed = true; Focus(); Invalidate(); }
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			pressed = false;
			Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnMouseEnter(EventArgs e) { hot = true; Invalidate(); base.OnMouseEnter(e); }

		protected override void OnMouseLeave(EventArgs e) { hot = false; Invalidate(); base.OnMouseLeave(e); }

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }

		protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); pressed = false; Invalidate(); }

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = ClientRectangle;
			ButtonState state = !Enabled ? ButtonState.Inactive : pressed ? ButtonState.Pushed : ButtonState.Normal;
			if (Appearance.Options.UseBackColor) using (Brush b = new SolidBrush(BackColor)) g.FillRectangle(b, r);
			else ControlPaint.DrawButton(g, r, state);
			if (hot && Enabled && !pressed) ControlPaint.DrawBorder(g, r, SystemColors.Highlight, ButtonBorderStyle.Solid);
			if (isDefault && Enabled) g.DrawRectangle(SystemPens.WindowFrame, 0, 0, Width - 1, Height - 1);
			Rectangle content = Rectangle.Inflate(r, -4, -3);
			if (pressed) content.Offset(1, 1);
			if (Image != null)
			{
				int x = string.IsNullOrEmpty(Text) ? content.X + (content.Width - Image.Width) / 2 : content.X + 2;
				Rectangle ir = new Rectangle(x, content.Y + (content.Height - Image.Height) / 2, Image.Width, Image.Height);
				if (Enabled) g.DrawImage(Image, ir);
				else ControlPaint.DrawImageDisabled(g, Image, ir.X, ir.Y, BackColor);
				if (!string.IsNullOrEmpty(Text)) content = new Rectangle(ir.Right + 2, content.Y, content.Right - ir.Right - 2, content.Height);
			}
			TextRenderer.DrawText(g, Text, Font, content, Enabled ? ForeColor : SystemColors.GrayText, Appearance.TextOptions.GetFlags(HorzAlignment.Center, false) | TextFormatFlags.EndEllipsis);
			if (Focused && ShowFocusCues) ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(r, -3, -3));
		}
	}

	/// <summary>A panel with a stand-in border style.</summary>
	public class PanelControl : Panel, ISupportInitialize
	{
		readonly AppearanceObject appearance = new AppearanceObject();
		BorderStyles borderStyle;

		public PanelControl()
		{
			appearance.Changed += (s, e) => appearance.ApplyTo(this);
			base.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		}

		public AppearanceObject Appearance { get { return appearance; } }

		public new BorderStyles BorderStyle
		{
			get { return borderStyle; }
			// Every style other than NoBorder maps to the same single-line WinForms border.
			// DevExpress draws each border style differently.
			set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}

		public void BeginInit() { }

		public void EndInit() { }
	}

	/// <summary>The content that a PopupContainerEdit drops down.</summary>
	public class PopupContainerControl : PanelControl
	{
		internal bool InPopup;

		/// <summary>Shown only inside its popup, as at run time it is never part of the form's layout.</summary>
		protected override void SetVisibleCore(bool value) { base.SetVisibleCore(value && InPopup); }
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

	public class ChangingEventArgs : CancelEventArgs
	{
		public ChangingEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
		public object OldValue { get; private set; }
		public object NewValue { get; set; }
	}

	public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

	public class ImageComboBoxItem
	{
		public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
		public ImageComboBoxItem(string description, object value) : this(description, value, -1) { }
		public string Description { get; set; }
		public object Value { get; set; }
		public int ImageIndex { get; set; }
		public override string ToString() { return Description; }
	}
}
