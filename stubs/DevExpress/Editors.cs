// Stand-in for DevExpress.XtraEditors editors (EditValue, Properties, change events) on plain WinForms controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	/// <summary>An editor: holds EditValue, raises EditValueChanging (cancelable) and EditValueChanged, on itself and on its Properties.</summary>
	public class BaseEdit : BaseControl
	{
		RepositoryItem properties;
		object editValue;

		public BaseEdit()
		{
			SetStyle(ControlStyles.Selectable, true);
		}

		public event EventHandler EditValueChanged;
		public event ChangingEventHandler EditValueChanging;

		/// <summary>The repository item that configures this editor; created on first use.</summary>
		public RepositoryItem Properties
		{
			get
			{
				if (properties == null) { properties = CreateProperties(); properties.Attach(this); }
				return properties;
			}
		}

		internal virtual RepositoryItem CreateProperties() { return new RepositoryItem(); }

		/// <summary>Uses the given repository item (an edit item's or column's) in place of its own.</summary>
		internal void UseProperties(RepositoryItem item)
		{
			properties = item;
			item.Attach(this);
			OnPropertiesChanged();
		}

		/// <summary>Called when the repository item's settings change.</summary>
		internal virtual void OnPropertiesChanged() { Invalidate(); }

		public virtual object EditValue
		{
			get { return editValue; }
			set { ChangeValue(value, false); }
		}

		/// <summary>Sets a new value: asks EditValueChanging when it comes from the user, then shows it and raises EditValueChanged. Returns false if refused.</summary>
		internal bool ChangeValue(object value, bool fromUser)
		{
			if (Equals(editValue, value)) return true;
			if (fromUser)
			{
				ChangingEventArgs a = new ChangingEventArgs(editValue, value);
				OnEditValueChanging(a);
				if (a.Cancel) { ShowValue(editValue); return false; }
				value = a.NewValue;
			}
			editValue = value;
			ShowValue(value);
			OnEditValueChanged();
			return true;
		}

		/// <summary>Takes a value set by code while another editor is being edited: shows it, raises nothing.</summary>
		internal void ShowEditValue(object value) { editValue = value; ShowValue(value); }

		/// <summary>Shows a value in the control.</summary>
		internal virtual void ShowValue(object value) { Invalidate(); }

		protected virtual void OnEditValueChanging(ChangingEventArgs e)
		{
			if (EditValueChanging != null) EditValueChanging(this, e);
			if (!e.Cancel) Properties.RaiseEditValueChanging(this, e);
		}

		Timer firingTimer;

		/// <summary>Raises EditValueChanged now, or once typing pauses when the editor buffers it.</summary>
		protected virtual void OnEditValueChanged()
		{
			if (Properties.EditValueChangedFiringMode != EditValueChangedFiringMode.Buffered) { RaiseEditValueChanged(); return; }
			if (firingTimer == null)
			{
				firingTimer = new Timer();
				firingTimer.Tick += (s, e) => { firingTimer.Stop(); RaiseEditValueChanged(); };
			}
			firingTimer.Stop();
			firingTimer.Interval = Math.Max(1, RepositoryItem.EditValueChangedFiringDelay);
			firingTimer.Start();
		}

		void RaiseEditValueChanged()
		{
			if (EditValueChanged != null) EditValueChanged(this, EventArgs.Empty);
			Properties.RaiseEditValueChanged(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && firingTimer != null) firingTimer.Dispose();
			base.Dispose(disposing);
		}

		protected override void OnEnter(EventArgs e) { base.OnEnter(e); Properties.RaiseEnter(this, e); }

		protected override void OnLeave(EventArgs e) { base.OnLeave(e); Properties.RaiseLeave(this, e); }

		protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); Properties.RaiseMouseUp(this, e); }

		protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); Properties.RaiseMouseDown(this, e); }

		protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); Properties.RaiseMouseEnter(this, e); }

		public BorderStyles BorderStyle { get { return Properties.BorderStyle; } set { Properties.BorderStyle = value; } }
	}

	/// <summary>Draws a bar for Position between Properties.Minimum and Properties.Maximum.</summary>
	public class ProgressBarControl : BaseEdit
	{
		public ProgressBarControl() { SetStyle(ControlStyles.Selectable, false); EditValue = 0; }

		public new RepositoryItemProgressBar Properties { get { return (RepositoryItemProgressBar)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemProgressBar(); }

		public int Position
		{
			get { return Convert.ToInt32(EditValue); }
			set { EditValue = Math.Max(Properties.Minimum, Math.Min(Properties.Maximum, value)); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			e.Graphics.FillRectangle(SystemBrushes.Window, r);
			int range = Properties.Maximum - Properties.Minimum;
			int w = range <= 0 ? 0 : (int)((long)(Position - Properties.Minimum) * (r.Width - 2) / range);
			e.Graphics.FillRectangle(SystemBrushes.Highlight, 1, 1, w, r.Height - 2);
			ControlPaint.DrawBorder(e.Graphics, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}
	}

	/// <summary>A bar whose block runs on a timer while the control is shown.</summary>
	public class MarqueeProgressBarControl : BaseEdit
	{
		readonly Timer timer = new Timer();
		int offset, direction = 1;

		public MarqueeProgressBarControl()
		{
			SetStyle(ControlStyles.Selectable, false);
			timer.Tick += (s, e) => Step();
		}

		public new RepositoryItemMarqueeProgressBar Properties { get { return (RepositoryItemMarqueeProgressBar)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemMarqueeProgressBar(); }

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			timer.Interval = Math.Max(10, Properties.MarqueeAnimationSpeed);
			timer.Enabled = Visible;
		}

		void Step()
		{
			int block = Math.Max(10, Width / 4);
			offset += direction * Math.Max(2, Width / 50);
			if (Properties.ProgressAnimationMode == ProgressAnimationMode.PingPong)
			{
				if (offset + block >= Width || offset <= 0) direction = -direction;
			}
			else if (offset > Width) offset = -block;
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle r = ClientRectangle;
			e.Graphics.FillRectangle(SystemBrushes.Window, r);
			e.Graphics.FillRectangle(SystemBrushes.Highlight, offset, 1, Math.Max(10, Width / 4), r.Height - 2);
			ControlPaint.DrawBorder(e.Graphics, r, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing) timer.Dispose();
			base.Dispose(disposing);
		}
	}

	/// <summary>A list box (inner WinForms ListBox) whose mouse and key events are its own.</summary>
	public class ListBoxControl : BaseStyleControl
	{
		readonly ListBox list = new ListBox { IntegralHeight = false, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle };

		public ListBoxControl()
		{
			AttachInner(list);
		}

		protected override Size DefaultSize { get { return new Size(120, 95); } }

		/// <summary>
		/// In this stub, Items is the WinForms ListBox collection, not the item collection type of
		/// DevExpress's ListBoxControl.
		/// </summary>
		public ListBox.ObjectCollection Items { get { return list.Items; } }
		public int ItemCount { get { return list.Items.Count; } }
		public int ItemHeight { get { return list.ItemHeight; } set { list.ItemHeight = value; } }
		public SelectionMode SelectionMode { get { return list.SelectionMode; } set { list.SelectionMode = value; } }
		public int SelectedIndex { get { return list.SelectedIndex; } set { list.SelectedIndex = value; } }
		public object SelectedItem { get { return list.SelectedItem; } set { list.SelectedItem = value; } }

		public int IndexFromPoint(Point p) { int i = list.IndexFromPoint(p); return i == ListBox.NoMatches ? -1 : i; }
		public void SetSelected(int index, bool value) { list.SetSelected(index, value); }
		public void BeginUpdate() { list.BeginUpdate(); }
		public void EndUpdate() { list.EndUpdate(); }

	}

	/// <summary>A check box (inner WinForms CheckBox); EditValue is ValueChecked or ValueUnchecked.</summary>
	public class CheckEdit : BaseEdit
	{
		readonly CheckBox box = new CheckBox { AutoCheck = false };

		public CheckEdit()
		{
			AttachInner(box);
			box.Click += (s, e) => { if (!Properties.ReadOnly) Checked = !Checked; };
			EditValue = false;
		}

		public event EventHandler CheckedChanged;

		public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

		internal override RepositoryItem CreateProperties() { return new RepositoryItemCheckEdit(); }

		internal override void OnPropertiesChanged()
		{
			box.Text = Properties.Caption;
			Properties.Appearance.ApplyTo(box);
		}

		public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }

		public bool Checked
		{
			get { return Equals(EditValue, Properties.ValueChecked); }
			set { ChangeValue(value ? Properties.ValueChecked : Properties.ValueUnchecked, true); }
		}

		internal override void ShowValue(object value)
		{
			box.Checked = Equals(value, Properties.ValueChecked);
		}

		protected override void OnEditValueChanged()
		{
			base.OnEditValueChanged();
			if (CheckedChanged != null) CheckedChanged(this, EventArgs.Empty);
		}
	}
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>Settings of an editor, shared by the editors that use it; raises their value events too.</summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		readonly AppearanceObject appearance = new AppearanceObject();
		readonly List<BaseEdit> editors = new List<BaseEdit>();
		bool readOnly;
		BorderStyles borderStyle;

		public RepositoryItem()
		{
			appearance.Changed += (s, e) => OnChanged();
		}

		public event EventHandler EditValueChanged;
		public event ChangingEventHandler EditValueChanging;
		public event EventHandler Enter;
		public event EventHandler Leave;
		public event MouseEventHandler MouseUp;
		public event MouseEventHandler MouseDown;
		public event EventHandler MouseEnter;

		public string Name { get; set; }
		public object Tag { get; set; }
		public string AccessibleName { get; set; }
		public string AccessibleDescription { get; set; }
		/// <summary>
		/// AutoHeight, AllowFocused and the accessible names are only stored in this stub. In
		/// DevExpress, AllowFocused false keeps the editor from taking focus, and AutoHeight sizes
		/// the editor to its content.
		/// </summary>
		public bool AutoHeight { get; set; }
		public bool AllowFocused { get; set; }
		/// <summary>How long a buffered editor waits after the last change before it raises EditValueChanged.</summary>
		public static int EditValueChangedFiringDelay { get; set; } = 300;
		public AppearanceObject Appearance { get { return appearance; } }
		/// <summary>
		/// This stub does not apply the disabled, focused and read-only appearances. DevExpress
		/// editors switch to them in those states.
		/// </summary>
		public AppearanceObject AppearanceDisabled { get; } = new AppearanceObject();
		public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
		public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
		public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
		public bool ReadOnly { get { return readOnly; } set { readOnly = value; OnChanged(); } }
		public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; OnChanged(); } }

		/// <summary>The editors this item configures.</summary>
		internal IList<BaseEdit> Editors { get { return editors; } }

		internal void Attach(BaseEdit edit) { if (!editors.Contains(edit)) editors.Add(edit); }

		/// <summary>Tells the editors that use this item to show its settings again.</summary>
		internal void OnChanged() { foreach (BaseEdit e in editors) if (!e.IsDisposed) e.OnPropertiesChanged(); }

		/// <summary>Creates an editor that uses this item (for edit items and in-place editing).</summary>
		internal virtual BaseEdit CreateEditor() { BaseEdit e = new BaseEdit(); e.UseProperties(this); return e; }

		internal void RaiseEditValueChanged(object sender) { if (EditValueChanged != null) EditValueChanged(sender, EventArgs.Empty); }
		internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) { if (EditValueChanging != null) EditValueChanging(sender, e); }
		internal void RaiseEnter(object sender, EventArgs e) { if (Enter != null) Enter(sender, e); }
		internal void RaiseLeave(object sender, EventArgs e) { if (Leave != null) Leave(sender, e); }
		internal void RaiseMouseUp(object sender, MouseEventArgs e) { if (MouseUp != null) MouseUp(sender, e); }
		internal void RaiseMouseDown(object sender, MouseEventArgs e) { if (MouseDown != null) MouseDown(sender, e); }
		internal void RaiseMouseEnter(object sender, EventArgs e) { if (MouseEnter != null) MouseEnter(sender, e); }

		public void BeginInit() { }

		public void EndInit() { OnChanged(); }
	}

	public class RepositoryItemProgressBar : RepositoryItem
	{
		int minimum, maximum = 100;
		public int Minimum { get { return minimum; } set { minimum = value; OnChanged(); } }
		public int Maximum { get { return maximum; } set { maximum = value; OnChanged(); } }

		internal override BaseEdit CreateEditor() { ProgressBarControl e = new ProgressBarControl(); e.UseProperties(this); return e; }
	}

	public class RepositoryItemMarqueeProgressBar : RepositoryItem
	{
		public int MarqueeAnimationSpeed { get; set; } = 100;
		public ProgressAnimationMode ProgressAnimationMode { get; set; }
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		string caption = "Check";
		public string Caption { get { return caption; } set { caption = value; OnChanged(); } }
		public object ValueChecked { get; set; } = true;
		public object ValueUnchecked { get; set; } = false;
		/// <summary>
		/// NullStyle is only stored, so a null EditValue shows as unchecked in this stub. A
		/// DevExpress CheckEdit can show null as an indeterminate, grayed state.
		/// </summary>
		public StyleIndeterminate NullStyle { get; set; }

		internal override BaseEdit CreateEditor() { CheckEdit e = new CheckEdit(); e.UseProperties(this); return e; }
	}
}
