/*
 * Lets the user choose an ODBC data source, user and password, then a table, a key column, a
 * description column and a load mode, and returns them as a data source with one table. The
 * constructor lays out the controls, fills the DSN list and wires the events. If it is given a
 * data source that has an active table, it also selects that table's values. The table list is
 * read when the box is first entered, and the column lists are read each time a table is picked.
 * Any edit to the DSN, user or password empties all three lists so they are read again. DataSource
 * stays null until OK succeeds, and LoadType maps the selected index straight back to the enum.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galtarix.VRS.UI.Common.DatabaseLookup.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Odbc;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.GeneralUI.Dialog_boxes
{
    /// <summary>
    /// The data source of a database look-up field: an ODBC DSN with its user and password, the
    /// table, the key column the field's value is looked up in and the column that describes it,
    /// and whether the look-up loads the whole table or queries the matching rows.
    /// </summary>
    public class DatabaseLookupSetupDialog : Form
    {
        private readonly ComboBox m_dsn = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly TextBox m_user = new TextBox { Dock = DockStyle.Fill };
        private readonly TextBox m_password = new TextBox { Dock = DockStyle.Fill, UseSystemPasswordChar = true };
        private readonly ComboBox m_table = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly ComboBox m_key = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly ComboBox m_description = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        // In LoadTableType's order: Entire, MatchingRows.
        private readonly ComboBox m_loadType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill, Items = { "Whole table", "Matching rows" } };
        private DataSourceObject m_dataSource;

        public DatabaseLookupSetupDialog(DataSourceObject dataSource, LoadTableType loadType)
        {
            // The auto-sized first column holds the labels, and the second column takes all
            // remaining width for the boxes.
            TableLayoutPanel panel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            // Each entry adds a label and then its box, so with two columns every pair fills one
            // row.
            foreach (KeyValuePair<string, Control> row in new Dictionary<string, Control> { { "DSN", m_dsn }, { "User", m_user }, { "Password", m_password },
                { "Table", m_table }, { "Key column", m_key }, { "Description column", m_description }, { "Load", m_loadType } })
            {
                panel.Controls.Add(new Label { Text = row.Key, AutoSize = true, Anchor = AnchorStyles.Left });
                panel.Controls.Add(row.Value);
            }
            // An empty last row takes the free height, so each row stays as high as its box.
            panel.RowCount = panel.Controls.Count / 2 + 1;
            Button ok = new Button { Text = "OK" };
            // Cancel closes the form through its DialogResult. OK has none, so Ok_Click decides
            // whether the dialog closes.
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            ok.Click += Ok_Click;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);

            Text = "Database Lookup";
            ClientSize = new Size(420, 270);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(panel);
            Controls.Add(buttons);

            // The provider is disposed as soon as the DSN names are copied into the list.
            using (DsnProvider dsnProvider = DsnProvider.Instance())
            {
                m_dsn.Items.AddRange(dsnProvider.GetDsnList().Select(dsn => (object)dsn.DsnName).ToArray());
            }
            // The handlers are attached after the DSN list is filled and before the values are
            // preselected, so preselecting runs them too.
            m_dsn.SelectedIndexChanged += Connection_Changed;
            m_user.TextChanged += Connection_Changed;
            m_password.TextChanged += Connection_Changed;
            m_table.Enter += Table_Enter;
            m_table.SelectedIndexChanged += Table_SelectedIndexChanged;
            // This relies on the item order noted at the field. A value of 1 selects "Matching
            // rows".
            m_loadType.SelectedIndex = (int)loadType;

            // The DSN, user and password are set first, because each of them clears the lists. The
            // table is added only after that, so it survives.
            if (dataSource != null && dataSource.ActiveTable != null)
            {
                m_dsn.SelectedItem = dataSource.Connection.GetProperty("dsn");
                m_user.Text = dataSource.Connection.GetProperty("uid");
                m_password.Text = dataSource.Connection.GetProperty("pwd");
                TableObject table = dataSource.ActiveTable;
                m_table.Items.Add(table.Name);
                // Selecting the table runs Table_SelectedIndexChanged, which reads its columns.
                // Only after that can the next two lines find the key and description names.
                m_table.SelectedItem = table.Name;
                m_key.SelectedItem = table.IndexField;
                m_description.SelectedItem = table.DescriptionField;
            }
        }

        /// <summary>
        /// The data source set up, with the picked table as its active table.
        /// </summary>
        public DataSourceObject DataSource
        {
            get { return m_dataSource; }
        }

        /// <summary>
        /// The whole table, or only the rows that match a value, queried as it is entered.
        /// </summary>
        public LoadTableType LoadType
        {
            get { return (LoadTableType)m_loadType.SelectedIndex; }
        }

        /// <summary>
        /// Another database: its tables are read again when the list opens.
        /// </summary>
        private void Connection_Changed(object sender, EventArgs e)
        {
            m_table.Items.Clear();
            m_key.Items.Clear();
            m_description.Items.Clear();
        }

        /// <summary>
        /// A new ODBC data source is built from the current field values on each call, using the
        /// same "dsn", "uid" and "pwd" keys the constructor reads back.
        /// </summary>
        private DataSourceObject CreateDataSource()
        {
            DataSourceObject dataSource = new DataSourceObject(DataSourceType.Odbc);
            dataSource.Connection.AddProperty("dsn", Convert.ToString(m_dsn.SelectedItem));
            dataSource.Connection.AddProperty("uid", m_user.Text);
            dataSource.Connection.AddProperty("pwd", m_password.Text);
            return dataSource;
        }

        /// <summary>
        /// The database's tables, read when the list is entered.
        /// </summary>
        private void Table_Enter(object sender, EventArgs e)
        {
            // The tables are read only once per connection. Connection_Changed empties the list,
            // and that allows another read. Nothing is read while no DSN is chosen.
            if (m_table.Items.Count > 0 || m_dsn.SelectedItem == null)
            {
                return;
            }
            try
            {
                DataSourceObject dataSource = CreateDataSource();
                new OdbcDataSourceProvider().GenerateTables(dataSource, true, false, false);
                m_table.Items.AddRange(Enumerable.Range(0, dataSource.TableCount).Select(i => (object)dataSource.GetTable(i).Name).ToArray());
            }
            catch (Exception ex)
            {
                EclipseMessageBox.ShowException(this, ex);
            }
        }

        /// <summary>
        /// The picked table's columns, for the key and the description.
        /// </summary>
        private void Table_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The current key and description are kept so they can be picked again in the new
            // table. If the new table has no column with that name, the box is left with no
            // selection.
            object key = m_key.SelectedItem;
            object description = m_description.SelectedItem;
            m_key.Items.Clear();
            m_description.Items.Clear();
            try
            {
                TableObject table = ReadTable();
                m_key.Items.AddRange(table.Fields.ToArray());
                m_description.Items.AddRange(table.Fields.ToArray());
                m_key.SelectedItem = key;
                m_description.SelectedItem = description;
            }
            catch (Exception ex)
            {
                EclipseMessageBox.ShowException(this, ex);
            }
        }

        private TableObject ReadTable()
        {
            DataSourceObject dataSource = CreateDataSource();
            // Only the schema is needed here, so the key and description fields are left empty.
            TableObject table = new TableObject(Convert.ToString(m_table.SelectedItem), string.Empty, string.Empty, string.Empty);
            new OdbcDataSourceProvider().GenerateTableSchema(dataSource, table);
            return table;
        }

        private void Ok_Click(object sender, EventArgs e)
        {
            // Without a table and a key, OK does nothing and the dialog stays open. A missing
            // description becomes an empty string through Convert.ToString.
            if (m_table.SelectedItem == null || m_key.SelectedItem == null)
            {
                return;
            }
            // The key list holds the table's columns, read when the table was picked.
            string name = Convert.ToString(m_table.SelectedItem);
            m_dataSource = CreateDataSource();
            // The table's column list is copied from the key box's items and cast to string.
            m_dataSource.AddTable(new TableObject(name, Convert.ToString(m_key.SelectedItem), Convert.ToString(m_description.SelectedItem), m_key.Items.Cast<string>().ToList()));
            m_dataSource.ActiveTableName = name;
            DialogResult = DialogResult.OK;
        }
    }
}
