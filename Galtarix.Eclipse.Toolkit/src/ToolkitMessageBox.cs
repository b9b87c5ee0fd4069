/*
 * Each overload supplies one missing argument and calls the next, so every call ends in the
 * six-argument overload with an owner. For example, Show("Saved") gains caption String.Empty, then
 * MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, and finally
 * ToolkitManager.CurrentControl as owner. Only that last overload calls MessageBoxShowMethod, so
 * changing a default means changing one link in the chain.
 */
using System;
using System.Windows.Forms;

namespace Galtarix.Eclipse.Toolkit
{
    /// <summary>
    /// Shows the Toolkit's message boxes through ToolkitManager.MessageBoxShowMethod, which the
    /// application may replace, owned by the given window or else ToolkitManager.CurrentControl.
    /// </summary>
    public static class ToolkitMessageBox
    {
        public static DialogResult Show(string text)
        {
            return Show(text, String.Empty);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, MessageBoxButtons.OK);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // CurrentControl is read on every call, so the owner is whatever control is current
            // when the box is shown.
            return Show(ToolkitManager.CurrentControl, text, caption, buttons, icon, defaultButton);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            // The DialogResult the delegate returns goes back unchanged through every overload to
            // the caller.
            return ToolkitManager.MessageBoxShowMethod(owner, text, caption, buttons, icon, defaultButton);
        }
    }
}
