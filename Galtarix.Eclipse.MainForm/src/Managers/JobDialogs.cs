/*
 * Builds small modal dialogs in code on one shared frame. CreateDialog makes a fixed-size form
 * with OK and Cancel buttons. Each public method adds its own input control, shows the form
 * modally over the owner, reads the control after the form closes and disposes the form through
 * using.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galtarix.VRS.UI.Common.Tools;

namespace Galtarix.Eclipse.MainForm
{
    /// <summary>
    /// The small dialogs of the job commands: a name to type (new job, save as, rename), a name
    /// to pick (open job, delete job template), a yes/no question. Each returns null (false) when
    /// cancelled; AskName also for a blank name, unless blank lets it through as "" for a storage
    /// that checks the name itself.
    /// </summary>
    internal static class JobDialogs
    {
        public const string NameBoxName = "textBoxName";
        public const string ListName = "listNames";
        public const string TemplateBoxName = "comboBoxTemplate";
        public const string NoTemplate = "(none)";

        public static string AskName(IWin32Window owner, string title, string name, bool blank = false)
        {
            using (Form dialog = CreateDialog(title))
            {
                TextBox box = new TextBox { Name = NameBoxName, Text = name, Dock = DockStyle.Top };
                dialog.Controls.Add(box);
                // The text is trimmed before it is returned, so "  Job1 " gives "Job1". With blank
                // false, "   " gives null; with blank true it gives "".
                return dialog.ShowDialog(owner) == DialogResult.OK && (blank || box.Text.Trim().Length > 0) ? box.Text.Trim() : null;
            }
        }

        public static string PickName(IWin32Window owner, string title, IEnumerable<string> names)
        {
            using (Form dialog = CreateDialog(title))
            {
                ListBox list = new ListBox { Name = ListName, Dock = DockStyle.Fill, IntegralHeight = false };
                list.Items.AddRange(names.Cast<object>().ToArray());
                // Setting DialogResult on a modal form closes it, so a double-click on an item
                // acts as OK. A double-click with no item selected is ignored.
                list.DoubleClick += delegate { if (list.SelectedItem != null) dialog.DialogResult = DialogResult.OK; };
                dialog.Height = 320;
                dialog.Controls.Add(list);
                // A Fill-docked control must be at the front of the z-order to take only the space
                // the docked button panel leaves, rather than lying under it.
                list.BringToFront();
                // OK with no item selected also returns null.
                return dialog.ShowDialog(owner) == DialogResult.OK ? (string)list.SelectedItem : null;
            }
        }

        /// <summary>
        /// A new job's name, and the template it starts from (null: none).
        /// </summary>
        public static string NewJob(IWin32Window owner, string name, IEnumerable<string> templates, out string templateName)
        {
            using (Form dialog = CreateDialog("New Job"))
            {
                TextBox box = new TextBox { Name = NameBoxName, Text = name, Dock = DockStyle.Top };
                ComboBox combo = new ComboBox { Name = TemplateBoxName, DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };
                combo.Items.Add(NoTemplate);
                combo.Items.AddRange(templates.Cast<object>().ToArray());
                // Index 0 is the NoTemplate entry, so a dialog left as it opened starts from no
                // template.
                combo.SelectedIndex = 0;
                dialog.Controls.Add(combo);
                dialog.Controls.Add(box);
                bool ok = dialog.ShowDialog(owner) == DialogResult.OK;
                templateName = ok && combo.SelectedIndex > 0 ? (string)combo.SelectedItem : null;
                // Unlike AskName, a blank name is not rejected here: OK with only spaces returns
                // "".
                return ok ? box.Text.Trim() : null;
            }
        }

        public static bool Confirm(IWin32Window owner, string question)
        {
            // Button2 of a Yes/No box is No, so pressing Enter without choosing answers no.
            return EclipseMessageBox.ShowMessage(owner, question, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes;
        }

        private static Form CreateDialog(string title)
        {
            Form dialog = new Form
            {
                Text = title,
                FormBorderStyle = FormBorderStyle.FixedDialog,
                StartPosition = FormStartPosition.CenterParent,
                MinimizeBox = false,
                MaximizeBox = false,
                ShowInTaskbar = false,
                ClientSize = new Size(320, 90),
                Padding = new Padding(8)
            };
            // Right-to-left flow puts Cancel, added first, at the right edge and OK to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            dialog.Controls.Add(buttons);
            // Enter triggers OK and Esc triggers Cancel. Each button's DialogResult closes the
            // modal dialog with that result.
            dialog.AcceptButton = ok;
            dialog.CancelButton = cancel;
            return dialog;
        }
    }
}
