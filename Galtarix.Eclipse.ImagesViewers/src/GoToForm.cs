/*
 * A fixed-size modal dialog with two numeric fields, one for a document number and one for a page
 * number. The caller seeds it with SetCurrentDocAndPage, shows it, and then reads the public
 * fields m_Doc and m_Page. OnFormClosing copies the field values into them only when the dialog
 * closes with OK, so after Cancel they still hold the seeded numbers.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Galtarix.Eclipse.ImagesViewers
{
	/// <summary>
	/// Asks for the document and page to go to. After OK, m_Doc and m_Page hold the numbers
	/// entered; a page of 0 means the document alone.
	/// </summary>
	public class GoToForm : Form
	{
		public int m_Doc;
		public int m_Page;

		private readonly NumericUpDown numericDocument = new NumericUpDown();
		private readonly NumericUpDown numericPage = new NumericUpDown();

		public GoToForm()
		{
			Text = "Go To";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(220, 105);

			var labelDocument = new Label {Text = "Document:", Location = new Point(10, 14), AutoSize = true};
			var labelPage = new Label {Text = "Page:", Location = new Point(10, 44), AutoSize = true};
			numericDocument.SetBounds(100, 10, 110, 20);
			numericPage.SetBounds(100, 40, 110, 20);
			// NumericUpDown's default Maximum is 100, so it is raised here; the Minimum stays at
			// 0. Because the maximum is int.MaxValue, the casts back to int in OnFormClosing
			// cannot overflow.
			numericDocument.Maximum = numericPage.Maximum = int.MaxValue;
			var buttonOK = new Button {Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(54, 72, 75, 25)};
			var buttonCancel = new Button {Text = "Cancel", DialogResult = DialogResult.Cancel, Bounds = new Rectangle(135, 72, 75, 25)};
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] {labelDocument, numericDocument, labelPage, numericPage, buttonOK, buttonCancel});
		}

		public void SetCurrentDocAndPage(int nDocument, int nPage)
		{
			m_Doc = nDocument;
			m_Page = nPage;
			// Clamped because assigning a value below Minimum throws ArgumentOutOfRangeException.
			// m_Doc keeps the unclamped number: a seed of -1 shows 0 in the field, but m_Doc stays
			// -1 unless OK is pressed.
			numericDocument.Value = Math.Max(nDocument, 0);
			numericPage.Value = Math.Max(nPage, 0);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// The OK button's DialogResult is set before the form closes; Cancel, Escape or the
			// close box leave m_Doc and m_Page as they were seeded.
			if (DialogResult == DialogResult.OK)
			{
				m_Doc = (int) numericDocument.Value;
				m_Page = (int) numericPage.Value;
			}

			base.OnFormClosing(e);
		}
	}
}
