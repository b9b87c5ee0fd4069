// Stand-in for DevExpress.XtraEditors radio groups, track bars, checked lists, group and split containers, on plain WinForms.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	/// <summary>Settings the whole program shares.</summary>
	public static class WindowsFormsSettings
	{
		public static DefaultBoolean RightToLeft { get; set; } = DefaultBoolean.Default;
		public static DefaultBoolean RightToLeftLayout { get; set; } = DefaultBoolean.Default;
	}

	/// <summary>The plain message box, themed in the original; here the stand-in dialog.</summary>
	public static class XtraMessageBox
	{
		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
		{
			// This stub hands the call to the system MessageBox rather than to XtraMessageBoxForm,
			// so the box has the system look instead of DevExpress's skinned one.
			return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
		}
	}

	/// <summary>One radio button an item of Properties.Items; the checked item's index is SelectedIndex and its value EditValue.</summary>
	public class RadioGroup : BaseEdit
	{
		readonly FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
		int selectedIndex = -1;
		bool showing;

		public RadioGroup()
		{
			AttachInner(panel);
			Properties.Items.CollectionChanged += (s, e) => BuildButtons();
		}

		public event EventHandler SelectedIndexChanged;

		public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemRadioGroup(); }

		internal override void OnPropertiesChanged()
		{
			Properties.Appearance.ApplyTo(panel);
			panel.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
		}

		void BuildButtons()
		{
			panel.Controls.Clear();
			for (int i = 0; i < Properties.Items.Count; i++)
			{
				int index = i;
				RadioButton rb = new RadioButton { Text = Properties.Items[i].Description, AutoSize = true, Checked = i == selectedIndex, Enabled = Properties.Items[i].Enabled };
				rb.CheckedChanged += (s, e) => { if (rb.Checked && !showing && !Properties.ReadOnly) ChangeIndex(index, true); };
				panel.Controls.Add(rb);
			}
		}

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set { ChangeIndex(value, false); }
		}

		void ChangeIndex(int index, bool fromUser)
		{
			if (index < -1 || index >= Properties.Items.Count || index == selectedIndex) return;
			int old = selectedIndex;
			selectedIndex = index;
			if (!ChangeValue(index < 0 ? null : Properties.Items[index].Value, fromUser) ) { selectedIndex = old; ShowIndex(); return; }
			ShowIndex();
			if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty);
		}

		internal override void ShowValue(object value)
		{
			if (selectedIndex < 0 || !Equals(Properties.Items[selectedIndex].Value, value))
			{
				int i = Properties.Items.IndexOfValue(value);
				if (i != selectedIndex) { selectedIndex = i; if (SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty); }
			}
			ShowIndex();
		}

		void ShowIndex()
		{
			showing = true;
			try
			{
				for (int i = 0; i < panel.Controls.Count; i++) ((RadioButton)panel.Controls[i]).Checked = i == selectedIndex;
			}
			finally { showing = false; }
		}
	}

	/// <summary>A slider (inner WinForms TrackBar); EditValue is its Value.</summary>
	public class TrackBarControl : BaseEdit
	{
		readonly TrackBar bar = new TrackBar { AutoSize = false };
		bool showing;

		public TrackBarControl()
		{
			AttachInner(bar);
			bar.ValueChanged += (s, e) => { if (!showing) ChangeValue(bar.Value, true); };
			EditValue = 0;
		}

		public event EventHandler ValueChanged;

		public new RepositoryItemTrackBar Properties { get { return (RepositoryItemTrackBar)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemTrackBar(); }

		internal override void OnPropertiesChanged()
		{
			showing = true;
			try
			{
				bar.Minimum = Properties.Minimum;
				bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum);
				bar.TickFrequency = Properties.TickFrequency;
				bar.LargeChange = Properties.LargeChange;
				bar.SmallChange = Properties.SmallChange;
				bar.TickStyle = Properties.TickStyle;
				bar.Enabled = !Properties.ReadOnly;
			}
			finally { showing = false; }
		}

		public int Value
		{
			get { return Convert.ToInt32(EditValue ?? 0); }
			set { EditValue = value; }
		}

		internal override void ShowValue(object value)
		{
			showing = true;
			try { bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Convert.ToInt32(value ?? 0))); }
			finally { showing = false; }
		}

		protected override void OnEditValueChanged()
		{
			base.OnEditValueChanged();
			if (ValueChanged != null) ValueChanged(this, EventArgs.Empty);
		}
	}

	/// <summary>A list with a check box an item (inner WinForms CheckedListBox).</summary>
	public class CheckedListBoxControl : BaseStyleControl
	{
		readonly CheckedListBox list = new CheckedListBox { IntegralHeight = false };

		public CheckedListBoxControl() { AttachInner(list); }

		public bool CheckOnClick { get { return list.CheckOnClick; } set { list.CheckOnClick = value; } }
		/// <summary>
		/// CheckedListBox sorts only ascending, so in this stub Descending also sorts ascending and
		/// reads back as Ascending. DevExpress's CheckedListBoxControl can sort descending.
		/// </summary>
		public SortOrder SortOrder { get { return list.Sorted ? SortOrder.Ascending : SortOrder.None; } set { list.Sorted = value != SortOrder.None; } }
	}

	/// <summary>A panel with a caption band at its top.</summary>
	public class GroupControl : PanelControl
	{
		const int CaptionHeight = 20;

		public GroupControl()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Padding = new Padding(2, CaptionHeight + 2, 2, 2);
		}

		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		public override string Text { get { return base.Text; } set { base.Text = value; Invalidate(); } }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle band = new Rectangle(0, 0, Width, CaptionHeight);
			e.Graphics.FillRectangle(SystemBrushes.ControlLight, band);
			// The caption is a flat band in the system light colour here, not a skinned header as
			// in DevExpress.
			TextRenderer.DrawText(e.Graphics, Text, Font, Rectangle.Inflate(band, -4, 0), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
		}
	}

	/// <summary>One side of a SplitContainerControl.</summary>
	public class SplitGroupPanel : Panel, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }

		internal Action MinSizeChanged;
		int minSize = 10;
		public int MinSize { get { return minSize; } set { minSize = value; if (MinSizeChanged != null) MinSizeChanged(); } }
	}

	/// <summary>Two panels with a movable splitter between them (inner WinForms SplitContainer).</summary>
	public class SplitContainerControl : Control, ISupportInitialize
	{
		readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
		readonly SplitGroupPanel panel1 = new SplitGroupPanel { Dock = DockStyle.Fill };
		readonly SplitGroupPanel panel2 = new SplitGroupPanel { Dock = DockStyle.Fill };
		int splitterPosition = -1;

		public SplitContainerControl()
		{
			split.Panel1.Controls.Add(panel1);
			split.Panel2.Controls.Add(panel2);
			Controls.Add(split);
			panel1.MinSizeChanged = () => split.Panel1MinSize = panel1.MinSize;
			panel2.MinSizeChanged = () => split.Panel2MinSize = panel2.MinSize;
			split.SplitterMoved += (s, e) => splitterPosition = split.SplitterDistance;
		}

		public SplitGroupPanel Panel1 { get { return panel1; } }
		public SplitGroupPanel Panel2 { get { return panel2; } }

		/// <summary>True: the panels sit side by side.</summary>
		public bool Horizontal
		{
			get { return split.Orientation == Orientation.Vertical; }
			set { split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
		}

		public int SplitterPosition
		{
			get { return splitterPosition >= 0 ? splitterPosition : split.SplitterDistance; }
			set { splitterPosition = value; ApplySplitter(); }
		}

		void ApplySplitter()
		{
			int size = Horizontal ? split.Width : split.Height;
			if (splitterPosition >= 0 && size > 0 && splitterPosition < size) { try { split.SplitterDistance = splitterPosition; } catch (InvalidOperationException) { } }
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			ApplySplitter();
		}

		public void BeginInit() { }

		public void EndInit() { ApplySplitter(); }
	}

	/// <summary>A panel that scrolls its content.</summary>
	public class XtraScrollableControl : Panel
	{
		public XtraScrollableControl() { AutoScroll = true; }
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public class RadioGroupItem
	{
		public RadioGroupItem() { Enabled = true; }
		public RadioGroupItem(object value, string description) : this() { Value = value; Description = description; }
		public object Value { get; set; }
		public string Description { get; set; }
		public bool Enabled { get; set; }
	}

	public class RadioGroupItemCollection : Collection<RadioGroupItem>
	{
		public event EventHandler CollectionChanged;

		public void AddRange(RadioGroupItem[] items) { foreach (RadioGroupItem i in items) Add(i); }

		public int IndexOfValue(object value)
		{
			for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value)) return i;
			return -1;
		}

		void Raise() { if (CollectionChanged != null) CollectionChanged(this, EventArgs.Empty); }

		protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); Raise(); }
		protected override void SetItem(int index, RadioGroupItem item) { base.SetItem(index, item); Raise(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); Raise(); }
		protected override void ClearItems() { base.ClearItems(); Raise(); }
	}
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItemRadioGroup : RepositoryItem
	{
		readonly RadioGroupItemCollection items = new RadioGroupItemCollection();
		public RadioGroupItemCollection Items { get { return items; } }
	}

	public class RepositoryItemTrackBar : RepositoryItem
	{
		int minimum, maximum = 10, tickFrequency = 1, largeChange = 5, smallChange = 1;
		TickStyle tickStyle = TickStyle.BottomRight;
		public int Minimum { get { return minimum; } set { minimum = value; OnChanged(); } }
		public int Maximum { get { return maximum; } set { maximum = value; OnChanged(); } }
		public int TickFrequency { get { return tickFrequency; } set { tickFrequency = value; OnChanged(); } }
		public int LargeChange { get { return largeChange; } set { largeChange = value; OnChanged(); } }
		public int SmallChange { get { return smallChange; } set { smallChange = value; OnChanged(); } }
		public TickStyle TickStyle { get { return tickStyle; } set { tickStyle = value; OnChanged(); } }

		internal override BaseEdit CreateEditor() { TrackBarControl e = new TrackBarControl(); e.UseProperties(this); return e; }
	}
}

namespace DevExpress.XtraEditors
{
	/// <summary>A track bar with the zoom editor's name.</summary>
	internal class ZoomTrackBarControl : TrackBarControl
	{
		/// <summary>
		/// This stub behaves exactly like a TrackBarControl. DevExpress's zoom track bar also has
		/// plus and minus buttons at its ends.
		/// </summary>
		public new RepositoryItemZoomTrackBar Properties { get { return (RepositoryItemZoomTrackBar)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemZoomTrackBar(); }
	}

	/// <summary>Shows the image that is its EditValue.</summary>
	internal class PictureEdit : BaseEdit
	{
		/// <summary>
		/// In this stub the image is always zoomed to fit. There is no menu to load, save or paste
		/// an image, which DevExpress's PictureEdit offers.
		/// </summary>
		readonly PictureBox picture = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom };

		public PictureEdit() { AttachInner(picture); }

		public new RepositoryItemPictureEdit Properties { get { return (RepositoryItemPictureEdit)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemPictureEdit(); }

		public Image Image { get { return EditValue as Image; } set { EditValue = value; } }

		internal override void ShowValue(object value) { picture.Image = value as Image; }
	}
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar
	{
		internal override BaseEdit CreateEditor() { ZoomTrackBarControl e = new ZoomTrackBarControl(); e.UseProperties(this); return e; }
	}

	public class RepositoryItemPictureEdit : RepositoryItem
	{
		internal override BaseEdit CreateEditor() { PictureEdit e = new PictureEdit(); e.UseProperties(this); return e; }
	}
}
