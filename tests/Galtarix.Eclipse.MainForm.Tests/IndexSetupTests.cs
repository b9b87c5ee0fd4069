/*
 * Drives the main window's index set-up as a user would: ribbon commands through
 * RibbonCommandTests, ribbon editors and pop-ups reached through the form, and the index pane's
 * value boxes, each found by its field's Guid in Tag. The window is a shared fixture and
 * JobsManager a singleton, so each test opens its own job and batch and makes its own fields
 * first. Every UI step is followed by RibbonCommandTests.Settle before anything is checked. The
 * count of m_window.Dialogs shows whether a message was shown along the way.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid;
using Galtarix.Eclipse.CommonException;
using Galtarix.Eclipse.EclipseStorage.Metadata;
using Galtarix.Eclipse.EclipseTools;
using Galtarix.Eclipse.GeneralUI;
using Galtarix.Eclipse.GeneralUI.Dialog_boxes;
using Galtarix.Eclipse.JobsManagement;
using Galtarix.VRS.UI.Common.DatabaseLookup.Entities.Data;
using Galtarix.VRS.UI.Common.DatabaseLookup.Tests;
using Xunit;

// Defining index fields in the ribbon and keying them in the index pane.
[Collection("MainWindow")]
public class IndexSetupTests
{
	readonly MainWindow m_window;
	/// <summary>
	/// Built over the same window, it lends its ribbon click helpers and job-with-batch set-up.
	/// </summary>
	readonly RibbonCommandTests m_commands;
	static JobsManager Jobs => JobsManager.GetInstance();
	IRibbonForm Form => m_window.Form;

	public IndexSetupTests(MainWindow window)
	{
		m_window = window;
		m_commands = new RibbonCommandTests(window);
	}

	/// <summary>A new field of the open job, of the type, labelled.</summary>
	void NewField(string label, IndexFieldInfo.Type type)
	{
		// The ribbon click makes the new field current, so the label and type set next apply to
		// it.
		m_commands.Click(EclipseRibbonItemID.IndexSetupNewIndexField);
		Jobs.SetCurrentIndexFieldLabel(label);
		Jobs.SetCurrentIndexFieldType(type);
		RibbonCommandTests.Settle();
	}

	/// <summary>The index pane's value box of the field.</summary>
	Control Box(Guid field) =>
		((KeyFromImageUI)RibbonCommandTests.Find(m_window.Form, "keyFromImageViewer")).FieldsPanel.Controls.Cast<Control>().Single(c => field.Equals(c.Tag));

	[Fact]
	public void AFormatTypedInTheRibbonIsTakenWholeWhenReturnEndsTheEdit()
	{
		m_commands.OpenJobWithBatch();
		NewField("Number", IndexFieldInfo.Type.SingleLine);
		Form.SetSelectedRibbonTab(EclipseRibbonTabID.tabIndexSetup);
		RibbonCommandTests.Settle();
		BarEditItem item = (BarEditItem)Form.GetRibbonItem(EclipseRibbonItemID.BarEditItemIndexFieldFormat);
		// Of the editor item's links, the one with a visible active editor is the box the user
		// types in; the text goes to its inner TextBox.
		TextBox box = item.Links.OfType<BarEditItemLink>().First(l => l.ActiveEditor != null && l.ActiveEditor.Visible).ActiveEditor.Controls.OfType<TextBox>().Single();
		int dialogs = m_window.Dialogs.Count;
		// The user types 9(4) key by key; "9(" on the way is no format and no one's business yet.
		foreach (string typed in new[] { "9", "9(", "9(4", "9(4)" })
		{
			box.Text = typed;
			RibbonCommandTests.Settle();
		}
		Assert.Equal(dialogs, m_window.Dialogs.Count);
		Assert.Equal("", Jobs.CurrentIndexField.Format);
		// Return, handed in through OnPreviewKeyDown as the box would receive it, ends the edit
		// and stores the whole text.
		typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new PreviewKeyDownEventArgs(Keys.Return) });
		RibbonCommandTests.Settle();
		Assert.Equal("9(4)", Jobs.CurrentIndexField.Format);
		Assert.Equal(dialogs, m_window.Dialogs.Count);
	}

	[Fact]
	public void ChoiceValuesEnteredInTheDropDownAreTheFieldsValuesAndItsOnlyChoicesInThePane()
	{
		m_commands.OpenJobWithBatch();
		Jobs.NewDocument();
		NewField("Number", IndexFieldInfo.Type.SingleLine);
		Guid number = Jobs.CurrentIndexField.Id;
		NewField("Kind", IndexFieldInfo.Type.ChoiceList);
		Assert.True(Form.IsVisible(EclipseRibbonTabGroupID.groupIndexSetup_DefineIndexFields));
		PopupControlContainer popup = (PopupControlContainer)Form.GetControl(EclipseControlID.popupControlContainerChoiceDefaultItems);
		popup.ShowPopup(Point.Empty);
		// The user keys two rows into the grid and closes the drop-down.
		DataTable rows = (DataTable)popup.Controls.OfType<GridControl>().Single().DataSource;
		// The grid's rows hold a value column and a description column, and any rows already there
		// are cleared first.
		rows.Rows.Clear();
		rows.Rows.Add("Invoice", "Invoice document");
		rows.Rows.Add("Credit", "");
		popup.HidePopup();
		RibbonCommandTests.Settle();
		// Each row is stored as value;description, or as the value alone when the description is
		// empty.
		Assert.Equal(new[] { "Invoice;Invoice document", "Credit" }, Jobs.CurrentIndexField.AvailableValues);

		// The pane shows the new type and values at once.
		Assert.IsType<TextBox>(Box(number));
		// The choice list in the pane shows only the values, not the descriptions.
		Assert.Equal(new object[] { "Invoice", "Credit" }, ((ComboBox)Box(Jobs.CurrentIndexField.Id)).Items.Cast<object>());
	}

	[Fact]
	public void TypeSetupOpensALookupsDataSourceAndTheDefaultMenuListsItsColumns()
	{
		m_commands.OpenJobWithBatch();
		NewField("Code", IndexFieldInfo.Type.DatabaseLookup);
		// The dialog shown for a lookup field is cancelled, so the data source is set directly on
		// the field afterwards.
		Assert.Equal(nameof(DatabaseLookupSetupDialog), m_commands.ClickAnswering(EclipseRibbonItemID.IndexSetupTypeSetup, dialog => dialog.DialogResult = DialogResult.Cancel));
		DataSourceObject dataSource = new DataSourceObject(DataSourceType.Odbc);
		dataSource.AddTable(new TableObject("customers", "code", "name", new System.Collections.Generic.List<string> { "code", "name", "city" }));
		dataSource.ActiveTableName = "customers";
		Jobs.CurrentIndexField.DataSource = dataSource;
		NewField("City", IndexFieldInfo.Type.SingleLine);
		Assert.False(Form.IsEnable(EclipseRibbonItemID.IndexSetupTypeSetup));

		BarSubItem odbc = (BarSubItem)Form.GetRibbonItem(EclipseRibbonItemID.IndexSetupDefaultOdbc);
		((EventHandler)typeof(BarLinkContainerItem).GetField("Popup", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(odbc))(odbc, EventArgs.Empty);
		Assert.Equal(new[] { "code", "name", "city" }, odbc.ItemLinks.Cast<BarItemLink>().Select(link => link.Item.Caption));
		odbc.ItemLinks.Cast<BarItemLink>().Single(link => link.Item.Caption == "city").Item.PerformClick();
		// Picking a column writes a tag of the source type and column into the current field's
		// Default.
		Assert.Equal("{Odbc:city}", Jobs.CurrentIndexField.Default);
	}

	[Fact]
	public void TheIndexPaneKeepsAValueOnReturnAndShowsTheOtherFieldsNewValuesAtOnce()
	{
		m_commands.OpenJobWithBatch();
		NewField("Invoice", IndexFieldInfo.Type.SingleLine);
		Guid invoice = Jobs.CurrentIndexField.Id;
		NewField("Customer", IndexFieldInfo.Type.SingleLine);
		Guid customer = Jobs.CurrentIndexField.Id;
		Jobs.NewDocument();
		RibbonCommandTests.Settle();

		TextBox box = (TextBox)Box(invoice);
		box.Focus();
		RibbonCommandTests.Settle();
		box.Text = "4711";
		typeof(Control).GetMethod("OnPreviewKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new PreviewKeyDownEventArgs(Keys.Return) });
		Assert.Equal("4711", Jobs.CurrentDocument.GetIndexValueData(invoice).Value);
		// A value that another field's entry brings (as a database look-up does) shows at once.
		Jobs.SetIndexValue(customer, "C100", 100, true);
		RibbonCommandTests.Settle();
		Assert.Equal("C100", Box(customer).Text);
		// Each label stands beside its box, the last one too.
		Control last = Box(customer);
		// Row 1, column 0 of the fields panel holds the second field's label. The range requires
		// its top to lie no more than one label height above the box and no lower than the box's
		// bottom, so label and box overlap vertically.
		Control label = ((KeyFromImageUI)RibbonCommandTests.Find(m_window.Form, "keyFromImageViewer")).FieldsPanel.GetControlFromPosition(0, 1);
		Assert.InRange(label.Top, last.Top - label.Height, last.Bottom);
	}

	/// <summary>A key pressed in the control, as the message loop hands it on.</summary>
	static void Press(Control control, Keys key)
	{
		// Reading control.Handle creates the window handle if there is none yet, so the message
		// has a target.
		Message message = Message.Create(control.Handle, 0x100, (IntPtr)key, IntPtr.Zero);
		// PreProcessControlMessage runs the pre-processing that dialog keys such as Tab and Return
		// pass through before the control's own key handling.
		control.PreProcessControlMessage(ref message);
		RibbonCommandTests.Settle();
	}

	[DatabaseFact]
	public void TheLookupSetUpSetsWhetherTheWholeTableOrTheMatchingRowsAreLoaded()
	{
		m_commands.OpenJobWithBatch();
		NewField("Code", IndexFieldInfo.Type.DatabaseLookup);
		DataSourceObject dataSource = new DataSourceObject(DataSourceType.Odbc);
		// The data source points at the DSN that DatabaseFactAttribute names.
		dataSource.Connection.AddProperty("dsn", DatabaseFactAttribute.Dsn);
		dataSource.Connection.AddProperty("uid", "lookup");
		dataSource.Connection.AddProperty("pwd", "lookup");
		dataSource.AddTable(new TableObject("public.customers", "code", "name", new System.Collections.Generic.List<string> { "code", "name", "city", "credit" }));
		dataSource.ActiveTableName = "public.customers";
		Jobs.CurrentIndexField.DataSource = dataSource;
		Guid code = Jobs.CurrentIndexField.Id;

		m_commands.ClickAnswering(EclipseRibbonItemID.IndexSetupTypeSetup, dialog =>
		{
			// The dialog's controls are searched two levels deep for the combo box offering
			// Matching rows, and then its OK button is clicked.
			dialog.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<ComboBox>().Single(box => box.Items.Contains("Matching rows")).SelectedItem = "Matching rows";
			dialog.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().Single(button => button.Text == "OK").PerformClick();
		});
		Assert.Equal(LoadTableType.MatchingRows, Jobs.CurrentIndexField.LoadType);
		// A code with no row is not found.
		Jobs.NewDocument();
		// IsType over Record.Exception requires exactly EclipseCommonException, whose ErrorCode
		// names the missing row.
		var refused = Assert.IsType<EclipseCommonException>(Record.Exception(() => Jobs.SetIndexValue(code, "C999", 100, true)));
		Assert.Equal((int)IndexingExceptionEnum.DbLookupSetting_NoMatchingRow, refused.ErrorCode);
	}

	[Fact]
	public void TabInTheIndexPaneKeepsTheValueAndMovesToTheNextField()
	{
		m_commands.OpenJobWithBatch();
		NewField("Invoice", IndexFieldInfo.Type.SingleLine);
		Guid invoice = Jobs.CurrentIndexField.Id;
		NewField("Date", IndexFieldInfo.Type.SingleLine);
		// Date is required, and the second Tab below passes over it while it is empty.
		Jobs.SetCurrentIndexFieldRequired(true);
		Guid date = Jobs.CurrentIndexField.Id;
		Jobs.NewDocument();
		RibbonCommandTests.Settle();
		int dialogs = m_window.Dialogs.Count;

		// The pane shows (another test may have left keying from the image off).
		Form.ShowKFIViewer();
		Box(invoice).Focus();
		RibbonCommandTests.Settle();
		Box(invoice).Text = "5101";
		// Tab stores the value as Return does and moves the focus on in field order.
		Press(Box(invoice), Keys.Tab);
		Assert.Equal("5101", Jobs.CurrentDocument.GetIndexValueData(invoice).Value);
		Assert.True(Box(date).Focused);
		// Tab past a required field left empty stores nothing; from the last field to the first.
		Press(Box(date), Keys.Tab);
		Assert.True(Box(invoice).Focused);
		// No dialog was counted, so tabbing past the empty required field raised no message.
		Assert.Equal(dialogs, m_window.Dialogs.Count);
	}

	[Fact]
	public void AValueKeyedInTheFocusedBoxStaysWithItsDocument()
	{
		m_commands.OpenJobWithBatch();
		NewField("Code", IndexFieldInfo.Type.SingleLine);
		Guid code = Jobs.CurrentIndexField.Id;
		NewField("City", IndexFieldInfo.Type.SingleLine);
		Guid city = Jobs.CurrentIndexField.Id;
		Jobs.NewDocument();
		Form.ShowKFIViewer();
		RibbonCommandTests.Settle();
		Box(code).Focus();
		RibbonCommandTests.Settle();
		Box(code).Text = "C999";
		// Return stores C999 in the first document before the new one is made.
		Press(Box(code), Keys.Return);

		m_commands.Click(EclipseRibbonItemID.NewDocument);
		RibbonCommandTests.Settle();
		Assert.Equal("", Box(code).Text);
		// Leaving the box writes nothing into the new document.
		Box(city).Focus();
		RibbonCommandTests.Settle();
		Assert.Null(Jobs.CurrentDocument.GetIndexValueData(code).Value);
	}

	[Fact]
	public void ARefusedValueMarksTheBoxUntilAValidValueIsKeyedBack()
	{
		m_commands.OpenJobWithBatch();
		NewField("Number", IndexFieldInfo.Type.SingleLine);
		Guid number = Jobs.CurrentIndexField.Id;
		Jobs.SetCurrentIndexFieldFormat("9(4)");
		NewField("Code", IndexFieldInfo.Type.SingleLine);
		Jobs.NewDocument();
		Form.ShowKFIViewer();
		RibbonCommandTests.Settle();
		Box(number).Focus();
		RibbonCommandTests.Settle();
		foreach (string text in new[] { "7201", "7201X", "7201" })
		{
			Box(number).Text = text;
			Press(Box(number), Keys.Return);
			// Each Return is judged afresh: 7201 leaves the window colour, 7201X breaks 9(4) and
			// turns the box MistyRose, and keying 7201 back clears the mark.
			Assert.Equal(text == "7201" ? SystemColors.Window : Color.MistyRose, Box(number).BackColor);
		}
		// Tab enters a refused value once, as Return does, though it then leaves the box for Code: one message.
		int dialogs = m_window.Dialogs.Count;
		Box(number).Text = "72X";
		Press(Box(number), Keys.Tab);
		Assert.Equal(dialogs + 1, m_window.Dialogs.Count);
		Assert.Equal(Color.MistyRose, Box(number).BackColor);
	}

	[Fact]
	public void AValueTypedAndNotYetLeftStaysWithItsDocumentAtNewDocument()
	{
		m_commands.OpenJobWithBatch();
		NewField("Code", IndexFieldInfo.Type.SingleLine);
		Guid code = Jobs.CurrentIndexField.Id;
		Jobs.NewDocument();
		Form.ShowKFIViewer();
		RibbonCommandTests.Settle();
		DiskDocument typedFor = Jobs.CurrentDocument;
		Box(code).Focus();
		RibbonCommandTests.Settle();
		// The ribbon click leaves the focus in the box, so it is never left.
		Box(code).Text = "C777";

		// The New Document click stores the typed text in the document it was typed for, before
		// the new document is made and the box cleared.
		m_commands.Click(EclipseRibbonItemID.NewDocument);
		RibbonCommandTests.Settle();
		Assert.Equal("", Box(code).Text);
		Assert.Equal("C777", typedFor.GetIndexValueData(code).Value);
		Assert.Null(Jobs.CurrentDocument.GetIndexValueData(code).Value);

		// The same at Close: the value is saved with the batch.
		Box(code).Focus();
		RibbonCommandTests.Settle();
		Box(code).Text = "C888";
		string batch = Jobs.CurrentBatch.Name;
		// Close takes the pending C888 with the batch; reopening the batch by name reads it back
		// from its last document.
		m_commands.Click(EclipseRibbonItemID.Close);
		Jobs.OpenBatch(batch);
		Assert.Equal("C888", Jobs.CurrentBatch.Documents.Last().GetIndexValueData(code).Value);
	}
}
