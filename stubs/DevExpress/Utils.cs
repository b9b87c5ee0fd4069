// Stand-in for DevExpress.Utils (appearances, tooltips, super tips) on plain WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
	public enum HorzAlignment { Default, Near, Center, Far }

	internal enum WordWrap { Default, Wrap, NoWrap }

	public enum DefaultBoolean { True, False, Default }

	public enum ToolTipLocation { Default, BottomLeft, BottomCenter, BottomRight, TopLeft, TopCenter, TopRight, LeftTop, LeftCenter, LeftBottom, RightTop, RightCenter, RightBottom }

	public enum ToolTipType { Default, Standard, SuperTip, Flyout }

	public enum FormatType { None, Numeric, DateTime, Custom }

	public class FormatInfo
	{
		public FormatType FormatType { get; set; }
		public string FormatString { get; set; }
	}

	public class KeyShortcut
	{
		public KeyShortcut(Keys key) { Key = key; }
		public Keys Key { get; private set; }
	}

	public class AppearanceOptions
	{
		internal Action Changed;
		bool useFont, useForeColor, useBackColor, useTextOptions, useBorderColor, useImage;
		public bool UseFont { get { return useFont; } set { useFont = value; Raise(); } }
		public bool UseForeColor { get { return useForeColor; } set { useForeColor = value; Raise(); } }
		public bool UseBackColor { get { return useBackColor; } set { useBackColor = value; Raise(); } }
		public bool UseTextOptions { get { return useTextOptions; } set { useTextOptions = value; Raise(); } }
		public bool UseBorderColor { get { return useBorderColor; } set { useBorderColor = value; Raise(); } }
		public bool UseImage { get { return useImage; } set { useImage = value; Raise(); } }
		void Raise() { if (Changed != null) Changed(); }
	}

	public class TextOptions
	{
		internal Action Changed;
		HorzAlignment hAlignment;
		WordWrap wordWrap;
		public HorzAlignment HAlignment { get { return hAlignment; } set { hAlignment = value; Raise(); } }
		internal WordWrap WordWrap { get { return wordWrap; } set { wordWrap = value; Raise(); } }
		void Raise() { if (Changed != null) Changed(); }

		/// <summary>Text flags for drawing with these options.</summary>
		internal TextFormatFlags GetFlags(HorzAlignment defaultH, bool wrap)
		{
			TextFormatFlags f = TextFormatFlags.NoPrefix;
			HorzAlignment h = hAlignment == HorzAlignment.Default ? defaultH : hAlignment;
			if (h == HorzAlignment.Center) f |= TextFormatFlags.HorizontalCenter;
			else if (h == HorzAlignment.Far) f |= TextFormatFlags.Right;
			f |= TextFormatFlags.VerticalCenter;
			if (wordWrap == WordWrap.Wrap || (wordWrap == WordWrap.Default && wrap)) f |= TextFormatFlags.WordBreak;
			return f;
		}
	}

	/// <summary>Colors, font and text options of a control or item; Changed tells the owner to apply them.</summary>
	public class AppearanceObject
	{
		public event EventHandler Changed;
		Font font;
		Color foreColor, backColor, borderColor;
		Image image;
		readonly AppearanceOptions options = new AppearanceOptions();
		readonly TextOptions textOptions = new TextOptions();

		public AppearanceObject()
		{
			options.Changed = Raise;
			textOptions.Changed = Raise;
		}

		public Font Font { get { return font; } set { font = value; options.UseFont = value != null; } }
		public Color ForeColor { get { return foreColor; } set { foreColor = value; options.UseForeColor = !value.IsEmpty; } }
		public Color BackColor { get { return backColor; } set { backColor = value; options.UseBackColor = !value.IsEmpty; } }
		public Color BorderColor { get { return borderColor; } set { borderColor = value; options.UseBorderColor = !value.IsEmpty; } }
		public Image Image { get { return image; } set { image = value; options.UseImage = value != null; } }
		public AppearanceOptions Options { get { return options; } }
		public TextOptions TextOptions { get { return textOptions; } }

		void Raise() { if (Changed != null) Changed(this, EventArgs.Empty); }

		/// <summary>Takes the values in use of another appearance.</summary>
		public void Assign(AppearanceObject source)
		{
			font = source.font; foreColor = source.foreColor; backColor = source.backColor; borderColor = source.borderColor; image = source.image;
			options.UseFont = source.options.UseFont; options.UseForeColor = source.options.UseForeColor; options.UseBackColor = source.options.UseBackColor;
			options.UseBorderColor = source.options.UseBorderColor; options.UseImage = source.options.UseImage; options.UseTextOptions = source.options.UseTextOptions;
			textOptions.HAlignment = source.textOptions.HAlignment; textOptions.WordWrap = source.textOptions.WordWrap;
		}

		/// <summary>Puts the font and colors that are in use on a control.</summary>
		internal void ApplyTo(Control c)
		{
			if (options.UseFont && font != null && c.Font != font) c.Font = font;
			if (options.UseForeColor && !foreColor.IsEmpty) c.ForeColor = foreColor;
			if (options.UseBackColor && !backColor.IsEmpty) c.BackColor = backColor;
			c.Invalidate();
		}
	}

	public abstract class BaseToolTipItem
	{
	}

	public class ToolTipItem : BaseToolTipItem
	{
		readonly AppearanceObject appearance = new AppearanceObject();
		public string Text { get; set; }
		public Image Image { get; set; }
		public int LeftIndent { get; set; }
		public AppearanceObject Appearance { get { return appearance; } }
	}

	public class ToolTipTitleItem : ToolTipItem
	{
	}

	public class ToolTipSeparatorItem : BaseToolTipItem
	{
	}

	public class ToolTipItemCollection : List<BaseToolTipItem>
	{
	}

	/// <summary>A tooltip made of title, text and separator items.</summary>
	public class SuperToolTip
	{
		readonly ToolTipItemCollection items = new ToolTipItemCollection();
		public ToolTipItemCollection Items { get { return items; } }
		public AppearanceObject Appearance { get; } = new AppearanceObject();

		/// <summary>The tooltip's text, as callers look keys up in it.</summary>
		public override string ToString() { return GetText(); }

		/// <summary>The items' texts, one a line, as a plain tooltip shows them.</summary>
		internal string GetText()
		{
			List<string> lines = new List<string>();
			foreach (BaseToolTipItem item in items)
			{
				ToolTipItem t = item as ToolTipItem;
				if (t != null && !string.IsNullOrEmpty(t.Text)) lines.Add(t.Text);
			}
			return string.Join(Environment.NewLine, lines.ToArray());
		}
	}

	public enum ToolTipIconType { None, Application, Asterisk, Error, Exclamation, Hand, Information, Question, Warning, WindLogo }

	public class ToolTipControllerShowEventArgs : EventArgs
	{
		public string ToolTip { get; set; }
		public ToolTipLocation ToolTipLocation { get; set; }
		public bool ShowBeak { get; set; }
		public bool Rounded { get; set; }
		public bool AutoHide { get; set; }
		public ToolTipIconType IconType { get; set; }
	}

	public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

	public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
	{
		public ToolTipControllerGetActiveObjectInfoEventArgs(Point position) { ControlMousePosition = position; }
		public Point ControlMousePosition { get; private set; }
	}

	public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

	/// <summary>Shows tooltips and balloon hints for the controls it is given, through a WinForms ToolTip.</summary>
	public class ToolTipController : Component
	{
		readonly ToolTip tip = new ToolTip();
		readonly Dictionary<Control, SuperToolTip> superTips = new Dictionary<Control, SuperToolTip>();
		Control hintOwner;

		public ToolTipController() { tip.Popup += Tip_Popup; }

		public ToolTipController(IContainer container) : this() { if (container != null) container.Add(this); }

		/// <summary>
		/// Each handler gets a new args object that is then thrown away. In DevExpress a handler
		/// can change the text or look of the tip about to show, but here nothing it sets reaches
		/// the WinForms tip.
		/// </summary>
		public event ToolTipControllerBeforeShowEventHandler BeforeShow;
		/// <summary>
		/// These args have no Info property, so a handler cannot supply a tip the way it can in
		/// DevExpress; here the event only reports the mouse position on each move.
		/// </summary>
		public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

		public int InitialDelay { get { return tip.InitialDelay; } set { tip.InitialDelay = value; } }
		public int AutoPopDelay { get { return tip.AutoPopDelay; } set { tip.AutoPopDelay = value; } }
		/// <summary>
		/// Rounded and ToolTipType are only stored; the WinForms tip looks the same whatever they
		/// hold.
		/// </summary>
		public bool Rounded { get; set; }
		public bool ShowBeak { get { return tip.IsBalloon; } set { tip.IsBalloon = value; } }
		public ToolTipType ToolTipType { get; set; }

		public void SetToolTip(Control control, string text)
		{
			tip.SetToolTip(control, text);
			HookActiveObjectInfo(control);
		}

		public void SetSuperTip(Control control, SuperToolTip superTip)
		{
			superTips[control] = superTip;
			// Here a super tip is shown as plain text, one item a line; separators, images, title
			// styling and appearances are dropped, unlike the formatted super tip DevExpress
			// draws.
			tip.SetToolTip(control, superTip == null ? null : superTip.GetText());
		}

		/// <summary>Asks GetActiveObjectInfo as the mouse moves over the control.</summary>
		internal void Attach(Control control) { HookActiveObjectInfo(control); }

		void HookActiveObjectInfo(Control control)
		{
			control.MouseMove -= Control_MouseMove;
			control.MouseMove += Control_MouseMove;
		}

		void Control_MouseMove(object sender, MouseEventArgs e)
		{
			if (GetActiveObjectInfo != null) GetActiveObjectInfo(this, new ToolTipControllerGetActiveObjectInfoEventArgs(e.Location));
		}

		void Tip_Popup(object sender, PopupEventArgs e)
		{
			if (BeforeShow != null)
				BeforeShow(this, new ToolTipControllerShowEventArgs { ToolTip = tip.GetToolTip(e.AssociatedControl), ShowBeak = ShowBeak, Rounded = Rounded });
		}

		/// <summary>Shows a hint at a screen point, on the form under it (or the active form).</summary>
		public void ShowHint(string toolTip, ToolTipLocation location, Point screenPoint)
		{
			HideHint();
			Form f = Form.ActiveForm;
			// With no open form the hint is not shown at all. The location argument only goes to
			// BeforeShow, while DevExpress places the hint by the location relative to the point.
			if (f == null && Application.OpenForms.Count > 0) f = Application.OpenForms[0];
			if (f == null) return;
			if (BeforeShow != null) BeforeShow(this, new ToolTipControllerShowEventArgs { ToolTip = toolTip, ToolTipLocation = location, ShowBeak = ShowBeak, Rounded = Rounded });
			hintOwner = f;
			Point p = f.PointToClient(screenPoint);
			if (AutoPopDelay > 0) tip.Show(toolTip, f, p, AutoPopDelay);
			else tip.Show(toolTip, f, p);
		}

		public void HideHint()
		{
			if (hintOwner != null && !hintOwner.IsDisposed) tip.Hide(hintOwner);
			hintOwner = null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) tip.Dispose();
			base.Dispose(disposing);
		}
	}
}

namespace DevExpress.Utils.Drawing
{
	public enum ProgressAnimationMode { Default, Cycle, PingPong }
}

namespace DevExpress.Utils
{
	public class Images : List<Image>
	{
	}

	/// <summary>A list of images, as a component of a form.</summary>
	public class ImageCollection : Component, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }

		public ImageCollection() { }
		public ImageCollection(IContainer container) { if (container != null) container.Add(this); }
		public Images Images { get; } = new Images();
		ImageCollectionStreamer imageStream;

		public ImageCollectionStreamer ImageStream
		{
			get { return imageStream; }
			set
			{
				imageStream = value;
				if (value != null)
					Images.AddRange(value.Images);
			}
		}
	}
}

namespace DevExpress.Utils
{
	/// <summary>The stored images of an image collection, as a form's resources hold them.</summary>
	[Serializable]
	public class ImageCollectionStreamer
	{
		public readonly List<Image> Images = new List<Image>();

		public ImageCollectionStreamer() { }

		/// <summary>One bitmap holding square images side by side, as many as its width is a multiple of its height.</summary>
		public ImageCollectionStreamer(System.IO.Stream stream)
		{
			using (Bitmap strip = new Bitmap(stream))
				for (int x = 0; x + strip.Height <= strip.Width; x += strip.Height)
					Images.Add(strip.Clone(new Rectangle(x, 0, strip.Height, strip.Height), strip.PixelFormat));
		}
	}
}

namespace DevExpress.Utils.Svg
{
	/// <summary>A vector image, as a form's resources hold it; drawn by nothing here.</summary>
	[Serializable]
	public class SvgImage
	{
	}
}

namespace DevExpress.Utils.Drawing
{
	/// <summary>A graphics to measure with; the screen's when none is given.</summary>
	public class GraphicsInfo
	{
		Bitmap bitmap;
		bool own;

		public Graphics Graphics { get; private set; }

		public void AddGraphics(Graphics graphics, Control control = null)
		{
			own = graphics == null;
			if (own) { bitmap = new Bitmap(1, 1); graphics = Graphics.FromImage(bitmap); }
			Graphics = graphics;
		}

		public void ReleaseGraphics()
		{
			if (own && Graphics != null) { Graphics.Dispose(); bitmap.Dispose(); }
			Graphics = null;
		}
	}
}

namespace DevExpress.Utils.Text
{
	public static class TextUtils
	{
		/// <summary>The size the text takes drawn in the font.</summary>
		public static Size GetStringSize(Graphics g, string text, Font font)
		{
			return TextRenderer.MeasureText(g, text ?? string.Empty, font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
		}
	}
}
