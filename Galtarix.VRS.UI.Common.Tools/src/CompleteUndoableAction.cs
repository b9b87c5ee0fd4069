namespace Galtarix.VRS.UI.Common.Tools
{
   /// <summary>
   /// A UI.Common.Tools internal <code>CompleteUndoableAction</code> 
   /// which defines a complete action.  
   /// <para>
   /// A class derived from this class should be defined to provide
   /// the needed logic and the description of the action through
   /// <see cref="CreateDescription"/>.  The description is created once,
   /// when it is first requested.
   /// </para>
    /// </summary>
    public abstract class CompleteUndoableAction : UndoableAction
    {
        private ViewerState m_ViewerState;
        private string m_description;

        protected abstract string CreateDescription();

        /// <summary>
        /// Gets or sets the viewer state.
        /// </summary>
        public ViewerState ViewerState
        {
            get { return m_ViewerState; }
            set 
            {
                m_ViewerState = value;
                // A state recorded in Scanning mode is stored as Normal, so restoring it later
                // never puts the viewer back into scanning. The change is made on the passed
                // object itself. A null value throws here.
                if (m_ViewerState.WorkingMode == WorkingMode.Scanning)
                {
                    m_ViewerState.WorkingMode = WorkingMode.Normal;
                } 
            }
        }

        /// <summary>
        /// Gets <see cref="UndoableAction"/> description.
        /// </summary>
        public string Description
        {
            get
            {
                // A null description means it has not been created yet. If CreateDescription
                // returns null, it is called again on the next read.
                if (m_description == null)
                {
                    m_description = this.CreateDescription();
                }

                return m_description;
            }
        }

        public CompleteUndoableAction()
        {
        }

        public CompleteUndoableAction(ViewerState viewerState)
        {
            ViewerState = viewerState;
        }
    }
}
