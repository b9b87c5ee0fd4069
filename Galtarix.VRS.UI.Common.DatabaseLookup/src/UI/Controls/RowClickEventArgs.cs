/*
 * Holds the mouse button and row handle of a row click; both are set once in a constructor and are
 * read-only afterwards.
 */
using System;
using System.Windows.Forms;

namespace Galtarix.VRS.UI.Common.DatabaseLookup.UI.Controls
{
    public class RowClickEventArgs : EventArgs
    {
        private MouseButtons _button;
        private int _rowHandle;

        public MouseButtons Button
        {
            get
            {
                return _button;
            }
        }

        public int RowHandle
        {
            get
            {
                return _rowHandle;
            }
        }

        /// <summary>
        /// With no arguments, the event reports a left click with row handle -1, and neither value
        /// can be changed later.
        /// </summary>
        public RowClickEventArgs()
        {
            this._button = MouseButtons.Left;
            this._rowHandle = -1;
        }

        public RowClickEventArgs(MouseButtons button, int rowHandle)
        {
            this._button = button;
            this._rowHandle = rowHandle;
        }
    }
}
