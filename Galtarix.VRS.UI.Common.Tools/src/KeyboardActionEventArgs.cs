/*
 * Event data carrying one ShortcutKeysMappingAction, set in the constructor and exposed as a
 * readonly field.
 */
using System;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.Tools
{
    public class KeyboardActionEventArgs : EventArgs
    {
        public readonly ShortcutKeysMappingAction Action;
        public KeyboardActionEventArgs(ShortcutKeysMappingAction action)
        {
            this.Action = action;
        }
    }
}
