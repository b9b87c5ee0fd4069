/*
 * Event data carrying one Guid, set in the constructor and exposed read-only through the Guid
 * property.
 */
using System;
using System.Windows.Forms;


namespace Galtarix.VRS.UI.Common.Tools
{
    public class StartUndoSessionEventArgs : EventArgs
    {
        public StartUndoSessionEventArgs(Guid guid)
        {
            m_guid = guid;
        }

        private readonly Guid m_guid;
        public Guid Guid
        {
            get { return m_guid; }
        }
    }
}
