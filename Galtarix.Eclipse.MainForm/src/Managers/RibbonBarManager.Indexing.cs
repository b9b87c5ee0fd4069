/*
 * Lets the user set up the current index field's type: a choice list is edited in a grid inside a
 * pop-up, a database look-up gets its data source from a dialog, and a look-up's columns become
 * candidate defaults in a sub-menu. Initialize_Indexing hooks the pop-up's and the sub-menu's
 * events once the ribbon form exists, and Exit_Indexing unhooks the pop-up and the jobs manager.
 * Each time the choice pop-up opens, its grid gets a new table built from the field's values. When
 * it closes, the rows are read back and handed to the jobs manager. All changes go to the field
 * that the jobs manager holds as current.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.GeneralUI.Dialog_boxes;
using Galtarix.Eclipse.JobsManagement;

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// The set-up of an index field's type: a choice list's values in the ChoiceDefaultItems
    /// drop-down, a database look-up's data source in its dialog, and the look-up's columns as
    /// default values.
    /// </summary>
    public partial class RibbonBarManager
    {
        /// <summary>
        /// The settings of the current field that its own state allows (a format, a minimum
        /// length and a type set-up for some types only, no sticky value with a calculated default).
        /// </summary>
        private static readonly Dictionary<EclipseRibbonItemID, Func<IndexField, bool>> sm_indexFieldItemEnabled = new Dictionary<EclipseRibbonItemID, Func<IndexField, bool>>
        {
            { EclipseRibbonItemID.IndexSetupStickyValue, field => field.Sticky || field.StickyAvailable },
            { EclipseRibbonItemID.BarEditItemIndexFieldFormat, field => field.FormatEnabled },
            { EclipseRibbonItemID.IndexSetupSpinEditMinLength, field => field.MinimumLengthEnabled },
            { EclipseRibbonItemID.BarEditItemIndexSetupEntryReadOnly, field => field.ReadOnlyEnabled },
            { EclipseRibbonItemID.BarCheckEditIndexFieldRequired, field => field.RequiredEnabled },
            { EclipseRibbonItemID.IndexSetupTypeSetup, field => IndexField.HasSetup(field.FieldType) },
        };

        /// <summary>
        /// The pop-up that holds the choice grid; null when the form has no such control, and the
        /// choice events are then never hooked.
        /// </summary>
        private PopupControlContainer m_choiceItems;
        /// <summary>
        /// The grid inside the pop-up; its DataSource is always the DataTable that
        /// ChoiceItems_Popup built, which ChoiceItems_CloseUp casts back.
        /// </summary>
        private GridControl m_choiceGrid;

        private void Initialize_Indexing()
        {
            // The "as" cast leaves the field null instead of throwing when the control is missing
            // or has another type.
            m_choiceItems = RibbonForm.GetControl(EclipseControlID.popupControlContainerChoiceDefaultItems) as PopupControlContainer;
            if (m_choiceItems != null)
            {
                // First() throws InvalidOperationException if the pop-up holds no GridControl, so
                // the form must place one inside it.
                m_choiceGrid = m_choiceItems.Controls.OfType<GridControl>().First();
                GridView view = (GridView)m_choiceGrid.MainView;
                view.OptionsBehavior.Editable = true;
                // Editable, with a new-item row at the bottom, so that values can be typed in and
                // added in place.
                view.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
                m_choiceItems.Popup += ChoiceItems_Popup;
                m_choiceItems.CloseUp += ChoiceItems_CloseUp;
            }
            // The ODBC sub-menu's links are rebuilt on every opening by DefaultOdbc_Popup, because
            // the look-up's columns can change between openings.
            BarSubItem odbc = RibbonForm.GetRibbonItem(EclipseRibbonItemID.IndexSetupDefaultOdbc) as BarSubItem;
            if (odbc != null)
            {
                odbc.Popup += DefaultOdbc_Popup;
            }
            // A change of the validation scripts runs the same handler as any other state change.
            m_jobsManager.ValidationScriptsChanged += State_Changed;
        }

        private void Exit_Indexing()
        {
            if (m_choiceItems != null)
            {
                m_choiceItems.Popup -= ChoiceItems_Popup;
                m_choiceItems.CloseUp -= ChoiceItems_CloseUp;
            }
            m_jobsManager.ValidationScriptsChanged -= State_Changed;
        }

        /// <summary>
        /// The set-up of the current field's type: a look-up's data source, a choice list's values.
        /// </summary>
        private void SetupCurrentIndexFieldType()
        {
            // A choice list opens the grid pop-up at the mouse; every other type gets the look-up
            // dialog, seeded with the field's data source and load type.
            IndexField field = m_jobsManager.CurrentIndexField;
            if (field.FieldType == IndexFieldInfo.Type.ChoiceList)
            {
                m_choiceItems.ShowPopup(Cursor.Position);
                return;
            }
            using (DatabaseLookupSetupDialog dialog = new DatabaseLookupSetupDialog(field.DataSource, field.LoadType))
            {
                // On Cancel the field is left as it was and the job is not marked changed.
                if (dialog.ShowDialog(RibbonForm.GetMainForm()) == DialogResult.OK)
                {
                    field.DataSource = dialog.DataSource;
                    field.LoadType = dialog.LoadType;
                    // The defaults are rebuilt from the new data source before the values are
                    // pushed, so the jobs manager receives the values that go with the new source.
                    field.CreateDefaultValueOdbc();
                    m_jobsManager.SetCurrentIndexFieldAvailableValues(field.AvailableValues);
                    m_jobsManager.CurrentJob.IsChanged = true;
                }
            }
        }

        /// <summary>
        /// The grid shows the current choice list's values, "value;description" in two columns.
        /// </summary>
        private void ChoiceItems_Popup(object sender, EventArgs e)
        {
            // The column names must match the grid's columns so that the grid binds to them.
            DataTable table = new DataTable();
            table.Columns.Add("gridColumnValue");
            table.Columns.Add("gridColumnDescription");
            IndexField field = m_jobsManager.CurrentIndexField;
            if (field != null && field.FieldType == IndexFieldInfo.Type.ChoiceList)
            {
                foreach (string availableValue in field.AvailableValues)
                {
                    string value, description;
                    // Each stored entry is split into its value and its description; the rows keep
                    // the same order as AvailableValues.
                    m_jobsManager.CurrentJob.DefaultIndexValue.ExtractChoiceListValue(availableValue, out value, out description);
                    table.Rows.Add(value, description);
                }
            }
            // A new table replaces the old one, so edits cancelled at the last close are not kept;
            // when the field is null or not a choice list, the table stays empty.
            m_choiceGrid.DataSource = table;
        }

        /// <summary>
        /// The rows entered become the choice list's values.
        /// </summary>
        private void ChoiceItems_CloseUp(object sender, EventArgs e)
        {
            // The grid's editor is posted first so that a cell still being typed in reaches the
            // table. Rows already marked Deleted and rows with an empty value are skipped. A row
            // "A"/"Alpha" gives "A;Alpha", and "B" with no description gives just "B".
            IndexField field = m_jobsManager.CurrentIndexField;
            if (field == null || field.FieldType != IndexFieldInfo.Type.ChoiceList)
            {
                return;
            }
            ((GridView)m_choiceGrid.MainView).PostEditor();
            List<string> values = ((DataTable)m_choiceGrid.DataSource).Rows.Cast<DataRow>()
                .Where(row => row.RowState != DataRowState.Deleted && !string.IsNullOrEmpty(Convert.ToString(row[0])))
                .Select(row => string.IsNullOrEmpty(Convert.ToString(row[1])) ? Convert.ToString(row[0]) : row[0] + ";" + row[1]).ToList();
            // The values are set only when they differ from the stored ones in content or order,
            // so opening and closing the pop-up without edits changes nothing.
            if (!values.SequenceEqual(field.AvailableValues))
            {
                Run(() => m_jobsManager.SetCurrentIndexFieldAvailableValues(values));
            }
        }

        /// <summary>
        /// The look-up's columns: a click makes the column's value the current field's default.
        /// </summary>
        private void DefaultOdbc_Popup(object sender, EventArgs e)
        {
            BarSubItem odbc = (BarSubItem)sender;
            // The old links are removed first, so an empty sub-menu is left when any guard below
            // returns.
            odbc.ClearLinks();
            DiskJob job = m_jobsManager.CurrentJob;
            // The columns come from the job's look-up field, while the default they set goes to
            // the current field, which may be another field.
            IndexField lookup = job == null ? null : job.DbLookupIndexField;
            if (lookup == null || lookup.DataSource == null || lookup.DataSource.ActiveTable == null || m_jobsManager.CurrentIndexField == null)
            {
                return;
            }
            foreach (string column in lookup.DataSource.ActiveTable.Fields)
            {
                BarButtonItem item = new BarButtonItem { Caption = column };
                // The lambda captures this pass's job and column, so a click writes the tag of
                // that column even if the job has changed since the menu opened.
                item.ItemClick += (s, args) => Run(() => m_jobsManager.SetCurrentIndexFieldDefault(job.DefaultIndexValue.Odbc.TagOf(column)));
                odbc.AddItem(item);
            }
        }
    }
}
