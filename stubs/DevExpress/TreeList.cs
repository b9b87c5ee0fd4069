// Stand-in for DevExpress.XtraTreeList: a tree of rows with columns, drawn on a plain WinForms control; keys and mouse move the focus and expand nodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
	public enum ScrollVisibility { Auto, Never, Always }

	public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

	public class TreeListAppearanceCollection
	{
		public AppearanceObject Empty { get; } = new AppearanceObject();
		/// <summary>
		/// Of these appearances, this stub's painting reads only Empty (its back color) and
		/// FocusedRow (only whether its back color is transparent, which turns the focus highlight
		/// off); DevExpress also draws rows with the others.
		/// </summary>
		public AppearanceObject EvenRow { get; } = new AppearanceObject();
		public AppearanceObject OddRow { get; } = new AppearanceObject();
		public AppearanceObject FocusedRow { get; } = new AppearanceObject();
		public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
		public AppearanceObject Row { get; } = new AppearanceObject();
		public AppearanceObject SelectedRow { get; } = new AppearanceObject();
		public AppearanceObject TreeLine { get; } = new AppearanceObject();
	}

	public class TreeListOptionsBehavior
	{
		public bool AllowExpandOnDblClick { get; set; } = true;
		public bool AutoSelectAllInEditor { get; set; }
		public bool CloseEditorOnLostFocus { get; set; }
		/// <summary>
		/// Editable is false by default in this stub, while DevExpress turns it on by default;
		/// nothing here reads it, and cells are only drawn, never edited in place.
		/// </summary>
		public bool Editable { get; set; }
		public bool ImmediateEditor { get; set; }
		public bool KeepSelectedOnClick { get; set; }
		public bool ShowToolTips { get; set; }
	}

	public class TreeListOptionsView
	{
		public DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
		public bool ShowButtons { get; set; } = true;
		public bool ShowFocusedFrame { get; set; } = true;
		public bool ShowColumns { get; set; } = true;
		public bool ShowHorzLines { get; set; } = true;
		public bool ShowIndentAsRowStyle { get; set; }
		/// <summary>
		/// No indicator column is drawn here, though DevExpress shows one at the left of the rows
		/// when this is on.
		/// </summary>
		public bool ShowIndicator { get; set; } = true;
		public bool ShowVertLines { get; set; } = true;
	}

	/// <summary>Rows of nodes, indented by level, with a cell a column; Up/Down/Left/Right and the mouse move the focus and expand or collapse.</summary>
	public class TreeList : BaseControl
	{
		const int Indent = 16;
		readonly TreeListNodes nodes;
		readonly TreeListColumnCollection columns;
		readonly VScrollBar scroll = new VScrollBar { Dock = DockStyle.Right, Visible = false };
		int topVisibleNodeIndex, nextId, loadCount;
		TreeListNode focusedNode;

		public TreeList()
		{
			SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
			nodes = new TreeListNodes(this, null);
			columns = new TreeListColumnCollection(this);
			Controls.Add(scroll);
			scroll.ValueChanged += (s, e) => TopVisibleNodeIndex = scroll.Value;
			BackColor = SystemColors.Window;
		}

		protected override Size DefaultSize { get { return new Size(200, 150); } }

		public TreeListNodes Nodes { get { return nodes; } }
		public TreeListColumnCollection Columns { get { return columns; } }
		public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
		public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
		public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
		/// <summary>
		/// Nothing reads HorzScrollVisibility: this stub has no horizontal scroll bar, so
		/// ColumnWidths always squeezes or stretches the columns to the client width.
		/// </summary>
		public ScrollVisibility HorzScrollVisibility { get; set; }
		public ScrollVisibility VertScrollVisibility { get; set; }

		/// <summary>Index of the first row shown.</summary>
		public int TopVisibleNodeIndex
		{
			get { return topVisibleNodeIndex; }
			set
			{
				int max = Math.Max(0, VisibleRows().Count - RowsInView);
				topVisibleNodeIndex = Math.Max(0, Math.Min(max, value));
				if (scroll.Visible && scroll.Value != topVisibleNodeIndex) scroll.Value = Math.Min(scroll.Maximum, topVisibleNodeIndex);
				Invalidate();
			}
		}

		/// <summary>
		/// FocusedNode is internal here but public in DevExpress, and this setter raises no
		/// FocusedNodeChanged event, which DevExpress does raise.
		/// </summary>
		internal TreeListNode FocusedNode
		{
			get { return focusedNode; }
			set { focusedNode = value; EnsureVisible(value); Invalidate(); }
		}

		internal int NewId() { return nextId++; }

		internal void ResetIds() { if (nodes.Count == 0) nextId = 0; }

		public void BeginUnboundLoad() { loadCount++; }

		public void EndUnboundLoad() { if (--loadCount <= 0) { loadCount = 0; Changed(); } }

		/// <summary>Adds a node with the given cell values under the node with the given Id (-1: at the top).</summary>
		public TreeListNode AppendNode(object nodeData, int parentNodeId)
		{
			TreeListNode parent = parentNodeId < 0 ? null : FindNodeByID(parentNodeId);
			return AppendNode(nodeData, parent);
		}

		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
		{
			TreeListNode n = new TreeListNode(NewId(), this, nodeData as object[] ?? new object[] { nodeData });
			(parentNode == null ? nodes : parentNode.Nodes).Add(n);
			return n;
		}

		/// <summary>
		/// FindNodeByID is internal here; DevExpress exposes it publicly.
		/// </summary>
		internal TreeListNode FindNodeByID(int id)
		{
			foreach (TreeListNode n in AllNodes(nodes)) if (n.Id == id) return n;
			return null;
		}

		public void DeleteNode(TreeListNode node)
		{
			if (node == null) return;
			(node.ParentNode == null ? nodes : node.ParentNode.Nodes).Remove(node);
		}

		public void ExpandAll()
		{
			foreach (TreeListNode n in AllNodes(nodes)) n.expanded = true;
			Changed();
		}

		static IEnumerable<TreeListNode> AllNodes(TreeListNodes list)
		{
			foreach (TreeListNode n in list)
			{
				yield return n;
				foreach (TreeListNode c in AllNodes(n.Nodes)) yield return c;
			}
		}

		internal void Changed()
		{
			if (loadCount > 0) return;
			if (focusedNode != null && focusedNode.TreeList != this) focusedNode = null;
			UpdateScroll();
			Invalidate();
		}

		List<TreeListNode> VisibleRows()
		{
			List<TreeListNode> rows = new List<TreeListNode>();
			AddVisible(nodes, rows);
			return rows;
		}

		static void AddVisible(TreeListNodes list, List<TreeListNode> rows)
		{
			foreach (TreeListNode n in list)
			{
				rows.Add(n);
				if (n.Expanded) AddVisible(n.Nodes, rows);
			}
		}

		int RowHeight { get { return Font.Height + 4; } }
		int HeaderHeight { get { return OptionsView.ShowColumns ? RowHeight + 2 : 0; } }
		int RowsInView { get { return Math.Max(1, (ClientSize.Height - HeaderHeight) / RowHeight); } }

		void UpdateScroll()
		{
			int count = VisibleRows().Count;
			bool need = VertScrollVisibility == ScrollVisibility.Always || (VertScrollVisibility == ScrollVisibility.Auto && count > RowsInView);
			scroll.Visible = need;
			if (need)
			{
				scroll.Minimum = 0;
				scroll.LargeChange = RowsInView;
				scroll.Maximum = Math.Max(0, count - 1);
			}
			if (topVisibleNodeIndex > Math.Max(0, count - RowsInView)) TopVisibleNodeIndex = topVisibleNodeIndex;
		}

		void EnsureVisible(TreeListNode node)
		{
			int i = VisibleRows().IndexOf(node);
			if (i < 0) return;
			if (i < topVisibleNodeIndex) TopVisibleNodeIndex = i;
			else if (i >= topVisibleNodeIndex + RowsInView) TopVisibleNodeIndex = i - RowsInView + 1;
		}

		List<TreeListColumn> VisibleColumns()
		{
			List<TreeListColumn> list = new List<TreeListColumn>();
			foreach (TreeListColumn c in columns) if (c.Visible) list.Add(c);
			list.Sort((a, b) => a.VisibleIndex.CompareTo(b.VisibleIndex));
			return list;
		}

		TreeListNode RowAt(Point p)
		{
			if (p.Y < HeaderHeight) return null;
			int i = topVisibleNodeIndex + (p.Y - HeaderHeight) / RowHeight;
			List<TreeListNode> rows = VisibleRows();
			return i < rows.Count ? rows[i] : null;
		}

		protected override void OnResize(EventArgs e) { base.OnResize(e); UpdateScroll(); }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			Focus();
			TreeListNode n = RowAt(e.Location);
			if (n != null)
			{
				if (OptionsView.ShowButtons && n.HasChildren && e.X >= n.Level * Indent && e.X < (n.Level + 1) * Indent) n.Expanded = !n.Expanded;
				FocusedNode = n;
			}
			base.OnMouseDown(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (OptionsBehavior.AllowExpandOnDblClick && focusedNode != null && focusedNode.HasChildren) focusedNode.Expanded = !focusedNode.Expanded;
			base.OnDoubleClick(e);
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			TopVisibleNodeIndex -= e.Delta / 120 * 3;
			base.OnMouseWheel(e);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			Keys k = keyData & Keys.KeyCode;
			return k == Keys.Up || k == Keys.Down || k == Keys.Left || k == Keys.Right || base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled || e.Control) return;
			List<TreeListNode> rows = VisibleRows();
			int i = focusedNode == null ? -1 : rows.IndexOf(focusedNode);
			switch (e.KeyCode)
			{
				case Keys.Down: if (i + 1 < rows.Count) FocusedNode = rows[i + 1]; e.Handled = true; break;
				case Keys.Up: if (i > 0) FocusedNode = rows[i - 1]; e.Handled = true; break;
				case Keys.Right: if (focusedNode != null) focusedNode.Expanded = true; e.Handled = true; break;
				case Keys.Left:
					if (focusedNode != null) { if (focusedNode.Expanded) focusedNode.Expanded = false; else if (focusedNode.ParentNode != null) FocusedNode = focusedNode.ParentNode; }
					e.Handled = true;
					break;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Color back = Appearance.Empty.Options.UseBackColor && Appearance.Empty.BackColor.A > 0 ? Appearance.Empty.BackColor : BackColor;
			using (Brush b = new SolidBrush(back)) g.FillRectangle(b, ClientRectangle);
			int width = ClientSize.Width - (scroll.Visible ? scroll.Width : 0);
			List<TreeListColumn> cols = VisibleColumns();
			int[] widths = ColumnWidths(cols, width);
			int y = 0;
			if (OptionsView.ShowColumns)
			{
				int x = 0;
				for (int c = 0; c < cols.Count; c++)
				{
					Rectangle r = new Rectangle(x, 0, widths[c], HeaderHeight);
					ControlPaint.DrawButton(g, r, ButtonState.Normal);
					TextRenderer.DrawText(g, cols[c].Caption, Font, Rectangle.Inflate(r, -3, 0), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
					x += widths[c];
				}
				y = HeaderHeight;
			}
			List<TreeListNode> rows = VisibleRows();
			for (int i = topVisibleNodeIndex; i < rows.Count && y < ClientSize.Height; i++, y += RowHeight)
			{
				TreeListNode n = rows[i];
				Rectangle row = new Rectangle(0, y, width, RowHeight);
				bool focused = n == focusedNode && OptionsView.FocusRectStyle != DrawFocusRectStyle.None;
				Color fore = ForeColor;
				if (focused && ContainsFocus && !(Appearance.FocusedRow.Options.UseBackColor && Appearance.FocusedRow.BackColor.A == 0))
				{
					g.FillRectangle(SystemBrushes.Highlight, row);
					fore = SystemColors.HighlightText;
				}
				int indent = n.Level * Indent + (OptionsView.ShowButtons ? Indent : 4);
				if (OptionsView.ShowButtons && n.HasChildren)
				{
					Rectangle box = new Rectangle(n.Level * Indent + 3, y + (RowHeight - 9) / 2, 9, 9);
					g.DrawRectangle(SystemPens.ControlDark, box);
					g.DrawLine(SystemPens.ControlText, box.Left + 2, box.Top + 4, box.Right - 2, box.Top + 4);
					if (!n.Expanded) g.DrawLine(SystemPens.ControlText, box.Left + 4, box.Top + 2, box.Left + 4, box.Bottom - 2);
				}
				int x = 0;
				for (int c = 0; c < cols.Count; c++)
				{
					int left = x + (c == 0 ? indent : 3);
					Rectangle cell = new Rectangle(left, y, Math.Max(0, x + widths[c] - left), RowHeight);
					object v = n.GetValue(cols[c].AbsoluteIndex);
					TextRenderer.DrawText(g, v == null ? string.Empty : v.ToString(), Font, cell, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
					if (OptionsView.ShowVertLines) g.DrawLine(SystemPens.ControlLight, x + widths[c] - 1, y, x + widths[c] - 1, y + RowHeight);
					x += widths[c];
				}
				if (OptionsView.ShowHorzLines) g.DrawLine(SystemPens.ControlLight, 0, y + RowHeight - 1, width, y + RowHeight - 1);
			}
		}

		static int[] ColumnWidths(List<TreeListColumn> cols, int width)
		{
			int[] w = new int[cols.Count];
			if (cols.Count == 0) return w;
			int fixedSum = 0;
			for (int i = 0; i < cols.Count; i++) fixedSum += Math.Max(cols[i].MinWidth, cols[i].Width);
			for (int i = 0; i < cols.Count; i++)
			{
				int own = Math.Max(cols[i].MinWidth, cols[i].Width);
				w[i] = fixedSum > 0 ? Math.Max(cols[i].MinWidth, own * width / fixedSum) : width / cols.Count;
			}
			return w;
		}
	}
}

namespace DevExpress.XtraTreeList.Nodes
{
	/// <summary>A row of a TreeList: its cell values and child nodes.</summary>
	public class TreeListNode
	{
		readonly List<object> values;
		internal bool expanded;

		internal TreeListNode(int id, TreeList treeList, object[] values)
		{
			Id = id;
			TreeList = treeList;
			this.values = new List<object>(values);
			Nodes = new TreeListNodes(treeList, this);
		}

		public int Id { get; private set; }
		public TreeList TreeList { get; internal set; }
		/// <summary>
		/// ParentNode and Level are public in DevExpress but internal in this stub.
		/// </summary>
		internal TreeListNode ParentNode { get; set; }
		public TreeListNodes Nodes { get; private set; }
		public bool HasChildren { get { return Nodes.Count > 0; } }
		internal int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

		/// <summary>
		/// Setting Expanded here only repaints the tree; the BeforeExpand, AfterExpand,
		/// BeforeCollapse and AfterCollapse events that DevExpress raises do not exist in this
		/// stub.
		/// </summary>
		public bool Expanded
		{
			get { return expanded; }
			set { expanded = value; if (TreeList != null) TreeList.Changed(); }
		}

		public object GetValue(int columnIndex) { return columnIndex >= 0 && columnIndex < values.Count ? values[columnIndex] : null; }

		public void SetValue(int columnIndex, object value)
		{
			while (values.Count <= columnIndex) values.Add(null);
			values[columnIndex] = value;
			if (TreeList != null) TreeList.Changed();
		}

		public object this[int columnIndex] { get { return GetValue(columnIndex); } set { SetValue(columnIndex, value); } }
	}

	public class TreeListNodes : IEnumerable<TreeListNode>
	{
		readonly List<TreeListNode> list = new List<TreeListNode>();
		readonly TreeList treeList;
		readonly TreeListNode owner;

		internal TreeListNodes(TreeList treeList, TreeListNode owner) { this.treeList = treeList; this.owner = owner; }

		public int Count { get { return list.Count; } }
		public TreeListNode this[int index] { get { return list[index]; } }

		internal void Add(TreeListNode n) { n.ParentNode = owner; list.Add(n); treeList.Changed(); }

		public void Remove(TreeListNode n)
		{
			if (!list.Remove(n)) return;
			n.TreeList = null;
			treeList.Changed();
		}

		public void Clear()
		{
			foreach (TreeListNode n in list) n.TreeList = null;
			list.Clear();
			if (owner == null) treeList.ResetIds();
			treeList.Changed();
		}

		public IEnumerator<TreeListNode> GetEnumerator() { return list.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
	}
}

namespace DevExpress.XtraTreeList.Columns
{
	public class TreeListOptionsColumn
	{
		public bool AllowEdit { get; set; } = true;
		public bool AllowFocus { get; set; } = true;
		public bool AllowMove { get; set; } = true;
		public bool AllowMoveToCustomizationForm { get; set; } = true;
		public bool AllowSize { get; set; } = true;
		public bool AllowSort { get; set; } = true;
		public bool ShowInCustomizationForm { get; set; } = true;
	}

	public class TreeListColumn
	{
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public string Name { get; set; }
		public int MinWidth { get; set; } = 20;
		public int Width { get; set; } = 75;
		public bool Visible { get; set; }
		public int VisibleIndex { get; set; } = -1;
		public TreeListOptionsColumn OptionsColumn { get; } = new TreeListOptionsColumn();

		/// <summary>Position in the tree's Columns, which is the cell index of the column's values.</summary>
		internal int AbsoluteIndex { get; set; }
	}

	public class TreeListColumnCollection : Collection<TreeListColumn>
	{
		readonly TreeList treeList;

		internal TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }

		public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn c in columns) Add(c); }

		protected override void InsertItem(int index, TreeListColumn item)
		{
			base.InsertItem(index, item);
			for (int i = 0; i < Count; i++) this[i].AbsoluteIndex = i;
			treeList.Changed();
		}
	}
}
