// Stand-in for DevExpress.XtraGrid: a grid control showing its main view's columns through a WinForms DataGridView.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
	public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}

namespace DevExpress.XtraGrid
{
	/// <summary>Shows the columns of its MainView.</summary>
	public class GridControl : BaseControl
	{
		readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, BackgroundColor = System.Drawing.SystemColors.Window };
		BaseView mainView;

		public GridControl() { Controls.Add(grid); }

		public ViewCollectionEx ViewCollection { get; } = new ViewCollectionEx();

		public BaseView MainView { get { return mainView; } set { mainView = value; if (value != null) value.GridControl = this; ShowView(); } }

		public override void EndInit() { ShowView(); }

		/// <summary>The rows shown and edited: a DataTable, whose columns are the view's columns' field names.</summary>
		public object DataSource { get { return grid.DataSource; } set { ShowView(); grid.DataSource = value; } }

		/// <summary>Ends the cell's edit and keeps the row in the data source.</summary>
		internal void PostEditor()
		{
			grid.EndEdit();
			if (grid.DataSource != null) grid.BindingContext[grid.DataSource].EndCurrentEdit();
		}

		/// <summary>Builds the grid's columns and options from the main view.</summary>
		internal void ShowView()
		{
			GridView v = mainView as GridView;
			if (v == null) return;
			grid.Columns.Clear();
			grid.AutoGenerateColumns = false;
			// Columns appear in collection order as plain text columns. In this stub,
			// VisibleIndex, Width and UnboundType are ignored, whereas DevExpress orders visible
			// columns by VisibleIndex and sizes them by Width.
			foreach (GridColumn c in v.Columns)
			{
				if (!c.Visible) continue;
				grid.Columns.Add(new DataGridViewTextBoxColumn { Name = c.FieldName, DataPropertyName = c.FieldName, HeaderText = c.Caption ?? c.FieldName, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, SortMode = v.OptionsCustomization.AllowSort ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable });
			}
			grid.ReadOnly = !v.OptionsBehavior.Editable;
			// Adding and deleting rows both follow the new-item row setting. DataGridView puts its
			// new row at the bottom even when the setting is Top, unlike DevExpress's grid.
			grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = v.OptionsBehavior.Editable && v.OptionsView.NewItemRowPosition != NewItemRowPosition.None;
			grid.RowHeadersVisible = v.OptionsView.ShowIndicator;
			grid.AllowUserToOrderColumns = v.OptionsCustomization.AllowColumnMoving;
		}

		public class ViewCollectionEx : Collection<BaseView>
		{
			public void AddRange(BaseView[] views) { foreach (BaseView v in views) Add(v); }
		}
	}
}

namespace DevExpress.XtraGrid.Views.Base
{
	public class BaseView : Component, ISupportInitialize
	{
		public string Name { get; set; }
		public GridControl GridControl { get; set; }

		public void BeginInit() { }

		public void EndInit() { if (GridControl != null) GridControl.ShowView(); }
	}
}

namespace DevExpress.XtraGrid.Views.Grid
{
	public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }

	public enum NewItemRowPosition { None, Top, Bottom }

	public class GridOptionsBehavior { public bool Editable { get; set; } = true; }

	public class GridOptionsCustomization
	{
		public bool AllowColumnMoving { get; set; } = true;
		public bool AllowFilter { get; set; } = true;
		public bool AllowGroup { get; set; } = true;
		public bool AllowSort { get; set; } = true;
	}

	public class GridOptionsSelection { public bool EnableAppearanceFocusedCell { get; set; } = true; }

	public class GridOptionsView
	{
		public bool ShowGroupPanel { get; set; } = true;
		public bool ShowIndicator { get; set; } = true;
		public NewItemRowPosition NewItemRowPosition { get; set; }
	}

	public class GridView : BaseView
	{
		public GridColumnCollection Columns { get; } = new GridColumnCollection();
		public DrawFocusRectStyle FocusRectStyle { get; set; }
		public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
		public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
		public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
		public GridOptionsView OptionsView { get; } = new GridOptionsView();

		/// <summary>
		/// This stub always returns true. DevExpress returns false when the editor's value cannot
		/// be posted, as when validation fails.
		/// </summary>
		public bool PostEditor() { if (GridControl != null) GridControl.PostEditor(); return true; }
	}
}

namespace DevExpress.XtraGrid.Columns
{
	public class GridColumn
	{
		public string Caption { get; set; }
		public string FieldName { get; set; }
		public string Name { get; set; }
		public bool Visible { get; set; }
		public int VisibleIndex { get; set; } = -1;
		public int Width { get; set; }
		public DevExpress.Data.UnboundColumnType UnboundType { get; set; }
	}

	public class GridColumnCollection : Collection<GridColumn>
	{
		public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) Add(c); }
	}
}
