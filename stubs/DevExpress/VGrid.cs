// Stand-in for DevExpress.XtraVerticalGrid: one row a field, its caption at the left and a live editor made from its RowEdit at the right.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid
{
	/// <summary>Shows its rows one under another; a value edited in a row's editor goes to the row and raises CellValueChanged.</summary>
	public class VGridControl : BaseControl
	{
		const int RowHeight = 22;
		readonly Panel panel = new Panel { AutoScroll = true, Dock = DockStyle.Fill, BorderStyle = BorderStyle.FixedSingle };
		readonly VGridRows rows;
		readonly List<BaseEdit> editors = new List<BaseEdit>();
		int rowHeaderWidth = 100;

		public VGridControl()
		{
			rows = new VGridRows(this);
			Controls.Add(panel);
		}

		public event CellValueChangedEventHandler CellValueChanged;

		public VGridRows Rows { get { return rows; } }
		public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
		public int RecordWidth { get; set; } = 100;
		public int RowHeaderWidth { get { return rowHeaderWidth; } set { rowHeaderWidth = value; Build(); } }

		/// <summary>The row whose editor has the focus.</summary>
		public BaseRow FocusedRow
		{
			get
			{
				for (int i = 0; i < editors.Count; i++) if (editors[i].Focused) return rows[i];
				return null;
			}
			set
			{
				int i = rows.IndexOf(value);
				if (i >= 0 && i < editors.Count) editors[i].Focus();
			}
		}

		public BaseRow GetFirstVisible()
		{
			foreach (BaseRow r in rows) if (r.Visible) return r;
			return null;
		}

		public BaseRow GetLastVisible()
		{
			for (int i = rows.Count - 1; i >= 0; i--) if (rows[i].Visible) return rows[i];
			return null;
		}

		/// <summary>Values are taken as they are edited, so there is nothing left to post.</summary>
		public void CloseEditor() { }

		/// <summary>Makes the caption and editor of every row again.</summary>
		internal void Build()
		{
			panel.SuspendLayout();
			foreach (Control c in panel.Controls) c.Dispose();
			panel.Controls.Clear();
			editors.Clear();
			int y = 0;
			foreach (BaseRow r in rows)
			{
				// Every row must be an EditorRow here: any other BaseRow makes this cast throw,
				// whereas DevExpress also shows category and multi-editor rows.
				EditorRow row = (EditorRow)r;
				RepositoryItem edit = row.Properties.RowEdit ?? new RepositoryItemTextEdit();
				BaseEdit editor = edit.CreateEditor();
				editor.EditValue = row.Properties.Value;
				editor.EditValueChanged += (s, e) =>
				{
					row.Properties.value = editor.EditValue;
					if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(row, editor.EditValue));
				};
				editor.Enabled = row.Enabled;
				editors.Add(editor);
				row.Editor = editor;
				if (!row.Visible) continue;
				Label caption = new Label { Text = row.Properties.Caption, Location = new Point(0, y), Size = new Size(rowHeaderWidth, RowHeight), TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true, BackColor = SystemColors.Control };
				editor.Location = new Point(rowHeaderWidth, y);
				editor.Size = new Size(Math.Max(RecordWidth, panel.ClientSize.Width - rowHeaderWidth), RowHeight);
				editor.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
				editor.KeyDown += (s, e) => OnKeyDown(e);
				panel.Controls.Add(caption);
				panel.Controls.Add(editor);
				y += RowHeight;
			}
			panel.ResumeLayout();
		}
	}
}

namespace DevExpress.XtraVerticalGrid.Rows
{
	public class RowProperties
	{
		internal EditorRow Row;
		internal object value;
		string caption;
		RepositoryItem rowEdit;

		public string FieldName { get; set; }
		public string Caption { get { return caption; } set { caption = value; Row.Rebuild(); } }
		public RepositoryItem RowEdit { get { return rowEdit; } set { rowEdit = value; Row.Rebuild(); } }

		public object Value
		{
			get { return value; }
			set { this.value = value; if (Row.Editor != null) Row.Editor.EditValue = value; }
		}
	}

	public class BaseRow
	{
		bool visible = true, enabled = true;
		internal VGridControl Grid;
		internal BaseEdit Editor;

		public string Name { get; set; }
		public object Tag { get; set; }
		public bool Visible { get { return visible; } set { visible = value; Rebuild(); } }

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; if (Editor != null) Editor.Enabled = value; }
		}

		internal void Rebuild() { if (Grid != null) Grid.Build(); }
	}

	public class EditorRow : BaseRow
	{
		readonly RowProperties properties;

		public EditorRow() { properties = new RowProperties { Row = this }; }

		public RowProperties Properties { get { return properties; } }
	}

	public class VGridRows : IEnumerable<BaseRow>
	{
		readonly List<BaseRow> list = new List<BaseRow>();
		readonly VGridControl grid;

		internal VGridRows(VGridControl grid) { this.grid = grid; }

		public int Count { get { return list.Count; } }
		public BaseRow this[int index] { get { return list[index]; } }

		internal int IndexOf(BaseRow row) { return list.IndexOf(row); }

		public void Add(BaseRow row) { row.Grid = grid; list.Add(row); grid.Build(); }

		public void Clear()
		{
			foreach (BaseRow r in list) r.Grid = null;
			list.Clear();
			grid.Build();
		}

		public IEnumerator<BaseRow> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
	}
}

namespace DevExpress.XtraVerticalGrid.Events
{
	public class CellValueChangedEventArgs : EventArgs
	{
		public CellValueChangedEventArgs(BaseRow row, object value) { Row = row; Value = value; }
		public BaseRow Row { get; private set; }
		public object Value { get; private set; }
	}

	public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}
