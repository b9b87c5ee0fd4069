/*
 * Adds extra keyboard shortcuts to DevExpress controls anywhere below a given WinForms control.
 * SetMissingShortCut walks the flat descendant list from GetAllChildControl and attaches a KeyDown
 * handler chosen by control type. Tab controls get Ctrl+PageUp/PageDown, check edits get
 * minus/plus, and tree lists get Ctrl+Up/Down. Handlers are only ever added, so calling it twice
 * on the same tree attaches each handler twice.
 */
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;

namespace Galtarix.Eclipse.EclipseTools
{
    public static class ShortcutHelper
    {
        public static void SetMissingShortCut(this Control control)
        {
            foreach (var item in GetAllChildControl(control))
            {
                if (item is XtraTabControl)
                {
                    XtraTabControl tabControl = (XtraTabControl)item;
                    // The tab control and every control inside it get the handler. Those inner
                    // controls are also visited by the outer loop, so a check edit inside a tab
                    // gets both handlers.
                    List<Control> childControl = GetAllChildControl(tabControl);
                    childControl.Add((Control)tabControl);
                    foreach (Control child in childControl)
                    {
                        child.KeyDown += (sender, e) =>
                        {
                            if (e.Control && e.KeyCode == Keys.PageUp)
                            {
                                // Ctrl+PageUp sends a synthetic Ctrl+Tab and Ctrl+PageDown sends
                                // Ctrl+Shift+Tab. Handled stops the control from also acting on
                                // the original key.
                                System.Windows.Forms.SendKeys.Send("^{TAB}");
                                e.Handled = true;
                            }
                            else if (e.Control && e.KeyCode == Keys.PageDown)
                            {
                                System.Windows.Forms.SendKeys.Send("^+{TAB}");
                                e.Handled = true;
                            }
                        };
                    }
                }
                else if (item is CheckEdit)
                {
                    CheckEdit checkEdit = (CheckEdit)item;
                    item.KeyDown += (sender, e) =>
                    {
                        // These match only the main-keyboard minus and plus keys; the numeric
                        // keypad Subtract and Add keys leave the box unchanged.
                        if (e.KeyCode == Keys.OemMinus)
                        {
                            checkEdit.Checked = false;
                            e.Handled = true;
                        }
                        else if (e.KeyCode == Keys.Oemplus)
                        {
                            checkEdit.Checked = true;
                            e.Handled = true;
                        }
                    };
                }
                else if (item is TreeList)
                {
                    TreeList treeList = (TreeList)item;
                    treeList.KeyDown += (sender, e) =>
                    {
                        if (e.Control && e.KeyCode == Keys.Up)
                        {
                            // Ctrl+Up/Down scrolls the tree by one row by moving the index of the
                            // top visible node.
                            treeList.TopVisibleNodeIndex--;
                            e.Handled = true;
                        }
                        if (e.Control && e.KeyCode == Keys.Down)
                        {
                            treeList.TopVisibleNodeIndex++;
                            e.Handled = true;
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Builds a depth-first, pre-order list: each child is followed at once by all of its own
        /// descendants. The starting control itself is not included, and a control with no children
        /// gives an empty list.
        /// </summary>
        public static List<Control> GetAllChildControl(this Control control)
        {
            List<Control> result = new List<Control>();
            foreach (Control child in control.Controls)
            {
                result.Add(child);
                result.AddRange(GetAllChildControl(child));
            }
            return result;
        }
    }
}
