// Stand-in for DevExpress.XtraEditors message boxes: a plain modal dialog with icon, text and buttons.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
	public class XtraMessageBoxArgs
	{
		public XtraMessageBoxArgs(IWin32Window owner, string text, string caption, DialogResult[] buttons, Icon icon, int defaultButtonIndex)
		{
			Owner = owner; Text = text; Caption = caption; Buttons = buttons; Icon = icon; DefaultButtonIndex = defaultButtonIndex;
		}
		internal IWin32Window Owner { get; private set; }
		internal string Text { get; private set; }
		internal string Caption { get; private set; }
		internal DialogResult[] Buttons { get; private set; }
		internal Icon Icon { get; private set; }
		internal int DefaultButtonIndex { get; private set; }
	}

	/// <summary>Lays out the icon, the text and one button a result; returns the result of the button pressed.</summary>
	public class XtraMessageBoxForm : XtraForm
	{
		public XtraMessageBoxForm()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AutoScaleMode = AutoScaleMode.Font;
		}

		public DialogResult ShowMessageBoxDialog(XtraMessageBoxArgs args)
		{
			Text = args.Caption ?? string.Empty;
			int x = 12;
			if (args.Icon != null)
			{
				PictureBox pic = new PictureBox { Image = args.Icon.ToBitmap(), Location = new Point(12, 12), Size = new Size(32, 32), SizeMode = PictureBoxSizeMode.CenterImage };
				Controls.Add(pic);
				x = 56;
			}
			int maxTextWidth = MaximumSize.Width > 0 ? MaximumSize.Width - x - 30 : 600;
			Size ts = TextRenderer.MeasureText(args.Text ?? string.Empty, Font, new Size(maxTextWidth, int.MaxValue), TextFormatFlags.WordBreak);
			LabelControl label = new LabelControl { AutoSizeMode = LabelAutoSizeMode.None, Text = args.Text, Location = new Point(x, 12), Size = new Size(ts.Width + 4, ts.Height + 4) };
			label.Appearance.TextOptions.WordWrap = Utils.WordWrap.Wrap;
			Controls.Add(label);
			DialogResult[] buttons = args.Buttons == null || args.Buttons.Length == 0 ? new[] { DialogResult.OK } : args.Buttons;
			int top = Math.Max(label.Bottom, 44) + 12, bw = 80, gap = 8;
			int width = Math.Max(label.Right + 12, buttons.Length * (bw + gap) + 24);
			int bx = width - buttons.Length * (bw + gap) - 4;
			for (int i = 0; i < buttons.Length; i++)
			{
				// Button captions are DialogResult names such as OK or Cancel, not the localized
				// captions DevExpress shows.
				SimpleButton b = new SimpleButton { Text = buttons[i].ToString(), DialogResult = buttons[i], Location = new Point(bx + i * (bw + gap), top), Size = new Size(bw, 25), TabIndex = i };
				Controls.Add(b);
				if (i == Math.Min(args.DefaultButtonIndex, buttons.Length - 1)) { AcceptButton = b; ActiveControl = b; }
				if (buttons[i] == DialogResult.Cancel || buttons.Length == 1) CancelButton = b;
			}
			ClientSize = new Size(width, top + 25 + 12);
			Form owner = args.Owner as Form;
			if (owner == null && args.Owner != null) owner = Control.FromHandle(args.Owner.Handle) as Form;
			if (owner == null) StartPosition = FormStartPosition.CenterScreen;
			return ShowDialog(owner);
		}
	}
}
