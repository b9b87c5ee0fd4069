using System;
using Galtarix.Eclipse.Tools;

namespace Galtarix.Eclipse.EclipseScanManagement
{
    /// <summary>
    /// Define the VRS setting session event argument which is defined by VRS Setting,
    /// BeginVrsSettingsSession, EndVrsSettingsSession
    /// </summary>
    public class VrsSettingsSessionStatusChangedEventArgs : EventArgs
    {

        #region Fields

        /// <summary>
        /// The status is fixed at construction; the undo session may be null.
        /// </summary>
        private readonly VrsSettingsSessionStatus m_vrsSettingsSessionStatus;
        private UndoSession m_undoSession;

        #endregion
        
        #region Constructors
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vrsSettingsSessionStatus">VrsSettingsSessionStatus</param>
        /// <param name="undoSession">undo session</param>
        public VrsSettingsSessionStatusChangedEventArgs(VrsSettingsSessionStatus vrsSettingsSessionStatus, UndoSession undoSession)
        {
            m_vrsSettingsSessionStatus = vrsSettingsSessionStatus;
            // The session may be null when the status change has no undo session.
            m_undoSession = undoSession;
        }
        
        #endregion

        #region Properties

        /// <summary>
        /// Property for UndoSession (may be null)
        /// </summary>
        public UndoSession UndoSession
        {
            get
            {
                return m_undoSession;
            }
        }


        /// <summary>
        /// Property for VrsSettingsSessionStatus
        /// </summary>
        public VrsSettingsSessionStatus VrsSettingsSessionStatus
        {
            get
            {
                return m_vrsSettingsSessionStatus;
            }
        }

        #endregion
    }
}
