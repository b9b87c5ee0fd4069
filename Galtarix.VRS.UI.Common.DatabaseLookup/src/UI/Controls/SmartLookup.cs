/*
 * Provides a text editor with a drop-down grid for picking a row from a lookup table, either by
 * typing or by choosing it in the grid. Two loading modes share the same state. In AllDataAtOnce
 * the whole table sits in the grid and typing filters it by prefix. In the other modes the popup
 * stays closed while typing, and Return or Ctrl+Tab queries matching rows into the data source
 * before showing them. When the chosen value occurs in more than one row, the grid switches to a
 * duplicate table and stays open until one of those rows is picked. Key, text and grid handlers
 * set flags such as _selectValue, _performValueChanging and _isTouched, the commit methods read
 * them, and ValueChanged compares against a snapshot so EditValueChanged fires once per real
 * change.
 */
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Grid;
using Galtarix.VRS.UI.Common.DatabaseLookup.Common;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Utils;
using Galtarix.VRS.UI.Common.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.UI.Controls
{
    /// <summary>
    /// Composite control made of a PopupContainerEdit whose popup hosts a SmartGrid. Most public
    /// members forward to those two children and throw ObjectDisposedException once Dispose has
    /// run.
    /// </summary>
    public class SmartLookup : XtraUserControl
    {
        #region Local fields

        /// <summary>
        /// Row index of the chosen value inside the duplicate table, or -1 when there is none. It
        /// is used instead of _itemIndex while duplicates are shown.
        /// </summary>
        private int _duplicateIndex = -1;

        /// <summary>
        /// When false, the next text change counts as made by code: the TextChanged handler skips
        /// filtering and sets the flag back to true. Grid commits clear it around writing the
        /// editor text for that reason.
        /// </summary>
        private bool _performValueChanging = true;

        /// <summary>
        /// True when the current value came from the grid (click, Enter in the grid, arrow keys)
        /// and false when it was typed. The typing and leave commit methods return early while it
        /// is true.
        /// </summary>
        private bool _selectValue = true;

        /// <summary>
        /// Snapshot of _itemIndex taken at the last accepted change; ValueChanged compares the live
        /// index against it.
        /// </summary>
        private int _oldItemIndex = -1;

        /// <summary>
        /// Snapshot of _duplicateIndex taken at the last accepted change, compared by ValueChanged.
        /// </summary>
        private int _oldDuplicateIndex = -1;

        /// <summary>
        /// Snapshot of EditValue at the last accepted change; ValueChanged compares it without
        /// regard to case.
        /// </summary>
        private string _oldEditValue = string.Empty;

        /// <summary>
        /// Field-name to cell-value pairs for the current row. The RowEditValue setter may replace
        /// this instance with the caller's dictionary, and ValueChanged refreshes it from the
        /// current row.
        /// </summary>
        private SimplifiedDictionary<string, string> _rowEditValue = new SimplifiedDictionary<string, string>();

        /// <summary>
        /// Popup size applied on Load; its width of 215 is also the second threshold in
        /// OptimizeLayout.
        /// </summary>
        private Size _popUpDefaultSize = new Size(215, 150);

        /// <summary>
        /// Row cap passed to the prefix-match query in AssignPrefixMatchRows.
        /// </summary>
        private int _PrefixMatchMax = 1000;

        #endregion

        private string _displayMember;

        private string _valueMember;

        /// <summary>
        /// Set by every key press in the editor and cleared by the Value setter. The TextChanged
        /// handler opens the popup only while it is set, so text assigned by code doesn't pop the
        /// list open.
        /// </summary>
        private bool _needToOpenPopup;

        /// <summary>
        /// Index of the chosen row in the main table, -1 when nothing is matched; FindRowIndex
        /// falls back to 0 rather than -1.
        /// </summary>
        private int _itemIndex;

        private bool _smartIdentify;

        private bool _filterData;

        /// <summary>
        /// When set, the AllDataAtOnce path of the DataSource setter inserts a blank entry into the
        /// table; otherwise it removes one.
        /// </summary>
        private bool _hasBlankChoice;

        private string _editValue;

        private string _displayValue;

        private PopupControlState _popupState;

        /// <summary>
        /// Property of <see cref="RepositorySmartLookup"/> type. Used for advanced management. <seealso cref="RepositorySmartLookup"/>.
        /// </summary>
        private RepositorySmartLookup _properties;

        /// <summary>
        /// Makes the DataSource getter return the duplicate table; ValueChanged clears it on every
        /// read.
        /// </summary>
        private bool _isDisplayingDuplication;

        /// <summary>
        /// Outside AllDataAtOnce the QueryPopUp handler cancels every popup unless this is true. It
        /// is set only around the ShowPopup calls that follow a successful prefix-match load.
        /// </summary>
        private bool _allowShowPopupForMatchingRows;

        /// <summary>
        /// Set by Focus(bool) and cleared when the editor loses focus.
        /// </summary>
        private bool _isFocus;

        /// <summary>
        /// Marks a key or Return in an open MatchingRows popup since the last commit. In select
        /// mode, Return or Tab then commits the grid's focused row through OnGridClicked.
        /// </summary>
        private bool _isTouched;

        /// <summary>
        /// Chooses between loading the whole table up front (AllDataAtOnce) and loading only rows
        /// that match the typed text. Most handlers branch on it.
        /// </summary>
        public LoadTableType LoadType;

        /// <summary>
        /// Backing store for the hiding Tag property; the base Control.Tag is left untouched.
        /// </summary>
        private object m_oTag;

        /// <summary>
        /// Set as the very last step of Dispose, so the DataSource getter and setter still work
        /// while disposing.
        /// </summary>
        private bool m_bDisposed;

        private IContainer components;

        private PopupContainerEdit popupContainerEdit;

        private PopupContainerControl popupContainerControl;

        /// <summary>
        /// Grid shown in the popup. Its Properties.DataSource is what the user sees, which may be
        /// the main table or the duplicate table.
        /// </summary>
        private SmartGrid smartGrid;

        #region Events

        /// <summary>
        /// Raised only when ValueChanged reports a difference: from grid commits, from the Value
        /// setter and from OnValueSelectedByTyping.
        /// </summary>
        [Category("Eclipse Events")]
        [Description("Occurs when the control changed its value.")]
        public event EventHandler EditValueChanged;

        [Category("Eclipse Events")]
        public event EventHandler MouseEnterEvent;

        [Category("Eclipse Events")]
        public event MouseEventHandler MouseClickEvent;

        [Category("Eclipse Events")]
        public event EventHandler EnterEvent;

        [Category("Eclipse Events")]
        public event EventHandler LeaveEvent;

        /// <summary>
        /// Raised from the PopupState setter only when the state actually changes. This control
        /// subscribes to it too, to recolor its text.
        /// </summary>
        [Category("Eclipse Events")]
        [Description("Occurs when the control changed its popup state.")]
        public event EventHandler PopupStateChanged;

        /// <summary>
        /// Hides Control.TextChanged, so subscribers get only what RaiseTextChanged raises, not the
        /// base control's notifications.
        /// </summary>
        [Category("Eclipse Events")]
        [Description("Occurs when the control changed its text property.")]
        public new event EventHandler TextChanged;

        #endregion

        #region Properties

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public SimplifiedDictionary<string, string> RowEditValue
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return _rowEditValue;
            }
            // Resets to the main-list state with both indices at -1, then locates a non-empty
            // value in a loaded source through FindRowIndex. The old indices are resynchronised at
            // the end so ValueChanged won't count this as a user change.
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                _isDisplayingDuplication = false;
                PopupState = PopupControlState.DisplayAssociation;
                _duplicateIndex = -1;
                _itemIndex = -1;
                // Null or empty clears the existing dictionary in place rather than replacing it,
                // so a caller holding that instance sees it emptied.
                if (value == null || value.Count == 0)
                {
                    if (_rowEditValue != null)
                        _rowEditValue.Clear();
                }
                else
                {
                    _rowEditValue = value;
                    if (!DataHelper.DataSourceIsEmpty(DataSource))
                        FindRowIndex(value);
                }
                // Snapshotting after FindRowIndex makes the next ValueChanged read ignore the
                // index change made here; _oldEditValue is left as it was.
                _oldItemIndex = _itemIndex;
                _oldDuplicateIndex = _duplicateIndex;
            }
        }

        public string EditValue
        {
            // A null backing value reads as an empty string, so ValueChanged can call ToLower on
            // it safely.
            get { return _editValue ?? string.Empty; }
            set { _editValue = value; }
        }

        /// <summary>
        /// Filled from the display column by grid commits and with the typed text on leave; there
        /// is no setter.
        /// </summary>
        public string DisplayValue
        {
            get { return _displayValue; }
        }

        [Category("Eclipse Properties")]
        [DefaultValue(false)]
        public bool HasBlankChoice
        {
            get { return _hasBlankChoice; }
            set { _hasBlankChoice = value; }
        }

        [Category("Eclipse Properties")]
        public string DisplayMember
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return _displayMember;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                // Null or empty is ignored and the previous member is kept. A new member is added
                // to the grid's always-visible columns so HideColumns leaves it shown.
                if (!string.IsNullOrEmpty(value))
                {
                    _displayMember = value;
                    if (!smartGrid.AlwaysVisibleColumns.Contains(_displayMember))
                        smartGrid.AlwaysVisibleColumns.Add(_displayMember);
                }
            }
        }

        [Category("Eclipse Properties")]
        public string ValueMember
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return _valueMember;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                if (!string.IsNullOrEmpty(value))
                {
                    _valueMember = value;
                    if (!smartGrid.AlwaysVisibleColumns.Contains(_valueMember))
                        smartGrid.AlwaysVisibleColumns.Add(_valueMember);
                }
            }
        }

        [Category("Eclipse Properties")]
        public TableObject DataSource
        {
            // Returns the duplicate table while duplicates are shown and otherwise the
            // repository's main table. Outside AllDataAtOnce, when no main table is assigned yet,
            // it falls back to whatever the grid holds.
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                if (LoadType == LoadTableType.AllDataAtOnce)
                {
                    if (_isDisplayingDuplication)
                        return this.Properties.DuplicateDataSource;
                    return this.Properties.MainDataSource;
                }
                if (_isDisplayingDuplication)
                    return this.Properties.DuplicateDataSource;
                if (this.Properties.MainDataSource == null)
                    return smartGrid.Properties.DataSource;
                return this.Properties.MainDataSource;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                if (LoadType == LoadTableType.AllDataAtOnce)
                {
                    // An empty table hides the drop-down button and the popup and detaches the
                    // grid.
                    if (DataHelper.DataSourceIsEmpty(value))
                    {
                        popupContainerEdit.Properties.Buttons[0].Visible = false;
                        popupContainerControl.Visible = false;
                        smartGrid.Properties.DataSource = null;
                        return;
                    }
                    popupContainerEdit.Properties.Buttons[0].Visible = true;
                    popupContainerControl.Visible = true;
                    smartGrid.Properties.DataSource = value;
                    // These calls go through the getter, so they act on the repository's main or
                    // duplicate table.
                    if (_hasBlankChoice)
                        DataSource.InsertBlankEntry();
                    else
                        DataSource.RemoveBlankEntry();
                    // Members must be set before columns are ordered and hidden, because
                    // IndexColumns and HideUneccessaryColumns read _valueMember and
                    // _displayMember.
                    ValidateMembers();
                    IndexColumns();
                    HideUneccessaryColumns();
                    OptimizeLayout();
                    return;
                }

                // Outside AllDataAtOnce the drop-down button stays hidden whatever the value;
                // there the popup is opened by code after a query instead.
                popupContainerEdit.Properties.Buttons[0].Visible = false;
                if (value == null)
                {
                    popupContainerControl.Visible = false;
                    smartGrid.Properties.DataSource = null;
                    return;
                }
                popupContainerControl.Visible = true;
                smartGrid.Properties.DataSource = value;
                ValidateMembers();
                IndexColumns();
                HideUneccessaryColumns();
                OptimizeLayout();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string Value
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return popupContainerEdit.Text;
            }
            // Writes text as if by code: the popup isn't armed and the touched mark is cleared.
            // EditValueChanged fires only when ValueChanged finds the indices or EditValue differ
            // from the snapshot; the new text itself is not part of that comparison.
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                _needToOpenPopup = false;
                _isTouched = false;
                popupContainerEdit.Text = value;
                // _selectValue is set after the text because the TextChanged handler may clear it
                // while the text is written.
                _selectValue = true;
                popupContainerEdit.DeselectAll();
                if (ValueChanged)
                {
                    RaiseValueChangedEvent();
                    ResetFilter();
                }
            }
        }

        [Category("Eclipse Properties")]
        [DefaultValue(false)]
        public bool ReadOnly
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return !popupContainerEdit.Enabled;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                // Read-only is expressed by disabling the inner editor, so the getter simply
                // inverts Enabled.
                popupContainerEdit.Enabled = !value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int ItemIndex
        {
            get { return _itemIndex; }
            set { _itemIndex = value; }
        }

        [Category("Eclipse Properties")]
        [DefaultValue(false)]
        public bool SmartIdentify
        {
            get { return _smartIdentify; }
            set { _smartIdentify = value; }
        }

        [Category("Eclipse Properties")]
        [DefaultValue(false)]
        public bool FilterData
        {
            get { return _filterData; }
            set { _filterData = value; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsFocused
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                // Reflects whether the inner editor is active, not the _isFocus field.
                return popupContainerEdit.IsEditorActive;
            }
        }

        /// <summary>
        /// Repository built in the constructor around this control. It holds the main and duplicate
        /// tables that the DataSource getter reads.
        /// </summary>
        public RepositorySmartLookup Properties
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return _properties;
            }
        }

        /// <summary>
        /// A comparison with side effects. When anything differs it takes a fresh snapshot, clears
        /// the touched mark and refreshes _rowEditValue, and on every read it leaves the duplicate
        /// view. A second read straight after a true result returns false. Example: with the
        /// snapshot at 'abc' on row 3 and the state now 'ABC' on row 3, the result is false because
        /// text is compared case-insensitively.
        /// </summary>
        private bool ValueChanged
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                bool changed = false;
                if (_itemIndex != _oldItemIndex)
                    changed = true;
                else if (_duplicateIndex != _oldDuplicateIndex)
                    changed = true;
                else if (!EditValue.ToLower().Equals(_oldEditValue.ToLower()))
                    changed = true;

                if (changed)
                {
                    _oldEditValue = EditValue;
                    _oldItemIndex = ItemIndex;
                    _oldDuplicateIndex = _duplicateIndex;
                    _isTouched = false;
                }

                // Row values are read before _isDisplayingDuplication is cleared, so a choice made
                // in the duplicate table reads the row at _duplicateIndex there.
                if (changed && !DataHelper.DataSourceIsEmpty(DataSource))
                    _rowEditValue = GetCurrentRowValue();

                _isDisplayingDuplication = false;
                return changed;
            }
        }

        [Description("Set the fore color of this control.")]
        [Category("Eclipse Properties")]
        public new Color ForeColor
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return popupContainerEdit.ForeColor;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                popupContainerEdit.ForeColor = value;
            }
        }

        [Description("Set the background color of this control.")]
        [Category("Eclipse Properties")]
        public new Color BackColor
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return popupContainerEdit.BackColor;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                popupContainerEdit.BackColor = value;
            }
        }

        [Description("Set the border color of this control.")]
        [Category("Eclipse Properties")]
        public Color BorderColor
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return popupContainerEdit.Properties.Appearance.BorderColor;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                popupContainerEdit.Properties.Appearance.BorderColor = value;
            }
        }

        [Description("Set the border style of this control.")]
        [Category("Eclipse Properties")]
        public new BorderStyles BorderStyle
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return popupContainerEdit.BorderStyle;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                popupContainerEdit.BorderStyle = value;
            }
        }

        [Category("Eclipse Properties")]
        [Description("Set the tag of this control.")]
        public new object Tag
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return m_oTag;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                m_oTag = value;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public PopupControlState PopupState
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return _popupState;
            }
            set
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                // Assigning the current state again raises nothing.
                if (_popupState != value)
                {
                    _popupState = value;
                    if (PopupStateChanged != null)
                    {
                        PopupStateChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Exposes the inner editor, typed as Control.
        /// </summary>
        public Control PopupContainerEdit
        {
            get
            {
                if (m_bDisposed)
                {
                    throw new ObjectDisposedException("SmartLookup");
                }
                return popupContainerEdit;
            }
        }

        #endregion

        #region SmartLookup Constructors

        /// <summary>
        /// The child controls must exist before the repository is built around this control and
        /// before RegisterEvents subscribes to them.
        /// </summary>
        public SmartLookup()
        {
            InitializeComponent();

            _properties = new RepositorySmartLookup(this);

            RegisterEvents();
        }

        #endregion

        #region Local methods

        /// <summary>
        /// Gets the current rows value of the <see cref="DataSourceObject" /> that is actived now.
        /// </summary>
        /// <returns>
        /// A <see cref="DataRowValue" />, The Value (pair of FieldName - Value) corresponds with the current ItemIndex (or DuplicateIndex) of the DataSource.
        /// </returns>
        private SimplifiedDictionary<string, string> GetCurrentRowValue()
        {
            // While duplicates are shown the row comes from _duplicateIndex, and the DataSource
            // getter then yields the duplicate table too.
            int actualIndex = _isDisplayingDuplication ? _duplicateIndex : _itemIndex;
            return GetRowValue(actualIndex);
        }

        /// <summary>
        /// Gets the rows value of an index at the <see cref="DataSourceObject"/> that is actived now.
        /// </summary>
        /// <param name="index">The index of the row, get from either MainTable or Duplication Table.</param>
        /// <returns>A <see cref="DataRowValue"/>, The Value (pair of FieldName - Value) corresponds with that Index.</returns>
        private SimplifiedDictionary<string, string> GetRowValue(int index)
        {
            return DataSource.ExtractRowValue(index);
        }

        /// <summary>
        /// Locates the given row values in the duplicate table, when the current text and display
        /// value are listed there as duplicated, and in the main table. A row missing from a table
        /// gives index 0, not -1. Example: ValueMember 'Code', DisplayMember 'Name', text 'A1',
        /// values {Code=A1, Name=Foo}: the duplication check uses both pairs, and if only the main
        /// table holds the row, ItemIndex becomes its index while _duplicateIndex keeps the -1 set
        /// by the caller.
        /// </summary>
        private void FindRowIndex(SimplifiedDictionary<string, string> values)
        {
            int rowIndex = -1;
            bool hasInDD = false;
            var rowData = new Dictionary<string, string>(1);
            rowData.Add(this.ValueMember, this.Value);
            // The display pair is added only when the members differ, since Dictionary.Add throws
            // on a repeated key.
            if (!string.Equals(this.DisplayMember, this.ValueMember, StringComparison.Ordinal))
                rowData.Add(this.DisplayMember, values[this.DisplayMember]);

            if (this.Properties.DuplicateDataSource != null && this.Properties.DuplicateDataSource.CheckForDuplication(rowData, false))
            {
                hasInDD = this.Properties.DuplicateDataSource.FindRowIndex(values, out rowIndex);
                _duplicateIndex = hasInDD ? rowIndex : 0;
            }

            hasInDD = this.Properties.MainDataSource.FindRowIndex(values, out rowIndex);
            ItemIndex = hasInDD ? rowIndex : 0;
        }

        public void HideUneccessaryColumns()
        {
            if (m_bDisposed)
            {
                throw new ObjectDisposedException("SmartLookup");
            }
            // Leaves the grid's columns alone until a value member is known.
            if (string.IsNullOrEmpty(_valueMember))
                return;
            smartGrid.HideColumns();
        }

        public void UnhideColumns(bool force)
        {
            if (m_bDisposed)
            {
                throw new ObjectDisposedException("SmartLookup");
            }
            if (string.IsNullOrEmpty(_valueMember))
                return;
            smartGrid.UnhideColumns(force);
        }

        private void ValidateMembers()
        {
            // The value member is the table's IndexField or, lacking one, the first grid column;
            // this needs at least one column. The display member is DescriptionField or, lacking
            // one, the value member itself.
            if (string.IsNullOrEmpty(DataSource.IndexField))
                ValueMember = smartGrid.Properties.View.Columns[0].FieldName;
            else
                ValueMember = DataSource.IndexField;

            if (string.IsNullOrEmpty(DataSource.DescriptionField))
                DisplayMember = ValueMember;
            else
                DisplayMember = DataSource.DescriptionField;
        }

        private void IndexColumns()
        {
            // Puts the value column first and the display column second; skipped while the grid
            // has no columns.
            if (smartGrid.Columns.Count == 0)
                return;
            smartGrid.SetColumnVisibleIndex(_valueMember, 0);
            smartGrid.SetColumnVisibleIndex(_displayMember, 1);
        }

        /// <summary>
        /// Changing the value of the text editor, and the active row index in the grid, <see cref="LoadType"/>.
        /// <para>
        /// <see cref="LoadType"/> must be <see cref="Entities.Data.LoadTableType.MatchingRows"/>.
        /// </para>
        /// </summary>
        public void ForceChangingValue(string value)
        {
            if (m_bDisposed)
            {
                throw new ObjectDisposedException("SmartLookup");
            }
            // Clearing _performValueChanging makes the TextChanged handler treat the coming write
            // as made by code. Outside AllDataAtOnce with the popup closed, that handler returns
            // before restoring the flag, so it stays false until the next key press.
            _performValueChanging = false;
            _isTouched = false;
            popupContainerEdit.Text = value;

            //Note that the order of the next statements is importance.
            _oldItemIndex = ItemIndex;
            // The snapshot now matches the new state, so the next ValueChanged read reports no
            // change and EditValueChanged is not raised for this value.
            _oldEditValue = value ?? string.Empty;
            _oldDuplicateIndex = _duplicateIndex;

            //Reset back the filter, in order to have all of the values in the view.
            ResetFilter();
        }

        /// <summary>
        /// Resets the value that is being used to filter the underlying <see cref="DataSourceObject" />`s view.
        /// </summary>
        private void ResetFilter()
        {
            // An empty filter on the value column brings every row back into view.
            if (!string.IsNullOrEmpty(_valueMember) && !DataHelper.DataSourceIsEmpty(DataSource))
            {
                smartGrid.Properties.ApplyFilter(_valueMember, string.Empty);
            }
        }

        /// <summary>
        /// Paired with UnRegisterEvents, which Dispose calls first; any handler added here has to
        /// be removed there too.
        /// </summary>
        private void RegisterEvents()
        {
            smartGrid.RowClick += smartGrid_RowClick;
            smartGrid.KeyPress += smartGrid_KeyPress;

            popupContainerEdit.QueryPopUp += popupContainerEdit_QueryPopUp;
            popupContainerEdit.SizeChanged += popupContainerEdit_SizeChanged;
            popupContainerEdit.TextChanged += popupContainerEdit_TextChanged;
            popupContainerEdit.ButtonClick += popupContainerEdit_ButtonClick;
            popupContainerEdit.Properties.Enter += popupContainerEdit_Properties_Enter;
            popupContainerEdit.Properties.Leave += popupContainerEdit_Properties_Leave;
            popupContainerEdit.Properties.MouseEnter += popupContainerEdit_Properties_MouseEnter;
            // MouseDown on the editor is what reaches MouseClickEvent subscribers.
            popupContainerEdit.Properties.MouseDown += popupContainerEdit_Properties_MouseClick;
            popupContainerEdit.KeyPress += popupContainerEdit_KeyPress;
            popupContainerEdit.CloseUp += popupContainerEdit_CloseUp;

            // The control listens to its own state event to switch the text color and tooltip.
            this.PopupStateChanged += SmartLookup_PopupStateChanged;
        }

        private void UnRegisterEvents()
        {
            smartGrid.RowClick -= smartGrid_RowClick;
            smartGrid.KeyPress -= smartGrid_KeyPress;

            popupContainerEdit.QueryPopUp -= popupContainerEdit_QueryPopUp;
            popupContainerEdit.SizeChanged -= popupContainerEdit_SizeChanged;
            popupContainerEdit.TextChanged -= popupContainerEdit_TextChanged;
            popupContainerEdit.ButtonClick -= popupContainerEdit_ButtonClick;
            popupContainerEdit.Properties.Enter -= popupContainerEdit_Properties_Enter;
            popupContainerEdit.Properties.Leave -= popupContainerEdit_Properties_Leave;
            popupContainerEdit.Properties.MouseEnter -= popupContainerEdit_Properties_MouseEnter;
            popupContainerEdit.Properties.MouseDown -= popupContainerEdit_Properties_MouseClick;
            popupContainerEdit.KeyPress -= popupContainerEdit_KeyPress;
            popupContainerEdit.CloseUp -= popupContainerEdit_CloseUp;

            this.PopupStateChanged -= SmartLookup_PopupStateChanged;
        }

        /// <summary>
        /// Raises <see cref="EditValueChanged"/> event that is registered to this object to handle.
        /// This method also raises <see cref="EditValueChanged"/> event that another object registerd for the specific reference.
        /// </summary>
        private void RaiseValueChangedEvent()
        {
            if (EditValueChanged != null)
            {
                EditValueChanged(this, EventArgs.Empty);
            }
        }

        private void RaiseTextChanged()
        {
            if (TextChanged != null)
            {
                TextChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Optimize the PopupContainer's layout
        /// </summary>
        public void OptimizeLayout()
        {
            if (m_bDisposed)
            {
                throw new ObjectDisposedException("SmartLookup");
            }
            // Allows 80 pixels per visible column. Example: 3 columns need 240. With a 264-wide
            // editor the columns auto-fit. With a 200-wide editor, 240 exceeds both 200 and the
            // default popup width of 215, so auto width is turned off and the grid is sized 240
            // wide at the popup's height. Two columns (160) fit within 215 and auto-fit.
            int visibleCount = smartGrid.Properties.View.VisibleColumns.Count;
            if ((visibleCount * 80) <= popupContainerEdit.Size.Width)
            {
                smartGrid.Properties.View.OptionsView.ColumnAutoWidth = true;
            }
            else if ((visibleCount * 80) <= _popUpDefaultSize.Width)
            {
                smartGrid.Properties.View.OptionsView.ColumnAutoWidth = true;
            }
            else
            {
                smartGrid.Properties.View.OptionsView.ColumnAutoWidth = false;
                smartGrid.Properties.Grid.Size = new Size(visibleCount * 80, popupContainerControl.Height);
            }
        }

        /// <summary>
        /// Focuses on a <see cref="RowHandle"/>.
        /// </summary>
        /// <remarks>
        /// Since this <see cref="DataSourceObject"/> has been grouped by <see cref="DataSourceObject.ValidateTableName(string)"/>, it will focus at per TableName.
        /// </remarks>
        /// <returns>The indent.</returns>
        private int GetFocusedRowHanlde()
        {
            // After a selection, the remembered index for the current view is returned. After
            // typing, the result of FindItemStartsWith for the text is returned, which the
            // TextChanged handler treats as -1 when nothing matches; with no table it returns 0.
            if (_selectValue)
            {
                return PopupState == PopupControlState.DisplayDuplication ? _duplicateIndex : _itemIndex;
            }
            else
            {
                TableObject tableObject = DataSource;
                if (tableObject == null) return 0;
                return tableObject.FindItemStartsWith(this.Value);
            }
        }

        /// <summary>
        /// Get the <see cref="DisplayMember"/> value at the specified row.
        /// </summary>
        /// <param name="index">The specified row.</param>
        private object GetDisplayValue(int index)
        {
            // Reads by grid row handle, which refers to the grid's filtered view rather than a
            // table row index.
            return smartGrid.Properties.View.GetRowCellValue(index, _displayMember);
        }

        /// <summary>
        /// Get the <see cref="ValueMember"/> value at the specified row.
        /// </summary>
        /// <param name="index">The specified row.</param>
        private object GetEditValue(int index)
        {
            return smartGrid.Properties.View.GetRowCellValue(index, _valueMember);
        }

        /// <summary>
        /// Updates the relation information bwteen smartlookup and smartgrid.
        /// </summary>
        /// <param name="selectedRowIndex">The selected row index.</param>
        private void OnGridClicked(int selectedRowIndex)
        {
            if (m_bDisposed)
            {
                throw new ObjectDisposedException("SmartLookup");
            }

            // Marks the value as selected so that typing and leave commits that follow return
            // early.
            _selectValue = true;

            if (DataHelper.DataSourceIsEmpty(DataSource)) return;

            // The committed row is the grid's focused row handle, and its cells come from the
            // DataSource getter's table, which is the duplicate table while duplicates are shown.
            int currentIndex = smartGrid.Properties.FocusedRowHandle;
            //Caching...
            if (!_isDisplayingDuplication) _itemIndex = currentIndex;

            // A null cell leaves the previous edit or display value in place.
            object objValue = DataSource.Rows[currentIndex][_valueMember];
            if (objValue != null)
                _editValue = objValue.ToString();

            object objDisplay = DataSource.Rows[currentIndex][_displayMember];
            if (objDisplay != null)
                _displayValue = objDisplay.ToString();

            // The text is written with _performValueChanging cleared so the TextChanged handler
            // neither refilters nor reopens the list; the flag is restored straight after.
            _performValueChanging = false;
            popupContainerEdit.Text = _editValue;
            _performValueChanging = true;
            popupContainerEdit.DeselectAll();

            // A duplicated value switches the popup to the duplicate table and stops here with the
            // popup open. No change event fires until a row in that table is chosen.
            if (CheckValueForDuplication(currentIndex)) return;

            // Restores the skin's normal text color after the red no-match or duplicate state.
            Skin sk = CommonSkins.GetSkin(LookAndFeel);
            ForeColor = sk.Colors["WindowText"];
            // Inside the duplicate view the chosen row becomes _duplicateIndex before ValueChanged
            // compares it with the snapshot.
            if (_isDisplayingDuplication)
                _duplicateIndex = currentIndex;

            popupContainerEdit.ClosePopup();
            if (ValueChanged)
            {
                RaiseValueChangedEvent();
                ResetFilter();
            }
            // Focus goes to this control, not to the grid in the closed popup.
            base.Focus();
        }

        /// <summary>
        /// Commits typed text when focus leaves. An exact match becomes the item index and its
        /// value-member cell replaces the text; with no match the earlier EditValue is kept. The
        /// popup closes and the filter resets, but EditValueChanged is not raised here. Nothing
        /// happens when the last value came from the grid.
        /// </summary>
        public void OnValueChangedByLeave(string value)
        {
            if (m_bDisposed)
            {
                throw new ObjectDisposedException("SmartLookup");
            }

            if (_selectValue) return;
            _selectValue = true;

            // The search runs only when the text differs from EditValue; equal text keeps the
            // current index.
            if (DataHelper.DataSourceIsEmpty(DataSource))
                _itemIndex = -1;
            else if (!Value.Equals(_editValue))
                ItemIndex = DataSource.FindItemExaclty(value);

            // The display value is the raw typed text even when a row is found.
            _displayValue = value;
            if (_itemIndex != -1)
            {
                object objValue = DataSource.Rows[_itemIndex][_valueMember];
                if (objValue != null)
                    _editValue = objValue.ToString();

                if (!string.IsNullOrEmpty(_editValue))
                {
                    _performValueChanging = false;
                    popupContainerEdit.Text = _editValue;
                    _performValueChanging = true;
                }
            }

            popupContainerEdit.DeselectAll();
            popupContainerEdit.ClosePopup();

            // && binds tighter than ||, and ValueChanged is read first and always, so its snapshot
            // updates even when the second clause decides. That second clause covers typed text
            // that is still pending while the indices are unchanged.
            if (ValueChanged || _performValueChanging && !string.IsNullOrEmpty(popupContainerEdit.Text))
            {
                _performValueChanging = false;
                ResetFilter();
            }
        }

        /// <summary>
        /// Commit of typed text used by Return and Ctrl+Tab. An exact match whose value differs
        /// from EditValue is passed to OnGridClicked, which raises the change event. Otherwise the
        /// popup closes and EditValueChanged fires when ValueChanged or the pending text calls for
        /// it.
        /// </summary>
        public void OnValueSelectedByTyping(string value)
        {
            if (m_bDisposed)
            {
                throw new ObjectDisposedException("SmartLookup");
            }

            if (_selectValue) return;
            _selectValue = true;

            if (DataHelper.DataSourceIsEmpty(this.DataSource))
                _itemIndex = -1;
            else if (!Value.Equals(_editValue))
                _itemIndex = this.LoadType != LoadTableType.AllDataAtOnce ? this.DataSource.FindItemExaclty(value) : this.DataSource.FindItemExaclty(value);

            if (_itemIndex != -1)
            {
                if (!Value.Equals(_editValue))
                {
                    // OnGridClicked commits the grid's focused row handle, not the index found
                    // above.
                    OnGridClicked(0);
                    return;
                }
            }

            popupContainerEdit.DeselectAll();
            popupContainerEdit.ClosePopup();

            if (ValueChanged || _performValueChanging && !string.IsNullOrEmpty(popupContainerEdit.Text))
            {
                RaiseValueChangedEvent();
                _performValueChanging = false;
                ResetFilter();
            }
        }

        /// <summary>
        /// Check for validation the value that has been typed in the Text editor.
        /// <para>
        /// This method will be used instead of OnValueChangedByTyping and OnValueChangedByLeave.
        /// </para>
        /// </summary>
        public void OnValueUpdated()
        {
            if (m_bDisposed)
            {
                throw new ObjectDisposedException("SmartLookup");
            }

            // Tab path, which raises no change event; RowEditValue's setter resynchronises the
            // snapshot indices. Outside AllDataAtOnce, typed text is checked by loading exact
            // matches into the table, and a selected value is committed from the focused grid row
            // when touched. In AllDataAtOnce, the exact row in the loaded table supplies
            // RowEditValue.
            if (LoadType != LoadTableType.AllDataAtOnce)
            {
                // A closed popup, or one showing the main list, means the text is treated as typed
                // whatever the flag said before.
                if (popupContainerEdit.IsPopupOpen == false || popupContainerEdit.IsPopupOpen && PopupState == PopupControlState.DisplayAssociation)
                    _selectValue = false;

                if (!_selectValue)
                {
                    #region MatchingRows at User's typing OR Paste...

                    Entities.Data.DataSourceObject dataSourceInGrid = smartGrid.Properties.DataSource == null || smartGrid.Properties.DataSource.DataSource == null ? null : smartGrid.Properties.DataSource.DataSource;
                    if (dataSourceInGrid == null) return;

                    string stringValue = Value;
                    bool rowEditValueExisted = false;

                    // A null result abandons the check; an empty table means there is no exact
                    // match.
                    DataTable exactlyTable = DataHelper.GetExistedFieldDataTable(stringValue, dataSourceInGrid);
                    if (exactlyTable == null) return;

                    if (exactlyTable.Rows != null && exactlyTable.Rows.Count > 0)
                    {
                        AssignDataTable(exactlyTable, dataSourceInGrid, DataSource);
                        rowEditValueExisted = true;
                    }

                    _isDisplayingDuplication = false;

                    if (!rowEditValueExisted)
                    {
                        // No exact match clears the row values and resets both indices to -1.
                        RowEditValue = null;
                        return;
                    }

                    // Row values are refreshed from the first loaded row when the text differs
                    // from EditValue or none are stored. Example: EditValue 'A1' and text 'A2'
                    // with an exact match makes RowEditValue row 0 of the table just assigned.
                    bool isInvalidRows = String.Equals(Value, _editValue, StringComparison.Ordinal) == false || RowEditValue == null || RowEditValue.Count == 0;
                    if (isInvalidRows)
                    {
                        RowEditValue = GetRowValue(0);
                        return;
                    }

                    #endregion
                }
                else
                {
                    // Validate edit value when leave control.
                    if (this._isTouched && !DataHelper.DataSourceIsEmpty(this.DataSource))
                    {
                        this.OnGridClicked(smartGrid.Properties.View.FocusedRowHandle);
                    }

                    return;
                }
            }
            else
            {
                if (popupContainerEdit.IsPopupOpen == false || popupContainerEdit.IsPopupOpen && PopupState == PopupControlState.DisplayAssociation)
                    _selectValue = false;

                if (!_selectValue && !DataHelper.DataSourceIsEmpty(DataSource))
                {
                    #region AllDataAtOnce when typing...
                    // The exact search covers the whole loaded table, since nothing is queried in
                    // this mode.
                    int rowIndex = DataSource.FindItemExaclty(Value);

                    if (rowIndex < 0)
                    {
                        this.RowEditValue = null;
                        return;
                    }

                    bool isInvalidRows = !string.Equals(Value, _editValue, StringComparison.Ordinal) || RowEditValue == null || RowEditValue.Count == 0;
                    if (isInvalidRows)
                    {
                        RowEditValue = GetRowValue(rowIndex);
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Determined that there're any rows at DDTable with the <see cref="ItemIndex" /> of this object.
        /// </summary>
        /// <returns>True if there're any object at DDTable, otherwise False</returns>
        private bool CheckValueForDuplication(int itemIndex)
        {
            // This overload always opens the duplicate view when a duplicate is found.
            return CheckValueForDuplication(itemIndex, true);
        }

        /// <summary>
        /// Determined that there're any rows at DDTable with the <see cref="ItemIndex" /> of this object.
        /// </summary>
        /// <returns>True if there're any object at DDTable, otherwise False</returns>
        private bool CheckValueForDuplication(int itemIndex, bool openDuplicationStorage)
        {
            // The switch happens only from the main list. While duplicates are already shown it
            // returns false, so choosing a row there commits it.
            if (PopupState != PopupControlState.DisplayDuplication && Properties.ValidateDuplication(itemIndex))
            {
                if (openDuplicationStorage)
                {
                    _isDisplayingDuplication = true;
                    _selectValue = true;
                    // Changing the state raises PopupStateChanged, which turns the text red and
                    // sets the multiple-rows tooltip.
                    PopupState = PopupControlState.DisplayDuplication;
                    smartGrid.Properties.DataSource = Properties.DuplicateDataSource;
                    smartGrid.Properties.ApplyFilter(_valueMember, this.Value, true);
                    // With _selectValue true and the duplicate state set, the focus target is
                    // _duplicateIndex.
                    smartGrid.Properties.GoToIndex(GetFocusedRowHanlde());
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Loads up to _PrefixMatchMax rows matching the typed text on the index field into the
        /// active table and filters the grid to them. Returns true only when rows came back. Blank
        /// text, text not valid for the column's type, a provider other than ODBC, an empty result
        /// or an exception all give false. The connection is closed and the cursor restored in
        /// every case.
        /// </summary>
        private bool AssignPrefixMatchRows(string likeValue, DataSourceObject dataSourceObject)
        {
            bool isRowEditValueReady = false;

            #region MatchingRows at First Processing... UOT-217

            if (string.IsNullOrEmpty(likeValue.Trim()))
                return isRowEditValueReady;

            {
                //The Cursor will be changed here, if it has not changed. The Cursor is just returned in smartlook only.
                Control parentToResetCursor = null;
                // The wait cursor goes on the sixth ancestor, and only when the control is nested
                // that deep; with shallower nesting no wait cursor is shown.
                if (this.Parent != null && this.Parent.Parent != null && this.Parent.Parent.Parent != null && this.Parent.Parent.Parent.Parent != null && this.Parent.Parent.Parent.Parent.Parent != null && this.Parent.Parent.Parent.Parent.Parent.Parent != null)
                    parentToResetCursor = this.Parent.Parent.Parent.Parent.Parent.Parent;

                // Cursors.No is a marker for 'cursor not changed', checked in finally before
                // restoring.
                Cursor cursorOnEntering = Cursors.No;
                if (parentToResetCursor != null)
                {
                    cursorOnEntering = parentToResetCursor.Cursor;
                    parentToResetCursor.Cursor = Cursors.WaitCursor;
                }

                Data.DataProvider dataProvider = null;

                try
                {
                    dataSourceObject.Connect();

                    TableObject tableObject = dataSourceObject.ActiveTable;

                    Data.Query.QueryBuilder queryBuilder = DataHelper.CreateQueryBuilder(dataSourceObject);
                    Type columnType = DataHelper.DbTypeToType(queryBuilder.GetColumnDataType(dataSourceObject.Connection.CoreConnection, ref tableObject, tableObject.IndexField));
                    // Returning here still passes through finally, so the connection is closed and
                    // the cursor restored.
                    if (!DataHelper.ValidateDataType(likeValue, columnType)) return isRowEditValueReady;

                    string queryString = queryBuilder.BuildSelectTopMatchedQuery(dataSourceObject.ActiveTableName, false, _PrefixMatchMax, null,
                        dataSourceObject.ActiveTable.IndexField, columnType, likeValue, new[] { dataSourceObject.ActiveTable.IndexField }, false);

                    // Only an ODBC source gets a provider; any other type leaves it null and
                    // nothing is loaded.
                    if (dataSourceObject.Type == DataProviderType.Odbc)
                        dataProvider = Data.OdbcDataProvider.Instance();

                    if (dataProvider != null)
                    {
                        DataSet dataSet = dataProvider.ExecuteDataSet(dataSourceObject.Connection, queryString, new[] { dataSourceObject.ActiveTableName });
                        AssignDataTable(dataSet.Tables[dataSourceObject.ActiveTableName], dataSourceObject, dataSourceObject.ActiveTable);

                        // Back to the main-list state, which through PopupStateChanged also
                        // restores the normal text color and clears the tooltip.
                        PopupState = PopupControlState.DisplayAssociation;
                        int rowIndex = DataSource.FindItemStartsWith(likeValue);
                        if (dataSet != null && dataSet.Tables[dataSourceObject.ActiveTableName].Rows != null && dataSet.Tables[dataSourceObject.ActiveTableName].Rows.Count > 0)
                        {
                            _isDisplayingDuplication = false;

                            _selectValue = true;
                            smartGrid.Properties.ApplyFilter(_valueMember, likeValue);
                            isRowEditValueReady = true;
                        }

                        // When FindItemStartsWith found a row in the newly assigned table, the
                        // grid's first row is focused.
                        if (rowIndex != -1)
                        {
                            smartGrid.Properties.View.FocusedRowHandle = 0;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Errors are shown to the user and logged, and the method then returns false.
                    EclipseMessageBox.ShowError(exception.Message);
                    LogManager.GetInstance().Log(this, exception);
                }
                finally
                {
                    dataSourceObject.Disconnect();

                    if (parentToResetCursor != null && cursorOnEntering != Cursors.No)
                        parentToResetCursor.Cursor = cursorOnEntering;
                }
            }
            #endregion

            return isRowEditValueReady;
        }

        /// <summary>
        /// Assigns the loaded table to the data source object and the active table, and refreshes the lookup's data sources.
        /// </summary>
        /// <remarks>dataset.table.columns</remarks>
        /// <param name="table"></param>
        /// <param name="dataSourceObject"></param>
        /// <param name="tableObject"></param>
        private void AssignDataTable(DataTable table, Entities.Data.DataSourceObject dataSourceObject, TableObject tableObject)
        {
            // RequireSearchEngine is cleared while Data is assigned, so its original value is
            // captured here and passed to GenerateDuplicationStorage instead.
            bool temporaryHoldUseSearchEngine = tableObject.RequireSearchEngine;

            dataSourceObject.ValidateTableName(table.TableName);
            tableObject.ValidateFieldNames(tableObject.WorkingFields, table.Columns);

            //Set Data as basic requirement and then, remove binary fields and/or create duplication storage if needed.
            tableObject.RequireSearchEngine = false;
            tableObject.Data = table;
            tableObject.RemoveBinaryFields();
            dataSourceObject.GenerateDuplicationStorage(tableObject, temporaryHoldUseSearchEngine);

            // Both members become the index field, so after a query the value and display show the
            // same column.
            DisplayMember = dataSourceObject.ActiveTable.IndexField;
            ValueMember = dataSourceObject.ActiveTable.IndexField;

            this.Properties.AssignDataSources(dataSourceObject.ActiveTable, dataSourceObject.GetDuplicationStorage(dataSourceObject.ActiveTable));
        }
        #endregion

        #region SmartLookup events

        /// <summary>
        /// We call the same method here event with row selected by double click.
        /// </summary>
        private void smartGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Key char 13 is Enter; Enter inside the grid commits the focused row the same way a
            // click does.
            if (Convert.ToInt16(e.KeyChar) == 13)
            {
                _selectValue = true;
                OnGridClicked(smartGrid.Properties.View.FocusedRowHandle);
            }
        }

        /// <summary>
        /// Determine the row was selected by a click at a verify.
        /// </summary>
        private void smartGrid_RowClick(object sender, RowClickEventArgs e)
        {
            // Only left clicks commit a row.
            if (e.Button == MouseButtons.Left)
            {
                _selectValue = true;
                this.OnGridClicked(e.RowHandle);
            }
        }

        /// <summary>
        /// Runs before the popup opens. On a disabled control the popup is always cancelled.
        /// Outside AllDataAtOnce it is cancelled unless code has just loaded matching rows and set
        /// _allowShowPopupForMatchingRows. In AllDataAtOnce the scrollbar visibility is refreshed
        /// and manual row selection is enabled; CloseUp turns that off again.
        /// </summary>
        private void popupContainerEdit_QueryPopUp(object sender, CancelEventArgs e)
        {
            if (!Enabled)
            {
                e.Cancel = true;
                return;
            }

            if (LoadType != LoadTableType.AllDataAtOnce)
            {
                if (!_allowShowPopupForMatchingRows)
                {
                    e.Cancel = true;
                    return;
                }
            }
            else
            {
                smartGrid.Properties.AskForVerticalScrollVisibility();
                smartGrid.Properties.CanSelectValueManually = true;
            }
        }

        private void popupContainerEdit_Popup(object sender, EventArgs e)
        {
        }

        private void popupContainerEdit_CloseUp(object sender, CloseUpEventArgs e)
        {
            // Closing the popup while it shows duplicates returns it to the main list.
            if (PopupState == PopupControlState.DisplayDuplication)
            {
                PopupState = PopupControlState.DisplayAssociation;

                // The swap is skipped when the grid holds an empty table or already shows the main
                // one.
                if (!DataHelper.DataSourceIsEmpty(smartGrid.Properties.DataSource) && smartGrid.Properties.DataSource != Properties.MainDataSource)
                {
                    smartGrid.Properties.DataSource = Properties.MainDataSource;
                }
            }

            // The filter is reset on every close, so the next open shows all rows.
            ResetFilter();
            smartGrid.Properties.CanSelectValueManually = false;
        }

        private void popupContainerEdit_Properties_MouseEnter(object sender, EventArgs e)
        {
            if (MouseEnterEvent != null)
            {
                MouseEnterEvent(sender, e);
            }
        }

        private void popupContainerEdit_Properties_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Exceptions thrown by subscribers are caught here and go no further.
            try
            {
                if (MouseClickEvent != null)
                {
                    MouseClickEvent(sender, e);
                }
            }
            catch (Exception exception)
            {
                string message = exception.Message;
                string stackTrace = exception.StackTrace;
            }
        }

        private void popupContainerEdit_Properties_Enter(object sender, EventArgs e)
        {
            if (EnterEvent != null)
            {
                EnterEvent(sender, e);
            }
        }

        private void popupContainerEdit_Properties_Leave(object sender, EventArgs e)
        {
            // Commits typed text and then forwards the event. In MatchingRows the loaded table and
            // the row values are then emptied, so the next visit needs a fresh query.
            _isFocus = false;

            OnValueChangedByLeave(this.Value);
            if (LeaveEvent != null)
            {
                LeaveEvent(sender, e);
            }

            if (this.LoadType == LoadTableType.MatchingRows && this.DataSource != null)
            {
                // RM-474: we need to rollback DataSource
                this.DataSource.SetData(null);
                this.RowEditValue.Clear();
            }

        }

        /// <summary>
        /// Every character typed arms the popup and marks the following text change as the user's.
        /// </summary>
        private void popupContainerEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            _needToOpenPopup = true;
            _performValueChanging = true;
        }

        /// <summary>
        /// Shows the main list with the row for the current value focused. ProcessCmdKey also calls
        /// this directly with null arguments, so the arguments mustn't be used here.
        /// </summary>
        private void popupContainerEdit_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            _isDisplayingDuplication = false;
            smartGrid.Properties.DataSource = Properties.MainDataSource;
            smartGrid.Properties.GoToIndex(GetFocusedRowHanlde());
        }

        private void popupContainerEdit_TextChanged(object sender, EventArgs e)
        {
            if (m_bDisposed)
            {
                return;
            }

            // Outside AllDataAtOnce with the popup closed, text is only marked as typed, and
            // filtering waits for Return or Ctrl+Tab.
            if (LoadType != LoadTableType.AllDataAtOnce && popupContainerEdit.IsPopupOpen == false)
            {
                _selectValue = false;
                return;
            }

            _isDisplayingDuplication = false;
            PopupState = PopupControlState.DisplayAssociation;
            // With _isDisplayingDuplication cleared, the getter yields the main table, or outside
            // AllDataAtOnce the grid's own source when no main table is assigned.
            smartGrid.Properties.DataSource = DataSource;

            // A change written by code only resets the flag and skips filtering.
            if (!_performValueChanging)
            {
                _performValueChanging = true;
                return;
            }

            _selectValue = false;

            if (DataHelper.DataSourceIsEmpty(DataSource)) return;

            {
                // The prefix search and the grid filter both use the full current text, so each
                // key press narrows the list again.
                int rowIndex = DataSource.FindItemStartsWith(Value); // Auto completed feature.
                smartGrid.Properties.ApplyFilter(_valueMember, this.Value);

                // No row starting with the text turns it red and closes the list.
                if (rowIndex == -1)
                {
                    ForeColor = Color.Red;

                    popupContainerEdit.ClosePopup();
                    return;
                }

                Skin sk = CommonSkins.GetSkin(LookAndFeel);
                ForeColor = sk.Colors["WindowText"];

                // The filtered list shows only matches, so its first row is focused.
                smartGrid.Properties.View.FocusedRowHandle = 0;

                // The popup opens only when a key press armed it, so text written by code won't
                // pop the list open.
                if (_needToOpenPopup && !popupContainerEdit.IsPopupOpen)
                {
                    popupContainerEdit.ShowPopup();
                    popupContainerEdit.Focus();
                }
            }
        }

        private void popupContainerEdit_SizeChanged(object sender, EventArgs e)
        {
            OptimizeLayout();
        }
        #endregion

        #region SmartLookup Load

        private void SmartLookup_Load(object sender, EventArgs e)
        {
            // Overrides the designer's 264x92 popup size with the default 215x150.
            this.popupContainerControl.Size = _popUpDefaultSize;
        }

        #endregion

        #region Overridden Methods

        private void SmartLookup_PopupStateChanged(object sender, EventArgs e)
        {
            if (m_bDisposed) return;
            // The duplicate state shows red text and the multiple-rows tooltip; any other state
            // returns to the skin's text color with no tooltip.
            if (PopupState == PopupControlState.DisplayDuplication)
            {
                ForeColor = Color.Red;
                popupContainerEdit.ToolTip = global::Galtarix.VRS.UI.Common.DatabaseLookup.Properties.Resources.MultipleRowFound;
            }
            else
            {
                Skin sk = CommonSkins.GetSkin(LookAndFeel);
                ForeColor = sk.Colors["WindowText"];
                popupContainerEdit.ToolTip = string.Empty;
            }
        }

        /// <summary>
        /// With selectText, the caret goes to the end of the text with nothing selected. Returns
        /// true whenever the control isn't disposed.
        /// </summary>
        public bool Focus(bool selectText)
        {
            if (m_bDisposed == false)
            {
                this.Focus();
                _isFocus = true;
                if (selectText && string.IsNullOrEmpty(Value) == false)
                {
                    popupContainerEdit.Select(Value.Length, 0);
                }
                return _isFocus;
            }
            return false;
        }

        /// <summary>
        /// Processes a command key.
        /// </summary>
        /// <param name="msg">[in/out]  A Message to process.</param>
        /// <param name="keyData">[in] Key to process.</param>
        /// <returns>
        /// true if it succeeds, false if it fails.
        /// </returns>
        protected override bool ProcessCmdKey(ref Message msg, System.Windows.Forms.Keys keyData)
        {
            // A disposed control lets no key through and returns false.
            if (m_bDisposed)
            {
                return false;
            }

            // Keys are handled only while the inner editor is active. A first pass sets the
            // selection flags from the key, then the switch acts on it.
            if (popupContainerEdit.IsEditorActive)
            {
                // Arrow keys move through the grid, so the value counts as selected.
                if (keyData == System.Windows.Forms.Keys.Up || keyData == System.Windows.Forms.Keys.Down)
                {
                    _selectValue = true;
                    smartGrid.Properties.ForceEnableSelectedRowAppearance = true;
                }
                else if (keyData != System.Windows.Forms.Keys.Return && keyData != System.Windows.Forms.Keys.Tab)
                {
                    // Any key other than an arrow, Return or Tab counts as typing.
                    _isTouched = true;
                    _selectValue = false;
                }
                else if (keyData == System.Windows.Forms.Keys.Return)
                {
                    // Return sets the flags by mode and popup state. A closed popup means the text
                    // is committed as typed. An open popup means the focused grid row is
                    // committed, and in MatchingRows it is also marked touched so that commit
                    // happens.
                    if (LoadType != LoadTableType.AllDataAtOnce && popupContainerEdit.IsPopupOpen == false)
                    {
                        _isTouched = false;
                        _selectValue = false;
                    }
                    else if (LoadType != LoadTableType.AllDataAtOnce && popupContainerEdit.IsPopupOpen == true)
                    {
                        _isTouched = true;
                        _selectValue = true;
                    }
                    else if (LoadType == LoadTableType.AllDataAtOnce && popupContainerEdit.IsPopupOpen == false)
                    {
                        _isTouched = false;
                        _selectValue = false;
                    }
                    else if (LoadType == LoadTableType.AllDataAtOnce && popupContainerEdit.IsPopupOpen == true)
                    {
                        _selectValue = true;
                    }
                }

                switch (keyData)
                {
                    #region OnKeyDown - I hate code style like this, but it's easier to code for updates.

                    // When user presses a key to move, you have it's complexity yourself. not from DevEpress.
                    case System.Windows.Forms.Keys.Down:
                        {
                            // Code for LoadType other than AllDataAtOnce.
                            if (this.LoadType != LoadTableType.AllDataAtOnce)
                            {
                                // Moves the grid one row and counts the move. Without data and an
                                // open popup the key falls through to base handling.
                                if (!DataHelper.DataSourceIsEmpty(this.DataSource) && popupContainerEdit.IsPopupOpen == true)
                                {
                                    this.smartGrid.Properties.View.MoveNext();
                                    this.smartGrid.Properties.ManualRelativeSelectedRowHandle++;
                                    return true;
                                }

                                break;
                            }

                            // In AllDataAtOnce, Down opens the list on the main table when it is
                            // closed, and the key is consumed even when there is no data.
                            if (!DataHelper.DataSourceIsEmpty(DataSource))
                            {
                                if (popupContainerEdit.IsPopupOpen == false)
                                {
                                    popupContainerEdit.ShowPopup();
                                    popupContainerEdit_ButtonClick(null, null);
                                }
                                else
                                {
                                    this.smartGrid.Properties.View.MoveNext();
                                    this.smartGrid.Properties.ManualRelativeSelectedRowHandle++;
                                }
                            }
                            return true;
                        }
                    case System.Windows.Forms.Keys.Up:
                        {
                            // Code for LoadType other than AllDataAtOnce.
                            if (this.LoadType != LoadTableType.AllDataAtOnce)
                            {
                                // Unlike Down, this branch breaks after moving, so base handling
                                // also receives the key.
                                if (!DataHelper.DataSourceIsEmpty(DataSource) && popupContainerEdit.IsPopupOpen == true)
                                {
                                    this.smartGrid.Properties.View.MovePrev();
                                    this.smartGrid.Properties.ManualRelativeSelectedRowHandle--;
                                }
                                break;
                            }

                            if (!DataHelper.DataSourceIsEmpty(DataSource))
                            {
                                if (popupContainerEdit.IsPopupOpen == false)
                                {
                                    popupContainerEdit.ShowPopup();
                                    popupContainerEdit_ButtonClick(null, null);
                                }
                                else
                                {
                                    this.smartGrid.Properties.View.MovePrev();
                                    this.smartGrid.Properties.ManualRelativeSelectedRowHandle--;
                                }
                            }
                            return true;
                        }
                    case System.Windows.Forms.Keys.Return:
                        {
                            // Code for LoadType other than AllDataAtOnce.
                            if (this.LoadType != LoadTableType.AllDataAtOnce)
                            {
                                // Typed text in MatchingRows with the popup closed: exact rows are
                                // loaded, or failing that prefix rows are loaded and shown, then
                                // the text is committed as typed.
                                if (!_selectValue)
                                {
                                    //On Matching-Rows, the data inside grids is of the DataSource will be changed
                                    //According to the User's typing.
                                    DataSourceObject dataSourceInGrid = smartGrid.Properties.DataSource == null || smartGrid.Properties.DataSource.DataSource == null ? null : smartGrid.Properties.DataSource.DataSource;
                                    if (dataSourceInGrid == null) break;

                                    if (popupContainerEdit.IsPopupOpen == false)
                                    {
                                        // Clearing the snapshot makes ValueChanged report a change
                                        // for whatever gets committed next, so EditValueChanged
                                        // fires even if the value equals the last one.
                                        _oldItemIndex = -1;
                                        _oldDuplicateIndex = -1;
                                        _oldEditValue = string.Empty;

                                        #region MatchingRows at User's typing ...

                                        string stringValue = Value;

                                        bool rowEditValueExisted = false;

                                        DataTable exactlyTable = DataHelper.GetExistedFieldDataTable(stringValue, dataSourceInGrid);
                                        if (exactlyTable == null) break;

                                        if (exactlyTable.Rows != null && exactlyTable.Rows.Count > 0)
                                        {
                                            AssignDataTable(exactlyTable, dataSourceInGrid, this.DataSource);
                                            rowEditValueExisted = true;
                                        }

                                        if (!rowEditValueExisted)
                                        {
                                            // When prefix rows are found, the popup is shown with
                                            // a one-time permission and the key consumed, leaving
                                            // the choice to the user.
                                            if (AssignPrefixMatchRows(stringValue, dataSourceInGrid))
                                            {
                                                _allowShowPopupForMatchingRows = true;
                                                popupContainerEdit.ShowPopup();
                                                popupContainerEdit.Focus();
                                                _allowShowPopupForMatchingRows = false;

                                                return true;
                                            }

                                            // With neither exact nor prefix rows, the stored row
                                            // values are emptied before the typed commit.
                                            this.RowEditValue.Clear();
                                        }
                                        #endregion
                                    }

                                    OnValueSelectedByTyping(Value);
                                }
                                else
                                {
                                    // Validate edit value when leave control.
                                    if (this._isTouched && !DataHelper.DataSourceIsEmpty(this.DataSource))
                                    {
                                        this.OnGridClicked(smartGrid.Properties.View.FocusedRowHandle);
                                    }
                                }

                                // If the commit opened the duplicate view, Return is consumed so
                                // the popup stays open for the choice.
                                if (PopupState == PopupControlState.DisplayDuplication)
                                {
                                    return true;
                                }

                                break;
                            }

                            if (!_selectValue)
                            {
                                // With the popup closed, text listed as duplicated opens the
                                // popup. Either way the grid is reset to the main list, focused on
                                // the prefix match for the text.
                                if (!DataHelper.DataSourceIsEmpty(DataSource) && popupContainerEdit.IsPopupOpen == false)
                                {
                                    var rowData = new Dictionary<string, string>(1);
                                    rowData.Add(this.ValueMember, this.Value);

                                    if (this.Properties.DuplicateDataSource != null && this.Properties.DuplicateDataSource.CheckForDuplication(rowData, false))
                                    {
                                        popupContainerEdit.ShowPopup();
                                    }

                                    popupContainerEdit_ButtonClick(null, null);
                                }

                                OnValueSelectedByTyping(Value);
                            }
                            else
                            {
                                // Validate edit value when leave control.
                                if (this._isTouched && !DataHelper.DataSourceIsEmpty(this.DataSource))
                                {
                                    this.OnGridClicked(smartGrid.Properties.View.FocusedRowHandle);
                                }
                            }

                            if (PopupState == PopupControlState.DisplayDuplication)
                            {
                                return true;
                            }

                            break;
                        }
                    case System.Windows.Forms.Keys.Tab:
                        // Tab is validated and then still passed to base handling so focus moves
                        // on.
                        OnValueUpdated();
                        break;
                    case System.Windows.Forms.Keys.F4:
                        // F4 opens the list only in AllDataAtOnce but is consumed in every mode.
                        if (this.LoadType == LoadTableType.AllDataAtOnce)
                        {
                            this.popupContainerEdit.ShowPopup();
                            this.popupContainerEdit.Focus();
                        }
                        return true;
                    // In MatchingRows, Ctrl+Tab and Ctrl+Return run a prefix query on the text
                    // even when an exact match exists. In AllDataAtOnce they do nothing here.
                    case System.Windows.Forms.Keys.Tab | System.Windows.Forms.Keys.Control:
                    case System.Windows.Forms.Keys.Return | System.Windows.Forms.Keys.Control:
                        {
                            // Code for LoadType other than AllDataAtOnce.
                            if (this.LoadType != LoadTableType.AllDataAtOnce)
                            {
                                //On Matching-Rows, the data inside grids is of the DataSource will be changed
                                //According to the User's typing.
                                DataSourceObject dataSourceInGrid = smartGrid.Properties.DataSource == null || smartGrid.Properties.DataSource.DataSource == null ? null : smartGrid.Properties.DataSource.DataSource;

                                if (dataSourceInGrid != null && popupContainerEdit.IsPopupOpen == false)
                                {
                                    #region MatchingRows at User's typing & delete...

                                    if (AssignPrefixMatchRows(Value, dataSourceInGrid))
                                    {
                                        _allowShowPopupForMatchingRows = true;
                                        popupContainerEdit.ShowPopup();
                                        popupContainerEdit.Focus();
                                        _allowShowPopupForMatchingRows = false;

                                        return true;
                                    }

                                    #endregion

                                    // With no prefix rows, the text is committed as typed.
                                    OnValueSelectedByTyping(Value);
                                }
                            }
                        }
                        break;
                        #endregion
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Runs once. Events are detached first so handlers don't run against children being
        /// disposed. The disposed flag is set last because the DataSource getter and setter used
        /// here throw once it is set.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_bDisposed) return;

            this.UnRegisterEvents();

            if (disposing)
            {
                if (!DataHelper.DataSourceIsEmpty(DataSource))
                {
                    // Assigning null hides the popup and detaches the grid's table.
                    DataSource = null;
                }

                if (_rowEditValue != null)
                {
                    _rowEditValue.Clear();
                }

                _rowEditValue = null;

                if (components != null)
                {
                    components.Dispose();
                }

                if (smartGrid != null)
                    smartGrid.Dispose();
                smartGrid = null;

                if (_properties != null)
                    _properties.Dispose();
                _properties = null;

                if (popupContainerEdit != null)
                    popupContainerEdit.Dispose();
                popupContainerEdit = null;

                if (popupContainerControl != null)
                    popupContainerControl.Dispose();
                popupContainerControl = null;
            }

            base.Dispose(disposing);

            m_bDisposed = true;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Designer-built layout. The editor fills the control with a single combo button, which
        /// the DataSource setter reaches as Buttons[0], and its popup hosts the grid.
        /// </summary>
        private void InitializeComponent()
        {
            this.popupContainerEdit = new PopupContainerEdit();
            this.popupContainerControl = new PopupContainerControl();
            this.smartGrid = new SmartGrid();
            ((ISupportInitialize)(this.popupContainerEdit.Properties)).BeginInit();
            ((ISupportInitialize)(this.popupContainerControl)).BeginInit();
            this.popupContainerControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // popupContainerEdit
            // 
            this.popupContainerEdit.Dock = DockStyle.Fill;
            this.popupContainerEdit.Location = new Point(0, 0);
            this.popupContainerEdit.Name = "popupContainerEdit";
            this.popupContainerEdit.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.popupContainerEdit.Properties.PopupControl = this.popupContainerControl;
            this.popupContainerEdit.Properties.TextEditStyle = TextEditStyles.Standard;
            this.popupContainerEdit.Size = new Size(264, 20);
            this.popupContainerEdit.TabIndex = 3;
            // 
            // popupContainerControl
            // 
            this.popupContainerControl.Controls.Add(this.smartGrid);
            this.popupContainerControl.Location = new Point(3, 26);
            this.popupContainerControl.Name = "popupContainerControl";
            this.popupContainerControl.Size = new Size(264, 92);
            this.popupContainerControl.TabIndex = 4;
            // 
            // smartGrid
            // 
            this.smartGrid.BorderStyle = BorderStyles.NoBorder;
            this.smartGrid.Dock = DockStyle.Fill;
            this.smartGrid.Editable = false;
            this.smartGrid.EnableAppearanceFocusedCell = false;
            this.smartGrid.EnableAppearanceFocusedRow = false;
            this.smartGrid.EnableAppearanceHideSelection = false;
            this.smartGrid.FocusRectStyle = DrawFocusRectStyle.None;
            this.smartGrid.Location = new Point(0, 0);
            this.smartGrid.Name = "smartGrid";
            this.smartGrid.ShowHorizontalLines = false;
            this.smartGrid.Size = new Size(264, 92);
            this.smartGrid.TabIndex = 0;
            // 
            // SmartLookup
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.popupContainerControl);
            this.Controls.Add(this.popupContainerEdit);
            this.Name = "SmartLookup";
            this.Size = new Size(264, 20);
            this.Load += new EventHandler(this.SmartLookup_Load);
            ((ISupportInitialize)(this.popupContainerEdit.Properties)).EndInit();
            ((ISupportInitialize)(this.popupContainerControl)).EndInit();
            this.popupContainerControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Which list the popup shows: the main list, or the rows that share the chosen value.
        /// </summary>
        public enum PopupControlState
        {
            DisplayAssociation = 0,
            DisplayDuplication = 1,
        }
    }
}
